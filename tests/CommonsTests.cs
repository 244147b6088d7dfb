/*
 * Checks the shared helper code one call at a time: parsing dates written as yyyymmdd numbers and
 * doing day arithmetic on them, grouping and converting digits, Persian letter repair, a currency
 * text box, the byte-to-text converter and the string tokenizer.
 */
using System;
using System.Data;
using System.IO;
using Commons;
using Xunit;

// The program keeps its connection and settings in statics, so test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CommonsTests
{
    [Fact]
    public void DateTimeManager_reads_dates_and_counts_days()
    {
        // Separators are dropped and the parts are read as one number, so the two-digit year form
        // "02/03/15" loses its leading zero and becomes 20315.
        Assert.Equal(20315L, DateTimeManager.GetDateLong("02/03/15"));
        Assert.Equal(14020315L, DateTimeManager.GetDateLong("1402/03/15"));
        // addInteger follows the calendar rather than adding plainly: one day after 14021229 rolls
        // both the month and the year over to 14030101.
        Assert.Equal(14030101L, DateTimeManager.addInteger(14021229, 1));
        // The later date comes first: from 14020101 to 14020131 is 30 days.
        Assert.Equal(30, DateTimeManager.GetDateDiff(14020131, 14020101));
        // Assert.Throws needs the exact type, so the rejection of dashes and one-digit parts must
        // raise a plain Exception and not a subclass.
        Assert.Throws<Exception>(() => DateTimeManager.GetDateLong("1402-3-15"));
    }

    [Fact]
    public void Functions_formats_numbers_and_repairs_persian_text()
    {
        Assert.Equal("1,250,000", Functions.SeparateNumber(1250000));
        Assert.Equal("۱۲۳", Functions.GetFarsiText("123"));
        Assert.Equal("1250000", Functions.RemoveNonNumericChar("1,250,000"));
        // U+06CC is replaced by U+064A, and U+06A9 passes through unchanged.
        Assert.Equal("\u064A\u06A9", Functions.RepairFarsiText("\u06CC\u06A9"));
        // An amount box the user clears stays empty, and is grouped again once digits come back.
        System.Windows.Forms.TextBox box = new System.Windows.Forms.TextBox();
        // The first call runs on a box with no text; the second, after digits are set, regroups
        // 1234567 into 1,234,567.
        StudentTeacherManagment.CF.repairTextBoxToCurency(box);
        box.Text = "1234567";
        StudentTeacherManagment.CF.repairTextBoxToCurency(box);
        Assert.Equal("1,234,567", box.Text);
    }

    [Fact]
    public void DosToWin_reverses_persian_and_keeps_latin_runs()
    {
        DosToWin d = new DosToWin();
        // The one-byte result comes from the converter's own table; the Latin bytes 65 and 66 keep
        // their order and are not reversed.
        Assert.Equal("ب", d.getStr(new byte[] { 147 }));
        Assert.Equal("AB", d.getStr(new byte[] { 65, 66 }));
    }

    [Fact]
    public void StringTokenizer_splits_and_skips_a_leading_separator()
    {
        // The leading ";" yields no empty first token, so exactly two names come back. An empty
        // input has no tokens at all.
        StringTokenizer t = new StringTokenizer(";admin_DocsList;admin_OrderDocs", ";");
        Assert.Equal("admin_DocsList", t.next());
        Assert.Equal("admin_OrderDocs", t.next());
        Assert.False(t.hasNext());
        Assert.False(new StringTokenizer("", ";").hasNext());
    }
}
