/*
 * Builds fixed lists of menu descriptors and exports the menu tables to a file in the install
 * folder. The three list builders construct `MenuClass` entries from literal section and item keys
 * and return them to the caller. Two of them also pass display text. They share no state, touch no
 * database, and can be called in any order. `FillMenus` is separate: it reads the "MenuGroups",
 * "Menus" and "RuleDefaultMenus" tables through `Commons.DBAccess`, bundles them into one
 * `DataSet`, packs it with `Commons.DataPacker` and writes the bytes to "MenuAndRules.info".
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Commons;
namespace Common
{
    /// <summary>
    /// Has no fields, so an instance carries no state between calls and any instance gives the same
    /// results.
    /// </summary>
    public class ShowMenu
    {
        /// <summary>
        /// Returns a new list on every call, so a caller may add to or remove from it without
        /// changing later results. Entries are appended in source order, and that order is kept in
        /// the returned list.
        /// </summary>
        public List<MenuClass> GetNewRightMenusToAdd()
        {
            // Holds the entries in the order they are created; `mc` is reused only as a temporary
            // for each new entry.
            List<MenuClass> l = new List<MenuClass>();
            // Each entry here passes a section key, an item key and two text strings. The same
            // item key can appear under a different section elsewhere: "ShahrieAghsatManager" is
            // also listed under "PaymentAndReceive" in `GetMenusToUpdateGroup`.
            MenuClass mc = new MenuClass("StudentOperations", "ShahrieAghsatManager", "مديريت قسط بندي شهريه دانش آموزان", "مديريت قسط بندي شهريه دانش آموزان");
            l.Add(mc);
            mc = new MenuClass("Cheques", "BestankaranCheques", "چک هاي تحويلي به بستانکاران", "چک هاي تحويلي به بستانکاران");
            l.Add(mc);
            // "CheckAccountDetail" is also listed in `GetMenusToUpdateGroup`, under the section
            // key "ViewFinantionalBooks".
            mc = new MenuClass("ViewAndPrint", "CheckAccountDetail", "بررسي وضعيت حسابها", "بررسي وضعيت حسابها");
            l.Add(mc);
            mc = new MenuClass("BasicTables", "SelectFiscalYear", "انتخاب سال مالي", "انتخاب سال مالي");
            l.Add(mc);
            mc = new MenuClass("BasicTables", "SetChequePrintSetting", "تنظيمات چاپ چک", "تنظيمات چاپ چک");
            l.Add(mc);
            mc = new MenuClass("BasicTables", "PaperAndFontSetting", "تنظيمات کاغذ و قلم هاي چاپ", "تنظيمات کاغذ و قلم هاي چاپ");
            l.Add(mc);
            mc = new MenuClass("StudentAndTeachers", "EmployeeEblaghs", "مديريت ابلاغ ها", "مديريت ابلاغ ها");
            l.Add(mc);
            mc = new MenuClass("StudentAndTeachers", "DorehaManagment", "مديريت دوره ها", "مديريت دوره ها");
            l.Add(mc);
            mc = new MenuClass("StudentAndTeachers", "ReplaceStudentId", "تغيير شماره دانش آموزي", "تغيير شماره دانش آموزي");
            l.Add(mc);
            mc = new MenuClass("StudentAndTeachers", "DeleteOrChangeStateStudent", "حذف يا تغيير وضعيت دانش آموز", "حذف يا تغيير وضعيت دانش آموز");
            l.Add(mc);
            mc = new MenuClass("StudentAndTeachers", "ClassificationStudents", "کلاسبندي دانش آموزان", "کلاسبندي دانش آموزان");
            l.Add(mc);

            // Entries under the "SendAndReceive" section key start here.
            mc = new MenuClass("SendAndReceive", "SendingData", "ارسال اطلاعات به پايگاه", "ارسال اطلاعات به پايگاه");
            l.Add(mc);
            mc = new MenuClass("SendAndReceive", "RecieveData", "دريافت اطلاعات از پايگاه", "دريافت اطلاعات از پايگاه");
            l.Add(mc);
            mc = new MenuClass("SendAndReceive", "RenvebexMessages", "پيام هاي ارسالي از شرکت نمونه", "پيام هاي ارسالي از شرکت نمونه");
            l.Add(mc);
            mc = new MenuClass("SendAndReceive", "SmsManager", "مديريت پيامکها", "مديريت پيامکها");
            l.Add(mc);
            // These two "BasicTables" entries follow the "SendAndReceive" block, so entries of one
            // section key are not grouped together in the list.
            mc = new MenuClass("BasicTables", "SmsSetting", "تنظيمات متن پيامکها", "تنظيمات متن پيامکها");
            l.Add(mc);
            mc = new MenuClass("BasicTables", "StudentsMobiles", "ثبت شماره موبايل دانش آموزان", "ثبت شماره موبايل دانش آموزان");
            l.Add(mc);

            mc = new MenuClass("BasicTables", "DefineDoroos", "تعريف و ويرايش دروس", "تعريف و ويرايش دروس");
            l.Add(mc);
            mc = new MenuClass("BasicTables", "DefineParentJobs", "تعريف و ويرايش مشاغل والدين", "تعريف و ويرايش مشاغل والدين");
            l.Add(mc);
            mc = new MenuClass("BasicTables", "DefineSubSchools", "تعريف مدارس زيرمجموعه مجتمع", "تعريف مدارس زيرمجموعه مجتمع");
            l.Add(mc);
            mc = new MenuClass("BasicTables", "SetFormColor", "تنظيم رنگ پنجره ها", "تنظيم رنگ پنجره ها");
            l.Add(mc);
            mc = new MenuClass("BasicTables", "DefinePosts", "تعریف و ویرایش پست ها", "تعریف و ویرایش پست ها");
            l.Add(mc);

            // Entries sharing a section key need not be adjacent. This one and the
            // "ShahrieSetting" entry below come between the "BasicTables" and "Accounting" blocks.
            mc = new MenuClass("PaymentAndReceive", "StudentShahrieReturnBack", "برگشت شهريه به دانش آموز", "برگشت شهريه به دانش آموز");
            l.Add(mc);
            mc = new MenuClass("ShahrieSetting", "StudentShahrieConflictEdit", "بررسي مغايرت ها در پرداخت نوع شهريه", "بررسي مغايرت ها در پرداخت نوع شهريه");
            l.Add(mc);

            mc = new MenuClass("Accounting", "StudentPishPardakhtTahaghogh", "ثبت سند پيش دريافت به شهريه", "ثبت سند پيش دريافت به شهريه");
            l.Add(mc);
            mc = new MenuClass("Accounting", "StudentChequesPishPardakhtTahaghogh", "ثبت سند چکهاي پيش دريافت به شهريه", "ثبت سند چکهاي پيش دريافت به شهريه");
            l.Add(mc);
            mc = new MenuClass("Accounting", "SetUnKnownPaymentToShahrie", "تنظيم دریافتهاي نامشخص دانش آموزان به شهريه ها", "تنظيم دریافتهاي نامشخص دانش آموزان به شهريه ها");
            l.Add(mc);

            // These three "SpecialReports" entries are each created and added on a single line.
            // They behave the same as the two-line form used elsewhere.
            mc = new MenuClass("SpecialReports", "AllStudentsBill", "ليست صورتحساب کلي", "ليست صورتحساب کلي"); l.Add(mc);
            mc = new MenuClass("SpecialReports", "StudentsChequesReport", "گزارش چکهاي دانش آموزان", "گزارش چکهاي دانش آموزان"); l.Add(mc);
            mc = new MenuClass("SpecialReports", "StudentsAghsatReport", "گزارش اقساط شهريه هاي دانش آموزان", "گزارش اقساط شهريه هاي دانش آموزان"); l.Add(mc);

            // From here to the end of the method, every entry uses the "Accounting" section key.
            mc = new MenuClass("Accounting", "CreateFirstDoc", "ثبت سند افتتاحيه", "ثبت سند افتتاحيه");
            l.Add(mc);
            mc = new MenuClass("Accounting", "RepeatedStudentEduYear", "دانش آموزان تکراري سال تحصيلي", "دانش آموزان تکراري سال تحصيلي");
            l.Add(mc);
            mc = new MenuClass("Accounting", "DorehTypes", "تعريف و ويرايش انواع محتوي دوره", "تعريف و ويرايش انواع محتوي دوره");
            l.Add(mc);
            mc = new MenuClass("Accounting", "DorehClasses", "تعريف و ويرايش کلاسها", "تعريف و ويرايش کلاسها");
            l.Add(mc);
            mc = new MenuClass("Accounting", "CreateNewDoreh", "ايجاد دوره جديد", "ايجاد دوره جديد");
            l.Add(mc);
            mc = new MenuClass("Accounting", "DorehGrouping", "گروه بندي دوره ها", "گروه بندي دوره ها");
            l.Add(mc);
            mc = new MenuClass("Accounting", "DorehClassify", "کلاس بندي دوره ها", "کلاس بندي دوره ها");
            l.Add(mc);
            mc = new MenuClass("Accounting", "DorehStudentsAddRemove", "اضافه و حذف دانش آموزان در دوره ها", "اضافه و حذف دانش آموزان در دوره ها");
            l.Add(mc);
            mc = new MenuClass("Accounting", "DorehGroupStudentsAddRemove", "اضافه و حذف دانش آموزان در گروه ها", "اضافه و حذف دانش آموزان در گروه ها");
            l.Add(mc);
            mc = new MenuClass("Accounting", "DorehPrintStudentTiming", "چاپ برنامه هفتگی دانش آموز", "چاپ برنامه هفتگی دانش آموز");
            l.Add(mc);
            // The third and fourth strings are not always equal. Here each one is passed exactly
            // as written.
            mc = new MenuClass("Accounting", "DorehViewRevenue", "بررسي درآمد دورهها", "چاپ برنامه هفتگی دانش آموز");
            l.Add(mc);
            mc = new MenuClass("Accounting", "DorehMainTypes", "تعريف و ويرايش انواع دوره", "تعريف و ويرايش انواع دوره");
            l.Add(mc);
            mc = new MenuClass("Accounting", "DorehPrintTeacherTiming", "چاپ برنامه هفتگي مربي", "تعريف و ويرايش انواع دوره");
            l.Add(mc);
            mc = new MenuClass("Accounting", "DorehStudentsReports", "گزارش ليست دانش آموزان", "تعريف و ويرايش انواع دوره");
            l.Add(mc);
            mc = new MenuClass("Accounting", "EduYearsToShow", "انتخاب سالهاي تحصيلي", "انتخاب سالهاي تحصيلي");
            l.Add(mc);
            mc = new MenuClass("Accounting", "SendStudentListToSmsSystem", "ارسال ليست دانش آموزان به سامانه پيامک", "انتخاب سالهاي تحصيلي");
            l.Add(mc);
            mc = new MenuClass("Accounting", "AsnadeTajmiShode", "اسناد تجميع شده", "اسناد تجميع شده");
            l.Add(mc);
            mc = new MenuClass("Accounting", "StudentShahrieReports", "گزارش شهريه دانش آموزان", "ا شده");
            l.Add(mc);
            mc = new MenuClass("Accounting", "NaghdChequeReports", "گزارش نقد و چک", "ا شده");
            l.Add(mc);
            mc = new MenuClass("Accounting", "ViewBalance8", "تراز آزمايشي 8 ستوني", "ا شده");
            l.Add(mc);

            // From here on, entries use the three-argument constructor and pass no fourth string.
            mc = new MenuClass("Accounting", "StudentShahrieDetailReports", "گزارش جزئيات شهريه");
            l.Add(mc);
            mc = new MenuClass("Accounting", "GetOrgSpecification", "دريافت مشخصات آموزشگاه");
            l.Add(mc);
            mc = new MenuClass("Accounting", "StudentCancelEdu", "انصراف از تحصیل");
            l.Add(mc);
            mc = new MenuClass("Accounting", "SetBankNo", "تنظیم مشخصات حسابهای بانکی");
            l.Add(mc);
            mc = new MenuClass("Accounting", "AccountsReport", "گزارش حسابها");
            l.Add(mc);
            // The returned list holds one entry per `Add` call above, with nothing filtered or
            // deduplicated.
            return l;
        }
        /// <summary>
        /// Builds a new list on each call. Every entry uses the section key "OtherMenu" and passes
        /// two identical text strings.
        /// </summary>
        public List<MenuClass> GetNewOtherMenusToAdd()
        {
            List<MenuClass> l = new List<MenuClass>();
            MenuClass mc = new MenuClass("OtherMenu", "Search", "جستجو در اسناد", "جستجو در اسناد");
            l.Add(mc);
            mc = new MenuClass("OtherMenu", "InternetSetting", "تنظيمات اينترنت", "تنظيمات اينترنت");
            l.Add(mc);
            mc = new MenuClass("OtherMenu", "UserList", "ليست کاربران", "ليست کاربران");
            l.Add(mc);
            mc = new MenuClass("OtherMenu", "SendError", "ارسال خطاها به شرکت", "ارسال خطاها به شرکت");
            l.Add(mc);
            mc = new MenuClass("OtherMenu", "ChangeDatabaseToSql", "تبدیل اطلاعات به اس کیو ال", "تبدیل اطلاعات به اس کیو ال");
            l.Add(mc);
            mc = new MenuClass("OtherMenu", "UpdateSoftware", "بروزرساني نرم افزار", "بروزرساني نرم افزار");
            l.Add(mc);
            // Returns exactly the six entries added above, in the order they were added.
            return l;
        }
        /// <summary>
        /// Uses only the two-argument constructor, so the entries carry just a section key and an
        /// item key, with no text. A fresh list is returned on each call.
        /// </summary>
        public List<MenuClass> GetMenusToUpdateGroup()
        {
            List<MenuClass> l = new List<MenuClass>();

            // Each entry is created and added on one line; `mc` only holds the latest entry before
            // it is appended.
            MenuClass mc = new MenuClass("Accounting", "CreateDocByWizard"); l.Add(mc);
            mc = new MenuClass("Accounting", "NewDocGeneral"); l.Add(mc);
            mc = new MenuClass("Accounting", "CreateStudentEmployeeDocs"); l.Add(mc);
            mc = new MenuClass("Accounting", "DocsList"); l.Add(mc);
            mc = new MenuClass("Accounting", "OrderDocs"); l.Add(mc);
            mc = new MenuClass("Accounting", "CleanDocsBug"); l.Add(mc);
            mc = new MenuClass("Accounting", "RestoreInformation"); l.Add(mc);
            mc = new MenuClass("Accounting", "CloseFiscalYear"); l.Add(mc);

            // Entries under the "Cheques" section key.
            mc = new MenuClass("Cheques", "NewSessioin"); l.Add(mc);
            mc = new MenuClass("Cheques", "CopySession"); l.Add(mc);
            mc = new MenuClass("Cheques", "SessionList"); l.Add(mc);

            // Entries under the "ViewFinantionalBooks" section key, spelled exactly as written.
            // The item key "PrintGeneralBook" is added twice in this block, so the list holds two
            // separate entries with that key.
            mc = new MenuClass("ViewFinantionalBooks", "PrintBalances"); l.Add(mc);
            mc = new MenuClass("ViewFinantionalBooks", "ViewMainBalances"); l.Add(mc);
            mc = new MenuClass("ViewFinantionalBooks", "ViewSoodZianBill"); l.Add(mc);
            mc = new MenuClass("ViewFinantionalBooks", "ViewBankRemains"); l.Add(mc);
            mc = new MenuClass("ViewFinantionalBooks", "CheckAccountDetail"); l.Add(mc);
            mc = new MenuClass("ViewFinantionalBooks", "CheckBankAndDocs"); l.Add(mc);
            mc = new MenuClass("ViewFinantionalBooks", "PrintGeneralBook"); l.Add(mc);
            mc = new MenuClass("ViewFinantionalBooks", "PrintMiddleBook"); l.Add(mc);
            mc = new MenuClass("ViewFinantionalBooks", "PrintGeneralBook"); l.Add(mc);

            // Entries under the "StudentAndTeachers" section key.
            mc = new MenuClass("StudentAndTeachers", "ViewStudentBill"); l.Add(mc);
            mc = new MenuClass("StudentAndTeachers", "StudentList"); l.Add(mc);
            mc = new MenuClass("StudentAndTeachers", "SetStudentsGroup"); l.Add(mc);
            mc = new MenuClass("StudentAndTeachers", "ViewEmployeeBill"); l.Add(mc);
            mc = new MenuClass("StudentAndTeachers", "EmployeesList"); l.Add(mc);

            // Entries under the "PaymentAndReceive" section key.
            mc = new MenuClass("PaymentAndReceive", "SaveStudentsPayments"); l.Add(mc);
            mc = new MenuClass("PaymentAndReceive", "SaveStudentsCheques"); l.Add(mc);
            mc = new MenuClass("PaymentAndReceive", "StudenetSpecificRecieve"); l.Add(mc);
            mc = new MenuClass("PaymentAndReceive", "ShahrieAghsatManager"); l.Add(mc);
            mc = new MenuClass("PaymentAndReceive", "SaveEmployeesPayments"); l.Add(mc);
            mc = new MenuClass("PaymentAndReceive", "EmployeesSalaryPayments"); l.Add(mc);
            mc = new MenuClass("PaymentAndReceive", "EmployeeSpecificPayment"); l.Add(mc);
            mc = new MenuClass("PaymentAndReceive", "Vams"); l.Add(mc);

            // Entries under the "ShahrieSetting" section key.
            mc = new MenuClass("ShahrieSetting", "SetLevelShahrie"); l.Add(mc);
            mc = new MenuClass("ShahrieSetting", "DefineOtherShahrie"); l.Add(mc);
            mc = new MenuClass("ShahrieSetting", "SetStudentsOtherShahrie"); l.Add(mc);
            mc = new MenuClass("ShahrieSetting", "DefineRebates"); l.Add(mc);
            mc = new MenuClass("ShahrieSetting", "SetStudentsRebates"); l.Add(mc);
            mc = new MenuClass("ShahrieSetting", "DefineFields"); l.Add(mc);
            mc = new MenuClass("ShahrieSetting", "DefineCourseTypes"); l.Add(mc);

            // Entries under the "PaymentSetting" section key.
            mc = new MenuClass("PaymentSetting", "SetEmployeesHours"); l.Add(mc);
            mc = new MenuClass("PaymentSetting", "SetEmployeesSalary"); l.Add(mc);
            mc = new MenuClass("PaymentSetting", "SetEmployeesInsurance"); l.Add(mc);
            mc = new MenuClass("PaymentSetting", "DefineOtherPayments"); l.Add(mc);
            mc = new MenuClass("PaymentSetting", "DefineOtherReduces"); l.Add(mc);

            // Entries under the "SpecialReports" section key.
            mc = new MenuClass("SpecialReports", "DebtorStudentList"); l.Add(mc);
            mc = new MenuClass("SpecialReports", "CreditorEmployees"); l.Add(mc);
            mc = new MenuClass("SpecialReports", "ViewTankhahPayments"); l.Add(mc);
            // The returned list can contain repeated pairs of section and item keys, since nothing
            // deduplicates them.
            return l;
        }
        /// <summary>
        /// Exports three tables into one packed file. If the load for any table throws, the
        /// exception leaves the method before the file is written.
        /// </summary>
        public void FillMenus()
        {
            // The order in this list sets the order of the tables inside the exported `DataSet`.
            List<string> tables = new List<string>();
            tables.Add("MenuGroups");
            tables.Add("Menus");
            tables.Add("RuleDefaultMenus");

            // One accessor is created for "MenuGroups" and reused for all three tables. Only its
            // `TableName` is changed between loads.
            Commons.DBAccess Groups = Commons.DBAccess.GetDB("MenuGroups");
            // The `DataSet` name "MenuAndRules" is part of what `PackDataSet` receives.
            DataSet ds = new DataSet("MenuAndRules");
            DataTable dt;
            // Loads the tables one at a time, in the order "MenuGroups", "Menus",
            // "RuleDefaultMenus".
            foreach (string s in tables)
            {
                // This assignment must come before `LoadRecords`, because the accessor reads from
                // whatever `TableName` it holds at that moment. Without it, every pass would read
                // the same table.
                Groups.TableName = s;
                dt = Groups.LoadRecords();
                // Renames the loaded table to its source name. Adding two tables with the same
                // name to a `DataSet` throws `DuplicateNameException`, and the names also let the
                // tables be found again after unpacking.
                dt.TableName = s;
                // `Copy` makes a table that belongs to no `DataSet`. `Tables.Add` throws if a
                // table already belongs to another `DataSet`, so adding the copy avoids that even
                // if `LoadRecords` returned one that does.
                ds.Tables.Add(dt.Copy());
            }
            // Writes to "MenuAndRules.info" directly under `Commons.Functions.InstallPath`, using
            // a literal backslash as the separator. `File.WriteAllBytes` creates the file, or
            // replaces any existing file with the packed bytes.
            System.IO.File.WriteAllBytes(Commons.Functions.InstallPath + "\\MenuAndRules.info", Commons.DataPacker.PackDataSet(ds));
        }
    }
}
