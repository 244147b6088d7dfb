/*
 * Prints a paged revenue report from a DataTable whose rows hold Title, Amount, Rebate and, when
 * ShowId is set, ID values, using the PrintManager base for the graphics, margins and draw
 * helpers. The constructor fixes the column layout once. Each page is then drawn by printHeader,
 * printContent and printFooter, and hasNextPage reports whether rows remain. The code relies on
 * that order within a page, because the footer draws at the Y and H that printContent leaves
 * behind. printRowIndex, rowInd and the two running sums persist across pages, so each page
 * resumes at the next unprinted row and the footer can show grand totals.
 */
using System;
using System.Collections.Generic;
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
    public class rptDorehViewRevenue : PrintManager
    {
        private const int FOOTER_HEIGHT = 100;
        DataTable data;
        int X = 0;
        int Y = 0;
        int W = 0;
        int H = 0;
        int printRowIndex = 0;
        List<string> conditions;
        /// <summary>
        /// Printed row number for the last column; it starts at 1 and is never reset, so numbering
        /// runs on across pages instead of restarting per page.
        /// </summary>
        int rowInd = 1;
        bool ShowId = false;
        string titleCaption = "";
        string idCaption = "";

        /// <summary>
        /// Running totals built up row by row in printContent, so they are complete only once the
        /// last row has been printed, which is why printFooter shows them only on the final page.
        /// </summary>
        long rebateSum = 0;
        long amountSum = 0;
        public rptDorehViewRevenue(PrintPageEventArgs doc, DataTable data, List<string> conditions,bool ShowId,string titleCaption,string idCaption, PaperTypeClass paperType)
            : base(doc, paperType)
        {
            this.data = data;
            this.conditions = conditions;
            this.titleCaption = titleCaption;
            this.idCaption = idCaption;
            printRowIndex = 0;
            this.ShowId = ShowId;

            createPrintFields();


        }
        void createPrintFields()
        {
            // The row-number column always takes the last slot, so the array has one extra slot
            // when the ID column is shown. Percentages add up to the full width either way:
            // 17+18+43+17+5 = 100 with ID, and 17+18+60+5 = 100 without.
            if (ShowId)
                currentPrintFields = new printFields[5];
            else
                currentPrintFields = new printFields[4];


            printFields col = new printFields();
            col.fieldName = "Rebate";
            col.fieldPercent = 17;
            col.isDateField = false;
            col.colOrder = 3;
            col.title = "تخفيف";
            currentPrintFields[0] = col;


            col = new printFields();
            col.fieldName = "Amount";
            col.fieldPercent = 18;
            col.isDateField = false;
            col.colOrder = 3;
            col.title = "شهريه";
            currentPrintFields[1] = col;

            col = new printFields();
            col.fieldName = "Title";
            col.fieldPercent = 60;
            if(ShowId)
                col.fieldPercent = 43;
            
            col.isDateField = false;
            col.colOrder = 3;
            col.title = this.titleCaption;
            currentPrintFields[2] = col;

            if (ShowId)
            {
                col = new printFields();
                col.fieldName = "ID";
                col.fieldPercent = 17;
                col.isDateField = false;
                col.colOrder = 3;
                col.title = this.idCaption;
                currentPrintFields[3] = col;
            }

            // Columns are drawn left to right in array order, so this last entry ends up as the
            // rightmost column.
            col = new printFields();
            col.fieldName = "rowIndex";
            col.fieldPercent = 5;
            col.isDateField = false;
            col.colOrder = 4;
            col.title = "رديف";
            currentPrintFields[currentPrintFields.Length - 1] = col;

            for (int i = 0; i < currentPrintFields.Length; i++)
            {
                currentPrintFields[i].titleFont = Commons.Print.PrintFontClass.fontListTitle;
                currentPrintFields[i].dataFont = Commons.Print.PrintFontClass.fontListText;
            }


        }

        public override void printHeader()
        {
            H = PrintManagment.GetTextHeight(Commons.Print.PrintFontClass.fontMainTitle, " ");
            Y = F_Y;
            // The header image is drawn 160 wide and 80 high (W / 2), centred on the paper. It
            // starts 30 above F_Y, and Y is then moved past it.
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
            printCenter("بررسي وضعيت درآمد دوره ها", Commons.Print.PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;
            printCenter(STVariables.CurrentOrgName, Commons.Print.PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;
            W = W / 2;
            X = F_X;
            H = PrintManagment.GetTextHeight(Commons.Print.PrintFontClass.fontAllText, " ");
            W = paperType.Width;
            for (int i = 0; i < conditions.Count; i++)
            {
                printRight(Functions.GetFarsiText(conditions[i].ToString()), Commons.Print.PrintFontClass.fontAllText, X, Y, W, H, false);
                Y += H;
            }
            H = PrintManagment.GetTextHeight(Commons.Print.PrintFontClass.fontListTitle, " ");
            // Column titles get a band twice the title font height, so longer titles have room to
            // sit inside the filled box.
            H *= 2;
            foreach (printFields f in currentPrintFields)
            {
                // Widths come from integer division, e.g. 17% of a 800-wide paper gives 136.
                // Rounding can leave a few units unused at the right edge.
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
            int TempCurrentPage = 0;
            while (printRowIndex < data.Rows.Count)
            {
                DataRow row = data.Rows[printRowIndex];
                // Non-numeric characters such as thousand separators are stripped before parsing,
                // so a value like "1,200,000" adds 1200000 to the sum.
                amountSum += Convert.ToInt64(Functions.RemoveNonNumericChar(row["amount"].ToString()));
                if (row["rebate"] != null)
                {
                    // An empty rebate cell adds nothing instead of being parsed.
                    if (!row["rebate"].ToString().Equals(""))
                    {
                        rebateSum += Convert.ToInt64(Functions.RemoveNonNumericChar(row["rebate"].ToString()));
                    }
                }
                    X = F_X;
                // Every column except the last is filled from the row's field of the same name.
                // The last column shows the rowInd counter rather than a data value.
                for (int i = 0; i < currentPrintFields.Length - 1; i++)
                {
                    W = currentPrintFields[i].fieldPercent * paperType.Width / 100;
                    printRight(Functions.GetFarsiText(row[currentPrintFields[i].fieldName].ToString()), currentPrintFields[i].dataFont, X, Y, W, H, true);
                    X += W;
                }
                W = currentPrintFields[currentPrintFields.Length - 1].fieldPercent * paperType.Width / 100;
                printRight(Functions.GetFarsiText(rowInd.ToString()), currentPrintFields[currentPrintFields.Length - 1].dataFont, X, Y, W, H, true);
                X += W;
                   
                Y += H;
                TempCurrentPage++;

                rowInd++;
                printRowIndex++;
                // The row index has already been advanced, so when the page fills the next page
                // starts at the following row. The bottom FOOTER_HEIGHT units stay free for the
                // totals line.
                if (Y >= (paperHeight - F_Y - FOOTER_HEIGHT))
                    break;

                
            }
        }

        public override void printFooter()
        {
            // Totals appear only after the last row, under the final page's content.
            if (!hasNextPage())
            {

                string s = "";
                s = "";
                s += "جمع کل شهريه : ";
                s += Functions.SeparateNumber(amountSum);
                s += "        ";
                s += "جمع کل تخفيف : ";
                s += Functions.SeparateNumber(rebateSum);
                s += "        ";
                s += "جمع کل شهريه منهاي تخفيف : ";
                // Net total, e.g. 1200000 in fees minus 200000 in rebates prints as 1,000,000
                // after SeparateNumber.
                s += Functions.SeparateNumber(amountSum - rebateSum);
                X = F_X;
                Y += H;
                W = paperType.Width;
                printCenter(Functions.GetFarsiText(s), Commons.Print.PrintFontClass.fontAllText, X, Y, W, H, false);

            }
        }

        public override bool hasNextPage()
        {
            // Stays true while unprinted rows remain, which drives both page continuation and
            // whether the footer prints.
            if (printRowIndex < data.Rows.Count)
                return true;
            return false;
        }
    }
}
