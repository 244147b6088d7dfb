/*
 * Holds the program's shared configuration as static members, so every caller in the process reads
 * and writes one copy without creating an instance. The plain fields hold account ids, SMS
 * templates, the current region, organisation and fiscal year, insurance rates and mode flags.
 * They live in memory only and return to their initial values on each start. The properties wrap
 * the application's settings store instead: each getter reads the stored setting, and each setter
 * assigns it and calls Save at once, so those values survive a restart. SmsManager reads the SMS
 * templates and CurrentOrgName from here when it builds messages.
 */
namespace StudentTeacherManagment
{
    public class STVariables
    {
        /// <summary>
        /// Every account id starts at -1 and keeps that value until some caller assigns one, so
        /// comparing against -1 shows whether an id has been set since startup.
        /// </summary>
        public static long SalaryHoursAccountId = -1;
        public static long BedehkaranAccountId = -1;
        public static long StudentBestankaranAccountId = -1;
        public static long BedehkaranEmployeeAccountId = -1;
        public static long BestankaranAccountId = -1;
        public static long MaliatAccountId = -1;
        public static long SchoolInsuranceAccountId = -1;
        public static long HoghoghAccountId = -1;
        public static long EblaghAccountId = -1;
        public static long SayerMazayaAccountID = -1;
        public static long SandooghAccountId = -1;
        public static long TankhahAccountId = -1;
        public static long InsurancePardakhtaniAccountId = -1;
        public static long MaliatPardakhtaniAccountId = -1;
        public static long KarmozdVamAccountId = -1;
        public static long DaramadShahrieAccountId = -1;
        public static long TakhfifAccountId = -1;
        public static long StudentTasvieDaramadAccountId = -1;
        public static long AsnadDayaftaniAccountId = -1;


        /// <summary>
        /// AccountingType, SpecificShahrire and the flags below carry plain initial values only;
        /// nothing in this class reads or checks them.
        /// </summary>
        public static int AccountingType = 1;
        public static long SpecificShahrire = 0;

        public static bool AutomaticlyDocsMustBeCreate = true;


        /// <summary>
        /// SmsManager uses these as message templates. It lowercases each one and replaces short
        /// keywords such as sch, stu and bed. When a template is empty or just "-", it falls back
        /// to its own built-in text.
        /// </summary>
        public static string SmsStudentBill = "";
        public static string SmsStudentDebtor = "";
        public static string SmsStudentChequeToPass = "";
        public static string SmsStudentChequeNotPass = "";
        public static string SmsStudentChequePassed = "";
        public static string SmsStudentShahrieGhest = "";
        public static string SmsStudentShahrieGhestPassed = "";


        /// <summary>
        /// Region and organisation start empty with id -1. CurrentOrgName is the text that the sch
        /// keyword becomes in every generated SMS.
        /// </summary>
        public static string CurrentRegionName = "";
        public static long CurrentRegionId = -1;

        public static string CurrentOrgName = "";
        public static long CurrentOrgId = -1;

        public static long FiscalYearId = -1;
        public static int SchoolLevelId = 3;

        /// <summary>
        /// The insurance rates are whole percentages, not fractions. With the initial values, the
        /// employee share of 7 and the school share of 23 make 30 together.
        /// </summary>
        public static int EmployeeInsurancePercent = 7;
        public static int SchoolInsurancePercent = 23;
        public static long InsuranceMinimum = 700000;
        public static bool InsuranceDiffrenceReduseFromEmployee = true;

        public static bool HoursSalaryHasInsurance = false;
        public static bool HoursSalaryHasMaliat = true;

        public static bool IntegrateSaveStudentChequesDocs = false;

        public static VabastegiTypes VabastegiType = VabastegiTypes.Mostaghel;
        public static GenderTypes GenderType = GenderTypes.Men;
        public static PortalStates PortalState = PortalStates.None;

        /// <summary>
        /// The setter saves straight after assigning, so each change is written to the settings
        /// store on its own. A loop that sets this value many times saves every time.
        /// </summary>
        public static int ChequeRemainDayesToWarning
        {
            get { return ZalroNex.Properties.Settings.Default.ChequeRemainDayesToWarning; }
            set
            {
                ZalroNex.Properties.Settings.Default.ChequeRemainDayesToWarning = value;
                ZalroNex.Properties.Settings.Default.Save();
            }
        }

        public static int ShahrieGhestRemainDayesToWarning
        {
            get { return ZalroNex.Properties.Settings.Default.ShahrieGhestRemainDayesToWarning; }
            set
            {
                ZalroNex.Properties.Settings.Default.ShahrieGhestRemainDayesToWarning = value;
                ZalroNex.Properties.Settings.Default.Save();
            }
        }

        public static bool AccountsChanged = false;

        /// <summary>
        /// Same read-through, save-on-set pattern as above, so a print layout choice persists
        /// across restarts.
        /// </summary>
        public static bool Print2FishInPage
        {
            get { return ZalroNex.Properties.Settings.Default.Print2FishInPage; }
            set
            {
                 ZalroNex.Properties.Settings.Default.Print2FishInPage= value;
                ZalroNex.Properties.Settings.Default.Save();
            }
        }

        public static int FishRowCount
        {
            get { return ZalroNex.Properties.Settings.Default.FishRowCount; }
            set
            {
                ZalroNex.Properties.Settings.Default.FishRowCount = value;
                ZalroNex.Properties.Settings.Default.Save();
            }
        }


        public static string PortalAddress
        {
            get { return ZalroNex.Properties.Settings.Default.PortalURL; }
            set
            {
                ZalroNex.Properties.Settings.Default.PortalURL = value;
                ZalroNex.Properties.Settings.Default.Save();
            }
        }




        /// <summary>
        /// The colors follow the same pattern: they are read from the settings store and saved on
        /// every assignment.
        /// </summary>
        public static System.Drawing.Color FormBackColor
        {
            get { return ZalroNex.Properties.Settings.Default.FormBackColor; }
            set
            {
                ZalroNex.Properties.Settings.Default.FormBackColor= value;
                ZalroNex.Properties.Settings.Default.Save();
            }
        }

        public static System.Drawing.Color ForeColor
        {
            get { return ZalroNex.Properties.Settings.Default.ForeColor; }
            set
            {
                ZalroNex.Properties.Settings.Default.ForeColor = value;
                ZalroNex.Properties.Settings.Default.Save();
            }
        }


        public static System.Drawing.Color ButtonBackColor
        {
            get { return ZalroNex.Properties.Settings.Default.ButtonBackColor; }
            set
            {
                ZalroNex.Properties.Settings.Default.ButtonBackColor = value;
                ZalroNex.Properties.Settings.Default.Save();
            }
        }

        public static System.Drawing.Color ButtonForeColor
        {
            get { return ZalroNex.Properties.Settings.Default.ButtonForeColor; }
            set
            {
                ZalroNex.Properties.Settings.Default.ButtonForeColor = value;
                ZalroNex.Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Starts null and stays null until some caller assigns a worker, so any read before that
        /// yields null.
        /// </summary>
        public static common.SEDocWorker docWorker=null;


    }
}
