/*
 * Prints the minutes of one session as a paged document, loading the session's comment, decision
 * titles and cheques once at construction and pre-splitting the text into lines no wider than the
 * paper minus 20. On every page printHeader draws the titles and time row, printContent runs three
 * sections in a fixed order, and printFooter draws the signer row when footerMustBePrinted is set.
 * Each section draws as many of its remaining lines as fit above FOOTER_HEIGHT and advances its
 * own index. A later section returns at once while an earlier one still has lines, so the sections
 * continue across pages one after another. X, Y, W and H are shared cursors that every method
 * overwrites: Y flows from header to content to footer, and H carries over between methods.
 */
using System.Data;
using System.Collections.Generic;
using System.Drawing.Printing;
using Commons;
using Commons.Print;
using common;
using SchoolAccounting;
using AccountingEngin;

namespace accounting.report
{
    public class rptSessions : PrintManager
    {
        /// <summary>
        /// Space kept free at the page bottom for the signer row; every fit test stops adding lines
        /// once Y + rows * H + 100 would pass paperHeight.
        /// </summary>
        private const int FOOTER_HEIGHT = 100;

        private long orgId;
        private int fiscalYearId;
        private long sessionId;
        /// <summary>
        /// Shared drawing cursor. The fit test at the start of printComment uses the body-text H
        /// that printHeader leaves behind, and printFooter draws at the Y where the last section
        /// stopped.
        /// </summary>
        private int X, Y, W, H;
        /// <summary>
        /// Only the constructor sets this to false, so once a section sets it, every later page
        /// also gets the signer row.
        /// </summary>
        private bool footerMustBePrinted = false;
        private string[] commentLines = null;
        private string[] decisions = null;
        /// <summary>
        /// Each array stays null when nothing was loaded for its section; hasNextPage and the
        /// sections test for null before using the array.
        /// </summary>
        private common.ChequeClass[] cheques = null;

        /// <summary>
        /// Count of lines or cheques already drawn; a section is done when its index equals its
        /// array's length, and the values carry over from page to page.
        /// </summary>
        private int commentLineIndex;
        private int decisionIndex;
        private int chequeIndex;

        /// <summary>
        /// Set by printHeader and read by printFooter to choose the signers, so the header must run
        /// before the footer on each page.
        /// </summary>
        private long sessionDate = 0;

        public rptSessions(PrintPageEventArgs doc, long orgId, int fiscalYearId, long sessionId,
                        PaperTypeClass paperType) : base(doc, paperType)
        {
            this.orgId = orgId;
            this.fiscalYearId = fiscalYearId;
            this.sessionId = sessionId;
            footerMustBePrinted = false;
            // Loading here reads the database and writes an event log entry, so building the
            // report has these effects even if nothing is printed.
            loadData();
        }

        private void loadData()
        {
            // Every section starts again from its first line after a fresh load.
            commentLineIndex = 0;
            decisionIndex = 0;
            chequeIndex = 0;

            DBAccess db = DBAccess.GetDB("sessions");            
            db.Condition = "sessionId=" + sessionId;
            string comment = db.GetValueAsString("comment");
            long sessionNo = db.GetValueAsLong("sessionNo");
            // The split width matches the W - 20 box that printComment draws each line into, so a
            // split line fits its box.
            commentLines = PrintManagment.SpliteText(PrintFontClass.fontAllText, Functions.GetFarsiText(comment),
                paperType.Width - 20);

            // The same connection is pointed at the decisions table. All titles are split and
            // joined into one list, so a long title can break across a page boundary.
            db.TableName = "sessionDecisions";
            db.Condition = "sessionId=" + sessionId;

            DataTable table = db.LoadRecords();
            if (!db.IsEmptyTable(table))
            {
                List<string> lines = new List<string>();

                for (int i = 0; i < table.Rows.Count; i++)
                {
                    string[] ss = PrintManagment.SpliteText(PrintFontClass.fontAllText,
                           Functions.GetFarsiText(table.Rows[i]["title"].ToString()),
                           paperType.Width - 20);

                    foreach (string s in ss)
                        lines.Add(s);
                }

                // decisions stays null when no lines were produced, which hasNextPage and
                // printDecisions treat as having no decisions section.
                if (lines.Count > 0)
                {
                    decisions = lines.ToArray();
                }
            }
            db.DisConnect();

            // The cut only affects the logged text; a 300-character comment is logged as its first
            // 240 characters plus "...", which is 243 characters. commentLines was already built
            // from the full text.
            if (comment.Length > 240)
                comment = comment.Substring(0, 240) + "...";

            // An Edit event for this session is logged each time the report is built.
            EventsLogManager.SaveEvent(
                new EventsLogClass("جلسات شوراي مالي", comment, sessionId, sessionNo, EventLogOperation.Edit));

            ChequeManager cm = new ChequeManager();
            cheques = cm.getSessionCheques(sessionId);
        }

        public override void printHeader()
        {
            Y = F_Y;
            if (common.MyVariables.HeaderImage != null)
            {
                W = 160;
                // Centres the 160-wide image; with a paper width of 700, X = F_X + 350 - 80 = F_X
                // + 270. The image is 80 high and is drawn from F_Y - 30, so Y ends at F_Y + 50.
                X = F_X + (paperType.Width / 2 - W / 2);
                Y = F_Y - 30;
                doc.Graphics.DrawImage(common.MyVariables.HeaderImage, new System.Drawing.Rectangle(X, Y, W, W / 2));
                Y += 80;
            }

            //چاپ سربرگ----------------------------------------------------------
            H = PrintManagment.GetTextHeight(PrintFontClass.fontMainTitle, " ");
            X = F_X;
            W = paperType.Width;

            printCenter("بسمه تعالي", PrintFontClass.fontMainTitle, X, Y, W, H, false);

            Y += H;

            printCenter("صورتجلسه شوراي مالي آموزشگاه", PrintFontClass.fontMainTitle, X, Y, W, H, false);
            Y += H;

            string title = ZalroNex.Properties.Settings.Default.currentOrgTitle;

            printCenter(Functions.GetFarsiText(title), PrintFontClass.fontMainTitle, X, Y, W, H, false);
            //----------------------------------------------------------

            DBAccess db = DBAccess.GetDB("sessions");
            db.Condition = "sessionId=" + sessionId;

            X = F_X;

            Y += H;
            W = paperType.Width;

            // Region name, state name and session number go on one right-aligned line across the
            // full width.
            string part3 = "اداره آموزش و پرورش : " +
                ZalroNex.Properties.Settings.Default.regionName + "        " +            
                ZalroNex.Properties.Settings.Default.stateName 
                + "       جلسه شماره : " +
                Functions.GetFarsiText(db.GetValue("sessionNo").ToString());

            printRight(part3, PrintFontClass.fontAllText, X, Y, W, H, false);

            // From here on H is the body-text height, and the content sections start with this
            // value.
            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
            Y += H;
            X = F_X;
            printCenter("", PrintFontClass.fontAllText, X, Y, W, H, true);

            // The time row uses nine columns of width/9, filled from the left edge with each value
            // followed by its label. The date value gets W + 40, and the day value and its label
            // get W - 20 each, so the row still sums to 9W. With a width of 900 the columns are
            // 100, 100, 100, 100, 140, 100, 80, 80, 100.
            W = paperType.Width / 9;

            printRight(
                           Functions.GetFarsiText(db.GetValueAsString("endTime")),
                           PrintFontClass.fontDate, X, Y, W, H, false);
            X += W;
            printLeft("ساعت پايان :", PrintFontClass.fontAllText, X, Y, W, H, false);
            X += W;

            printRight(
                           Functions.GetFarsiText(db.GetValueAsString("startTime")),
                           PrintFontClass.fontDate, X, Y, W, H, false);
            X += W;
            printLeft("ساعت شروع :", PrintFontClass.fontAllText, X, Y, W, H, false);
            X += W;

            W += 40;

            // Kept in a field for printFooter's signer lookup as well as printed here.
            sessionDate = db.GetValueAsLong("sessionDate");
            printRight(Functions.GetFarsiText(DateTimeManager.ChangeDate(sessionDate)),
                PrintFontClass.fontDate, X, Y, W, H, false);
            X += W;
            W -= 40;
            printLeft("تاريخ :", PrintFontClass.fontAllText, X, Y, W, H, false);
            X += W;

            W -=20;
            printRight(db.GetValueAsString("sessionDay"), PrintFontClass.fontAllText, X, Y, W, H, false);
            X += W;
            printLeft("روز :", PrintFontClass.fontAllText, X, Y, W, H, false);
            X += W;
            W += 20;
            printRight("زمان جلسه :",
                PrintFontClass.fontAllText, X, Y, W, H, false);
            X += W;


            // Content begins one row below the time row.
            Y += H;

            db.DisConnect();            
        }

        private void printComment()
        {
            // No comment lines, or all of them already printed, means nothing is drawn on this
            // page.
            if (commentLines == null)
                return;

            if (commentLineIndex == commentLines.Length)
                return;

            DBAccess db = DBAccess.GetDB("sessions");
            db.Condition = "sessionId=" + sessionId;

            X = F_X;
            W = paperType.Width;

            // num shrinks until the remaining lines plus one extra row fit above the footer.
            // Example: Y 300, H 20, paperHeight 1100 and 50 lines left gives 300 + (num + 1) * 20
            // + 100 <= 1100, so num = 34 and 16 lines move to the next page.
            int count = commentLines.Length - commentLineIndex;
            int num = count;

            while (Y + (num + 1) * H + FOOTER_HEIGHT > paperHeight)
                num--;

            // The frame is sized in body-text rows: the heading, num lines and one spare row.
            printCenter("", PrintFontClass.fontAllText, X, Y, W, (num + 2) * H, true);

            // The heading uses the title font height, and H is set back to the body height before
            // the lines are drawn.
            H = PrintManagment.GetTextHeight(PrintFontClass.fontMainTitle, " ");

            printRight("الف - مشروح مذاکرات",
                    PrintFontClass.fontMainTitle, X, Y, W, H, false);

            Y += H;

            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");

            for (int i = 0; i < num; i++)
            {
                printRight(commentLines[commentLineIndex],
                    PrintFontClass.fontAllText, X, Y, W - 20, H, false);

                commentLineIndex++;

                Y += H;
            }

            db.DisConnect();

            Y += H;
            // The signer row is turned on here only when comment lines spill onto a later page.
            if (commentLineIndex < commentLines.Length)
                footerMustBePrinted = true;
        }

        private void printDecisions()
        {
            // Decisions wait until every comment line has been drawn, which keeps the sections in
            // order across pages.
            if (commentLines != null)
            {
                if (commentLineIndex < commentLines.Length)
                    return;
            }

            if (decisions == null)
                return;

            if (decisionIndex == decisions.Length)
                return;

            DBAccess db = DBAccess.GetDB("sessions");
            db.Condition = "sessionId=" + sessionId;

            X = F_X;
            W = paperType.Width;

            int count = decisions.Length - decisionIndex;
            int num = count;

            // Same fit test as the comment section. If not a single line fits, nothing is drawn
            // and the section starts on the next page.
            while (Y + (num + 1) * H + FOOTER_HEIGHT > paperHeight)
                num--;

            if (num <= 0)
            {
                db.DisConnect();
                return;
            }

            printCenter("", PrintFontClass.fontAllText, X, Y, W, (num + 2) * H, true);
            H = PrintManagment.GetTextHeight(PrintFontClass.fontMainTitle, " ");

            printRight("ب - تصميمات اتخاذ شده",
                    PrintFontClass.fontMainTitle, X, Y, W, H, false);

            string mosavvebe = "(براساس مصوبه جلسه شماره " +
                Functions.GetFarsiText(db.GetValue("sessionNo").ToString()) +
                " مورخه  " +
                Functions.GetFarsiText(DateTimeManager.ChangeDate(db.GetValueAsLong("sessionDate"))) +
                " انجمن اولياء و مربيان آموزشگاه):";

            Y += H;

            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");

            for (int i = 0; i < num; i++)
            {
                printRight(decisions[decisionIndex],
                    PrintFontClass.fontAllText, X, Y, W - 20, H, false);

                decisionIndex++;

                Y += H;
            }

            // A blank row is left below the decisions before the cheque section or the footer.
            Y += H;

            // The signatures are drawn by printFooter, which the print driver calls at the end of
            // the page, under the decisions or under the cheques that follow them.
            footerMustBePrinted = true;

            db.DisConnect();
        }

        private void printCheques()
        {
            // Cheques wait for both the comment and decision sections to finish.
            if (commentLines != null)
            {
                if (commentLineIndex < commentLines.Length)
                    return;
            }
            if (decisions != null)
            {
                if (decisionIndex < decisions.Length)
                    return;
            }

            if (cheques == null)
                return;

            if (chequeIndex == cheques.Length)
                return;

            DBAccess db = DBAccess.GetDB("cheques");
            string condition = "(sessionId=" + sessionId + ")";
            db.Condition = condition;
            // An empty id list is turned into null before it is handed to getDocNos.
            long[] docIds = db.GetValuesArrayAsLong("chequeId").ToArray();
            if (docIds.Length == 0)
                docIds = null;

            ChequeManager cm = new ChequeManager();

            // The intro names the document numbers for this session's cheques. It is split again
            // on each call, so it is repeated on every page the cheques continue onto.
            condition = "بر اساس تصميم(هاي) گرفته شده،  فاکتور(هاي) ضميمه سند(اسناد) شماره  " + cm.getDocNos(docIds, fiscalYearId) +
                " بررسي و صدور چک يا چک هاي ";

            string[] lines = PrintManagment.SpliteText(PrintFontClass.fontAllText, Functions.GetFarsiText(condition),
                paperType.Width - 20);

            X = F_X;

            // A one-row gap is added using the H left by the previous section.
            Y += H;
            W = paperType.Width;

            int count = cheques.Length - chequeIndex;
            int num = count;

            // Each candidate row count also includes the heading, the closing sentence and the
            // intro lines. Example: 2 intro lines, H 20, Y 600 and paperHeight 1100 give 600 +
            // (num + 4) * 20 + 100 <= 1100, so at most 16 cheques are drawn.
            while (Y + (num + 2 + lines.Length) * H + FOOTER_HEIGHT > paperHeight)
                num--;

            // If not even one cheque fits, the whole section moves to the next page; the footer
            // flag is left as the sections before set it, so the decisions keep their signatures.
            if (num <= 0)
            {
                db.DisConnect();
                return;
            }

            footerMustBePrinted = true;

            printCenter("", PrintFontClass.fontAllText, X, Y,
                W, (num + 2 + lines.Length) * H, true);
            H = PrintManagment.GetTextHeight(PrintFontClass.fontMainTitle, " ");

            printRight("ج - تائيد اسناد و صدور چک",
                    PrintFontClass.fontMainTitle, X, Y, W, H, false);

            Y += H;

            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");

            for (int j = 0; j < lines.Length; j++)
            {
                printRight(lines[j],
                    PrintFontClass.fontAllText, X, Y, W - 20, H, false);
                Y += H;
            }

            for (int i = 0; i < num; i++)
            {
                // Numbering uses chequeIndex + 1, so it keeps counting on later pages. The number
                // is right-aligned in a W - 20 box and the cheque text in a W - 50 box, so the
                // text ends 30 units left of the number.
                printRight(Functions.GetFarsiText("-" + System.Convert.ToString(chequeIndex + 1)),
                    PrintFontClass.fontAllText, X, Y, W - 20, H, false);

                condition = "چک به شماره سريال " + cheques[chequeIndex].serialNo + " و به مبلغ " +
                Functions.SeparateNumber(cheques[chequeIndex].amount) + "  و به تاريخ " +
                DateTimeManager.ChangeDate(cheques[chequeIndex].issueDate);

                condition = Functions.GetFarsiText(condition);

                printRight(condition,
                    PrintFontClass.fontAllText, X, Y, W - 50, H, false);

                chequeIndex++;

                Y += H;
            }

            db.DisConnect();

            // The closing sentence is drawn after the cheques on every page where this section
            // prints.
            condition = "مورد تائيد اعضاي شوراي مالي مي باشد";
            printRight(condition, PrintFontClass.fontAllText, X, Y, W, H, false);
            Y += H;
        }

        public override void printContent()
        {
            // The order matters: each later method returns early until the earlier sections have
            // finished.
            printComment();
            printDecisions();
            printCheques();
        }

        public override void printFooter()
        {
            if (!footerMustBePrinted)
                return;

            X = F_X;
            W = paperType.Width;

            // The signer block is framed four rows high from the Y and H left by the last section.
            printCenter("", PrintFontClass.fontAllText, X, Y, W, H * 4, true);

            DBAccess db = DBAccess.GetDB("sessions");
            db.Condition = "sessionId=" + sessionId;

            X = F_X;
            W = paperType.Width / 6;

            H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");

            BasicTablesManager basicManager = new BasicTablesManager();
            int count = 0;
            // GetSigners fills count, and the columns are width / count wide; with a width of 900
            // and a count of 3, each signer gets 300. Signers with an empty name take no column,
            // and the ones shown are drawn from the left edge with the post above the name.
            SignerClass signer = basicManager.GetSigners(sessionDate, ref count);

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

            db.DisConnect();
        }

        public override bool hasNextPage()
        {
            // Only the last non-null section is checked. Because later sections wait for earlier
            // ones, a non-empty last section reaches its end only after the earlier sections have
            // printed.
            if (cheques != null)
            {
                if (chequeIndex == cheques.Length)
                    return false;
                else
                    return true;
            }
            else
                if (decisions != null)
                {
                    if (decisionIndex == decisions.Length)
                        return false;
                    else
                        return true;
                }
                else
                    if (commentLines != null)
                    {
                        if (commentLineIndex == commentLines.Length)
                            return false;
                        else
                            return true;
                    }
                    else
                        return false;
        }
    }
}
