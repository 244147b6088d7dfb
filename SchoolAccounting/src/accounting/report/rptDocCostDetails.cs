/*
 * Prints a cost-document list from a grid's rows, one page at a time, with a header, a five-column
 * table and a footer that holds the total and the signer block. The base print manager calls
 * printHeader, printContent and printFooter, and uses hasNextPage to decide whether another page
 * follows. The fields X, Y, W and H carry the drawing position and the current cell size from one
 * of these methods to the next. printRowIndex and debtorSum keep their values across pages, so
 * each page resumes at the next unprinted row and its footer shows the running total so far.
 */
using System;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using System.Drawing;
using System.Drawing.Printing;
using common;
using Commons.Print;
using Commons;
using SchoolAccounting;
using AccountingEngin;

namespace accounting.report
{
    public class rptDocCostDetails : PrintManager
    {
        /// <summary>
        /// Vertical space kept free below the table rows so the footer and signers still fit on the
        /// page.
        /// </summary>
        private const int FOOTER_HEIGHT = 150;
        private int X, Y, W, H;
        private long docNo;
        private long docId, orgId;
        /// <summary>
        /// Index of the next grid row to read; it carries over between pages.
        /// </summary>
        private int printRowIndex;
        private DataGridView dgv1 = null;
        /// <summary>
        /// Running sum of the amount column over every row printed so far, not only the rows on the
        /// current page.
        /// </summary>
        private long debtorSum = 0;

        public rptDocCostDetails(PrintPageEventArgs doc, long orgId, DataGridView dgv1, long docNo, long docId, PaperTypeClass paperType)
            : base(doc, paperType) 
        {
            this.dgv1 = dgv1;
            this.docNo = docNo;
            this.docId = docId;
            this.orgId = orgId;
            // The column layout has to be built before any header or row is drawn, because both
            // read currentPrintFields.
            createPrintFields();
            printRowIndex = 0;
            debtorSum = 0;
          
        }

        private void createPrintFields()
        {
            // The column percents add up to 20+33+32+10+5 = 100, so the five columns fill the
            // printable width exactly; keep that sum if a column changes.
            currentPrintFields = new printFields[5];

            printFields pf0 = new printFields();
            pf0.fieldName = "amount";
            pf0.fieldPercent = 20;
            pf0.isDateField = false;
            pf0.colOrder = 0;
            pf0.title = "مبلغ";
            currentPrintFields[0] = pf0;

            pf0 = new printFields();
            pf0.fieldName = "detailTitle";
            pf0.fieldPercent = 33;
            pf0.isDateField = false;
            pf0.colOrder = 1;
            pf0.title = "شـــــرح";
            currentPrintFields[1] = pf0;

            pf0 = new printFields();
            pf0.fieldName = "accountTitle";
            pf0.fieldPercent = 32;
            pf0.isDateField = false;
            pf0.colOrder = 2;
            pf0.title = "نام حساب";
            currentPrintFields[2] = pf0;

            pf0 = new printFields();
            pf0.fieldName = "accountCode";
            pf0.fieldPercent = 10;
            pf0.isDateField = false;
            pf0.colOrder = 3;
            pf0.title = "کد حساب";
            currentPrintFields[3] = pf0;

            pf0 = new printFields();
            pf0.fieldName = "rowIndex";
            pf0.fieldPercent = 5;
            pf0.isDateField = false;
            pf0.colOrder = 4;
            pf0.title = "رديف";
            currentPrintFields[4] = pf0;

            for (int i = 0; i < currentPrintFields.Length; i++)
            {
                currentPrintFields[i].titleFont = PrintFontClass.fontListTitle;
                currentPrintFields[i].dataFont = PrintFontClass.fontListText;
            }

            // Only the amount column uses the price font; every other column uses the list text
            // font set in the loop above.
            currentPrintFields[0].dataFont = PrintFontClass.fontPrice;
        }

        public override void printHeader()
        {
            Y = F_Y;

            // When a header image exists it is drawn centered, 160 wide and 80 high, starting 30
            // above F_Y, and then Y moves down 80 so the titles print below it.
            if (MyVariables.HeaderImage != null)
            {
                W = 160;
                X = F_X + (paperType.Width / 2 - (W / 2));
                Y = F_Y - 30;

                doc.Graphics.DrawImage(MyVariables.HeaderImage, new System.Drawing.Rectangle(X, Y, W, W / 2));
                Y = Y + 80;
            }

            X = F_X;
            W = paperType.Width;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontMainTitle, " ");
            printCenter("ليست هزينه هاي آموزشگاه", PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y = Y + H;

            String orgTitle = ZalroNex.Properties.Settings.Default.currentOrgTitle;
            printCenter((Functions.GetFarsiText(orgTitle)), PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y = Y + H;

            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
            String docNoStr = "شماره سند : " + Functions.GetFarsiText(docNo.ToString());
            printRight(docNoStr, PrintFontClass.fontAllText, X, Y, W, H, false);
            Y = Y + H;

            H = PrintManagment.GetTextHeight(PrintFontClass.fontListTitle, " ");
            H = H * 2;

            foreach (Commons.Print.printFields pf in currentPrintFields)
            {
                // Multiplying before dividing keeps integer precision: on a 800-wide paper the
                // columns are 160, 264, 256, 80 and 40 wide.
                W = pf.fieldPercent * paperType.Width / 100;
                doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
                printCenter(Functions.GetFarsiText(pf.title), pf.titleFont, X, Y, W, H, true);

                X = X + W;
            }

            Y = Y + H;
        }

        public override void printContent()
        {
            if (dgv1 == null)
                return;

            if (dgv1.Rows == null)
                return;

            // Columns are drawn from left to right in colOrder, so amount sits at the left edge
            // and the row number at the right.
            X = F_X;

            int cols = 0;
            for (int i = printRowIndex; i < dgv1.Rows.Count; i++)
            {
                H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");
                DataGridViewRow drv = dgv1.Rows[i];
                cols++;
                printRowIndex++;

                // The last grid row is marked as consumed but is neither printed nor added to the
                // total.
                if (dgv1.Rows.Count == printRowIndex)
                {

                    continue;
                }

                // Separators and other non-digits are removed before parsing. The amount is read
                // from the raw cell before RepairDataRow changes the row.
                debtorSum += Convert.ToInt64(Functions.RemoveNonNumericChar(drv.Cells["amount"].Value.ToString()));

                drv = PrintManagment.RepairDataRow(drv);

                X = F_X;

                String str2;
                int cols2 = 0;
                foreach (Commons.Print.printFields pf in currentPrintFields)
                {
                    W = pf.fieldPercent * paperType.Width / 100;
                    str2 = drv.Cells[pf.fieldName].Value.ToString();
                    // The first column is the amount, so only it gets digit grouping before
                    // conversion to Farsi digits.
                    if (cols2 == 0)
                    {
                        str2 = Functions.SeparateNumber(str2);
                    }

                    str2 = Functions.GetFarsiText(str2);

                    printRight(str2, pf.dataFont, X, Y, W, H, true);

                    X = X + W;
                    cols2++;
                }

                Y = Y + H;

                // After a row moves Y into the footer reserve, the loop stops. printRowIndex
                // already points past that row, so the next page starts at the following row.
                if (Y >= paperHeight - F_Y - FOOTER_HEIGHT)
                {
                    break;
                }
            }
        }

        public override void printFooter()
        {
            X = F_X;
            W = currentPrintFields[0].fieldPercent * paperType.Width / 100;
            // The total row is twice the height of the last content row, because H still holds
            // that row's height here.
            H = H * 2;
            doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
            // The total sits under the amount column, and its label goes in the description column
            // next to it.
            printRight(Functions.GetFarsiText(Functions.SeparateNumber(debtorSum)), currentPrintFields[0].dataFont, X, Y, W, H, true);
            X = X + W;

            W = currentPrintFields[1].fieldPercent * paperType.Width / 100;

            printLeft("جمع كل", currentPrintFields[1].dataFont, X, Y, W, H, true);

            Y = Y + H;
            X = F_X;
           
            W = 250;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
            printCenter("مبالغ به ريال مي باشند", PrintFontClass.fontAllText, X, Y, W, H, false);

            // The continuation note appears only when rows remain, using the same check the page
            // loop relies on.
            if (hasNextPage())
            {
                Y = Y + H;
                X = F_X;
                W = 250;

                printCenter("ادامه در صفحه بعد", PrintFontClass.fontAllText, X, Y, W, H, false);
            }

            Y = Y + 2 * H;
            W = paperType.Width / 5;
            X = F_X;


            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");

            //قسمت امضا
            BasicTablesManager btm = new BasicTablesManager();
            DocManager docM = new DocManager();
            // The document is loaded again by its id so that its issue date can pick the signers
            // in effect on that date.
            common.docClass docData = docM.getDoc(docId);

            int columnsNo = 0;
            SignerClass signs = btm.GetSigners(docData.issueDate, ref columnsNo);

            if (signs != null)
            {
                // Each signer slot is the page width divided by the column count returned by
                // GetSigners. A signer with an empty name is skipped and does not move X, so the
                // remaining signers close up to the left.
                W = paperType.Width / columnsNo;
                if (!signs.Name1.Equals(""))
                {
                    printCenter(signs.Post1, PrintFontClass.fontSigner, X, Y, W, H, false);
                    printCenter(signs.Name1, PrintFontClass.fontSigner, X, Y + H, W, H, false);

                    X = X + W;
                }

                if (!signs.Name2.Equals(""))
                {
                    printCenter(signs.Post2, PrintFontClass.fontSigner, X, Y, W, H, false);
                    printCenter(signs.Name2, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                    X = X + W;
                }
                if (!signs.Name3.Equals(""))
                {
                    printCenter(signs.Post3, PrintFontClass.fontSigner, X, Y, W, H, false);
                    printCenter(signs.Name3, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                    X = X + W;
                }

                if (!signs.Name4.Equals(""))
                {
                    printCenter(signs.Post4, PrintFontClass.fontSigner, X, Y, W, H, false);
                    printCenter(signs.Name4, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                    X = X + W;
                }
                if (!signs.Name5.Equals(""))
                {
                    printCenter(signs.Post5, PrintFontClass.fontSigner, X, Y, W, H, false);
                    printCenter(signs.Name5, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                    X = X + W;
                }
            }
        }

        public override bool hasNextPage()
        {
            // Rows remain only while printRowIndex is below the row count. printContent advances
            // it, so this turns false once the last row has been consumed.
            if (dgv1 == null)
                return false;

            if (dgv1.Rows == null)
                return false;

            if (printRowIndex >= dgv1.Rows.Count)
                return false;

            return true;
        }
    }
}
