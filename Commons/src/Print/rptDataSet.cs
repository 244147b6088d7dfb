/*
 * Prints the first table of a DataSet as a paged table whose columns run right to left, using the
 * same layout as the grid version. printHeader draws the titles and the column-title row,
 * printContent draws rows until the footer reserve is reached, and printFooter draws the footers
 * and, once every row has been printed, a totals row. The printRowIndex field links the methods:
 * printContent advances it, and printHeader, printFooter and hasNextPage compare it with the row
 * count. Column layout and summing come from option.listOptions, and totals collect in DataSum.
 */
using System;
using System.Data;

namespace Commons.Print
{
    class rptDataSet : PrintManager
    {
        #region Fields
        /// <summary>
        /// Shared cursor and cell size. Y runs on from the header into the content and the footer.
        /// </summary>
        int X , Y , W , H; 
        int printRowIndex;
        int FOOTER_HEIGHT = 40, dgvWidth = 800;
        DataSet ds = null;
        PrintedOption option = null ;
        long[] DataSum = null; 
        #endregion
        
        #region Cunstructors
        public rptDataSet(System.Drawing.Printing.PrintPageEventArgs doc,
            DataSet ds,
            PrintedOption option,
            PaperTypeClass paperType
            )
            : base(doc, paperType)
        {
            base.F_X = paperType.MarginLeft;
            base.F_Y = paperType.MarginTop;
            this.ds = ds;
            this.option = option;
            printRowIndex = 0;
            // Both helpers read option, so they must run after option is assigned.
            calcFooterHeight();
            calcDataSetViewWidth();

            // Per-column totals, indexed like listOptions, that keep growing across printContent
            // calls.
            DataSum = new long[option.listOptions.Length];
            for (int i = 0; i < DataSum.Length; i++)
                DataSum[i] = 0;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The total configured width becomes the divisor that maps each column onto
        /// paperType.Width, so the widths must not all be zero.
        /// </summary>
        private void calcDataSetViewWidth()
        {
            int sum = 0;
            for (int i = 0; i < option.listOptions.Length; i++)
            {
                sum += option.listOptions[i].width;
            }
            dgvWidth = sum;
        }

        /// <summary>
        /// Reserves a constant footer space for every page, covering both footers' wrapped lines
        /// plus 20. Example: text height 12 with two lines in total gives 44.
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
            // The report title appears only while printRowIndex is 0, that is, before the first
            // row is drawn.
            if (printRowIndex == 0 && !option.reprotTitle.Equals(""))
            {
                str = PrintManagment.SpliteText(PrintFontClass.fontAllText, option.reprotTitle, paperType.Width);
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

            // Counting down while X grows puts listOptions[0] at the right edge.
            for (int i = option.listOptions.Length - 1; i >= 0; i--)
            {
                // Scaled width example: widths 200 and 200 on a 600-wide paper give 300 each.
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
            // Only Tables[0] is printed, continuing from the first unprinted row.
            for (int i = printRowIndex; i < ds.Tables[0].Rows.Count; i++)
            {
                H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");
                // Counting the row before it is drawn keeps the row that overflows the page from
                // printing twice.
                printRowIndex++;
                DataRow row = ds.Tables[0].Rows[i];
                X = F_X;
                string sValue;
                for (int j = option.listOptions.Length - 1; j >= 0; j--)
                {
                    W = option.listOptions[j].width * paperType.Width / dgvWidth;
                    if (i % 2 == 1)
                    {
                        doc.Graphics.FillRectangle(this.fillBrush, new System.Drawing.Rectangle(X, Y, W, H));
                    }
                    sValue = "";
                    // A database null converts to an empty string through ToString, so such cells
                    // print blank and add nothing to the sums.
                    if (row[option.listOptions[j].colIndex] != null)
                    {
                        sValue = row[option.listOptions[j].colIndex].ToString();
                    }
                    if (option.listOptions[j].HasSum)
                    {
                        long value = 0;
                        // Both separator characters are stripped before parsing. For example,
                        // "12،500" adds 12500, and unparsable text is skipped.
                        string tmp = sValue.Replace(",", "");
                        tmp = tmp.Replace("،", "");
                        if (long.TryParse(tmp, out value))
                        {
                            DataSum[j] += value;
                        }
                    }

                    sValue = PrintManagment.GetFarsiText(sValue);
                    printRight(sValue, PrintFontClass.fontListText, X, Y, W, H);

                    X += W;
                }
                Y += H;
                // A row that reaches the area reserved for the footer ends this page's content.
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
            // The totals row appears only after the last row and only when some column is summed.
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
                    // The label column is the widest one before the first summed column, or -1
                    // when column 0 is summed.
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
                        if (option.listOptions[i].HasSum)
                        {
                            sValue = DataSum[i].ToString();
                        }
                        sValue = PrintManagment.GetFarsiText(sValue);
                        printRight(sValue, PrintFontClass.fontListText, X, Y, W, H);
                        X += W;
                    }
                    Y += H;
                    // Halving restores a single list-text line height for the spacing below.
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
            // The report footer prints only when no rows remain.
            if (!hasNextPage() && !option.reportFooter.Equals(""))
            {
                string[] str1 = PrintManagment.SpliteText(PrintFontClass.fontAllText, option.reportFooter, paperType.Width);
                printRight(option.reportFooter, PrintFontClass.fontAllText, X, Y, W, H * str1.Length, false);
                Y += H * str1.Length;
            }
            int rowCount = 0;
            if (ds != null)
            {
                rowCount = ds.Tables[0].Rows.Count;
            }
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
                // Example: with the first sum at index 2, the start is index 1, and index 0
                // replaces it only if it is strictly wider.
                if (option.listOptions[i].width > option.listOptions[flagWidthBug].width)
                {
                    flagWidthBug = i;
                }
            }
            return flagWidthBug;
        }

        /// <summary>
        /// Pagination continues while the first table has unprinted rows. A null DataSet counts as
        /// empty.
        /// </summary>
        public override bool hasNextPage()
        {
            int rowCount = 0;
            if (ds != null)
            {
                rowCount = ds.Tables[0].Rows.Count;
            }
            return rowCount > printRowIndex;
        } 
        #endregion
    }
}
