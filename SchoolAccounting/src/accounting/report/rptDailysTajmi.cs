/*
 * Draws a consolidated daily journal report ("دفتر روزنامه") on a `PrintManager` page, one call
 * sequence per printed page. The page numbers to print come from `pageNos`. For each page,
 * `printHeader` advances `pageIndex` and draws the logo, titles, column headings and a
 * carried-forward row. `printContent` then loads that page's rows from DocRowsTemp and draws them
 * grouped by `rowOrder`; each group ends with a description line. `printFooter` draws the running
 * debtor and creditor totals, adding signers on the final page. The X, Y, W, H cursor and the two
 * running sums are shared across these calls, so `printHeader` must run first on every page, and
 * `hasNextPage` closes the database connection once the last page index is reached.
 */
using System;
using System.Drawing.Printing;
using Commons;
using Commons.Print;
using SchoolAccounting;
using System.Data;
using AccountingEngin;
using System.Drawing;
using common;
using System.Windows.Forms;
using ZalroNex.Properties;


namespace accounting.report
{
    /// <summary>
    /// مدرك روزنامه تجميعي را چاپ مي كند
    /// </summary>
    public class rptDailysTajmi : PrintManager
    {
        /// <summary>
        /// Used only as the divisor that turns a column's `fieldPercent` into pixels (fieldPercent
        /// * paperType.Width / 100); for a 700-pixel paper width, a 13% column is 91 pixels wide.
        /// </summary>
        private const int FOOTER_HEIGHT = 100;
        // سازمان
        private long orgId;
        // سال مالي
        private int fiscalYearId;
        // مختصاتDataGridView
        private int X, Y, W, H;
        // آرايه شماره هاي صفحه
        private long[] pageNos;
        // شماره جاري صفحه نما
        private int pageIndex;
        // جمع بدهکار صفحات قبل
        private long prePageDebtorSum;
        // جمع بستانکار صفحات قبل
        private long prePageCreditorSum;

        /// <summary>
        /// Printed centered under the page number on every page header, after
        /// `Functions.GetFarsiText`.
        /// </summary>
        private string SchoolName = "";
        /// <summary>
        /// Opened on DocRowsTemp with `KeepConnection` in the constructor, reused by every
        /// `printContent` call, and disconnected by `hasNextPage` once no pages remain.
        /// </summary>
        private DBAccess db;

        /// <summary>
        /// When true, every group number printed in the row column is `rowOrder` + 1 instead of
        /// `rowOrder`.
        /// </summary>
        private bool hasFirst;

        /// <summary>
        /// Counts the rows drawn so far in the current `rowOrder` group; it is a field rather than
        /// a local, so a group continued on the next page keeps counting until it reaches
        /// `DocRowCount`.
        /// </summary>
        private int CurrentPageRowsInd = 0;
        /// <summary>
        /// Row count of the current group, read from the `maxRowOrder` column on the group's first
        /// row and reset to 0 when the group's description line is drawn.
        /// </summary>
        private int DocRowCount = 0;
        private int LastRowOrder = 0;
        /// <summary>
        /// سازنده
        /// </summary>
        public rptDailysTajmi(PrintPageEventArgs doc, string SchoolName, int fiscalYearId, long[] pageNos, long prePageDebtorSum, long prePageCreditorSum, bool hasFirst, PaperTypeClass paperType) : base(doc, paperType)
        {
            this.hasFirst = hasFirst;
            this.SchoolName = SchoolName;
            // The connection stays open across all pages, because `printContent` queries once per
            // page.
            db = DBAccess.GetDB("DocRowsTemp");
            db.KeepConnection = true;
            this.fiscalYearId = fiscalYearId;
            this.pageNos = pageNos;
            // Starts at -1 because `printHeader` increments it before use, so the first header
            // prints `pageNos[0]`.
            pageIndex = -1;
            this.prePageDebtorSum = prePageDebtorSum;
            this.prePageCreditorSum = prePageCreditorSum;
            createPrintFields();
        }
        /// <summary>
        /// ایجاد فیلد هاي چاپ
        /// </summary>
        private void createPrintFields()
        {
            // Six columns whose percentages (13+13+46+8+13+7) add up to 100; `colOrder` is the
            // array position, with creditor drawn first at `F_X`.
            currentPrintFields = new printFields[6];

            // شماره بستانکار
            printFields f = new printFields();
            f.fieldName = "creditor";
            f.fieldPercent = 13;
            f.isDateField = false;
            f.colOrder = 0;
            f.title = "بستانکار";
            currentPrintFields[0] = f;

            // شماره بدهکار
            f = new printFields();
            f.fieldName = "debtor";
            f.fieldPercent = 13;
            f.isDateField = false;
            f.colOrder = 1;
            f.title = "بدهکار";
            currentPrintFields[1] = f;

            // شماره شرح
            f = new printFields();
            f.fieldName = "title";
            f.fieldPercent = 46;
            f.isDateField = false;
            f.colOrder =2;
            f.title = "شـــــــرح";
            currentPrintFields[2] = f;

            // شماره شماره حساب
            f = new printFields();
            f.fieldName = "accountPriority";
            f.fieldPercent = 8;
            f.isDateField = false;
            f.colOrder = 3;
            f.title = "کد حساب";
            currentPrintFields[3] = f;

            // شماره تاريخ
            f = new printFields();
            f.fieldName = "issueDate";
            f.fieldPercent = 13;
            f.isDateField = true;
            f.colOrder = 4;
            f.title = "تاريخ";
            currentPrintFields[4] = f;

            // شماره سند جاري
            f = new printFields();
            f.fieldName = "dailyRowIndex";
            f.fieldPercent = 7;
            f.isDateField = false;
            f.colOrder = 5;
            f.title = "رديف";
            currentPrintFields[5] = f;

            // نوع قلم
            for (int i = 0; i < currentPrintFields.Length; i++)
            {
                // Every column starts with the list fonts; the two amount columns then switch to
                // the price font and the date column to the date font.
                currentPrintFields[i].titleFont = PrintFontClass.fontListTitle;
                currentPrintFields[i].dataFont = PrintFontClass.fontListText;
            }
            currentPrintFields[0].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[1].dataFont = PrintFontClass.fontPrice;
            currentPrintFields[4].dataFont = PrintFontClass.fontDate;

        }
        /// <summary>
        /// جاري كردن شماره صفحه
        /// </summary>
        public void setPageIndex(int pageIndex)
        {
            // Because `printHeader` increments `pageIndex` before reading `pageNos`, the value set
            // here must be one less than the index of the next page to print.
            this.pageIndex = pageIndex;
        }

        /// <summary>
        /// چاپ هدر صفحه
        /// </summary>
        public override void printHeader()
        {
            // Y is the vertical cursor shared with `printContent` and `printFooter`; each header
            // restarts it at the page's top margin.
            Y = F_Y;

            // لوگو
            if (MyVariables.HeaderImage != null)
            {
                W = 160;
                // Centers the 160-pixel-wide, 80-pixel-tall logo; for a paper width of 700 it
                // starts at F_X + 270.
                X = F_X + (paperType.Width / 2 - W / 2);
                Y = F_Y - 30;
                doc.Graphics.DrawImage(MyVariables.HeaderImage, new Rectangle(X, Y, W, W / 2));
                // The logo starts 30 pixels above `F_Y` and is 80 tall, so the titles begin 50
                // pixels below `F_Y`.
                Y += 80;
            }

            H = PrintManagment.GetTextHeight(PrintFontClass.fontMainTitle, " ");
            // Advanced here, so every `pageNos[pageIndex]` lookup in this page's content and
            // footer refers to the page just started.
            pageIndex++;

            // عنوان
            X = F_X;
            W = paperType.Width;
            printCenter("دفتر روزنامه", PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;

            // شماره صفحه
            printLeft("شماره :  " + Functions.GetFarsiText(pageNos[pageIndex].ToString()), PrintFontClass.fontMainTitle, X, Y, W, H, false);
            X = F_X;
            Y += H;

            // نام مدرسه
            string schoolTitle = SchoolName;
            printCenter(Functions.GetFarsiText(schoolTitle), PrintFontClass.fontMainTitle, X, Y, W, H, false);
            X = F_X;
            Y += H;

            // عناوين ستون ها
            H = PrintManagment.GetTextHeight(PrintFontClass.fontListTitle, " ");
            // Heading cells are drawn two text lines tall.
            H *= 2;
            string t;
            foreach (printFields f in currentPrintFields)
            {
                W = f.fieldPercent * paperType.Width / FOOTER_HEIGHT;
                doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
                printCenter(Functions.GetFarsiText(f.title), f.titleFont, X, Y, W, H, true);
                X += W;
            }
            // After the headings, Y points at the carried-forward row; `printContent` adds H to
            // skip past it.
            Y += H;

            H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");

            // بستانکار منقول
            t = prePageCreditorSum.ToString();
            // A zero carried total is left blank rather than printed as 0.
            if (t.Equals("0")) t = "";
            X = F_X;
            W = currentPrintFields[0].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            printRight(Functions.GetFarsiText(Functions.SeparateNumber(t)), PrintFontClass.fontPrice, X, Y, W, H, true);

            // بدهکار منقول
            X += W;
            W = currentPrintFields[1].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            t = prePageDebtorSum.ToString();
            if (t.Equals("0")) t = "";
            printRight(Functions.GetFarsiText(Functions.SeparateNumber(t)), PrintFontClass.fontPrice, X, Y, W, H, true);

            // عنوان منقول
            X += W;
            W = currentPrintFields[2].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            string carried = "منقول";
            // Page number 1 prints only the word "منقول"; later pages append the previous page
            // number, e.g. page 5 shows "from page 4".
            if (pageNos[pageIndex] > 1)
            {
                carried = carried + "  از صفحه  " + Functions.GetFarsiText((pageNos[pageIndex] - 1).ToString());
            }
            printCenter(carried, currentPrintFields[2].dataFont, X, Y, W, H, true);

            // کد حسابداری
            X += W;
            W = currentPrintFields[3].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            // The remaining three cells are drawn empty, only to complete the bordered
            // carried-forward row.
            printCenter("", PrintFontClass.fontListText, X, Y, W, H, true);

            // تاریخ
            X += W;
            W = currentPrintFields[4].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            printCenter("", PrintFontClass.fontListText, X, Y, W, H, true);

            // شماره فيلد جاري
            X += W;
            W = currentPrintFields[5].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            printCenter("", PrintFontClass.fontListText, X, Y, W, H, true);
        }

        /// <summary>
        /// چاپ محتويات
        /// </summary>
        public override void printContent()
        {
            // Only rows whose account has `ParentId` 0 and whose `DailyPageNo` equals the current
            // page number are loaded; `maxRowOrder` counts the DocRowsTemp3 rows with the same
            // `rowOrder` and `ParentRowId` 0, and is used as the group size.
            db.Condition = "";
            // كوئري
            string sql = "SELECT     Account.ID AS Code, Account.Title, DocRowsTemp.*  ,(SELECT Count(DocRowsTemp3.rowOrder) AS maxRO FROM DocRowsTemp3 WHERE (DocRowsTemp3.rowOrder=DocRowsTemp.rowOrder)AND(ParentRowId=0)  ) AS maxRowOrder  FROM         Account INNER JOIN                        DocRowsTemp ON Account.ID = DocRowsTemp.AccountID  WHERE     (Account.ParentId = 0) AND (DocRowsTemp.DailyPageNo = " + pageNos[pageIndex] + ")";

            db.TableName = "DocRowsTemp";
            db.SelectSql = sql;
            // Rows must arrive ordered by `rowOrder`, since group starts and ends are detected by
            // comparing consecutive rows.
            db.OrderBy = " DocRowsTemp.dailyPageNo, DocRowsTemp.rowOrder ";
            DataTable table = db.LoadRecords();

            // A page with no rows draws nothing and leaves Y on the carried-forward row.
            if (db.IsEmptyTable(table))
            {
                return;
            }

            int rowCount = table.Rows.Count;

            X = F_X;
            // Moves below the carried-forward row the header drew; H still holds the list text
            // height set there.
            Y += H;

            string t;


            // `isFirst` marks the first row of a `rowOrder` group; `cnt` counts rows drawn so `cnt
            // >= rowCount` identifies the page's last row.
            bool isFirst = true;
            long preRowOrder = 0;
            string[] footttt = null;
            int cnt = 0;
            foreach (DataRow dr in table.Rows)
            {
                CurrentPageRowsInd = CurrentPageRowsInd + 1;
                if (CurrentPageRowsInd == 1)
                {
                    // Group size is taken only when the group counter is at its first row, which
                    // for a continued group happens on the page where it began.
                    DocRowCount = Convert.ToInt32(dr["maxRowOrder"].ToString ());
                }

                int rowOrder = Convert.ToInt32(dr["rowOrder"].ToString());

                // The sums keep growing for the whole report, so after this loop they hold the
                // totals through this page, which the footer prints and the next header carries
                // forward.
                prePageDebtorSum += Convert.ToInt64(dr["debtor"].ToString());
                prePageCreditorSum += Convert.ToInt64(dr["creditor"].ToString());

                // H is reset each row because a group's description line below multiplies it by
                // its line count.
                H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");

                // A new `rowOrder` value starts a new group, so its first row gets the date and
                // row number.
                if (rowOrder != preRowOrder)
                {
                    preRowOrder = rowOrder;
                    isFirst = true;
                }

                // بستانکار
                X = F_X;
                // Each column's left edge is the previous X plus the previous width, walking left
                // to right from creditor to row number.
                W = currentPrintFields[0].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                t = dr["creditor"].ToString();
                if (t.Equals("0")) 
                    t = "";
                printRight2(Functions.GetFarsiText(Functions.SeparateNumber(t)), currentPrintFields[0].dataFont, X, Y, W, H, false);

                // بدهکار
                X += W;
                W = currentPrintFields[1].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                t = dr["debtor"].ToString();
                if (t.Equals("0")) t = "";
                printRight2(Functions.GetFarsiText(Functions.SeparateNumber(t)), currentPrintFields[1].dataFont, X, Y, W, H, false);

                // عنوان
                X += W;
                W = currentPrintFields[2].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                // `t` still holds the debtor text here: rows without a debtor amount get their
                // title from `printLeft2`, debtor rows from `printRight2`.
                if (t.Equals(""))
                {
                    printLeft2(Functions.GetFarsiText(dr["title"].ToString()), currentPrintFields[2].dataFont, X, Y, W, H, false);
                }
                else
                {
                    printRight2(Functions.GetFarsiText(dr["title"].ToString()), currentPrintFields[2].dataFont, X, Y, W, H, false);
                }

                // کد حسابداری
                X += W;
                W = currentPrintFields[3].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                printCenter2(Functions.GetFarsiText(dr["Code"].ToString()), currentPrintFields[3].dataFont, X, Y, W, H, false);

                // تاریخ
                X += W;
                W = currentPrintFields[4].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                if (isFirst)
                {
                    string issueDate = "";
                    // اول سال مالي
                    if (rowOrder == 0)
                    {
                        // `rowOrder` 0 is dated at the start of the fiscal year in
                        // `Settings.Default.currentFiscalYearId`, 13 at its end, and 1 to 12 by
                        // the monthly date setting.
                        issueDate = DateTimeManager.ChangeDate(FiscalYears.getFiscalYearStartDate(Settings.Default.currentFiscalYearId));
                    }
                    // آخر  سال مالي
                    else if (rowOrder == 13)
                    {
                        issueDate = DateTimeManager.ChangeDate(FiscalYears.getFiscalYearEndDate(Settings.Default.currentFiscalYearId));
                    }
                    // ساير ماه ها
                    else
                    {
                        // `TajmiMahianeAsnadDate` selects the month end for 0, the middle for 1,
                        // and the month start for any other value.
                        if (Settings.Default.TajmiMahianeAsnadDate == 0)// آخر ماه
                        {
                            issueDate = DateTimeManager.ChangeDate(CF.GetMonthEndDate(rowOrder));
                        }
                        else if (Settings.Default.TajmiMahianeAsnadDate == 1)// وسط ماه
                        {
                            issueDate = DateTimeManager.ChangeDate(CF.GetMonthMiddleDate(rowOrder));
                        }
                        else // اول ماه
                        {
                            issueDate = DateTimeManager.ChangeDate(CF.GetMonthStartDate(rowOrder));
                        }
                    }
                    printCenter2(Functions.GetFarsiText(issueDate), currentPrintFields[4].dataFont, X, Y, W, H, false);
                }
                else
                {
                    printCenter2("", currentPrintFields[5].dataFont, X, Y, W, H, false);
                }

                // شماره فيلد جاري
                X += W;
                W = currentPrintFields[5].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                if (isFirst)
                {
                    // With `hasFirst` set, group 0 is numbered 1, group 1 is numbered 2, and so
                    // on.
                    int rrr = rowOrder;

                    if (hasFirst)
                    {
                        rrr = rrr + 1;
                    }
                    printCenter2(Functions.GetFarsiText(rrr + ""), currentPrintFields[5].dataFont, X, Y, W, H, false);
                    isFirst = false;
                }
                else
                {
                    printCenter2("", currentPrintFields[5].dataFont, X, Y, W, H, false);
                }
                cnt++;

                Y += H;

                // When the counted rows reach the group size, the group is complete and gets a
                // description line; counters reset for the next group.
                if (CurrentPageRowsInd == DocRowCount)
                {
                    CurrentPageRowsInd = 0;

                    DocRowCount = 0;

                    // اول سال مالي 
                    if (rowOrder == 0)
                    {
                        t = "سند افتتاحيه";
                    }
                    // آخر سال مالي
                    else if (rowOrder == 13)
                    {
                        t = "سند اختتاميه";
                    }
                    else
                    {
                        // Monthly groups use the configured title with every "mm" replaced by the
                        // month name for that `rowOrder`.
                        t = Settings.Default.TajmiMahianeAsnadTitle.Replace("mm", CF.GetMonthName(rowOrder));
                    }
                    W = currentPrintFields[2].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                    
                    // The description is wrapped to the title column width less 10 pixels; a
                    // three-line result makes H three text lines, so the whole description row
                    // grows to fit.
                    footttt = PrintManagment.SpliteText(PrintFontClass.fontListText, Functions.GetFarsiText(t), W-10);
                    H *= footttt.Length;

                    // بستانکار
                    X = F_X;
                    W = currentPrintFields[0].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                    printRight2("", currentPrintFields[0].dataFont, X, Y, W, H, false);

                    // بدهکار
                    X += W;
                    W = currentPrintFields[1].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                    printRight2("", currentPrintFields[1].dataFont, X, Y, W, H, false);

                    // عنوان
                    X += W;
                    W = currentPrintFields[2].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                    printRight(footttt, PrintFontClass.fontListText, X, Y, W, H, false);

                    // کد حسابداری
                    X += W;
                    W = currentPrintFields[3].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                    printCenter2("", currentPrintFields[3].dataFont, X, Y, W, H, false);

                    // تاریخ
                    X += W;
                    W = currentPrintFields[4].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                    printCenter2("", currentPrintFields[4].dataFont, X, Y, W, H, false);

                    // شماره فيلد جاري
                    X += W;
                    W = currentPrintFields[5].fieldPercent * paperType.Width / FOOTER_HEIGHT;
                    printCenter2("", currentPrintFields[5].dataFont, X, Y, W, H, false);

                    Y += H;

                }
                else
                    footttt = null;

                // A full-width rule is drawn under each completed group and under the page's last
                // row.
                if (footttt != null || cnt >= rowCount)
                {
                    doc.Graphics.DrawLine(pen, F_X, Y, (F_X + paperType.Width), Y);
                }
            }
        }

        /// <summary>
        /// چاپ محتويات فوتر
        /// </summary>
        public override void printFooter()
        {
             // `_H` and `_Y` keep a single text line height and a position half a line lower, so
             // text drawn in the double-height boxes below sits vertically centered.
             string t;
            int _H = H;
            int _Y = (Y + H / 2);
            H *= 2;

            doc.Graphics.DrawLine(pen, F_X, Y, (F_X + paperType.Width), Y);

            // بستانکار
            X = F_X;
            W = currentPrintFields[0].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            t = prePageCreditorSum.ToString();
            if (t.Equals("0")) 
                t = "";
            // Each total cell draws a bordered empty box, fills it, then prints the amount inset
            // one pixel on each side.
            printRight("", currentPrintFields[1].dataFont, X, Y, W, H, true);
            doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
            printRight(Functions.GetFarsiText(Functions.SeparateNumber(t)), currentPrintFields[1].dataFont, X+1, _Y, W-2, _H, false);

            // بدهکار
            X += W;
            W = currentPrintFields[1].fieldPercent * paperType.Width / FOOTER_HEIGHT;
            t = prePageDebtorSum.ToString();
            if (t.Equals("0")) t = "";
            printRight("", currentPrintFields[1].dataFont, X, Y, W, H, true);
            doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
            printRight(Functions.GetFarsiText(Functions.SeparateNumber(t)), currentPrintFields[1].dataFont, X+1, _Y, W - 2, _H, false);

            // عنوان
            X += W;
            string ltitle = "جمع نقل";
            bool isLast = false;
            DocManager docManager = new DocManager();
            // The page whose number equals the largest consolidated page number for `orgId` and
            // `fiscalYearId` is labeled a grand total and gets the signers; every other page is
            // labeled a carried total.
            if (pageNos[pageIndex] == docManager.getMaxDailysPageNoTajmi(orgId, fiscalYearId))
            {
                ltitle = "جمع كل";
                isLast = true;
            }
            printCenter(ltitle, currentPrintFields[2].dataFont, X, Y, W, H, false);

            Y += H;

            // The currency note goes below the totals in a 250-pixel-wide box starting at `F_X`.
            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
            X = F_X;
            W = 250;
            printCenter("مبالغ به ريال مي باشند", PrintFontClass.fontAllText, X, Y, W, H, false);

            // امضا كنندگان در صفحه آخر
            if (isLast)
            {
                Y += 2 * H;
                W = paperType.Width / 5;
                X = F_X;
                H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
                BasicTablesManager basicTablesManager = new BasicTablesManager();
                int signerCount = 0;
                // Signers are looked up for the fiscal year's start date; `signerCount` is filled
                // by reference and splits the paper width into equal slots.
                SignerClass signers = basicTablesManager.GetSigners(FiscalYears.getFiscalYearStartDate(fiscalYearId), ref signerCount);
                if (signers != null)
                {
                    W = paperType.Width / signerCount;
                    // Each signer with a non-empty name takes the next slot left to right, post on
                    // the first line and name below it; signers with empty names leave no gap.
                    if (!signers.Name1.Equals(""))
                    {
                        printCenter(signers.Post1, PrintFontClass.fontSigner, X, Y, W, H, false);
                        printCenter(signers.Name1, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                        X += W;
                    }
                    if (!signers.Name2.Equals(""))
                    {
                        printCenter(signers.Post2, PrintFontClass.fontSigner, X, Y, W, H, false);
                        printCenter(signers.Name2, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                        X += W;
                    }
                    if (!signers.Name3.Equals(""))
                    {
                        printCenter(signers.Post3, PrintFontClass.fontSigner, X, Y, W, H, false);
                        printCenter(signers.Name3, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                        X += W;
                    }
                    if (!signers.Name4.Equals(""))
                    {
                        printCenter(signers.Post4, PrintFontClass.fontSigner, X, Y, W, H, false);
                        printCenter(signers.Name4, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                        X += W;
                    }
                    if (!signers.Name5.Equals(""))
                    {
                        printCenter(signers.Post5, PrintFontClass.fontSigner, X, Y, W, H, false);
                        printCenter(signers.Name5, PrintFontClass.fontSigner, X, Y + H, W, H, false);
                        X += W;
                    }
                }
            }
        }
        public override bool hasNextPage()
        {
            // Pages remain while `pageIndex` has not reached the last entry of `pageNos`.
            if (pageIndex < (pageNos.Length - 1))
            {
                return true;
            }
            // Closes the connection kept open since the constructor once printing ends.
            db.DisConnect();
            return false;
        }

        #region VBConversionHelper Methods


        /// <summary>
        /// Returns the running debtor sum, which after `printContent` includes every row drawn so
        /// far.
        /// </summary>
        public long getPrePageDebtorSum()
        {
            return prePageDebtorSum;
        }

        /// <summary>
        /// Returns the running creditor sum, accumulated the same way as the debtor sum.
        /// </summary>
        public long getPrePageCreditorSum()
        {
            return prePageCreditorSum;
        }

        /// <summary>
        /// Index into `pageNos` of the page whose header was drawn last, or -1 before the first
        /// header.
        /// </summary>
        public int getPageIndex()
        {
            return pageIndex;
        }
        #endregion

        /// <summary>
        /// Overwrites the running debtor sum that the next header prints as carried forward and
        /// later rows add to.
        /// </summary>
        public void setPrePageDebtorSum(long value)
        {
            prePageDebtorSum = value;
        }

        /// <summary>
        /// Overwrites the running creditor sum that the next header prints as carried forward and
        /// later rows add to.
        /// </summary>
        public void setPrePageCreditorSum(long value)
        {
            prePageCreditorSum = value;
        }





    }
}
