/*
 * Prints a teacher's weekly timetable as a paged, right-to-left table built from a DataTable. The
 * constructor defines seven columns whose width percentages add up to 100. Each page starts with
 * printHeader, which draws an optional logo, the title, the organisation name, the teacher line
 * and the column headings, and leaves Y below them. printContent then draws rows from that Y until
 * the page is full. printRowIndex and rowInd carry over between pages, so hasNextPage and the next
 * call to printContent continue from the first row not yet printed.
 */
using System;
using System.Data;
using System.Drawing;
using Commons.Print;
using System.Drawing.Printing;
using Commons;

namespace accounting.report
{
    public class rptDorehTeacherTiming : PrintManager
    {
        public rptDorehTeacherTiming(PrintPageEventArgs doc, DataTable data, long EmployeeId, string TeacherName, PaperTypeClass paperType)
            : base(doc, paperType)
        {
            // The table is not copied, so changes made by the caller before printing ends appear
            // in the output.
            this.data = data;
            this.EmployeeId = EmployeeId;
            this.TeacherName = TeacherName;
            printRowIndex = 0;
            createPrintFields();
        }

        /// <summary>
        /// These hold the cursor and the current cell size. They are shared by the header and
        /// content methods, which is how the table rows continue below the header.
        /// </summary>
        private int X, Y, W, H;
        /// <summary>
        /// Besides being the bottom margin, this value is 100, and every column width is divided by
        /// it to turn a percentage into pixels.
        /// </summary>
        private const int FOOTER_HEIGHT = 100;
        private DataTable data;
        private int printRowIndex;
        /// <summary>
        /// This is the number shown in the row column. It starts at 1 and is never reset, so the
        /// numbering keeps counting across pages.
        /// </summary>
        int rowInd = 1;
        long EmployeeId;
        string TeacherName = "";

        private void createPrintFields()
        {
            // Each of the first six fieldName values must be a column in data, or the DataRow
            // indexer throws while printing. The last slot only labels the generated row number.
            currentPrintFields = new printFields[7];

            printFields pf;
            int width = 0;

            pf = new printFields();
            pf.fieldName = "ClassName";
            pf.fieldPercent = 19;
            pf.isDateField = false;
            pf.colOrder = 3;
            pf.title = "کلاس";
            currentPrintFields[0] = pf;

            pf = new printFields();
            pf.fieldName = "EndTime";
            pf.fieldPercent = 8;
            pf.isDateField = false;
            pf.colOrder = 3;
            pf.title = "پايان";
            currentPrintFields[1] = (pf);



            pf = new printFields();
            pf.fieldName = "StartTime";
            pf.fieldPercent = 8;
            pf.isDateField = false;
            pf.colOrder = 3;
            pf.title = "شروع";
            currentPrintFields[2] = (pf);

            pf = new printFields();
            pf.fieldName = "Day";
            pf.fieldPercent = 7;
            pf.isDateField = false;
            pf.colOrder = 3;
            pf.title = "روز";
            currentPrintFields[3] = (pf);

            
            pf = new printFields();
            pf.fieldName = "GroupNo";
            pf.fieldPercent = 6;
            pf.isDateField = false;
            pf.colOrder = 3;
            pf.title = "گروه";
            currentPrintFields[4] = (pf);

            pf = new printFields();
            pf.fieldName = "DorehTypeTitle";
            pf.fieldPercent = 47;
            pf.isDateField = false;
            pf.colOrder = 3;
            pf.title = "عنوان دوره";
            currentPrintFields[5] = (pf);

            pf = new printFields();
            pf.fieldName = "rowIndex";
            pf.fieldPercent = 5;
            pf.isDateField = false;
            pf.colOrder = 4;
            pf.title = "رديف";
            currentPrintFields[currentPrintFields.Length - 1] = (pf);

            width += pf.fieldPercent;

            // Without this, the header and content methods would draw each column with a font that
            // was never set.
            for (int f = 0; f < currentPrintFields.Length; f++)
            {
                currentPrintFields[f].titleFont = PrintFontClass.fontListTitle;
                currentPrintFields[f].dataFont = PrintFontClass.fontListText;
            }

        }


        public override void printHeader()
        {
            H = PrintManagment.GetTextHeight(PrintFontClass.fontMainTitle, " ");
            Y = F_Y;

            // When a logo is set, it is drawn 160 wide and 80 tall, centred and starting 30 above
            // F_Y. Y then moves down 80, so the text starts at F_Y + 50.
            if (common.MyVariables.HeaderImage != null)
            {
                W = 160;
                X = F_X + (paperType.Width / 2 - W / 2);
                Y = F_Y - 30;
                doc.Graphics.DrawImage(common.MyVariables.HeaderImage, new Rectangle(X, Y, W, W / 2));
                
                Y += 80;
            }
           
            W = paperType.Width;
            X = F_X;
            printCenter("برنامه هفتگی", PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;
            printCenter(StudentTeacherManagment.STVariables.CurrentOrgName, PrintFontClass.fontMainTitle, X, Y, W, H, false);

            Y += H;

            W /= 2;
            X = F_X;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");

            W = paperType.Width;
            printRight(Functions.GetFarsiText(EmployeeId.ToString()) + " " + TeacherName, PrintFontClass.fontAllText, X, Y, W, H, false);
            Y += H;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontListTitle, " ");
            // Heading cells are twice the title-font height, which leaves room for the filled
            // background.
            H *= 2;

            foreach (printFields p in currentPrintFields)
            {
                // For example, on a paper width of 800 the 47 percent title column is 47 * 800 /
                // 100 = 376 pixels wide. Integer division can leave a few pixels unused at the
                // right edge.
                W = p.fieldPercent * paperType.Width / FOOTER_HEIGHT;
                doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
                printCenter(Functions.GetFarsiText(p.title), p.titleFont, X, Y, W, H, true);
                X += (W);
            }
            

            Y += H;
        }

        /// <summary>
        /// Y is not reset here, so the rows start wherever printHeader left the cursor on this
        /// page.
        /// </summary>
        public override void printContent()
        {
            X = F_X;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");

            int counter = 0;
            while (printRowIndex < data.Rows.Count)
            {
                DataRow row = data.Rows[printRowIndex];
                X = F_X;

                // This loop stops one short of the last column, because that column shows rowInd
                // and not a value taken from the row.
                for (int i = 0; i < currentPrintFields.Length - 1; i++)
                {
                    W = currentPrintFields[i].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                    printRight(Functions.GetFarsiText(row[currentPrintFields[i].fieldName].ToString()), currentPrintFields[i].dataFont, X, Y, W, H, true);
                   
                    X += (W);
                }
                W = currentPrintFields[currentPrintFields.Length - 1].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                printRight(Functions.GetFarsiText(rowInd.ToString()), currentPrintFields[currentPrintFields.Length - 1].dataFont, X, Y, W, H, true);
                X += W;
                Y += H;

                counter++;
                rowInd++;
                printRowIndex++;
                // The check runs after a row is drawn, so the last row on a page may extend into
                // the footer margin. Returning leaves printRowIndex at the next unprinted row.
                if (Y >= paperHeight - F_Y - FOOTER_HEIGHT)
                {
                    return;
                }
            }

        }

        public override void printFooter()
        {
        }

        public override bool hasNextPage()
        {
            // This returns true while any rows are still unprinted, which asks for another page
            // that resumes from printRowIndex.
            if (printRowIndex < data.Rows.Count)
                return true;
            else return false;
        }
    }
}
