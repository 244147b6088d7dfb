using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

// The grid printers (rptDataGrid, rptDataGridEX, rptDataSet) are internal; the tests print
// them through ReportPrinter.
[assembly: InternalsVisibleTo("SchoolAccounting.Tests")]

namespace Commons.Print
{
    /// <summary>
    /// Builds one report of a print job. doc is the first page's event and paperType a fresh copy
    /// of the paper setting, which the report's constructor may change (PrintManager takes the
    /// margins off it).
    /// </summary>
    public delegate PrintManager CreateReport(PrintPageEventArgs doc, PaperTypeClass paperType);

    /// <summary>
    /// The program's print driver. It owns the PrintDocument the reports draw on: paper and
    /// orientation come from the paper setting of frmSetPrintFonts, the fonts are reloaded and
    /// each report is built on the first page it prints, then every page runs setDocument,
    /// printHeader, printContent and printFooter, and hasNextPage decides whether another page
    /// follows. Several reports can be given; each starts on a new page after the one before
    /// ends. Every print (the preview, then the print button of the preview) starts again from
    /// the first report and builds it anew.
    /// </summary>
    public class ReportPrinter
    {
        private PrintDocument document;
        private CreateReport[] reports;
        private string paperFileName;

        private int reportIndex;
        private PrintManager currentReport;
        /// <summary>
        /// Set while DrawPages calls the page handler on bitmaps itself.
        /// </summary>
        private bool drawingOnBitmaps;

        public ReportPrinter(string title, params CreateReport[] reports)
            : this(title, PrintManagment.GetPrintFontsFileName(), reports)
        {
        }

        /// <summary>
        /// paperFileName is the file whose PaperSize table gives the paper.
        /// </summary>
        public ReportPrinter(string title, string paperFileName, params CreateReport[] reports)
        {
            this.reports = reports ?? new CreateReport[0];
            this.paperFileName = paperFileName;
            document = new PrintDocument();
            document.DocumentName = title;
            document.BeginPrint += new PrintEventHandler(document_BeginPrint);
            document.PrintPage += new PrintPageEventHandler(document_PrintPage);
            document.EndPrint += new PrintEventHandler(document_EndPrint);
            SetPageSettings(document.DefaultPageSettings, PaperTypeClass.Load(paperFileName));
        }

        /// <summary>
        /// The paper in printer terms: the size of the upright sheet, landscape turning it, and
        /// the margins. All in hundredths of an inch, as PaperTypeClass keeps them.
        /// </summary>
        private static void SetPageSettings(PageSettings settings, PaperTypeClass paper)
        {
            // Mono's preview and printing make the page from PaperSize alone and ignore
            // Landscape, so there a landscape page is given as a sheet turned on its side.
            if (paper.IsLandscape && IsMono)
            {
                settings.PaperSize = new PaperSize("Custom", paper.Height, paper.Width);
                settings.Landscape = false;
            }
            else
            {
                settings.PaperSize = new PaperSize("Custom", paper.Width, paper.Height);
                settings.Landscape = paper.IsLandscape;
            }
            settings.Margins = new Margins(paper.MarginLeft, paper.MarginRight, paper.MarginTop, paper.MarginBottom);
        }

        private static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;

        private void document_BeginPrint(object sender, PrintEventArgs e)
        {
            reportIndex = 0;
            currentReport = null;
            PrintFontClass.LoadFonts();
        }

        private void document_PrintPage(object sender, PrintPageEventArgs e)
        {
            if (reportIndex >= reports.Length)
            {
                e.HasMorePages = false;
                return;
            }
            // Mono draws text on a printer page as if the page unit were points while lines
            // follow the page unit, so the text lands 100/72 times too far and too big. In points,
            // scaled to hundredths of an inch, both agree. Previews draw on bitmaps and need
            // nothing. The page's Graphics can be the same object from page to page, so the
            // setting is made afresh each time.
            if (IsMono && !drawingOnBitmaps && !document.PrintController.IsPreview)
            {
                e.Graphics.PageUnit = GraphicsUnit.Point;
                e.Graphics.PageScale = 1;
                e.Graphics.ResetTransform();
                e.Graphics.ScaleTransform(0.72f, 0.72f);
            }
            if (currentReport == null)
            {
                currentReport = reports[reportIndex](e, PaperTypeClass.Load(paperFileName));
            }
            currentReport.setDocument(e);
            currentReport.printHeader();
            currentReport.printContent();
            currentReport.printFooter();
            if (currentReport.hasNextPage())
            {
                e.HasMorePages = true;
                return;
            }
            currentReport = null;
            reportIndex++;
            e.HasMorePages = reportIndex < reports.Length;
        }

        private void document_EndPrint(object sender, PrintEventArgs e)
        {
            currentReport = null;
        }

        /// <summary>
        /// Shows the pages in a preview window, from which the user prints them.
        /// </summary>
        public void ShowPreview(IWin32Window owner)
        {
            if (!HasPrinter())
            {
                FarsiMSG.Show("هيچ چاپگري بر روي اين سيستم نصب نشده است");
                return;
            }
            try
            {
                using (PrintPreviewDialog preview = new PrintPreviewDialog())
                {
                    preview.Document = document;
                    preview.Text = "پيش نمايش چاپ - " + document.DocumentName;
                    preview.Size = new Size(900, 700);
                    preview.WindowState = FormWindowState.Maximized;
                    preview.UseAntiAlias = true;
                    // The print button of Mono's preview window prints nothing, so there the
                    // window's tool bar gets a print button of its own, after its Close button.
                    if (IsMono)
                    {
                        foreach (Control control in preview.Controls)
                        {
                            if (!(control is ToolBar)) continue;
                            Button btnPrint = new Button();
                            btnPrint.Text = "چاپ";
                            btnPrint.Location = new Point(250, 2);
                            btnPrint.Size = new Size(60, 22);
                            btnPrint.Click += new EventHandler(btnPrint_Click);
                            control.Controls.Add(btnPrint);
                            break;
                        }
                    }
                    if (owner == null) preview.ShowDialog();
                    else preview.ShowDialog(owner);
                }
            }
            catch (Exception ex)
            {
                new ErrorMessage("ReportPrinter", "ShowPreview", ex.Message, "خطا در چاپ گزارش", ex.StackTrace);
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                Print();
            }
            catch (Exception ex)
            {
                new ErrorMessage("ReportPrinter", "btnPrint_Click", ex.Message, "خطا در چاپ گزارش", ex.StackTrace);
            }
        }

        /// <summary>
        /// Sends the pages to the default printer without a preview.
        /// </summary>
        public void Print()
        {
            document.PrintController = new StandardPrintController();
            document.Print();
        }

        /// <summary>
        /// Draws the pages onto bitmaps through the same page handler, one image per page, in
        /// hundredths of an inch (one pixel each). With a printer installed the document runs
        /// through a PreviewPrintController, as the preview window does; without one (Mono's
        /// PrintDocument refuses to run then) the handler is called page by page on bitmaps.
        /// </summary>
        public List<Image> DrawPages()
        {
            List<Image> pages = new List<Image>();
            if (HasPrinter())
            {
                PreviewPrintController controller = new PreviewPrintController();
                document.PrintController = controller;
                document.Print();
                foreach (PreviewPageInfo info in controller.GetPreviewPageInfo())
                    pages.Add(info.Image);
                return pages;
            }

            PaperTypeClass paper = PaperTypeClass.Load(paperFileName);
            int width = paper.IsLandscape ? paper.Height : paper.Width;
            int height = paper.IsLandscape ? paper.Width : paper.Height;
            Rectangle pageBounds = new Rectangle(0, 0, width, height);
            Rectangle marginBounds = new Rectangle(paper.MarginLeft, paper.MarginTop,
                width - paper.MarginLeft - paper.MarginRight, height - paper.MarginTop - paper.MarginBottom);
            document_BeginPrint(document, new PrintEventArgs());
            bool hasMorePages = true;
            drawingOnBitmaps = true;
            try
            {
                while (hasMorePages)
                {
                    Bitmap page = new Bitmap(width, height);
                    page.SetResolution(100, 100);
                    using (Graphics g = Graphics.FromImage(page))
                    {
                        g.Clear(Color.White);
                        PrintPageEventArgs e = new PrintPageEventArgs(g, marginBounds, pageBounds, null);
                        document_PrintPage(document, e);
                        hasMorePages = e.HasMorePages && !e.Cancel;
                    }
                    pages.Add(page);
                }
            }
            finally
            {
                drawingOnBitmaps = false;
                document_EndPrint(document, new PrintEventArgs());
            }
            return pages;
        }

        private static bool HasPrinter()
        {
            try
            {
                return PrinterSettings.InstalledPrinters.Count > 0;
            }
            catch
            {
                return false;
            }
        }
    }
}
