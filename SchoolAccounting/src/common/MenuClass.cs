/*
 * Builds descriptors for the application's menu. Each item or group stores a position, a lookup
 * key and a display title, and its constructor picks an icon from the project's embedded resources
 * by matching the key against a fixed list. NewMenuClass describes one entry, and
 * NewMenuGroupClass describes a group that holds a list of such entries. The icon is chosen once,
 * during construction and after the key has been stored, so the key must be final when the object
 * is created. Items fall back to a default picture for keys without their own icon, while groups
 * are left with no icon.
 */
using System.Collections.Generic;
using System.Drawing;
using ZalroNex.Properties;

namespace Common
{
    /// <summary>
    /// Plain data holder for one menu entry. All fields are public and writable, but the icon is
    /// derived from Key only once, inside the constructor, so assigning a new Key later leaves the
    /// old picture in place.
    /// </summary>
    public class NewMenuClass
    {
        /// <summary>
        /// Lookup key compared by exact, case-sensitive string matching in SetImage. For example,
        /// "search" or "Search " would not match the "Search" case and would get the default
        /// picture.
        /// </summary>
        public string Key;
        public string Title;
        /// <summary>
        /// The constructor always replaces the initializer value 0 with its argument, which is
        /// stored as given with no range check.
        /// </summary>
        public int Index = 0;
        /// <summary>
        /// Starts as null but is never null after construction, because SetImage assigns the
        /// default picture before its switch runs.
        /// </summary>
        public Image icon = null;

        /// <summary>
        /// Example: new NewMenuClass(3, "Search", t) stores Index 3 and Key "Search", then SetImage
        /// sets icon to Resources.SearchDocs. The resource name need not equal the key.
        /// </summary>
        public NewMenuClass(int Index, string Key, string Title)
        {
            // The parameters share the field names, so this. is needed to reach the fields.
            // Without it, each parameter would be assigned to itself and the fields would keep
            // their initial values.
            this.Index = Index;
            this.Key = Key;
            this.Title = Title;
            // Must run after Key is assigned, since SetImage reads Key. Called any earlier, it
            // would see a null Key and always yield the default picture.
            SetImage();
        }

        /// <summary>
        /// Maps Key to an icon by assigning the fallback first and then letting a matching case
        /// overwrite it. Unlisted keys keep the fallback, and so does a null Key, because a switch
        /// on a null string matches no case rather than throwing.
        /// </summary>
        private void SetImage()
        {
            icon = Resources.DefaultMenuItem;
            switch (Key)
            {
                // The first matching case assigns and breaks out. The compiler rejects duplicate
                // case labels, so each key maps to exactly one picture and the order of cases does
                // not change the result.
                case "DocsList":
                    icon = Resources.DocsList;
                    break;
                case "Search":
                    icon = Resources.SearchDocs;
                    break;
                case "NewDocGeneral":
                    icon = Resources.NewDocGeneral;
                    break;
                case "CreateDocByWizard":
                    icon = Resources.CreateDocByWizard;
                    break;
                case "OrderDocs":
                    icon = Resources.OrderDocs;
                    break;
                case "RestoreInformation":
                    icon = Resources.RestoreInformation;
                    break;
                case "CleanDocsBug":
                    icon = Resources.CleanDocsBug;
                    break;
                case "CheckBankAndDocs":
                    icon = Resources.CheckBankAndDocs;
                    break;
                case "CreateStudentEmployeeDocs":
                    icon = Resources.CreateStudentEmployeeDocs;
                    break;
                case "StudentChequesPishPardakhtTahaghogh":
                    icon = Resources.StudentChequesPishPardakhtTahaghogh;
                    break;
                case "StudentPishPardakhtTahaghogh":
                    icon = Resources.StudentPishPardakhtTahaghogh;
                    break;
                case "CreateFirstDoc":
                    icon = Resources.CreateFirstDoc;
                    break;
                case "CloseFiscalYear":
                    icon = Resources.CloseFiscalYear;
                    break;
                case "StudentList":
                    icon = Resources.StudentList;
                    break;
                case "SetStudentsGroup":
                    icon = Resources.SetStudentsGroup;
                    break;
                // Uses the sessions picture rather than a resource named after this key.
                // DorehClassify below takes the same resource, so both entries show identical
                // icons.
                case "ClassificationStudents":
                    icon = Resources.SessionsImg;
                    break;
                case "ReplaceStudentId":
                    icon = Resources.ReplaceStudentId;
                    break;
                // This case only breaks without assigning, so the entry keeps the default picture
                // set before the switch.
                case "DeleteOrChangeStateStudent":
                    break;
                case "ViewStudentBill":
                    icon = Resources.ViewStudentBill;
                    break;
                case "ShahrieAghsatManager":
                    icon = Resources.ShahrieAghsatManager;
                    break;
                case "StudentsAghsatReport":
                    icon = Resources.StudentsAghsatReport;
                    break;
                case "StudentsChequesReport":
                    icon = Resources.StudentsChequesReport;
                    break;
                case "SetLevelShahrie":
                    icon = Resources.SetLevelShahrie;
                    break;
                case "DefineOtherShahrie":
                    icon = Resources.DefineOtherShahrie;
                    break;
                case "DefineRebates":
                    icon = Resources.DefineRebates;
                    break;
                case "SetStudentsOtherShahrie":
                    icon = Resources.SetStudentsOtherShahrie;
                    break;
                case "SetStudentsRebates":
                    icon = Resources.SetStudentsRebates;
                    break;
                case "StudentShahrieConflictEdit":
                    icon = Resources.StudentShahrieConflictEdit;
                    break;
                case "AllStudentsBill":
                    icon = Resources.AllStudentsBill;
                    break;
                case "DebtorStudentList":
                    icon = Resources.DebtorStudentList;
                    break;
                case "DorehaManagment":
                    icon = Resources.DorehaManagment;
                    break;

                // Entries from here to DorehGroupStudentsAddRemove reuse pictures belonging to
                // other entries, such as SetLevelShahrie, SetStudentsGroup, SessionsImg and
                // ReplaceStudentId, or general-purpose ones. As a result, several menu items share
                // an icon.
                case "CreateNewDoreh":
                    icon = Resources.SetLevelShahrie;
                    break;
                case "DorehGrouping":
                    icon = Resources.SetStudentsGroup;
                    break;
                case "DorehClassify":
                    icon = Resources.SessionsImg;
                    break;
                case "DorehPrintStudentTiming":
                    icon = Resources.print_16;
                    break;
                case "DorehViewRevenue":
                    icon = Resources.ViewN;
                    break;

                // Both add/remove entries map to the same ReplaceStudentId picture that the
                // ReplaceStudentId entry itself uses.
                case "DorehStudentsAddRemove":
                    icon = Resources.ReplaceStudentId;
                    break;
                case "DorehGroupStudentsAddRemove":
                    icon = Resources.ReplaceStudentId;
                    break;
                case "NewChequeIssue":
                    icon = Resources.NewChequeIssue;
                    break;
                case "ChequeRelationWithDocs":
                    icon = Resources.ChequeRelationWithDocs;
                    break;
                case "SaveStudentsCheques":
                    icon = Resources.SaveStudentsCheques;
                    break;
                case "SaveStudentsPayments":
                    icon = Resources.SaveStudentsPayments;
                    break;
                case "ChequeBooks":
                    icon = Resources.ChequeBooks;
                    break;
                case "EbtalCheque":
                    icon = Resources.EbtalCheque;
                    break;
                case "ChequeSearch":
                    icon = Resources.ChequeSearch;
                    break;
                case "EmployeesSalaryPayments":
                    icon = Resources.EmployeesSalaryPayments;
                    break;
                case "StudentShahrieReturnBack":
                    icon = Resources.StudentShahrieReturnBack;
                    break;
                case "Vams":
                    icon = Resources.Vams;
                    break;
                case "SaveEmployeesPayments":
                    icon = Resources.SaveEmployeesPayments;
                    break;
                // These three cases only break, which gives the same result as leaving them out:
                // the default picture stays.
                case "EmployeeSpecificPayment":
                    break;
                case "StudenetSpecificRecieve":
                    break;
                case "BestankaranCheques":
                    break;

                case "EmployeesList":
                    icon = Resources.EmployeesList;
                    break;
                case "EmployeeEblaghs":
                    icon = Resources.EmployeeEblaghs;
                    break;
                case "DefineOtherPayments":
                    icon = Resources.DefineOtherPayments;
                    break;
                case "DefineOtherReduces":
                    icon = Resources.DefineOtherReduces;
                    break;
                case "SetEmployeesHours":
                    icon = Resources.SetEmployeesHours;
                    break;
                case "SetEmployeesSalary":
                    icon = Resources.SetEmployeesSalary;
                    break;
                case "SetEmployeesInsurance":
                    icon = Resources.SetEmployeesInsurance;
                    break;
                case "CreditorEmployees":
                    icon = Resources.CreditorEmployees;
                    break;
                case "ViewEmployeeBill":
                    icon = Resources.ViewEmployeeBill;
                    break;

                case "NewSessioin":
                    icon = Resources.NewSessioin;
                    break;
                case "CopySession":
                    icon = Resources.CopySession;
                    break;
                case "SessionList":
                    icon = Resources.SessionList;
                    break;

                case "RecieveData":
                    icon = Resources.RecieveData;
                    break;
                case "SendEmployeeBillToWeb":
                    icon = Resources.SendEmployeeBillToWeb;
                    break;
                case "SendStudentBillToWeb":
                    icon = Resources.SendStudentBillToWeb;
                    break;

                case "RenvebexMessages":
                    icon = Resources.RenvebexMessages;
                    break;

                case "PrintBalances":
                    icon = Resources.PrintBalances;
                    break;
                case "PrintDailyBook":
                    icon = Resources.PrintDailyBook;
                    break;
                case "PrintGeneralBook":
                    icon = Resources.PrintGeneralBook;
                    break;
                case "PrintMiddleBook":
                    icon = Resources.PrintMiddleBook;
                    break;
                case "CheckAccountDetail":
                    icon = Resources.CheckAccountDetail;
                    break;
                case "ViewMainBalances":
                    icon = Resources.ViewMainBalances;
                    break;
                case "ViewSoodZianBill":
                    icon = Resources.ViewSoodZianBill;
                    break;
                case "ViewBankRemains":
                    icon = Resources.ViewBankRemains;
                    break;
                case "ViewTankhahPayments":
                    icon = Resources.ViewTankhahPayments;
                    break;
                case "DesignReaport":
                    icon = Resources.DesignReaport;
                    break;

                case "AccountsList":
                    icon = Resources.AccountsList;
                    break;
                case "SelectFiscalYear":
                    icon = Resources.SelectFiscalYear;
                    break;
                case "OrgSpecification":
                    icon = Resources.OrgSpecification;
                    break;
                case "PaperAndFontSetting":
                    icon = Resources.PaperAndFontSetting;
                    break;
                case "SetChequePrintSetting":
                    icon = Resources.SetChequePrintSetting;
                    break;
                case "SetAutoAccounts":
                    icon = Resources.SetAutoAccounts;
                    break;
                case "Signers":
                    icon = Resources.Signers;
                    break;
                case "DefineParentJobs":
                    icon = Resources.DefineParentJobs;
                    break;
                case "DefineDoroos":
                    icon = Resources.DefineDoroos;
                    break;
                // From here on, most keys map to generic pictures whose resource names differ from
                // the keys. Renaming such a resource means editing the reference in this case, not
                // the key.
                case "SetDatabaseConnection":
                    icon = Resources.database;
                    break;
                case "InternetSetting":
                    icon = Resources.Zamin;
                    break;
                case "AccountingSetting":
                    icon = Resources.advancedsettings;
                    break;

                case "ChangePassword":
                    icon = Resources.AdminAndModTalk;
                    break;
                case "UserList":
                    icon = Resources.adamakha;
                    break;
                case "UserMenuAccessSetting":
                    icon = Resources.InvertCheck;
                    break;
                case "SetBackupPath":
                    icon = Resources.fOLDER;
                    break;
                case "SmsSetting":
                    icon = Resources.SmsSetting;
                    break;
                case "StudentsMobiles":
                    icon = Resources.StudentsMobiles;
                    break;
                case "CreateBackup":
                    icon = Resources.Floppy;
                    break;
                case "RestoreBackup":
                    icon = Resources.vista_backup_icon;
                    break;
                case "ViewEvents":
                    icon = Resources.Events20icon;
                    break;
                case "SendError":
                    icon = Resources.upRed;
                    break;
                case "ChangeDatabaseToSql":
                    icon = Resources.g_accounting;
                    break;

                case "ShowShortCutKeys":
                    icon = Resources.View;
                    break;
                case "Help":
                    icon = Resources.exet_ru__52_;
                    break;
                case "About":
                    icon = Resources.Get_Info;
                    break;
                case "Calculator":
                    icon = Resources.xcalc;
                    break;
                case "TeamViewer":
                    icon = Resources.TeamViewer;
                    break;
                // Last case. A key added to the menu without a matching case here still gets the
                // default picture and never causes an error.
                case "CompanyWebSite":
                    icon = Resources.IE;
                    break;



            }
        }
    }

    /// <summary>
    /// Describes a menu group with the same position, key and title fields as an item, plus the
    /// list of items that belong under it.
    /// </summary>
    public class NewMenuGroupClass
    {
        /// <summary>
        /// Position value stored as given; nothing in this class sorts or checks by it.
        /// </summary>
        public int Index;
        public string Key;
        public string Title;
        /// <summary>
        /// Created empty with the object, so reading Menus before any item is added gives zero
        /// items rather than a null reference. Nothing in this class adds to the list or orders it.
        /// </summary>
        public List<NewMenuClass> Menus = new List<NewMenuClass>();
        /// <summary>
        /// Unlike NewMenuClass, no fallback is assigned, so a group whose key is not matched in
        /// SetImage keeps a null icon, and any code that draws it receives null.
        /// </summary>
        public Image icon = null;

        public NewMenuGroupClass(int Index, string Key, string Title)
        {
            this.Index = Index;
            this.Key = Key;
            this.Title = Title;
            // Called last for the same reason as in NewMenuClass: the lookup reads Key, which must
            // already be stored.
            SetImage();
        }

        /// <summary>
        /// Exact, case-sensitive key lookup with no fallback. Example: "Support" gives
        /// Resources.Help_and_support_icon, while "support", a null key or an unknown key leaves
        /// icon at null.
        /// </summary>
        private void SetImage()
        {
            switch (Key)
            {
                case "Accounting":
                    icon = Resources.Accounting;
                    break;
                case "StudentsAndShahrie":
                    icon = Resources.StudentsAndShahrie;
                    break;
                case "Doreha":
                    icon = Resources.Doreha;
                    break;
                case "Khazanehdari":
                    icon = Resources.Khazanehdari;
                    break;
                case "Employees":
                    icon = Resources.Employees;
                    break;
                case "Salary":
                    icon = Resources.Salary;
                    break;
                case "Sessions":
                    icon = Resources.Sessions;
                    break;
                case "SendAndReceive":
                    icon = Resources.SendAndReceive;
                    break;
                case "Reports":
                    icon = Resources.Reports;
                    break;
                case "BasicTables":
                    icon = Resources.BasicTables;
                    break;
                case "Support":
                    icon = Resources.Help_and_support_icon;
                    break;
                case "Smses":
                    icon = Resources.Smses;
                    // Only the keys listed above get a picture, so adding a new group key needs a
                    // matching case here, or that group shows no icon.
                    break;



            }
        }
    }


}
