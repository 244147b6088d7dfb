/*
 * Holds a fixed list of table names, each paired with the name of its key column, and hands it to
 * DBAccess. GetSentTables builds the list. SetDBAccessSentTables empties DBAccess's send-table
 * registry and registers each pair in list order. TablePKClass is the plain name/key pair both
 * use.
 */
using System.Collections.Generic;

namespace evlara.forms
{
    /// <summary>
    /// جدولهایی که به پرتال ارسال می شوند، با کلید هر جدول
    /// </summary>
    public class frmSendToPortal
    {
        /// <summary>
        /// Builds a new array of new pair objects on every call, so changing a returned pair does
        /// not affect later callers. The key column is not always ID: DocRowPayments uses docRowId,
        /// SchoolClassStudents uses StudentId, and several tables use their own id column name.
        /// </summary>
        public static IEnumerable<TablePKClass> GetSentTables()
        {
            return new TablePKClass[] {
                new TablePKClass("Account", "ID"),
                new TablePKClass("BankAccount", "AccountId"),
                new TablePKClass("Docs", "docId"),
                new TablePKClass("DocRows", "docRowId"),
                new TablePKClass("DocRowDetails", "docRowDetailId"),
                new TablePKClass("DocRowPayments", "docRowId"),
                new TablePKClass("ChequeBooks", "ID"),
                new TablePKClass("Cheques", "chequeId"),
                new TablePKClass("BestankaranCheques", "ID"),
                new TablePKClass("Student", "ID"),
                new TablePKClass("StudentFiscalYears", "ID"),
                new TablePKClass("LevelShahrie", "ID"),
                new TablePKClass("OtherShahrie", "ID"),
                new TablePKClass("OtherShahrieFiscalYear", "ID"),
                new TablePKClass("StudentOtherShahrie", "ID"),
                new TablePKClass("Rebates", "ID"),
                new TablePKClass("RebateFiscalYear", "ID"),
                new TablePKClass("StudentRebates", "ID"),
                new TablePKClass("StudentPayments", "ID"),
                new TablePKClass("StudentCheques", "ID"),
                new TablePKClass("StudentShahrieAghsat", "ID"),
                new TablePKClass("StudentShahriePaymented", "ID"),
                new TablePKClass("StudentShahrieInFuture", "ID"),
                new TablePKClass("StudentSpecificPayments", "ID"),
                new TablePKClass("StudentShahrieReturnBack", "ID"),
                new TablePKClass("StudentShahrieReturnBackDetail", "ID"),
                new TablePKClass("StudentCancelEdu", "ID"),
                new TablePKClass("StudentsShahrieSummary", "ID"),
                new TablePKClass("StudentsDocsSummary", "ID"),
                new TablePKClass("SchoolClasses", "ID"),
                new TablePKClass("SchoolClassStudents", "StudentId"),
                new TablePKClass("Doreh", "ID"),
                new TablePKClass("DorehStudents", "ID"),
                new TablePKClass("DorehTypes", "ID"),
                new TablePKClass("DorehMainTypes", "ID"),
                new TablePKClass("DorehClasses", "ID"),
                new TablePKClass("DorehGroups", "ID"),
                new TablePKClass("DorehGroupTimes", "ID"),
                new TablePKClass("Employees", "ID"),
                new TablePKClass("EmployeeHokms", "ID"),
                new TablePKClass("Eblagh", "ID"),
                new TablePKClass("EblaghHours", "ID"),
                new TablePKClass("EmployeePayments", "ID"),
                new TablePKClass("EmployeeSpecificPayments", "ID"),
                new TablePKClass("EmployeeSalaryPaymented", "ID"),
                new TablePKClass("EmployeeSalaryEmployees", "ID"),
                new TablePKClass("InsuranceVariz", "ID"),
                new TablePKClass("Vams", "ID"),
                new TablePKClass("VamGhest", "ID"),
                new TablePKClass("Smses", "ID")
            };
        }

        /// <summary>
        /// ثبت جدولهای ارسالی در DBAccess تا ردیفهای درج و ویرایش شده برای ارسال علامت بخورند
        /// </summary>
        public static void SetDBAccessSentTables()
        {
            // The registry is cleared before re-adding, so a repeated call does not leave earlier
            // registrations underneath the new ones.
            Commons.DBAccess.ClearSendTables();
            foreach (TablePKClass t in GetSentTables())
                Commons.DBAccess.AddToSendTables(t.table, t.PK);
        }
    }

    /// <summary>
    /// A mutable pair of public fields with no validation; a null or misspelled name is stored and
    /// passed on as given.
    /// </summary>
    public class TablePKClass
    {
        /// <summary>
        /// The table name as given in GetSentTables.
        /// </summary>
        public string table;
        /// <summary>
        /// The name of the key column for that table.
        /// </summary>
        public string PK;

        public TablePKClass(string table, string PK)
        {
            this.table = table;
            this.PK = PK;
        }
    }
}
