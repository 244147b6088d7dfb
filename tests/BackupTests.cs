/*
 * Tests the program's backup and restore against a SQLite school database built from the schema
 * script. They drive the internal updater and the main window through reflection, then read the
 * written .bak files back with DataPacker. Each test first calls CreateSchoolDb, which points the
 * program-wide ConnectionSetting at a fresh file in this instance's temp folder, then backs up,
 * edits or removes files, and hands the folder to RestoreBackup. On SQLite the restore gets
 * through its checks and file repairs and then stops at SqlBulkCopy, so tests assert that refusal
 * together with the rewritten files. The constructor saves the current school id and Dispose puts
 * it back, while AssertSchoolUntouched confirms the database rows survive every failed restore.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Commons;
using Xunit;

/// <summary>
/// The backup tests change program-wide state (connection, current school), so they run on
/// their own.
/// </summary>
[CollectionDefinition("Backup", DisableParallelization = true)]
public class BackupCollection { }

/// <summary>
/// DatabaseUpdater.CreateBackup and RestoreBackup on a SQLite school database made from the
/// program's schema. The updater builds its file names as folder + "\\" + name, so the files
/// land inside the folder only under MONO_IOMAP=all (as the program runs).
/// </summary>
[Collection("Backup")]
public class BackupTests : IDisposable
{
    /// <summary>
    /// Unique per test instance through the GUID, so parallel runs or leftovers from earlier runs
    /// never share files; Dispose deletes it with everything inside.
    /// </summary>
    private readonly string folder;
    /// <summary>
    /// Not created here: CreateBackup or the test itself makes it, and
    /// Restore_refuses_a_folder_without_BackupSetting depends on it not existing at first.
    /// </summary>
    private readonly string backupFolder;
    private readonly string dbFile;
    /// <summary>
    /// Snapshot of the program's current school, taken before any test or restore can change it.
    /// </summary>
    private readonly long currentOrgId;
    /// <summary>
    /// What the restore's last step, SqlBulkCopy, says of the SQLite connection string.
    /// </summary>
    private const string BulkCopyRefusal = "Keyword not supported: 'version'.";

    public BackupTests()
    {
        // Under Mono the updater's backslash paths, and its "org.bak" for "Org.bak", need
        // MONO_IOMAP=all, as the program runs.
        if (Type.GetType("Mono.Runtime") != null && Environment.GetEnvironmentVariable("MONO_IOMAP") != "all")
            throw new InvalidOperationException("run the backup tests with MONO_IOMAP=all");
        // Everything the tests write, the backup folder included, stays under one private folder.
        folder = Path.Combine(Path.GetTempPath(), "BackupTests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        backupFolder = Path.Combine(folder, "backup");
        dbFile = Path.Combine(folder, "school.db");
        // The settings type is reached by name through ProgramSettings, so the property is read by
        // reflection and the boxed value is unboxed straight to long.
        currentOrgId = (long)ProgramSettings().GetType().GetProperty("currentOrgId").GetValue(ProgramSettings());
    }

    /// <summary>
    /// Runs after every test, pass or fail, so the program-wide state is reset before the next test
    /// in the collection.
    /// </summary>
    public void Dispose()
    {
        // RestoreBackup makes the school of the backup the current one.
        ProgramSettings().GetType().GetProperty("currentOrgId").SetValue(ProgramSettings(), currentOrgId);
        // The database file goes away with the folder on the next line, so the setting is cleared
        // rather than left naming a deleted file.
        ConnectionSetting.SqLiteFileName = "";
        // Errors while deleting are swallowed, so cleanup cannot turn a finished test into a
        // failure.
        try { Directory.Delete(folder, true); } catch { }
    }

    [Fact]
    public void Backup_writes_one_file_per_table_and_the_two_lists_and_they_read_back_into_the_same_rows()
    {
        CreateSchoolDb();
        object updater = NewUpdater();
        // GetDBTables gives the table names in the order the list file is later checked against.
        string[] tables = (string[])Call(updater, "GetDBTables");
        ProgressBar pgs = new ProgressBar();

        Assert.True((bool)Call(updater, "CreateBackup", backupFolder, pgs));

        // Expected names are one file per table plus the two list files; for tables Account and
        // Docs that is Account.bak, Docs.bak, BackupSetting.bak and BackupTablesName.bak.
        List<string> expected = tables.Select(t => t + ".bak").ToList();
        expected.Add("BackupSetting.bak");
        expected.Add("BackupTablesName.bak");
        List<string> written = Directory.GetFiles(backupFolder).Select(Path.GetFileName).ToList();
        // Both sides are sorted ordinally, so directory enumeration order and culture rules cannot
        // affect the comparison.
        Assert.Equal(expected.OrderBy(n => n, StringComparer.Ordinal), written.OrderBy(n => n, StringComparer.Ordinal));
        Assert.Equal(pgs.Maximum, pgs.Value);

        DataTable list = Unpack("BackupTablesName").Tables["BackupTablesName"];
        Assert.Equal(tables, list.Rows.Cast<DataRow>().Select(r => r["TableName"].ToString()));
        // With the default row limit every table fits in one file, so each count is "0"; values
        // are compared as strings because the column type is not pinned down here.
        Assert.All(list.Rows.Cast<DataRow>(), r => Assert.Equal("0", r["OtherFileCount"].ToString()));

        DataRow setting = Unpack("BackupSetting").Tables["BackupSetting"].Rows[0];
        Assert.Equal(Functions.SystemName, setting["SystemName"].ToString());
        Assert.Equal(common.MyVariables.dbVersion.ToString(), setting["dbVersion"].ToString());

        // Each file must match its table by column names, column order and every row value in the
        // same row order.
        foreach (string table in tables)
            AssertSameRows(Query("SELECT * FROM [" + table + "]"), Unpack(table).Tables[table], table);

        DataTable docs = Unpack("Docs").Tables["Docs"];
        // The Persian titles and names must come back unchanged and in insertion order.
        Assert.Equal(new[] { "شهريه مهر", "شهريه آبان" }, docs.Rows.Cast<DataRow>().Select(r => r["title"].ToString()));
        DataTable students = Unpack("Student").Tables["Student"];
        Assert.Equal(new[] { "علي", "مريم", "رضا" }, students.Rows.Cast<DataRow>().Select(r => r["FirstName"].ToString()));
        Assert.Equal(4, Unpack("DocRows").Tables["DocRows"].Rows.Count);
    }

    [Fact]
    public void A_table_larger_than_one_file_is_split_and_counted_in_the_list()
    {
        CreateSchoolDb();
        object updater = NewUpdater();
        // The row limit is a non-public instance field; with 2 and three students, Student.bak
        // holds rows 1 and 2 and Student1.bak holds row 3.
        updater.GetType().GetField("MaxRowsPerTable", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(updater, 2);

        Call(updater, "CreateBackup", backupFolder, new ProgressBar());

        DataTable list = Unpack("BackupTablesName").Tables["BackupTablesName"];
        // The count names the files of the table, not the extra ones: "2" means Student and
        // Student1, which is why no Student2.bak is expected.
        Assert.Equal("2", list.Rows.Cast<DataRow>().Single(r => r["TableName"].ToString() == "Student")["OtherFileCount"].ToString());
        Assert.False(File.Exists(Path.Combine(backupFolder, "Student2.bak")));
        // Appending the second piece's rows to the first rebuilds the whole table for comparison
        // with the database.
        DataTable students = Unpack("Student").Tables["Student"];
        foreach (DataRow row in Unpack("Student1").Tables["Student"].Rows)
            students.Rows.Add(row.ItemArray);
        AssertSameRows(Query("SELECT * FROM Student"), students, "Student");

        // An older program wrote the students without phone numbers.
        foreach (string piece in new[] { "Student", "Student1" })
        {
            DataSet older = Unpack(piece);
            older.Tables["Student"].Columns.Remove("Phone");
            older.Tables["Student"].Columns.Remove("Mobile");
            File.WriteAllBytes(Path.Combine(backupFolder, piece + ".bak"), DataPacker.PackDataSet(older));
        }

        // The restore finds every piece and gets through its checks and repairs to the load, where
        // SqlBulkCopy refuses the SQLite connection string.
        ProgressBar pgs = new ProgressBar();
        // The exact message shows the restore reached the load step; the progress maximum equals
        // the list's row count, one step per listed table.
        Assert.Equal(BulkCopyRefusal, Assert.ThrowsAny<ArgumentException>(() => Call(updater, "RestoreBackup", false, backupFolder, pgs)).Message);
        Assert.Equal(list.Rows.Count, pgs.Maximum);
        // Each piece gets the columns back and keeps its own rows.
        Assert.Equal(new object[] { 1L, 2L }, Unpack("Student").Tables["Student"].Rows.Cast<DataRow>().Select(r => r["ID"]).ToArray());
        // Student1 holds only student 3, and the re-added column is filled with an empty string.
        Assert.Equal("", Unpack("Student1").Tables["Student"].Rows.Cast<DataRow>().Single()["Mobile"]);
        // The list still claims two Student files, so with the second one gone the restore must
        // fail and name it.
        File.Delete(Path.Combine(backupFolder, "Student1.bak"));
        Exception missing = Assert.ThrowsAny<Exception>(() => Call(updater, "RestoreBackup", false, backupFolder, new ProgressBar()));
        Assert.Contains("Student1.bak", missing.Message);
        // After every failed restore above, the database still holds the rows CreateSchoolDb
        // wrote.
        AssertSchoolUntouched();
    }

    [Fact]
    public void Restore_refuses_a_folder_without_BackupSetting()
    {
        CreateSchoolDb();
        object updater = NewUpdater();

        // Nothing has been backed up yet, so the folder does not exist and the restore rejects it.
        Exception missingFolder = Assert.ThrowsAny<Exception>(() => Call(updater, "RestoreBackup", false, backupFolder, new ProgressBar()));
        Assert.Contains("چنین پوشه ای وجود ندارد", missingFolder.Message);

        Directory.CreateDirectory(backupFolder);
        // The folder now exists but holds only an unrelated file, so the check for
        // BackupSetting.bak must fail.
        File.WriteAllText(Path.Combine(backupFolder, "readme.txt"), "not a backup");
        Exception noSetting = Assert.ThrowsAny<Exception>(() => Call(updater, "RestoreBackup", false, backupFolder, new ProgressBar()));
        Assert.Contains("چنین فایلی وجود ندارد", noSetting.Message);
        Assert.Contains("BackupSetting.bak", noSetting.Message);

        AssertSchoolUntouched();
    }

    [Fact]
    public void Restore_refuses_a_backup_of_another_system()
    {
        CreateSchoolDb();
        object updater = NewUpdater();
        Call(updater, "CreateBackup", backupFolder, new ProgressBar());
        DataSet setting = Unpack("BackupSetting");
        // The prefix makes SystemName differ from Functions.SystemName while keeping the rest of
        // the setting row intact.
        setting.Tables["BackupSetting"].Rows[0]["SystemName"] = "Sanduq" + Functions.SystemName;
        File.WriteAllBytes(Path.Combine(backupFolder, "BackupSetting.bak"), DataPacker.PackDataSet(setting));
        // Snapshot of Account.bak, used to prove the system check rejects the backup before any
        // file is repaired.
        byte[] accounts = File.ReadAllBytes(Path.Combine(backupFolder, "Account.bak"));

        Exception exp = Assert.ThrowsAny<Exception>(() => Call(updater, "RestoreBackup", false, backupFolder, new ProgressBar()));

        Assert.Equal("نسخه پشتیبان مربوط به صندوق نمی باشد", exp.Message);
        Assert.Equal(accounts, File.ReadAllBytes(Path.Combine(backupFolder, "Account.bak")));
        AssertSchoolUntouched();
    }

    [Fact]
    public void Restore_repairs_an_older_backup_before_it_loads()
    {
        CreateSchoolDb();
        object updater = NewUpdater();
        Call(updater, "CreateBackup", backupFolder, new ProgressBar());
        // An older program wrote accounts without owner type and school, and enrolments by
        // fiscal year.
        DataSet accounts = Unpack("Account");
        accounts.Tables["Account"].Columns.Remove("AccountOwnerType");
        accounts.Tables["Account"].Columns.Remove("SchoolId");
        File.WriteAllBytes(Path.Combine(backupFolder, "Account.bak"), DataPacker.PackDataSet(accounts));
        DataSet enrolments = Unpack("StudentFiscalYears");
        // Renaming the column back to its older name makes the restore rename it again.
        enrolments.Tables["StudentFiscalYears"].Columns["EduYearId"].ColumnName = "FiscalYearId";
        File.WriteAllBytes(Path.Combine(backupFolder, "StudentFiscalYears.bak"), DataPacker.PackDataSet(enrolments));
        // The enrolments and the settings, each in two files; the settings lack two columns.
        File.WriteAllBytes(Path.Combine(backupFolder, "StudentFiscalYears1.bak"), DataPacker.PackDataSet(enrolments));
        DataSet list = Unpack("BackupTablesName");
        // Setting and StudentFiscalYears are marked as two files each, so the restore reads
        // Setting1.bak and StudentFiscalYears1.bak too.
        foreach (DataRow r in list.Tables[0].Rows)
            if (r["TableName"].ToString() == "Setting" || r["TableName"].ToString() == "StudentFiscalYears")
                r["OtherFileCount"] = "2";
        File.WriteAllBytes(Path.Combine(backupFolder, "BackupTablesName.bak"), DataPacker.PackDataSet(list));
        DataSet settings = Unpack("Setting");
        settings.Tables["Setting"].Columns.Remove("SmsStudentBill");
        settings.Tables["Setting"].Columns.Remove("TarazEftetahieAccountId");
        File.WriteAllBytes(Path.Combine(backupFolder, "Setting.bak"), DataPacker.PackDataSet(settings));
        object dbVersion = settings.Tables["Setting"].Rows[0]["dbVersion"];
        settings.Tables["Setting"].Rows[0]["dbVersion"] = 1L;
        File.WriteAllBytes(Path.Combine(backupFolder, "Setting1.bak"), DataPacker.PackDataSet(settings));

        Assert.Equal(BulkCopyRefusal, Assert.ThrowsAny<ArgumentException>(() => Call(updater, "RestoreBackup", false, backupFolder, new ProgressBar())).Message);
        // Each file keeps its own rows and gets the columns.
        foreach (string piece in new[] { "Setting", "Setting1" })
            Assert.Equal(new object[] { "-", 0L }, new[] { "SmsStudentBill", "TarazEftetahieAccountId" }.Select(c => Unpack(piece).Tables["Setting"].Rows[0][c]).ToArray());
        // The first file's dbVersion is unchanged, so the repair did not carry the second file's
        // value of 1 across pieces.
        Assert.Equal(dbVersion, Unpack("Setting").Tables["Setting"].Rows[0]["dbVersion"]);
        // Rows created with year 1405 come back with EduYearId 1391 in the repaired second piece.
        Assert.Equal(new object[] { 1391L, 1391L }, Unpack("StudentFiscalYears1").Tables["StudentFiscalYears"].Rows.Cast<DataRow>().Select(r => r["EduYearId"]).ToArray());

        DataTable repaired = Unpack("Account").Tables["Account"];
        Assert.Equal(accounts.Tables["Account"].Rows.Count, repaired.Rows.Count);
        // Every repaired account row gets owner type 2 and the row count stays the same.
        Assert.All(repaired.Rows.Cast<DataRow>(), r => Assert.Equal(2L, r["AccountOwnerType"]));
        // The accounts go to the school of the backup, which the restore makes the current one.
        Assert.All(repaired.Rows.Cast<DataRow>(), r => Assert.Equal(1L, r["SchoolId"]));
        DataTable enrolled = Unpack("StudentFiscalYears").Tables["StudentFiscalYears"];
        Assert.False(enrolled.Columns.Contains("FiscalYearId"));
        Assert.Equal(new object[] { 1391L, 1391L }, enrolled.Rows.Cast<DataRow>().Select(r => r["EduYearId"]).ToArray());

        // An older list names the tables alone, each in one file.
        list.Tables[0].Columns.Remove("OtherFileCount");
        // The list now lacks OtherFileCount, and Setting.bak again lacks SmsStudentBill, so the
        // repair must still run under the older list layout.
        File.WriteAllBytes(Path.Combine(backupFolder, "BackupTablesName.bak"), DataPacker.PackDataSet(list));
        settings = Unpack("Setting");
        settings.Tables["Setting"].Columns.Remove("SmsStudentBill");
        File.WriteAllBytes(Path.Combine(backupFolder, "Setting.bak"), DataPacker.PackDataSet(settings));
        Assert.Equal(BulkCopyRefusal, Assert.ThrowsAny<ArgumentException>(() => Call(updater, "RestoreBackup", false, backupFolder, new ProgressBar())).Message);
        // The re-added column gets "-", the same fill the two-file case produced.
        Assert.Equal("-", Unpack("Setting").Tables["Setting"].Rows[0]["SmsStudentBill"]);
        AssertSchoolUntouched();
    }

    [Fact]
    public void The_main_window_backs_up_and_on_SQLite_reports_that_the_restore_needs_SQL_Server()
    {
        CreateSchoolDb();
        // One PropertyInfo is used both to set the school id before the restore and to read it
        // afterwards.
        PropertyInfo orgId = ProgramSettings().GetType().GetProperty("currentOrgId");
        List<string> messages = new List<string>();
        SchoolAccounting.frmHome home = new SchoolAccounting.frmHome();
        // Started before the calls because a modal message box blocks this thread; the forms timer
        // still ticks inside the dialog's message loop and closes it.
        Timer closer = CloseMessages(messages);
        try
        {
            CallHome(home, "CreateBackup", backupFolder);
            // The backup belongs to school 1; the program stays on its school when the load fails.
            orgId.SetValue(ProgramSettings(), 5L);
            CallHome(home, "RestoreBackup", backupFolder);
        }
        finally
        {
            // Disposed in finally so the timer stops even when a call throws.
            closer.Dispose();
            home.Dispose();
        }

        Assert.Equal(5L, orgId.GetValue(ProgramSettings()));
        // Exactly two boxes: the backup's success message and the restore's failure message.
        Assert.Equal(2, messages.Count);
        Assert.StartsWith("نسخه پشتيبان با موفقيت ذخيره گرديد", messages[0]);
        Assert.StartsWith("بازيابي نسخه پشتيبان انجام نشد", messages[1]);
        Assert.EndsWith("ثبت اطلاعات نسخه پشتيبان فقط در بانک اطلاعاتي SQL Server امکان پذير است", messages[1]);
        // The window's backup writes the same set as the updater's: one file per table plus the
        // two list files.
        Assert.Equal(((string[])Call(NewUpdater(), "GetDBTables")).Length + 2, Directory.GetFiles(backupFolder).Length);
        AssertSchoolUntouched();
    }

    /// <summary>
    /// A school from the program's schema with three students, two enrolled in 1405, and two
    /// tuition documents of two rows each.
    /// </summary>
    private void CreateSchoolDb()
    {
        // Creates an empty database file at the path that every Query and Execute opens.
        SQLiteConnection.CreateFile(dbFile);
        // These settings are program-wide static state, which is why the collection disables
        // parallel runs.
        ConnectionSetting.FixConnection = "";
        ConnectionSetting.CurrentDatabaseType = DatabaseType.SqLite;
        ConnectionSetting.IsSingleSchool = true;
        ConnectionSetting.SqLiteFileName = dbFile;
        ConnectionSetting.SqLitePassword = "";
        DBAccess.ClearSendTables();
        Execute(File.ReadAllText(SchemaFile()));

        // Gender alternates 1, 2, 1 through i % 2 + 1, and Moadel becomes 17.25, 18.25 and 19.25.
        string[][] students = { new[] { "علي", "احمدي", "0012345678" }, new[] { "مريم", "كريمي", "0023456789" }, new[] { "رضا", "رضايي", "0034567890" } };
        for (int i = 0; i < students.Length; i++)
            Execute("INSERT INTO Student (ID, FirstName, LastName, MeliCode, Gender, IsActive, SchoolId, Moadel) VALUES (@id, @first, @last, @meli, @gender, 1, 1, @moadel)",
                "@id", i + 1, "@first", students[i][0], "@last", students[i][1], "@meli", students[i][2], "@gender", i % 2 + 1, "@moadel", 17.25 + i);
        // Only students 1 and 2 are enrolled, with ShahrieForLevel 12000000 and 15000000.
        for (int i = 1; i <= 2; i++)
            Execute("INSERT INTO StudentFiscalYears (StudentId, EduYearId, SchoolId, LevelId, Degree, FieldId, ShahrieForLevel) VALUES (@student, @year, 1, 1, @degree, 0, @shahrie)",
                "@student", i, "@year", 1405, "@degree", i, "@shahrie", 9000000 + i * 3000000);

        string[] titles = { "شهريه مهر", "شهريه آبان" };
        for (int no = 1; no <= titles.Length; no++)
        {
            // Document 1 is dated 14050701 with amount 1000000; document 2 is dated 14050801 with
            // amount 2000000.
            Execute("INSERT INTO Docs (docId, title, fiscalYearId, issueDate, docNo, debtorSum, creditorSum, DocType, IsActive) VALUES (@id, @title, 1, @date, @id, @amount, @amount, 'Normal', 1)",
                "@id", no, "@title", titles[no - 1], "@date", 14050701 + 100 * (no - 1), "@amount", no * 1000000);
            // Row ids are 11, 12 and 21, 22; each document debits account 100 and credits account
            // 800 by the same amount, so it balances.
            Execute("INSERT INTO DocRows (docRowID, ParentRowId, DocID, AccountID, Debtor, Creditor, DailyPageNo, rowOrder, autoAccountItemCode, IsCheque) VALUES (@row, 0, @id, 100, @amount, 0, 0, 1, '', 0)",
                "@row", no * 10 + 1, "@id", no, "@amount", no * 1000000);
            Execute("INSERT INTO DocRows (docRowID, ParentRowId, DocID, AccountID, Debtor, Creditor, DailyPageNo, rowOrder, autoAccountItemCode, IsCheque) VALUES (@row, 0, @id, 800, 0, @amount, 0, 2, '', 0)",
                "@row", no * 10 + 2, "@id", no, "@amount", no * 1000000);
        }
    }

    /// <summary>
    /// The counts match CreateSchoolDb; SQLite returns COUNT as a 64-bit integer, hence the long
    /// literals.
    /// </summary>
    private void AssertSchoolUntouched()
    {
        Assert.Equal(3L, Query("SELECT COUNT(*) AS n FROM Student").Rows[0]["n"]);
        Assert.Equal(2L, Query("SELECT COUNT(*) AS n FROM Docs").Rows[0]["n"]);
        Assert.Equal(4L, Query("SELECT COUNT(*) AS n FROM DocRows").Rows[0]["n"]);
    }

    /// <summary>
    /// Rows are compared by position, so both tables must list their rows in the same order.
    /// </summary>
    private static void AssertSameRows(DataTable expected, DataTable actual, string table)
    {
        Assert.True(actual != null, table + " is not in its file");
        Assert.Equal(expected.Columns.Cast<DataColumn>().Select(c => c.ColumnName), actual.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        Assert.True(expected.Rows.Count == actual.Rows.Count, table + ": " + expected.Rows.Count + " rows in the database, " + actual.Rows.Count + " in the file");
        for (int i = 0; i < expected.Rows.Count; i++)
            Assert.Equal(expected.Rows[i].ItemArray, actual.Rows[i].ItemArray);
    }

    /// <summary>
    /// The main window's job with the folder the user would pick; the folder dialog itself is
    /// left out.
    /// </summary>
    private static void CallHome(SchoolAccounting.frmHome home, string job, string path)
    {
        // Picks the non-public overload that takes exactly one string, the chosen folder path.
        MethodInfo info = typeof(SchoolAccounting.frmHome).GetMethod(job, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(string) }, null);
        info.Invoke(home, new object[] { path });
    }

    /// <summary>
    /// Answers the FarsiMSG boxes the next calls show on this thread and keeps their text; any
    /// other modal window is closed and named.
    /// </summary>
    private static Timer CloseMessages(List<string> messages)
    {
        // A Windows Forms timer, so its ticks run on this thread and can touch the open forms
        // directly.
        Timer timer = new Timer();
        timer.Interval = 200;
        timer.Tick += delegate
        {
            // Copied to a list first, because closing a form changes Application.OpenForms during
            // the loop.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                // Non-modal forms, such as the home window, are left open.
                if (!f.Modal) continue;
                // Label texts are joined with no separator, so the tests check the first label
                // with StartsWith and the last with EndsWith.
                if (f.GetType().Name == "frmFarsiMSG")
                    messages.Add(string.Join("", AllControls(f).OfType<Label>().Select(l => l.Text)));
                else
                    messages.Add(f.GetType().Name + ": " + f.Text);
                f.Close();
            }
        };
        timer.Start();
        return timer;
    }

    /// <summary>
    /// Yields every nested control, depth first, each parent before its children.
    /// </summary>
    private static IEnumerable<Control> AllControls(Control parent)
    {
        foreach (Control c in parent.Controls)
        {
            yield return c;
            foreach (Control child in AllControls(c))
                yield return child;
        }
    }

    private static object ProgramSettings()
    {
        // throwOnError is true, so a missing settings type fails here with a clear error rather
        // than a null reference later.
        Type type = typeof(SchoolAccounting.frmHome).Assembly.GetType("ZalroNex.Properties.Settings", true);
        return type.GetProperty("Default", BindingFlags.Static | BindingFlags.Public).GetValue(null);
    }

    private DataSet Unpack(string name)
    {
        return DataPacker.UnpackData(File.ReadAllBytes(Path.Combine(backupFolder, name + ".bak")));
    }

    /// <summary>
    /// common.DatabaseUpdater is internal to the program.
    /// </summary>
    private static object NewUpdater()
    {
        Type type = typeof(SchoolAccounting.frmHome).Assembly.GetType("common.DatabaseUpdater", true);
        // nonPublic true lets the updater be built through a constructor that is not public.
        return Activator.CreateInstance(type, true);
    }

    private static object Call(object target, string method, params object[] args)
    {
        // The overload is chosen from the arguments' runtime types, so every argument must be
        // non-null and exactly match a parameter type.
        Type[] types = args.Select(a => a.GetType()).ToArray();
        MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
        try
        {
            return info.Invoke(target, args);
        }
        catch (TargetInvocationException exp)
        {
            // Rethrows the method's own exception with its stack, so Assert.ThrowsAny sees, for
            // example, the ArgumentException rather than the reflection wrapper.
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exp.InnerException).Throw();
            throw;
        }
    }

    private DataTable Query(string sql)
    {
        // A fresh connection per query; the adapter opens and closes it around Fill.
        using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + dbFile))
        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, connection))
        {
            DataTable dt = new DataTable();
            adapter.Fill(dt);
            return dt;
        }
    }

    private void Execute(string sql, params object[] parameters)
    {
        using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + dbFile))
        {
            connection.Open();
            using (SQLiteCommand command = new SQLiteCommand(sql, connection))
            {
                // Parameters come as name and value pairs, so an odd count throws an index error
                // on the missing value.
                for (int i = 0; i < parameters.Length; i += 2)
                    command.Parameters.AddWithValue((string)parameters[i], parameters[i + 1]);
                command.ExecuteNonQuery();
            }
        }
    }

    /// <summary>
    /// The schema beside the sources: found from the test folder, or from this file's folder when
    /// the build output lies elsewhere (--artifacts-path).
    /// </summary>
    private static string SchemaFile([System.Runtime.CompilerServices.CallerFilePath] string source = "")
    {
        // Tries the build output folder first, then this source file's folder, walking up through
        // every parent of each.
        foreach (string start in new[] { AppDomain.CurrentDomain.BaseDirectory, Path.GetDirectoryName(source) })
        {
            DirectoryInfo dir = new DirectoryInfo(start);
            while (dir != null)
            {
                string file = Path.Combine(dir.FullName, "SchoolAccounting", "src", "Data", "accountingTemp.sql");
                if (File.Exists(file)) return file;
                dir = dir.Parent;
            }
        }
        // Reached only when neither start has a SchoolAccounting/src/Data/accountingTemp.sql in
        // itself or any parent folder.
        throw new FileNotFoundException("accountingTemp.sql");
    }
}
