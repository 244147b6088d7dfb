/*
 * Builds the application's main menu as a list of groups, trims it to what the current user may
 * open, and supplies per-user shortcuts and menu icons. GetAllMenus first asks CheckSentDocs
 * whether unsent accounting documents for the current fiscal year are too far apart. If they are,
 * it leaves out every group except the send-and-receive one, so the user must send data before
 * working again. CheckAccessablity then filters that list in place against the user's rows in the
 * UserMenus table. GetMyShortcuts and GetMenuImage read the filtered groups or single keys.
 * Separators are NewMenuClass items with Index 0, and the filtering and collapsing logic depends
 * on that convention.
 */
namespace Common
{
    using Commons;
    using StudentTeacherManagment;
    using System;
    using System.Collections.Generic;
    using System.Data;

    /// <summary>
    /// Holds no fields of its own; every method reads shared state from STVariables,
    /// common.MyVariables and the application settings, so results change as those globals change.
    /// </summary>
    public class MenuManager
    {
        /// <summary>
        /// Returns false only when unsent documents of the current fiscal year span more than the
        /// send period; every other path returns true and unlocks the full menu.
        /// </summary>
        private bool CheckSentDocs()
        {
            // The check applies only to the two VabastegiTypes values named here; any other type
            // skips the database entirely and is always allowed.
            if ((STVariables.VabastegiType != VabastegiTypes.MostaghelWithParent) && (STVariables.VabastegiType != VabastegiTypes.MojtamaWithNazer))
            {
                return true;
            }
            // KeepConnection keeps one connection open across GetCount and LoadRecords, so each
            // exit path below must call DisConnect itself.
            DBAccess db = DBAccess.GetDB("Docs");
            db.KeepConnection = true;
            // Restricts the count to the fiscal year selected in settings; documents of other
            // years never block the menu.
            db.Condition = "(FiscalYearID=" + ZalroNex.Properties.Settings.Default.currentFiscalYearId + ")";
            // With zero or one document in the year there is nothing to compare, so the menus stay
            // enabled.
            if (db.GetCount() <= 1)
            {
                db.DisConnect();
                return true;
            }
            long num = DateTimeManager.GetNowDateLong();
            num = DateTimeManager.subtractInteger(num, common.MyVariables.SendDataPeriod);
            // Replaces the earlier condition on the same DBAccess object, keeping the fiscal year
            // filter and adding the SendState test. The explicit IS NULL branch is needed because
            // a NULL SendState does not satisfy a <> comparison in SQL, and without it those rows
            // would be skipped.
            db.Condition = "((SendState<>" + 4 + ")OR(SendState IS NULL))AND(FiscalYearID=" + ZalroNex.Properties.Settings.Default.currentFiscalYearId + ")";
            DataTable tbl = db.LoadRecords();
            // No matching row means nothing is pending, so the menu is unlocked.
            if (db.IsEmptyTable(tbl))
            {
                db.DisConnect();
                return true;
            }
            int num2 = 0;
            long num3 = 0L;
            // The rows are already in the DataTable, so the connection is closed before the loop
            // and the loop works on in-memory data only.
            db.DisConnect();
            foreach (DataRow row in tbl.Rows)
            {
                num2++;
                // IssueDate is read as text and parsed to Int64; a NULL or non-numeric value makes
                // Convert.ToInt64 throw, and the exception leaves this method and GetAllMenus.
                long num4 = Convert.ToInt64(row["IssueDate"].ToString());
                // The first row in the order LoadRecords returns it becomes the baseline date;
                // later rows are compared only with this baseline, not with each other.
                if (num2 == 1)
                {
                    num3 = num4;
                }
                else
                {
                    // The period is taken off the later row's date and the result is compared with
                    // the baseline. If the shifted date is still after the baseline, the gap
                    // exceeds SendDataPeriod as DateTimeManager.subtractInteger measures it, and
                    // the method returns false at once without scanning the remaining rows.
                    long num5 = DateTimeManager.subtractInteger(num4, common.MyVariables.SendDataPeriod);
                    if (num5 > num3)
                    {
                        return false;
                    }
                }
            }
            // Reached when every unsent row lies within one period of the baseline.
            return true;
        }

        /// <summary>
        /// Returns the groups in display order: groups 1 to 7, then 8, then 9 to 12 when
        /// CheckSentDocs passes, or only group 8 when it fails. A new list is built on every call,
        /// so callers may change it freely. CheckAccessablity relies on that, because it removes
        /// items in place.
        /// </summary>
        public List<NewMenuGroupClass> GetAllMenus()
        {
            List<NewMenuGroupClass> list = new List<NewMenuGroupClass>();
            // The result is kept in flag because it decides both the block above group 8 and the
            // block after it; calling CheckSentDocs once avoids a second database round trip.
            bool flag = this.CheckSentDocs();
            if (flag)
            {
                // NewMenuClass takes an index, a key and a display title. The key is what
                // CheckAccessablity, GetMyShortcuts and GetMenuImage match on, so renaming a key
                // here also requires changing the UserMenus rows and the image switch.
                NewMenuGroupClass item = new NewMenuGroupClass(1, "Accounting", "مالي و حسابداري");
                item.Menus.Add(new NewMenuClass(1, "NewDocGeneral", " ایجاد سند دستی"));
                item.Menus.Add(new NewMenuClass(2, "CreateDocByWizard", "ایجاد سند خودکار"));
                item.Menus.Add(new NewMenuClass(3, "DocsList", "مشاهده ليست اسناد"));
                item.Menus.Add(new NewMenuClass(4, "OrderDocs", "مرتب نمودن اسناد"));
                // An item with Index 0 and key " " is a separator. CheckAccessablity never removes
                // it for lack of access and only collapses runs of them.
                item.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                item.Menus.Add(new NewMenuClass(5, "Search", "جستجو در اسناد"));
                item.Menus.Add(new NewMenuClass(6, "RestoreInformation", "بازسازي اسناد"));
                item.Menus.Add(new NewMenuClass(7, "CleanDocsBug", "بررسی اشکالات"));
                item.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                item.Menus.Add(new NewMenuClass(9, "StudentChequesPishPardakhtTahaghogh", "ثبت سند چکهاي پيش دريافت به شهريه"));
                item.Menus.Add(new NewMenuClass(10, "StudentPishPardakhtTahaghogh", "ثبت سند پيش دريافت به شهريه"));
                item.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                item.Menus.Add(new NewMenuClass(11, "CheckBankAndDocs", "مغایرت بانکی"));
                item.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                item.Menus.Add(new NewMenuClass(12, "CreateFirstDoc", "ایجاد سند افتتاحيه"));
                item.Menus.Add(new NewMenuClass(13, "CloseFiscalYear", "عملیات بستن  سال مالی"));
                list.Add(item);
                NewMenuGroupClass class3 = new NewMenuGroupClass(2, "StudentsAndShahrie", "دانش آموزی و  شهریه");
                class3.Menus.Add(new NewMenuClass(1, "StudentList", "لیست دانش آموزان"));
                class3.Menus.Add(new NewMenuClass(2, "SetStudentsGroup", "گروه بندی دانش آموزان"));
                class3.Menus.Add(new NewMenuClass(3, "ClassificationStudents", "تعيين کلاس دانش آموزان"));
                class3.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class3.Menus.Add(new NewMenuClass(4, "SetLevelShahrie", "تعریف  شهریه های مصوب"));
                class3.Menus.Add(new NewMenuClass(5, "DefineOtherShahrie", "تعریف  سایر دریافتی ها"));
                class3.Menus.Add(new NewMenuClass(6, "DefineRebates", "تعریف انوع تخفیف ها"));
                class3.Menus.Add(new NewMenuClass(7, "SetStudentsOtherShahrie", "اختصاص سایر دریافتی  به دانش آموزان"));
                class3.Menus.Add(new NewMenuClass(8, "SetStudentsRebates", "اختصاص تخفیف به دانش اموزان"));
                class3.Menus.Add(new NewMenuClass(9, "SetUnKnownPaymentToShahrie", "تنظيم دریافتهاي نامشخص به شهريه ها"));
                class3.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class3.Menus.Add(new NewMenuClass(10, "ShahrieAghsatManager", "قسط بندی شهریه ها"));
                class3.Menus.Add(new NewMenuClass(11, "StudentsAghsatReport", "پیگیری اقساط معوق"));
                class3.Menus.Add(new NewMenuClass(12, "StudentsChequesReport", "پیگیری چکهاي دانش آموزان"));
                class3.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class3.Menus.Add(new NewMenuClass(13, "ViewStudentBill", "مشاهده صورتحساب"));
                class3.Menus.Add(new NewMenuClass(14, "AllStudentsBill", "ليست صورتحساب کلي"));
                class3.Menus.Add(new NewMenuClass(15, "DebtorStudentList", "ليست دانش آموزان بدهکار"));
                class3.Menus.Add(new NewMenuClass(16, "StudentShahrieConflictEdit", "بررسي مغايرت ها در پرداخت نوع شهريه"));
                class3.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class3.Menus.Add(new NewMenuClass(17, "ReplaceStudentId", "تغییر شماره دانش اموزی"));
                class3.Menus.Add(new NewMenuClass(18, "DeleteOrChangeStateStudent", "حذف يا تغيير وضعيت دانش آموز"));
                class3.Menus.Add(new NewMenuClass(19, "RepeatedStudentEduYear", "دانش آموزان تکراري سال تحصيلي"));
                class3.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class3.Menus.Add(new NewMenuClass(20, "EduYearsToShow", "انتخاب سالهاي تحصيلي"));
                class3.Menus.Add(new NewMenuClass(21, "StudentCancelEdu", "انصراف از تحصیل"));
                list.Add(class3);
                NewMenuGroupClass class4 = new NewMenuGroupClass(3, "Khazanehdari", "دریافت و پرداخت");
                class4.Menus.Add(new NewMenuClass(1, "NewChequeIssue", "صدور چک"));
                class4.Menus.Add(new NewMenuClass(2, "ChequeRelationWithDocs", "بررسی اسناد بدون چک"));
                class4.Menus.Add(new NewMenuClass(3, "ChequeSearch", "جستجو در چک های صادره"));
                class4.Menus.Add(new NewMenuClass(4, "BestankaranCheques", "چک هاي تحويلي به بستانکاران"));
                class4.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class4.Menus.Add(new NewMenuClass(5, "ChequeBooks", "تعریف دسته چک"));
                class4.Menus.Add(new NewMenuClass(6, "EbtalCheque", "ابطال سریال چک"));
                class4.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class4.Menus.Add(new NewMenuClass(7, "SaveStudentsCheques", "ثبت چک های دریافتی"));
                class4.Menus.Add(new NewMenuClass(8, "SaveStudentsPayments", "ثبت وجوه دریافتی"));
                class4.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class4.Menus.Add(new NewMenuClass(9, "EmployeesSalaryPayments", "پرداخت حقوق و دستمزد"));
                // Several items share the key "xxx", so in CheckAccessablity they are all kept or
                // all removed together, depending only on whether the user has a "xxx" row.
                class4.Menus.Add(new NewMenuClass(10, "xxx", "پرداخت حق بیمه کارکنان"));
                class4.Menus.Add(new NewMenuClass(11, "xxx", "پرداخت مالیات حقوق و دستمزد"));
                class4.Menus.Add(new NewMenuClass(12, "SaveEmployeesPayments", "پرداخت مساعده به کارکنان"));
                class4.Menus.Add(new NewMenuClass(13, "EmployeeSpecificPayment", "پرداخت هاي ويژه به پرسنل"));
                class4.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class4.Menus.Add(new NewMenuClass(14, "Vams", "پرداخت وام"));
                class4.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class4.Menus.Add(new NewMenuClass(15, "StudenetSpecificRecieve", "دريافت هاي ويژه از دانش آموزان"));
                class4.Menus.Add(new NewMenuClass(16, "StudentShahrieReturnBack", "برگشت شهریه دانش آموزی"));
                class4.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class4.Menus.Add(new NewMenuClass(15, "SetBankNo", "تنظیم مشخصات حسابهای بانکی"));
                list.Add(class4);
                NewMenuGroupClass class5 = new NewMenuGroupClass(4, "Employees", "احکام و ابلاغ");
                class5.Menus.Add(new NewMenuClass(1, "EmployeesList", "لیست کارکنان"));
                class5.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class5.Menus.Add(new NewMenuClass(2, "EmployeeEblaghs", "صدور ابلاغ"));
                class5.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class5.Menus.Add(new NewMenuClass(3, "DefineOtherPayments", "تعریف عناوین پرداختی ها به پرسنل"));
                class5.Menus.Add(new NewMenuClass(4, "DefineOtherReduces", "تعریف عناوین کسورات کارکنان"));
                class5.Menus.Add(new NewMenuClass(5, "DefinePosts", "تعریف و ویرایش پست ها"));
                list.Add(class5);
                NewMenuGroupClass class6 = new NewMenuGroupClass(5, "Salary", "حقوق و دستمزد");
                class6.Menus.Add(new NewMenuClass(1, "SetEmployeesHours", "ثبت ساعات کاری کارکنان"));
                class6.Menus.Add(new NewMenuClass(2, "SetEmployeesSalary", "تنظیم لیست حقوق "));
                class6.Menus.Add(new NewMenuClass(3, "SetEmployeesInsurance", "تنظیم لیست بیمه"));
                class6.Menus.Add(new NewMenuClass(4, "xxx", "تتظیم لیست مالیات"));
                class6.Menus.Add(new NewMenuClass(5, "CreditorEmployees", "ليست پرسنل طلبکار"));
                class6.Menus.Add(new NewMenuClass(6, "ViewEmployeeBill", "مشاهده صورتحساب پرسنل"));
                list.Add(class6);
                NewMenuGroupClass class7 = new NewMenuGroupClass(6, "Doreha", "دوره های آموزشی");
                class7.Menus.Add(new NewMenuClass(1, "DorehaManagment", "تعريف و ويرايش دوره ها"));
                class7.Menus.Add(new NewMenuClass(2, "DorehGrouping", "تشکيل دوره ها"));
                class7.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class7.Menus.Add(new NewMenuClass(3, "DorehPrintStudentTiming", "چاپ برنامه هفتگی دانش آموز"));
                class7.Menus.Add(new NewMenuClass(4, "DorehPrintTeacherTiming", "چاپ برنامه هفتگي مربي"));
                class7.Menus.Add(new NewMenuClass(5, "DorehStudentsReports", "گزارش ليست دانش آموزان"));
                class7.Menus.Add(new NewMenuClass(6, "DorehViewRevenue", "بررسي درآمد دوره ها"));
                class7.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class7.Menus.Add(new NewMenuClass(7, "DorehMainTypes", "تعريف و ويرايش انواع دوره"));
                class7.Menus.Add(new NewMenuClass(8, "DorehTypes", "تعريف و ويرايش انواع محتوي دوره"));
                class7.Menus.Add(new NewMenuClass(9, "DorehClasses", "تعريف و ويرايش کلاسها"));
                list.Add(class7);
                NewMenuGroupClass class8 = new NewMenuGroupClass(7, "Sessions", "شورای مالی");
                class8.Menus.Add(new NewMenuClass(1, "NewSessioin", "صورتجلسه جدید شورای مالی"));
                class8.Menus.Add(new NewMenuClass(2, "CopySession", "صورتجلسه به روش کپی"));
                class8.Menus.Add(new NewMenuClass(3, "SessionList", "لیست صورتجلسات"));
                list.Add(class8);
            }
            else
            {
                // In this branch the returned list ends up holding only the SendAndReceive group,
                // so that the user can still reach the sending items that clear the block.
                FarsiMSG.Show("منوها در صورتی فعال می شوند که اطلاعات را به پایگاه ارسال نمائید");
            }
            // Built on both paths, so the send and receive features stay reachable even when the
            // other groups are withheld.
            NewMenuGroupClass class13 = new NewMenuGroupClass(8, "SendAndReceive", "ارسال و دريافت");
            // These are the same two types that CheckSentDocs checks. The items for receiving
            // settings and sending data appear only for the types whose menus can be blocked.
            if ((STVariables.VabastegiType == VabastegiTypes.MostaghelWithParent) || (STVariables.VabastegiType == VabastegiTypes.MojtamaWithNazer))
            {
                class13.Menus.Add(new NewMenuClass(1, "RecieveData", "دريافت تنظيمات از پايگاه"));
                class13.Menus.Add(new NewMenuClass(2, "SendingData", "ارسال اطلاعات به پايگاه"));
            }
            class13.Menus.Add(new NewMenuClass(3, "SendEmployeeBillToWeb", "ارسال صورتحساب پرسنل به وب سايت"));
            class13.Menus.Add(new NewMenuClass(4, "SendStudentBillToWeb", "ارسال صورتحساب دانش آموزان به وب سايت"));
            class13.Menus.Add(new NewMenuClass(5, "RenvebexMessages", "پيام هاي ارسالي از شرکت نمونه"));
            list.Add(class13);
            // Uses the same stored result as above, so groups 9 to 12 appear or vanish together
            // with groups 1 to 7.
            if (flag)
            {
                NewMenuGroupClass class9 = new NewMenuGroupClass(9, "Reports", "دفاتر و گزارشات");
                class9.Menus.Add(new NewMenuClass(1, "CheckAccountDetail", "بررسي تراکنشهاي حسابها"));
                class9.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class9.Menus.Add(new NewMenuClass(2, "PrintBalances", "تراز مالي چهار ستوني"));
                class9.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class9.Menus.Add(new NewMenuClass(3, "PrintDailyBook", "دفتر روزنامه"));
                class9.Menus.Add(new NewMenuClass(4, "PrintGeneralBook", "دفتر کل"));
                class9.Menus.Add(new NewMenuClass(5, "PrintMiddleBook", "دفتر معين"));
                class9.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class9.Menus.Add(new NewMenuClass(6, "ViewMainBalances", "مشاهده ترازنامه"));
                class9.Menus.Add(new NewMenuClass(7, "ViewSoodZianBill", "مشاهده صورتحساب سود و زيان"));
                class9.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class9.Menus.Add(new NewMenuClass(9, "ViewTankhahPayments", "هزينه هاي پرداختي از تنخواه"));
                class9.Menus.Add(new NewMenuClass(8, "ViewBankRemains", "مانده حساب(هاي) بانکي"));
                class9.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class9.Menus.Add(new NewMenuClass(10, "DesignReaport", "طراحي گزارش"));
                class9.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class9.Menus.Add(new NewMenuClass(11, "AsnadeTajmiShode", "اسناد تجميع شده"));
                class9.Menus.Add(new NewMenuClass(12, "ViewBalance8", "تراز آزمايشي 8 ستوني"));
                class9.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class9.Menus.Add(new NewMenuClass(13, "StudentShahrieReports", "گزارش شهريه ها و تخفيف ها"));
                class9.Menus.Add(new NewMenuClass(14, "NaghdChequeReports", "گزارش نقد و چک"));
                class9.Menus.Add(new NewMenuClass(15, "StudentShahrieDetailReports", "گزارش جزئيات شهريه"));
                class9.Menus.Add(new NewMenuClass(16, "AccountsReport", "گزارش حسابها"));
                list.Add(class9);
                NewMenuGroupClass class10 = new NewMenuGroupClass(10, "BasicTables", "جداول و تنظيمات");
                class10.Menus.Add(new NewMenuClass(1, "AccountsList", "تعريف حسابها"));
                class10.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class10.Menus.Add(new NewMenuClass(2, "DefineSubSchools", "تعريف مدارس زيرمجموعه مجتمع"));
                class10.Menus.Add(new NewMenuClass(3, "SelectFiscalYear", "تعريف يا انتخاب سال مالي"));
                class10.Menus.Add(new NewMenuClass(4, "OrgSpecification", "ثبت مشخصات آموزشگاه"));
                class10.Menus.Add(new NewMenuClass(5, "Signers", "امضاء کنندگان اسناد"));
                class10.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class10.Menus.Add(new NewMenuClass(6, "AccountingSetting", "تنظيمات حسابداري"));
                class10.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class10.Menus.Add(new NewMenuClass(7, "SetAutoAccounts", "تنظيمات انواع دريافت و پرداخت اسناد خودکار"));
                class10.Menus.Add(new NewMenuClass(8, "DefineParentJobs", "تعريف و ويرايش مشاغل والدين"));
                class10.Menus.Add(new NewMenuClass(9, "DefineDoroos", "تعريف و ويرايش دروس"));
                class10.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class10.Menus.Add(new NewMenuClass(10, "SetChequePrintSetting", "تنظيمات چاپ چک"));
                class10.Menus.Add(new NewMenuClass(11, "PaperAndFontSetting", "تنظيمات کاغذ و قلم هاي چاپ"));
                class10.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class10.Menus.Add(new NewMenuClass(12, "UserList", "ليست کاربران"));
                class10.Menus.Add(new NewMenuClass(13, "UserMenuAccessSetting", "تنظيمات دسترسي کاربران به منوها"));
                class10.Menus.Add(new NewMenuClass(14, "ChangePassword", "تغيير کلمه عبور"));
                class10.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class10.Menus.Add(new NewMenuClass(15, "SetDatabaseConnection", "اتصال به ديتابيس"));
                class10.Menus.Add(new NewMenuClass(16, "InternetSetting", "تنظيمات اينترنت"));
                class10.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class10.Menus.Add(new NewMenuClass(17, "SetBackupPath", "تعيين مسير پيش فرض نسخه پشتيبان"));
                class10.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class10.Menus.Add(new NewMenuClass(18, "SetFormColor", "تنظيم رنگ پنجره ها"));
                list.Add(class10);
                NewMenuGroupClass class11 = new NewMenuGroupClass(11, "Smses", "مديريت پيامک");
                // These keys repeat items from group 2. Access is checked per key, so granting one
                // key shows it in both groups, and GetMyShortcuts adds a shortcut once for each
                // occurrence.
                class11.Menus.Add(new NewMenuClass(1, "AllStudentsBill", "ليست صورتحساب کلي"));
                class11.Menus.Add(new NewMenuClass(2, "DebtorStudentList", "ليست دانش آموزان بدهکار"));
                class11.Menus.Add(new NewMenuClass(3, "StudentsAghsatReport", "پیگیری اقساط معوق"));
                class11.Menus.Add(new NewMenuClass(4, "StudentsChequesReport", "پیگیری چکهاي دانش آموزان"));
                class11.Menus.Add(new NewMenuClass(5, "SmsSetting", "تنظيمات متن پيامکها"));
                class11.Menus.Add(new NewMenuClass(6, "StudentsMobiles", "ثبت شماره موبايل دانش آموزان"));
                class11.Menus.Add(new NewMenuClass(7, "SendStudentListToSmsSystem", "ارسال ليست دانش آموزان به سامانه پيامک"));
                class11.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class11.Menus.Add(new NewMenuClass(8, "SmsManager", "مديريت پيامک ها"));
                list.Add(class11);
                NewMenuGroupClass class12 = new NewMenuGroupClass(12, "Support", "امور پشتيباني");
                class12.Menus.Add(new NewMenuClass(1, "CreateBackup", "ايجاد نسخه پشتيبان"));
                class12.Menus.Add(new NewMenuClass(2, "RestoreBackup", "بازيابي نسخه پشتيبان"));
                // DefineSubSchools also appears in group 10; both copies are kept or removed
                // together by the same UserMenus row.
                class12.Menus.Add(new NewMenuClass(3, "DefineSubSchools", "تعريف مدارس زيرمجموعه مجتمع"));
                class12.Menus.Add(new NewMenuClass(4, "SendError", "ارسال خطاها به شرکت"));
                class12.Menus.Add(new NewMenuClass(5, "ChangeDatabaseToSql", "تبدیل اطلاعات به اس کیو ال"));
                class12.Menus.Add(new NewMenuClass(6, "ShowShortCutKeys", "کليدهاي ميانبر"));
                class12.Menus.Add(new NewMenuClass(7, "Help", "راهنما"));
                class12.Menus.Add(new NewMenuClass(8, "About", "درباره شرکت"));
                class12.Menus.Add(new NewMenuClass(9, "Calculator", "ماشين حساب"));
                class12.Menus.Add(new NewMenuClass(10, "TeamViewer", "کنترل از راه دور"));
                class12.Menus.Add(new NewMenuClass(11, "UpdateSoftware", "بروزرساني نرم افزار"));
                class12.Menus.Add(new NewMenuClass(12, "CompanyWebSite", "وب سايت شرکت"));
                class12.Menus.Add(new NewMenuClass(0, " ", "جدا کننده"));
                class12.Menus.Add(new NewMenuClass(13, "GetOrgSpecification", "دريافت مشخصات آموزشگاه"));
                list.Add(class12);
            }
            // With flag false, this list holds a single group.
            return list;
        }

        /// <summary>
        /// Filters allMenus in place and returns the same list object. The caller's list is
        /// changed, not copied, unless the user is null; in that case the argument is ignored and a
        /// fresh list is returned.
        /// </summary>
        public List<NewMenuGroupClass> CheckAccessablity(List<NewMenuGroupClass> allMenus)
        {
            // Without a logged-in user, only a fixed Support group is offered, whatever allMenus
            // contained. Its indices and title differ from the Support group in GetAllMenus.
            if (common.MyVariables.User == null)
            {
                List<NewMenuGroupClass> list2 = new List<NewMenuGroupClass>();
                NewMenuGroupClass item = new NewMenuGroupClass(12, "Support", "پشتيباني");
                item.Menus.Add(new NewMenuClass(2, "RestoreBackup", "بازيابي نسخه پشتيبان"));
                item.Menus.Add(new NewMenuClass(4, "SendError", "ارسال خطاها به شرکت"));
                item.Menus.Add(new NewMenuClass(5, "Help", "راهنما"));
                item.Menus.Add(new NewMenuClass(8, "About", "درباره شرکت"));
                item.Menus.Add(new NewMenuClass(9, "Calculator", "ماشين حساب"));
                item.Menus.Add(new NewMenuClass(10, "TeamViewer", "کنترل از راه دور"));
                item.Menus.Add(new NewMenuClass(12, "CompanyWebSite", "وب سايت شرکت"));
                list2.Add(item);
                return list2;
            }
            DBAccess access = DBAccess.GetDB("UserMenus");
            // Doubling each single quote keeps a quote inside the username from ending the SQL
            // string literal, and a null username becomes an empty string. For example, O'Neil
            // becomes 'O''Neil' in the condition.
            access.Condition = "[Username]='" + (common.MyVariables.User.Username ?? "").Replace("'", "''") + "'";
            // The user's allowed keys come from the MenuKey column of every matching row; a user
            // with no rows still gets the six keys added below.
            List<string> valuesArrayAsString = access.GetValuesArrayAsString("MenuKey");
            // These six keys are allowed for every logged-in user, whatever UserMenus holds.
            valuesArrayAsString.Add("ShowShortCutKeys");
            valuesArrayAsString.Add("Help");
            valuesArrayAsString.Add("About");
            valuesArrayAsString.Add("Calculator");
            valuesArrayAsString.Add("TeamViewer");
            valuesArrayAsString.Add("CompanyWebSite");
            // Both the allowed keys and the menu keys are lowercased before comparison, so a
            // stored key of docslist still grants DocsList.
            for (int i = 0; i < valuesArrayAsString.Count; i++)
            {
                valuesArrayAsString[i] = valuesArrayAsString[i].ToLower();
            }
            access.DisConnect();
            // Groups and items are walked from the end so that RemoveAt shifts only positions
            // already visited. A forward loop would skip the item after each removal.
            for (int j = allMenus.Count - 1; j >= 0; j--)
            {
                for (int k = allMenus[j].Menus.Count - 1; k >= 0; k--)
                {
                    // Separators are never dropped here, so a group may be left holding only
                    // separators; the second pass deals with those.
                    if (allMenus[j].Menus[k].Index == 0)
                    {
                        continue;
                    }
                    if (valuesArrayAsString.IndexOf(allMenus[j].Menus[k].Key.ToLower()) == -1)
                    {
                        allMenus[j].Menus.RemoveAt(k);
                    }
                }
                // Drops groups with no items at all; groups that kept only separators still remain
                // until the second pass.
                if (allMenus[j].Menus.Count == 0)
                {
                    allMenus.RemoveAt(j);
                }
            }
            bool flag = false;
            // The second pass collapses runs of separators. Walking backward, flag records whether
            // the item just visited, the next one in display order, was a separator.
            for (int m = allMenus.Count - 1; m >= 0; m--)
            {
                flag = false;
                for (int n = allMenus[m].Menus.Count - 1; n >= 0; n--)
                {
                    // Example: for [A, sep, sep, B], visiting index 2 keeps that separator and
                    // sets flag; at index 1 the separator meets flag and is removed. The former
                    // index 2 item moves into position 1 and keeps flag true, giving [A, sep, B].
                    // Only repeated separators are removed; a single leading or trailing one
                    // stays.
                    if ((allMenus[m].Menus[n].Index == 0) && flag)
                    {
                        allMenus[m].Menus.RemoveAt(n);
                    }
                    // After a removal, Menus[n] is the separator that moved down from n+1, so this
                    // test still sees a separator and flag stays true.
                    if (allMenus[m].Menus[n].Index == 0)
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }
                }
                // A group reduced to one separator has no real item left, so that separator is
                // removed and the group is then dropped below.
                if (allMenus[m].Menus.Count == 1)
                {
                    if (allMenus[m].Menus[0].Index == 0)
                    {
                        allMenus[m].Menus.RemoveAt(0);
                    }
                }
                if (allMenus[m].Menus.Count == 0)
                {
                    allMenus.RemoveAt(m);
                }
            }
            // Returns the same list instance that was passed in, now trimmed.
            return allMenus;
        }

        /// <summary>
        /// Builds a "Shortcuts" group from the MenuShortcuts setting, keeping only entries for the
        /// current user whose key exists somewhere in allMenus. Passing the output of
        /// CheckAccessablity limits shortcuts to items the user can reach. The result is never null
        /// and is empty when nothing matches.
        /// </summary>
        public NewMenuGroupClass GetMyShortcuts(List<NewMenuGroupClass> allMenus)
        {
            NewMenuGroupClass class2 = new NewMenuGroupClass(1, "Shortcuts", "ميانبرهاي من");
            string menuShortcuts = ZalroNex.Properties.Settings.Default.MenuShortcuts;
            // A missing setting is treated like an empty one, so the method returns the empty
            // group instead of failing.
            if (menuShortcuts == null) menuShortcuts = "";
            if (menuShortcuts.Equals(""))
            {
                return class2;
            }
            // Entries are the tokens StringTokenizer yields for the ";" delimiter; each is
            // expected to look like username_key.
            StringTokenizer tokenizer = new StringTokenizer(menuShortcuts, ";");
            while (tokenizer.hasNext())
            {
                string text2 = tokenizer.next();
                // An entry is used only when it starts with the current username and "_", so a
                // user whose name is a prefix of another's does not get that user's shortcuts.
                // The method expects a logged-in user.
                if (text2.IndexOf(common.MyVariables.User.Username + "_") != 0)
                {
                    continue;
                }
                // Keeps only the text after the first underscore. For example, the entry
                // u1_DocsList becomes DocsList and is then looked up as a menu key.
                text2 = text2.Substring(text2.IndexOf("_") + 1);
                // Unlike CheckAccessablity, this comparison uses Equals and is case-sensitive, and
                // every group is searched, so a key listed in two groups yields two shortcuts.
                foreach (NewMenuGroupClass class3 in allMenus)
                {
                    foreach (NewMenuClass class4 in class3.Menus)
                    {
                        if (text2.Equals(class4.Key))
                        {
                            // Shortcut items get a new NewMenuClass with Index 1, so no shortcut
                            // is ever treated as a separator, and the original index is not kept.
                            class2.Menus.Add(new NewMenuClass(1, class4.Key, class4.Title));
                        }
                    }
                }
            }
            // Shortcut order follows the order of entries in the setting, and within one entry the
            // order of the groups.
            return class2;
        }

        /// <summary>
        /// Maps a menu or group key to an embedded image resource. Matching is exact and
        /// case-sensitive, and several cases use group keys such as Accounting, SendAndReceive and
        /// BasicTables.
        /// </summary>
        public System.Drawing.Image GetMenuImage(string key)
        {
            switch (key)
            {
                case "CloseFiscalYear":
                    return ZalroNex.Properties.Resources.bastan_sal_mali;

                case "RestoreInformation":
                    return ZalroNex.Properties.Resources.bazsazi_asnad1;

                case "PrintGeneralBook":
                    return ZalroNex.Properties.Resources.daftar_kol;

                case "PrintMiddleBook":
                    return ZalroNex.Properties.Resources.daftar_moin2;

                case "PrintDailyBook":
                    return ZalroNex.Properties.Resources.daftar_rozname2;

                case "ChequeIssueRequests":
                    return ZalroNex.Properties.Resources.darkhast_mojavez_sodor_check;

                case "GetSpecificServices":
                    return ZalroNex.Properties.Resources.daryaft_service_vizhe_az_paygah;

                case "StudenetSpecificRecieve":
                    return ZalroNex.Properties.Resources.daryafthaie_vizhe_az_daneshamozan1;

                case "SetStudentsOtherShahrie":
                    return ZalroNex.Properties.Resources.ekhtesas_saiere_shahrie_b_daneshamozan1;

                case "SendStudentBillToWeb":
                    return ZalroNex.Properties.Resources.ersal_sorat_hesab_daneshamoz_b_web;

                case "SendEmployeeBillToWeb":
                    return ZalroNex.Properties.Resources.ersal_sorat_hesab_persenel_b_web;

                case "ChequeRelationWithDocs":
                    return ZalroNex.Properties.Resources.ertebat_check_va_asnad1;

                case "SetStudentsGroup":
                    return ZalroNex.Properties.Resources.grohbandi_daneshamozan1;

                case "CreateStudentEmployeeDocs":
                    return ZalroNex.Properties.Resources.ijad_sanad_daneshamozan;

                case "NewDocGeneral":
                    return ZalroNex.Properties.Resources.ijad_sanad_dasti;

                case "CreateDocByWizard":
                    return ZalroNex.Properties.Resources.ijad_sanad3;

                case "ChequeSearch":
                    return ZalroNex.Properties.Resources.jostojoie_check1;

                case "DocsList":
                    return ZalroNex.Properties.Resources.list_asnad2;

                case "DebtorStudentList":
                    return ZalroNex.Properties.Resources.list_daneshamozan_bedehkar;

                case "StudentList":
                    return ZalroNex.Properties.Resources.StudentList;

                case "CheckBankAndDocs":
                    return ZalroNex.Properties.Resources.list_moghaierat_banki2;

                case "EmployeesList":
                    return ZalroNex.Properties.Resources.list_persenel;

                case "UsersList":
                    return ZalroNex.Properties.Resources.Login_Manager__Copy_;

                case "ViewBankRemains":
                    return ZalroNex.Properties.Resources.mande_hesabhaie_banki1;

                case "ShahrieAghsatManager":
                    return ZalroNex.Properties.Resources.modiriate_ghestbandi_shahrie_daneshamozan;

                case "Vams":
                    return ZalroNex.Properties.Resources.modiriate_vamha;

                case "OrderDocs":
                    return ZalroNex.Properties.Resources.moratab_kardan_asnad1;

                case "ViewEmployeeBill":
                    return ZalroNex.Properties.Resources.moshahede_sorat_hesab_persenel;

                case "ViewSoodZianBill":
                    return ZalroNex.Properties.Resources.moshahedeie_sorathesab_sod_va_zian3;

                case "ViewMainBalances":
                    return ZalroNex.Properties.Resources.moshahedeie_tarazname2;

                case "EmployeesSalaryPayments":
                    return ZalroNex.Properties.Resources.pardakht_hoghogh_b_persenel;

                case "SaveEmployeesPayments":
                    return ZalroNex.Properties.Resources.pardakht_moredi_b_persenel1;

                case "CleanDocsBug":
                    return ZalroNex.Properties.Resources.rafe_eshkale_asnad2;

                case "SaveStudentsCheques":
                    return ZalroNex.Properties.Resources.sabt_checkhaie_dariafti_az_daneshamozan;

                case "SaveStudentsPayments":
                    return ZalroNex.Properties.Resources.sabt_daryaftiha_az_daneshamozan;

                case "OrgSpecification":
                    return ZalroNex.Properties.Resources.sabt_moshakhasat_amozeshgah1;

                case "SetEmployeesHours":
                    return ZalroNex.Properties.Resources.sabt_sat_karie_persenel1;

                case "NewChequeIssue":
                    return ZalroNex.Properties.Resources.sodor_check1;

                case "ChangeInternetPassword":
                    return ZalroNex.Properties.Resources.taghir_kalameie_obor_internet1;

                case "SetEmployeesSalary":
                    return ZalroNex.Properties.Resources.tanzim_hoghogh_persenel;

                case "SetEmployeesInsurance":
                    return ZalroNex.Properties.Resources.tanzim_list_bime;

                case "SetLevelShahrie":
                    return ZalroNex.Properties.Resources.tanzim_shahrie_maghta_va_paie_tahsili;

                case "PrintBalances":
                    return ZalroNex.Properties.Resources.taraz_mali_4_sotoni1;

                case "SetAutoAccounts":
                    return ZalroNex.Properties.Resources.tarif_anvae_pardakht_va_daryaft1;

                case "AccountsList":
                    return ZalroNex.Properties.Resources.tarif_sarfaslha1;

                case "DefineOtherPayments":
                    return ZalroNex.Properties.Resources.tarif_va_viraiesh_pardakhtanihaie_persenel;

                case "DefineOtherShahrie":
                    return ZalroNex.Properties.Resources.tarif_va_viraiesh_saiere_shahrieha1;

                case "DefineRebates":
                    return ZalroNex.Properties.Resources.tarif_va_viraieshe_takhfifha;

                case "NewSessioin":
                    return ZalroNex.Properties.Resources.NewSessionImg;

                case "SessionList":
                    return ZalroNex.Properties.Resources.soratjalasaie_shoraie_mali;

                case "CopySession":
                    return ZalroNex.Properties.Resources.soratjalase_be_ravesh_copy1;

                // SetChequePrintSetting and PaperAndFontSetting share the same print image.
                case "SetChequePrintSetting":
                    return ZalroNex.Properties.Resources.print_16;

                case "PaperAndFontSetting":
                    return ZalroNex.Properties.Resources.print_16;

                case "Accounting":
                    return ZalroNex.Properties.Resources.g_accounting;

                case "Cheques":
                    return ZalroNex.Properties.Resources.g_cheque;

                case "ViewFinantionalBooks":
                    return ZalroNex.Properties.Resources.g_FinaceReaport;

                case "StudentAndTeachers":
                    return ZalroNex.Properties.Resources.tanzim_hoghogh_persenel;

                case "SendAndReceive":
                    return ZalroNex.Properties.Resources.Mail_send_receive_icon;

                case "PaymentAndReceive":
                    return ZalroNex.Properties.Resources.g_monye;

                case "ShahrieSetting":
                    return ZalroNex.Properties.Resources.g_salary_icon;

                case "PaymentSetting":
                    return ZalroNex.Properties.Resources.g_salaryPayment;

                case "BasicTables":
                    return ZalroNex.Properties.Resources.g_BasicTables;
            }
            // Any key without a case, including separators and many item keys from GetAllMenus,
            // returns null, so callers must accept a missing image.
            return null;
        }
    }
}
