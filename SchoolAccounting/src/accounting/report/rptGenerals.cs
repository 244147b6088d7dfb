/*
 * Prints the ledger of one account in one fiscal year, page by page. Each page is a new instance
 * whose constructor receives the running debtor and creditor sums and the first row index left by
 * the page before. printHeader draws the logo, the titles, the column headings and a row carried
 * from the previous page. printContent loads the document rows, can fold rows dated before
 * startDate into an opening balance, and prints rows with a running balance until the report end
 * or a page limit. printFooter prints the page totals, and on the last page the signers. The
 * getters expose the state that a following page's constructor takes, and hasNextPage closes the
 * database connection once no rows remain.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using Commons;
using System.Drawing;
using AccountingEngin;
using System.Data;
using Commons.Print;
using SchoolAccounting;

namespace accounting.report
{
    public class rptGenerals : PrintManager
    {
        /// <summary>
        /// The value 100 serves two roles: the space kept free at the page bottom, and the divisor
        /// that turns a column's fieldPercent into a width.
        /// </summary>
        private const int FOOTER_HEIGHT = 100;
        private long fiscalYearId;
        /// <summary>
        /// These are a drawing cursor shared by all print methods. printContent continues from the
        /// Y and H that printHeader leaves, and printFooter continues from the Y that printContent
        /// leaves, so the methods must run in the order header, content, footer.
        /// </summary>
        private int X, Y, W, H;
        private long accountId;
        /// <summary>
        /// This is the position in the loaded rows of the next row to print. It is set to 0 once
        /// every row has been printed.
        /// </summary>
        private int rowIndex;
        /// <summary>
        /// The running sums start from the carried values and grow with each printed row.
        /// printFooter resets them to zero after the final page.
        /// </summary>
        private long prePageDebtorSum;
        private long prePageCreditorSum;
        /// <summary>
        /// printContent sets this; printFooter uses it to choose between the carry label and the
        /// grand-total label, and hasNextPage returns it.
        /// </summary>
        private bool hasMoreRow;
        private long startDate;
        private long endDate;
        private DBAccess db;
        private long fiscalYearStartDate;
        private string SchoolName = "";
        private bool IsGeneral = true;
        public rptGenerals(System.Drawing.Printing.PrintPageEventArgs doc,string SchoolName,int fiscalYearId,long accountId,
            long prePageDebtorSum, long prePageCreditorSum, int firstRowIndex, long startDate, long endDate, bool IsGeneral,PaperTypeClass paperType)
            : base(doc,paperType)
        {
            this.IsGeneral = IsGeneral;
            this.SchoolName = SchoolName;
            db = DBAccess.GetDB();
            // The connection stays open across calls and is closed in hasNextPage once no rows
            // remain.
            db.KeepConnection = true;
            this.fiscalYearId = fiscalYearId;
            this.accountId = accountId;
            this.prePageDebtorSum = prePageDebtorSum;
            this.prePageCreditorSum = prePageCreditorSum;
            this.rowIndex = firstRowIndex;
            this.startDate = startDate;
            this.endDate = endDate;

            // This uses the fiscal year given by the fiscalYearId argument. If startDate is after
            // this date, earlier entries are summed as an opening balance.
            fiscalYearStartDate = FiscalYears.getFiscalYearStartDate(fiscalYearId);
            // The columns must exist before printHeader runs, because the header reads their
            // percents, titles and fonts.
            createPrintFields();
        }
        /// <summary>
        /// Columns are listed in left-to-right drawing order. Their percents add up to 100, so the
        /// table spans the paper width. With a width of 800, docTitle (38) gets 304 and determin
        /// (4) gets 32.
        /// </summary>
        private void createPrintFields()
        {
            currentPrintFields = new printFields[7];
            printFields pf = new printFields();
            pf.fieldName = "creditorRemain"; ;
            pf.fieldPercent = 14;
            pf.isDateField = false;
            pf.colOrder = 0;
            pf.title = "باقيمانده";
            currentPrintFields[0] = pf;

            pf = new printFields();
            pf.fieldName = "determin";
            pf.fieldPercent = 4;
            pf.isDateField = false;
            pf.colOrder = 1;
            pf.title = "تشخيص";
            currentPrintFields[1] = pf;
            pf = new printFields();
            pf.fieldName = "creditor";
            pf.fieldPercent = 14;
            pf.isDateField = false;
            pf.colOrder = 2;
            pf.title = "بستانکار";
            currentPrintFields[2] = pf;
            pf = new printFields();
            pf.fieldName = "debtor";
            pf.fieldPercent = 14;
            pf.isDateField = false;
            pf.colOrder = 3;
            pf.title = "بدهکار";
            currentPrintFields[3] = pf;
            pf = new printFields();
            pf.fieldName = "docTitle";
            pf.fieldPercent = 38;
            pf.isDateField = false;
            pf.colOrder = 4;
            pf.title = "شـــــــرح";
            currentPrintFields[4] = pf;
            pf = new printFields();
            pf.fieldName = "issueDate";
            pf.fieldPercent = 11;
            pf.isDateField = true;
            pf.colOrder = 5;
            pf.title = "تاريخ";
            currentPrintFields[5] = pf;
            pf = new printFields();
            pf.fieldName = "docNo";
            pf.fieldPercent = 5;
            pf.isDateField = false;
            pf.colOrder = 6;
            pf.title = "شماره روزنامه";
            currentPrintFields[6] = pf;
            for (int i = 0; i < currentPrintFields.Length; i++)
            {
                currentPrintFields[i].titleFont = PrintFontClass.fontListTitle;
                currentPrintFields[i].dataFont = PrintFontClass.fontListText;
            }
            // The three money columns use the price font and the date column uses the date font;
            // every other column keeps the list font.
            currentPrintFields[0].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[2].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[3].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[5].dataFont = PrintFontClass.fontDate;
        }

        public override void printHeader()
        {
            //Printing Printer Logo
            Y = F_Y;
            // When a header image is set, it is drawn 160 wide and 80 high, centred on the page,
            // and Y moves past it.
            if (common.MyVariables.HeaderImage != null)
            {
                this.W = 160;
                X = F_X + ((this.paperType.Width / 2) - (W/2));
                Y = F_Y - 30 ;
                doc.Graphics.DrawImage(common.MyVariables.HeaderImage, new Rectangle(X, Y, W, W / 2));
                Y += 80;
            }
            //تيتر ها
            H = PrintManagment.GetTextHeight(PrintFontClass.fontMainTitle, " ");
            X = F_X;
            W = paperType.Width;
            // The ledger title line is printed only when IsGeneral is set; the school name and
            // account lines always follow.
            if (this.IsGeneral)
            {
                base.printCenter("دفتر كل", PrintFontClass.fontMainTitle, X, Y, W, H, false);
                Y += H;
            }
            String orgTitle = SchoolName;
            base.printCenter(Functions.GetFarsiText(orgTitle), PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;
            common.AccountClass account = AccountingEngin.Accounts.getAccountById(accountId);
            base.printLeft("شماره :  " + Functions.GetFarsiText(account.ID.ToString()), PrintFontClass.fontMainTitle, X, Y, W, H, false);
            base.printRight("حساب :  " + Functions.GetFarsiText(account.title), PrintFontClass.fontMainTitle, X, Y, W, H, false);
            //عناوين لیست
            X = F_X;
            Y += H;
            // The heading row is 60 high. Columns 1 and 6 are narrow, so their titles are drawn
            // vertically, and the loop below handles columns 2 to 5.
            W = currentPrintFields[0].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            H = 60;
            doc.Graphics.FillRectangle(this.fillBrush, new Rectangle(X, Y, W, H));
            base.printCenter(currentPrintFields[0].title, currentPrintFields[0].titleFont, X, Y, W, H, true);
            X += W;
            W = currentPrintFields[1].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            doc.Graphics.FillRectangle(this.fillBrush, new Rectangle(X, Y, W, H));
            base.printCenterVretically("تشخيص", PrintFontClass.fontListTitle, X, Y, W, H, true);
            X += W;
            for (int i = 2; i < currentPrintFields.Length - 1; i++)
            {
                printFields pf = currentPrintFields[i];
                W = pf.fieldPercent * paperType.Width / FOOTER_HEIGHT;
                doc.Graphics.FillRectangle(this.fillBrush, new Rectangle(X, Y, W, H));
                base.printCenter(Commons.Functions.GetFarsiText(pf.title), pf.titleFont, X, Y, W, H, true);
                X += W;
            }
            W = currentPrintFields[6].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            doc.Graphics.FillRectangle(this.fillBrush, new Rectangle(X, Y, W, H));
            base.printCenterVretically("روزنامه شماره", PrintFontClass.fontListTitle, X, Y, W, H, true);
            //ماندة ما قبل
            string determin = "";
            // The balance is the difference of the two carried sums, shown without sign beside a
            // side marker. With creditor 500 and debtor 800 it prints 300 with the debtor marker.
            // Equal sums leave the marker empty and the value blank.
            long creditorRemain = prePageCreditorSum - prePageDebtorSum;
            if (prePageCreditorSum > prePageDebtorSum)
            {
                determin = "بس";
            }
            else if (prePageCreditorSum < prePageDebtorSum)
            {
                creditorRemain = prePageDebtorSum - prePageCreditorSum;
                determin = "بد";
            }
            string val = creditorRemain.ToString();
            // A zero is printed as an empty cell, here and in every amount below.
            if (val.Equals("0")) val = "";
            X = F_X;
            Y += H;
            W = currentPrintFields[0].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");
            base.printRight(Commons.Functions.GetFarsiText(Commons.Functions.SeparateNumber(val)), currentPrintFields[0].dataFont, X, Y, W, H, true);
            X += W;
            W = currentPrintFields[1].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            // The marker is drawn in the docTitle column's data font.
            base.printRight(determin, currentPrintFields[4].dataFont, X, Y, W, H, true);
            X += W;
            W = currentPrintFields[2].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            val = this.prePageCreditorSum.ToString();
            if (val.Equals("0")) val = "";
            base.printRight(Commons.Functions.GetFarsiText(Commons.Functions.SeparateNumber(val)), currentPrintFields[2].dataFont, X, Y, W, H, true);
            X += W;
            W = currentPrintFields[3].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            val = this.prePageDebtorSum.ToString();
            if (val.Equals("0")) val = "";
            base.printRight(Commons.Functions.GetFarsiText(Commons.Functions.SeparateNumber(val)), currentPrintFields[3].dataFont, X, Y, W, H, true);
            X += W;
            W = currentPrintFields[4].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            determin = "منقول از صفحه قبل";
            base.printCenter(determin, currentPrintFields[4].dataFont, X, Y, W, H, true);
            X += W;
            W = currentPrintFields[5].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            base.printCenter("", PrintFontClass.fontListText, X, Y, W, H, true);
            X += W;
            W = currentPrintFields[6].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            base.printCenter("", PrintFontClass.fontListText, X, Y, W, H, true);
        }

        public override void printContent()
        {
            // This loads every row of the account in the fiscal year, ordered by document number
            // and then by row order. Date limits are applied in code while the rows are read.
            db.TableName = "docs INNER JOIN docRowsTemp ON docs.docId= docRowsTemp.docId";
            db.SelectedFields = "docs.title AS docTitle, docs.docNo, docs.issueDate, docRowsTemp.*";
            String value;
            String condition = "(accountId=" + accountId + ")AND(docs.fiscalYearId=" + fiscalYearId + ")";
            db.Condition = condition;
            db.OrderBy = "docs.docNo, docRowsTemp.rowOrder";
            // This steps below the carried row that printHeader drew; H still holds that row's
            // height.
            Y += H;
            DataTable dt = db.LoadRecords();
            // When no rows exist, nothing is drawn and hasMoreRow stays false, so the footer
            // prints the grand total.
            if (db.IsEmptyTable(dt)) return;
            int recordCount=0;
            DataRow row=null;
            long dt1=0 ;
            //رکوردهای قبل محاسبه می شوند
            if (rowIndex == 0 && startDate > fiscalYearStartDate)
            {
                row = dt.Rows[rowIndex];
                dt1 = Convert.ToInt64(row["issueDate"].ToString());
                // The index check ends the loop when every row falls before startDate, leaving
                // rowIndex equal to the row count.
                while (dt1 < startDate && rowIndex < dt.Rows.Count)
                {
                    prePageDebtorSum += Convert.ToInt64(row["debtor"].ToString());
                    prePageCreditorSum += Convert.ToInt64(row["creditor"].ToString());
                    rowIndex++;
                    if (rowIndex < dt.Rows.Count)
                    {
                        row = dt.Rows[rowIndex];
                        dt1 = Convert.ToInt64(row["issueDate"].ToString());
                    }
                }
                long creditorRemain = prePageCreditorSum - prePageDebtorSum;
                string determin = "";
                if (prePageCreditorSum > prePageDebtorSum)
                {
                    determin = "بس";
                }
                else if (prePageCreditorSum < prePageDebtorSum)
                {
                    creditorRemain = prePageDebtorSum - prePageCreditorSum;
                    determin = "بد";
                }
                // The folded rows are shown as one opening-balance row, laid out like the carried
                // row in the header.
                X = F_X;
                W = currentPrintFields[0].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");
                value = creditorRemain.ToString();
                if (value.Equals("0")) value = "";
                base.printRight(Commons.Functions.GetFarsiText(Commons.Functions.SeparateNumber(value)), currentPrintFields[0].dataFont, X, Y, W, H, true);
                X += W;
                W = currentPrintFields[1].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                base.printRight(determin, currentPrintFields[4].dataFont, X, Y, W, H, true);
                X += W;
                W = currentPrintFields[2].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                value = this.prePageCreditorSum.ToString();
                if (value.Equals("0")) value = "";
                base.printRight(Commons.Functions.GetFarsiText(Commons.Functions.SeparateNumber(value)), currentPrintFields[2].dataFont, X, Y, W, H, true);
                X += W;
                W = currentPrintFields[3].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                value = this.prePageDebtorSum.ToString();
                if (value.Equals("0")) value = "";
                base.printRight(Commons.Functions.GetFarsiText(Commons.Functions.SeparateNumber(value)), currentPrintFields[3].dataFont, X, Y, W, H, true);
                X += W;
                W = currentPrintFields[4].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                determin = "مانده از قبل";
                base.printCenter(determin, currentPrintFields[4].dataFont, X, Y, W, H, true);
                X += W;
                W = currentPrintFields[5].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                base.printCenter("", PrintFontClass.fontListText, X, Y, W, H, true);
                X += W;
                W = currentPrintFields[6].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                base.printCenter("", PrintFontClass.fontListText, X, Y, W, H, true);
                Y += H;
            }
            X = F_X;
            int changedHeight = H;
            int recordCountPage=0;
            int i = rowIndex;
            for (; i < dt.Rows.Count; i++)
            {
                H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");
                row = dt.Rows[i];
                // The first row dated after endDate ends the report. rowIndex is set to the row
                // count so that hasMoreRow turns false.
                if (Convert.ToInt64(row["issueDate"].ToString()) > endDate)
                {
                    rowIndex = dt.Rows.Count;
                    break;
                }
                // The row passes through RepairDataRow before any of its values are read.
                row = PrintManagment.RepairDataRow(row);
                recordCount++;

                if (H == changedHeight * 2)
                    recordCount++;
                // Only a row with exactly one non-zero side changes the running sums; a row with
                // both sides zero, or both non-zero, leaves them as they were.
                if (Convert.ToInt64(row["debtor"].ToString()) > 0 && Convert.ToInt64(row["creditor"].ToString()) == 0)
                {
                    prePageDebtorSum += Convert.ToInt64(row["debtor"].ToString());
                }
                else if (Convert.ToInt64(row["debtor"].ToString()) == 0 && Convert.ToInt64(row["creditor"].ToString()) > 0)
                {
                    prePageCreditorSum += Convert.ToInt64(row["creditor"].ToString());
                }
                string determin="";
                long creditorRemain = prePageCreditorSum - prePageDebtorSum;
                if (prePageCreditorSum > prePageDebtorSum)
                {
                    determin = "بس";
                }
                else if (prePageCreditorSum < prePageDebtorSum)
                {
                    creditorRemain = prePageDebtorSum - prePageCreditorSum;
                    determin = "بد";
                }
                X = F_X;
                // Each cell takes its text from the computed marker or balance, or else from the
                // row column of the same name. Dates are converted, a zero is blanked, other
                // values get separators and Farsi digits, and the text is split into lines that
                // fit the column width, 10 narrower for docTitle.
                foreach (printFields pf in currentPrintFields)
                {
                    W = pf.fieldPercent * paperType.Width / FOOTER_HEIGHT;
                    if (pf.fieldName.Equals("determin"))
                    {
                        value = determin;
                    }
                    else if (pf.fieldName.Equals("creditorRemain"))
                    {
                        value = creditorRemain.ToString();
                    }
                    else
                    {
                        value = row[pf.fieldName].ToString();
                    }
                    if (pf.isDateField)
                    {
                        value = DateTimeManager.ChangeDate(Convert.ToInt64(value));
                    }

                    if (pf.isDateField)
                    {
                        value = DateTimeManager.ChangeDate(Convert.ToInt64(row[pf.fieldName].ToString()));
                    }
                    if (value.Equals("0")) value = "";
                    if (!value.Equals(""))
                        value = Commons.Functions.SeparateNumber(value);
                    value = Functions.GetFarsiText(value);
                    string[] strLines;
                    if (pf.fieldName.Equals("docTitle"))
                    {
                        strLines = PrintManagment.SpliteText(pf.dataFont, value, W - 10);
                    }
                    else
                    {
                        strLines = PrintManagment.SpliteText(pf.dataFont, value, W);
                    }
                    base.printRight(strLines, pf.dataFont, X, Y, W, H, true);
                    X += W;
                }
                Y += H;
                // Row height is counted in units of 25 using integer division, so a height of 50
                // counts as 2.
                recordCountPage += H / 25;
                rowIndex++;
                // The next row is read ahead so that a date past endDate marks the report finished
                // before this page ends.
                if (rowIndex < dt.Rows.Count)
                {
                    row = dt.Rows[rowIndex];
                    dt1 = Convert.ToInt64(row["issueDate"].ToString());
                    if (dt1 > endDate)
                        rowIndex = dt.Rows.Count;
                }
                // The page ends when the height count reaches the GeneralBookMaxRow setting, when
                // the report end date is passed, when Y reaches the bottom reserve, or when the
                // printed row count is a multiple of that setting.
                if (!(recordCountPage < ZalroNex.Properties.Settings.Default.GeneralBookMaxRow))
                {
                    break;
                }
                //اگر رسیدن به رکورد پایانی از گزارش بود
                if (dt1 > endDate)
                {
                    break;
                }
                if (!(Y < this.paperHeight - F_Y - FOOTER_HEIGHT))
                {
                    break;
                }
                if (recordCount % ZalroNex.Properties.Settings.Default.GeneralBookMaxRow == 0)
                {
                    break;
                }
            }
            // Once every row is printed, rowIndex goes back to 0 so an opening balance can be
            // folded again on a new first page.
            hasMoreRow = rowIndex < dt.Rows.Count;
            if (!hasMoreRow)
            {
                rowIndex = 0;
            }

        }

        public override void printFooter()
        {
            H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");
            string determin="";
            long creditorRemain = prePageCreditorSum - prePageDebtorSum;
            if (prePageCreditorSum > prePageDebtorSum)
            {
                determin = "بس";
            }
            else if (prePageCreditorSum < prePageDebtorSum)
            {
                creditorRemain = prePageDebtorSum - prePageCreditorSum;
                determin = "بد";
            }
            string val = creditorRemain.ToString();
            if (val.Equals("0")) val = "";
            int footerHeight = H;
            // The totals row is twice the text height. Values are drawn one text height tall,
            // starting half a line down, so they sit in the middle of the row.
            int footerY = Y + (H / 2);
            H = H *2;
            X = F_X;
            W = currentPrintFields[0].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            // Each amount cell first gets an empty bordered cell and a fill, then the value, inset
            // by 1 on each side and drawn without a border.
            base.printRight("", currentPrintFields[1].dataFont, X, Y, W, H, true);
            doc.Graphics.FillRectangle(this.fillBrush, new Rectangle(X, Y, W, H));
            base.printRight(Commons.Functions.GetFarsiText(Commons.Functions.SeparateNumber(val)), currentPrintFields[0].dataFont, X + 1, footerY, W - 2, footerHeight, false);
            X += W;
            W = currentPrintFields[1].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            doc.Graphics.FillRectangle(this.fillBrush, new Rectangle(X, Y, W, H));
            base.printRight(determin, currentPrintFields[1].dataFont, X , Y, W, H, true);
            X += W;
            W = currentPrintFields[2].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            val = this.prePageCreditorSum.ToString();
            if (val.Equals("0")) val = "";
            base.printRight("", currentPrintFields[1].dataFont, X, Y, W, H, true);
            doc.Graphics.FillRectangle(this.fillBrush, new Rectangle(X, Y, W, H));
            base.printRight(Commons.Functions.GetFarsiText(Commons.Functions.SeparateNumber(val)), currentPrintFields[2].dataFont, X + 1, footerY, W - 2, footerHeight, false);
            X += W;
            W = currentPrintFields[3].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            val = this.prePageDebtorSum.ToString();
            if (val.Equals("0")) val = "";
            base.printRight("", currentPrintFields[1].dataFont, X, Y, W, H, true);
            doc.Graphics.FillRectangle(this.fillBrush, new Rectangle(X, Y, W, H));
            base.printRight(Commons.Functions.GetFarsiText(Commons.Functions.SeparateNumber(val)), currentPrintFields[3].dataFont, X + 1, footerY, W - 2, footerHeight, false);
            X += W;
            W = currentPrintFields[4].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            bool totalValueRows = false;
            // On the last page, the label becomes the grand total and both sums are reset to zero,
            // so the getters return 0 afterwards.
            if (!hasMoreRow)
            {
                determin = "جمع کل";
                this.prePageCreditorSum = 0;
                this.prePageDebtorSum = 0;
                totalValueRows = true;
            }
            else
            {
                determin = "نقل به صفحه بعد";
            }
            base.printCenter(determin, PrintFontClass.fontListText, X, Y, W, H, false);
            Y += H;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
            X = F_X;
            // The note is centred in a box as wide as the docTitle column, starting at the left
            // margin.
            base.printCenter("مبالغ به ريال مي باشند", PrintFontClass.fontAllText, X, Y, W, H, false);
            if (totalValueRows)
            {
                Y += 2 * H;
                W = this.paperType.Width / 5;
                X = F_X;
                H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
                // Signers are only drawn under the grand total. GetSigners fills selectedSigners
                // with their count, and the page width is split evenly among them: three signers
                // on a width of 900 get 300 each. Each signer with a non-empty name gets the post
                // above the name and moves X one slot right.
                BasicTablesManager btMan = new BasicTablesManager();
                int selectedSigners=0;
                common.SignerClass sig = btMan.GetSigners(endDate, ref selectedSigners);
                if (sig != null)
                {
                    W = paperType.Width / selectedSigners;
                    if (!sig.Name1.Equals(""))
                    {
                        base.printCenter(sig.Post1, PrintFontClass.fontSigner, X, Y, W, H, false);
                        base.printCenter(sig.Name1, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                        X += W;
                    }
                    if (!sig.Name2.Equals(""))
                    {
                        base.printCenter(sig.Post2, PrintFontClass.fontSigner, X, Y, W, H, false);
                        base.printCenter(sig.Name2, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                        X += W;
                    }
                    if (!sig.Name3.Equals(""))
                    {
                        base.printCenter(sig.Post3, PrintFontClass.fontSigner, X, Y, W, H, false);
                        base.printCenter(sig.Name3, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                        X += W;
                    }
                    if (!sig.Name4.Equals(""))
                    {
                        base.printCenter(sig.Post4, PrintFontClass.fontSigner, X, Y, W, H, false);
                        base.printCenter(sig.Name4, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                        X += W;
                    }
                    if (!sig.Name5.Equals(""))
                    {
                        base.printCenter(sig.Post5, PrintFontClass.fontSigner, X, Y, W, H, false);
                        base.printCenter(sig.Name5, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                        X += W;
                    }
                }
            }
        }
    

        /// <summary>
        /// Once no rows remain, this closes the connection that the constructor kept open.
        /// </summary>
        public override bool hasNextPage()
        {
            if (hasMoreRow)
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
        /// This returns the running debtor sum after the page, or 0 after the final footer.
        /// </summary>
        public long getPrePageDebtorSum()
        {
            return this.prePageDebtorSum;
        }
        public long getPrePageCreditorSum()
        {
            return this.prePageCreditorSum;
        }
        /// <summary>
        /// This returns the same value as getRowIndex: the next row to print, or 0 after the last
        /// row.
        /// </summary>
        public int getLastRowIndex()
        {
            return this.rowIndex;
        }
        public bool hasOtherRow()
        {
            return this.hasMoreRow;
        }
        public int getRowIndex()
        {
            return this.rowIndex;
        }
        /// <summary>
        /// Changing the account affects the header and the rows drawn by later calls; the running
        /// sums and rowIndex are left as they are.
        /// </summary>
        public void setAccountId(long accountId)
        {
            this.accountId = accountId;
        }
    }
}
