/*
 * Prints a single-page bank balance report from the rows already shown in a DataGridView. The page
 * has an optional header image, title lines ending at endDate, a shaded column header, one line
 * per grid row and a closing currency note. The constructor stores the grid and date, then builds
 * the column layout that printHeader and printContent both walk in the same array order, so header
 * cells and data cells line up. The print methods share the X, Y, W, H cursor, and each one
 * continues from the Y the previous one left. hasNextPage always answers false, so every grid row
 * goes on the one page.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using Commons.Print;
using Commons;
using System.Windows.Forms;
namespace accounting.report
{
    public class rptBankRemain : PrintManager
    {
        const int FOOTER_HEIGHT = 150;
        /// <summary>
        /// Drawing cursor shared by all print methods: X and Y are the top-left corner of the next
        /// cell and W and H its size. Each method reassigns them before drawing.
        /// </summary>
        private int X, Y, W, H;
        /// <summary>
        /// Next grid row to print; printContent starts from it and advances it once per printed
        /// row.
        /// </summary>
        private int printRowIndex;
        private DataGridView dgv;
        private long orgId = -1;
        private long endDate = -1;
        public rptBankRemain(PrintPageEventArgs doc,long orgId,DataGridView dgv,long endDate, PaperTypeClass paperType)
            : base(doc, paperType)
        {
            this.orgId = orgId;
            this.dgv = dgv;
            this.endDate = endDate;
            printRowIndex = 0;
            createPrintFields();
        }


        #region

        private void createPrintFields()
        {            
            // Columns run from the left page edge to the right in array order, so AccountRemain is
            // leftmost and rowIndex rightmost. The percents 20+20+20+20+12+8 sum to 100, so a row
            // spans the full paper width.
            currentPrintFields = new printFields[6];
            printFields p;

            p = new printFields();
            p.fieldName = "AccountRemain";
            p.fieldPercent = 20;
            p.isDateField = false;
            p.colOrder = 0;
            p.title = "مانده";
            currentPrintFields[0] = p;

            p = new printFields();
            p.fieldName = "BankNo";
            p.fieldPercent = 20;
            p.isDateField = false;
            p.colOrder = 1;
            p.title = "شماره حساب";
            currentPrintFields[1] = p;

            p = new printFields();
            p.fieldName = "BankBranch";
            p.fieldPercent = 20;
            p.isDateField = false;
            p.colOrder = 2;
            p.title = "شعبه";
            currentPrintFields[2] = p;

            p = new printFields();
            p.fieldName = "BankName";
            p.fieldPercent = 20;
            p.isDateField = false;
            p.colOrder = 3;
            p.title = "نام بانک";
            currentPrintFields[3] = p;

            p = new printFields();
            p.fieldName = "accountCode";
            p.fieldPercent = 12;
            p.isDateField = false;
            p.colOrder = 4;
            p.title = "کد حساب";
            currentPrintFields[4] = p;

            p = new printFields();
            p.fieldName = "rowIndex";
            p.fieldPercent = 8;
            p.isDateField = false;
            p.colOrder = 5;
            p.title = "رديف";
            currentPrintFields[5] = p;

            for (int i = 0; i < currentPrintFields.Length; i++)
            {
                currentPrintFields[i].titleFont = PrintFontClass.fontListTitle;
                currentPrintFields[i].dataFont = PrintFontClass.fontListText;
            }

            // Only AccountRemain, BankNo, BankBranch and BankName switch to the price font;
            // accountCode and rowIndex keep the list font.
            currentPrintFields[0].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[1].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[2].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[3].dataFont = PrintFontClass.fontPrice;
        }

        //Print the header of page.
        public override void printHeader()
        {
            Y = F_Y;

            if (common.MyVariables.HeaderImage != null)
            {
                W = 160;
                // Centres a 160-wide image: on an 800-wide paper X = F_X + 400 - 80 = F_X + 320.
                // The image is 80 high and drawn 30 above F_Y, and Y then moves 80 down to clear
                // it.
                X = F_X + ((paperType.Width / 2) - (W / 2));
                Y = F_Y - 30;
                doc.Graphics.DrawImage(common.MyVariables.HeaderImage, new Rectangle(X, Y, W, W / 2));
                Y += 80;
            }
            X = F_X;
            W = paperType.Width;

            H = PrintManagment.GetTextHeight(PrintFontClass.fontMainTitle, " ");
            printLeft("منتهي به تاريخ :" + Functions.GetFarsiText(DateTimeManager.ChangeDate(endDate)),PrintFontClass.fontDate ,X, Y, W, H, false);
            Y +=H;
            printCenter("مانده حساب(هاي) بانکي", PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y +=H;
            printCenter(ZalroNex.Properties.Settings.Default.currentOrgTitle, PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;            
            //Header of table            
            H = PrintManagment.GetTextHeight(PrintFontClass.fontListTitle, " ");
            // Column title cells are twice the title font height.
            H *= 2;            
            printFields pf;
            foreach (printFields pff in currentPrintFields)
            {
                pf = pff;
                // Integer percent of the paper width, e.g. 20 * 800 / 100 = 160 for the first
                // column. printContent uses the same formula, which keeps data cells under their
                // titles.
                W = (pf.fieldPercent * paperType.Width) / 100;
                doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
                printCenter(Functions.GetFarsiText(pf.title), pf.titleFont, X, Y, W, H, true);
                X += W;
            }
            Y += H;
        }

        //Print the content part of page.
        public override void printContent()
        {
            // With an empty grid the page carries only the header and footer.
            if (dgv.Rows.Count == 0)
                return;

            X = F_X;
            string farsiText;
        
            DataGridViewRow row;            
            for (int index = printRowIndex; index < dgv.Rows.Count; index++)
            {
                H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");
                row = dgv.Rows[index];                
                printRowIndex++;
                X = F_X;                

                foreach (printFields fields in currentPrintFields)
                {                    
                    W = (fields.fieldPercent * paperType.Width) / 100;
                    // Each grid row must have a cell named by every fieldName, and that cell's
                    // Value must be non-null for ToString.
                    farsiText = row.Cells[fields.fieldName].Value.ToString();
                    if (fields.isDateField)
                    {
                        farsiText = DateTimeManager.ChangeDate(Convert.ToInt64(farsiText));
                    }
                    // Only the colOrder 0 column gets digit grouping from SeparateNumber before
                    // GetFarsiText converts the text.
                    if (fields.colOrder == 0)
                    {
                        farsiText = Functions.SeparateNumber(farsiText);                        
                    }
                    farsiText = Functions.GetFarsiText(farsiText);
                    printRight(farsiText, fields.dataFont, X, Y, W, H, true);
                    X += W;
                }
                Y += H;
            }
        }

        //Prints the footer with the currency note.
        public override void printFooter()
        {
            // Starts one text line below the last data row, using the H that printContent left.
            Y += H;
            X = F_X;            
            W = 250;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
            printCenter("مبالغ به ريال مي باشند", PrintFontClass.fontAllText, X, Y, W, H, false);            
        }

        //return true if there is more page of data.       
        public override bool hasNextPage()
        {
            return false;
        } 
        #endregion
    }
}
