/*
 * Runs DBAccess and ConnectionManager against a new SQLite file for each test. NewSqLiteFile
 * creates the file and points the static ConnectionSetting at it, so each later GetDB call in the
 * same test opens that file. It also empties the static send-table list, so tables registered by
 * an earlier test cannot change how deletes behave. The CRUD test then builds its tables with
 * RunSQL and works through one Student table, resetting the DBAccess state before each operation.
 */
using System;
using System.Data;
using System.IO;
using Commons;
using Xunit;

public class DataAccessTests
{
    private static string NewSqLiteFile()
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
        System.Data.SQLite.SQLiteConnection.CreateFile(file);
        ConnectionSetting.CurrentDatabaseType = DatabaseType.SqLite;
        ConnectionSetting.IsSingleSchool = true;
        ConnectionSetting.SqLiteFileName = file;
        ConnectionSetting.SqLitePassword = "";
        DBAccess.ClearSendTables();
        return file;
    }

    [Fact]
    public void DBAccess_on_SQLite_inserts_loads_updates_counts_and_deletes()
    {
        NewSqLiteFile();
        DBAccess db = DBAccess.GetDB();
        db.ShowException = false;
        // RunSQL returns one count per statement, and DDL statements report 0.
        Assert.Equal(new[] { 0, 0 }, db.RunSQL(new[] { "CREATE TABLE Student (ID INTEGER PRIMARY KEY, FirstName TEXT, Debt INTEGER)", "CREATE TABLE Temp (ID INTEGER)" }));

        db = DBAccess.GetDB("Student");
        for (int i = 0; i < 3; i++)
        {
            // ResetDB clears the values and condition of the previous pass. GetProperID then hands
            // out IDs 1, 2 and 3, with debts of 0, 1000 and 2000.
            db.ResetDB();
            db.AddFieldValue("ID", db.GetProperID("ID"));
            db.AddFieldValue("FirstName", "رضا" + i);
            db.AddFieldValue("Debt", 1000 * i);
            db.Insert();
        }
        db.ResetDB();
        db.Condition = "Debt>=1000";
        db.OrderBy = "ID DESC";
        // Debt>=1000 keeps IDs 2 and 3, and the descending order puts ID 3, whose name ends in 2,
        // first.
        DataTable t = db.LoadRecords();
        Assert.Equal(2, t.Rows.Count);
        Assert.Equal("رضا2", t.Rows[0]["FirstName"]);

        db.ResetDB();
        db.Condition = "ID=2";
        db.AddFieldValue("Debt", 5000);
        db.Update();
        // The condition is still ID=2, so the read sees the updated debt.
        Assert.Equal(5000L, db.GetValueAsLong("Debt"));

        // A deletion from a table sent to the portal lowers its least sent key, read under the
        // key that the table is registered with now, not under an earlier list's key.
        db.RunSQL(new[] { "CREATE TABLE SentTables (TableName TEXT, MinPkValue INTEGER)", "INSERT INTO SentTables VALUES ('student', 100)" });
        // The Temp registration is cleared before Student is added, so the delete must use
        // Student's key ID. After ID 1 is deleted, the stored minimum drops from 100 to 1.
        DBAccess.AddToSendTables("Temp", "Debt");
        DBAccess.ClearSendTables();
        DBAccess.AddToSendTables("Student", "ID");
        db.ResetDB();
        db.Condition = "ID=1";
        db.Delete();
        DBAccess.ClearSendTables();
        db.SelectSql = "SELECT MinPkValue FROM SentTables";
        // The condition is cleared so that the SentTables read is not filtered by ID=1.
        db.Condition = "";
        Assert.Equal(1L, db.GetValueAsLong("MinPkValue"));
        // A fresh GetDB drops the overridden SelectSql. IDs 2 and 3 remain.
        db = DBAccess.GetDB("Student");
        Assert.Equal(2, db.GetCount());
        Assert.Equal(new System.Collections.Generic.List<long> { 2, 3 }, db.GetValuesArrayAsLong("ID"));
    }

    [Fact]
    public void ConnectionManager_saves_loads_and_tests_a_SQLite_setting()
    {
        string file = NewSqLiteFile();
        // A random file name keeps the save and the load away from any real settings file.
        Functions.DatabaseConnectionFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".info");
        ConnectionManager manager = new ConnectionManager();
        Assert.True(manager.SaveSetting());

        // The statics are overwritten between save and load, so the asserts prove that LoadSetting
        // restored them from the file.
        ConnectionSetting.CurrentDatabaseType = DatabaseType.Access;
        ConnectionSetting.SqLiteFileName = "";
        Assert.True(new ConnectionManager().LoadSetting());
        Assert.Equal(DatabaseType.SqLite, ConnectionSetting.CurrentDatabaseType);
        Assert.Equal(file, ConnectionSetting.SqLiteFileName);
        Assert.True(new ConnectionManager().TestConnection());
    }
}
