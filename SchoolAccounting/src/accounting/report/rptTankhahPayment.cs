/*
 * Prints, page by page, the rows of a DataGridView as columns of amount, description, date,
 * document number and row number. printRowIndex holds the next row to print, so each printContent
 * call resumes where the last page stopped, and hasNextPage reports whether any rows remain.
 * debtorSum adds up the amounts of rows that have a document number and is not reset after
 * construction. Each footer therefore shows the running total up to the last row printed, plus a
 * continuation note while rows remain.
 */
using System;
using System.Windows.Forms;
using Commons.Print;
using System.Drawing;
using System.Drawing.Printing;
using common;
using Commons;
using accounting;
using AccountingEngin;

namespace accounting.report
{
    /// <summary>
    /// گزارش ليست شرح هزينه هاي تنخواه
    /// </summary>
    public class rptTankhahPayment : Commons.Print.PrintManager
    {
        /// <summary>
        /// Divisor that turns column percentages into widths. The percentages 20+45+20+10+5 add up
        /// to 100; for example, on a paper width of 800 the amount column is 20 * 800 / 100 = 160.
        /// </summary>
        private const int FOOTER_HEIGHT = 100;

        private DataGridView dgv1 = null;
     
        private int X;
        private int Y;
        private int W;
        private int H;

        private long startDate;
        private long endDate;
   
        /// <summary>
        /// Index of the next grid row to print. It advances once per printed row and persists
        /// between pages on this instance.
        /// </summary>
        private int printRowIndex;
        private long debtorSum = 0;

        /// <summary>
        /// سازنده كلاس
        /// </summary>
        /// <param name="doc">کلاس چاپ</param>
        /// <param name="dgv1">جدول نمايش اطلاعات</param>
        public rptTankhahPayment(PrintPageEventArgs doc , DataGridView dgv1 ,long startDate, long endDate, PaperTypeClass paperType)
            :base(doc , paperType)
        {
            this.dgv1 = dgv1;
            this.startDate = startDate;
            this.endDate = endDate;

            createPrintFields();
            printRowIndex = 0;
            debtorSum = 0;
        }

        private void createPrintFields()
        {
            currentPrintFields = new printFields[5];
          
            printFields pf = new printFields();
            pf.fieldName = "amount";
            pf.fieldPercent = 20;
            pf.isDateField = false;
            pf.colOrder = 0;
            pf.title = "مبلغ";
            currentPrintFields[0] = pf;

           

            pf = new printFields();
            pf.fieldName = "title";
            pf.fieldPercent = 45;
            pf.isDateField = false;
            pf.colOrder = 1;
            pf.title = "شــــــــــــرح";
            currentPrintFields[1] = pf;

            pf = new printFields();
            pf.fieldName = "docDate";
            pf.fieldPercent = 20;
            pf.isDateField = false;
            pf.colOrder = 2;
            pf.title = "تاريخ";
            currentPrintFields[2] = pf;

            pf = new printFields();
            pf.fieldName = "docNo";
            pf.fieldPercent = 10;
            pf.isDateField = false;
            pf.colOrder = 3;
            pf.title = "شماره سند";
            currentPrintFields[3] = pf;

            pf = new printFields();
            pf.fieldName = "rowIndex2";
            pf.fieldPercent = 5;
            pf.isDateField = false;
            pf.colOrder = 4;
            pf.title = "رديف";
            currentPrintFields[4] = pf;

            int i;
            for (i = 0; i < currentPrintFields.Length; i++)
            {
                currentPrintFields[i].titleFont = PrintFontClass.fontListTitle;
                currentPrintFields[i].dataFont = PrintFontClass.fontListText;
            }
            currentPrintFields[0].dataFont = PrintFontClass.fontPrice;
            
          
        }

        /// <summary>
        /// ايجاد سر سطرهاي صفحه
        /// </summary>
        public override void printHeader()
        {
            Y = F_Y;
            if (MyVariables.HeaderImage != null)
            {
                W = 160;
                X = F_X + paperType.Width / 2 - W / 2;
                Y = F_Y - 30;
                this.doc.Graphics.DrawImage(MyVariables.HeaderImage, new Rectangle(X, Y, W, W / 2));
                Y += 80;
            }

            X = F_X;
            W = paperType.Width;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontMainTitle," ");
            base.printCenter("ليست هزينه هاي پرداختي از محل تنخواه", PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
            String strDate = "از تاريخ : " + Functions.GetFarsiText(DateTimeManager.ChangeDate(startDate));
            strDate += "            تا تاريخ : " + Functions.GetFarsiText(DateTimeManager.ChangeDate(endDate));
            base.printRight(strDate, PrintFontClass.fontAllText, X, Y, W, H, false);
            Y += H;
            // The column header row is twice the title-font height, and Y ends below it so
            // printContent can start right away.
            H = PrintManagment.GetTextHeight(PrintFontClass.fontListTitle, " ");
            H *= 2;
            foreach (printFields pf in currentPrintFields)
            {
               
                W = (pf.fieldPercent * paperType.Width) / FOOTER_HEIGHT;
                doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
                base.printCenter(Functions.GetFarsiText(pf.title), pf.titleFont, X, Y, W, H, true);
                X += W;
            }
            Y += H;
        }
        /// <summary>
        /// ايجاد محتواي صفحه
        /// </summary>
        public override void printContent()
        {
            // A null grid or rows collection prints nothing, and hasNextPage then also reports no
            // further pages.
            if (this.dgv1 == null) return; 
            if ((this.dgv1.Rows == null)) return; 
            X = F_X;
            string strData = "";
            DataGridViewRow dr;
            int j = 0;
            for (int i = printRowIndex; i < dgv1.Rows.Count; i++) 
            {
                H = PrintManagment.GetTextHeight(PrintFontClass.fontListText , " ");
                dr = dgv1.Rows[i];
                j++;
                printRowIndex++;
                // Only rows with a non-empty docNo count toward the total; RemoveNonNumericChar
                // strips separators from the displayed amount before it is parsed. Rows without a
                // docNo are still printed.
                if (dr.Cells["docNo"].Value != null)
                {
                    if (!dr.Cells["docNo"].Value.ToString().Equals(""))
                    {
                        debtorSum += Convert.ToInt64(Functions.RemoveNonNumericChar(dr.Cells["amount"].Value.ToString()));
                    }
                }
                
                dr = PrintManagment.RepairDataRow(dr);
                X = F_X;
                int k = 0;
                foreach (printFields pf in currentPrintFields)
                {
                    W = (pf.fieldPercent * paperType.Width) / FOOTER_HEIGHT;
                    strData = dr.Cells[pf.fieldName].Value.ToString();
                    // k == 0 is the amount column, the only one that gets thousands separators.
                    if (k == 0)
                    {
                        strData = Functions.SeparateNumber(strData);
                    }
                    strData = Functions.GetFarsiText(strData);
                    // For rows without a docNo the date column text is aligned with printLeft
                    // instead of printRight.
                    if (pf.fieldName.Equals("docDate") && dr.Cells["docNo"].Value.ToString().Equals(""))
                    {
                        base.printLeft(strData, pf.dataFont, X, Y, W, H, true);
                    }
                    else
                    {
                        base.printRight(strData, pf.dataFont, X, Y, W, H, true);
                    }

                    X += W;
                    k++;
                }
                Y += H;
                // Stops once Y reaches the bottom margin minus the 100 units kept for the footer.
                // The check runs after printing, so the row that crosses the line is still
                // printed. Example: with paperHeight 1100 and F_Y 50, printing stops at Y >= 950.
                if (Y >= this.paperHeight - F_Y - FOOTER_HEIGHT)
                    break;
            }
        }
        /// <summary>
        /// ايجاد پاصفحه
        /// </summary>
        public override void printFooter()
        {
            X = F_X;
            W = (currentPrintFields[0].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
            // H is still the list-font height from the last printed row, so the totals row is two
            // lines tall.
            H *= 2;
            doc.Graphics.FillRectangle(this.fillBrush, new Rectangle(X, Y, W, H));
            base.printRight(Functions.GetFarsiText(Functions.SeparateNumber(debtorSum)), currentPrintFields[0].dataFont, X, Y, W, H, true);
            
            X += W;
            W = (currentPrintFields[1].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
            
            base.printLeft("جمع كل", currentPrintFields[1].dataFont, X, Y, W, H, true);
            Y += H;
            X = F_X;
            W = 250;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
            base.printCenter("مبالغ به ريال مي باشند", PrintFontClass.fontAllText, X, Y, W, H, false);
            // The continuation note appears only while printRowIndex has not reached the end of
            // the grid.
            if (this.hasNextPage())
            {
                Y += H;
                X = F_X;
                W = 250;
                base.printCenter("ادامه در صفحه بعد", PrintFontClass.fontAllText, X, Y, W, H, false);               
            }
        }
        /// <summary>
        /// آيا صفحه بعد داريم
        /// </summary>
        /// <returns></returns>
        public override bool hasNextPage()
        {
            // Returns true while rows remain at or after printRowIndex; a null grid or rows
            // collection means there are no further pages.
            if (this.dgv1 == null) return false;
            if ((this.dgv1.Rows == null)) return false;
            if (printRowIndex >= this.dgv1.Rows.Count) return false;
            return true;
        }
        
     
       
    }
}
