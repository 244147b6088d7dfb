/*
 * Prints a paged list of students. Each page gets a header with an optional centred logo, two
 * centred title lines, the teacher, the course title and the group number, and a shaded row of
 * column titles. Below that, each DataTable row becomes one line: ten blank columns, then the
 * name, then a running row number. The constructor sets the twelve column widths as percentages.
 * printHeader leaves the shared X/Y/W/H cursor where printContent carries on, so the header must
 * be drawn before the content on each page.
 */
#region using

using System.Windows.Forms;
using System.Data;
using System.Drawing;
using Commons;
using Commons.Print;
using System.Drawing.Printing;
using common;
using StudentTeacherManagment;

#endregion

namespace accounting.report
{
    public class rptDorehGroupAbsentList : PrintManager
    {
        #region constant

        /// <summary>
        /// Used in two ways: as the 100 that column percentages add up to and are divided by, and
        /// as the bottom margin in pixels that ends a page in printContent.
        /// </summary>
        private const int FOOTER_HEIGHT = 100;
        #endregion

        #region fields

        private DataTable data;
        /// <summary>
        /// Drawing cursor shared by printHeader and printContent; printContent starts from the Y
        /// that printHeader leaves behind.
        /// </summary>
        private int X;
        private int Y;
        private int W;
        private int H;
        /// <summary>
        /// Index of the next DataTable row to print; it is kept between pages so each page picks up
        /// where the previous one stopped.
        /// </summary>
        private int printRowIndex;
        /// <summary>
        /// Printed row number, starting at 1 and never reset, so numbering continues across pages.
        /// </summary>
        private int rowInd = 1;
        string DorehTitle = "";
        string teacher = "";
        int GroupNo = 0;

        #endregion

        #region constructor

        public rptDorehGroupAbsentList(PrintPageEventArgs doc, DataTable data, string DorehTitle, string teacher, int GroupNo
                                        , PaperTypeClass paperType)
            : base(doc, paperType)
        {
            this.data = data;
            this.DorehTitle = DorehTitle;
            this.teacher = teacher;
            this.GroupNo = GroupNo;
            this.printRowIndex = 0;
            this.createPrintFields();
        }

        #endregion

        #region private methods

        private void createPrintFields()
        {
            currentPrintFields = new printFields[12];

            printFields p;
            int temp = 0;
            // The first ten slots are blank columns with no title; integer division gives each one
            // 100 / 14 = 7, so temp reaches 70.
            for (int i = 0; i < currentPrintFields.Length - 2; i++)
            {
                p = new printFields();
                p.fieldName = "Amount" + i;
                p.fieldPercent = FOOTER_HEIGHT / (currentPrintFields.Length + 2);
                p.isDateField = false;
                p.colOrder = 0;
                p.title = "";
                currentPrintFields[i] = p;
                temp += p.fieldPercent;
            }
            p = new printFields();
            p.fieldName = "rowIndex";
            p.fieldPercent = 5;
            p.isDateField = false;
            p.colOrder = 4;
            p.title = "رديف";
            currentPrintFields[currentPrintFields.Length - 1] = p;
            temp += p.fieldPercent;

            p = new printFields();
            p.fieldName = "FirstName";
            // The name column takes whatever width is left, so the widths add up to exactly 100:
            // 100 - (70 + 5) = 25.
            p.fieldPercent = FOOTER_HEIGHT - temp;
            p.isDateField = false;
            p.colOrder = 3;
            p.title = "نام و نام خانوادگي";
            currentPrintFields[currentPrintFields.Length - 2] = p;


            for (int i = 0; i < currentPrintFields.Length; i++)
            {
                currentPrintFields[i].titleFont = PrintFontClass.fontListTitle;
                currentPrintFields[i].dataFont = PrintFontClass.fontListText;
            }
        }

        public override void printHeader()
        {

            H = PrintManagment.GetTextHeight(PrintFontClass.fontMainTitle, " ");
            Y = F_Y;
            if (MyVariables.HeaderImage != null)
            {
                W = 160;
                // Centres a 160 by 80 image; starting 30 above F_Y and then adding 80 puts the
                // title text 50 below F_Y.
                X = F_X + ((paperType.Width / 2) - (W / 2));
                Y = F_Y - 30;
                doc.Graphics.DrawImage(MyVariables.HeaderImage, new Rectangle(X, Y, W, W / 2));
                Y += 80;
            }
            W = paperType.Width;
            X = F_X;
            printCenter("ليست حضور و غياب دانش آموزان", PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;
            printCenter(STVariables.CurrentOrgName, PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;

            W = W / 2;
            X = F_X;


            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
            W = paperType.Width;
            printLeft("مربي : " + teacher, PrintFontClass.fontAllText, X, Y, W, H, false);
            // Drawn on the same line as the teacher, because Y is only advanced afterwards: the
            // teacher sits at the left edge and course and group at the right.
            printRight("دوره : " + DorehTitle + "     گروه : " + Commons.Functions.GetFarsiText(GroupNo.ToString()), PrintFontClass.fontAllText, X, Y, W, H, false);
            Y += H;

            H = PrintManagment.GetTextHeight(PrintFontClass.fontListTitle, " ");
            H *= 2;
            foreach (printFields p in currentPrintFields)
            {
                // Turns percentages into pixels: on a page 800 wide, a 7% column is 56 pixels and
                // the 25% name column is 200.
                W = (p.fieldPercent * paperType.Width) / FOOTER_HEIGHT;
                doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
                printCenter(Functions.GetFarsiText(p.title), p.titleFont, X, Y, W, H, true);
                X += W;
            }
            Y += H;
        }

        public override void printContent()
        {
            X = F_X;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");
            int rowCount = 0;
            while (printRowIndex < data.Rows.Count)
            {
                DataRow dr = data.Rows[printRowIndex];
                X = F_X;
                W = (currentPrintFields[0].fieldPercent * paperType.Width) / FOOTER_HEIGHT;

                for (int i = 0; i < currentPrintFields.Length - 2; i++)
                {
                    W = (currentPrintFields[i].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
                    printRight("", currentPrintFields[i].dataFont, X, Y, W, H, true);
                    X += W;
                }

                W = (currentPrintFields[currentPrintFields.Length - 2].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
                // The name comes from the FLName column of the data, not from a column called
                // FirstName.
                printRight(Functions.GetFarsiText(dr["FLName"].ToString()), currentPrintFields[currentPrintFields.Length - 2].dataFont, X, Y, W, H, true);
                X += W;

                W = (currentPrintFields[currentPrintFields.Length - 1].fieldPercent * paperType.Width) / FOOTER_HEIGHT;
                printRight(Functions.GetFarsiText(rowInd.ToString()), currentPrintFields[currentPrintFields.Length - 1].dataFont, X, Y, W, H, true);
                X += W;
                Y += H;

                rowCount++;
                rowInd++;
                this.printRowIndex++;
                // Ends the page once the cursor reaches the reserved bottom band; the row just
                // drawn has already been counted, so the next page starts with the row after it.
                if ((Y) >= (paperHeight - F_Y - FOOTER_HEIGHT))
                    return;
            }
        }
        /// <summary>
        /// Nothing is drawn in the reserved bottom band.
        /// </summary>
        public override void printFooter()
        {

        }

        public override bool hasNextPage()
        {
            // True while unprinted rows remain; an empty table returns false straight away.
            if (printRowIndex < data.Rows.Count)
                return true;
            return false;
        }
        #endregion

    }
}
