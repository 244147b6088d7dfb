/*
 * Prints the rows of a Janus GridEX as a paged table whose columns run right to left. printHeader
 * draws the titles and a shaded column-title row, printContent draws rows until the content area
 * of the page is full, and printFooter draws the page and report footers, adding a grand-total row
 * after the last row. Column order, titles, widths, source cell indexes and which columns are
 * summed all come from option.listOptions. printRowIndex is shared by all methods: printContent
 * advances it, while printHeader, printFooter and hasNextPage read it to tell the first page and
 * the last page apart.
 */
using System;
using Janus.Windows.GridEX;

namespace Commons.Print
{
    class rptDataGridEX : PrintManager
    {
        #region Fields
        /// <summary>
        /// Drawing cursor and current cell size, shared by the three print methods, so Y carries on
        /// from the header into the content and then the footer.
        /// </summary>
        int X , Y , W , H; 
        int printRowIndex;
        /// <summary>
        /// Both defaults are replaced in the constructor by calcFooterHeight and
        /// calcDataGridViewWidth.
        /// </summary>
        int FOOTER_HEIGHT = 40, dgvWidth = 800;
        GridEX dgv1 = null;
        PrintedOption option = null ;
        long[] DataSum = null; 
        #endregion
        
        #region Cunstructors
        public rptDataGridEX(System.Drawing.Printing.PrintPageEventArgs doc,
            GridEX dgv1,
            PrintedOption option,
            PaperTypeClass paperType
            )
            : base(doc, paperType)
        {
            base.F_X = paperType.MarginLeft;
            base.F_Y = paperType.MarginTop;
            this.dgv1 = dgv1;
            this.option = option;
            printRowIndex = 0;
            // Both calculations read option, so they must run after it is assigned.
            calcFooterHeight();
            calcDataGridViewWidth();

            // One running total per listOptions entry, at the same index; it grows with every row
            // printContent draws, across all of its calls on this instance.
            DataSum = new long[option.listOptions.Length];
            for (int i = 0; i < DataSum.Length; i++)
                DataSum[i] = 0;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The sum of the configured widths is the denominator for scaling each column to the paper
        /// width, so it must be non-zero.
        /// </summary>
        private void calcDataGridViewWidth()
        {
            int sum = 0;
            for (int i = 0; i < option.listOptions.Length; i++)
            {
                sum += option.listOptions[i].width;
            }
            dgvWidth = sum;
        }

        /// <summary>
        /// Reserves the space both footers need on every page, even though the report footer prints
        /// only after the last row. Example: a text height of 15, one report-footer line and two
        /// page-footer lines give 15 * 3 + 20 = 65.
        /// </summary>
        private void calcFooterHeight()
        {
            if (option.reportFooter.Equals("") && option.pageFooter.Equals(""))
            {
                FOOTER_HEIGHT = 40;
            }
            else
            {
                string[] str1 = PrintManagment.SpliteText(PrintFontClass.fontAllText, option.reportFooter, paperType.Width);
                string[] str2 = PrintManagment.SpliteText(PrintFontClass.fontAllText, option.pageFooter, paperType.Width);
                int h = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
                FOOTER_HEIGHT = h * (str1.Length + str2.Length) + 20;
            }
        } 
        #endregion

        #region Abstract Methods
        public override void printHeader()
        {
            
            X = F_X;
            Y = F_Y;
            W = paperType.Width ;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
            string[] str;
            // printRowIndex is still 0 only before any row has been drawn, so the report title
            // appears once, above the first rows.
            if (printRowIndex == 0 && !option.reprotTitle.Equals(""))
            {
                str = PrintManagment.SpliteText(PrintFontClass.fontAllText, option.reprotTitle, paperType.Width);
                // The box height is one text line per wrapped line that SpliteText returns for the
                // paper width.
                printRight(option.reprotTitle, PrintFontClass.fontAllText, X, Y, W, H * str.Length, false);
                Y += H * str.Length;
            }
            if (!option.pageTitle.Equals(""))
            {
                str = PrintManagment.SpliteText(PrintFontClass.fontAllText, option.pageTitle, paperType.Width);
                printRight(option.pageTitle, PrintFontClass.fontAllText, X, Y, W, H * str.Length, false);
                Y += H * str.Length;
            }

            H = PrintManagment.GetTextHeight(PrintFontClass.fontListTitle, " ");
            H *= 2;

            // X grows while the index falls, so listOptions[0] ends up as the rightmost column.
            for (int i = option.listOptions.Length - 1; i >= 0; i--)
            {
                // Integer scaling to the paper width. Example: widths 100 and 300 on a 800-wide
                // paper give 200 and 600. Truncation can leave a small gap: three widths of 1 on
                // 800 give 266 each.
                W = option.listOptions[i].width * paperType.Width / dgvWidth;
                doc.Graphics.FillRectangle(this.fillBrush, new System.Drawing.Rectangle(X, Y, W, H));
                printCenter(
                            PrintManagment.GetFarsiText(option.listOptions[i].title),
                            PrintFontClass.fontListTitle,
                            X, Y,
                            W, H
                            );
                X += W;
            }
            Y += H;
        }

        public override void printContent()
        {
            X = F_X;
            // The loop resumes at the first row not yet printed.
            for (int i = printRowIndex; i < dgv1.RowCount; i++)
            {
                H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");
                // The counter moves before the row is drawn, so the row that crosses the page
                // limit still counts as printed and is not repeated on the next page.
                printRowIndex++;
                GridEXRow row = dgv1.GetRows()[i];
                X = F_X;
                string sValue;
                for (int j = option.listOptions.Length - 1; j >= 0; j--)
                {
                    W = option.listOptions[j].width * paperType.Width / dgvWidth;
                    // Odd-numbered rows get a shaded background, counted over the whole grid
                    // rather than per page.
                    if (i % 2 == 1)
                    {
                        doc.Graphics.FillRectangle(this.fillBrush, new System.Drawing.Rectangle(X, Y, W, H));
                    }
                    sValue = "";
                    if (row.Cells[option.listOptions[j].colIndex].Text != null)
                    {
                        sValue = row.Cells[option.listOptions[j].colIndex].Text.ToString();
                    }
                    // Thousands separators, both ',' and the Arabic comma, are removed before
                    // parsing. For example, "1,250" adds 1250. Text that does not parse adds
                    // nothing.
                    if (option.listOptions[j].HasSum)
                    {
                        long value = 0;
                        string tmp = sValue.Replace(",", "");
                        tmp = tmp.Replace("،", "");
                        if (long.TryParse(tmp, out value))
                        {
                            DataSum[j] += value;
                        }
                    }

                    // Boolean cell text is shown as fixed replacement words instead of "true" or
                    // "false".
                    if (sValue.Trim().ToLower().Equals("false"))
                    {
                        sValue = "خير";
                        printRight(sValue, PrintFontClass.fontListText, X, Y, W, H);
                    }
                    else if (sValue.Trim().ToLower().Equals("true"))
                    {
                        sValue = "بله";
                        printRight(sValue, PrintFontClass.fontListText, X, Y, W, H);
                    }
                    else
                    {
                        sValue = PrintManagment.GetFarsiText(sValue);
                        printRight(sValue, PrintFontClass.fontListText, X, Y, W, H);
                    }

                    X += W;
                }
                Y += H;
                // Stops once the cursor reaches the footer reserve. The page limit is the paper
                // height minus the top margin and FOOTER_HEIGHT.
                if (Y >= paperHeight - F_Y - FOOTER_HEIGHT)
                    break;
            }
        }

        public override void printFooter()
        {
            X = F_X;
            W = paperType.Width;
            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");

            #region for Sum of a users
            // The totals row is drawn only after every row has been printed, and only if at least
            // one column is summed.
            if (!hasNextPage())
            {
                bool flag = false;
                foreach (PrintedListOption opt in option.listOptions)
                {
                    if (opt.HasSum)
                    {
                        flag = true;
                        break;
                    }
                }
                if (flag)
                {
                    H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");
                    H *= 2;
                    X = F_X;
                    // The index of the column that holds the total label. It is -1 when the first
                    // column is itself summed, and then no label is drawn.
                    int flagWidthBug = FindSumTitlePosition();
                    
                    for (int i = option.listOptions.Length - 1; i >= 0; i--)
                    {
                        W = option.listOptions[i].width * paperType.Width / dgvWidth;
                        string sValue = "";
                        if (i == flagWidthBug)
                        {
                            sValue = "جمع کل:";
                        }
                        doc.Graphics.FillRectangle(this.fillBrush, new System.Drawing.Rectangle(X, Y, W, H));
                        // Summed columns show their total. The label column always lies before the
                        // first summed column, so the total never overwrites the label.
                        if (option.listOptions[i].HasSum)
                        {
                            sValue = DataSum[i].ToString();
                        }
                        sValue = PrintManagment.GetFarsiText(sValue);
                        printRight(sValue, PrintFontClass.fontListText, X, Y, W, H);
                        X += W;
                    }
                    Y += H;
                    // Returns H to one list-text line, which is then used as the gap below the
                    // totals row and as the footer line height.
                    H /= 2;
                    X = F_X;
                    W = paperType.Width;
                }
            } 
            #endregion

            Y += H;
            if (!option.pageFooter.Equals(""))
            {
                string[] str2 = PrintManagment.SpliteText(PrintFontClass.fontAllText, option.pageFooter, paperType.Width);
                printRight(option.pageFooter, PrintFontClass.fontAllText, X, Y, W, H * str2.Length, false);
                Y += H * str2.Length;
            }
            // The report footer is printed only on the final page. The page footer is printed on
            // every page.
            if (!hasNextPage() && !option.reportFooter.Equals(""))
            {
                string[] str1 = PrintManagment.SpliteText(PrintFontClass.fontAllText, option.reportFooter, paperType.Width);
                printRight(option.reportFooter, PrintFontClass.fontAllText, X, Y, W, H * str1.Length, false);
                Y += H * str1.Length;
            }
            int rowCount = 0;
            if (dgv1 != null)
            {
                rowCount = dgv1.RowCount;
            }
            // The "continued" note uses the same test as hasNextPage and a fixed box width of 400.
            if (rowCount > printRowIndex)
            {
                W = 400;
                printRight("ادامه در صفحه بعد", PrintFontClass.fontAllText, X, Y, W, H, false);
                Y += H;
            }
        }

        /// <summary>
        /// برای پیدا کردن موقعیت نمایش عنوان جدول جمع کل
        /// برای حل مشکل عرض های مختلف ستون‌ها
        /// جستجوی عنوان جمع کل تا اولین ستونی که مقدار جمع دارد
        /// و پیدا کردن بلندترین ستون
        /// </summary>
        /// <returns>موقعیت نمایش عنوان جدول جمع کل</returns>
        private int FindSumTitlePosition()
        {
            // Example: widths [50, 120, 80, ...] with the first summed column at index 3. The
            // start is index 2 (width 80), index 1 (width 120) is wider, and index 0 (width 50) is
            // not, so the method returns 1. Because the test is a strict >, a tie goes to the
            // column nearer the sums.
            int flagWidthBug = -1;
            int firstSumTitle = -1; //اولین ستونی که مقدار جمع دارد
            
            // پیدا کردن اولین ستونی که مقدار جمع دارد
            for (int i = 0; i < option.listOptions.Length; i++)
            {
                if (option.listOptions[i].HasSum)
                {
                    firstSumTitle = i;
                    break;
                }
            }
            // لحاظ کردن موقیعت یک ستون قبل از اولین ستونی که مقدار جمع دارد
            flagWidthBug = firstSumTitle - 1;
            // پیدا کردن بلندترین ستون
            for (int i = firstSumTitle - 2; i >= 0; i--)
            {
                if (option.listOptions[i].width > option.listOptions[flagWidthBug].width)
                {
                    flagWidthBug = i;
                }
            }
            return flagWidthBug;
        }

        /// <summary>
        /// The result is true while some grid rows remain unprinted. A null grid counts as having
        /// no rows.
        /// </summary>
        public override bool hasNextPage()
        {
            int rowCount = 0;
            if (dgv1 != null)
            {
                rowCount = dgv1.RowCount;
            }
            return rowCount > printRowIndex;
        } 
        #endregion
    }
}
