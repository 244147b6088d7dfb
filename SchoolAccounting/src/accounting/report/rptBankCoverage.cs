/*
 * Prints a two-sided bank reconciliation report: the left half of the page lists the bank
 * statement's items and the right half the books' (system) items, each as an amount column and a
 * title column. The printing framework drives the pages through printHeader, printContent,
 * printFooter and hasNextPage, and those calls share the cursor fields, the row index and the
 * added/subtracted phase flag. Rows are printed in two phases, first the added lists and then the
 * subtracted lists. Running balances start from the amounts passed in, change with each printed
 * row, and are shown on the last page.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Drawing;
using Commons.Print;
using Commons;


namespace accounting.report
{
    /// <summary>
    /// Layout widths are percentages of paperType.Width divided by FOOTER_HEIGHT (100). With a
    /// width of 700, each half is 49*700/100 = 343 and the right half starts 51*700/100 = 357 after
    /// F_X. Its columns are 154 + 189 = 343 wide.
    /// </summary>
    public class rptBankCoverage : PrintManager
    {
        /// <summary>
        /// Serves two purposes: it is the divisor that turns fieldPercent and the 49/51 split into
        /// pixel widths, and it is the space kept free above the bottom margin before a page break.
        /// </summary>
        private const int FOOTER_HEIGHT = 100;

        private string accountTitle = "";

        private long orgId;
        /// <summary>
        /// Drawing cursor and cell size, reset by each print method. Y carries over from header to
        /// content to footer within a page.
        /// </summary>
        private int X;
        private int Y;

        private int W;
        private int H;

        /// <summary>
        /// Index of the next row to print within the current phase. It persists across pages so
        /// printing resumes where the previous page stopped, and it is reset to 0 when the phase
        /// changes to the subtracted lists.
        /// </summary>
        private int printRowIndex;

        private evlara.forms.BankCoverageList[] systemAddedList = null;
        private evlara.forms.BankCoverageList[] systemSubtractedList = null;

        private evlara.forms.BankCoverageList[] bankAddedList = null;
        private evlara.forms.BankCoverageList[] bankSubtractedList = null;

        /// <summary>
        /// Running balances, seeded by the constructor and changed only as rows are actually
        /// printed. Printing the pages more than once would therefore count the rows again.
        /// </summary>
        private Int64 bankAmount = 0;
        private Int64 systemAmount = 0;

        /// <summary>
        /// Phase flag: true while the added lists are printed. printContent and hasNextPage set it
        /// to false once the added rows are used up. It never returns to true.
        /// </summary>
        private bool isInAddedList = true;


        /// <summary>
        /// Stores the four lists and the starting balances, then builds the column definitions that
        /// the header, content and footer all index into.
        /// </summary>
        public rptBankCoverage(PrintPageEventArgs doc, Int64 orgId,
                                evlara.forms.BankCoverageList[] systemAddedList,
                                evlara.forms.BankCoverageList[] systemSubtractedList,
                                evlara.forms.BankCoverageList[] bankAddedList,
                                evlara.forms.BankCoverageList[] bankSubtractedList,
                                string accountTitle,
                                Int64 lastSystemAmount,
                                Int64 lastBankAmount,
                                PaperTypeClass paperType)
            : base(doc, paperType)
        {
            this.orgId = orgId;
            this.systemAddedList = systemAddedList;
            this.systemSubtractedList = systemSubtractedList;
            this.bankAddedList = bankAddedList;
            this.bankSubtractedList = bankSubtractedList;
            this.accountTitle = accountTitle;
            this.systemAmount = lastSystemAmount;
            this.bankAmount = lastBankAmount;
            createPrintFields();
            printRowIndex = 0;
        }

        /// <summary>
        /// Defines the two columns used for both halves: index 0 is the amount (22 percent) and
        /// index 1 is the title (27 percent). The footer relies on this index order.
        /// </summary>
        private void createPrintFields()
        {
            currentPrintFields = new printFields[2];
            printFields pf;

            pf = new printFields();
            pf.fieldName = "amount";
            pf.fieldPercent = 22;
            pf.isDateField = false;
            pf.colOrder = 0;
            pf.title = "مبلغ";
            currentPrintFields[0] = pf;

            pf = new printFields();
            pf.fieldName = "title";
            pf.fieldPercent = 27;
            pf.isDateField = false;
            pf.colOrder = 1;
            pf.title = "شماره يا نام مدرک";
            currentPrintFields[1] = pf;

            for (int li = 0; li < currentPrintFields.Length; li++)
            {
                currentPrintFields[li].titleFont = PrintFontClass.fontListTitle;
                currentPrintFields[li].dataFont = PrintFontClass.fontListText;
            }
            // Only the amount column uses the price font for its data. The loop above first gives
            // both columns the list fonts.
            currentPrintFields[0].dataFont = PrintFontClass.fontPrice;
        }


        /// <summary>
        /// Draws the optional logo, three centered title lines and the two side captions, then the
        /// column headings, repeated for each half. It leaves Y just below the headings for
        /// printContent.
        /// </summary>
        public override void printHeader()
        {
            Y = F_Y;

            #region HEADER IMAGE
            // The image is 160 wide and 80 high, centered on the page and drawn 30 above F_Y. Y
            // then moves down 80 to F_Y + 50, which keeps the titles below it.
            if (common.MyVariables.HeaderImage != null)
            {
                W = 160;
                X = (this.F_X + (this.paperType.Width / 2 - (W / 2)));

                Y = F_Y - 30;
                doc.Graphics.DrawImage(common.MyVariables.HeaderImage, new Rectangle(X, Y,
                                                                                 W, W / 2));
                Y += 80;
            }
            #endregion

            X = F_X;
            W = paperType.Width;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontMainTitle, " ");
            printCenter("بسمه تعالي", PrintFontClass.fontMainTitle, X, Y, W, H, false);

            Y += H;

            string organizeTitle = ZalroNex.Properties.Settings.Default.currentOrgTitle;
            printCenter(Functions.GetFarsiText(organizeTitle), PrintFontClass.fontMainTitle, X, Y, W, H, false);

            Y += H;
            // The report's closing date is today's date, formatted through DateTimeManager, and
            // not a value passed to the constructor.
            string title = "صورت مغایرت بانکی : " + Functions.GetFarsiText(accountTitle) +
                "  منتهي به تاريخ : " + Functions.GetFarsiText(DateTimeManager.ChangeDate(DateTimeManager.GetNowDateLong()));
            printCenter(title, PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;

            H = PrintManagment.GetTextHeight(PrintFontClass.fontListTitle, " ");
            // Caption and heading cells are two list-title lines tall.
            H *= 2;

            W = 49 * paperType.Width / FOOTER_HEIGHT;
            printCenter("موجودی طبق صورتحساب بانک ", PrintFontClass.fontListTitle, X, Y, W, H, true);

            X += 51 * paperType.Width / FOOTER_HEIGHT;
            printCenter("موجودی طبق دفاتر مالی (سیستم)", PrintFontClass.fontListTitle, X, Y, W, H, true);

            X = F_X;
            Y += H;

            foreach (printFields pf in currentPrintFields)
            {
                W = pf.fieldPercent * paperType.Width / FOOTER_HEIGHT;

                doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));

                printCenter(Functions.GetFarsiText(pf.title), pf.titleFont, X, Y, W, H, true);
                X += W;
            }


            // Repeats the same headings starting at the right half's offset.
            X = F_X + 51 * paperType.Width / FOOTER_HEIGHT;
            foreach (printFields pf in currentPrintFields)
            {
                W = pf.fieldPercent * paperType.Width / FOOTER_HEIGHT;

                doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));

                printCenter(Functions.GetFarsiText(pf.title), pf.titleFont, X, Y, W, H, true);
                X += W;
            }


            Y += H;



        }

        /// <summary>
        /// Prints one page's worth of rows for the current phase. On each line, the bank row goes
        /// on the left and the system row on the right. It switches to the subtracted phase when
        /// the added rows are exhausted, either here at the start or after the loop if the page
        /// still has room.
        /// </summary>
        public override void printContent()
        {
            // Despite its name, minRow becomes the larger of the two lists' lengths, so rows
            // continue until the longer side ends and the shorter side leaves blank cells. For
            // example, 3 bank rows and 5 system rows give 5 lines.
            int minRow = 0;
            if (isInAddedList)
            {
                if (systemAddedList != null)
                    minRow = systemAddedList.Length;
                if (bankAddedList != null)
                {
                    if (bankAddedList.Length > minRow)
                        minRow = bankAddedList.Length;
                }
                if (printRowIndex >= minRow)
                {
                    isInAddedList = false;
                    printRowIndex = 0;
                }
            }


            if (!isInAddedList)
            {
                if (systemSubtractedList != null)
                    minRow = systemSubtractedList.Length;
                if (bankSubtractedList != null)
                {
                    if (bankSubtractedList.Length > minRow)
                        minRow = bankSubtractedList.Length;
                }
            }


            H = PrintManagment.GetTextHeight(PrintFontClass.fontMainTitle, " ");
            X = F_X;

            W = 49 * paperType.Width / FOOTER_HEIGHT;

            // The added or subtracted label is printed only above a side that still has rows at
            // printRowIndex. On a continuation page, a side that has already run out gets no
            // label.
            if (isInAddedList)
            {
                if (bankAddedList != null)
                {
                    if (printRowIndex < bankAddedList.Length)
                    {
                        printRight("اضافه مي شود :", PrintFontClass.fontMainTitle, X, Y, W, H, false);
                    }
                }

                X += 51 * paperType.Width / FOOTER_HEIGHT;
                if (systemAddedList != null)
                {
                    if (printRowIndex < systemAddedList.Length)
                    {
                        printRight("اضافه مي شود :", PrintFontClass.fontMainTitle, X, Y, W, H, false);
                    }
                }
            }
            else
            {
                if (bankSubtractedList != null)
                {
                    if (printRowIndex < bankSubtractedList.Length)
                    {
                        printRight("کسر مي شود :", PrintFontClass.fontMainTitle, X, Y, W, H, false);
                    }
                }

                X += 51 * paperType.Width / FOOTER_HEIGHT;
                if (systemSubtractedList != null)
                {
                    if (printRowIndex < systemSubtractedList.Length)
                    {
                        printRight("کسر مي شود :", PrintFontClass.fontMainTitle, X, Y, W, H, false);
                    }
                }
            }


            Y += H;



            X = F_X;
            evlara.forms.BankCoverageList row;
            // Prints from the saved index. The page-bottom check below can stop the loop early,
            // and the saved index then resumes it on the next page.
            for (int li = printRowIndex; li < minRow; li++)
            {
                H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");

                row = null;
                if (isInAddedList)
                {
                    if (bankAddedList != null)
                    {
                        if (li < bankAddedList.Length)
                        {
                            row = bankAddedList[li];
                            // Added rows raise the bank balance and subtracted rows lower it. The
                            // same rule applies to the system side below.
                            bankAmount += row.amount;
                        }
                    }
                }
                else
                {
                    if (bankSubtractedList != null)
                    {
                        if (li < bankSubtractedList.Length)
                        {
                            row = bankSubtractedList[li];
                            bankAmount -= row.amount;
                        }
                    }
                }

                X = F_X;
                string value;
                if (row != null)
                {
                    foreach (printFields pf in currentPrintFields)
                    {
                        W = pf.fieldPercent * paperType.Width / FOOTER_HEIGHT;

                        if (pf.fieldName.Equals("amount"))
                        {
                            value = Functions.SeparateNumber(row.amount);
                        }
                        else
                        {
                            value = row.title;
                        }

                        value = Functions.GetFarsiText(value);
                        printRight(value, pf.dataFont, X, Y, W, H, true);
                        X += W;
                    }
                }


                // The right half starts at 51 percent of the width, leaving a 2 percent gap after
                // the 49 percent left half.
                X = F_X + (51 * paperType.Width / FOOTER_HEIGHT);
                row = null;
                if (isInAddedList)
                {
                    if (systemAddedList != null)
                    {
                        if (li < systemAddedList.Length)
                        {
                            row = systemAddedList[li];
                            systemAmount += row.amount;
                        }
                    }
                }
                else
                {
                    if (systemSubtractedList != null)
                    {
                        if (li < systemSubtractedList.Length)
                        {
                            row = systemSubtractedList[li];
                            systemAmount -= row.amount;
                        }
                    }
                }

                if (row != null)
                {
                    foreach (printFields pf in currentPrintFields)
                    {
                        W = pf.fieldPercent * paperType.Width / FOOTER_HEIGHT;

                        if (pf.fieldName.Equals("amount"))
                        {
                            value = Functions.SeparateNumber(row.amount);
                        }
                        else
                        {
                            value = row.title;
                        }

                        value = Functions.GetFarsiText(value);
                        printRight(value, pf.dataFont, X, Y, W, H, true);
                        X += W;
                    }
                }
                // The index advances even when both sides have no row at this position, so the
                // loop always ends at minRow.
                printRowIndex++;
                Y += H;

                // The check comes after the row is drawn and counted, so a row that crosses the
                // limit is still on this page and is not repeated.
                if (Y >= (paperHeight - (F_Y)) - FOOTER_HEIGHT)
                    break;

            }

            // This step is reached after the added rows are done or the page is full. If Y is
            // still above the limit, the added rows ended with room to spare.
            if (isInAddedList)
            {
                if (Y < (paperHeight - (F_Y)) - FOOTER_HEIGHT)
                {
                    isInAddedList = false;
                    printRowIndex = 0;

                    // The recursion switches to the subtracted phase first, so it nests at most
                    // one level. It prints the subtracted lists on the same page, continuing from
                    // the current Y.
                    printContent();
                }
            }
        }

        /// <summary>
        /// On pages with more rows left, it prints a continuation notice. On the last page it
        /// prints both final balances as absolute values in double-height cells, each labelled in
        /// its title column, followed by a line about the currency unit.
        /// </summary>
        public override void printFooter()
        {
            X = F_X;
            W = paperType.Width ;

            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
            Y += H;

            // hasNextPage is not read-only: it may switch the phase and reset printRowIndex.
            // Calling it here is therefore part of the paging state.
            if (hasNextPage())
            {
                printCenter("ادامه در صفحه بعد", PrintFontClass.fontAllText, X, Y, W, H, false);
            }
            else
            {
                H *= 2;

                // Only the magnitude is shown, so a negative balance prints with no sign. The
                // fields themselves are overwritten.
                bankAmount = Math.Abs(bankAmount);
                systemAmount = Math.Abs(systemAmount);

                W = currentPrintFields[0].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                string value = Functions.SeparateNumber(bankAmount);

                doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y,W ,H ));

                printRight(Functions.GetFarsiText(value), PrintFontClass.fontPrice, X, Y, W, H, true);
                X += W;
                W = currentPrintFields[1].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                printLeft("توازن", PrintFontClass.fontPrice, X, Y, W, H, true);


                X = F_X + (51 * paperType.Width / FOOTER_HEIGHT);
                W = currentPrintFields[0].fieldPercent * paperType.Width / FOOTER_HEIGHT;

                value = Functions.SeparateNumber(systemAmount);
                printRight(Functions.GetFarsiText(value), PrintFontClass.fontPrice, X, Y, W, H, true);
                X += W;

                W = currentPrintFields[1].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));

                printLeft("توازن", PrintFontClass.fontPrice, X, Y, W, H, true);
            }

            // W still holds the title column width from the branch above, so the closing line is
            // aligned within that width.
            X = F_X;
            Y += H;
            printLeft("مبالغ به ريال مي باشند", PrintFontClass.fontAllText, X, Y, W, H, false);
        }

        /// <summary>
        /// Repeats printContent's phase check, so it reports whether any row remains. It returns
        /// false only when the subtracted phase has started and printRowIndex has reached the
        /// longer subtracted list.
        /// </summary>
        public override bool hasNextPage()
        {
            int minRow = 0;
            if (isInAddedList)
            {
                if (systemAddedList != null)
                    minRow = systemAddedList.Length;
                if (bankAddedList != null)
                {
                    if (bankAddedList.Length > minRow)
                        minRow = bankAddedList.Length;
                }
                if (printRowIndex >= minRow)
                {
                    isInAddedList = false;
                    printRowIndex = 0;
                }
            }


            if (!isInAddedList)
            {
                if (systemSubtractedList != null)
                    minRow = systemSubtractedList.Length;
                if (bankSubtractedList != null)
                {
                    if (bankSubtractedList.Length > minRow)
                        minRow = bankSubtractedList.Length;
                }
            }


            // If the added rows are exhausted and both subtracted lists are empty or null, minRow
            // is 0 and no further page is requested.
            if (printRowIndex >= minRow)
                return false;
            else
                return true;

        }



    }
}
