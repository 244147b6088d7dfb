/*
 * Holds one employee's identity, bank, insurance, family and contact details as public fields,
 * with their latest EmployeeHokmClass in LastHokm.
 */
namespace StudentTeacherManagment
{
    public class EmployeeClass
    {
        public long SchoolId;
        public long ID;
        public string FirstName;
        public string LastName;
        public long InsuranceNumber;
        public string Post;
        public string BankName;
        public string BankBranch;
        public string BankAccountNo;

        public long IDNumber;
        public string Father;
        public long IssueDate;
        /// <summary>
        /// Both account ids default to -1, while most other id fields in this class default to 0.
        /// </summary>
        public long DebtorAccountId = -1;
        public long CreditorAccountId = -1;
        public bool IsMen;
        public bool HasInsurance;
        public bool HasMaliat;
        public bool IsMaried;
        public int ChildCount;
        public int TakafolCount;

        public long EmployeeDate;
        /// <summary>
        /// New instances start active and of type General unless the caller sets them otherwise.
        /// </summary>
        public bool IsActive = true;
        public EmployeeTypes EmployeeType = EmployeeTypes.General;

        /// <summary>
        /// IsIrani starts true, and the Mosalsal strings start empty rather than null.
        /// </summary>
        public bool IsIrani = true;
        public string MosalsalHarf = "";
        public string MosalsalAdad = "";
        public string MosalsalSerial = "";

        public long IssueCityId = 0;
        public string IssueCityName = "";

        public string IssueBakhsh = "";
        public long BirthCityId = 0;
        public long BirthCountryId = 0;
        /// <summary>
        /// MeliCode and PostCode default to the text "0", unlike the other text fields, which
        /// default to empty.
        /// </summary>
        public string MeliCode = "0";
        public long BirthDate = 0;
        public string PostCode = "0";
        public string Email = "";
        public string HomeTel = "";
        public string PhonePreCode = "";
        public string Mobile = "";
        public string Address = "";
        public long WorkStartDate = 0;

        public byte[] Photo;
        public EmployeeHokmClass LastHokm;
    }
}
