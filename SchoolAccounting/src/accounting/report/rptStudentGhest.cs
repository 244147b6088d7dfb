/*
 * Prints a student's tuition instalment statement as a paginated table: student and class details
 * in the header, one row per instalment, and a currency note plus a continuation notice in the
 * footer. Page state lives in printRowIndex. printContent advances it row by row, and hasNextPage
 * reports whether rows remain. X, Y, W and H form a shared cursor, so printHeader must run before
 * printContent on each page.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using Commons.Print;
using Commons;

namespace accounting.report
{
    public class rptStudentGhest : PrintManager
    {
        private int X = 0;
        private int Y = 0;
        private int W = 0;
        private int H = 0;

        /// <summary>
        /// Count of dtData rows already printed, across all pages. Each new page starts from here.
        /// </summary>
        int printRowIndex = 0;

        private const int FOOTER_HEIGHT = 100;
        DataTable dt = null;
        String SchoolName = "";
        Int64 StudentId = 0;
        String Firstname = "";
        String Lastname = "";
        String EduYearTitle = "";
        String LevelTitle = "";
        String FeildTitle = "";
        String DegreeTitle = "";
        String Classname = "";


        /// <summary>
        /// Stores the header values and the instalment rows, and resets the page position. The
        /// columns are built before the empty-dataset check, so they exist even when there is no
        /// data.
        /// </summary>
        public rptStudentGhest(PrintPageEventArgs doc, String SchoolName, Int64 StudentId, String Firstname, String Lastname, String EduYearTitle, String LevelTitle, String FeildTitle, String DegreeTitle, String Classname, DataTable dtRecords, PaperTypeClass paperType)
            : base(doc, paperType)
        {
            try
            {

                this.SchoolName = SchoolName;
                this.StudentId = StudentId;
                this.Firstname = Firstname;
                this.Lastname = Lastname;
                this.EduYearTitle = EduYearTitle;
                this.LevelTitle = LevelTitle;
                this.FeildTitle = FeildTitle;
                this.DegreeTitle = DegreeTitle;
                this.Classname = Classname;

                printRowIndex = 0;
                dt = dtRecords;
                createPrintFields();
                if (Functions.IsDataSetEmpty(dt.DataSet)) return;
            }
            finally
            { }
        }

        /// <summary>
        /// Defines six columns whose percents (28+15+15+21+15+6) sum to 100. The "rowIndex" field
        /// is not read from the data; printContent generates it.
        /// </summary>
        private void createPrintFields()
        {
            try
            {

                currentPrintFields = new printFields[6];
                printFields pf = new printFields();

                pf.fieldName = "Comment";
                pf.fieldPercent = 28;
                pf.isDateField = false;
                pf.colOrder = 0;
                pf.title = "توضیحات";
                currentPrintFields[0] = pf;

                pf = new printFields();
                pf.fieldName = "PassDate";
                pf.fieldPercent = 15;
                pf.isDateField = true;
                pf.colOrder = 1;
                pf.title = "تاریخ وصول";
                currentPrintFields[1] = pf;

                pf = new printFields();
                pf.fieldName = "GhestState";
                pf.fieldPercent = 15;
                pf.isDateField = false;
                pf.colOrder = 2;
                pf.title = "وضعیت";
                currentPrintFields[2] = pf;


                pf = new printFields();
                pf.fieldName = "Amount";
                pf.fieldPercent = 21;
                pf.isDateField = false;
                pf.colOrder = 3;
                pf.title = "مبلغ قسط";
                currentPrintFields[3] = pf;

                pf = new printFields();
                pf.fieldName = "GhestDate";
                pf.fieldPercent = 15;
                pf.isDateField = true;
                pf.colOrder = 4;
                pf.title = "تاریخ قسط";
                currentPrintFields[4] = pf;

                pf = new printFields();
                pf.fieldName = "rowIndex";
                pf.fieldPercent = 6;
                pf.isDateField = false;
                pf.colOrder = 5;
                pf.title = "ردیف";
                currentPrintFields[5] = pf;

                // All columns use the list fonts except Amount, which uses the price font.
                for (int i = 0; i < currentPrintFields.Length; i++)
                {
                    currentPrintFields[i].titleFont = PrintFontClass.fontListTitle;
                    currentPrintFields[i].dataFont = PrintFontClass.fontListText;
                }
                currentPrintFields[3].dataFont = PrintFontClass.fontPrice;
            }
            finally
            { }
        }

        /// <summary>
        /// Draws the image, the print date and report title on one line, and the school and
        /// education year. It then draws the student name and number in three 33% slots, the level,
        /// field, degree and class line, and a double-height shaded column-title row. Y ends below
        /// the title row.
        /// </summary>
        public override void printHeader()
        {
            try
            {

                this.Y = this.F_Y;
                if (common.MyVariables.HeaderImage != null)
                {
                    W = 160;
                    X = F_X + (paperType.Width / 2 - W / 2);
                    Y = F_Y - 30;
                    this.doc.Graphics.DrawImage(common.MyVariables.HeaderImage, new Rectangle(X, Y, W, W / 2));
                    // The image is drawn 30 px above F_Y, so Y ends 20 px below F_Y.
                    Y += 50;
                }


                X = F_X;
                W = paperType.Width;
                H = PrintManagment.GetTextHeight(PrintFontClass.fontMainTitle, " ");
                this.printLeft("تاريخ چاپ :" + Functions.GetFarsiText(DateTimeManager.ChangeDate(DateTimeManager.GetNowDateLong())), PrintFontClass.fontDate, X, Y, W, H, false);

                this.printCenter("صورتحساب اقساط شهریه", PrintFontClass.fontMainTitle, X, Y, W, H, false);
                Y += H;


                this.printCenter(SchoolName + "     " + Functions.GetFarsiText(EduYearTitle), PrintFontClass.fontMainTitle, X, Y, W, H, false);
                Y += H;


                this.H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
                // Each slot is 33% of the paper width. For a 700 px paper that is 231 px, and the
                // three slots leave a 1% strip at the right.
                W = 33 * this.paperType.Width / FOOTER_HEIGHT;
                X = F_X;
               
                this.printRight(Functions.GetFarsiText("نام خانوادگي : " + Lastname), PrintFontClass.fontAllText, X, Y, W, H, false);
                X += W;
                this.printRight(Functions.GetFarsiText("نام : " + Firstname), PrintFontClass.fontAllText, X, Y, W, H, false);
                X += W;
                this.printRight(Functions.GetFarsiText("شماره دانش آموزی : " +StudentId), PrintFontClass.fontAllText, X, Y, W, H, false);
                X += W;
                Y += H+5;
                X = F_X;
                W = paperType.Width-20;
                this.printRight(Functions.GetFarsiText(LevelTitle+"     "+FeildTitle +"      "+DegreeTitle+"       "+Classname), PrintFontClass.fontAllText, X, Y, W, H, false);
                Y += H;


                // Column titles get twice the single-line height of the title font.
                H = PrintManagment.GetTextHeight(PrintFontClass.fontListTitle, " ");
                H *= 2;
                foreach (printFields field in currentPrintFields)
                {

                    W = field.fieldPercent * this.paperType.Width / FOOTER_HEIGHT;
                    doc.Graphics.FillRectangle(this.fillBrush, new Rectangle(X, Y, W, H));
                    this.printCenter(Functions.GetFarsiText(field.title), field.titleFont, X, Y, W, H, true);
                    X += W;
                }
                Y += H;
            }
            finally
            { }
        }

        /// <summary>
        /// Prints rows from printRowIndex until the page limit or the row limit is reached.
        /// Counting rows in i2 per call makes the row limit apply per page.
        /// </summary>
        public override void printContent()
        {
            try
            {

                if (dt.Rows.Count == 0) return;
                X = F_X;
                DataRow Dr;
                Int32 EndRow;
                Int32 i2 = 0;
                string[] SplitedString;


                string strValue;

                // Holds the double title height from printHeader. A row counts twice toward the
                // limit only when the list text height equals twice that value.
                int MaxDeterminH = H;
                H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");
                EndRow = printRowIndex;


                for (Int32 i = EndRow; i < dt.Rows.Count; i++)
                {
                    H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");
                    Dr = dt.Rows[i];
                    i2++;
                    if (H == 2 * MaxDeterminH) i2++;
                    // This advances before the row is drawn, so a row that triggers a break is
                    // still counted as printed.
                    printRowIndex++;
                    Dr = PrintManagment.RepairDataRow(Dr);

                    
                    X = F_X;

                    foreach (printFields field in currentPrintFields)
                    {

                        W = field.fieldPercent * this.paperType.Width / FOOTER_HEIGHT;


                        // The row number is the absolute table index plus one, so numbering
                        // continues across pages. For example, the 3rd row of page two after 20
                        // rows shows 23.
                        if (field.fieldName.Equals("rowIndex")) strValue = Convert.ToString(i + 1);
                        else strValue = Dr[field.fieldName].ToString();
                        // Date columns hold numeric values. They are parsed to Int64 and formatted
                        // with ChangeDate.
                        if (field.isDateField)
                        {
                            strValue = DateTimeManager.ChangeDate(Convert.ToInt64(strValue));
                        }
                        // A zero amount prints blank. Other amounts get digit grouping and Farsi
                        // digits.
                        if (field.fieldName.Equals("Amount"))
                        {
                            if (strValue.Equals("0")) strValue = "";
                            strValue = Functions.SeparateNumber(strValue);
                            strValue = Functions.GetFarsiText(strValue);
                        }

                        // Every value, not just Amount, passes through Farsi conversion before
                        // being wrapped to the column width.
                        SplitedString = PrintManagment.SpliteText(field.dataFont, Functions.GetFarsiText(strValue), W);

                        this.printRight(SplitedString, field.dataFont, X, Y, W, H, true);
                        X += W;
                    }
                    Y += H;

                    // Stops at the footer reserve (paper height − F_Y − 100) or every
                    // GeneralBookMaxRow rows printed on this page.
                    if (Y >= paperHeight - this.F_Y - FOOTER_HEIGHT)
                        break;
                    if (i2 % ZalroNex.Properties.Settings.Default.GeneralBookMaxRow == 0)
                        break;
                }
            }
            finally
            { }
        }

        /// <summary>
        /// Prints the currency note in a 250 px box at the current Y. When rows remain, it adds a
        /// continuation line below.
        /// </summary>
        public override void printFooter()
        {
            try
            {
                X = F_X;
                W = 250;
                H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
                this.printCenter("مبالغ به ريال مي باشند", PrintFontClass.fontAllText, X, Y, W, H, false);
                if (hasOtherPage())
                {
                    Y += H;
                    X = F_X;
                    W = 250;
                    this.printCenter("ادامه در صفحه بعد", PrintFontClass.fontAllText, X, Y, W, H, false);
                }
            }
            finally
            { }
        }

        /// <summary>
        /// False when there are no rows, or when printRowIndex has reached the row count. Otherwise
        /// true.
        /// </summary>
        private Boolean hasOtherPage()
        {
            try
            {

                if (dt.Rows.Count == 0) return false;
                if (dt.Rows.Count == printRowIndex) return false;
                return true;
            }
            finally
            { }
        }

        /// <summary>
        /// Reports the same result as hasOtherPage to the printing caller.
        /// </summary>
        public override Boolean hasNextPage()
        {
            try
            {

                if (hasOtherPage()) return true;
                return false;
            }
            finally
            { }
        }
    }
}
