/*
 * Prints a paged table of students from a DataTable, with a header block, filter-condition lines
 * and column headings, then one bordered row per data row that continues across pages. The
 * constructor fixes five columns whose widths are percentages of the paper width. printHeader
 * draws the title block and column headings and leaves Y where rows begin, so printContent must
 * follow it on the same page. printContent advances the shared printRowIndex until the rows run
 * out or the page bottom is reached, and hasNextPage reports whether rows remain. A separate
 * rowInd counter numbers the rows continuously across pages.
 */
using System;
using Commons;
using Commons.Print;
using StudentTeacherManagment;
using System.Data;
using System.Drawing.Printing;
using System.Collections.Generic;

namespace accounting.report
{
    public class rptDorehStudentList : PrintManager
    {
        /// <summary>
        /// Serves both as the divisor that turns a column's fieldPercent into pixels and as the
        /// space kept free at the page bottom before rows stop.
        /// </summary>
        private const int FOOTER_HEIGHT = 100;
        private DataTable data;
        private int X;
        private int Y;
        private int W;
        private int H;

        /// <summary>
        /// Row number printed in the last column; it starts at 1 and is never reset, so numbering
        /// continues across pages.
        /// </summary>
        private int rowInd = 1;
        /// <summary>
        /// Index of the next DataTable row to print; printContent advances it and hasNextPage reads
        /// it.
        /// </summary>
        private int printRowIndex;
        private List<string> conditions;

        public rptDorehStudentList(PrintPageEventArgs doc, DataTable data, List<string> conditions, PaperTypeClass paperType)
            : base(doc, paperType)
        {
            this.data = data;
            this.conditions = conditions;

            printRowIndex = 0;
            createPrintFields();
        }


        private void createPrintFields()
        {
            // Columns are drawn left to right in array order. The last slot must hold the
            // row-number column, because printContent fills that column from rowInd rather than
            // from the data row. The percents total 99.
            currentPrintFields = new printFields[5];
            
            printFields f1 = new printFields();
            f1.fieldName = "Comment";
            f1.fieldPercent = 29;
            f1.isDateField = false;
            f1.colOrder = 3;
            f1.title = "توضيحات";

            printFields f2 = new printFields();
            f2.fieldName = "Lastname";
            f2.fieldPercent = 22;
            f2.isDateField = false;
            f2.colOrder = 3;
            f2.title = "نام خانوادگي";

            printFields f3 = new printFields();
            f3.fieldName = "Firstname";
            f3.fieldPercent = 22;
            f3.isDateField = false;
            f3.colOrder = 3;
            f3.title = "نام";

            printFields f4 = new printFields();
            f4.fieldName = "ID";
            f4.fieldPercent = 21;
            f4.isDateField = false;
            f4.colOrder = 3;
            f4.title = "شماره دانش آموزي";

            printFields f5 = new printFields();
            f5.fieldName = "rowIndex";
            f5.fieldPercent = 5;
            f5.isDateField = false;
            f5.colOrder = 4;
            f5.title = "رديف";


            currentPrintFields[0] = f1;
            currentPrintFields[1] = f2;
            currentPrintFields[2] = f3;
            currentPrintFields[3] = f4;
            currentPrintFields[currentPrintFields.Length - 1] = f5;

            //set fonts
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

            if (common.MyVariables.HeaderImage != null)
            {
                // The image is 160 wide and 80 tall, centred on the page and drawn from 30 above
                // F_Y; adding 80 places the title 50 below F_Y.
                W = 160;
                X = F_X + paperType.Width / 2 - W / 2;
                Y = F_Y - 30;
                doc.Graphics.DrawImage(common.MyVariables.HeaderImage, new System.Drawing.Rectangle(X, Y, W, W / 2));
                Y += 80;
            }


            W = paperType.Width;
            X = F_X;
            printCenter("ليست دانش آموزان", PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;

            printCenter(STVariables.CurrentOrgName, PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;

            W /= 2;
            X = F_X;

            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");

            W = paperType.Width;

            // Each filter condition gets its own right-aligned line across the full page width.
            for (int i = 0; i < conditions.Count; i++)
            {
                printRight(Functions.GetFarsiText(conditions[i].ToString()), PrintFontClass.fontAllText, X, Y, W, H, false);
                Y += H;
            }

            H = PrintManagment.GetTextHeight(PrintFontClass.fontListTitle, " ");
            // The heading row is twice the height of the title font.
            H *= 2;
            foreach (printFields field in currentPrintFields)
            {
                // For example, fieldPercent 29 on a paper width of 800 gives 29 * 800 / 100 = 232;
                // integer division truncates any remainder.
                W = field.fieldPercent * paperType.Width / FOOTER_HEIGHT;
                doc.Graphics.FillRectangle(fillBrush, new System.Drawing.Rectangle(X, Y, W, H));
                printCenter(Functions.GetFarsiText(field.title), field.titleFont, X, Y, W, H, true);
                X += W;
            }

            // Y now marks the top of the first data row, and printContent starts drawing from
            // there.
            Y += H;
        }

        public override void printContent()
        {
            X = F_X;
            int cnt = 0;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");

            while (printRowIndex < data.Rows.Count)
            {
                DataRow dr = data.Rows[printRowIndex];
                X = F_X;

                // Every column except the last is read from the row by its fieldName; the
                // row-number column is drawn after this loop.
                for (int i = 0; i < currentPrintFields.Length - 1; i++)
                {
                    W = currentPrintFields[i].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                    printRight(Functions.GetFarsiText(dr[currentPrintFields[i].fieldName].ToString()), currentPrintFields[i].dataFont, X, Y, W, H, true);
                    X += W;
                }

                W = currentPrintFields[currentPrintFields.Length - 1].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                printRight(Functions.GetFarsiText(rowInd.ToString()), currentPrintFields[currentPrintFields.Length - 1].dataFont, X, Y, W, H, true);
                X += W;
                Y += H;
                cnt++;
                rowInd++;
                printRowIndex++;
                
                // The check runs after the row is drawn, so a row that starts just above the limit
                // is still printed. Because the index is advanced before the break, the next page
                // resumes with the following row.
                if (Y >= paperHeight - F_Y - FOOTER_HEIGHT) break;
            }
        }

        public override void printFooter()
        {
            if (!hasNextPage())
            {
               
            }
        }

        public override bool hasNextPage()
        {
            // This stays true while rows remain after printContent stopped at the page limit. An
            // empty table gives false at once.
            if (printRowIndex < data.Rows.Count)
                return true;
            else
                return false;
        }
    }
}
