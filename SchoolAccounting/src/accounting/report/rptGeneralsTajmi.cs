/*
 * Prints a one-page ledger list for a single account from the DocRowsTemp table, one row per
 * rowOrder: 0 is the opening entry, 13 the closing entry, and the values in between are months.
 * printHeader draws the title block, the account number and name, and a shaded column header row.
 * printContent loads the account's rows ordered by rowOrder and prints each one with a running
 * balance. printFooter prints the grand totals and the signers. printContent fills the creditorSum
 * and debtorSum fields and printFooter reads them, so the content pass must run first on the same
 * instance.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using Commons.Print;
using System.Drawing;
using System.Drawing.Printing;
using common;
using Commons;
using accounting;
using AccountingEngin;
using SchoolAccounting;

namespace accounting.report
{
    /// <summary>
    /// گزارش ليست اسناد تجميعي
    /// </summary>
    public class rptGeneralsTajmi : Commons.Print.PrintManager   
    {
        private string SchoolName = "";
        /// <summary>
        /// Used as the divisor that turns each column's fieldPercent into a width: width =
        /// fieldPercent * paperType.Width / 100.
        /// </summary>
        private const int FOOTER_HEIGHT = 100;

        private long fiscalYearId;      

        /// <summary>
        /// Drawing cursor and current cell size, shared by all three print methods: printContent
        /// starts from the Y and H that printHeader leaves, and printFooter continues from the Y
        /// that printContent leaves.
        /// </summary>
        private int X;
        private int Y;
        private int W;
        private int H;

        private long accountId;

        /// <summary>
        /// Cumulative totals over every row printed so far. Nothing in this class clears them, so
        /// they keep growing across content passes on the same instance.
        /// </summary>
        private long creditorSum = 0;
        private long debtorSum = 0;

        private Commons.DBAccess db;

        private long fiscalYearStartDate;
        /// <summary>
        /// When true, the journal number column shows rowOrder + 1 instead of rowOrder.
        /// </summary>
        private bool hasFirst = false;

       
        public rptGeneralsTajmi(PrintPageEventArgs doc ,String SchoolName, int fiscalYearId, long accountId, bool hasFirst, PaperTypeClass paperType)
            :base(doc , paperType)
        {
            this.hasFirst = hasFirst;

            this.SchoolName = SchoolName;
            this.db = DBAccess.GetDB();

            this.db.KeepConnection = true;
            this.fiscalYearId = fiscalYearId;
            this.accountId = accountId;
            // Uses the fiscal year given by the fiscalYearId argument.
            this.fiscalYearStartDate = FiscalYears.getFiscalYearStartDate(fiscalYearId);
            
           
            // The columns must exist before any print method runs, because the header, content and
            // footer all read widths and fonts from currentPrintFields.
            createPrintFields();
          

        }

        /// <summary>
        /// Defines seven columns from left to right, and their percentages 14+4+14+14+38+11+5 add
        /// up to 100, so they fill the paper width up to integer rounding. printHeader and
        /// printFooter address these columns by index, so reordering them changes which header and
        /// total lands in which column.
        /// </summary>
        private void createPrintFields()
        {
            currentPrintFields = new printFields[7];
          
            printFields pf = new printFields();
            pf.fieldName = "creditorRemain";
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

            int i;
            for (i = 0; i < currentPrintFields.Length; i++)
            {
                currentPrintFields[i].titleFont = PrintFontClass.fontListTitle;
                currentPrintFields[i].dataFont = PrintFontClass.fontListText;
            }
            // The remainder, creditor and debtor columns use the price font and the date column
            // the date font; the rest keep the list font set in the loop above.
            currentPrintFields[0].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[2].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[3].dataFont = PrintFontClass.fontPrice;

            currentPrintFields[5].dataFont = PrintFontClass.fontDate;

          
        }

        /// <summary>
        /// ايجاد سر سطرهاي صفحه
        /// </summary>
        public override void printHeader()
        {
           // When there is a header image, it is drawn centred at 160x80 starting 30 units above
           // F_Y, and Y then moves down 80, so the titles start at F_Y + 50.
           Y = F_Y;
            if (MyVariables.HeaderImage != null)
            {
                W = 160;
                X = F_X + paperType.Width / 2 - W / 2;
                Y = F_Y - 30;
                this.doc.Graphics.DrawImage(MyVariables.HeaderImage, new Rectangle(X, Y, W, W / 2));
                Y += 80;
            }
            H = PrintManagment.GetTextHeight(PrintFontClass.fontMainTitle , " ");
            X = F_X;
            W = paperType.Width;
            base.printCenter("دفتر كل", PrintFontClass.fontMainTitle, X, Y, W, H, false);           
            Y += H;            
            String Title = SchoolName;
            base.printCenter(Functions.GetFarsiText(Title), PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;           
            // Looks up the account by accountId; its ID is printed at the left and its title at
            // the right of the same line.
            common.AccountClass acc = AccountingEngin.Accounts.getAccountById(accountId);
            base.printLeft ("شماره :  " + Functions.GetFarsiText(acc.ID.ToString()), PrintFontClass.fontMainTitle, X, Y, W, H, false);
            base.printRight("حساب :  " + Functions.GetFarsiText(acc.title), PrintFontClass.fontMainTitle, X, Y, W, H, false);
            X = F_X;
            Y += H;
            // Example: with a paper width of 800, column 0 is 14 * 800 / 100 = 112 units wide. The
            // header row has a fixed height of 60, and printContent adds this H to Y to step below
            // the row.
            W = (currentPrintFields[0].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
            H = 60;
            doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
            base.printCenter(currentPrintFields[0].title, currentPrintFields[0].titleFont, X, Y, W, H, true);
            X += W;

            // The two narrow columns (4% and 5%) get fixed labels printed with
            // printCenterVretically instead of their field titles; the loop below draws only
            // columns 2 to 5.
            W = (currentPrintFields[1].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
            doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
            base.printCenterVretically("تشخيص", PrintFontClass.fontListTitle, X, Y, W, H, true);
            X += W;
            int i;
            for (i = 2; i < currentPrintFields.Length - 1; i++) 
            {
                printFields pf = currentPrintFields[i];
                W = (pf.fieldPercent * paperType.Width) / FOOTER_HEIGHT;
                doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
                base.printCenter(Functions.GetFarsiText(pf.title), pf.titleFont, X, Y, W, H, true);
                X += W;
            }

            W = (currentPrintFields[6].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
            doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
            base.printCenterVretically("روزنامه شماره", PrintFontClass.fontListTitle, X, Y, W, H, true);
        }

        /// <summary>
        /// ايجاد محتواي صفحه
        /// </summary>
        public override void printContent()
        {
            string strData = "";
            db.TableName = "DocRowsTemp";
            // accountId is a long and is concatenated directly into the filter text.
            String Condition = "(accountId=" + accountId + ")";
            db.Condition = Condition;
            db.OrderBy = "rowOrder";
            // Moves below the 60-unit header row before the query runs, so this step happens even
            // when no rows come back.
            Y += H;
            DataTable dt = db.LoadRecords();
            // With no rows nothing is printed and the sums keep their previous values, so on a
            // fresh instance the footer totals come out blank.
            if (db.IsEmptyTable(dt)) return; 

            int i = 0;
            int rowCount = 0;
            DataRow dr = null;
            X = F_X;
            int hh = H;
            int j = 0;
            for(i = 0; i < dt.Rows.Count; i++)
            {
                H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");
                dr = dt.Rows[i];
                dr = PrintManagment.RepairDataRow(dr);
                rowCount++;
                if (H == 2 * hh) rowCount++;
                // The sums are cumulative, so each row's remainder shows the balance after that
                // row. Example: creditor 500 and debtor 0 gives a remainder of 500 with the
                // creditor-side mark; a next row with debtor 800 makes the sums 500 and 800, so
                // the remainder is 800 - 500 = 300 with the debtor-side mark. Equal sums leave the
                // remainder at 0 and the mark empty.
                creditorSum += Convert.ToInt64(dr["creditor"].ToString());
                debtorSum += Convert.ToInt64(dr["debtor"].ToString());
                string strDeterm = "";
                long creditorRemain = creditorSum - debtorSum;
                if (creditorSum > debtorSum)
                {
                    strDeterm = "بس";
                }
                else if (creditorSum < debtorSum)
                {

                    creditorRemain = debtorSum - creditorSum;
                    strDeterm = "بد";
                }
                
                X = F_X;
                // Columns are filled in currentPrintFields order. strData is not cleared between
                // columns, so any column added here must be given a value by one of the branches
                // below, or it prints the previous column's text.
                foreach (printFields pf in currentPrintFields)
                {
                    W = (pf.fieldPercent * paperType.Width) / FOOTER_HEIGHT;
                    int rowOrder = Convert.ToInt32(dr["rowOrder"].ToString());
                    if (pf.fieldName.Equals("determin"))
                    {
                        strData = strDeterm;
                    }
                    else if (pf.fieldName.Equals("creditorRemain"))
                    {
                        strData = creditorRemain.ToString();
                    }
                    else if (pf.fieldName.Equals("creditor") || pf.fieldName.Equals("debtor"))
                    {
                        strData = dr[pf.fieldName].ToString();

                    }

                    // For rowOrder 0 and 13 the date is the fiscal year's start or end date. Other
                    // rowOrders are treated as month numbers, and the TajmiMahianeAsnadDate
                    // setting picks the day: 0 gives the month end, 1 the middle, and any other
                    // value the start.
                    if (pf.isDateField)
                    {
                        if (rowOrder == 0)
                        {
                            strData = Commons.DateTimeManager.ChangeDate(FiscalYears.getFiscalYearStartDate(fiscalYearId));
                        }
                        else if (rowOrder == 13)
                        {
                            strData = Commons.DateTimeManager.ChangeDate(FiscalYears.getFiscalYearEndDate(fiscalYearId));
                            
                        }
                        else
                        {
                            if (ZalroNex.Properties.Settings.Default.TajmiMahianeAsnadDate == 0)
                            {
                                strData = Commons.DateTimeManager.ChangeDate(common.CF.GetMonthEndDate(rowOrder));
                            }
                            else if (ZalroNex.Properties.Settings.Default.TajmiMahianeAsnadDate == 1)
                            {
                                strData = Commons.DateTimeManager.ChangeDate(common.CF.GetMonthMiddleDate(rowOrder));
                            }
                            else
                            {
                                strData = Commons.DateTimeManager.ChangeDate(common.CF.GetMonthStartDate(rowOrder));
                            }
                        }
                       
                    }
                    else if (pf.fieldName.Equals("docTitle"))
                    {
                        if (rowOrder == 0)
                        {
                            strData = "سند افتتاحيه";
                        }
                        else if (rowOrder == 13)
                        {
                            strData = "سند اختتاميه";
                            
                        }
                        else
                        {
                            // The TajmiMahianeAsnadTitle setting is a template in which every "mm"
                            // is replaced by the month name for this rowOrder.
                            strData = ZalroNex.Properties.Settings.Default.TajmiMahianeAsnadTitle.Replace("mm", common.CF.GetMonthName(rowOrder));
                        }
                    }
                    else if (pf.fieldName.Equals("docNo"))
                    {
                        // Example: rowOrder 3 prints journal number 4 when hasFirst is set, and 3
                        // otherwise.
                        if (hasFirst)
                        {
                            strData = Convert.ToString(rowOrder + 1);
                        }
                        else
                        {
                            strData = rowOrder.ToString();
                        }
                    }     
                    else
                    {
                        // The remainder, mark, creditor and debtor columns reach this branch: a
                        // zero amount is left blank, and any other value gets thousands separators
                        // from SeparateNumber.
                        if (strData.Equals("0")) strData = "";
                        if(!strData.Equals("")) strData = Functions.SeparateNumber(strData);
                    }
                   
                    strData = Functions.GetFarsiText(strData);
                    String[] str;
                    if (pf.fieldName.Equals("docTitle"))
                    {
                        // The description column wraps its text 10 units narrower than its cell;
                        // every other column wraps at the full cell width.
                        str = PrintManagment.SpliteText(pf.dataFont  , strData, W - 10);
                    }
                    else
                    {
                        str = PrintManagment.SpliteText(pf.dataFont, strData, W );
                    }
                    

                    base.printRight(str, pf.dataFont, X, Y, W, H, true);
                    X += W;
                }
                // Each row moves Y down by one list-font line, with no check against the page
                // bottom; together with hasNextPage returning false, the whole list prints on one
                // page.
                Y += H;
                j += H /25;
            }

        }
        /// <summary>
        /// ايجاد پاصفحه
        /// </summary>
        public override void printFooter()
        {
            H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");

            String strDeterm = "";
            // Computes the final balance by the same rule as each content row, using the totals
            // that printContent left behind.
            long creditorRemain = creditorSum - debtorSum;
            if (creditorSum > debtorSum)
            {
                strDeterm = "بس";
            }
            else if (creditorSum < debtorSum)
            {

                creditorRemain = debtorSum - creditorSum;
                strDeterm = "بد";
            }
            int YFirst;
           

         

            String str = creditorRemain.ToString();
            if (str.Equals("0")) str = "";
            // The totals row is twice the list-font height, and each amount is drawn in a one-line
            // box that starts half a line down (YFirst = Y + H/2) to centre it vertically.
            // Example: with a 20-unit line the row is 40 tall and the text spans 10 to 30 inside
            // it.
            int YY = H;
            YFirst = Y + H / 2;
            H *= 2;

            X = F_X;
            W = (currentPrintFields[0].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
            base.printRight( "", currentPrintFields[1].dataFont, X, Y, W, H, true);
            doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
            // X + 1 and W - 2 keep the amount text one unit inside each edge of the shaded cell.
            base.printRight(Functions.GetFarsiText(Functions.SeparateNumber(str)), currentPrintFields[0].dataFont, X + 1, YFirst, W-2, YY, false);
            X += W;
            W = (currentPrintFields[1].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
            doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
            base.printRight(strDeterm, currentPrintFields[1].dataFont, X, Y, W, H, true);
            X += W;
            W = (currentPrintFields[2].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
            str = creditorSum.ToString();
            if (str.Equals("0")) str = "";
            base.printRight("", currentPrintFields[1].dataFont, X, Y, W, H, true);
            doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
            base.printRight(Functions.GetFarsiText(Functions.SeparateNumber(str)), currentPrintFields[2].dataFont, X + 1, YFirst, W-2, YY, false);

            X += W;
            W = (currentPrintFields[3].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
            str = debtorSum.ToString();
            if (str.Equals("0")) str = "";
            base.printRight("", currentPrintFields[1].dataFont, X, Y, W, H, true);
            doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
            base.printRight(Functions.GetFarsiText(Functions.SeparateNumber(str)), currentPrintFields[3].dataFont, X + 1, YFirst, W-2, YY, false);
            X += W;
            W = (currentPrintFields[4].fieldPercent * paperType.Width) / FOOTER_HEIGHT;

            bool hasNext = false;
            str = "جمع کل";
            hasNext = true;
            // The total label uses the description column's width, and that same W is kept for the
            // note on the next line, which starts from the left margin.
            base.printCenter(str, PrintFontClass.fontListText, X, Y, W, H ,false);
            Y += H;
            
            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
            X = F_X;
            
            base.printCenter("مبالغ به ريال مي باشند", PrintFontClass.fontAllText, X, Y, W, H, false);

           
      
            if (!hasNext) return; 
            Y += 2 * H;
            W = paperType.Width / 5;
            X = F_X;

            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
            BasicTablesManager bt = new BasicTablesManager();
            int btCount = 0;
            // Signers are looked up by the fiscal year's end date, and btCount comes back through
            // the ref parameter to set each signer's column width. When there is no signer record,
            // the footer ends here.
            SignerClass sc = bt.GetSigners(FiscalYears.getFiscalYearEndDate(fiscalYearId), ref btCount);         
            if (sc == null) return; 


            W = paperType.Width / btCount;
            // Each signer with a non-empty name takes the next column, with the post above the
            // name; empty names are skipped without leaving a gap.
            if (!sc.Name1.Equals(""))
            {
                base.printCenter(sc.Post1, PrintFontClass.fontSigner, X, Y, W, H, false);
                base.printCenter(sc.Name1, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                X += W;
            }
            if (!sc.Name2.Equals(""))
            {
                base.printCenter(sc.Post2, PrintFontClass.fontSigner, X, Y, W, H, false);
                base.printCenter(sc.Name2, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                X += W;
            }
            if (!sc.Name3.Equals(""))
            {
                base.printCenter(sc.Post3, PrintFontClass.fontSigner, X, Y, W, H, false);
                base.printCenter(sc.Name3, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                X += W;
            }
            if (!sc.Name4.Equals(""))
            {
                base.printCenter(sc.Post4, PrintFontClass.fontSigner, X, Y, W, H, false);
                base.printCenter(sc.Name4, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                X += W;
            }
            if (!sc.Name5.Equals(""))
            {
                base.printCenter(sc.Post5, PrintFontClass.fontSigner, X, Y, W, H, false);
                base.printCenter(sc.Name5, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                X += W;
            }
        }
        /// <summary>
        /// آيا صفحه بعد داريم
        /// </summary>
        /// <returns></returns>
        public override bool hasNextPage()
        {
            // The report is always a single page; printContent prints every row in one pass.
            return false;
        }
        /// <summary>
        /// تنظيم نوع حساب
        /// </summary>
        /// <param name="accountId">كد حساب</param>
        public void setAccountId(long accountId)
        {
            // Changes the account used by later header lookups and content queries. The running
            // sums are not reset, so they still include any earlier content pass.
            this.accountId = accountId;
        }
    }
}
