/*
 * Prints a paged salary list whose layout comes from a SalaryRowPrintClass: a list of columns,
 * each with a fixed width and a vertical stack of fields drawn inside one cell. The constructor
 * deep-copies that layout, finds the tallest stack, and from the paper height works out how many
 * row bands fit on a page and how many pages there will be. printHeader counts pages and draws the
 * stacked column headers. printContent draws rows and adds the numeric fields into each copied
 * field's Amount. On the last page printFooter writes those Amounts as a totals band. Columns are
 * drawn in reverse list order, so the first listed column is rightmost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Runtime.CompilerServices;
using System.Data.OleDb;
using Commons;
using common;
using System.Drawing.Printing;
using System.Windows.Forms;
using Commons.Print;
using System.Drawing;
using StudentTeacherManagment;
using Janus.Windows.GridEX;

namespace accounting.report
{
    public class rptSalaryList : PrintManager
    {
        private const int FOOTER_HEIGHT = 20;
        private DataTable data;
        private string month;

        private int X = 0;
        private int Y = 0;
        private int W = 0;
        private int H = 0;
        private int printRowIndex = 0;
        private int rowInd = 1;

        long PaySum = 0;
        /// <summary>
        /// Private copy of the caller's layout. The per-field Amount totals are added here, not
        /// into the caller's objects.
        /// </summary>
        SalaryRowPrintClass SalaryRowPrint = null;

        /// <summary>
        /// Largest number of fields stacked in any one column, at least 1. Every row band is
        /// MaxFields text lines tall.
        /// </summary>
        int MaxFields = 1;
        int RowsPerPage = 1;


        /// <summary>
        /// CurrentPage is advanced by each printHeader call, and printContent compares it with
        /// LastPage to reserve room for the totals on the final page.
        /// </summary>
        int CurrentPage = 0;
        int LastPage = 0;

        string orgName = "";

        public rptSalaryList(PrintPageEventArgs doc, string orgName,DataTable data, SalaryRowPrintClass SalaryRowPrint, string month, PaperTypeClass paperType)
            : base(doc, paperType)
        {
            this.orgName = orgName;
            this.data = data;
            // New column and field objects are made, and each Amount is copied as it stands, so
            // sums start from whatever Amount the caller's fields held.
            this.SalaryRowPrint = CopySalaryPrintRow(SalaryRowPrint);
            this.month = month;
            printRowIndex = 0;



            foreach (SalaryColumnPrintClass s in SalaryRowPrint.Values)
            {
                if (s.Values.Count > MaxFields)
                    MaxFields = s.Values.Count;
            }
            // Worked example: usable height 1000 and text height 25 give 20-unit lines, so 1000 /
            // 20 = 50 lines. With MaxFields 3 that is 16 bands, and one is dropped, so RowsPerPage
            // = 15.
            int Height = paperType.Height - F_Y - FOOTER_HEIGHT + paperType.MarginTop + paperType.MarginBottom;
            H = PrintManagment.GetTextHeight(Commons.Print.PrintFontClass.fontListText, " ");
            int H_5 = H - 5;
            int TempRowsPerPage = Height / H_5;
            RowsPerPage = TempRowsPerPage / MaxFields;
            RowsPerPage -= 1;


            // Page count rounded up, e.g. 40 rows at 15 per page gives 2 remainder 10, so LastPage
            // = 3. If RowsPerPage works out to 0, this division throws DivideByZeroException.
            LastPage = this.data.Rows.Count / RowsPerPage;
            if (this.data.Rows.Count % RowsPerPage != 0)
                LastPage++;

        }

        SalaryRowPrintClass CopySalaryPrintRow(SalaryRowPrintClass s)
        {
            SalaryRowPrintClass Temp = new SalaryRowPrintClass();
            Temp.Values = new List<SalaryColumnPrintClass>();
            SalaryColumnPrintClass Column;
            foreach (SalaryColumnPrintClass c in s.Values)
            {
                Column = CopySalaryPrintColumn(c);
                Temp.Values.Add(Column);
            }
            return Temp;
        }

        SalaryColumnPrintClass CopySalaryPrintColumn(SalaryColumnPrintClass c)
        {
            SalaryColumnPrintClass Temp = new SalaryColumnPrintClass();
            Temp.width = c.width;
            Temp.Values = new List<SalaryFieldPrintClass>();
            SalaryFieldPrintClass Field;
            foreach (SalaryFieldPrintClass f in c.Values)
            {
                Field = new SalaryFieldPrintClass(f.Header, f.Field, f.IsReduce, f.CanMerg);
                Field.Amount = f.Amount;
                Field.CanMerg = f.CanMerg;
                Field.Field = f.Field;
                Field.Header = f.Header;
                Field.IsReduce = f.IsReduce;
                Temp.Values.Add(Field);
            }
            return Temp;
        }

        public override void printHeader()
        {
            // Counted here so that CurrentPage already names the page being filled when
            // printContent runs.
            CurrentPage++;
            H = PrintManagment.GetTextHeight(Commons.Print.PrintFontClass.fontMainTitle, " ");
            Y = F_Y;
            if (MyVariables.HeaderImage != null)
            {
                W = 160;
                X = F_X + (paperType.Width / 2) - (W / 2);
                Y = F_Y - 30;
                doc.Graphics.DrawImage(MyVariables.HeaderImage, new Rectangle(X, Y, W, W / 2));
                Y += 80;
            }
        
        
            
            W = paperType.Width;
            X = F_X;
            string title = "ليست حقوق کارکنان " + orgName + " در " + month + " ماه " +  StudentTeacherManagment.CF.GetFiscalYearTitle(StudentTeacherManagment.STVariables.FiscalYearId);
            title = Functions.GetFarsiText(title);
            printCenter(title, Commons.Print.PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;

            X = F_X;
            H = PrintManagment.GetTextHeight(Commons.Print.PrintFontClass.fontListTitle, " ");
            int H_5 = H - 5;
            H = MaxFields * (H_5);
            // Walking the list backwards from F_X puts the last column at the left and the first
            // column at the right edge.
            for (int ViewField = SalaryRowPrint.Values.Count - 1; ViewField >= 0; ViewField--)
            {
                SalaryColumnPrintClass columnClass = SalaryRowPrint.Values[ViewField];
                W = columnClass.width;
                doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
                printCenter("", Commons.Print.PrintFontClass.fontListTitle, X, Y, W, H, true);
                // The local rowInd is the field's position within the cell, not the row counter
                // field, and each step moves one line (H_5) down.
                for (int rowInd= 0 ; rowInd <columnClass.Values.Count; rowInd++ )
                {
                    printRight(columnClass.Values[rowInd].Header, Commons.Print.PrintFontClass.fontListTitle, X, Y + (rowInd * H_5), W, H_5, false);
                }
                X += W;
            }
            Y += H;
        }

        public override void printContent()
        {
            X = F_X;
            H = PrintManagment.GetTextHeight(Commons.Print.PrintFontClass.fontListText, " ");
            int H_5 = H - 5;
            // The row band height matches the header band, so stacked fields line up under their
            // headers.
            H = MaxFields * (H_5);
            DataRow row;
            string TempAmount;
            int TempCurrentPage = 0;
            while (printRowIndex < data.Rows.Count)
            {
                row = data.Rows[printRowIndex];
                X = F_X;
                
                for (int ViewField = SalaryRowPrint.Values.Count - 1; ViewField >= 0; ViewField--)
                {
                    SalaryColumnPrintClass columnClass = SalaryRowPrint.Values[ViewField];
                    W = columnClass.width;
                    printCenter("", Commons.Print.PrintFontClass.fontListText, X, Y, W, H, true);

                    for (int rowInd = 0; rowInd < columnClass.Values.Count; rowInd++)
                    {
                        
                        TempAmount = row[columnClass.Values[rowInd].Field].ToString();
                        
                        // Columns from index 3 on are numeric. Their values must parse as whole
                        // numbers, are added into the copied layout's Amount, and are printed with
                        // thousand separators. Columns 0–2 print as text.
                        if (ViewField >= 3)
                        {
                            SalaryRowPrint.Values[ViewField].Values[rowInd].Amount += Convert.ToInt64(TempAmount);
                            TempAmount = Functions.SeparateNumber(TempAmount);
                        }
                        TempAmount = Functions.GetFarsiText(TempAmount);
                        printRight(TempAmount, Commons.Print.PrintFontClass.fontListText, X, Y + (rowInd * H_5), W, H_5, false);
                    }
                    X += W;
                }
                
                Y += H;
                TempCurrentPage++;

                rowInd++;
                printRowIndex++;
                
                // The row index is already advanced, so a page that runs out of space resumes with
                // the next row.
                if(Y >= (paperHeight - F_Y - FOOTER_HEIGHT))
                    break;

                if (printRowIndex < data.Rows.Count)
                {
                    // Checked only while rows remain: a page holds at most RowsPerPage rows, and
                    // on the last page one fewer, leaving a band free for the totals.
                    if (TempCurrentPage >= RowsPerPage)
                        break;
                    if (CurrentPage == LastPage)
                        if (TempCurrentPage >= RowsPerPage - 1)
                            break;

                }
                
            }
        }

        public override void printFooter()
        {
            if (!hasNextPage())
            {
                H = PrintManagment.GetTextHeight(Commons.Print.PrintFontClass.fontListText, " ");
                int H_5 = H - 5;
                H = MaxFields * (H_5);
                X = F_X;
                for (int ViewField = SalaryRowPrint.Values.Count - 1; ViewField >= 0; ViewField--)
                {
                    SalaryColumnPrintClass columnClass = SalaryRowPrint.Values[ViewField];
                    W = columnClass.width;
                    printCenter("", Commons.Print.PrintFontClass.fontListText, X, Y, W, H, true);
                    for (int rowInd = 0; rowInd < columnClass.Values.Count; rowInd++)
                    {
                        string TempAmount = "";
                        // Column 1 carries the total label, columns 3 and up show the summed
                        // Amounts, and columns 0 and 2 stay blank.
                        if (ViewField == 1)
                        {
                            TempAmount = "جمع کل";
                        }
                        else if (ViewField > 2)
                        {
                            TempAmount = Functions.SeparateNumber(columnClass.Values[rowInd].Amount);
                        }
                        TempAmount = Functions.GetFarsiText(TempAmount);
                        // Rates and hour counts are shown as "-", since a sum of those values is
                        // not printed as a total.
                        if (columnClass.Values[rowInd].Field.Equals("EblaghPricePerHour"))
                            TempAmount = "-";
                        if (columnClass.Values[rowInd].Field.Equals("EblaghHours"))
                            TempAmount = "-";
                        if (columnClass.Values[rowInd].Field.Equals("HoursCount"))
                            TempAmount = "-";
                        if (columnClass.Values[rowInd].Field.Equals("PricePerHour"))
                            TempAmount = "-";
                        printRight(TempAmount, Commons.Print.PrintFontClass.fontListText, X, Y + (rowInd * H_5), W, H_5, false);
                    }

                    X += W;
                }
            }
        }
       
        public override bool hasNextPage()
        {
            // Stays true while unprinted rows remain, which keeps the footer off every page but
            // the last.
            if (printRowIndex < data.Rows.Count)
                return true;
            return false;
        }
        
        
    }
}
