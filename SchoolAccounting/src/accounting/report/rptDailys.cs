/*
 * Prints a paged journal report with one printed page for each entry of the page-number array;
 * each page shows the document rows stored under that daily page number for the fiscal year.
 * printHeader advances the page index, so on every page it must run before printContent and
 * printFooter. The header draws the logo, the titles, the column captions and a carried-forward
 * row. printContent queries the page's rows, draws them and adds their amounts to the running
 * debtor and creditor sums, which printFooter then prints as the page total. The X, Y, W and H
 * fields are a shared drawing cursor that each method leaves where the next one expects it.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Printing;
using System.Data;
using Commons;
using Commons.Print;

namespace accounting.report
{
    public class rptDailys : PrintManager
    {
        /// <summary>
        /// Used below only as the divisor that turns a column's fieldPercent into a width, since
        /// the six percents add up to 100; e.g. on paper 700 wide the columns come out 91, 91, 322,
        /// 56, 91 and 49, totalling 700.
        /// </summary>
        private const int FOOTER_HEIGHT = 100;

        long orgId;
        int fiscalYearId;
        /// <summary>
        /// Drawing cursor and current cell size, carried over between printHeader, printContent and
        /// printFooter.
        /// </summary>
        int X, Y, W, H;
        string SchoolName = "";

        /// <summary>
        /// Daily page numbers to print, in print order; pageIndex starts at -1 so the first
        /// printHeader call moves it to entry 0.
        /// </summary>
        long[] pageNos;
        int pageIndex;
        /// <summary>
        /// On entry to a page these hold the amounts carried from earlier pages; printContent adds
        /// each row to them and printFooter prints the result.
        /// </summary>
        long prePageDebtorSum;
        long prePageCreditorSum;

        DBAccess db;
        public rptDailys(PrintPageEventArgs doc, string SchoolName, int fiscalYearId, long[] pageNos, long prePageDebtorSum, long prePageCreditorSum, PaperTypeClass paperType):base(doc,paperType)
        {
            this.SchoolName = SchoolName;
            db = DBAccess.GetDB("DocRowsTemp");
            // The connection stays open across pages and queries; hasNextPage closes it after the
            // last page.
            db.KeepConnection = true;
            this.fiscalYearId = fiscalYearId;
            this.pageNos = pageNos;
            pageIndex = -1;
            this.prePageDebtorSum = prePageDebtorSum;
            this.prePageCreditorSum = prePageCreditorSum;
            createPrintFields();
        }
        
        /// <summary>
        /// Builds the six columns, drawn left to right from F_X: creditor, debtor, description,
        /// account code, date and row number; their percents sum to 100, so together they span the
        /// paper width.
        /// </summary>
        private void createPrintFields()
        {
            currentPrintFields = new printFields[6];
            printFields newPrintField;

            newPrintField = new printFields();
            newPrintField.fieldName = "creditor";
            newPrintField.fieldPercent = 13;
            newPrintField.isDateField = false;
            newPrintField.colOrder = 0;
            newPrintField.title = "بستانکار";
            currentPrintFields[0] = newPrintField;

            newPrintField = new printFields();
            newPrintField.fieldName = "debtor";
            newPrintField.fieldPercent = 13;
            newPrintField.isDateField = false;
            newPrintField.colOrder = 1;
            newPrintField.title = "بدهکار";
            currentPrintFields[1] = newPrintField;

            newPrintField = new printFields();
            newPrintField.fieldName = "title";
            newPrintField.fieldPercent = 46;
            newPrintField.isDateField = false;
            newPrintField.colOrder = 2;
            newPrintField.title = "شـــــــرح";
            currentPrintFields[2] = newPrintField;

            newPrintField = new printFields();
            newPrintField.fieldName = "accountPriority";
            newPrintField.fieldPercent = 8;
            newPrintField.isDateField = false;
            newPrintField.colOrder = 3;
            newPrintField.title = "کد حساب";
            currentPrintFields[3] = newPrintField;


            newPrintField = new printFields();
            newPrintField.fieldName = "issueDate";
            newPrintField.fieldPercent = 13;
            newPrintField.isDateField = true;
            newPrintField.colOrder = 4;
            newPrintField.title = "تاريخ";
            currentPrintFields[4] = newPrintField;

            newPrintField = new printFields();
            newPrintField.fieldName = "dailyRowIndex";
            newPrintField.fieldPercent = 7;
            newPrintField.isDateField = false;
            newPrintField.colOrder = 5;
            newPrintField.title = "رديف";
            currentPrintFields[5] = newPrintField;

            // Every column gets the list fonts first; the two amount columns and the date column
            // then get their own data fonts.
            for (int i = 0; i < currentPrintFields.Length; i++)
            {
                currentPrintFields[i].titleFont = PrintFontClass.fontListTitle;
                currentPrintFields[i].dataFont = PrintFontClass.fontListText;
            }

            currentPrintFields[0].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[1].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[4].dataFont = PrintFontClass.fontDate;


        }

        /// <summary>
        /// printHeader increments pageIndex before using it, so pass one less than the array index
        /// of the page to print next; e.g. setPageIndex(2) makes the next page use pageNos[3].
        /// </summary>
        public void setPageIndex(int pageIndex)
        {
            this.pageIndex = pageIndex; ;
        }

        /// <summary>
        /// Leaves Y at the top of the carried-forward row and H at one list-text line height;
        /// printContent relies on both to place its first row.
        /// </summary>
        public override void printHeader()
        {
            //----------Logo Printing
            Y = F_Y;
            // The logo is drawn 160 wide and 80 high, centered on the paper and raised 30 above
            // F_Y; Y then moves down 80, ending 50 below F_Y.
            if (common.MyVariables.HeaderImage != null)
            {
                W = 160;
                X = F_X + (paperType.Width / 2 - W / 2);
                Y = F_Y - 30;
                doc.Graphics.DrawImage(common.MyVariables.HeaderImage, new System.Drawing.Rectangle(X, Y, W, W / 2));
                Y += 80;
            }
            H = PrintManagment.GetTextHeight(PrintFontClass.fontMainTitle," ");
            // Advancing here is what moves the report to the next daily page, so every later use
            // of pageNos[pageIndex] on this page depends on it.
            pageIndex++;
            X = F_X;
            W = paperType.Width;
            printCenter("دفتر روزنامه", PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;
            printLeft("شماره :  "+Functions.GetFarsiText(pageNos[pageIndex].ToString()), PrintFontClass.fontMainTitle, X, Y, W, H, false);
            X = F_X;
            Y += H;
            string orgName = SchoolName;
            printCenter(Functions.GetFarsiText(orgName), PrintFontClass.fontMainTitle, X, Y, W, H, false);
            //---------TableHeader
            X = F_X;
            Y += H;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontListTitle," ");
            // Column caption cells are two text lines high and filled with the base class brush.
            H *= 2;
            string t;
            foreach(printFields pf in currentPrintFields)
            {
                W = pf.fieldPercent * paperType.Width / FOOTER_HEIGHT;
                doc.Graphics.FillRectangle(fillBrush, new System.Drawing.Rectangle(X, Y, W, H));
                printCenter(Functions.GetFarsiText(pf.title), pf.titleFont, X, Y, W, H, true);
                X += W;
            }
            //--------PrintPrePageSum
            Y += H;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontListText," ");

            // A zero total is printed as an empty cell rather than 0.
            t = prePageCreditorSum.ToString();
            if (t.Equals("0")) t = "";
            X = F_X;
            W = currentPrintFields[0].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            printRight(Functions.GetFarsiText(Functions.SeparateNumber(t)), PrintFontClass.fontPrice, X, Y, W, H, true);
            X += W;
            W = currentPrintFields[1].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            t = prePageDebtorSum.ToString();
            if (t.Equals("0")) t = "";
            printRight(Functions.GetFarsiText(Functions.SeparateNumber(t)), PrintFontClass.fontPrice, X, Y, W, H, true);
            X += W;
            W = currentPrintFields[2].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            string temp = "منقول";
            // After page 1 the carried-forward caption also names the previous daily page number,
            // e.g. page 5 refers to page 4.
            if (pageNos[pageIndex] > 1)
            {
                temp += "  از صفحه  " + Functions.GetFarsiText((pageNos[pageIndex] - 1).ToString());
            }
            printCenter(temp, currentPrintFields[2].dataFont, X, Y, W, H, true);
            X += W;

            W = currentPrintFields[3].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            // Blank bordered cells complete the carried-forward row under the account code, date
            // and row number columns.
            printCenter("", PrintFontClass.fontListText, X, Y, W, H, true);
            
            X += W;
            W = currentPrintFields[4].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            printCenter("", PrintFontClass.fontListText, X, Y, W, H, true);
            
            X += W;
            W = currentPrintFields[5].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            printCenter("", PrintFontClass.fontListText, X, Y, W, H, true);
           
            
        }

        /// <summary>
        /// Loads and draws the rows of the current daily page, ordered by document number, document
        /// id and row order.
        /// </summary>
        public override void printContent()
        {
            db.Condition = "";
            // Selects rows of top-level accounts (ParentId 0) on this daily page and fiscal year,
            // with account code and title plus document number, date and title; maxRowOrder is the
            // highest rowOrder among rows of the same document with a daily page number above 0,
            // letting the loop find a document's last row even when its rows span pages.
            string sql = "SELECT     Account.ID AS Code, Account.Title, Docs.DocNo, Docs.IssueDate, Docs.Title AS docTitle,  DocRowsTemp_1.*,  (SELECT     MAX(rowOrder) AS maxRO" +
            "  FROM          DocRowsTemp  WHERE      (DocID = Docs.docID) AND (DailyPageNo > 0)) " +
              " AS maxRowOrder" +
" FROM         Account INNER JOIN" +
                      " DocRowsTemp AS DocRowsTemp_1 ON Account.ID = DocRowsTemp_1.AccountID INNER JOIN" +
                      " Docs ON DocRowsTemp_1.DocID = Docs.docID" +
" WHERE     (Account.ParentId = 0) AND (DocRowsTemp_1.DailyPageNo = "+pageNos[pageIndex]+")" +
  " AND (Docs.FiscalYearID = " + fiscalYearId + ") ";
            db.OrderBy = " docs.docNo, DocRowsTemp_1.docID, DocRowsTemp_1.rowOrder";
            // SQL Server and SQL Express get an equivalent query without the table alias, so the
            // ORDER BY names the table directly.
            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SQLExpress || ConnectionSetting.CurrentDatabaseType == DatabaseType.SqlServer)
            {
                sql = "SELECT Account.ID AS Code, Account.Title, Docs.DocNo, Docs.IssueDate, Docs.title AS docTitle, DocRowsTemp.*," +
                " (SELECT MAX(DocRowsTemp.rowOrder) AS maxRO FROM DocRowsTemp " +
                "  WHERE (DocRowsTemp.docId=Docs.docId)AND(DocRowsTemp.dailyPageNo>0)  ) " +
                " AS maxRowOrder" +
                " FROM ((Account INNER JOIN DocRowsTemp ON Account.ID = DocRowsTemp.AccountID) INNER JOIN Docs " +
                " ON DocRowsTemp.DocID = Docs.docID) " +
                "  WHERE     (Account.ParentId = 0) AND (DocRowsTemp.DailyPageNo = " + pageNos[pageIndex] + ")" + " AND (Docs.FiscalYearID = " + fiscalYearId + ") ";
                db.OrderBy = " docs.docNo, DocRowsTemp.docID, DocRowsTemp.rowOrder";
                

            }
            db.TableName = "DocRowsTemp";
            db.SelectSql = sql;
            DataTable dt = db.LoadRecords();
            // With no rows nothing is drawn and the sums stay as carried in.
            if(db.IsEmptyTable(dt))return;
            int count = dt.Rows.Count;
            X = F_X;
            // Steps below the carried-forward row using the H left by printHeader.
            Y += H;
            // fi marks the first row of a document on this page, docId tracks the current document
            // and ii counts the rows drawn.
            bool fi = true;
            long docId = 0;
            string[] dTitle = null;
            int ii = 0;

            foreach (DataRow row in dt.Rows)
            {
                // Sums are updated before drawing, so after the loop they hold the carried amounts
                // plus every row of this page.
                prePageDebtorSum += Convert.ToInt64(row["debtor"].ToString());
                prePageCreditorSum += Convert.ToInt64(row["creditor"].ToString());
                
                H = PrintManagment.GetTextHeight(PrintFontClass.fontListText," ");
                // A change of document id starts a new group; only its first row shows the date
                // and document number.
                if (Convert.ToInt64(row["docId"].ToString()) != docId)
                {
                    docId = Convert.ToInt64(row["docId"].ToString());
                    fi = true;
                }
                X = F_X;
                W = currentPrintFields[0].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                string temp = row["creditor"].ToString();
                // Zero amounts print as blank cells.
                if (temp.Equals("0")) temp = "";
                printRight2(Functions.GetFarsiText(Functions.SeparateNumber(temp)), currentPrintFields[0].dataFont, X, Y, W, H, false);
                X += W;
                
                W = currentPrintFields[1].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                temp = row["debtor"].ToString();
                if (temp.Equals("0")) temp = "";
                printRight2(Functions.GetFarsiText(Functions.SeparateNumber(temp)), currentPrintFields[1].dataFont, X, Y, W, H, false);
                X += W;
                
                W = currentPrintFields[2].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                string tempS = row["title"].ToString();
                // temp still holds the debtor text here, so the alignment follows the debtor
                // amount: a row whose debtor is zero gets its description from printLeft2, any
                // other from printRight2.
                if(temp.Equals(""))
                {
                    printLeft2(Functions.GetFarsiText(tempS), currentPrintFields[2].dataFont, X, Y, W, H, false);
                }else
                {
                    printRight2(Functions.GetFarsiText(tempS), currentPrintFields[2].dataFont, X, Y, W, H, false);
                }
                X += W;
                
                W = currentPrintFields[3].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                printCenter2(Functions.GetFarsiText(row["Code"].ToString()), currentPrintFields[3].dataFont, X, Y, W, H, false);
                X += W;
                
                W = currentPrintFields[4].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                if (fi)
                {
                    // The issue date is stored as a number and turned into display text by
                    // DateTimeManager.ChangeDate.
                    printCenter2(Functions.GetFarsiText(DateTimeManager.ChangeDate(Convert.ToInt64(row["issueDate"].ToString()))), currentPrintFields[4].dataFont, X, Y, W, H, false);
                }
                else
                {
                    printCenter2("", currentPrintFields[5].dataFont, X, Y, W, H, false);
                }
                X += W;
                
                W = currentPrintFields[5].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                if (fi)
                {
                    printCenter2(Functions.GetFarsiText(row["docNo"].ToString()), currentPrintFields[5].dataFont, X, Y, W, H, false);
                    fi = false;
                }else
                {
                    printCenter2("", currentPrintFields[5].dataFont, X, Y, W, H, false);
                }
                ii++;
                Y += H;

                // On a document's last row (rowOrder textually equal to maxRowOrder) an extra row
                // carries the document title, wrapped to the description column width less 10.
                if (row["rowOrder"].ToString().Equals(row["maxRowOrder"].ToString()))
                {
                    W = currentPrintFields[2].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                    dTitle = PrintManagment.SpliteText(PrintFontClass.fontListText, Functions.GetFarsiText(row["docTitle"].ToString()), W-10);
                    // The title row is one line per wrapped line, e.g. three wrapped lines make it
                    // three times H tall.
                    H *= dTitle.Length;
                    X = F_X;
                    W = currentPrintFields[0].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                    printRight2("", currentPrintFields[0].dataFont, X, Y, W, H, false);
                    X += W;

                    W = currentPrintFields[1].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                    printRight2("", currentPrintFields[1].dataFont, X, Y, W, H, false);
                    X += W;
                    W = currentPrintFields[2].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                    printRight(dTitle, PrintFontClass.fontListText, X, Y, W, H, false);
                    X += W;
                    W = currentPrintFields[3].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                    printCenter2("", currentPrintFields[3].dataFont, X, Y, W, H, false);
                    X += W;

                    W = currentPrintFields[4].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                    printCenter2("", currentPrintFields[4].dataFont, X, Y, W, H, false);
                    X += W;

                    W = currentPrintFields[5].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                    printCenter2("", currentPrintFields[5].dataFont, X, Y, W, H, false);
                    Y += H;
                }else
                {
                    dTitle = null;
                }

                // A rule goes under each document's title row and under the last row of the page.
                if (dTitle != null || ii >= count)
                {
                    doc.Graphics.DrawLine(pen, F_X, Y, F_X + paperType.Width, Y);
                }
            }
        }

        /// <summary>
        /// Draws the totals band: the running sums in filled two-line cells, then a caption marking
        /// a carried total or, on the last daily page, the grand total, then the currency note and,
        /// on that last page only, the signers.
        /// </summary>
        public override void printFooter()
        {
            H = PrintManagment.GetTextHeight(PrintFontClass.fontListText," ");
            int tempH = H;
            int tempY;
          
            // tempY and tempH place one line of text half a line down inside the two-line cells,
            // centering it vertically.
            tempY = Y + (H / 2);
            H *= 2;

            doc.Graphics.DrawLine(pen, F_X, Y, F_X + paperType.Width, Y);

            X = F_X;
            W = currentPrintFields[0].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            string temp = prePageCreditorSum.ToString();
            if (temp.Equals("0")) temp = "";
            printRight("", currentPrintFields[1].dataFont, X, Y, W, H, true);
            doc.Graphics.FillRectangle(fillBrush, new System.Drawing.Rectangle(X, Y, W, H));
            // The value is drawn after the fill and inset by 1 on each side, so it shows on top of
            // the shaded cell.
            printRight(Functions.GetFarsiText(Functions.SeparateNumber(temp)), currentPrintFields[1].dataFont, X+1,tempY, W-2, tempH, false);

            X += W;
            W = currentPrintFields[1].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            temp = prePageDebtorSum.ToString();
            if (temp.Equals("0")) temp = "";
            printRight("", currentPrintFields[1].dataFont, X, Y, W, H, true);
            doc.Graphics.FillRectangle(fillBrush, new System.Drawing.Rectangle(X, Y, W, H));
            printRight(Functions.GetFarsiText(Functions.SeparateNumber(temp)), currentPrintFields[1].dataFont, X+1, tempY, W-2, tempH, false);

            X += W;
            string msg = "جمع نقل";
            bool end = false;
            AccountingEngin.DocManager dsm = new AccountingEngin.DocManager();
            // The grand-total caption and the signers appear only when this page's number equals
            // the highest daily page number DocManager reports for orgId and the fiscal year.
            if (pageNos[pageIndex] == dsm.getMaxDailysPageNo(orgId,fiscalYearId))
            {
                msg = "جمع كل";
                end = true;
            }
            printCenter(msg, currentPrintFields[2].dataFont, X, Y, W, H, false);

            Y += H;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText," ");
            X = F_X;
            W = 250;
            // The currency note sits in a box 250 wide at the left margin.
            printCenter("مبالغ به ريال مي باشند", PrintFontClass.fontAllText, X, Y, W, H, false);
            if (end)
            {
                Y += 2 *H;
                W = paperType.Width / 5;
                X = F_X;
                H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText," ");
                SchoolAccounting.BasicTablesManager sManager = new SchoolAccounting.BasicTablesManager();
                int count = 0;
                // Signers are looked up by the fiscal year's start date; count comes back through
                // ref and sets each slot's width as the paper width divided by count.
                common.SignerClass signer = sManager.GetSigners(AccountingEngin.FiscalYears.getFiscalYearStartDate(fiscalYearId), ref count);
                if (signer != null)
                {
                    W = paperType.Width / count;
                    // Each signer with a non-empty name gets the next slot, post above name; empty
                    // names are skipped without leaving a gap.
                    if (!signer.Name1.Equals(""))
                    {
                        printCenter(signer.Post1, PrintFontClass.fontSigner, X, Y, W, H, false);
                        printCenter(signer.Name1, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                        X += W;
                    }

                    if (!signer.Name2.Equals(""))
                    {
                        printCenter(signer.Post2, PrintFontClass.fontSigner, X, Y, W, H, false);
                        printCenter(signer.Name2, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                        X += W;
                    }

                    if (!signer.Name3.Equals(""))
                    {
                        printCenter(signer.Post3, PrintFontClass.fontSigner, X, Y, W, H, false);
                        printCenter(signer.Name3, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                        X += W;
                    }

                    if (!signer.Name4.Equals(""))
                    {
                        printCenter(signer.Post4, PrintFontClass.fontSigner, X, Y, W, H, false);
                        printCenter(signer.Name4, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                        X += W;
                    }

                    if (!signer.Name5.Equals(""))
                    {
                        printCenter(signer.Post5, PrintFontClass.fontSigner, X, Y, W, H, false);
                        printCenter(signer.Name5, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                        X += W;
                    }
                }
            }
            
        }

        /// <summary>
        /// True while pageNos has entries after the current one; after the last page it closes the
        /// connection kept open since the constructor, so no query may follow a false result.
        /// </summary>
        public override bool hasNextPage()
        {
            if (pageIndex < pageNos.Length - 1)
            {
                return true;
            }
            else 
            {
                db.DisConnect();
                return false;
            }          
        }

        /// <summary>
        /// These accessors let a caller read the running sums after a page and seed them into
        /// another report instance so that its totals continue from there.
        /// </summary>
        public long getPrePageDebtorSum()
        {
            return prePageDebtorSum;
        }

        public long getPrePageCreditorSum()
        {
            return prePageCreditorSum;
        }

        public int getPageIndex()
        {
            return pageIndex;
        }

        public void setPrePageDebtorSum(long value)
        {
            prePageDebtorSum = value;
        }

        public void setPrePageCreditorSum(long value)
        {
            prePageCreditorSum = value;
        }
    }

   
}
