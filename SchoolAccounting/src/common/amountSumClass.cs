/*
 * Debtor and creditor totals, with their remainders, for one account id.
 */
namespace common
{
    public class amountSumClass
    {
        public long debtor;
        public long creditor;
        public long DebtorRemainder;
        public long CreditorRemainder;
        public long accountId;
    }
}
