/*
 * Prints cash-payment receipts from a DataTable in which each student's payment rows are expected
 * to sit next to each other, giving every student their own receipt that may span several pages.
 * The overridden printHeader, printContent and printFooter share the fields printRowIndex,
 * CurrentStudentId, PaySum and rowInd, so they must run in that order for each page. The header
 * starts a new student when CurrentStudentId is zero, and the content clears it again when that
 * student's rows run out. The footer reads the same flag to decide whether to print the total.
 * hasNextPage keeps pages coming until every row is printed.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using Commons;
using accounting;
using Commons.Print;
namespace accounting.report
{
    public class rptNaghdiResid : PrintManager
    {
        /// <summary>
        /// Vertical space kept free at the page bottom so the footer's total line fits below the
        /// last content row.
        /// </summary>
        const int FOOTER_HEIGHT = 100;
        DataTable data;
        int X, Y, W, H;
        /// <summary>
        /// Index of the next DataTable row to print; it carries over from one page to the next.
        /// </summary>
        int printRowIndex;
        /// <summary>
        /// Row number shown in the receipt, counted per student; it restarts at 1 only when a new
        /// student begins, so it keeps counting on continuation pages.
        /// </summary>
        int rowInd = 1;
        /// <summary>
        /// Sum of Amount over the current student's whole run of rows, computed up front in
        /// printHeader so the header and footer can show it before all rows are printed.
        /// </summary>
        long PaySum = 0;
        StudentTeacherManagment.StudentClass student = null;
        /// <summary>
        /// Zero means the previous student's rows are finished, so the next header must load a new
        /// student and recompute PaySum.
        /// </summary>
        long CurrentStudentId = 0;
        string schoolName = "";
        public rptNaghdiResid(PrintPageEventArgs doc,string schoolName,
            DataTable data, PaperTypeClass paperType)
            : base(doc, paperType)
        {
            this.data = data;
            this.schoolName = schoolName;
            printRowIndex = 0;
            createPrintFields();
        }
        /// <summary>
        /// create print Fileds
        /// </summary>
        void createPrintFields()
        {
            // Five columns whose fieldPercent values add up to 100 (22+28+22+22+6), so together
            // they fill the paper width; they are laid out from the left in array order.
            currentPrintFields = new printFields[5];
            printFields pf = new printFields();
            //Amount
            pf.fieldName = "Amount";
            pf.fieldPercent =22;
            pf.isDateField = false;
            pf.colOrder = 0;
            pf.title = "مبلغ";

            currentPrintFields[0] = pf;

            //AccountNo
            pf = new printFields();
            pf.fieldName = "AccountNo";
            pf.fieldPercent = 28;
            pf.isDateField = false;
            pf.colOrder = 1;
            pf.title = "شماره حساب";
            currentPrintFields[1] = pf;

            //fishNo
            pf = new printFields();
            pf.fieldName = "FishNo";
            pf.fieldPercent = 22;
            pf.isDateField = false;
            pf.colOrder = 2;
            pf.title = "شماره فيش";
            currentPrintFields[2] = pf;

            //PayDate
            pf = new printFields();
            pf.fieldName = "PayDate";
            pf.fieldPercent = 22;
            pf.isDateField = false;
            pf.colOrder = 3;
            pf.title = "تاريخ";
            currentPrintFields[3] = pf;

            //rowI
            pf = new printFields();
            pf.fieldName = "rowIndex";
            pf.fieldPercent =6;
            pf.isDateField = false;
            pf.colOrder = 4;
            pf.title = "رديف";
            currentPrintFields[4] = pf;

            for (int i = 0; i < currentPrintFields.Length; i++)
            {
                currentPrintFields[i].titleFont = PrintFontClass.fontListTitle;
                currentPrintFields[i].dataFont = PrintFontClass.fontListText;
            }
            // The Amount and FishNo columns use the price font, replacing the list-text font set
            // in the loop above.
            currentPrintFields[0].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[2].dataFont = PrintFontClass.fontPrice;
        }


        #region printHeader

        public override void printHeader()
        {
            Y = F_Y;


            if (common.MyVariables.HeaderImage != null)
            {
                W = 160;
                // Centres the image; for example, with a paper width of 800 it gives X = F_X + 400
                // - 80 = F_X + 320.
                X = F_X + (paperType.Width / 2 - (W / 2));
                Y = F_Y - 30;
                doc.Graphics.DrawImage(common.MyVariables.HeaderImage, new Rectangle(X, Y, W, W / 2));
                // The image is 160 by 80 and starts 30 above F_Y, so the title starts at F_Y + 50.
                Y += 80;
            }

            // Skipped on continuation pages of the same student, so the student, the total and the
            // row numbering carry over; it requires printRowIndex to point at an existing row.
            if (CurrentStudentId == 0)
            {
                rowInd = 1;
                PaySum = 0;
                CurrentStudentId = System.Convert.ToInt64(data.Rows[printRowIndex]["StudentId"].ToString());
                student = StudentTeacherManagment.CF.GetStudentSimple(CurrentStudentId);
                // Sums from the current row forward and stops at the first row with a different
                // StudentId, so only this contiguous run counts toward PaySum.
                for (int i = printRowIndex; i < data.Rows.Count; i++)
                {
                    if (CurrentStudentId == System.Convert.ToInt64(data.Rows[i]["StudentId"].ToString()))
                    {
                        PaySum += System.Convert.ToInt64(data.Rows[i]["Amount"].ToString());
                    }
                    else
                    {
                        break;
                    }
                }
            }

            H = PrintManagment.GetTextHeight(PrintFontClass.fontMainTitle, " ");
            W = paperType.Width;
            X = F_X ;

            printCenter("رسيد پرداخت نقدي", PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;
            printLeft("تاريخ چاپ رسيد : "+ 
                Functions.GetFarsiText(DateTimeManager.ChangeDate(DateTimeManager.GetNowDateLong())),
                PrintFontClass.fontAllText, X, Y, W, H, false);
            printCenter(schoolName, PrintFontClass.fontMainTitle, X, Y, W, H, false);

            Y += H;
            X = F_X;
            printLeft("جمع کل پرداختي:" + Functions.GetFarsiText(Functions.SeparateNumber(PaySum)),
                PrintFontClass.fontAllText, X, Y, W, H, false);
            printCenter("نام و نام خانوادگي:" + student.FirstName + " " + student.LastName, 
                PrintFontClass.fontAllText, X, Y, W, H, false);
            printRight("شماره دانش آموزي :" + Functions.GetFarsiText(student.ID.ToString()), 
                PrintFontClass.fontAllText, X, Y, W, H, false);

            Y += H;

            Y += H;

            printRight("ليست پرداخت هاي انجام شده ", PrintFontClass.fontAllText, X, Y, W, H, false);
            Y += H;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontListTitle, " ");
            // Column titles get a double-height shaded band.
            H *= 2;
            foreach (printFields pf in currentPrintFields)
            {
                // Integer division sets the width; for example, with a paper width of 800 the
                // Amount column gets 22*800/100 = 176.
                W = pf.fieldPercent * paperType.Width / 100;
                doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
                printCenter(Functions.GetFarsiText(pf.title), pf.titleFont, X, Y, W, H, true);
                X += W;
            }
            Y += H;
        }

        #endregion



        #region printContent

        public override void printContent()
        {
            X = F_X;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");

            // Counts the rows printed on this page only, for the 15-row cap below.
            int rec = 0;
            while (printRowIndex < data.Rows.Count)
            {
                DataRow dr = data.Rows[printRowIndex];
                X = F_X;

                W = currentPrintFields[0].fieldPercent * paperType.Width / 100;
                String price = dr["Amount"].ToString();
                // A zero amount is printed as an empty cell instead of a formatted number.
                if (price.Equals("0"))
                    price = "";
                else
                    price = Functions.GetFarsiText(Functions.SeparateNumber(System.Convert.ToInt64(price)));
                printRight(price, currentPrintFields[0].dataFont, X, Y, W, H, true);
                X += W;

                W = currentPrintFields[1].fieldPercent * paperType.Width / 100;
                if (dr["AccountNo"] == null) dr["AccountNo"] = "";
                printRight(Functions.GetFarsiText(dr["AccountNo"].ToString()),
                    currentPrintFields[1].dataFont, X, Y, W, H, true);
                X += W;

                W = currentPrintFields[2].fieldPercent * paperType.Width / 100;
                if (dr["FishNo"] == null) dr["FishNo"] = "";
                printRight(Functions.GetFarsiText(dr["FishNo"].ToString()),
                    currentPrintFields[2].dataFont, X, Y, W, H, true);
                X += W;

                W = currentPrintFields[3].fieldPercent * paperType.Width / 100;
                printRight(Functions.GetFarsiText(DateTimeManager.ChangeDate(
                    System.Convert.ToInt64(dr["PayDate"].ToString()))),
                    currentPrintFields[3].dataFont, X, Y, W, H, true);
                X += W;

                W = currentPrintFields[4].fieldPercent * paperType.Width / 100;
                printRight(Functions.GetFarsiText(rowInd.ToString()), currentPrintFields[4].dataFont, X, Y, W, H, true);
                X += W;

                Y += H;
                rec++;
                rowInd++;
                printRowIndex++;
                // Checks the next row after advancing. If it belongs to another student, the
                // method returns right away so that student starts on a fresh page with its own
                // header.
                if (printRowIndex < data.Rows.Count)
                {
                    if (CurrentStudentId != System.Convert.ToInt64(data.Rows[printRowIndex]["StudentId"].ToString()))
                    {
                        CurrentStudentId = 0;
                        return;
                    }
                }
                else
                {
                    // The last row of the table also ends the current student, so the footer
                    // prints the total.
                    CurrentStudentId = 0;
                }
                //if we can't have another row break
                if (rec == 15)
                    break;
                // Stops once Y reaches the area kept for the footer, even if fewer than 15 rows
                // were printed.
                if (Y >= (paperHeight - F_Y - FOOTER_HEIGHT))
                    break;
            }
        }

        #endregion



        #region printFooter

        public override void printFooter()
        {
            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");

            // The total is printed only on the last page of a student's receipt, after
            // printContent has cleared CurrentStudentId. It appears under the Amount column, with
            // the label in the AccountNo column, both in shaded double-height cells.
            if (CurrentStudentId ==0)
            {
                X = F_X;
                W = currentPrintFields[0].fieldPercent * paperType.Width / 100;
                H *= 2;
                doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
                printRight(Functions.GetFarsiText(Functions.SeparateNumber(PaySum)),
                    PrintFontClass.fontPrice, X, Y, W, H, true);
                X += W;

                W = currentPrintFields[1].fieldPercent * paperType.Width / 100;
                doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
                printRight("جمع کل", PrintFontClass.fontPrice, X, Y, W, H, true);

                Y += H;

                Y += H;
            }

            X = F_X;
            W = paperType.Width;


        }

        #endregion




        /// <summary>
        /// True while any row remains unprinted, whether it belongs to a continuing student or a
        /// new one.
        /// </summary>
        public override bool hasNextPage()
        {
            if (printRowIndex < data.Rows.Count)
                return true;
            return false;
        }


    }
}
