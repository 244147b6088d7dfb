/*
 * Prints a paginated list of paid salaries for one month, with one row per record in the supplied
 * DataTable. The constructor defines six columns, which are laid out left to right from Amount to
 * the row number. The print cycle calls printHeader, printContent and printFooter in that order,
 * and they share the X, Y, W and H drawing cursor: each method starts from the Y the previous one
 * left behind. printRowIndex, rowInd and PaySum persist across pages, so hasNextPage can tell the
 * printer whether rows remain.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;
using System.Data;
using Commons;
using Commons.Print;

namespace accounting.report
{
    public class rptSalaryPaymentedList : PrintManager
    {
        /// <summary>
        /// Serves two roles: it is the divisor that turns each column's fieldPercent into a pixel
        /// width, and it is the space kept free at the bottom of each page for the footer.
        /// </summary>
        const int FOOTER_HEIGHT = 100;

        DataTable data;
        string month;

        int X, Y;
        int W, H;
        /// <summary>
        /// Index of the next DataTable row to draw. It carries over between pages, so each page
        /// resumes where the last one stopped.
        /// </summary>
        int printRowIndex = 0;

        /// <summary>
        /// Row number shown in the first (rightmost) column. It starts at 1 and keeps counting
        /// across pages.
        /// </summary>
        int rowInd = 1;
        /// <summary>
        /// Running total of Amount for every row drawn so far. The footer prints it.
        /// </summary>
        long PaySum = 0;

        public rptSalaryPaymentedList(PrintPageEventArgs doc, DataTable data,string month, PaperTypeClass paperType)
            : base(doc, paperType)
        {
            this.data = data;
            this.month = month;
            printRowIndex = 0;
            createPrintFields();
        }


        private void createPrintFields()
        {
            // The six fieldPercent values (18+22+19+18+18+5) add up to 100, so the columns fill
            // the full paper width. Array order sets the drawing order from left to right.
            currentPrintFields = new printFields[6];

            printFields p = new printFields();
            p.fieldName = "Amount";
            p.fieldPercent = 18;
            p.isDateField = false;
            p.colOrder = 0;
            p.title = "مبلغ";
            currentPrintFields[0] = p;

            p = new printFields();
            p.fieldName = "AccountNo";
            p.fieldPercent = 22;
            p.isDateField = false;
            p.colOrder = 1;
            p.title = "شماره حساب";
            currentPrintFields[1] = p;

            p = new printFields();
            p.fieldName = "BankName";
            p.fieldPercent = 19;
            p.isDateField = false;
            p.colOrder = 2;
            p.title = "بانک-شعبه";
            currentPrintFields[2] = p;

            p = new printFields();
            p.fieldName = "LastName";
            p.fieldPercent = 18;
            p.isDateField = false;
            p.colOrder = 2;
            p.title = "نام خانوادگي";
            currentPrintFields[3] = p;

            p = new printFields();
            p.fieldName = "FirstName";
            p.fieldPercent = 18;
            p.isDateField = false;
            p.colOrder = 3;
            p.title = "نام";
            currentPrintFields[4] = p;

            p = new printFields();
            p.fieldName = "rowIndex";
            p.fieldPercent = 5;
            p.isDateField = false;
            p.colOrder = 4;
            p.title = "رديف";
            currentPrintFields[5] = p;

            for (int i = 0; i < currentPrintFields.Length; i++)
            {
                currentPrintFields[i].titleFont = PrintFontClass.fontListTitle;
                currentPrintFields[i].dataFont = PrintFontClass.fontListText;
            }

            // The Amount and BankName columns print their data in the price font instead of the
            // list text font.
            currentPrintFields[0].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[2].dataFont = PrintFontClass.fontPrice;
        }

        public override void printHeader()
        {
            H = PrintManagment.GetTextHeight(PrintFontClass.fontMainTitle, " ");
            Y = F_Y;

            // When a header image is set, it is drawn 160 wide and 80 tall, centred, starting 30
            // above the top margin. Y then moves 80 down, so the titles begin 50 below F_Y.
            if (common.MyVariables.HeaderImage != null)
            {
                W = 160;
                X = F_X + ((paperType.Width / 2) - (W / 2));
                Y = F_Y - 30;

                doc.Graphics.DrawImage(common.MyVariables.HeaderImage, new Rectangle(X, Y, W, W / 2));
                Y += 80;
            }

            W = paperType.Width;
            X = F_X;


            printCenter("ليست حقوق پرداخت شده : " + month + " ماه",
                    PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;

            printCenter(StudentTeacherManagment.STVariables.CurrentOrgName,
                PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;

            W /= 2;
            X = F_X;


            // Header cells are twice the height of one line of the column-title font.
            H = PrintManagment.GetTextHeight(PrintFontClass.fontListTitle, " ");
            H *= 2;

            foreach (printFields pf in currentPrintFields)
            {
                // Each width is percent × paper width / 100. For example, a paper width of 800
                // gives the Amount column 18 × 800 / 100 = 144.
                W = (pf.fieldPercent * paperType.Width) / FOOTER_HEIGHT;

                doc.Graphics.FillRectangle(fillBrush,
                    new Rectangle(X, Y, W, H));

                printCenter(Commons.Functions.GetFarsiText(pf.title),
                            pf.titleFont, X, Y, W, H, true);
                X += W;
            }

            Y += H;
        }
        public override void printContent()
        {
            X = F_X;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");

            int ctr = 0;
            // Draws rows until the table is exhausted or the page is full. printRowIndex is not
            // reset here, so later pages continue from the same row.
            while (printRowIndex < data.Rows.Count)
            {
                DataRow dr = data.Rows[printRowIndex];

                // The amount is added before any drawing. Convert.ToInt64 throws a FormatException
                // if the Amount value is not a whole number.
                PaySum += Convert.ToInt64(dr["Amount"].ToString());

                X = F_X;
                W = currentPrintFields[0].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                string amountText = dr["Amount"].ToString();
                // An amount of exactly "0" is left blank but still counts (as zero) toward PaySum.
                // Any other amount gets digit-group separators.
                if (amountText.Equals("0"))
                    amountText = "";
                else
                    amountText = Functions.GetFarsiText(Functions.SeparateNumber(Convert.ToInt64(amountText)));
                printRight(amountText
                    , currentPrintFields[0].dataFont, X, Y, W, H, true);
                X += W;



                W = currentPrintFields[1].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                printRight(Functions.GetFarsiText(dr["AccountNo"].ToString())
                            , currentPrintFields[1].dataFont, X, Y, W, H, true);
                X += W;


                W = currentPrintFields[2].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                printRight(Functions.GetFarsiText(dr["BankName"].ToString())
                            , currentPrintFields[2].dataFont, X, Y, W, H, true);
                X += W;


                W = currentPrintFields[3].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                printRight(Functions.GetFarsiText(dr["LastName"].ToString())
                    , currentPrintFields[3].dataFont, X, Y, W, H, true);
                X += W;

                W = currentPrintFields[4].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                printRight(Functions.GetFarsiText(dr["FirstName"].ToString())
                    , currentPrintFields[4].dataFont, X, Y, W, H, true);
                X += W;

                W = currentPrintFields[5].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                printRight(Functions.GetFarsiText(rowInd.ToString())
                            , currentPrintFields[5].dataFont, X, Y, W, H, true);
                X += W;


                Y += H;
                ctr++;
                rowInd++;
                printRowIndex++;

                // Stops the page once Y reaches the bottom margin plus the reserved footer band.
                // For example, with paperHeight 1100 and F_Y 50, drawing stops at Y ≥ 950. The row
                // just drawn is already counted, so the next page starts with the following row.
                if (Y >= paperHeight - F_Y - FOOTER_HEIGHT)
                    return;
            }
        }
        /// <summary>
        /// Draws the total under the Amount column and its label under AccountNo, at the Y where
        /// printContent stopped. The total includes every row drawn up to this page, not only the
        /// rows on this page.
        /// </summary>
        public override void printFooter()
        {
            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");

            X = F_X;
            W = currentPrintFields[0].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            H *= 2;
            doc.Graphics.FillRectangle(fillBrush,
               new Rectangle(X, Y, W, H));

            printRight(Functions.GetFarsiText(Functions.SeparateNumber(PaySum)), PrintFontClass.fontPrice,
                        X, Y, W, H, true);

            X += W;

            W = currentPrintFields[1].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            doc.Graphics.FillRectangle(fillBrush,
               new Rectangle(X, Y, W, H));

            printRight("جمع کل", PrintFontClass.fontPrice, X, Y, W, H, true);

            X += W;
        }
        /// <summary>
        /// Returns true while printRowIndex has not passed the last row, which asks for another
        /// page.
        /// </summary>
        public override bool hasNextPage()
        {
            if (printRowIndex < data.Rows.Count)
                return true;

            return false;
        }
    }
}
