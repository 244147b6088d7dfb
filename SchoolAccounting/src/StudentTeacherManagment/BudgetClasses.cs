/*
 * Builds a student's tuition records, one object per education year, from the database.
 * ShahrieClass either takes one EduYearId or finds the lowest and highest EduYearId in the
 * student's StudentFiscalYears rows, then walks every id in that range and creates an
 * EduYearShahrieClass for each. Each year object must have StudentId and EduYearId set before
 * Load. Load then fills its fixed tuition, its list of other charges and its list of courses, each
 * paired with the sum of matching StudentShahriePaymented rows. Years whose summed charges come to
 * zero are left out. All queries share one Commons.DBAccess, whose SelectSql and Condition each
 * step overwrites.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace StudentTeacherManagment
{
    /// <summary>
    /// Holds the per-year tuition objects for one student; ShahrieHa stays null until LoadShahrie
    /// runs, and each run replaces it with a fresh list.
    /// </summary>
    public class ShahrieClass
    {
        // لیست شهریه در هر سال تحصیلی را میسازد
        public System.Collections.Generic.List<EduYearShahrieClass> ShahrieHa = null;

        /// <summary>
        /// Derives the year range from the student's StudentFiscalYears rows and passes it to
        /// LoadShahrie, which loads every id between the smallest and largest, including ids that
        /// have no row of their own: rows 5, 7 and 6 give the range 5..7. With no rows both ends
        /// stay 0, so LoadShahrie runs once, for EduYearId 0.
        /// </summary>
        public void LoadAllShahrie(Commons.DBAccess db, long StudentId)
        {
            // برنامه شهریه دانش آموز را در همه سال تحصیلی اجرا میکند
            db.ResetDB();

            string Condition = "(StudentId=" + StudentId + ")";
            string sql = "SELECT * FROM " + " " +
                         " StudentFiscalYears " + " " +
                         " WHERE " + Condition;
            db.SelectSql = sql;
            DataTable dtStd = db.LoadRecords();

            // پیدا کردن کوچکترین و بزرگترین سال تحصیلی
            long EdystartYear = 0;
            long EdyEndYear = 0;
            if (!db.IsEmptyTable(dtStd))
            {
                long eduyearid; 
                foreach (DataRow dr in dtStd.Rows)
                {
                    eduyearid = Convert.ToInt64(dr["EduYearId"].ToString());
                    // Zero means 'not set yet', so the first row seeds both ends; a row whose
                    // EduYearId is 0 is overwritten by the next row, so 0 survives only when no
                    // other id exists.
                    if (EdystartYear == 0) EdystartYear = eduyearid;
                    if (EdyEndYear == 0) EdyEndYear = eduyearid;

                    if (eduyearid < EdystartYear)
                        EdystartYear = eduyearid;
                    if (eduyearid > EdyEndYear)
                        EdyEndYear = eduyearid;

                }
            }

            LoadShahrie(db, EdystartYear, EdyEndYear,StudentId);
        }

        public void LoadShahrieForEduYear(Commons.DBAccess db, long EduYearId, long StudentId)
        {
            // برنامه شهریه دانش آموز را در یک سال تحصیلی اجرا میکند
            LoadShahrie(db, EduYearId, EduYearId, StudentId);
        }

        /// <summary>
        /// Loads each integer id from formEduYearId to toEduYearId inclusive; when formEduYearId is
        /// greater than toEduYearId the loop never runs and ShahrieHa ends empty rather than null.
        /// </summary>
        public void LoadShahrie(Commons.DBAccess db, long formEduYearId, long toEduYearId, long StudentId)
        {
            // برنامه شهریه دانش آموز را در بازه زمانی مشخص شده اجرا میکند
            ShahrieHa = new List<EduYearShahrieClass>();
            long CurEduYearId = formEduYearId;

            while (CurEduYearId <= toEduYearId)
            {
                EduYearShahrieClass EduShahrie = new EduYearShahrieClass();
                EduShahrie.StudentId = StudentId;
                EduShahrie.EduYearId = CurEduYearId;
                EduShahrie.Load(db);
                // GetDebtor only adds up charges and does not subtract payments, so a year is
                // skipped only when its fixed, hidden, other and course amounts sum to 0.
                if (EduShahrie.GetDebtor() == 0)
                { 
                    // تمام شهریه اش پردخت شده به صفر رسیده است
                } else
                    ShahrieHa.Add(EduShahrie);

                CurEduYearId++;
            }
        }
    }

    /// <summary>
    /// Tuition for one student in one EduYearId; StudentId and EduYearId must be set before Load
    /// because every query filters on them.
    /// </summary>
    public class EduYearShahrieClass
    {
        public long EduYearId = 0;
        public long StudentId = 0;
        public long ShahrieSabet = 0;
        public long HiddenAmount = 0;
        public long ShahrieSabetPaymented = 0;

        /// <summary>
        /// Every LoadOthers call assigns a new list, so after Load this is empty, not null, when
        /// the student has no other charges.
        /// </summary>
        public System.Collections.Generic.List<OtherShahrieClass> Others = null;

        /// <summary>
        /// Created only when LoadDoreha finds a row, so it stays null for a student with no
        /// courses; GetDebtor checks for that.
        /// </summary>
        public System.Collections.Generic.List<DorehShahrieClass> Doreha = null;

        /// <summary>
        /// Total charged: ShahrieSabet + HiddenAmount + each Others Amount + each Doreha Amount;
        /// Paymented, Rebate and ShahrieSabetPaymented play no part. Example: 1000 + 200 + other
        /// charges 50 and 30 + one course at 100 gives 1380.
        /// </summary>
        public long GetDebtor()
        {
            // تمام میزان شهریه را تعیین میکند
            long Amount = 0;
            Amount += ShahrieSabet;
            Amount += HiddenAmount;
            if (Others != null)
            {
                foreach (OtherShahrieClass oth in Others)
                {
                    Amount += oth.Amount;
                }
            }

            if (Doreha != null)
            {
                foreach (DorehShahrieClass doreh in Doreha)
                {
                    Amount += doreh.Amount;
                }
            }

            return Amount;
        }

        /// <summary>
        /// Each of the three loaders resets or overwrites the shared db query before using it and
        /// writes its own fields, so they do not depend on one another's results.
        /// </summary>
        public void Load(Commons.DBAccess db)
        {
            // برنامه شهریه دانش آموز را در یک سال تحصیلی اجرا میکند
            LoadSabet(db);
            LoadOthers(db);
            LoadDoreha(db);
        }

        void LoadSabet(Commons.DBAccess db)
        {
            // شهریه ثابت در سال تحصیلی را لود میکند
            db.ResetDB();
            string Condition = "(StudentId=" + StudentId + ")";
            Condition += "AND(EduYearId=" + this.EduYearId + ")";
            string sql = "SELECT * FROM " + " " +
                         " StudentFiscalYears " + " " +
                         " WHERE " + Condition;
            db.SelectSql = sql;
            DataTable dtStd = db.LoadRecords();
            if (db.IsEmptyTable(dtStd)) return;

            // Only the first matching row is read; with no row the method returns early and
            // ShahrieSabet, HiddenAmount and ShahrieSabetPaymented keep the values they already
            // had.
            DataRow drStd = dtStd.Rows[0];
            // A database NULL is read as DBNull.Value, not null, and its ToString() is an empty
            // string, so the empty-string test is what keeps NULL columns at 0.
            if (drStd["ShahrieForLevel"] != null)
            {
                if (!drStd["ShahrieForLevel"].ToString().Equals(""))
                {
                    ShahrieSabet = Convert.ToInt64(drStd["ShahrieForLevel"].ToString());
                }
            }
            if (drStd["HiddenAmount"] != null)
            {
                if (!drStd["HiddenAmount"].ToString().Equals(""))
                {
                    HiddenAmount = Convert.ToInt64(drStd["HiddenAmount"].ToString());
                }
            }

            // Payments toward the fixed tuition are those tied to neither a course nor an other
            // charge, meaning DorehId and OtherShahrieId are both NULL or at most 0. SUM over no
            // rows still returns one row holding NULL, which the empty-string check leaves at 0.
            db.SelectSql = "SELECT SUM(Amount) As Paymented FROM StudentShahriePaymented ";
            Condition = "(StudentId=" + StudentId + ")" +
                      "AND(EduYearId=" + this.EduYearId + ")" +
                      "AND((DorehId<=0)OR(DorehId IS Null))" +
                      "AND((OtherShahrieId<=0)OR(OtherShahrieId IS Null))";
            db.Condition = Condition;
            dtStd = db.LoadRecords();
            if (!db.IsEmptyTable(dtStd))
            {
                drStd = dtStd.Rows[0];
                if (drStd["Paymented"] != null)
                {
                    if (!drStd["Paymented"].ToString().Equals(""))
                    {
                        ShahrieSabetPaymented = Convert.ToInt64(drStd["Paymented"].ToString());
                    }
                }
            }
        }

        void LoadOthers(Commons.DBAccess db)
        {
            // شهریه های دیگر را لود میکند

            db.ResetDB();
            // The inner join adds Title and AccountId from OtherShahrie, so a StudentOtherShahrie
            // row with no matching OtherShahrie row is not returned.
            db.SelectSql = "SELECT StudentOtherShahrie.*, OtherShahrie.Title, OtherShahrie.AccountId " +
                           " FROM StudentOtherShahrie INNER JOIN " +
                           " OtherShahrie ON OtherShahrie.ID=StudentOtherShahrie.OtherShahrieId ";

            string Condition = "(StudentId=" + this.StudentId + ")" +
                      "AND(EduYearId=" + this.EduYearId + ")";

            db.Condition = Condition;
            DataTable dtStd = db.LoadRecords();
            Others = new List<OtherShahrieClass>();

            foreach (DataRow drStd in dtStd.Rows)
            {
                OtherShahrieClass OthShahrie = new OtherShahrieClass();
                // These columns are converted without the empty-string check, so they are expected
                // to be non-NULL; an empty value makes Convert.ToInt64 throw FormatException.
                OthShahrie.Amount = Convert.ToInt64(drStd["Amount"].ToString());
                OthShahrie.ID = Convert.ToInt64(drStd["OtherShahrieId"].ToString());
                OthShahrie.AccountId = Convert.ToInt64(drStd["AccountId"].ToString());
                OthShahrie.Title = drStd["Title"].ToString();

                // Runs one payment sum per charge, reusing db after the outer rows are already in
                // dtStd; payments are matched by student, year and OtherShahrieId.
                db.SelectSql = "SELECT SUM(Amount) As Paymented FROM StudentShahriePaymented ";
                Condition = "(StudentId=" + StudentId + ")" +
                           "AND(EduYearId=" + this.EduYearId + ")" +
                           "AND(OtherShahrieId=" + OthShahrie.ID + ")";
                db.Condition = Condition;
                DataTable dtPaymented = db.LoadRecords();
                if (!db.IsEmptyTable(dtPaymented))
                {
                    DataRow drPayment = dtPaymented.Rows[0];
                    if (drPayment["Paymented"] != null)
                    {
                        if (!drPayment["Paymented"].ToString().Equals(""))
                        {
                            OthShahrie.Paymented = Convert.ToInt64(drPayment["Paymented"].ToString());
                        }
                    }
                } 

                Others.Add(OthShahrie);
            }
        }

        void LoadDoreha(Commons.DBAccess db)
        {
            // شهریه دوره های مختلف را لود میکند
            string Condition = "";
            db.ResetDB();
            db.SelectSql = "SELECT " +
                        "    Doreh.ID, Doreh.FiscalYearId, DorehStudents.Amount, DorehStudents.StudentId, DorehStudents.Rebate," +
                        " Doreh.Comment, DorehTypes.Title " +
                        "  FROM " +
                        "    (Doreh INNER JOIN " +
                        "       DorehStudents ON Doreh.ID = DorehStudents.DorehId) INNER JOIN " +
                        "       DorehTypes ON Doreh.DorehTypeId = DorehTypes.ID ";

            // Courses are selected by FiscalYearId equal to this EduYearId, and the Rebate column
            // must be non-NULL for the conversion below.
            Condition = "(StudentId=" + this.StudentId + ")" +
                        "AND(FiscalYearId=" + this.EduYearId + ")";

            db.Condition = Condition;
            DataTable dtStd = db.LoadRecords();
            foreach (DataRow drStd in dtStd.Rows)
            {
                DorehShahrieClass dorShahrie = new DorehShahrieClass();
                dorShahrie.FiscalYearId = Convert.ToInt64(drStd["FiscalYearId"].ToString());
                dorShahrie.Amount = Convert.ToInt64(drStd["Amount"].ToString());
                dorShahrie.ID = Convert.ToInt64(drStd["ID"].ToString());
                dorShahrie.Rebate = Convert.ToInt64(drStd["Rebate"].ToString());
                dorShahrie.Title = drStd["Title"].ToString();
                dorShahrie.StudentId = StudentId;

                // Course payments are filtered by student and DorehId only, with no year
                // condition, so every payment recorded against the course is summed.
                db.SelectSql = "SELECT SUM(Amount) As Paymented FROM StudentShahriePaymented ";
                Condition = "(StudentId=" + StudentId + ")" +
                           "AND(DorehId=" + dorShahrie.ID + ")";
                db.Condition = Condition;

                DataTable dtPaymented = db.LoadRecords();
                if (!db.IsEmptyTable(dtPaymented))
                {
                    DataRow drPayment = dtPaymented.Rows[0];
                    if (drPayment["Paymented"] != null)
                    {
                        if (!drPayment["Paymented"].ToString().Equals(""))
                        {
                            dorShahrie.Paymented = Convert.ToInt64(drPayment["Paymented"].ToString());
                        }
                    }
                } 

                if (Doreha == null) Doreha = new List<DorehShahrieClass>();
                Doreha.Add(dorShahrie);
            }
        }
    }

    public class OtherShahrieClass
    {
        public long ID;// شماره شهریه دیگر
        public long Amount;// میزان قبوض صادر شده برای
        public long Paymented = 0;// مبلغ پرداخت شده
        public string Title;// عنوان شهریه
        public long AccountId;
    }

    public class DorehShahrieClass
    {
        public long StudentId;
        public long ID;// شماره دوره
        public long FiscalYearId; // سال تحصیلی دوره
        public long Amount;// میزان قبوض صادر شده 
        public long Paymented = 0;// مبلغ پرداخت شده
        public long Rebate = 0;
        public string Title;// عنوان شهریه
    }

}
