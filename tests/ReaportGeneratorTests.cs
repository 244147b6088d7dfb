/*
 * Drives the report designer's forms through their private fields and handlers by reflection, with
 * no user at the screen. The first test fills frmCreateBasicInfo's two grids through AddRow and
 * Click and invokes the save handler. It then compares what ReaportManager.GetTables reads back,
 * with each field flattened by Describe. The second test picks items in frmSetNewRelation's combo
 * boxes, invokes OK, checks GetRelation, and opens the form again with that relation. The
 * constructor points the static ReaportManager.TablesFieldsFileName at a new temp file; Dispose
 * clears that name and deletes the file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Commons;
using ReaportGenerator;
using Xunit;

/// <summary>
/// The report designer's dialogs: the tables and fields entered in frmCreateBasicInfo come back
/// from ReaportManager, and frmSetNewRelation returns the chosen relation.
/// </summary>
public class ReaportGeneratorTests : IDisposable
{
    /// <summary>
    /// Flags for private instance members, used by Field and by every handler invoked below.
    /// </summary>
    private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
    /// <summary>
    /// A separate file for each test instance, so no test reads another test's tables.
    /// </summary>
    private readonly string fileName = Path.Combine(Path.GetTempPath(), "ReaportTables-" + Guid.NewGuid().ToString("N") + ".info");

    public ReaportGeneratorTests()
    {
        ReaportManager.TablesFieldsFileName = fileName;
    }

    public void Dispose()
    {
        // The static name is cleared before the file is deleted.
        ReaportManager.TablesFieldsFileName = null;
        File.Delete(fileName);
    }

    [Fact]
    public void Tables_saved_by_frmCreateBasicInfo_come_back_from_GetTables()
    {
        // Before anything is saved the file does not exist, and GetTables gives null.
        Assert.Null(new ReaportManager().GetTables());

        using (frmCreateBasicInfo frm = new frmCreateBasicInfo())
        {
            DataGridView dgv1 = Field<DataGridView>(frm, "dgv1");
            DataGridView dgv2 = Field<DataGridView>(frm, "dgv2");

            // AddRow returns the row's index, which later Click calls use to reach that row.
            int students = AddRow(frm, dgv1, "TableName", "Students", "FarsiTableName", "دانش آموزان");
            int name = AddRow(frm, dgv2, "FieldName", "Name", "FarsiFieldName", "نام");
            int birth = AddRow(frm, dgv2, "FieldName", "BirthDate", "FarsiFieldName", "تاريخ تولد");
            Click(frm, dgv2, "IsDate", birth);
            int level = AddRow(frm, dgv2, "FieldName", "LevelId", "FarsiFieldName", "پايه",
                "SelectionTable", "Levels", "SelectionId", "ID", "SelectionTitle1", "Title");
            Click(frm, dgv2, "IsNumeric", level);
            Click(frm, dgv2, "btnUp", level);   // Name, LevelId, BirthDate
            Click(frm, dgv2, "btnDown", name);  // LevelId, Name, BirthDate

            // Adding Payments makes it the current table, so the dgv2 rows that follow are its
            // fields.
            AddRow(frm, dgv1, "TableName", "Payments", "FarsiTableName", "پرداختها");
            int amount = AddRow(frm, dgv2, "FieldName", "Amount", "FarsiFieldName", "مبلغ");
            Click(frm, dgv2, "IsNumeric", amount);
            Click(frm, dgv2, "IsCurrency", amount);
            int paid = AddRow(frm, dgv2, "FieldName", "Paid", "FarsiFieldName", "پرداخت شده");
            Click(frm, dgv2, "IsLogical", paid);
            // The Delete key: Mono's grid drops the row with Rows.RemoveAt, which raises only RowsRemoved.
            dgv2.Rows.RemoveAt(AddRow(frm, dgv2, "FieldName", "Note"));
            // Neither Note nor Temp may appear in what is read back.
            dgv1.Rows.RemoveAt(AddRow(frm, dgv1, "TableName", "Temp"));

            // button1_Click is the handler that saves the tables and fields; it is called with the
            // form as sender.
            typeof(frmCreateBasicInfo).GetMethod("button1_Click", Private).Invoke(frm, new object[] { frm, EventArgs.Empty });
        }

        TableClass[] tables = new ReaportManager().GetTables();

        // Tables come back in the order they were entered.
        Assert.Equal(new[] { "Students|دانش آموزان", "Payments|پرداختها" },
            tables.Select(t => t.Name + "|" + t.FarsiName));
        // Describe packs each field as name, Farsi name, the four flags numeric, currency, date
        // and logical, then the selection columns. LevelId "1000" is numeric only, BirthDate
        // "0010" is a date, and Amount "1100" below is both numeric and currency. The order
        // LevelId, Name, BirthDate is the result of the up and down clicks.
        Assert.Equal(new[] { "LevelId|پايه|1000|Levels|ID|Title|", "Name|نام|0000||||", "BirthDate|تاريخ تولد|0010||||" },
            tables[0].Fields.Select(Describe));
        Assert.Equal(new[] { "Amount|مبلغ|1100||||", "Paid|پرداخت شده|0001||||" },
            tables[1].Fields.Select(Describe));
    }

    [Fact]
    public void frmSetNewRelation_returns_the_chosen_relation()
    {
        // Two tables with two fields each; Table gives each field its own name as its Farsi name.
        TableClass[] tables =
        {
            Table("Students", "دانش آموزان", "ID", "LevelId"),
            Table("Levels", "پايه ها", "ID", "Title"),
        };

        using (frmSetNewRelation frm = new frmSetNewRelation(tables, null))
        {
            // Picks Students.LevelId as the first side and Levels.ID as the second side.
            Field<ComboBox>(frm, "cmbTable1").SelectedIndex = 0;
            Field<ComboBox>(frm, "cmbField1").SelectedIndex = 1;
            Field<ComboBox>(frm, "cmbTable2").SelectedIndex = 1;
            Field<ComboBox>(frm, "cmbField2").SelectedIndex = 0;
            Field<ComboBox>(frm, "cmbRelation").SelectedIndex = 1;
            // The OK handler sets winState and fixes the relation that GetRelation returns.
            typeof(frmSetNewRelation).GetMethod("btnOk_Click", Private).Invoke(frm, new object[] { frm, EventArgs.Empty });

            Assert.Equal(FormResultTypes.OK, frm.winState);
            RelationClass r = frm.GetRelation();
            Assert.Equal("Students.LevelId Levels.ID table1", r.table1 + "." + r.field1 + " " + r.table2 + "." + r.field2 + " " + r.joinType);

            // Opened again with that relation, it shows the same choice.
            using (frmSetNewRelation edit = new frmSetNewRelation(tables, r))
            {
                // Read back with no change made, so it must equal the relation the form was opened
                // with.
                RelationClass again = edit.GetRelation();
                Assert.Equal("Students.LevelId Levels.ID table1", again.table1 + "." + again.field1 + " " + again.table2 + "." + again.field2 + " " + again.joinType);
            }
        }
    }

    private static T Field<T>(Form frm, string name)
    {
        // The cast fails if the field has another type, and a name that does not exist leaves
        // GetField with null.
        return (T)frm.GetType().GetField(name, Private).GetValue(frm);
    }

    /// <summary>
    /// A new row in dgv1 or dgv2 as the user starts it (the form's UserAddedRow handler), then
    /// typed into cell by cell. A new table becomes the current one, so dgv2 shows its fields.
    /// </summary>
    private static int AddRow(frmCreateBasicInfo frm, DataGridView dgv, params string[] cells)
    {
        // Rows.Add() returns the index of the row it adds.
        int row = dgv.Rows.Add();
        typeof(frmCreateBasicInfo).GetMethod(dgv.Name + "_UserAddedRow", Private)
            .Invoke(frm, new object[] { dgv, new DataGridViewRowEventArgs(dgv.Rows[dgv.Rows.Count - 1]) });
        // Cells come as column name, value pairs: ("FieldName", "Name", "FarsiFieldName", "نام")
        // fills two cells.
        for (int i = 0; i < cells.Length; i += 2)
            dgv.Rows[row].Cells[cells[i]].Value = cells[i + 1];
        if (dgv.Name == "dgv1")
            dgv.CurrentCell = dgv.Rows[row].Cells["TableName"];
        return row;
    }

    /// <summary>
    /// A click on a check box or an up/down arrow of dgv2, through the form's handler.
    /// </summary>
    private static void Click(frmCreateBasicInfo frm, DataGridView dgv, string column, int row)
    {
        // The column name becomes its index, so the handler sees the same arguments a real click
        // on that cell gives.
        typeof(frmCreateBasicInfo).GetMethod(dgv.Name + "_CellContentClick", Private)
            .Invoke(frm, new object[] { dgv, new DataGridViewCellEventArgs(dgv.Columns[column].Index, row) });
    }

    private static string Describe(FieldClass f)
    {
        // Flattened to one string so that a single Assert.Equal compares every property of a
        // field.
        return f.Name + "|" + f.FarsiName + "|" + (f.IsNumeric ? "1" : "0") + (f.IsCurrency ? "1" : "0") +
            (f.IsDate ? "1" : "0") + (f.IsLogical ? "1" : "0") + "|" + f.SelectionTable + "|" + f.SelectionId + "|" +
            f.SelectionTitle1 + "|" + f.SelectionTitle2;
    }

    private static TableClass Table(string name, string farsiName, params string[] fields)
    {
        // Gives a TableClass with plain fields and nothing else set.
        TableClass t = new TableClass();
        t.Name = name;
        t.FarsiName = farsiName;
        foreach (string f in fields)
            t.Fields.Add(new FieldClass { Name = f, FarsiName = f });
        return t;
    }
}
