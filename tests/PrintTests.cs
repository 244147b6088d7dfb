/*
 * Draws reports page by page to bitmaps through ReportPrinter, then checks how many pages come out
 * and that each page carries ink. Each test builds its data in one of two ways: list data in
 * memory (a DataTable, a DataGridView or a GridEX) with a two-column PrintedOption, or a school
 * database from SchoolDb holding generated documents. It then hands Draw a factory that builds the
 * report for the document and paper it is given. The constructor points the program-wide
 * Functions.InstallPath at a new temp folder and Dispose puts the old path back. The last test
 * saves fonts and paper through frmSetPrintFonts and then checks that the next print uses them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using AccountingEngin;
using accounting.report;
using Commons;
using Commons.Controls;
using Commons.Print;
using Janus.Windows.GridEX;
using Xunit;

/// <summary>
/// The printing tests change program-wide state (install folder, connection, print fonts), so
/// they run on their own.
/// </summary>
[CollectionDefinition("Print", DisableParallelization = true)]
public class PrintCollection { }

/// <summary>
/// Every kind of report drawn page by page onto bitmaps through the program's print driver,
/// and the fonts and paper of frmSetPrintFonts read back by the driver.
/// </summary>
[Collection("Print")]
public class PrintTests : IDisposable
{
    /// <summary>
    /// Temp folder that serves as the install path for one test; Dispose deletes it with everything
    /// in it.
    /// </summary>
    private readonly string folder;
    /// <summary>
    /// Value of the program-wide Functions.InstallPath before the test, put back in Dispose so
    /// later tests see the usual install path.
    /// </summary>
    private readonly string installPath;

    /// <summary>
    /// The fonts and paper file (PrintManagment.GetPrintFontsFileName) goes in a folder of its own.
    /// </summary>
    public PrintTests()
    {
        installPath = Functions.InstallPath;
        // The "N" format gives the Guid as 32 hex digits without dashes, so each test instance
        // gets a folder name no other run shares.
        folder = Path.Combine(Path.GetTempPath(), "PrintTests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        // Set only after the folder exists, so anything the program builds from its install path
        // during the test points into the temp folder.
        Functions.InstallPath = folder;
    }

    /// <summary>
    /// The order matters: the fonts file name is resolved while InstallPath still points at the
    /// temp folder, then the path is restored, then the folder goes; failures in either delete are
    /// swallowed so cleanup never fails a test.
    /// </summary>
    public void Dispose()
    {
        // Without MONO_IOMAP the backslash name is a file beside the folder, not in it.
        try { File.Delete(PrintManagment.GetPrintFontsFileName()); } catch { }
        Functions.InstallPath = installPath;
        try { Directory.Delete(folder, true); } catch { }
    }

    [Fact]
    public void DataSet_list_prints_on_several_pages()
    {
        // 150 rows are more than one page holds, so the report has to break onto further pages.
        DataSet ds = new DataSet();
        ds.Tables.Add(ListTable(150));
        PrintedOption option = ListOption();

        // Draw supplies the print document and paper; the factory only wires them into the report.
        List<Image> pages = Draw((doc, paper) => new rptDataSet(doc, ds, option, paper));

        // The message puts the page count in the failure output.
        Assert.True(pages.Count > 1, "pages: " + pages.Count);
        pages.ForEach(AssertInked);
    }

    [Fact]
    public void DataGridView_list_prints_on_several_pages()
    {
        DataGridView dgv = new DataGridView();
        // Without this the grid keeps an empty new-row line at its end, which would also go to the
        // report.
        dgv.AllowUserToAddRows = false;
        FillGrid(dgv, 150);
        PrintedOption option = ListOption();

        List<Image> pages = Draw((doc, paper) => new rptDataGrid(doc, dgv, option, paper));

        Assert.True(pages.Count > 1, "pages: " + pages.Count);
        pages.ForEach(AssertInked);
    }

    [Fact]
    public void GridEX_list_prints_on_several_pages()
    {
        GridEX grid = new GridEX();
        // The same as for the DataGridView: only the 150 filled rows stay in the grid.
        grid.AllowUserToAddRows = false;
        FillGrid(grid, 150);
        PrintedOption option = ListOption();

        List<Image> pages = Draw((doc, paper) => new rptDataGridEX(doc, grid, option, paper));

        Assert.True(pages.Count > 1, "pages: " + pages.Count);
        pages.ForEach(AssertInked);
    }

    [Fact]
    public void Daily_book_prints_every_daily_page_of_the_year()
    {
        // Twenty documents, dated from 14050102 onward by CreateSchoolDb's date formula.
        CreateSchoolDb(20);
        DocManager docManager = new DocManager();
        docManager.PrepareDataForSingleSchool(0);
        // Daily page numbers are generated first, so getDailyPageNos has numbers to return.
        docManager.generateDailyPageNoTemp(1);
        long[] pageNos = docManager.getDailyPageNos(1, 1);
        // Needing more than one daily page makes sure the report prints several of them.
        Assert.True(pageNos.Length > 1, "daily pages: " + pageNos.Length);

        List<Image> pages = Draw((doc, paper) => new rptDailys(doc, "دبستان آزمايشي", 1, pageNos, 0, 0, paper));

        // One bitmap for each daily page number, no more and no fewer.
        Assert.Equal(pageNos.Length, pages.Count);
        pages.ForEach(AssertInked);
    }

    [Fact]
    public void General_ledger_of_an_account_runs_over_pages()
    {
        // Forty documents run to 14050213 (doc 40: 14050101 + 12 + 100), well within the date
        // range passed below.
        CreateSchoolDb(40);
        new DocManager().PrepareDataForSingleSchool(0);

        List<Image> pages = Draw((doc, paper) =>
            new rptGenerals(doc, "دبستان آزمايشي", 1, 100, 0, 0, 0, 14050101, 14051229, true, paper));

        Assert.True(pages.Count > 1, "pages: " + pages.Count);
        pages.ForEach(AssertInked);
    }

    [Fact]
    public void Cheque_and_signers_are_read_for_printing()
    {
        CreateSchoolDb(1);
        // Session 1 carries sessionNo 7, which the cheque below refers to through sessionId 1.
        Execute("INSERT INTO Sessions (sessionId, fiscalYearId, sessionNo, sessionDate, comment) VALUES (1, 1, 7, 14050110, '')");
        // Cheque 5 points at document 1 and session 1, so reading it brings in that session's
        // number and the document's number.
        Execute("INSERT INTO Cheques (chequeId, docId, docNo, serialNo, issueDate, amount, recieverName, recieverBankNo, bankAccountId, sessionId) " +
                "VALUES (5, 1, 1, 123456, 14050115, 2500000, 'فروشگاه نمونه', '', 1001, 1)");

        common.ChequeClass cheque = new ChequeManager().getCheque(5);
        Assert.Equal(7, cheque.sessionNo);
        // For cheque 5 in fiscal year 1 the document numbers come back as the single number "1".
        Assert.Equal("1", new ChequeManager().getDocNos(new long[] { 5 }, 1));
        int count = 0;
        // 14050301 falls after the signer row's StartDate, so that row is the one returned; count
        // comes back as 2, matching the two names in it.
        Assert.Equal("مدير", new SchoolAccounting.BasicTablesManager().GetSigners(14050301, ref count).Post1);
        Assert.Equal(2, count);

        // A single cheque has to fit on one page.
        List<Image> pages = Draw((doc, paper) => new rptCheque(doc, 5, new string[] { "امضا يك" }, paper));
        Assert.Single(pages);
        AssertInked(pages[0]);
    }

    [Fact]
    public void Fonts_and_paper_saved_by_the_dialog_are_used_by_the_next_print()
    {
        // Resolved under the temp install path set in the constructor.
        string fontsFile = PrintManagment.GetPrintFontsFileName();
        using (frmSetPrintFonts frm = new frmSetPrintFonts(fontsFile))
        {
            // Seven font positions: MainTitle gets 16 points and bold, every other position 11
            // points and regular.
            foreach (string position in new string[] { "MainTitle", "ListTitle", "ListText", "Date", "Price", "Signer", "AllText" })
            {
                ((ComboBox)frm.Controls.Find("cmbFont" + position, true)[0]).Text = "DejaVu Sans";
                ((NumberBox)frm.Controls.Find("fSize" + position, true)[0]).Value = position.Equals("MainTitle") ? 16 : 11;
                ((CheckBox)frm.Controls.Find("isBold" + position, true)[0]).Checked = position.Equals("MainTitle");
            }
            // What the user types in the paper dialog the font dialog opens: A5 turned sideways.
            frmSetPaperSize paperForm = (frmSetPaperSize)typeof(frmSetPrintFonts)
                .GetField("frmPaper", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm);
            // 583 by 827 is A5 in hundredths of an inch.
            paperForm.paperWidth.Value = 583;
            paperForm.paperHeight.Value = 827;
            paperForm.rdoLandscape.Checked = true;
            paperForm.marginLeft.Value = 30;
            // Writes fonts and paper to fontsFile, the name the form was built with.
            frm.saveOptions();
        }

        // A different font is put in first, so the checks that follow show that LoadFonts replaced
        // it from the saved file.
        PrintFontClass.fontListText = PrintFontClass.GetFont("DejaVu Serif", 7, false);
        // One row for each of the seven positions saved above.
        Assert.Equal(7, PrintFontClass.LoadFonts().Rows.Count);
        Assert.Equal("DejaVu Sans", PrintFontClass.fontListText.Name);
        Assert.Equal(11, PrintFontClass.fontListText.Size);
        Assert.True(PrintFontClass.fontMainTitle.Bold);
        // The paper settings are read back from the same file the fonts went to.
        PaperTypeClass paper = PaperTypeClass.Load(fontsFile);
        Assert.Equal(583, paper.Width);
        Assert.Equal(827, paper.Height);
        Assert.True(paper.IsLandscape);
        Assert.Equal(30, paper.MarginLeft);

        DataSet ds = new DataSet();
        ds.Tables.Add(ListTable(5));
        PrintedOption option = ListOption();
        // Five rows fit on one page.
        List<Image> pages = Draw((doc, p) => new rptDataSet(doc, ds, option, p));
        Assert.Single(pages);
        // Landscape swaps the sides: 827 wide, 583 high.
        Assert.Equal(827, pages[0].Width);
        Assert.Equal(583, pages[0].Height);
    }

    private List<Image> Draw(CreateReport report)
    {
        // DrawPages returns one image for each page the report produces; the title string is
        // passed to ReportPrinter.
        return new ReportPrinter("آزمايش", report).DrawPages();
    }

    private static void AssertInked(Image page)
    {
        // Copied into a Bitmap so that GetPixel can read it.
        Bitmap bitmap = new Bitmap(page);
        int dark = 0;
        // Samples every third pixel across and down, about a ninth of the page; brightness below
        // 0.5 counts as dark.
        for (int x = 0; x < bitmap.Width; x += 3)
            for (int y = 0; y < bitmap.Height; y += 3)
                if (bitmap.GetPixel(x, y).GetBrightness() < 0.5f) dark++;
        // More than 50 dark samples means text or lines were drawn; a blank page fails here.
        Assert.True(dark > 50, "dark samples: " + dark);
    }

    private static DataTable ListTable(int rows)
    {
        // Both columns hold strings; row 3, for instance, gets amount "3000".
        DataTable table = new DataTable("list");
        table.Columns.Add("title");
        table.Columns.Add("amount");
        for (int i = 1; i <= rows; i++)
            table.Rows.Add("شهريه دانش آموز شماره " + i, (i * 1000).ToString());
        return table;
    }

    private static void FillGrid(DataGridView grid, int rows)
    {
        // Column names match ListTable's so the values can be copied across by name.
        grid.Columns.Add("title", "شرح");
        grid.Columns.Add("amount", "مبلغ");
        foreach (DataRow row in ListTable(rows).Rows)
            grid.Rows.Add(row["title"], row["amount"]);
    }

    private static PrintedOption ListOption()
    {
        PrintedOption option = new PrintedOption();
        option.reprotTitle = "ليست شهريه ها";
        option.pageFooter = "چاپ آزمايشي";
        PrintedListOption title = new PrintedListOption();
        title.title = "شرح";
        // Widths of 300 and 100 for the two columns; colIndex ties each option to column 0 or 1 of
        // the data.
        title.width = 300;
        title.colIndex = 0;
        PrintedListOption amount = new PrintedListOption();
        amount.title = "مبلغ";
        amount.width = 100;
        amount.colIndex = 1;
        // Only the amount column asks for a total.
        amount.HasSum = true;
        option.listOptions = new PrintedListOption[] { title, amount };
        return option;
    }

    /// <summary>
    /// A school database from the program's schema (SchoolDb) with docCount documents in fiscal
    /// year 1, each moving (docNo * 1000) from revenue (800) into cash (100), and one signer row.
    /// </summary>
    private static void CreateSchoolDb(int docCount)
    {
        // Create gives a fresh database and loads the school; the rows below go straight into that
        // file.
        SchoolDb.Create();
        Execute("INSERT INTO Signer (StartDate, Name1, Post1, Name2, Post2) VALUES (14050101, 'علي احمدي', 'مدير', 'رضا كريمي', 'حسابدار')");
        for (int no = 1; no <= docCount; no++)
        {
            // The date moves one day per document and one month per 28 documents: doc 27 is
            // 14050128, doc 28 is 14050201 and doc 30 is 14050203. docId and docNo are the same,
            // and the debtor and creditor sums are equal.
            Execute("INSERT INTO Docs (docId, title, fiscalYearId, issueDate, docNo, debtorSum, creditorSum, DocType, IsActive) VALUES (@id, @title, 1, @date, @id, @amount, @amount, 'Normal', 1)",
                "@id", no, "@title", "دريافت شهريه نوبت " + no, "@date", 14050101 + no % 28 + 100 * (no / 28), "@amount", no * 1000);
            // Row ids are docNo * 10 + 1 and + 2, so document 4 has rows 41 and 42; the debit row
            // goes to account 100 and the credit row to 800.
            Execute("INSERT INTO DocRows (docRowID, ParentRowId, DocID, AccountID, Debtor, Creditor, DailyPageNo, rowOrder, autoAccountItemCode, IsCheque) VALUES (@row, 0, @id, 100, @amount, 0, 0, 1, '', 0)",
                "@row", no * 10 + 1, "@id", no, "@amount", no * 1000);
            Execute("INSERT INTO DocRows (docRowID, ParentRowId, DocID, AccountID, Debtor, Creditor, DailyPageNo, rowOrder, autoAccountItemCode, IsCheque) VALUES (@row, 0, @id, 800, 0, @amount, 0, 2, '', 0)",
                "@row", no * 10 + 2, "@id", no, "@amount", no * 1000);
        }
    }

    private static void Execute(string sql, params object[] parameters)
    {
        // Parameters are name, value pairs, as SchoolDb.Execute expects.
        SchoolDb.Execute(sql, parameters);
    }
}
