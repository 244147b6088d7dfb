/*
 * Prints an eight-column trial balance from a DataTable supplied by the caller, page by page, on
 * top of PrintManager. The eight amount columns sit under four two-column groups in a two-level
 * header. The table's last row holds the totals: printContent and hasOtherPage stop one row short
 * of it, and printFooter prints it as the totals line only on the final page. X, Y, W and H form a
 * drawing cursor shared by header, content and footer, and printRowIndex carries the position from
 * page to page.
 */
using System;
using Commons.Print;
using System.Drawing;
using System.Drawing.Printing;
using Commons;
using System.Data;
using common;
using SchoolAccounting;

namespace accounting.report
{
    public class rptBalance8 : PrintManager
    {
        /// <summary>
        /// Serves as the divisor that turns fieldPercent into pixels and as the space kept free for
        /// the footer at the page bottom.
        /// </summary>
        private const int FOOTER_HEIGHT = 100;

        private int fiscalYearId;        
        /// <summary>
        /// Next row of dt to print. It only grows, so each page resumes after the last row drawn,
        /// and it stops at Count - 1 because the last row is the totals row.
        /// </summary>
        private int printRowIndex;
        /// <summary>
        /// startDate is used only in the header's date range; endDate is used there too and also
        /// selects the signers.
        /// </summary>
        private long startDate = -1;
        private long endDate = -1;
 
        private int X;
        private int Y;
        private int W;
        private int H;
        /// <summary>
        /// Supplied by the caller and never queried here: every row except the last is an account
        /// line, and the last is read as the totals.
        /// </summary>
        DataTable dt = null;

        string SchoolName = "";

        /// <summary>
        /// Nothing is loaded or summed here; the caller's table is stored and only the column
        /// layout is built, so dt must already hold the named columns.
        /// </summary>
        public rptBalance8(PrintPageEventArgs doc, string SchoolName, DataTable dt, long startDate, long endDate, PaperTypeClass paperType)
            : base(doc, paperType)
        {
            this.SchoolName = SchoolName;
            this.dt = dt;
            this.startDate = startDate;
            this.endDate = endDate;
            printRowIndex = 0;            
            createPrintFields();            
        }

        private void createPrintFields()
        {
            // Eleven columns in left-to-right drawing order: four creditor/debtor pairs, then
            // title, account code and row number. The percents add up to 100 (eight times 8, plus
            // 24, 7 and 5). Field names must match dt's columns, except rowIndex, which
            // printContent numbers itself.
            currentPrintFields = new printFields[11];
            printFields tmpPrintFields = new printFields();
            tmpPrintFields.fieldName = "EndCreditorRemain";
            tmpPrintFields.fieldPercent = 8;
            tmpPrintFields.isDateField = false;
            tmpPrintFields.colOrder = 0;
            tmpPrintFields.title = "بستانکار";
            currentPrintFields[0] = tmpPrintFields;
            tmpPrintFields = new printFields();
            tmpPrintFields.fieldName = "EndDebtorRemain";
            tmpPrintFields.fieldPercent = 8;
            tmpPrintFields.isDateField = false;
            tmpPrintFields.colOrder = 1;
            tmpPrintFields.title = "بدهکار";
            currentPrintFields[1] = tmpPrintFields;
            tmpPrintFields = new printFields();
            tmpPrintFields.fieldName = "GardeshKolCreditorRemain";
            tmpPrintFields.fieldPercent = 8;
            tmpPrintFields.isDateField = false;
            tmpPrintFields.colOrder = 2;
            tmpPrintFields.title = "بستانکار";
            currentPrintFields[2] = tmpPrintFields;
            tmpPrintFields = new printFields();
            tmpPrintFields.fieldName = "GardeshKolDebtorRemain";
            tmpPrintFields.fieldPercent = 8;
            tmpPrintFields.isDateField = false;
            tmpPrintFields.colOrder = 3;
            tmpPrintFields.title = "بدهکار";
            currentPrintFields[3] = tmpPrintFields;

            // Columns 4 to 7 also carry colOrder 3, so the colOrder <= 3 test in printContent
            // covers all eight amount columns; rowIndex has colOrder 4 and is left out of it.
            tmpPrintFields = new printFields();
            tmpPrintFields.fieldName = "GardeshCreditor";
            tmpPrintFields.fieldPercent = 8;
            tmpPrintFields.isDateField = false;
            tmpPrintFields.colOrder = 3;
            tmpPrintFields.title = "بستانکار";
            currentPrintFields[4] = tmpPrintFields;
            tmpPrintFields = new printFields();
            tmpPrintFields.fieldName = "GardeshDebtor";
            tmpPrintFields.fieldPercent = 8;
            tmpPrintFields.isDateField = false;
            tmpPrintFields.colOrder = 3;
            tmpPrintFields.title = "بدهکار";
            currentPrintFields[5] = tmpPrintFields;

            tmpPrintFields = new printFields();
            tmpPrintFields.fieldName = "StartCreditor";
            tmpPrintFields.fieldPercent = 8;
            tmpPrintFields.isDateField = false;
            tmpPrintFields.colOrder = 3;
            tmpPrintFields.title = "بستانکار";
            currentPrintFields[6] = tmpPrintFields;
            tmpPrintFields = new printFields();
            tmpPrintFields.fieldName = "StartDebtor";
            tmpPrintFields.fieldPercent = 8;
            tmpPrintFields.isDateField = false;
            tmpPrintFields.colOrder = 3;
            tmpPrintFields.title = "بدهکار";
            currentPrintFields[7] = tmpPrintFields;
           
            tmpPrintFields = new printFields();
            tmpPrintFields.fieldName = "title";
            tmpPrintFields.fieldPercent = 24;
            tmpPrintFields.isDateField = false;
            tmpPrintFields.colOrder = 4;
            tmpPrintFields.title = "عنوان حساب";
            currentPrintFields[8] = tmpPrintFields;
            tmpPrintFields = new printFields();
            tmpPrintFields.fieldName = "ID";
            tmpPrintFields.fieldPercent = 7;
            tmpPrintFields.isDateField = false;
            tmpPrintFields.colOrder = 5;
            tmpPrintFields.title = "کد حساب";
            currentPrintFields[9] = tmpPrintFields;
            tmpPrintFields = new printFields();
            tmpPrintFields.fieldName = "rowIndex";
            tmpPrintFields.fieldPercent = 5;
            tmpPrintFields.isDateField = false;
            tmpPrintFields.colOrder = 4;
            tmpPrintFields.title = "رديف";
            currentPrintFields[10] = tmpPrintFields;

            for (int i = 0; i < currentPrintFields.Length; i++)
            {
                currentPrintFields[i].titleFont = PrintFontClass.fontListTitle;
                currentPrintFields[i].dataFont = PrintFontClass.fontListText;
            }
            // The eight amount columns use the price font; the title, code and row-number columns
            // keep the list text font.
            currentPrintFields[0].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[1].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[2].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[3].dataFont = PrintFontClass.fontPrice;

            currentPrintFields[4].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[5].dataFont = PrintFontClass.fontPrice;

            currentPrintFields[6].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[7].dataFont = PrintFontClass.fontPrice;
        }
       

        public override void printHeader()
        {
            
            Y = F_Y;
            // The logo is placed the same way: 160 by 80, centered, with the text then starting 20
            // below F_Y.
            if (MyVariables.HeaderImage != null)
            {
                W = 160;
                X = F_X + paperType.Width / 2 - W / 2;
                Y = F_Y - 30;
                doc.Graphics.DrawImage(MyVariables.HeaderImage, new Rectangle(X, Y, W, W / 2));
                Y = Y + 50;
            }


            X = F_X;
            W = paperType.Width;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontMainTitle, " ");
            // The first line shows both dates of the range, right-aligned, each converted by
            // ChangeDate and passed through GetFarsiText.
            printRight("از تاريخ " + Functions.GetFarsiText(DateTimeManager.ChangeDate(startDate)) + " تا تاريخ " + Functions.GetFarsiText(DateTimeManager.ChangeDate(endDate)), PrintFontClass.fontDate, X, Y, W, H, false);
            Y = Y + H;
            // Each title is drawn one H below the Y it follows, and Y moves two lines after the
            // school name, so the column header starts below it.
            printCenter("تراز آزمايشي هشت ستوني", PrintFontClass.fontMainTitle, X, Y + H, W, H, false);
            Y = Y + H;
            printCenter(SchoolName, PrintFontClass.fontMainTitle, X, Y + H, W, H, false);
            Y = Y+H+H;
            // Header cells are two list-title lines high; printContent saves this H as h1.
            H = PrintManagment.GetTextHeight(PrintFontClass.fontListTitle, " ");
            H = H * 2;
            for (int i = 0; i < currentPrintFields.Length; i++)
            {
                printFields tmpPrintFields = currentPrintFields[i];
                // Each of the first eight columns gets a split cell. The top half, drawn only at
                // even i, spans columns i and i+1 with the group title; the bottom half holds the
                // column's own title. The last three columns get a single full-height cell.
                if (i < 8)
                {
                    int h = H / 2;

                    if (i == 0)
                    {
                        // The group width is the sum of the two columns' integer widths, so it
                        // matches the two sub-cells exactly; on an 800-wide paper each is 64 and
                        // the group 128.
                        W = currentPrintFields[i].fieldPercent * paperType.Width / FOOTER_HEIGHT + currentPrintFields[i +1].fieldPercent* paperType.Width / FOOTER_HEIGHT ;
                        doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, h));
                        printCenter("مانده", tmpPrintFields.titleFont, X, Y, W, h, true);                        
                    }
                    else if (i == 2)
                    {
                        W = currentPrintFields[i].fieldPercent * paperType.Width / FOOTER_HEIGHT + currentPrintFields[i + 1].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                        doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, h));
                        printCenter("گردش کل دوره", tmpPrintFields.titleFont, X, Y, W, h, true);                        
                    }
                    else if (i == 4)
                    {
                        W = currentPrintFields[i].fieldPercent * paperType.Width / FOOTER_HEIGHT + currentPrintFields[i + 1].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                        doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, h));
                        printCenter("گردش طی دوره", tmpPrintFields.titleFont, X, Y, W, h, true);
                    }
                    else if (i == 6)
                    {
                        W = currentPrintFields[i].fieldPercent * paperType.Width / FOOTER_HEIGHT + currentPrintFields[i + 1].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                        doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, h));
                        printCenter("ابتداي دوره", tmpPrintFields.titleFont, X, Y, W, h, true);
                    }
                    W = tmpPrintFields.fieldPercent * paperType.Width / FOOTER_HEIGHT;
                    doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y + h, W, h));
                    printCenter(Functions.GetFarsiText(tmpPrintFields.title), tmpPrintFields.titleFont, X, Y + h, W, h, true);
                    // X moves by one column only, so at odd i the loop continues beneath the group
                    // drawn at the even i before it.
                    X = X + W;
                }
                else
                {
                    W = tmpPrintFields.fieldPercent * paperType.Width / FOOTER_HEIGHT;
                    doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
                    printCenter(Functions.GetFarsiText(tmpPrintFields.title), tmpPrintFields.titleFont, X, Y, W, H, true);
                    X = X + W;
                }
            }
            Y = Y + H;

        }

        public override void printContent()
        {
            // An empty table prints no rows, and hasOtherPage then reports no further page.
            if (Functions.IsDataSetEmpty(dt.DataSet)) return;
            X = F_X;
            
            DataRow dr;
            int i;
            int temp = 0;
            string fieldValue;
            string[] str;

            // h1 keeps the header's doubled row height before H becomes one list-text line.
            int h1 = H;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");
            // Stops before the last row, which printFooter uses as totals. With 10 rows in dt,
            // rows 0 to 8 are listed and row 9 is the totals line.
            for (i = printRowIndex; i < dt.Rows.Count-1; i++)
            {
                H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");
                dr = dt.Rows[i];
                temp++;
                // A row counts twice toward GeneralBookMaxRow when the text height equals twice
                // h1.
                if (H == 2 * h1) temp++;
                // Moving printRowIndex before drawing makes the next page start with the following
                // row.
                printRowIndex++;

                dr = PrintManagment.RepairDataRow(dr);
                X = F_X;
                foreach (printFields tmpPrintFields in currentPrintFields)
                {

                    W = tmpPrintFields.fieldPercent * paperType.Width / FOOTER_HEIGHT;
                    // Row numbers come from i + 1, so they continue across pages.
                    if (tmpPrintFields.fieldName.Equals("rowIndex"))
                        fieldValue = Convert.ToString(i + 1);
                    else
                        fieldValue = dr[tmpPrintFields.fieldName].ToString();
                    if (tmpPrintFields.isDateField)
                    {
                        fieldValue = DateTimeManager.ChangeDate(Convert.ToInt64(fieldValue));
                    }
                    // For the eight amount columns, a zero becomes an empty cell and other values
                    // get digit grouping. Every column, text included, then goes through
                    // GetFarsiText.
                    if (tmpPrintFields.colOrder <= 3)
                    {
                        if (fieldValue.Equals("0")) fieldValue = "";
                        fieldValue = Functions.SeparateNumber(fieldValue);
                    }
                    fieldValue = Functions.GetFarsiText(fieldValue);
                    str = PrintManagment.SpliteText(tmpPrintFields.dataFont, fieldValue, W);
                    printRight(str, tmpPrintFields.dataFont, X, Y, W, H, true);
                    X = X + W;
                }
                Y = Y + H;
                // The page ends once Y reaches paperHeight - F_Y - FOOTER_HEIGHT, or when the
                // counted rows hit a multiple of GeneralBookMaxRow; printRowIndex already points
                // at the next row to print.
                if (Y >= paperHeight - F_Y - FOOTER_HEIGHT)
                    return;
                else if (temp % ZalroNex.Properties.Settings.Default.GeneralBookMaxRow == 0)
                    return;
            }
        }

        public override void printFooter()
        {
            
            // Totals are drawn only when all account rows are printed and the table is not empty.
            // Earlier pages get only the note, the continuation line and the signers.
            if (!hasOtherPage() && dt.Rows.Count > 0)
            {
                X = F_X;
                W = currentPrintFields[0].fieldPercent * paperType.Width / FOOTER_HEIGHT;

                // The totals row is two list-text lines high.
                H = H * 2;
                DataRow dr;
                dr = dt.Rows[dt.Rows.Count - 1];
                // The eight amount values come from the last row, with the same zero blanking and
                // formatting as the list.
                for (int i = 0; i < 8; i++)
                {
                    string fieldValue = dr[currentPrintFields[i].fieldName].ToString();
                    if (fieldValue.Equals("0")) fieldValue = "";
                    fieldValue = Functions.SeparateNumber(fieldValue);
                    fieldValue = Functions.GetFarsiText(fieldValue);
                    W = currentPrintFields[i].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                    doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));                    
                    // A blank bordered cell draws the frame first; the value is then drawn without
                    // a border in the middle half of the box (from Y + H/4, H/2 high).
                    printRight(" ", currentPrintFields[i].dataFont, X, Y, W, H, true);
                    printRight(fieldValue, currentPrintFields[i].dataFont, X, Y + H / 4, W, H / 2, false);
                    X = X + W;
                }
                // The label spans the title and code columns (24 + 7 percent) and is vertically
                // centered the same way.
                W = (currentPrintFields[8].fieldPercent + currentPrintFields[9].fieldPercent) * paperType.Width / FOOTER_HEIGHT;
                printLeft("جمع كل", currentPrintFields[8].dataFont, X, Y + H / 4, W, H / 2, false);
                Y = Y + H;

                X = F_X;
                W = 250;
            }
            // H is reset to one all-text line for the note, the continuation line and the signers.
            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
            printCenter("مبالغ به ريال مي باشند", PrintFontClass.fontAllText, X, Y, W, H, false);

            if (hasOtherPage())
            {
                Y = Y + H;
                X = F_X;
                W = 250;
                printCenter("ادامه در صفحه بعد", PrintFontClass.fontAllText, X, Y, W, H, false);
            }

            // The signer row starts two note lines lower, at the left margin.
            Y = Y + 2 * H;
            W = paperType.Width / 5;
            X = F_X;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
            BasicTablesManager tmpBasicTablesManager = new BasicTablesManager();
            int signerCount = 0;

            // GetSigners uses the report end date and sets signerCount through ref; when it
            // returns null, no signers are drawn.
            SignerClass tmpSignerClass = tmpBasicTablesManager.GetSigners(endDate, ref signerCount);
            if (tmpSignerClass != null)
            {
                // The paper width is split into signerCount equal slots, each holding a post above
                // its name. Empty names are skipped without leaving a gap.
                W = paperType.Width / signerCount;
                if (!tmpSignerClass.Name1.Equals(""))
                {
                    printCenter(tmpSignerClass.Post1, PrintFontClass.fontSigner, X, Y, W, H, false);
                    printCenter(tmpSignerClass.Name1, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                    X = X + W;
                }
                if (!tmpSignerClass.Name2.Equals(""))
                {
                    printCenter(tmpSignerClass.Post2, PrintFontClass.fontSigner, X, Y, W, H, false);
                    printCenter(tmpSignerClass.Name2, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                    X = X + W;
                }
                if (!tmpSignerClass.Name3.Equals(""))
                {
                    printCenter(tmpSignerClass.Post3, PrintFontClass.fontSigner, X, Y, W, H, false);
                    printCenter(tmpSignerClass.Name3, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                    X = X + W;
                }
                if (!tmpSignerClass.Name4.Equals(""))
                {
                    printCenter(tmpSignerClass.Post4, PrintFontClass.fontSigner, X, Y, W, H, false);
                    printCenter(tmpSignerClass.Name4, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                    X = X + W;
                }
                if (!tmpSignerClass.Name5.Equals(""))
                {
                    printCenter(tmpSignerClass.Post5, PrintFontClass.fontSigner, X, Y, W, H, false);
                    printCenter(tmpSignerClass.Name5, PrintFontClass.fontSigner, X, Y + H, W, H, false);

                    X = X + W;
                }

            }

        }


        /// <summary>
        /// Further account rows remain while printRowIndex is short of Count - 1; the totals row
        /// never counts as pending. An empty table also returns false.
        /// </summary>
        private bool hasOtherPage()
        {
            if (Functions.IsDataSetEmpty(dt.DataSet)) return false;
            else if (dt.Rows.Count - 1 == printRowIndex)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Gives the printing base class the same answer as hasOtherPage.
        /// </summary>
        public override bool hasNextPage()
        {
            if (hasOtherPage()) return true;
            else return false;
        }

    }
}
