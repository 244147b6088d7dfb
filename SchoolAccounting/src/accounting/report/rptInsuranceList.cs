/*
 * Prints a paged monthly insurance and wage list from a DataTable with one row per employee in 17
 * named columns. Header values, such as the workshop details and the three insurance totals, come
 * in through the constructor. The constructor builds the column layout once. printHeader then
 * draws the titles and the column band, printContent draws as many employee rows as fit while
 * summing seven numeric columns into PaySum, and printFooter, on the last page only, writes those
 * sums under their columns followed by the passed-in totals. printRowIndex carries the position
 * from one page to the next, and hasNextPage reports whether rows remain.
 */
using System;
using System.Linq;
using System.Data;
using System.Runtime.CompilerServices;
using System.Data.OleDb;
using Commons;
using common;
using System.Drawing.Printing;
using System.Windows.Forms;
using Commons.Print;
using System.Drawing;
using StudentTeacherManagment;
using Janus.Windows.GridEX;

namespace accounting.report
{
    public class rptInsuranceList : PrintManager
    {
        private const int FOOTER_HEIGHT = 100;
        DataTable data;
        int month;
        int year;
        int ListIndex;


        int X = 0;
        int Y = 0;
        int W = 0;
        int H = 0;
        int printRowIndex = 0;
        int rowInd = 1;
        /// <summary>
        /// These three totals are printed as given in the footer and are not computed from the
        /// rows.
        /// </summary>
        long KarfarmaPart = 0;
        long BikariAmount = 0;
        long InsuranceSum = 0;

        /// <summary>
        /// Slots 0–6 hold the sums of EmployeePart, IncludeAndNotInclude, Include, Mazaya,
        /// MonthSalary, DailySalary and Days, matching print columns 1–7, so the footer reads
        /// column i from slot i - 1.
        /// </summary>
        long[] PaySum = new long[7];
        string KargahId = "";
        string Address = "";
        string Karfarma = "";
        string SchoolName = "";


       

        public rptInsuranceList(PrintPageEventArgs doc, string KargahId, string Address, string Karfarma, string SchoolName, long KarfarmaPart, long BikariAmount, long InsuranceSum,
            DataTable data, int month, int year, int ListIndex, PaperTypeClass paperType)
            : base(doc, paperType)
        {
            this.KarfarmaPart = KarfarmaPart;
            this.BikariAmount = BikariAmount;
            this.InsuranceSum = InsuranceSum;
            this.KargahId = KargahId;
            this.Address = Address;
            this.Karfarma = Karfarma;
            this.SchoolName = SchoolName;
            this.data = data;
            this.month = month;
            this.year = year;
            this.ListIndex = ListIndex;
            printRowIndex = 0;
            createPrintFields();
        }

        private void createPrintFields()
        {
            // Columns are laid out left to right in index order, so RowIndex ends up rightmost and
            // Molahezat leftmost. The percentages add up to 100: seven columns at 6, two at 4,
            // four at 5, two at 7, one at 6 and one at 10.
            currentPrintFields = new printFields[17];


            printFields Molahezat = new printFields();
            Molahezat.fieldPercent = 6;
            Molahezat.fieldName = "Molahezat";
            Molahezat.title = "ملاحظات";
            currentPrintFields[0] = Molahezat;

            printFields EmployeePart = new printFields();
            EmployeePart.fieldPercent = 6;
            EmployeePart.fieldName = "EmployeePart";
            EmployeePart.title = "حق بیمه سهم بیمه شده";
            currentPrintFields[1] = EmployeePart;

            printFields IncludeAndNotInclude = new printFields();
            IncludeAndNotInclude.fieldPercent = 6;
            IncludeAndNotInclude.fieldName = "IncludeAndNotInclude";
            IncludeAndNotInclude.title = "مشمول و غیر مشمول";
            currentPrintFields[2] = IncludeAndNotInclude;

            printFields Include = new printFields();
            Include.fieldPercent = 6;
            Include.fieldName = "Include";
            Include.title = "دستمزد و مزایای ماهانه مشمول";
            currentPrintFields[3] = Include;

            printFields Mazaya = new printFields();
            Mazaya.fieldPercent = 6;
            Mazaya.fieldName = "Mazaya";
            Mazaya.title = "مزایای ماهانه";
            currentPrintFields[4] = Mazaya;

            printFields MonthSalary = new printFields();
            MonthSalary.fieldPercent = 6;
            MonthSalary.fieldName = "MonthSalary";
            MonthSalary.title = "دستمزد ماهانه";
            currentPrintFields[5] = MonthSalary;

            printFields DailySalary = new printFields();
            DailySalary.fieldPercent = 6;
            DailySalary.fieldName = "DailySalary";
            DailySalary.title = "دستمزد روزانه";
            currentPrintFields[6] = DailySalary;

            printFields Days = new printFields();
            Days.fieldPercent = 4;
            Days.fieldName = "Days";
            Days.title = "کارکرد";
            currentPrintFields[7] = Days;

            printFields EndDate = new printFields();
            EndDate.fieldPercent = 5;
            EndDate.fieldName = "EndDate";
            EndDate.title = "تاريخ ترک کار";
            currentPrintFields[8] = EndDate;

            printFields StartDate = new printFields();
            StartDate.fieldPercent = 5;
            StartDate.fieldName = "StartDate";
            StartDate.title = "تاريخ آغاز کار";
            currentPrintFields[9] = StartDate;

            printFields Father = new printFields();
            Father.fieldPercent = 5;
            Father.fieldName = "Father";
            Father.title = "نام پدر";
            currentPrintFields[10] = Father;

            printFields IDNumber = new printFields();
            IDNumber.fieldPercent = 5;
            IDNumber.fieldName = "IDNumber";
            IDNumber.title = "شماره شناسنامه";
            currentPrintFields[11] = IDNumber;

            printFields MeliCode = new printFields();
            MeliCode.fieldPercent = 7;
            MeliCode.fieldName = "MeliCode";
            MeliCode.title = "کد ملي";
            currentPrintFields[12] = MeliCode;

            printFields Post = new printFields();
            Post.fieldPercent = 6;
            Post.fieldName = "Post";
            Post.title = "شغل";
            currentPrintFields[13] = Post;

            printFields FLName = new printFields();
            FLName.fieldPercent = 10;
            FLName.fieldName = "FLName";
            FLName.title = "نام و نام خانوادگی";
            currentPrintFields[14] = FLName;

            printFields InsuranceNumber = new printFields();
            InsuranceNumber.fieldPercent = 7;
            InsuranceNumber.fieldName = "InsuranceNumber";
            InsuranceNumber.title = "شماره بيمه";
            currentPrintFields[15] = InsuranceNumber;

            printFields RowIndex = new printFields();
            RowIndex.fieldPercent = 4;
            RowIndex.fieldName = "RowIndex";
            RowIndex.title = "رديف";
            currentPrintFields[16] = RowIndex;

            for (int i = 0; i < currentPrintFields.Length; i++)
            {
                currentPrintFields[i].titleFont = Commons.Print.PrintFontClass.fontListTitle;
                currentPrintFields[i].dataFont = Commons.Print.PrintFontClass.fontListText;
            }
            // Columns 1–6 are the money columns and use the price font. Days (index 7) keeps the
            // list font even though it is summed.
            for (int i = 1; i <= 6; i++)
                currentPrintFields[i].dataFont = Commons.Print.PrintFontClass.fontPrice;

        }

        public override void printHeader()
        {

            // H here is the main title height, used for the four title lines below.
            H = PrintManagment.GetTextHeight(Commons.Print.PrintFontClass.fontMainTitle, " ");
            Y = F_Y;
            // The optional image is centred, 160 by 80, placed 30 above F_Y, and Y skips 80 past
            // it.
            if (MyVariables.HeaderImage != null)
            {
                W = 160;
                X = F_X + (paperType.Width / 2) - (W / 2);
                Y = F_Y - 30;
                doc.Graphics.DrawImage(MyVariables.HeaderImage, new Rectangle(X, Y, W, W / 2));
                Y += 80;
            }
            W = paperType.Width;
            X = F_X;
            printCenter(SchoolName, Commons.Print.PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;

            string s = "صورت دستمزد و حقوق و مزایای کارکنان در  ماه" + Functions.GetFarsiText(month.ToString()) + "   سال   " + Functions.GetFarsiText(year.ToString());
            printCenter(s, Commons.Print.PrintFontClass.fontMainTitle, X, Y, W, H, false);

            Y += H;

            s = "ليست شماره : " + Functions.GetFarsiText(ListIndex.ToString()) + "             رديف پيمان : " + Functions.GetFarsiText("000");
            printCenter(s, Commons.Print.PrintFontClass.fontMainTitle, X, Y, W, H, false);

            Y += H;
            
            X = F_X;
            H = PrintManagment.GetTextHeight(Commons.Print.PrintFontClass.fontListTitle, " ");
            // From here on H is twice the list title height. The workshop line and the column
            // title band both use that doubled height.
            H *= 2;
            s = "شماره کارگاه : " + Functions.GetFarsiText(KargahId) + "        نام کارفرما : " + Functions.GetFarsiText(Karfarma) + "       نشاني کارگاه : " + Functions.GetFarsiText(Address);
            // This line is drawn with a border (last argument true), boxing the workshop details
            // across the full width above the column titles.
            printCenter(s, Commons.Print.PrintFontClass.fontMainTitle, X, Y, W, H, true);
            Y += H;
            foreach (printFields f in currentPrintFields)
            {
                W = f.fieldPercent * paperType.Width / 100;
                doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
                printCenter(Functions.GetFarsiText(f.title), f.titleFont, X, Y, W, H, true);
                X += W;
            }

            Y += H;
            
            
        }

        public override void printContent()
        {
            X = F_X;
            H = PrintManagment.GetTextHeight(Commons.Print.PrintFontClass.fontListText, " ");
            // Each row gets 15 extra units of padding. Below, a bordered blank cell is drawn at
            // full height, then the text is drawn 7 units lower in a box 15 shorter, so it sits
            // inside the border.
            H += 15;
            int TempCurrentPage = 0;
            DataRow row;
            while (printRowIndex < data.Rows.Count)
            {
                row = data.Rows[printRowIndex];
                // Each summed column must hold a whole-number string in every row. An empty or
                // non-numeric value makes Convert.ToInt64 throw a FormatException and stops the
                // page.
                PaySum[0] += Convert.ToInt64(row["EmployeePart"].ToString());
                PaySum[1] += Convert.ToInt64(row["IncludeAndNotInclude"].ToString());
                PaySum[2] += Convert.ToInt64(row["Include"].ToString());
                PaySum[3] += Convert.ToInt64(row["Mazaya"].ToString());
                PaySum[4] += Convert.ToInt64(row["MonthSalary"].ToString());
                PaySum[5] += Convert.ToInt64(row["DailySalary"].ToString());
                PaySum[6] += Convert.ToInt64(row["Days"].ToString());
               
                X = F_X;
                for (int i = 0; i < currentPrintFields.Length; i++)
                {
                    printFields f = currentPrintFields[i];
                    W = f.fieldPercent * paperType.Width / 100;
                    printCenter(" ", f.dataFont, X, Y, W, H, true);
                    // Every cell, including RowIndex, is taken straight from the data row's column
                    // of the same name.
                    printCenter(Functions.GetFarsiText(row[f.fieldName].ToString()), f.dataFont, X, Y + 7, W, H - 15, false);
                    X += W;
                }
                
                Y += H;
                TempCurrentPage++;

                rowInd++;
                printRowIndex++;
                // The row index is already advanced, so the next page starts at the following row.
                // FOOTER_HEIGHT keeps the bottom area free for the totals.
                if (Y >= (paperHeight - F_Y - FOOTER_HEIGHT))
                    break;

            }
        }

        public override void printFooter()
        {
            // Totals print only once every row has been drawn, since PaySum is incomplete until
            // then.
            if (!hasNextPage())
            {
                X = F_X;
                H = PrintManagment.GetTextHeight(Commons.Print.PrintFontClass.fontAllText, " ");
                H += 15;
                // Covers columns 0–7. Column 0 gets an empty bordered cell, and columns 1–7 show
                // PaySum[0]–PaySum[6] with the same 7-unit inset as the data rows.
                for (int i = 0; i <= 7; i++)
                {
                    printFields f = currentPrintFields[i];
                    W = f.fieldPercent * paperType.Width / 100;
                    if (i == 0)
                    {
                        printCenter("", f.dataFont, X, Y, W, H, true);
                    }
                    else
                    {
                        printCenter("", f.dataFont, X, Y, W, H, true);
                        printCenter(Functions.GetFarsiText(PaySum[i - 1].ToString()), f.dataFont, X, Y + 7, W, H - 15, false);
                    }
                    X += W;
                }
                // After the loop X is the right edge of column 7 and W is column 7's width. The
                // label is drawn from X, in a width derived from the paper width, so it sits right
                // of the summed columns.
                W = paperType.Width + W - X;
                printLeft("جمع کل : ", currentPrintFields[8].dataFont, X, Y, W, H, false);

                X = F_X;
                W = paperType.Width;
                Y += H;
                // The three lines below stack at full width, left-aligned, each a padded text line
                // lower than the one before.
                printLeft("حق بيمه سهم کارفرما : " + Functions.GetFarsiText(Functions.SeparateNumber(KarfarmaPart)), currentPrintFields[1].dataFont, X, Y, W, H, false);

                Y += H;
                printLeft("بيمه بيکاري : " + Functions.GetFarsiText(Functions.SeparateNumber(BikariAmount)), currentPrintFields[1].dataFont, X, Y, W, H, false);

                Y += H;
                printLeft("جمع کل حق بيمه : " + Functions.GetFarsiText(Functions.SeparateNumber(InsuranceSum)), currentPrintFields[1].dataFont, X, Y, W, H, false);


            }
        }

        public override bool hasNextPage()
        {
            // Stays true while unprinted rows remain, which both continues printing and holds back
            // the footer.
            if (printRowIndex < data.Rows.Count)
                return true;
            return false;
        }

    }
}
