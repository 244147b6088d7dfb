using System.Data;
using Commons;
using Xunit;

public class CommonsTests
{
    [Fact]
    public void DateTimeManager_reads_short_dates()
    {
        Assert.Equal(14020315L, DateTimeManager.GetDateLong("02/03/15"));
    }
}
