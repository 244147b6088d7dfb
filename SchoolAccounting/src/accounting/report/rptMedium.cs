/*
 * Prints one page of a ledger for a single account in a fiscal year. A page has a carried-forward
 * line, dated document rows with a running balance, and a totals footer with signers. Each page
 * reads all of the account's rows from the docs and DocRowsTemp join, skips to rowIndex, and
 * prints until the date range, a row limit or the page bottom stops it. printContent advances the
 * running debtor and creditor sums and rowIndex, and printFooter reads them, so printContent must
 * run first; the accessors return values matching the constructor's prePage sums and
 * firstRowIndex. hasNextPage reports whether rows remain and closes the database connection when
 * none do.
 */
using System;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using Commons;
using Commons.Print;
namespace accounting.report
{
    public class rptMedium : PrintManager
    {
        /// <summary>
        /// Besides the bottom margin reserved for the footer, this value is the divisor in every
        /// column width, fieldPercent * paperType.Width / 100, so changing it also rescales all
        /// columns.
        /// </summary>
        const int FOOTER_HEIGHT = 100;
        private long fiscalYearId;
        private int X, Y, W, H;
        private long accountId;
        /// <summary>
        /// Index into the query result of the next row to print. On the first page it moves past
        /// any rows before startDate. It reaches the row count when the range is finished and is
        /// reset to 0 once no rows remain.
        /// </summary>
        private int rowIndex;
        /// <summary>
        /// Running totals carried in from earlier pages through the constructor. printContent adds
        /// each printed row to them, and printFooter prints them and zeroes them after the last
        /// page.
        /// </summary>
        private long prePageDebtorSum, prePageCreditorSum;
        /// <summary>
        /// Set at the end of printContent. printFooter uses it to choose the carry-on or
        /// grand-total caption, and hasNextPage returns it.
        /// </summary>
        private bool hasMoreRow;
        private long startDate;
        private long endDate;
        private long fiscalYearStartDate;
        /// <summary>
        /// One connection is kept open across pages through KeepConnection and closed in
        /// hasNextPage after the last page.
        /// </summary>
        private DBAccess db;
        private string SchoolName = "";
        public rptMedium(PrintPageEventArgs doc,string SchoolName,
            int fiscalYearId,
            long accountId,
            long prePageDebtorSum,
            long prePageCreditorSum,
            int firstRowIndex,
            long startDate,
            long endDate,
            PaperTypeClass paperType)
            : base(doc, paperType)
        {
            this.SchoolName = SchoolName;
            db = DBAccess.GetDB();
            db.KeepConnection = true;
            this.fiscalYearId = fiscalYearId;
            this.accountId = accountId;
            this.prePageDebtorSum = prePageDebtorSum;
            this.prePageCreditorSum = prePageCreditorSum;
            this.rowIndex = firstRowIndex;
            this.startDate = startDate;
            this.endDate = endDate;
            // This start date comes from the fiscalYearId argument. printContent compares
            // startDate against it to decide whether rows before startDate must be summed into an
            // opening balance.
            fiscalYearStartDate = AccountingEngin.FiscalYears.getFiscalYearStartDate(fiscalYearId);
            createPrintFields();
        }


        #region

        private void createPrintFields()
        {
            // Percents 14+4+14+14+38+11+5 sum to 100, and columns run left to right in array
            // order. printContent's loop fills data cells in the same order, while printHeader and
            // the carried rows address the columns by index 0 to 6.
            currentPrintFields = new printFields[7];
            printFields p;
            
            p = new printFields();
            p.fieldName = "creditorRemain";
            p.fieldPercent = 14;
            p.isDateField = false;
            p.colOrder = 0;
            p.title = "باقيمانده";
            currentPrintFields[0] = p;

            p = new printFields();
            p.fieldName = "determin";
            p.fieldPercent = 4;
            p.isDateField = false;
            p.colOrder = 1;
            p.title = "تشخيص";
            currentPrintFields[1] = p;

            p = new printFields();
            p.fieldName = "creditor";
            p.fieldPercent = 14;
            p.isDateField = false;
            p.colOrder = 2;
            p.title = "بستانکار";
            currentPrintFields[2] = p;

            p = new printFields();
            p.fieldName = "debtor";
            p.fieldPercent = 14;
            p.isDateField = false;
            p.colOrder = 3;
            p.title = "بدهکار";
            currentPrintFields[3] = p;            

            p = new printFields();
            p.fieldName = "docTitle";
            p.fieldPercent = 38;
            p.isDateField = false;
            p.colOrder = 4;
            p.title = "شـــــــرح";
            currentPrintFields[4] = p;

            p = new printFields();
            p.fieldName = "issueDate";
            p.fieldPercent = 11;
            p.isDateField = true;
            p.colOrder = 5;
            p.title = "تاريخ";
            currentPrintFields[5] = p;

            p = new printFields();
            p.fieldName = "docNo";
            p.fieldPercent = 5;
            p.isDateField = false;
            p.colOrder = 6;
            p.title = "شماره روزنامه";
            currentPrintFields[6] = p;

            for (int i = 0; i < currentPrintFields.Length; i++)
            {
                currentPrintFields[i].titleFont = PrintFontClass.fontListTitle;
                currentPrintFields[i].dataFont = PrintFontClass.fontListText;
            }

            // creditorRemain, creditor and debtor use the price font and issueDate the date font;
            // determin, docTitle and docNo keep the list font.
            currentPrintFields[0].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[2].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[3].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[5].dataFont = PrintFontClass.fontDate;
        }

        //Print the header of page.
        public override void printHeader()
        {
            Y = F_Y;
            if (common.MyVariables.HeaderImage != null)
            {
                W = 160;
                X = F_X + ((paperType.Width / 2) - (W / 2));
                Y = F_Y - 30;
                doc.Graphics.DrawImage(common.MyVariables.HeaderImage, new Rectangle(X, Y, W, W / 2));
                Y += 80;
            }

            H = PrintManagment.GetTextHeight(PrintFontClass.fontMainTitle, " ");
            X = F_X;
            W = paperType.Width;
            printCenter("دفتر معين", PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;
            string str = SchoolName;
            printCenter(Functions.GetFarsiText(str), PrintFontClass.fontMainTitle, X, Y, W, H, false);

            Y += H;

            // The account number (left) and title (right) share one line because both calls get
            // the same X, Y and full width.
            common.AccountClass account = AccountingEngin.Accounts.getAccountById(accountId);            
            printLeft("شماره :  " + Functions.GetFarsiText(account.ID.ToString()), PrintFontClass.fontMainTitle, X, Y, W, H, false);
            printRight("حساب :  " +Functions.GetFarsiText(account.title), PrintFontClass.fontMainTitle, X, Y, W, H, false);

            X = F_X;
            Y += H;
            
            //Header of table
            W = (currentPrintFields[0].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
            // The column title row is a fixed 60 units high. Columns 1 and 6, at 4 and 5 percent
            // wide, are drawn with printCenterVretically.
            H = 60;
            doc.Graphics.FillRectangle(fillBrush, new Rectangle(X,Y,W,H));
            printCenter(currentPrintFields[0].title, currentPrintFields[0].titleFont, X, Y, W, H, true);

            X += W;
            W = (currentPrintFields[1].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
            doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
            printCenterVretically("تشخيص", PrintFontClass.fontListTitle, X, Y, W, H, true);
            X += W;

            printFields pf;
            // Covers columns 2 to 5; columns 0, 1 and 6 are drawn outside the loop.
            for (int iii = 2; iii < currentPrintFields.Length - 1; iii++)
            {
                pf = currentPrintFields[iii];
                W = (pf.fieldPercent * paperType.Width) / FOOTER_HEIGHT;
                doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
                printCenter(Functions.GetFarsiText(pf.title), pf.titleFont, X, Y, W, H, true);
                X += W;
            }

            W = (currentPrintFields[6].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
            doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
            printCenterVretically("روزنامه شماره", PrintFontClass.fontListTitle, X, Y, W, H, true);

            // The carried-in balance is shown as a positive amount plus a mark. The creditor mark
            // appears when creditor exceeds debtor, the debtor mark when debtor exceeds creditor,
            // and no mark when they are equal. E.g. creditor 700 and debtor 1000 give 300 with the
            // debtor mark.
            string determin = "";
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
            string str2 = creditorRemain.ToString();
            // A zero balance prints as a blank cell rather than 0.
            if (str2.Equals("0")) str2 = "";

            // Carried-forward row: balance, mark, creditor and debtor sums from the constructor, a
            // caption in the description column, and empty date and document cells. On a first
            // page with zero sums the amount cells come out blank.
            X = F_X;            
            Y += H;
            W = (currentPrintFields[0].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");            
            printRight(Functions.GetFarsiText(Functions.SeparateNumber(str2)), currentPrintFields[0].dataFont, X, Y, W, H, true);
            X += W;
            W = (currentPrintFields[1].fieldPercent * paperType.Width) / FOOTER_HEIGHT;            
            printRight(determin, currentPrintFields[4].dataFont, X, Y, W, H, true);
            X += W;
            W = (currentPrintFields[2].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
            str2 = prePageCreditorSum.ToString();
            if (str2.Equals("0")) str2 = "";
            printRight(Functions.GetFarsiText(Functions.SeparateNumber(str2)), currentPrintFields[2].dataFont, X, Y, W, H, true);
            X += W;
            W = (currentPrintFields[3].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
            str2 = prePageDebtorSum.ToString();
            if (str2.Equals("0")) str2 = "";
            printRight(Functions.GetFarsiText(Functions.SeparateNumber(str2)), currentPrintFields[3].dataFont, X, Y, W, H, true);
            X += W;
            W = (currentPrintFields[4].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
            determin = "منقول از صفحه قبل";
            printCenter(determin, currentPrintFields[4].dataFont, X, Y, W, H, true);
            X += W;
            W = (currentPrintFields[5].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
            printCenter("", PrintFontClass.fontListText, X, Y, W, H, true);
            X += W;
            W = (currentPrintFields[6].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
            printCenter("", PrintFontClass.fontListText, X, Y, W, H, true);
        }

        //Print the content part of page.
        public override void printContent()
        {
            // Every page reruns the full query for the account and year, ordered by document
            // number then row order, and uses rowIndex to find where it starts. If that order
            // differed between pages, rows would be skipped or repeated.
            db.TableName = "docs INNER JOIN DocRowsTemp ON docs.docId= DocRowsTemp.docId";
            db.SelectedFields = "docs.title AS docTitle, docs.docNo, docs.issueDate, DocRowsTemp.*";

            string condition, farsiText;
            // The filter selects this account's rows within the given fiscal year.
            condition = "(accountId=" + accountId + ")AND(docs.fiscalYearId=" + fiscalYearId + ")";
            db.Condition = condition;
            db.OrderBy = "docs.docNo, DocRowsTemp.rowOrder";
            // Moves below the carried-forward row drawn by printHeader, using the H it left.
            Y += H;
            DataTable t = db.LoadRecords();
            if (db.IsEmptyTable(t))
                return;
            
            DataRow row = null;
            //neccesaary to keep track of count
            //and adding it to Y
            //Some times H must be double            
            int count = 0;
            long issueDate = 0;
            // Runs only on the first page (rowIndex 0) and only when the report starts after the
            // fiscal year start. All rows dated before startDate are then folded into the sums and
            // shown as one opening-balance row instead of individually.
            if (rowIndex == 0 && startDate> fiscalYearStartDate)            
            {
                row = t.Rows[rowIndex];
                issueDate = Convert.ToInt64(row["issueDate"].ToString());
                // Stops at the first row dated on or after startDate, or when rows run out. If
                // every row is earlier, rowIndex ends at the row count and the loop below prints
                // nothing.
                while (issueDate < startDate && rowIndex < t.Rows.Count)
                {
                    // A row adds its debtor amount when its creditor text is "0", and its creditor
                    // amount when its debtor text is "0"; a row with both non-zero adds to neither
                    // sum. Example: rows with debtor 500 then creditor 200 give debtor 500,
                    // creditor 200, and a balance of 300 with the debtor mark.
                    if (row["creditor"].ToString().Equals("0"))
                    {
                        prePageDebtorSum += Convert.ToInt64(row["debtor"].ToString());
                    }
                    else if (row["debtor"].ToString().Equals("0"))
                    {
                        prePageCreditorSum += Convert.ToInt64(row["creditor"].ToString());
                    }
                    rowIndex++;
                    if (rowIndex < t.Rows.Count)
                    {
                        row = t.Rows[rowIndex];
                        issueDate = Convert.ToInt64(row["issueDate"].ToString());
                    }
                }

                //Prints before rows, and set some values            
                long remain = prePageCreditorSum - prePageDebtorSum;
                string determin = "";
                if (prePageCreditorSum > prePageDebtorSum)
                {
                    determin = "بس";
                }
                else if (prePageCreditorSum < prePageDebtorSum)
                {
                    remain = prePageDebtorSum - prePageCreditorSum;
                    determin = "بد";
                }

                X = F_X;
                W = (currentPrintFields[0].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
                H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");
                farsiText = remain.ToString();
                if (farsiText.Equals("0")) farsiText = "";
                printRight(Functions.GetFarsiText(Functions.SeparateNumber(farsiText)), currentPrintFields[0].dataFont, X, Y, W, H, true);
                X += W;
                W = (currentPrintFields[1].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
                printRight(determin, currentPrintFields[4].dataFont, X, Y, W, H, true);
                X += W;
                W = (currentPrintFields[2].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
                farsiText = prePageCreditorSum.ToString();
                if (farsiText.Equals("0")) farsiText = "";
                printRight(Functions.GetFarsiText(Functions.SeparateNumber(farsiText)), currentPrintFields[2].dataFont, X, Y, W, H, true);
                X += W;
                W = (currentPrintFields[3].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
                farsiText = prePageDebtorSum.ToString();
                if (farsiText.Equals("0")) farsiText = "";
                printRight(Functions.GetFarsiText(Functions.SeparateNumber(farsiText)), currentPrintFields[3].dataFont, X, Y, W, H, true);
                X += W;
                W = (currentPrintFields[4].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
                determin = "مانده از قبل";
                printCenter(determin, currentPrintFields[4].dataFont, X, Y, W, H, true);
                X += W;
                W = (currentPrintFields[5].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
                printCenter("", PrintFontClass.fontListText, X, Y, W, H, true);
                X += W;
                W = (currentPrintFields[6].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
                printCenter("", PrintFontClass.fontListText, X, Y, W, H, true);
                Y += H;
            }
            X = F_X;
            // Height of one list-text line, kept for comparison with each row's H.
            int textheight = H;
            
            //prints other info
            int xx=0;
            for (int index = rowIndex; index < t.Rows.Count; index++)
            {
                H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");
                row = t.Rows[index];
                // The first row dated after endDate ends the report: rowIndex jumps to the row
                // count, so hasMoreRow becomes false.
                if (Convert.ToInt64(row["issueDate"].ToString()) > endDate)
                {
                    rowIndex = t.Rows.Count;
                    break;
                }
                row = PrintManagment.RepairDataRow(row);
                count++;
                if (H == 2 * textheight) count++;
                // Uses the same debtor/creditor rule as the opening-balance loop, so each printed
                // row updates the running sums before its balance cell is filled.
                if (row["creditor"].ToString().Equals("0"))
                {
                    prePageDebtorSum += Convert.ToInt64(row["debtor"].ToString());
                }
                else if (row["debtor"].ToString().Equals("0"))
                {
                    prePageCreditorSum += Convert.ToInt64(row["creditor"].ToString());
                }
                string determin = "";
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
                
                string[] text;
                foreach (printFields fields in currentPrintFields)
                {
                    farsiText = "";
                    W = (fields.fieldPercent * paperType.Width) / FOOTER_HEIGHT;                    
                    // Balance and mark come from the running sums; every other column reads the
                    // row by fieldName.
                    if (fields.fieldName.Equals("determin"))
                    {
                        farsiText = determin;
                    } else if(fields.fieldName.Equals("creditorRemain")){
                        farsiText = creditorRemain.ToString();
                    }else if (fields.fieldName.Equals("creditor"))
                    {
                        farsiText = row["creditor"].ToString();
                    }            
                    else if(fields.fieldName.Equals("debtor"))
                    {
                        farsiText = row["debtor"].ToString();
                    }                    
                    else
                    {
                        farsiText = row[fields.fieldName].ToString();
                    }
                    if (fields.isDateField)
                    {
                        farsiText = DateTimeManager.ChangeDate(Convert.ToInt64(farsiText));
                    }
                    if (fields.isDateField)
                    {
                        farsiText = DateTimeManager.ChangeDate(Convert.ToInt64(row[fields.fieldName].ToString()));
                    }

                    // Zero values print blank, and every cell then passes through SeparateNumber
                    // and GetFarsiText.
                    if (farsiText.Equals("0")) farsiText = "";
                    farsiText = Functions.SeparateNumber(farsiText);
                    farsiText = Functions.GetFarsiText(farsiText);                    
                    if (fields.fieldName.Equals("docTitle"))
                    {
                        // The description wraps to 10 units less than its column width; other
                        // cells wrap to the full width. SpliteText returns the lines that
                        // printRight draws.
                        text = PrintManagment.SpliteText(fields.dataFont, farsiText, W - 10);
                    }
                    else
                    {
                        text = PrintManagment.SpliteText(fields.dataFont, farsiText, W);
                    }

                    printRight(text, fields.dataFont, X, Y, W, H, true);
                    X += W;
                }                
                Y += H;
                xx += H/25;
                rowIndex++;
                // Looks ahead at the next row, so a date past endDate ends the report on this page
                // instead of opening an empty next page.
                if (rowIndex < t.Rows.Count)
                {
                    row = t.Rows[rowIndex];
                    issueDate = Convert.ToInt64(row["issueDate"].ToString());
                    if (issueDate > endDate)
                        rowIndex = t.Rows.Count;
                }
                // Four conditions end the page: the xx budget, the next row past endDate, Y
                // reaching paperHeight - F_Y - FOOTER_HEIGHT, or count hitting a multiple of
                // GeneralBookMaxRow. E.g. with a limit of 20 the page stops once count reaches 20.
                if (xx >= ZalroNex.Properties.Settings.Default.GeneralBookMaxRow)
                {
                    break;
                }
                if (issueDate > endDate)
                {
                    break;
                }
                if (Y >= (paperHeight - F_Y - FOOTER_HEIGHT))
                {
                    break;
                }
                    
                if (count % ZalroNex.Properties.Settings.Default.GeneralBookMaxRow == 0)
                {
                    break;
                }                
            }

            // Once no rows remain, rowIndex returns to 0, so a later printContent on the same
            // instance starts again from the first row with the opening-balance step.
            hasMoreRow = rowIndex < t.Rows.Count;
            if (!hasMoreRow)
            {
                rowIndex = 0;
            }
        }

        //Prints the footer and sum of all creditor and debtors.
        public override void printFooter()
        {            
            H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");
            string determin = "";
            // The totals row uses the same positive-balance-plus-mark rule as the carried row, and
            // its cells are shaded.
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
            string str = creditorRemain.ToString();
            if (str.Equals("0")) str = "";

            X = F_X;            
            W = (currentPrintFields[0].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
            doc.Graphics.FillRectangle(fillBrush,new Rectangle(X,Y,W,H));
            printRight(Functions.GetFarsiText(Functions.SeparateNumber(str)), currentPrintFields[0].dataFont, X, Y, W, H, true);
            X += W;
            W = (currentPrintFields[1].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
            doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
            printRight(determin, currentPrintFields[1].dataFont, X, Y, W, H, true);
            X += W;
            W = (currentPrintFields[2].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
            str = prePageCreditorSum.ToString();
            if (str.Equals("0")) str = "";
            doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
            printRight(Functions.GetFarsiText(Functions.SeparateNumber(str)), currentPrintFields[2].dataFont, X, Y, W, H, true);
            X += W;
            W = (currentPrintFields[3].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
            str = prePageDebtorSum.ToString();
            if (str.Equals("0")) str = "";
            doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
            printRight(Functions.GetFarsiText(Functions.SeparateNumber(str)), currentPrintFields[3].dataFont, X, Y, W, H, true);
            X += W;
            W = (currentPrintFields[4].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
            // On the last page the caption marks a grand total and the sums are zeroed after being
            // printed. Otherwise the caption marks a carry to the next page, and the sums stay for
            // getPrePageDebtorSum and getPrePageCreditorSum.
            if (!hasMoreRow)
            {
                str = "جمع کل";
                prePageCreditorSum = 0;
                prePageDebtorSum = 0;
            }
            else
            {
                str = "نقل به صفحه بعد";
            }
            printCenter(str, PrintFontClass.fontListText, X, Y, W, H, false);
            
            Y += H;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
            X = F_X;
            // The currency note reuses W from the description column.
            printCenter("مبالغ به ريال مي باشند", PrintFontClass.fontAllText, X, Y, W, H, false);            

            Y += 2 * H;
            W = paperType.Width / 5;
            X = F_X;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");

            int countSign=0;
            // Signers are looked up by endDate. countSign is filled by reference and splits the
            // paper width, e.g. a width of 800 with 4 signers gives 200 per signer.
            SchoolAccounting.BasicTablesManager btManager = new SchoolAccounting.BasicTablesManager();
            common.SignerClass signer = btManager.GetSigners(this.endDate, ref countSign);
            
            if (signer != null)
            {
                W = this.paperType.Width / countSign;
                // Each signer with a non-empty name gets a cell with the post above the name. X
                // advances only for printed signers, so the cells close up.
                if (!signer.Name1.Equals(""))
                {
                    this.printCenter(signer.Post1, PrintFontClass.fontSigner, X, Y, W, H, false);
                    this.printCenter(signer.Name1, PrintFontClass.fontSigner, X, Y + H, W, H, false);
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

        //return true if there is more page of data.       
        public override bool hasNextPage()
        {
            // Closes the connection kept open since the constructor once no rows remain; it stays
            // open while pages continue.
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
        #endregion

        #region Accesor Methods

        public long getPrePageDebtorSum()
        {
            return prePageDebtorSum;
        }

        public long getPrePageCreditorSum()
        {
            return prePageCreditorSum;
        }

        /// <summary>
        /// getLastRowIndex and getRowIndex both return rowIndex, the first row for the next page,
        /// or 0 after the last page.
        /// </summary>
        public int getLastRowIndex()
        {
            return rowIndex;
        }

        public bool hasOtherRow()
        {
            return hasMoreRow;
        }

        public int getRowIndex()
        {
            return rowIndex;
        }

        public void setAccountId(long accountId)
        {
            this.accountId = accountId;
        } 
        #endregion
    }
}
