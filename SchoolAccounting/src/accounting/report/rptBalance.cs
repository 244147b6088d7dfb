/*
 * Prints a four-column trial balance of accounts with ParentID 0 for one fiscal year and date
 * range, page by page, on top of PrintManager. The constructor loads each account's debtor and
 * creditor sums from the database, adds two remainder columns and builds the seven column
 * definitions. After that, printHeader, printContent and printFooter draw each page, and
 * hasNextPage reports whether rows remain. X, Y, W and H form a drawing cursor shared by those
 * three methods, so on each page the header must run before the content and the content before the
 * footer. printRowIndex and the four running sums carry over from page to page.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Printing;
using common;
using Commons;
using Commons.Print;
using System.Windows.Forms;
using SchoolAccounting;

namespace accounting.report
{
    public class rptBalance : PrintManager
    {
        /// <summary>
        /// Serves two purposes: it is the divisor that turns a column's fieldPercent into pixels
        /// (width * percent / 100), and it is the space kept free for the footer at the bottom of
        /// each page.
        /// </summary>
        private const int FOOTER_HEIGHT = 100;
      
        /// <summary>
        /// The constructor sets both dates, and they are compared directly with docs.issueDate, so
        /// they must use that column's long encoding; endDate also picks the signers and is the
        /// date shown in the header.
        /// </summary>
        private long endDate = -1;
        private int fiscalYearId;
        /// <summary>
        /// Index of the next table row to print. It only grows, so each printContent call continues
        /// where the previous page stopped, and hasOtherPage compares it with the row count.
        /// </summary>
        private int printRowIndex;
        private long startDate = -1;

        /// <summary>
        /// Drawing cursor shared by header, content and footer: X and Y are the current top-left
        /// point, W the current cell width and H the current row height. Each method leaves them
        /// where the next one starts.
        /// </summary>
        private int X;
        private int Y;
        private int W;
        private int H;

        #region "توابع مرتبط با  جمع";
        /// <summary>
        /// Running totals are added as each row is printed and are never reset between pages, so a
        /// page footer shows the sum of all rows up to that page and the last page shows the grand
        /// totals.
        /// </summary>
        private long creditorSum = 0;
        private long debtorSum = 0;
        private long remainCreditorSum = 0;
        private long remainDebtorSum = 0;

        #endregion

        /// <summary>
        /// Holds the account query result plus the two computed remainder columns; it is filled
        /// once in the constructor and read by every later page.
        /// </summary>
        private DataTable ds = null;

         string SchoolName = "";

        /// <summary>
        /// Loading must finish before any page method runs, because printContent, printFooter and
        /// hasOtherPage all read ds. The sums and the row index start at zero so the first page
        /// begins at row 0 with empty totals.
        /// </summary>
        public rptBalance(PrintPageEventArgs doc, string SchoolName, int fiscalYearId, long startDate, long endDate, PaperTypeClass paperType)
            : base(doc, paperType)
        {
            this.SchoolName = SchoolName;
            this.fiscalYearId = fiscalYearId;
            this.endDate = endDate;
            this.startDate = startDate;
            creditorSum = 0;
            debtorSum = 0;
            remainCreditorSum = 0;
            remainDebtorSum = 0;
            printRowIndex = 0;
            loadDataSet();            
            createPrintFields();
            if (Functions.IsDataSetEmpty(ds.DataSet)) return;
        }

        private void createPrintFields()
        {
            // Seven columns, stored in left-to-right drawing order with colOrder equal to the
            // array index: two remainders, two period sums, account title, account code and row
            // number, so the row number lands at the right edge. The percents add up to 100
            // (14+16+16+16+27+6+5), which fills the paper width.
            currentPrintFields = new printFields[7];
            printFields tmpPrintFields = new printFields();
            tmpPrintFields.fieldName = "creditorRemainder";
            tmpPrintFields.fieldPercent = 14;
            tmpPrintFields.isDateField = false;
            tmpPrintFields.colOrder = 0;
            tmpPrintFields.title = "مانده بستانکار";
            currentPrintFields[0] = tmpPrintFields;
            tmpPrintFields = new printFields();
            tmpPrintFields.fieldName = "debtorRemainder";
            tmpPrintFields.fieldPercent = 16;
            tmpPrintFields.isDateField = false;
            tmpPrintFields.colOrder = 1;
            tmpPrintFields.title = "مانده بدهکار";
            currentPrintFields[1] = tmpPrintFields;
            tmpPrintFields = new printFields();
            tmpPrintFields.fieldName = "creditorSum";
            tmpPrintFields.fieldPercent = 16;
            tmpPrintFields.isDateField = false;
            tmpPrintFields.colOrder = 2;
            tmpPrintFields.title = "بستانکار";
            currentPrintFields[2] = tmpPrintFields;
            tmpPrintFields = new printFields();
            tmpPrintFields.fieldName = "debtorSum";
            tmpPrintFields.fieldPercent = 16;
            tmpPrintFields.isDateField = false;
            tmpPrintFields.colOrder = 3;
            tmpPrintFields.title = "بدهکار";
            currentPrintFields[3] = tmpPrintFields;
            tmpPrintFields = new printFields();
            tmpPrintFields.fieldName = "title";
            tmpPrintFields.fieldPercent = 27;
            tmpPrintFields.isDateField = false;
            tmpPrintFields.colOrder = 4;
            tmpPrintFields.title = "عنوان حساب";
            currentPrintFields[4] = tmpPrintFields;
            tmpPrintFields = new printFields();
            tmpPrintFields.fieldName = "ID";
            tmpPrintFields.fieldPercent = 6;
            tmpPrintFields.isDateField = false;
            tmpPrintFields.colOrder = 5;
            tmpPrintFields.title = "کد حساب";
            currentPrintFields[5] = tmpPrintFields;
            tmpPrintFields = new printFields();
            // rowIndex is not a table column; printContent fills it with the row's 1-based
            // position instead of reading the DataRow.
            tmpPrintFields.fieldName = "rowIndex";
            tmpPrintFields.fieldPercent = 5;
            tmpPrintFields.isDateField = false;
            tmpPrintFields.colOrder = 6;
            tmpPrintFields.title = "رديف";
            currentPrintFields[6] = tmpPrintFields;

            for (int i = 0; i < currentPrintFields.Length; i++)
            {
                currentPrintFields[i].titleFont = PrintFontClass.fontListTitle;
                currentPrintFields[i].dataFont = PrintFontClass.fontListText;
            }
            // Only the four amount columns (indexes 0 to 3) switch to the price font; the rest
            // keep the list text font set in the loop above.
            currentPrintFields[0].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[1].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[2].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[3].dataFont = PrintFontClass.fontPrice;
        }
        private void loadDataSet()
        {
            // Keeps documents of the chosen fiscal year, drops the two document types named on the
            // wizard form, limits issueDate to startDate through endDate inclusive, and keeps only
            // rows posted to accounts with ParentID 0.
            string sqlString = "(docs.fiscalYearId=" + fiscalYearId + ") AND (Docs.DocType<>" + DBAccess.NN + "'" + 
                evlara.forms.frmCreateDocWizard_DocType.LastDocType + "')  "
                + "AND (Docs.DocType<>" + DBAccess.NN + "'" + evlara.forms.frmCreateDocWizard_DocType.CloseTemporaryAccountsDocType + "') ";
            sqlString += "AND(docs.issueDate>=" + startDate + ")";
            sqlString += "AND(docs.issueDate<=" + endDate + ")";
            sqlString += "AND(Account.ParentID=0)";

            DBAccess db = DBAccess.GetDB();
            // Groups the joined document rows by account, so each result row is one account with
            // the sums of its Debtor and Creditor amounts, ordered by account ID.
            string selectString = "SELECT Account.ID, Account.Title, Sum(Debtor) AS debtorSum,  Sum(Creditor) AS creditorSum  FROM Docs INNER JOIN (Account INNER JOIN docRowsTemp ON Account.Id = docRowsTemp.AccountId) ON Docs.docID = docRowsTemp.DocID  WHERE " + sqlString + " GROUP BY Account.ID, Account.Title  ORDER BY Account.ID ";

            db.SelectSql = selectString;
            ds = db.LoadRecords();
            // The remainder columns are added untyped and filled per row, and only the larger side
            // gets the difference. For example, debtor 500 and creditor 200 give debtorRemainder
            // 300 and creditorRemainder 0; equal sums go to the else branch and give 0 on both
            // sides.
            ds.Columns.Add("debtorRemainder");
            ds.Columns.Add("creditorRemainder");
            foreach (DataRow dr in ds.Rows)
            {
                // The sums are parsed through their string form; a DBNull sum becomes an empty
                // string, on which Convert.ToInt64 throws a FormatException.
                long debtor = Convert.ToInt64(dr["debtorSum"].ToString());
                long creditor = Convert.ToInt64(dr["creditorSum"].ToString());
                if (debtor > creditor)
                {
                    dr["debtorRemainder"] = Convert.ToInt64(debtor - creditor);
                    dr["creditorRemainder"] = "0";
                }
                else
                {
                    dr["debtorRemainder"] = "0";
                    dr["creditorRemainder"] = Convert.ToInt64(creditor - debtor);
                }
            }
            db.DisConnect();
        }

        public override void printHeader()
        {
            // Y starts at the top margin F_Y. With a header image, the logo is drawn 160 wide and
            // 80 high, centered on the paper, starting 30 above F_Y, and the text then starts 50
            // lower, that is 20 below F_Y.
            Y = F_Y;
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
            // The header moves Y down one main-title height per line, but the two titles are drawn
            // one H lower than that, so each title sits below the Y it was given; after the school
            // name Y moves two lines, so the column titles come below it.
            H = PrintManagment.GetTextHeight(PrintFontClass.fontMainTitle, " ");
            // Only the end date is shown, converted by DateTimeManager.ChangeDate, passed through
            // GetFarsiText and left-aligned on the first line.
            printLeft("منتهي به تاريخ :" + Functions.GetFarsiText(DateTimeManager.ChangeDate(endDate)), PrintFontClass.fontDate, X, Y, W, H, false);
            Y = Y + H;
            printCenter("تراز آزمايشي چهار ستوني", PrintFontClass.fontMainTitle, X, Y + H, W, H, false);
            Y = Y + H;
            printCenter(SchoolName, PrintFontClass.fontMainTitle, X, Y + H, W, H, false);
            Y=Y+H+H;
            // Column title cells are two list-title lines high; printContent later saves this
            // doubled H as h1.
            H = PrintManagment.GetTextHeight(PrintFontClass.fontListTitle, " ");
            H = H * 2;
            foreach (printFields tmpPrintFields in currentPrintFields)
            {
                // Each width is a percent of the paper width computed with integer division; for
                // example, 27 on an 800-wide paper gives 216. Rounding down in each cell can leave
                // the row a few pixels short of the full width.
                W = tmpPrintFields.fieldPercent * paperType.Width / FOOTER_HEIGHT;
                doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
                printCenter(Functions.GetFarsiText(tmpPrintFields.title), tmpPrintFields.titleFont, X, Y, W, H, true);
                X = X + W;
            }
            // Y ends just below the title row, where printContent starts the first data row.
            Y = Y + H;

        }

        public override void printContent()
        {
            // An empty result prints no rows, and hasOtherPage then reports no further page.
            if (Functions.IsDataSetEmpty(ds.DataSet)) return;
            X = F_X;
            string[] str;

            DataRow dr;
            int i;
            int temp = 0;
            string fieldValue;

            // h1 keeps the row height left by the header (the doubled title height) for the test
            // below, before H becomes one line of list text.
            int h1 = H;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");
            for (i = printRowIndex; i < ds.Rows.Count; i++)
            {
                H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");
                dr = ds.Rows[i];
                // temp counts the rows on this page and counts a row twice when the text height
                // equals twice h1, so such rows reach the GeneralBookMaxRow limit sooner.
                temp++;
                if (H == 2 * h1) temp++;
                // printRowIndex moves forward before the row is drawn, so if the page ends after
                // this row the next page starts with the following one.
                printRowIndex++;


                // The totals read the raw row before RepairDataRow replaces dr, and they include
                // every row drawn, including the one that ends a page.
                remainCreditorSum += Convert.ToInt64(dr["CreditorRemainder"].ToString());
                remainDebtorSum += Convert.ToInt64(dr["DebtorRemainder"].ToString());
                creditorSum += Convert.ToInt64(dr["creditorSum"].ToString());
                debtorSum += Convert.ToInt64(dr["debtorSum"].ToString());
                dr = PrintManagment.RepairDataRow(dr);
                X = F_X;
                foreach (printFields tmpPrintFields in currentPrintFields)
                {

                    W = tmpPrintFields.fieldPercent * paperType.Width / FOOTER_HEIGHT;
                    // Row numbers use i + 1, the position in the whole table, so numbering
                    // continues across pages.
                    if (tmpPrintFields.fieldName.Equals("rowIndex"))
                        fieldValue = Convert.ToString(i + 1);
                    else
                        fieldValue = dr[tmpPrintFields.fieldName].ToString();
                    if (tmpPrintFields.isDateField)
                    {
                        fieldValue = DateTimeManager.ChangeDate(Convert.ToInt64(fieldValue));
                    }
                    // colOrder 0 to 3 are the amount columns: a zero becomes an empty cell, and
                    // other values get digit grouping from SeparateNumber and then go through
                    // GetFarsiText. Title, code and row number are printed as read.
                    if (tmpPrintFields.colOrder <= 3)
                    {
                        if (fieldValue.Equals("0")) fieldValue = "";
                        fieldValue = Functions.SeparateNumber(fieldValue);
                        fieldValue = Functions.GetFarsiText(fieldValue);
                    }
                    // SpliteText breaks the value into lines that fit the cell width, and all of
                    // them are drawn right-aligned in a bordered box of height H.
                    str = PrintManagment.SpliteText(tmpPrintFields.dataFont, fieldValue, W);
                    printRight(str, tmpPrintFields.dataFont, X, Y, W, H, true);
                    X = X + W;
                }
                Y = Y + H;
                // The page ends once Y reaches paperHeight - F_Y - FOOTER_HEIGHT, or when temp
                // hits a multiple of the GeneralBookMaxRow setting; with a limit of 30, the 30th
                // counted row closes the page. printRowIndex already points at the next row.
                if (Y >= paperHeight - F_Y - FOOTER_HEIGHT)
                    return;
                else if (temp % ZalroNex.Properties.Settings.Default.GeneralBookMaxRow == 0)
                    return;
            }
        }

        public override void printFooter()
        {
            X = F_X;
            // The totals boxes line up under the four amount columns by reusing their percents. H
            // is doubled from the last data-row height, so each box is two text lines high.
            W = currentPrintFields[0].fieldPercent * paperType.Width / FOOTER_HEIGHT;
          
            H = H * 2;
           
            doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
            // Each total goes through SeparateNumber and GetFarsiText and is drawn right-aligned
            // in a filled, bordered box; unlike the rows, a zero total is still printed.
            printRight(Functions.GetFarsiText(Functions.SeparateNumber(remainCreditorSum)), currentPrintFields[0].dataFont, X, Y, W, H, true); 
            X = X + W;
            W = currentPrintFields[1].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
            printRight(Functions.GetFarsiText(Functions.SeparateNumber(remainDebtorSum)), currentPrintFields[1].dataFont, X, Y, W, H, true);
            X = X + W;
            W = currentPrintFields[2].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
            printRight(Functions.GetFarsiText(Functions.SeparateNumber(creditorSum)), currentPrintFields[2].dataFont, X, Y, W, H, true);
            X = X + W;
            W = currentPrintFields[3].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
            printRight(Functions.GetFarsiText(Functions.SeparateNumber(debtorSum)), currentPrintFields[3].dataFont, X, Y, W, H, true);
            X = X + W;
            // The label spans the title and code columns (27 + 6 percent) to the right of the four
            // totals.
            W = (currentPrintFields[4].fieldPercent + currentPrintFields[5].fieldPercent) * paperType.Width / FOOTER_HEIGHT;
            printLeft("جمع كل", currentPrintFields[4].dataFont, X, Y, W, H, false);           
            Y = Y + H;
            X = F_X;
            W = 250;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
            // The note line is 250 wide at the left margin, and the continuation line below it
            // appears only while rows remain.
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

            // GetSigners receives the report end date and sets signerCount through ref; when it
            // returns null, no signers are drawn.
            SignerClass tmpSignerClass = tmpBasicTablesManager.GetSigners(endDate, ref signerCount);
            if (tmpSignerClass != null)
            {
                // The paper width is split into signerCount equal slots, each holding a post above
                // its name. Empty names are skipped without leaving a gap, so later signers move
                // left.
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
        /// Returns true while account rows remain, and false for an empty result or once
        /// printRowIndex equals the row count.
        /// </summary>
        private bool hasOtherPage()
        {
            if (Functions.IsDataSetEmpty(ds.DataSet)) return false;
            else if (ds.Rows.Count == printRowIndex)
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
