/*
 * Prints the transaction list of one account as a paginated table on a PrintManager page: the
 * constructor fixes the columns, then printHeader, printContent and printFooter draw each page,
 * and hasNextPage tells the caller whether rows remain. The methods share the X, Y, W and H fields
 * as a drawing cursor, so they must run in header, content, footer order. Each pass of
 * printContent resumes at rowIndex and advances it. On the page after the last row the footer also
 * prints the signers.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;

using Commons.Print;
using Commons;

namespace accounting.report
{
    public class rptAccountTransactions : PrintManager
    {
        private int X = 0;
        private int Y = 0;
        private int W = 0;
        private int H = 0;
        /// <summary>
        /// Identifier printed with the account title in the header; it is not used to filter
        /// dtData.
        /// </summary>
        private long accountId;
        private string accountTitle;
        /// <summary>
        /// Index of the next dtData row to print. It persists between pages and is never reset, so
        /// one instance prints the table once.
        /// </summary>
        private int rowIndex;

        String SchoolName = "";
        DataTable dtData = null;
        String BoolTitle = "";
        /// <summary>
        /// Besides the footer reserve, this value is the divisor that turns a column's fieldPercent
        /// into a pixel width.
        /// </summary>
        private const int FOOTER_HEIGHT = 100;

        /// <summary>
        /// Takes the rows already loaded in dtData. Nothing is queried here.
        /// </summary>
        public rptAccountTransactions(PrintPageEventArgs doc, String SchoolName, String BoolTitle, long accountId, string accountTitle, DataTable dtData, PaperTypeClass paperType)
            : base(doc, paperType)
        {
            this.accountId = accountId;
            this.accountTitle = accountTitle;
            this.SchoolName = SchoolName;
            this.dtData = dtData;
            this.BoolTitle = BoolTitle;
            createPrintFields();
        }


        /// <summary>
        /// Builds seven columns in print order. Their fieldPercent values are 14+4+14+14+38+11+5
        /// and sum to 100, so a row spans the paper width less integer truncation. Index positions
        /// matter, because the methods below address columns 0, 1, 2, 3, 5 and 6 directly.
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

           


            // Every column first gets the list fonts. The amount and date columns are then
            // overridden below.
            for (int i = 0; i < currentPrintFields.Length; i++)
            {
                currentPrintFields[i].titleFont = PrintFontClass.fontListTitle;
                currentPrintFields[i].dataFont = PrintFontClass.fontListText;
            }
            currentPrintFields[0].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[2].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[3].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[5].dataFont = PrintFontClass.fontDate;
            
        }



        /// <summary>
        /// Draws the optional header image, the book title, the school name, and a line with the
        /// account number on the left and the title on the right. It then draws the shaded
        /// column-title row. Y is left at the top of that row, not below it.
        /// </summary>
        public override void printHeader()
        {
            this.Y = this.F_Y;
            // With an image, the block is 160 px wide and 80 px tall, centred and raised 30 px
            // above F_Y. Y then moves 80 px down from that raised point.
            if (common.MyVariables.HeaderImage != null)
            {
                W = 160;
                X = F_X + (paperType.Width / 2 - W / 2);
                Y = F_Y - 30;
                this.doc.Graphics.DrawImage(common.MyVariables.HeaderImage, new Rectangle(X, Y, W, W / 2));
                Y += 80;
            }

            H = PrintManagment.GetTextHeight(PrintFontClass.fontMainTitle, " ");
            X = F_X;
            W = paperType.Width;
            this.printCenter(BoolTitle, PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;

            String title = SchoolName;
            this.printCenter(Functions.GetFarsiText(title), PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;


            this.printLeft("شماره :  " + Functions.GetFarsiText(accountId.ToString()), PrintFontClass.fontMainTitle, X, Y, W, H, false);
            this.printRight("حساب :  " + Functions.GetFarsiText(accountTitle), PrintFontClass.fontMainTitle, X, Y, W, H, false);

            X = F_X;
            Y += H;

            // Column width = percent × paper width / 100. For example, with a 700 px paper the
            // first column (14%) is 14 × 700 / 100 = 98 px.
            W = currentPrintFields[0].fieldPercent * this.paperType.Width / FOOTER_HEIGHT;
            // The title row is a fixed 60 px. printContent reads this H back as its first step.
            H=60;
            doc.Graphics.FillRectangle(this.fillBrush, new Rectangle(X, Y, W, H));
            this.printCenter(currentPrintFields[0].title, currentPrintFields[0].titleFont, X, Y, W, H,true);    
            X += W;

            // Columns 1 and 6 are narrow (4% and 5%), so their captions are drawn with
            // printCenterVretically instead of their title fields.
            W = currentPrintFields[1].fieldPercent * this.paperType.Width / FOOTER_HEIGHT;
            doc.Graphics.FillRectangle(this.fillBrush, new Rectangle(X, Y, W, H));
            this.printCenterVretically("تشخيص", PrintFontClass.fontListTitle, X, Y, W, H,true);    
            X += W;


            // Covers columns 2 through 5 only. The last column is drawn after the loop.
            for (int i = 2; i < currentPrintFields.Length - 1; i++)
            {
                printFields field = currentPrintFields[i];
                W = field.fieldPercent * this.paperType.Width / FOOTER_HEIGHT;
                doc.Graphics.FillRectangle(this.fillBrush, new Rectangle(X, Y, W, H));
                this.printCenter(Functions.GetFarsiText(field.title), field.titleFont, X, Y, W, H,true);
                X += W;
            }


            W = currentPrintFields[6].fieldPercent * this.paperType.Width / FOOTER_HEIGHT;
            doc.Graphics.FillRectangle(this.fillBrush, new Rectangle(X, Y, W, H));
            this.printCenterVretically("روزنامه شماره", PrintFontClass.fontListTitle, X, Y, W, H,true);    
        }



        /// <summary>
        /// Prints rows from rowIndex until the page's usable height or the configured row limit is
        /// reached. The last table row is drawn differently from the others.
        /// </summary>
        public override void printContent()
        {
            // H still holds the 60 px title-row height from printHeader, so this steps Y below the
            // column titles.
            Y += H;//fot title
            String strValue;
            int Row = 0;
            DataRow Dr = null;

            X = F_X;


            // Captures that 60 px title height. A row counts twice toward the row limit only when
            // the list text height equals exactly twice this value.
            int MaxDeterminH = H;
            for (int i = rowIndex; i < dtData.Rows.Count; i++)
            {

                H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");

                Dr = dtData.Rows[i];
                Dr = PrintManagment.RepairDataRow(Dr);
                if (H == 2 * MaxDeterminH) Row++;

                X = F_X;

                int colNumber=currentPrintFields.Length;
                bool visibleBorderBoot=true;
                // The last table row prints only the first five columns. They sit in a shaded,
                // borderless band of height 2H, centred by H/2 of padding above and below.
                if (rowIndex == dtData.Rows.Count - 1)
                {
                    colNumber=5;
                    for (int k = 0; k < colNumber; k++)
                    {
                        W = currentPrintFields[k].fieldPercent * this.paperType.Width / FOOTER_HEIGHT;
                        doc.Graphics.FillRectangle(this.fillBrush, new Rectangle(X, Y, W, H*2));
                        this.printRight("", currentPrintFields[k].dataFont, X, Y, W, H*2,true); 
                        X += W;
                    }
                    
                    Y += H/2;
                    X = F_X;
                    visibleBorderBoot=false;
                }

                for (int i2 = 0; i2 < colNumber; i2++)
                {
                    printFields field = currentPrintFields[i2];
                    W = field.fieldPercent * this.paperType.Width / FOOTER_HEIGHT;
                    // A value of "0" prints as blank. Any other non-empty value goes through
                    // SeparateNumber and then Farsi digit conversion, and this includes the date
                    // and description columns.
                    strValue = Dr[field.fieldName].ToString();
                    if (strValue.Equals("0")) strValue = "";

                    if (!strValue.Equals("")) strValue = Functions.SeparateNumber(strValue);
                    strValue = Functions.GetFarsiText(strValue);
                    string[] SplitedString;
                    // The description is wrapped 10 px narrower than its column. Other columns
                    // wrap at full width.
                    if (field.fieldName.Equals("docTitle"))
                    {
                        SplitedString = PrintManagment.SpliteText(field.dataFont,strValue, W -10 );
                    }
                    else
                    {
                        SplitedString = PrintManagment.SpliteText(field.dataFont,strValue, W );
                    }

                    this.printRight(SplitedString, field.dataFont, X, Y, W, H,visibleBorderBoot);
                    X += W;
                }

                if (rowIndex == dtData.Rows.Count - 1)
                {
                    Y += H/2;

                }
                Y += H;
                rowIndex++;
                Row++;
                // Stops when Y crosses the footer reserve (paper height − F_Y − 100). It also
                // stops every GeneralBookMaxRow rows counted by Row, whichever comes first.
                // rowIndex has already advanced, so the next page resumes after this row.
                if (Y >= paperHeight - this.F_Y - FOOTER_HEIGHT) break;
                if (Row % ZalroNex.Properties.Settings.Default.GeneralBookMaxRow == 0)
                    break;

            }
        }

        /// <summary>
        /// Prints the currency note at the current Y. The note uses whatever W the content loop
        /// left, which is the width of the last column drawn.
        /// </summary>
        public override void printFooter()
        {
            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
            X = F_X;


            this.printCenter("مبالغ به ريال مي باشند", PrintFontClass.fontAllText, X, Y, W, H,false);

            
            // Signers appear only on the page that finished the data, that is, when rowIndex has
            // reached the row count.
            if (!hasNextPage())
            {
                Y += 2 * H;
                W = paperType.Width / 5;
                X = F_X;

                H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");

                SchoolAccounting.BasicTablesManager m = new SchoolAccounting.BasicTablesManager();
                int SignerCount = 0;
                // Signers are looked up by the end date of the fiscal year stored in the current
                // settings.
                common.SignerClass signers = m.GetSigners(AccountingEngin.FiscalYears.getFiscalYearEndDate(ZalroNex.Properties.Settings.Default.currentFiscalYearId), ref SignerCount);
                if (signers != null)
                {
                    // The paper width is split evenly by SignerCount. Each signer whose name is
                    // non-empty gets its post with the name below it, from left to right.
                    W = paperType.Width / SignerCount;
                    if (!signers.Name1.Equals(""))
                    {
                        this.printCenter(signers.Post1, PrintFontClass.fontSigner, X, Y, W, H,false);
                        this.printCenter(signers.Name1, PrintFontClass.fontSigner, X, Y + H, W, H,false);
                        X += W;
                    }


                    if (!signers.Name2.Equals(""))
                    {
                        this.printCenter(signers.Post2, PrintFontClass.fontSigner, X, Y, W, H,false);
                        this.printCenter(signers.Name2, PrintFontClass.fontSigner, X, Y + H, W, H,false);
                        X += W;
                    }

                    if (!signers.Name3.Equals(""))
                    {
                        this.printCenter(signers.Post3, PrintFontClass.fontSigner, X, Y, W, H,false);
                        this.printCenter(signers.Name3, PrintFontClass.fontSigner, X, Y + H, W, H,false);
                        X += W;
                    }

                    if (!signers.Name4.Equals(""))
                    {
                        this.printCenter(signers.Post4, PrintFontClass.fontSigner, X, Y, W, H,false);
                        this.printCenter(signers.Name4, PrintFontClass.fontSigner, X, Y + H, W, H,false);
                        X += W;
                    }

                    if (!signers.Name5.Equals(""))
                    {
                        this.printCenter(signers.Post5, PrintFontClass.fontSigner, X, Y, W, H,false);
                        this.printCenter(signers.Name5, PrintFontClass.fontSigner, X, Y + H, W, H,false);
                        X += W;
                    }
                }

            }
        }

        /// <summary>
        /// Returns true while rows remain unprinted. The caller uses it to request another page.
        /// </summary>
        public override Boolean hasNextPage()
        {
            return rowIndex < dtData.Rows.Count;
        }

    }
}
