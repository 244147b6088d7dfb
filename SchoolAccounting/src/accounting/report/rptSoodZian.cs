/*
 * Prints a one-page statement from a list of items passed in. Items with IsSood set are listed and
 * totalled as the first group, the rest as the second, and the difference of the two totals is
 * printed at the end under a double rule. printHeader draws the optional image, the titles and a
 * subtitle built from the fiscal year setting and toDate, then a rule. printContent continues from
 * the Y that the header leaves, and printFooter draws the signers chosen for toDate at the Y where
 * the content ended.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Printing;
using Commons.Print;
using Commons;
using common;
using evlara.forms;
using SchoolAccounting;

namespace accounting.report
{
    public class rptSoodZian : PrintManager
    {
        /// <summary>
        /// Walked twice in printContent, once for each value of IsSood, so the order of the list
        /// sets the order of the rows within each group.
        /// </summary>
        private System.Collections.Generic.List<evlara.forms.SoodZianItemClass> SoodZianItems;
        /// <summary>
        /// Used both in the subtitle and to choose the signers in printFooter.
        /// </summary>
        private long toDate;

        private const int FOOTER_HEIGHT = 100;

        /// <summary>
        /// Shared cursor: Y runs from header to content to footer, and nothing here checks it
        /// against the page height.
        /// </summary>
        private int X, Y, W, H;

        public rptSoodZian(PrintPageEventArgs doc,
            System.Collections.Generic.List<evlara.forms.SoodZianItemClass> SoodZianItems,
            long toDate,
            PaperTypeClass paperType)
            : base(doc, paperType)
        {
            this.SoodZianItems = SoodZianItems;
            this.toDate = toDate;
        }

        public override void printHeader()
        {                    
            Y = F_Y;
            if (common.MyVariables.HeaderImage != null)
            {
                W = 160;
                X = F_X + (paperType.Width / 2 - W / 2);
                Y = F_Y - 30;
                doc.Graphics.DrawImage(common.MyVariables.HeaderImage, new System.Drawing.Rectangle(X, Y, W, W / 2));
                // With an image the titles start at F_Y + 50, that is F_Y - 30 + 80.
                Y += 80;
            }

            H = PrintManagment.GetTextHeight(PrintFontClass.fontMainTitle, " ");
            X = F_X;
            W = paperType.Width;

            printCenter("به نام خدا", PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;
            string title =            
            ZalroNex.Properties.Settings.Default.currentOrgTitle;
            printCenter(Functions.GetFarsiText(title), PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;

            printCenter("صورت سود و زیان", PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;

            string subtitle =
                "براي " + ZalroNex.Properties.Settings.Default.currentFiscalYearTitle +
                " منتهي به " +
                DateTimeManager.ChangeDate(toDate) + "(مبالغ به ريال مي باشند)";

            printCenter(Functions.GetFarsiText(subtitle), PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;

            // W is still the full paper width, so the rule spans the page under the titles.
            doc.Graphics.DrawLine(pen, F_X, Y, F_X + W, Y);
        }

        public override void printContent()
        { 
            H = PrintManagment.GetTextHeight(PrintFontClass.fontMainTitle, " ");
            X = F_X;
            W = paperType.Width;

            printRight("درآمدها : ", PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;

            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
            X = F_X;
            // Each row has two half-width columns: the amount on the left half and the title on
            // the right half.
            W = paperType.Width / 2;
            // First-group amounts are left-aligned from X + offset, and second-group amounts are
            // right-aligned in the left half. With a width of 800, W = 400 and offset = 100, so
            // first-group amounts start at F_X + 100 and second-group amounts end at F_X + 400.
            int offset = W / 4;

            // Amounts are summed as long. i counts the rows drawn so the total line can be
            // skipped.
            long sum = 0;
            int i = 0;
            foreach (SoodZianItemClass soodZian in SoodZianItems)
            {
                if (!soodZian.IsSood)
                    continue;

                X = F_X;

                printLeft(Functions.GetFarsiText(Functions.SeparateNumber(soodZian.amount)),
                                    PrintFontClass.fontPrice, X + offset, Y, W, H, false);
                X += W;

                printRight(Functions.GetFarsiText(soodZian.title),
                           PrintFontClass.fontAllText, X, Y, W, H, false);

                sum += soodZian.amount;
                Y += H;
                i++;
            }

            // A total line is drawn only for two or more rows, since a single row already shows
            // its own total.
            if (i > 1)
            {
                X = F_X;

                printLeft(Functions.GetFarsiText(Functions.SeparateNumber(sum)),
                                    PrintFontClass.fontPrice, X + offset, Y, W, H, false);
                X += W;

                printRight("جمع کل درآمدها : ",
                    PrintFontClass.fontMainTitle, X, Y, W, H, false);

                Y += H;
            }

            H = PrintManagment.GetTextHeight(PrintFontClass.fontMainTitle, " ");
            X = F_X;
            W = paperType.Width;

            printRight("کسر مي گردد هزينه ها : ", PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;

            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
            X = F_X;
            W = paperType.Width / 2;

            long sumHazine = 0;
            i = 0;
            // Same loop for the items without IsSood; its amounts use the right-aligned column so
            // the two groups stay apart.
            foreach (SoodZianItemClass soodZian in SoodZianItems)
            {
                if (soodZian.IsSood)
                    continue;

                X = F_X;

                printRight(Functions.GetFarsiText(Functions.SeparateNumber(soodZian.amount)),
                                    PrintFontClass.fontPrice, X, Y, W, H, false);
                X += W;

                printRight(Functions.GetFarsiText(soodZian.title),
                           PrintFontClass.fontAllText, X, Y, W, H, false);

                sumHazine += soodZian.amount;
                Y += H;
                i++;
            }

            if (i > 1)
            {
                X = F_X;

                printRight(Functions.GetFarsiText(Functions.SeparateNumber(sumHazine)),
                                    PrintFontClass.fontPrice, X, Y, W, H, false);
                X += W;

                printRight("جمع کل هزينه ها : ",
                    PrintFontClass.fontMainTitle, X, Y, W, H, false);

                Y += H;
            }

            // The first branch is taken only when the second total is larger, and it prints the
            // positive difference in the second group's column. Equal totals go to the else branch
            // and print 0. Example: totals 500 and 700 print 200 in the first branch.
            if (sumHazine > sum)
            {
                //زيان
                X = F_X;

                printRight("ــــــــــــــــــــــــــــــ",
                    PrintFontClass.fontPrice, X, Y, W, H, false);
                // The two rules are 3 units apart to form a double line, and the result is drawn
                // 13 units further down, so Y moves 16 here instead of H.
                Y += 3;

                printRight("ــــــــــــــــــــــــــــــ",
                    PrintFontClass.fontPrice, X, Y, W, H, false);
                Y += 13;

                printRight(Functions.GetFarsiText(Functions.SeparateNumber(sumHazine - sum)),
                                    PrintFontClass.fontPrice, X, Y, W, H, false);
                X += W;

                printRight("زيان : ",
                    PrintFontClass.fontMainTitle, X, Y, W, H, false);

                Y += H;
            }
            else
            {
                //سود
                X = F_X;

                // This branch places the rules and the result at X + offset, the same position as
                // the first group's amounts.
                printLeft("ــــــــــــــــــــــــــــــ",
                    PrintFontClass.fontPrice, X + offset, Y, W, H, false);
                Y += 3;

                printLeft("ــــــــــــــــــــــــــــــ",
                    PrintFontClass.fontPrice, X + offset, Y, W, H, false);
                Y += 13;

                printLeft(Functions.GetFarsiText(Functions.SeparateNumber(sum - sumHazine)),
                                    PrintFontClass.fontPrice, X + offset, Y, W, H, false);
                X += W;

                printRight("سود : ",
                    PrintFontClass.fontMainTitle, X, Y, W, H, false);

                Y += H;
            }

        }

        public override void printFooter()
        {
            X = F_X;
            W = paperType.Width;

            X = F_X;
            W = paperType.Width / 6;

            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");

            BasicTablesManager basicManager = new BasicTablesManager();
            int count = 0;
            // Signers are chosen for toDate. Columns are width / count wide and names that are
            // empty are skipped, as in the session minutes footer.
            SignerClass signer = basicManager.GetSigners(toDate, ref count);

            if (signer != null)
            {
                W = paperType.Width / count;

                if (!signer.Name1.Equals(""))
                {
                    printCenter(signer.Post1, PrintFontClass.fontSigner, X, Y, W, H, false);
                    printCenter(signer.Name1, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                    X += W;
                }
                if (!signer.Name2.Equals(""))
                {
                    printCenter(signer.Post2, PrintFontClass.fontSigner, X, Y, W, H, false);
                    printCenter(signer.Name2, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                    X += W;
                }
                if (!signer.Name3.Equals(""))
                {
                    printCenter(signer.Post3, PrintFontClass.fontSigner, X, Y, W, H, false);
                    printCenter(signer.Name3, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                    X += W;
                }
                if (!signer.Name4.Equals(""))
                {
                    printCenter(signer.Post4, PrintFontClass.fontSigner, X, Y, W, H, false);
                    printCenter(signer.Name4, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                    X += W;
                }
                if (!signer.Name5.Equals(""))
                {
                    printCenter(signer.Post5, PrintFontClass.fontSigner, X, Y, W, H, false);
                    printCenter(signer.Name5, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                    X += W;
                }
            }
        }

        public override bool hasNextPage()
        {
            // The whole statement is printed on a single page.
            return false;
        }
    
    }

}
