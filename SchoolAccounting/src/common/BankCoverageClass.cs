namespace common
{
    public class BankCoverageClass
    {
        public long orgId;
        public int fiscalYearId;
        public long docId;
        public long accountId;
        /// <summary>
        /// The amount's side comes from this flag, so amount itself carries no sign.
        /// </summary>
        public bool isDebtor;
        public long issueDate;
        public long issueTime;
        public long amount;
        public long docRowDetailId;//هنگام الصاق جزء دیگر نوشته نمی شود
    }
}
