/*
 * Drives the accounting engine end to end on a SQLite school database. SchoolDb.Create runs in the
 * constructor, and because xUnit builds a new instance for each test, each test starts from it.
 * Documents are built by Doc from account and amount pairs and saved through DocManager. Automatic
 * vouchers come from STVariables.docWorker after seed rows are written with SchoolDb.Execute, and
 * SchoolDb.Load is called after such seeds, before the engine reads them. Results are read back as
 * account sums, by direct SQL, or from the Dialogs recorder, which answers each modal window that
 * a main-window job opens. Dispose restores the daily-book row limit and fails the test if an
 * error-message dialog was shown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AccountingEngin;
using Commons;
using common;
using StudentTeacherManagment;
using Xunit;
using AppSettings = ZalroNex.Properties.Settings;
using SCF = StudentTeacherManagment.CF;

/// <summary>
/// The engine tests change program-wide state (connection, settings, caches), so they run on
/// their own.
/// </summary>
[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection { }

/// <summary>
/// Documents, automatic vouchers, tuition and salary, and the document jobs of the main window,
/// each on a fresh SQLite school database (fiscal year 1 = 1405, education year 1405).
/// </summary>
[Collection("Engine")]
public class EngineTests : IDisposable
{
    /// <summary>
    /// FiscalYear is the fiscal year id passed to documents and sums. EduYear is a year number,
    /// used as EduYearId in the seed rows.
    /// </summary>
    private const int FiscalYear = 1;
    private const long EduYear = 1405;
    private readonly Dialogs dialogs = new Dialogs();
    /// <summary>
    /// The value is read at construction so that Dispose can put back the program-wide setting that
    /// the daily-book test lowers to 3.
    /// </summary>
    private readonly int dailyBookMaxRow = AppSettings.Default.DailyBookMaxRow;

    public EngineTests()
    {
        SchoolDb.Create();
        // This sort basis is static. The numbering asserts expect documents to be ordered by issue
        // date.
        MyVariables.DocSortBase = DocSortType.Date;
    }

    public void Dispose()
    {
        AppSettings.Default.DailyBookMaxRow = dailyBookMaxRow;
        dialogs.Dispose();
        // An error dialog fails the test here even when its own asserts passed.
        Assert.Empty(dialogs.Shown.Where(s => s.StartsWith("frmShowErrorMessage")));
    }

    [Fact]
    public void Document_is_created_loaded_numbered_and_deleted()
    {
        DocManager man = new DocManager();
        // There are two debtor rows on 1002 and one creditor row of 500000 on 8001, so Doc gives
        // equal sums of 500000.
        docClass doc = Doc(1, 14050210, 1002, 300000, 1002, 200000, 8001, -500000);
        doc.docRows[0].docRowDetails = new List<docRowDetailClass> { new docRowDetailClass { title = "فيش 11", amount = 300000, rowOrder = 1, billNo = "11" } };
        doc.docRows[1].docRowDetails = new List<docRowDetailClass> { new docRowDetailClass { title = "فيش 12", amount = 200000, rowOrder = 1, billNo = "12" } };
        doc.docRows[0].payment = new DocRowPaymentClass { fishNo = "11" };
        docClass later = man.createDoc(doc);
        docClass earlier = man.createDoc(Doc(2, 14050105, 9019, 200000, 1002, -200000));

        // A loaded document shows its rows under parent accounts 100 and 800. The two 1002 rows
        // come back as one child with a debtor of 500000, carrying both details and the first
        // row's payment.
        docClass loaded = man.getDoc(later.docId);
        Assert.Equal(new long[] { 100, 800 }, loaded.docRows.Select(r => r.accountId));
        docRowClass cash = loaded.docRows[0].ChildRows.Single();
        Assert.Equal(new long[] { 1002, 500000 }, new[] { cash.accountId, cash.debtor });
        Assert.Equal(new[] { "فيش 11", "فيش 12" }, cash.docRowDetails.Select(d => d.title));
        Assert.Equal("11", cash.payment.fishNo);

        // The document dated earlier was created second with number 2; renumbering by date makes
        // it 1.
        man.generateDocNo(FiscalYear);
        Assert.Equal(1, man.getDoc(earlier.docId).docNo);
        Assert.Equal(2, man.getDoc(later.docId).docNo);

        man.DeleteDoc(earlier.docId, true);
        Assert.Null(man.getDoc(earlier.docId));
        // The freed id is reused. Four stored rows for a two-row document show that DocRows also
        // keeps a row for each parent account.
        docClass next = man.createDoc(Doc(3, 14050301, 1003, 70000, 1002, -70000));
        Assert.Equal(earlier.docId, next.docId);
        Assert.Equal(4, Count("DocRows WHERE DocID=" + next.docId));
    }

    [Fact]
    public void Balances_after_two_documents()
    {
        DocManager man = new DocManager();
        man.createDoc(Doc(1, 14050210, 1002, 500000, 8001, -500000));
        man.createDoc(Doc(2, 14050310, 9019, 200000, 1002, -200000));

        amountSumClass cash = man.getAccountSum(FiscalYear, 1002);
        // On cash, debtor 500000 minus creditor 200000 leaves a debtor remainder of 300000, and
        // the parent account 100 shows the same figure.
        Assert.Equal(new long[] { 500000, 200000, 300000, 0 }, new[] { cash.debtor, cash.creditor, cash.DebtorRemainder, cash.CreditorRemainder });
        Assert.Equal(300000, man.getAccountSum(FiscalYear, 100).DebtorRemainder);
        // With the 14050301 date bound, only the first document counts, so the debtor sum is
        // 500000.
        Assert.Equal(500000, man.getAccountSum(FiscalYear, 14050301, null, 1002).debtor);
    }

    [Fact]
    public void Daily_book_pages_leave_a_line_between_documents()
    {
        AppSettings.Default.DailyBookMaxRow = 3;
        DocManager man = new DocManager();
        docClass first = man.createDoc(Doc(1, 14050210, 1002, 500000, 8001, -500000));
        docClass second = man.createDoc(Doc(2, 14050310, 9019, 200000, 1002, -200000));

        // The list of documents pages the daily book before it prints them.
        new SchoolAccounting.frmHome().DocsList();

        // Only leaf rows get page numbers. With three lines per page, the second document starts
        // on page 1 and its second row moves to page 2.
        Assert.Equal("1,1,1,2", string.Join(",", Column("SELECT DailyPageNo FROM DocRows WHERE AccountID IN (1002, 8001, 9019) ORDER BY DocID, rowOrder")));
        // Rows on parent accounts keep page 0.
        Assert.Equal(0L, SchoolDb.Scalar("SELECT MAX(DailyPageNo) FROM DocRows WHERE AccountID IN (100, 800, 900)"));
        Assert.Equal(2, man.getDailyEndPageNo(1, FiscalYear));
        Assert.Equal("1", man.getDailyPageNos(first.docId, false));
        // A document that spans pages lists them joined with "و".
        Assert.Equal("1و2", man.getDailyPageNos(second.docId, false));
    }

    [Fact]
    public void Monthly_documents_sum_each_month_of_the_daily_book()
    {
        DocManager man = new DocManager();
        man.createDoc(Doc(1, 14050110, 1002, 500000, 8001, -500000));
        man.createDoc(Doc(2, 14050120, 1002, 100000, 8001, -100000));
        man.createDoc(Doc(3, 14050215, 9019, 200000, 1002, -200000));

        // The school argument is 0 here; the next test passes a school id.
        man.PrepareDataForSingleSchool(0);
        bool hasFirst = true;
        man.PrepareDataPerMonthes(ref hasFirst);

        // hasFirst is passed by reference and comes back cleared. Month 1 sums 500000 and 100000
        // to 600000, month 2 holds the 200000 credit, and month 3 has no rows, so its docRows is
        // null.
        Assert.False(hasFirst);
        Assert.Equal(600000, man.getDocTajmi(1).debtorSum);
        Assert.Equal(200000, man.getDocTajmi(2).creditorSum);
        Assert.Null(man.getDocTajmi(3).docRows);
    }

    [Fact]
    public void One_school_sees_only_its_own_amounts()
    {
        // Account 1004 belongs to school 2 but sits under the shared parent 100.
        AddAccount(1004, 100, "صندوق مدرسه دوم", 0, 0, 2);
        SchoolDb.Load();
        DocManager man = new DocManager();
        man.createDoc(Doc(1, 14050210, 1002, 500000, 1004, 300000, 8001, -800000));

        man.PrepareDataForSingleSchool(2);

        // For school 2, only the 300000 that school 2 booked under parent 100 survives. School 1's
        // rows on 1002, 800 and 8001 are left out.
        Assert.Equal(300000L, SchoolDb.Scalar("SELECT Debtor FROM DocRowsTemp WHERE AccountID=100"));
        Assert.Equal(0L, SchoolDb.Scalar("SELECT COUNT(*) FROM DocRowsTemp WHERE AccountID IN (800, 8001, 1002)"));
    }

    [Fact]
    public void Student_debt_voucher_from_fee_rebate_and_payment()
    {
        // The fee is restored first, then the rebate, then the payment voucher is built. The
        // student account ends at 12,000,000 minus a 10% rebate of 1,200,000 minus the 3,000,000
        // payment, which is 7,800,000.
        SeedStudent();

        SCF.RestoreShahrieForLevel(0, 0, 0, 0, EduYear);
        SCF.RestoreStudentRebates(0, EduYear);
        STVariables.docWorker.CreateStudentPaymentDoc(14050710, false, 1, EduYear);

        DocManager man = new DocManager();
        Assert.Equal(7800000, man.getAccountSum(FiscalYear, 130101).DebtorRemainder);
        Assert.Equal(12000000, man.getAccountSum(FiscalYear, 8001).CreditorRemainder);
        Assert.Equal(1200000, man.getAccountSum(FiscalYear, 9017).DebtorRemainder);
        Assert.Equal(3000000, man.getAccountSum(FiscalYear, 1002).DebtorRemainder);
        DBAccess db = DBAccess.GetDB();
        ShahrieManagmer shm = new ShahrieManagmer();
        Assert.Equal(12000000, shm.GetStudentAllDebtor(db, 1, false, EduYear));
        Assert.Equal(1200000, shm.GetStudentRebateSum(db, 1, EduYear, false));
        Assert.Equal(3000000, shm.GetStudentPaymentSum(db, 1, EduYear).GetPurPaymented(false, false));
        db.DisConnect();
    }

    [Fact]
    public void Student_voucher_rebuilt_after_a_fee_change_keeps_only_its_new_rows()
    {
        SeedStudent();
        SCF.RestoreShahrieForLevel(0, 0, 0, 0, EduYear);
        // Rebates are not restored in this test, so the student remainder is the whole new fee.
        SchoolDb.Execute("UPDATE LevelShahrie SET Amount=15000000");

        // Restoring again replaces the earlier voucher's rows instead of adding a second document,
        // so the fee counts once at 15,000,000.
        SCF.RestoreShahrieForLevel(0, 0, 0, 0, EduYear);

        Assert.Equal(1, Count("Docs"));
        Assert.Equal(15000000, new DocManager().getAccountSum(FiscalYear, 130101).DebtorRemainder);
    }

    [Fact]
    public void Guarantee_cheque_is_recognised_and_a_sold_cheque_voucher_balances()
    {
        SeedStudent();
        // IsZemanati=1 marks a guarantee cheque. The sale voucher moves its 2,000,000 between
        // creditor account 4105 and account 1206.
        SchoolDb.Execute("INSERT INTO StudentCheques (ID, StudentId, FiscalYearId, EduYearId, FutureFiscalYearId, TakeDate, ChequeDate, ForooshDate, SerialNo, Amount, IsZemanati, ChequeState, BankAccountId, CreditorAccountId, IsPishPardakht, AccountingType) VALUES (1, 1, 1, 1405, 1405, 14050712, 14050812, 14050720, '556677', 2000000, 1, 6, 0, 4105, 0, 1)");

        STVariables.docWorker.CreateStudentChequeForooshDoc(1, 14050720);

        DBAccess db = DBAccess.GetDB();
        Assert.True(new ShahrieManagmer().GetStudentCheques(db, 1, EduYear).Single().IsZemanati);
        db.DisConnect();
        DocManager man = new DocManager();
        Assert.Equal(2000000, man.getAccountSum(FiscalYear, 4105).DebtorRemainder);
        Assert.Equal(2000000, man.getAccountSum(FiscalYear, 1206).CreditorRemainder);
    }

    [Fact]
    public void Month_salary_voucher_with_tax_and_insurance()
    {
        SeedEmployee(60000000);

        DBAccess db = DBAccess.GetDB();
        EmployeeClass employee = SCF.GetEmployee(1);
        long tax = 0, insurance = 0, schoolInsurance = 0;
        Assert.True(SCF.HasEmployeeMaliat(db, employee, 7, ref tax));
        Assert.True(SCF.HasEmployeeInsurance(db, employee, 7, ref insurance, ref schoolInsurance));
        db.DisConnect();
        // For a salary of 60,000,000, the employee's insurance is 4,200,000 (7%) and the school's
        // share is 13,800,000 (23%).
        Assert.Equal(new long[] { 3250000, 4200000, 13800000 }, new[] { tax, insurance, schoolInsurance });
        // The computed tax and insurance are stored as the month's rows, and the salary voucher
        // reads them.
        SchoolDb.Execute("INSERT INTO EmployeeMaliat (EmployeeId, FiscalYearId, MonthNo, Amount) VALUES (1, 1, 7, @tax)", "@tax", tax);
        SchoolDb.Execute("INSERT INTO InsurancePaymented (ID, FiscalYearId, MonthNo, SetDate) VALUES (1, 1, 7, 14050730)");
        SchoolDb.Execute("INSERT INTO InsurancePaymentedEmployees (InsurancePaymentedId, EmployeeId, Amount, SchoolAmount) VALUES (1, 1, @a, @b)", "@a", insurance, "@b", schoolInsurance);
        SchoolDb.Execute("INSERT INTO EmployeeSalary (FiscalYearId, MonthNo, SetDate) VALUES (1, 7, 14050730)");

        STVariables.docWorker.CreateEmployeeSallarySetDoc(7, 14050730);

        DocManager man = new DocManager();
        // Debits are 60,000,000 of salary plus 13,800,000 of school insurance. Credits are tax of
        // 3,250,000, insurance of 18,000,000 (4,200,000 plus 13,800,000) and the net pay of
        // 52,550,000 (60,000,000 minus 3,250,000 minus 4,200,000). Both sides total 73,800,000.
        Assert.Equal(60000000, man.getAccountSum(FiscalYear, 9016).DebtorRemainder);
        Assert.Equal(13800000, man.getAccountSum(FiscalYear, 9015).DebtorRemainder);
        Assert.Equal(3250000, man.getAccountSum(FiscalYear, 4106).CreditorRemainder);
        Assert.Equal(18000000, man.getAccountSum(FiscalYear, 4107).CreditorRemainder);
        Assert.Equal(52550000, man.getAccountSum(FiscalYear, 410401).CreditorRemainder);

        // Her employment date is the date of her first order.
        SchoolDb.Execute("INSERT INTO EmployeeHokms (EmployeeId, HokmType, AfterDate) VALUES (1, 1, 14000101), (1, 1, 14030101)");
        Assert.Equal(14000101, SCF.GetEmployee(1).EmployeeDate);
    }

    [Fact]
    public void Insurance_deposit_voucher_is_of_the_deposit_asked_for()
    {
        // Two deposits fall in the same month, and the second one has the earlier date.
        SchoolDb.Execute("INSERT INTO InsuranceVariz (ID, FiscalYearId, MonthNo, PayDate, Amount, PayType, BankAccountId, SandooghAccountId, TankhahAccountId, ChequeSerial) VALUES (1, 1, 7, 14050805, 1000000, 3, 0, 1002, 0, 0), (2, 1, 7, 14050801, 2000000, 3, 0, 1002, 0, 0)");

        STVariables.docWorker.CreateInsuranceVarizDoc(1);

        // Only deposit 1 is booked: 1,000,000 and not the 3,000,000 total.
        Assert.Equal(1000000, new DocManager().getAccountSum(FiscalYear, 1002).CreditorRemainder);
    }

    [Fact]
    public void Rebate_correction_voucher_keeps_one_student_row_and_balances()
    {
        SeedStudent();
        // The rebate account id is read from Accounts after the seed has been loaded.
        long takhfif = Accounts.TakhfifAccountId;
        DocManager man = new DocManager();

        // A rebate of 500,000 raised by 200,000, then lowered by 1,000,000.
        STVariables.docWorker.CreateStudentRebateDoc((int)EduYear, 500000, 130101);
        STVariables.docWorker.CreateStudentRebateDoc((int)EduYear, 200000, 130101);
        Assert.Equal(700000, man.getAccountSum(FiscalYear, 130101).CreditorRemainder);
        Assert.Equal(700000, man.getAccountSum(FiscalYear, takhfif).DebtorRemainder);
        // The amounts net to 500,000 plus 200,000 minus 1,000,000, which is -300,000. The asserts
        // below check that the single document swaps sides, with the student account debtor and
        // the rebate account creditor by 300,000.
        STVariables.docWorker.CreateStudentRebateDoc((int)EduYear, -1000000, 130101);

        Assert.Equal(1, Count("Docs"));
        Assert.Equal(300000, man.getAccountSum(FiscalYear, 130101).DebtorRemainder);
        Assert.Equal(300000, man.getAccountSum(FiscalYear, takhfif).CreditorRemainder);
    }

    [Fact]
    public void Year_salary_detail_adds_every_paid_month()
    {
        SeedEmployee(60000000);
        // Month 8 adds a 50,000,000 payment. Both months have a paid row, so the year adds up to
        // 110,000,000 of amount and of payment.
        SchoolDb.Execute("INSERT INTO EmployeeOtherPayment (EmployeeId, OtherPaymentId, FiscalYearId, MonthNo, Amount) VALUES (1, 1, 1, 8, 50000000)");
        SchoolDb.Execute("INSERT INTO EmployeeSalaryPaymented (ID, FiscalYearId, MonthNo, PayDate, PayType) VALUES (1, 1, 7, 14050805, 2), (2, 1, 8, 14050905, 2)");
        SchoolDb.Execute("INSERT INTO EmployeeSalaryEmployees (EmployeeSalaryPaymentedId, EmployeeId, Amount) VALUES (1, 1, 60000000), (2, 1, 50000000)");

        DBAccess db = DBAccess.GetDB();
        EmployeeMaliClass year = SCF.GetEmployeeMaliDetail(db, 1);
        db.DisConnect();

        Assert.Equal(110000000, year.Amount);
        Assert.Equal(110000000, year.Payment);
    }

    [Fact]
    public void Sms_is_queued_with_its_text()
    {
        SmsManager sms = new SmsManager();
        long id = 0;

        // SaveSms fills in the new row's id by reference. The message groups the debt with commas,
        // and the row is stored as Ready.
        sms.SaveSms(ref id, "09121234567", sms.CreateStudentDebtorSms("علي رضايي", 7800000), SmsTypes.StudentDebtor, 1, "");

        Assert.Equal("بدهي در مدرسه نمونه دانش آموز: علي رضايي  بدهکار: 7,800,000", SchoolDb.Scalar("SELECT Message FROM Smses WHERE ID=@id", "@id", id));
        Assert.Equal((long)SmsStates.Ready, SchoolDb.Scalar("SELECT SmsState FROM Smses WHERE ID=@id", "@id", id));
    }

    [Fact]
    public void Cost_items_of_a_mojtama_read_as_parent_and_title()
    {
        SchoolDb.Execute("INSERT INTO AutoAccountSetting (itemCode, itemTitle, accountId, detailRowTitle, rowOrder, isPayment) VALUES ('item_9019', 'اداري', 9019, 'فاکتور شماره ', 1, 1)");
        // VabastegiType=3 changes the organisation type, and the following Load rereads it. The
        // search then titles cost items as the parent title followed by the account title.
        SchoolDb.Execute("UPDATE Org SET VabastegiType=3");
        SchoolDb.Load();

        DBAccess db = DBAccess.GetDB();
        db.SelectSql = Accounts.GetMainCostAccountsSearchSetting().SearchSql;
        string title = db.GetValueAsString("Title");
        db.DisConnect();

        Assert.Equal("هزينه ها هزينه هاي عمومي و اداري", title);
    }

    [Fact]
    public void OrderDocs_numbers_the_documents_by_date()
    {
        DocManager man = new DocManager();
        docClass later = man.createDoc(Doc(1, 14050210, 1002, 500000, 8001, -500000));
        docClass earlier = man.createDoc(Doc(2, 14050105, 9019, 200000, 1002, -200000));

        // This runs the same numbering as generateDocNo, through the main window. Dialogs records
        // the confirmation message it shows.
        new SchoolAccounting.frmHome().OrderDocs();

        Assert.Equal(1, man.getDoc(earlier.docId).docNo);
        Assert.Equal(2, man.getDoc(later.docId).docNo);
        Assert.Contains(dialogs.Shown, s => s.Contains("مرتب و شماره گذاري شدند"));
    }

    [Fact]
    public void RestoreInformation_passes_account_flags_down_and_pages_the_daily_book()
    {
        AddAccount(901901, 9019, "آب و برق", 0, 2, 1);
        // The child account starts with IsCost cleared. RestoreInformation copies its parent's
        // flag down to 1 and pages the one document onto page 1.
        SchoolDb.Execute("UPDATE Account SET IsCost=0 WHERE ID=901901");
        SchoolDb.Load();
        new DocManager().createDoc(Doc(1, 14050210, 901901, 500000, 1002, -500000));

        new SchoolAccounting.frmHome().RestoreInformation();

        Assert.Equal(1L, SchoolDb.Scalar("SELECT IsCost FROM Account WHERE ID=901901"));
        Assert.Equal(1L, SchoolDb.Scalar("SELECT MAX(DailyPageNo) FROM DocRows"));
        Assert.Contains(dialogs.Shown, s => s.Contains("بازسازي اسناد با موفقيت انجام شد"));
    }

    [Fact]
    public void CleanDocsBug_shows_what_CheckErrors_finds()
    {
        docClass doc = Doc(5, 14050210, 1002, 500000, 8001, -500000);
        // The stored debtor sum of 600000 disagrees with rows that total 500000 on each side. The
        // report names document 5 and its date.
        doc.debtorSum = 600000;
        new DocManager().createDoc(doc);

        new SchoolAccounting.frmHome().CleanDocsBug();

        Assert.Contains(dialogs.Shown, s => s.Contains("سند شماره 5 تاريخ 1405/02/10") && s.Contains("بدهکار و بستانکار"));
    }

    [Fact]
    public void CloseFiscalYear_empties_every_account_and_closes_the_year()
    {
        DocManager man = new DocManager();
        man.createDoc(Doc(1, 14050210, 1002, 500000, 8001, -500000));
        man.createDoc(Doc(2, 14050310, 9019, 200000, 1002, -200000));

        new SchoolAccounting.frmHome().CloseFiscalYear();

        // The closing voucher of temporary accounts credits account 943 with 300000, which is the
        // 500000 of revenue minus the 200000 of cost. Afterwards every account balances and the
        // year is marked closed.
        Assert.Equal(300000, CloseRow("سند بستن حسابهاي موقت", 943).CreditorRemainder);
        Assert.Equal(0L, SchoolDb.Scalar("SELECT COUNT(*) FROM (SELECT AccountID FROM DocRows GROUP BY AccountID HAVING SUM(Debtor)<>SUM(Creditor))"));
        Assert.Equal(1L, SchoolDb.Scalar("SELECT isClosed FROM OrgFiscalYear WHERE orgId=1 AND fiscalYearId=1"));
        Assert.True(FiscalYears.isFiscalYearClosed(1, FiscalYear));
    }

    [Fact]
    public void Education_year_of_a_year_starting_in_Farvardin_is_the_one_before()
    {
        // GetEduYear is private, so it is called by reflection.
        System.Reflection.MethodInfo getEduYear = typeof(DatabaseUpdater).GetMethod("GetEduYear", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

        // A date in month 1 belongs to the education year before. A date in month 7 belongs to its
        // own year, and the title shows the later year first.
        Assert.Equal(1400, getEduYear.Invoke(new DatabaseUpdater(), new object[] { 14010101L }));
        Assert.Equal(1401, getEduYear.Invoke(new DatabaseUpdater(), new object[] { 14010701L }));
        Assert.Equal("سال تحصيلي 1401-1400", STYear.GetEduYearTitle(1400));
    }

    /// <summary>
    /// Turns pairs of account and amount into rows. A positive amount is a debtor, and a negative
    /// one is negated into a creditor, so a zero amount becomes a creditor of 0. The sums follow
    /// the rows, so pairs that balance give equal sums. A list of odd length throws at
    /// accountAmounts[i + 1].
    /// </summary>
    private static docClass Doc(int docNo, long date, params long[] accountAmounts)
    {
        docClass doc = new docClass();
        doc.fiscalYearId = FiscalYear;
        doc.docNo = docNo;
        doc.issueDate = date;
        doc.title = "سند " + docNo;
        doc.DocType = "";
        doc.attachment = "";
        doc.docRows = new List<docRowClass>();
        for (int i = 0; i < accountAmounts.Length; i += 2)
        {
            docRowClass row = new docRowClass();
            row.accountId = accountAmounts[i];
            row.autoAccountItemCode = "";
            if (accountAmounts[i + 1] > 0)
                row.debtor = accountAmounts[i + 1];
            else
                row.creditor = -accountAmounts[i + 1];
            doc.debtorSum += row.debtor;
            doc.creditorSum += row.creditor;
            doc.docRows.Add(row);
        }
        return doc;
    }

    /// <summary>
    /// The sum of the account in the documents of the given type.
    /// </summary>
    private static amountSumClass CloseRow(string docType, long accountId)
    {
        // The filter is built by plain concatenation of the type and the account id, and the first
        // sum is returned.
        return new DocManager().getAccountsSum("(docs.DocType='" + docType + "')AND(docrows.accountId=" + accountId + ")")[0];
    }

    private static void AddAccount(long id, long parentId, string title, int accountBase, int accountType, long schoolId)
    {
        // Accounts are added as active and permanent with no children. Only id, parent, title,
        // base, type and school vary.
        SchoolDb.Execute("INSERT INTO Account (ID, ParentId, Title, IsActive, AccountBase, AccountType, IsCost, IsRevenue, IsPermanent, HasMaliat, HasChild, AccountOwnerType, SchoolId, CreateMiddleForMojtama) VALUES (@id, @parent, @title, 1, @base, @type, 0, 0, 1, 0, 0, 1, @school, 0)",
            "@id", id, "@parent", parentId, "@title", title, "@base", accountBase, "@type", accountType, "@school", schoolId);
    }

    /// <summary>
    /// Student 1 with his own debtor account 130101, a fee of 12,000,000 for his level, a 10%
    /// rebate and a cash payment of 3,000,000 on 1405/07/10.
    /// </summary>
    private static void SeedStudent()
    {
        AddAccount(130101, 1301, "علي رضايي", 0, 0, 1);
        SchoolDb.Execute("INSERT INTO Student (ID, FirstName, LastName, BirthDate, Gender, FatherJobId, MotherJobId, SchoolId, IsActive, DebtorAccountId, CreditorAccountId, BastankaranAccountId, Mobile) VALUES (1, 'علي', 'رضايي', 13950505, 1, 0, 0, 1, 1, 130101, 0, 0, '09121234567')");
        // The level, degree and field here match the LevelShahrie row, so the fee restore finds
        // 12,000,000.
        SchoolDb.Execute("INSERT INTO StudentFiscalYears (StudentId, EduYearId, SchoolId, LevelId, Degree, FieldId, ShahrieForLevel) VALUES (1, 1405, 1, 3, 1, 0, 0)");
        SchoolDb.Execute("INSERT INTO LevelShahrie (SchoolId, LevelId, Degree, FieldId, EduYearId, Amount) VALUES (1, 3, 1, 0, 1405, 12000000)");
        SchoolDb.Execute("INSERT INTO Rebates (ID, Title) VALUES (1, 'فرزند فرهنگي')");
        SchoolDb.Execute("INSERT INTO RebateFiscalYear (RebateId, EduYearId, RebatePercent) VALUES (1, 1405, 10)");
        SchoolDb.Execute("INSERT INTO StudentRebates (StudentId, RebateId, EduYearId, Amount) VALUES (1, 1, 1405, 0)");
        // The payment goes to cash account 1002 through SandooghAccountId.
        SchoolDb.Execute("INSERT INTO StudentPayments (StudentId, FiscalYearId, FutureFiscalYearId, PayDate, Amount, BankAccountId, SandooghAccountId, TankhahAccountId, IsPishPardakht, AccountingType) VALUES (1, 1, 1405, 14050710, 3000000, 0, 1002, 0, 0, 1)");
        SchoolDb.Load();
    }

    /// <summary>
    /// Employee 1 on contract, with tax and insurance, her creditor account 410401 and a base
    /// salary for month 7 (Mehr).
    /// </summary>
    private static void SeedEmployee(long salary)
    {
        AddAccount(410401, 4104, "مريم احمدي", 1, 1, 1);
        AddAccount(130201, 1302, "مريم احمدي", 0, 0, 1);
        SchoolDb.Execute("INSERT INTO Employees (ID, SchoolId, FirstName, LastName, IDNumber, IssueDate, InsuranceNumber, EmployeeType, IsActive, HasInsurance, HasMaliat, DebtorAccountId, CreditorAccountId) VALUES (1, 1, 'مريم', 'احمدي', '123', 13600101, '4455', 3, 1, 1, 1, 130201, 410401)");
        // Payment item 1 books salary to cost account 9016, and its tax and insurance flags make
        // the employee liable for both.
        SchoolDb.Execute("INSERT INTO OtherPayment (ID, Title, OtherPaymentType, AccountId, HasMaliat, HasInsurance) VALUES (1, 'حقوق پايه', 1, 9016, 1, 1)");
        SchoolDb.Execute("INSERT INTO EmployeeOtherPayment (EmployeeId, OtherPaymentId, FiscalYearId, MonthNo, Amount) VALUES (1, 1, 1, 7, @salary)", "@salary", salary);
        SchoolDb.Load();
    }

    private static int Count(string tableAndCondition)
    {
        // The argument is joined after FROM as written, so it can carry a WHERE clause.
        return Convert.ToInt32(SchoolDb.Scalar("SELECT COUNT(*) FROM " + tableAndCondition));
    }

    private static List<string> Column(string sql)
    {
        DBAccess db = DBAccess.GetDB();
        db.SelectSql = sql;
        // The values are read by the name of the first column of the loaded result.
        List<string> values = db.GetValuesArrayAsString(db.LoadRecords().Columns[0].ColumnName);
        db.DisConnect();
        return values;
    }

    /// <summary>
    /// Answers the modal dialogs a job shows, a question with Yes, and keeps the type and texts of
    /// each. The dialog is closed on its own thread, whichever thread runs the test.
    /// </summary>
    private sealed class Dialogs : IDisposable
    {
        /// <summary>
        /// Shown is written on the dialog's thread under a lock. answered keeps a form from being
        /// answered on more than one timer tick.
        /// </summary>
        public readonly List<string> Shown = new List<string>();
        private readonly HashSet<Form> answered = new HashSet<Form>();
        private readonly System.Threading.Timer timer;

        public Dialogs()
        {
            // The first tick comes after 100 ms and then every 100 ms, on a thread-pool thread.
            timer = new System.Threading.Timer(delegate { AnswerOpenDialogs(); }, null, 100, 100);
        }

        private void AnswerOpenDialogs()
        {
            try
            {
                // OpenForms is copied first because dialogs close while it is read. An
                // InvalidOperationException from a changed collection is ignored, and the next
                // tick tries again.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    // Only modal forms with a handle are taken, and answered.Add returns false for
                    // a form already handled.
                    if (!form.Modal || !form.IsHandleCreated || !answered.Add(form))
                        continue;
                    // BeginInvoke runs on the form's own thread. Setting DialogResult on a modal
                    // form closes it.
                    form.BeginInvoke(new MethodInvoker(delegate
                    {
                        lock (Shown)
                            Shown.Add(form.GetType().Name + ": " + Texts(form));
                        form.DialogResult = DialogResult.Yes;
                    }));
                }
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Gathers the text of the control and all its descendants, depth first, joined with " | ".
        /// </summary>
        private static string Texts(Control control)
        {
            string text = control.Text;
            foreach (Control child in control.Controls)
                text += " | " + Texts(child);
            return text;
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
