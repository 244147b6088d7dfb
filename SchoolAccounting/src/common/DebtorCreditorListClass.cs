/*
 * Row of a debtor and creditor listing, keyed by id and code.
 */
namespace common
{
    public class DebtorCreditorListClass
    {
        public long studentId;
        public long id;
        public string code;
        public string name;
        public long debtor;
        public long creditor;
    }
}
