using System;
using System.Data.SQLite;
using System.IO;
using System.Runtime.CompilerServices;
using Commons;

/// <summary>
/// A fresh school database built from the program's schema (SchoolAccounting/src/Data/accountingTemp.sql),
/// with the data layer pointed at it and the school loaded as the program's start loads it.
/// </summary>
public static class SchoolDb
{
    public static string FileName = "";

    /// <summary>
    /// Builds a new database file in the temp folder, makes it the current SQLite connection and
    /// loads the school.
    /// </summary>
    public static string Create()
    {
        FileName = Path.Combine(Path.GetTempPath(), "school-" + Guid.NewGuid().ToString("N") + ".db");
        SQLiteConnection.CreateFile(FileName);
        ConnectionSetting.FixConnection = "";
        ConnectionSetting.CurrentDatabaseType = DatabaseType.SqLite;
        ConnectionSetting.IsSingleSchool = true;
        ConnectionSetting.SqLiteFileName = FileName;
        Execute(File.ReadAllText(SchemaFile()));
        Load();
        return FileName;
    }

    /// <summary>
    /// Program.LoadSchool: the school, Setting, the voucher worker, fiscal years and accounts.
    /// Run it again after adding accounts or settings.
    /// </summary>
    public static void Load()
    {
        AccountingEngin.Accounts.accounts = null;
        AccountingEngin.FiscalYears.fiscalYears = null;
        SchoolAccounting.Program.LoadSchool();
    }

    /// <summary>
    /// Runs sql with its parameters given as name, value pairs.
    /// </summary>
    public static void Execute(string sql, params object[] parameters)
    {
        Run(sql, parameters, false);
    }

    /// <summary>
    /// The first column of the first row sql gives.
    /// </summary>
    public static object Scalar(string sql, params object[] parameters)
    {
        return Run(sql, parameters, true);
    }

    private static object Run(string sql, object[] parameters, bool scalar)
    {
        using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + FileName))
        {
            connection.Open();
            using (SQLiteCommand command = new SQLiteCommand(sql, connection))
            {
                for (int i = 0; i < parameters.Length; i += 2)
                    command.Parameters.AddWithValue((string)parameters[i], parameters[i + 1]);
                if (scalar)
                    return command.ExecuteScalar();
                command.ExecuteNonQuery();
                return null;
            }
        }
    }

    /// <summary>
    /// The schema in the source tree, found from this file's own place in it, so the test build
    /// may go to any folder.
    /// </summary>
    private static string SchemaFile([CallerFilePath] string thisFile = "")
    {
        return Path.Combine(Path.GetDirectoryName(thisFile), "..", "SchoolAccounting", "src", "Data", "accountingTemp.sql");
    }
}
