/*
 * Holds two long sums, prePageDebtorSum and prePageCreditorSum, both defaulting to zero.
 */
namespace common
{
    public class prePageSumDetail
    {
        public long prePageDebtorSum;
        public long prePageCreditorSum;
    }
}
