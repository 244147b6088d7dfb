/*
 * Prints one or more accounting documents, picked by docIds, as right-to-left tables with a title
 * block, paged rows, a totals footer and signer columns. The drawing cursor X, Y, W, H is shared
 * by printHeader, printContent and printFooter, so the Y that one method leaves is where the next
 * one starts drawing on the same page. printHeader loads the current document and its print rows
 * on that document's first page. printContent draws rows from printRowIndex onward, and
 * printFooter closes the page. hasNextPage either continues the same document or resets the
 * per-document state and moves on to the next id. All column widths come from the six printFields
 * built in the constructor.
 */
using System;
using System.Windows.Forms;

using System.Drawing;
using System.Drawing.Printing;
using Commons.Print;

namespace accounting.report
{
    /// <summary>
    /// Overrides the four page callbacks of PrintManager; one instance walks the whole docIds
    /// array, and its counters are not rewound once docIndex passes the end.
    /// </summary>
    public class rptDocs : PrintManager
    {
        //  used in footer and header
        //-------------------------------------
        new private const int FOOTER_HEIGHT = 100;
        long orgId;
        long fiscalYearId;
        /// <summary>
        /// Drawing cursor shared by every printing method; Y in particular carries from header to
        /// content to footer on one page.
        /// </summary>
        int X;
        int Y;
        int W;
        int H;
        //-------------------------------------

        //  used in contents
        //-------------------------------------
        long[] docIds;
        /// <summary>
        /// Position in docIds of the document being printed; only hasNextPage advances it.
        /// </summary>
        int docIndex;
        /// <summary>
        /// Next row of currentDocRows to draw; kept across pages so a long document resumes where
        /// the previous page stopped.
        /// </summary>
        int printRowIndex;
        /// <summary>
        /// Page number within the current document; printHeader increments it first thing, and
        /// hasNextPage resets it to 0 when moving to the next document.
        /// </summary>
        int pageIndex;
        int rowIndex;

        /// <summary>
        /// Loaded lazily by printHeader on a document's first page and set back to null by
        /// hasNextPage, so the next document gets fetched.
        /// </summary>
        common.docClass currentDoc = null;
        /// <summary>
        /// Print rows of currentDoc; printContent returns at once while this is null.
        /// </summary>
        common.PrintDocRowClass[] currentDocRows = null;
        //-------------------------------------

        public bool IsInTajmi = false;
        
        /// <summary>
        /// Stores the ids, zeroes all counters and builds the column definitions. Nothing is loaded
        /// from DocManager until the first printHeader.
        /// </summary>
        public rptDocs(System.Drawing.Printing.PrintPageEventArgs doc,
            long orgId,int fiscalYearId, long[] docIds,PaperTypeClass paperType)
            : base(doc,paperType)
        {
            this.orgId = orgId;
            this.fiscalYearId = fiscalYearId;
            this.docIds = docIds;

            docIndex = 0;
            printRowIndex = 0;
            pageIndex = 0;
            rowIndex = 0;
            createPrintFields();
        }

        #region Private
        //---------------------------------------
        private void createPrintFields()
        {
            // Six columns whose fieldPercent values 14+14+14+45+8+5 sum to 100, so the table spans
            // the paper width, up to integer rounding.
            this.currentPrintFields = new Commons.Print.printFields[6] ;
            



            Commons.Print.printFields printField;
            
            // colOrder 0 is drawn first at F_X, so it is the leftmost column; the row-number
            // column at index 5 ends up rightmost.
            printField = new Commons.Print.printFields();
            printField.fieldName = "creditor";
            printField.fieldPercent = 14;
            printField.isDateField = false;
            printField.colOrder = 0;
            printField.title = "بستانکار";
            this.currentPrintFields[0]=printField ;
            //-----------------------------------------
            
            printField = new Commons.Print.printFields();
            printField.fieldName = "debtor";
            printField.fieldPercent = 14;
            printField.isDateField = false;
            printField.colOrder = 1;
            printField.title = "بدهکار";
            this.currentPrintFields[1]=printField ;
            //-------------------------------------------
            printField = new Commons.Print.printFields();
            printField.fieldName = "detail";
            printField.fieldPercent = 14;
            printField.isDateField = false;
            printField.colOrder = 2;
            printField.title = "مبلغ جزء";
            this.currentPrintFields[2]=printField ;
            //-------------------------------------------
            printField = new Commons.Print.printFields();
            printField.fieldName = "title";
            printField.fieldPercent = 45;
            printField.isDateField = false;
            printField.colOrder = 3;
            printField.title = "شـــــــرح";
            this.currentPrintFields[3]=printField ;
            //-------------------------------------------
            printField = new Commons.Print.printFields();
            printField.fieldName = "accountPriority" ;
            printField.fieldPercent = 8;
            printField.isDateField = false;
            printField.colOrder = 4;
            printField.title = "کد حساب";
            this.currentPrintFields[4]=printField ;
            //----------------------------------------
            printField = new Commons.Print.printFields();
            printField.fieldName = "rowIndex";
            printField.fieldPercent = 5;
            printField.isDateField = false;
            printField.colOrder = 5;
            printField.title = "رديف";
            this.currentPrintFields[5]=printField;
            
            //-----------------------------------------
            for (int i = 0; i < this.currentPrintFields.Length; i++)
            {
                // Default fonts for every column, set before the three amount columns are
                // overridden below.
                this.currentPrintFields[i].titleFont = Commons.Print.PrintFontClass.fontListTitle;
                this.currentPrintFields[i].dataFont = Commons.Print.PrintFontClass.fontListText;

            }

            // Indexes 0 to 2 are the creditor, debtor and detail amount columns, so they use the
            // price font.
            this.currentPrintFields[0].dataFont = Commons.Print.PrintFontClass.fontPrice;
            this.currentPrintFields[1].dataFont = Commons.Print.PrintFontClass.fontPrice;
            this.currentPrintFields[2].dataFont = Commons.Print.PrintFontClass.fontPrice;

        }
        //-------------------------------------------
        #endregion

        #region Public
        //-------------------------------------------

        public override void printHeader()
        {
            Y = this.F_Y;

            #region Header Image
            // The image is optional. When present it is drawn 160 wide and 80 high, centred on the
            // paper: for width 800, X = F_X + 400 - 80 = F_X + 320. It starts 30 above F_Y, and
            // the text then moves down to F_Y + 20.
            if (common.MyVariables.HeaderImage != null)
            {
                W = 160;
                X = this.F_X + (this.paperType.Width / 2 - W / 2);
                Y = F_Y - 30;
                doc.Graphics.DrawImage(common.MyVariables.HeaderImage, new Rectangle(X, Y, W, W / 2));
                Y += 50;
            }
            #endregion

            // Row height for the title block, measured from the main title font with a single
            // space.
            H = Commons.Print.PrintManagment.GetTextHeight(Commons.Print.PrintFontClass.fontMainTitle, " ");


            // Data is fetched only on page 1 and only when currentDoc was cleared, so continuation
            // pages reuse the rows already loaded.
            this.pageIndex++;
            if (this.pageIndex == 1)
            {
                AccountingEngin.DocManager dm = new AccountingEngin.DocManager();
                if (currentDoc == null)
                {
                    // IsInTajmi selects getDocTajmi, which takes an int, so the long id is cast.
                    if (IsInTajmi)
                    {
                        currentDoc = dm.getDocTajmi( (int) this.docIds[docIndex]);
                    }
                    else
                    {
                        currentDoc = dm.getDoc(docIds[docIndex]);
                    }
                    // printContent, printFooter and hasNextPage all compare printRowIndex with the
                    // Length of this array.
                    currentDocRows = dm.getPrintDocRow(currentDoc);
                }
            }

            #region Print Title Part
            W = this.paperType.Width;
            X = this.F_X;



            // Document number drawn right-aligned across the full width, on the first title row.
            base.printRight( "شماره سند :" + Commons.Functions.GetFarsiText(currentDoc.docNo.ToString()),
                Commons.Print.PrintFontClass.fontAllText
                , X, Y, W, H, false);
            Y += H;
            // Value cells in this block use the first column's width, for example 14 * 800 / 100 =
            // 112. Each label is drawn left-aligned in a cell 200 wider, placed just after the
            // value.
            W =  this.currentPrintFields[0].fieldPercent * this.paperType.Width / FOOTER_HEIGHT;
            base.printRight( Commons.Functions.GetFarsiText(Commons.DateTimeManager.ChangeDate(currentDoc.issueDate)),
                Commons.Print.PrintFontClass.fontDate
                , X, Y, W, H, false);
            X += W;
            W += 200;
            base.printLeft( "تاريخ : ",
                Commons.Print.PrintFontClass.fontDate
                , X, Y, W, H, false);
             Y += H;

            //--------------------------------
            W = this.currentPrintFields[0].fieldPercent *this.paperType.Width / FOOTER_HEIGHT;
            X = this.F_X;
            base.printRight( Commons.Functions.GetFarsiText(currentDoc.attachment),
                Commons.Print.PrintFontClass.fontAllText
                , X, Y, W, H, false);
            X += W;
            W += 200;
            base.printLeft( "پيوست : ",
                Commons.Print.PrintFontClass.fontAllText
                , X, Y, W, H, false);

            
            //--------------------------------
            X = this.F_X;
            // Moves back up two rows so the centred heading and the journal row number share rows
            // with the fields above. From the first title row Y0, the heading lands at Y0+H, the
            // journal number at Y0 and the organisation title at Y0+2H, leaving Y at Y0+3H after
            // the block.
            Y -= (H + H);
            W = this.paperType.Width;
            base.printCenter( "سند حسابداري",
                Commons.Print.PrintFontClass.fontMainTitle
                , X, Y+H, W, H, false);
            //----------------------------------

            W = this.currentPrintFields[0].fieldPercent * this.paperType.Width / FOOTER_HEIGHT;
            // X was reset to F_X above, so this value sits in the first-column cell with its label
            // after it; the value shown is docNo.
            base.printRight( Commons.Functions.GetFarsiText(currentDoc.docNo.ToString()),
                Commons.Print.PrintFontClass.fontAllText
                , X, Y, W, H, false);
            X += W;
            W += 200;
            base.printLeft( "شماره رديف روزنامه : ",
                Commons.Print.PrintFontClass.fontAllText
                , X, Y, W, H, false);
            //-----------------------------
            X = this.F_X;
            Y += H;
            W = this.paperType.Width;
            // The organisation title comes from application settings, not from orgId.
            string orgTitle = ZalroNex.Properties.Settings.Default.currentOrgTitle;
            base.printCenter( Commons.Functions.GetFarsiText(orgTitle),
                Commons.Print.PrintFontClass.fontMainTitle
                , X, Y+H, W, H, false);


 
            Y += H+H;
            #endregion

            #region Print Title Columns
            // The column header band is twice the list title font height. Each cell is filled with
            // fillBrush and its title centred, with X advancing by the column width so the loop
            // lays out all six columns from F_X.
            H = Commons.Print.PrintManagment.GetTextHeight(Commons.Print.PrintFontClass.fontListTitle, " ");
            H *= 2;
            foreach (Commons.Print.printFields field in this.currentPrintFields)
            {


                W = field.fieldPercent * this.paperType.Width / FOOTER_HEIGHT;
                this.doc.Graphics.FillRectangle(this.fillBrush,
                    new Rectangle(this.X, this.Y, W, H));
                base.printCenter( Commons.Functions.GetFarsiText(field.title),
                    field.titleFont
                    , this.X, this.Y, W, H, true);
                this.X += W;
            }
            // Content rows start directly under the header band.
            Y += H;
            #endregion
        }

        /// <summary>
        /// Draws rows from printRowIndex until all are drawn or GeneralBookMaxRow rows are on this
        /// page.
        /// </summary>
        public override void printContent()
        {
            X = this.F_X;
            if (currentDocRows == null)
                return;
            // One text line per row, measured with the list text font.
            H = Commons.Print.PrintManagment.GetTextHeight(Commons.Print.PrintFontClass.fontListText, " ");
            int rowCount = 0;
            while (this.printRowIndex < currentDocRows.Length)
            {
                X = this.F_X;


                //----------------------------------------

                W = currentPrintFields[0].fieldPercent * this.paperType.Width / FOOTER_HEIGHT;
                // Cells follow the same order and widths as the header columns, so values line up
                // under their titles.
                base.printRight(currentDocRows[this.printRowIndex].creditor, currentPrintFields[0].dataFont,
                    X, Y, W, H, true);
                X += W;



                W = currentPrintFields[1].fieldPercent * this.paperType.Width / FOOTER_HEIGHT;
                base.printRight(currentDocRows[this.printRowIndex].debtor, currentPrintFields[1].dataFont,
                    X, Y, W, H, true);
                X += W;

                W = currentPrintFields[2].fieldPercent * this.paperType.Width / FOOTER_HEIGHT;
                base.printRight(currentDocRows[this.printRowIndex].detail, currentPrintFields[2].dataFont,
                    X, Y, W, H, true);
                X += W;


                //--------------------
                W = this.currentPrintFields[3].fieldPercent * this.paperType.Width / FOOTER_HEIGHT;

                //---------------------
                if (currentDocRows[this.printRowIndex].isLeft)
                {
                    base.printLeft(currentDocRows[this.printRowIndex].title, currentPrintFields[3].dataFont,
                        X, Y, W, H, true);
                }
                else
                {
                    base.printRight(currentDocRows[this.printRowIndex].title, currentPrintFields[3].dataFont,
                        X, Y, W, H, true);
                }


                X += W;

                W = currentPrintFields[4].fieldPercent * this.paperType.Width / FOOTER_HEIGHT;
                base.printRight(currentDocRows[this.printRowIndex].code, currentPrintFields[4].dataFont,
                    X, Y, W, H, true);

                X += W;

                W = currentPrintFields[5].fieldPercent * this.paperType.Width / FOOTER_HEIGHT;
                base.printRight(currentDocRows[this.printRowIndex].rowIndex, currentPrintFields[5].dataFont
                    ,X, Y, W, H, true);

                X += W;

                Y += H;
                rowCount++;
                this.printRowIndex++;
                // Page limit from settings. With a limit of 20 and 45 rows, the pages draw rows
                // 0-19, 20-39 and 40-44, and printRowIndex keeps the position between calls.
                if (rowCount >= ZalroNex.Properties.Settings.Default.GeneralBookMaxRow)
                    break;
            }

            // Only on the page that drew the last row, a closing row shows the document title in
            // the description column. H is doubled whenever SpliteText breaks the title into two
            // or more parts.
            if (printRowIndex == currentDocRows.Length)
            {
                W = currentPrintFields[3].fieldPercent * this.paperType.Width / FOOTER_HEIGHT;
                string[] parts = Commons.Print.PrintManagment.SpliteText(currentPrintFields[3].dataFont,
                    Commons.Functions.GetFarsiText(currentDoc.title), W);
                int rowNo = 1;
                if (parts.Length > 1)
                    rowNo = 2;
                H *= rowNo;


                X = this.F_X;
                W = currentPrintFields[0].fieldPercent * this.paperType.Width / FOOTER_HEIGHT;
                base.printRight("", Commons.Print.PrintFontClass.fontListText, X, Y, W, H, true);
                X += W;

                W = currentPrintFields[1].fieldPercent * this.paperType.Width / FOOTER_HEIGHT;
                base.printRight("", Commons.Print.PrintFontClass.fontListText, X, Y, W, H, true);
                X += W;

                W = currentPrintFields[2].fieldPercent * this.paperType.Width / FOOTER_HEIGHT;
                base.printRight("", Commons.Print.PrintFontClass.fontListText, X, Y, W, H, true);
                X += W;

                W = currentPrintFields[3].fieldPercent * this.paperType.Width / FOOTER_HEIGHT;
                base.printRight(Commons.Functions.GetFarsiText(currentDoc.title), Commons.Print.PrintFontClass.fontListText, X, Y, W, H, true);

                X += W;

                W = currentPrintFields[4].fieldPercent * this.paperType.Width / FOOTER_HEIGHT;
                base.printRight("", Commons.Print.PrintFontClass.fontListText, X, Y, W, H, true);
                X += W;
                // The last cell width uses 5, the same share as the rowIndex column's
                // fieldPercent.
                W = 5 * this.paperType.Width / FOOTER_HEIGHT;
                base.printRight("", Commons.Print.PrintFontClass.fontListText, X, Y, W, H, true);
                // Y now sits below the closing row, where printFooter starts.
                Y += H;
            }



        }
        /// <summary>
        /// Logs a print event on every call, that is once per page. It then draws either the totals
        /// block or a continuation note, then the signers, and on a document's final page updates
        /// detail rows for two document types.
        /// </summary>
        public override void printFooter()
        {
            Commons.EventsLogManager.SaveEvent(new Commons.EventsLogClass("اسناد", currentDoc.title, currentDoc.docId, currentDoc.docNo, Commons.EventLogOperation.Print));
            //----------------------------------------
            AccountingEngin.DocManager docManager = new AccountingEngin.DocManager();
            H = Commons.Print.PrintManagment.GetTextHeight(Commons.Print.PrintFontClass.fontAllText, " ");

            // printRowIndex equals the row count only after printContent drew the last row, so
            // this branch marks the document's final page.
            if (printRowIndex == currentDocRows.Length)
            {
                X = this.F_X;
                W = currentPrintFields[0].fieldPercent * this.paperType.Width / FOOTER_HEIGHT;
                // The totals row is two text lines high. The creditor and debtor sums sit in
                // shaded cells of the first column's width, and the label sits in a third cell of
                // that width.
                H *= 2;
                doc.Graphics.FillRectangle(this.fillBrush,
                    new Rectangle(X, Y, W, H));
                base.printRight(Commons.Functions.GetFarsiText(Commons.Functions.SeparateNumber(currentDoc.creditorSum)),
                    Commons.Print.PrintFontClass.fontPrice,
                    X, Y, W, H, true);
                X += W;

                doc.Graphics.FillRectangle(this.fillBrush, new Rectangle(X, Y, W, H));
                base.printRight(Commons.Functions.GetFarsiText(Commons.Functions.SeparateNumber(currentDoc.debtorSum)),
                    Commons.Print.PrintFontClass.fontPrice,
                    X, Y, W, H, true);
                X += W;

                base.printCenter( "جمع كل",
                    Commons.Print.PrintFontClass.fontAllText
                    , X, Y, W, H, false);


                //--------------------------------------------------
                Y += H;
                // H goes back to one line for the notes below the totals.
                H /= 2;
                X = this.F_X;
                W = 250;
                base.printCenter( "مبالغ به ريال مي باشند",
                    Commons.Print.PrintFontClass.fontAllText
                    , X, Y, W, H, false);
                // The page number is added only for documents longer than one page.
                if (pageIndex > 1)
                {
                    Y += H;
                    base.printCenter( "صفحه " + Commons.Functions.GetFarsiText(pageIndex.ToString()), 
                        Commons.Print.PrintFontClass.fontAllText
                        , X, Y, W, H, false);
                }

                //----------------------
                Y += H;
                // The sentence combines the debtor sum with the journal page numbers that
                // getDailyPageNos returns for this document id and IsInTajmi.
                string title = "";
                title += "جمع مبلغ   ";
                title += Commons.Functions.GetFarsiText(Commons.Functions.SeparateNumber(currentDoc.debtorSum));
                title += "   به شرح بالا به صفحه   ";
                title += Commons.Functions.GetFarsiText(docManager.getDailyPageNos(docIds[docIndex],IsInTajmi));
                title += "   در دفتر روزنامه ثبت گرديد";
                X = this.F_X;
                W = paperType.Width;
                base.printRight(title, Commons.Print.PrintFontClass.fontAllText, X, Y, W, H, false);
            }
            else
            {
                // Not the final page, so a note is drawn with the page number and a continuation
                // marker.
                X = this.F_X;
                W = 250;
                base.printCenter( "مبالغ به ريال مي باشند",
                    Commons.Print.PrintFontClass.fontAllText
                    , X, Y, W, H, false);
                Y += H;
                X = this.F_X;
                W = 450;
                base.printCenter( "صفحه " + Commons.Functions.GetFarsiText(pageIndex.ToString()) +
                    "     ادامه در صفحه بعد",
                    Commons.Print.PrintFontClass.fontAllText
                    , X, Y, W, H, false);
            }


            //----------------------------------------

            Y += 2 * H;
            X = this.F_X;
            // Recomputed because the branches above may have doubled or halved H.
            H = Commons.Print.PrintManagment.GetTextHeight(Commons.Print.PrintFontClass.fontAllText, " ");

            SchoolAccounting.BasicTablesManager basicTablesManager = new SchoolAccounting.BasicTablesManager();
            int signerNums = 0;
            // GetSigners fills signerNums through ref. Each signer with a non-empty name takes a
            // column of width paper width / signerNums, with the post above the name. Empty names
            // are skipped without advancing X, so the drawn signers stay packed from the left.
            common.SignerClass signers = basicTablesManager.GetSigners(currentDoc.issueDate, ref signerNums);
            if (signers != null)
            {
                
                W = this.paperType.Width / signerNums;
                if (!signers.Name1.Equals(""))
                {
                    base.printCenter( signers.Post1, Commons.Print.PrintFontClass.fontSigner,
                        X, Y, W, H, false);
                    base.printCenter( signers.Name1, Commons.Print.PrintFontClass.fontSigner,
                        X, Y + H, W, H, false);
                    X += W;
                }
                if (!signers.Name2.Equals(""))
                {
                    base.printCenter( signers.Post2, Commons.Print.PrintFontClass.fontSigner,
                        X, Y, W, H, false);
                    base.printCenter( signers.Name2, Commons.Print.PrintFontClass.fontSigner
                        , X, Y + H, W, H, false);
                    X += W;
                }

                if (!signers.Name3.Equals(""))
                {
                    base.printCenter( signers.Post3, Commons.Print.PrintFontClass.fontSigner
                        , X, Y, W, H, false);
                    base.printCenter( signers.Name3, Commons.Print.PrintFontClass.fontSigner
                        , X, Y + H, W, H, false);
                    X += W;
                }

                if (!signers.Name4.Equals(""))
                {
                    base.printCenter( signers.Post4, Commons.Print.PrintFontClass.fontSigner
                        , X, Y, W, H, false);
                    base.printCenter( signers.Name4, Commons.Print.PrintFontClass.fontSigner
                        , X, Y + H, W, H, false);
                    X += W;
                }

                if (!signers.Name5.Equals(""))
                {
                    base.printCenter( signers.Post5, Commons.Print.PrintFontClass.fontSigner
                        , X, Y, W, H, false);
                    base.printCenter( signers.Name5, Commons.Print.PrintFontClass.fontSigner
                        , X, Y + H, W, H, false);
                    X += W;
                }

                
            }
            //----------------------------------------
            if (printRowIndex == currentDocRows.Length)
            {
                // On the final page, for these two document types only, the loop looks at each row
                // that has details and whose debtor does not exceed its creditor. It updates every
                // detail of such a row to store that row's docRowId.
                if (currentDoc.DocType.Equals(evlara.forms.frmCreateDocWizard_DocType.SaveRecievesDocType)
                    || currentDoc.DocType.Equals(evlara.forms.frmCreateDocWizard_DocType.GetStudentPaymentsDocType))
                {
                    Commons.DBAccess cndb = Commons.DBAccess.GetDB("docRowDetails");
                    // KeepConnection holds one connection open over the whole loop. ResetDB clears
                    // the field values and condition before each update.
                    cndb.KeepConnection = true;

                    for (int j = 0; j < currentDoc.docRows.Count; j++)
                    {
                        if (currentDoc.docRows[j].docRowDetails == null)
                            continue;

                        if (currentDoc.docRows[j].debtor > currentDoc.docRows[j].creditor)
                            continue;

                        for (int i = 0; i < currentDoc.docRows[j].docRowDetails.Count; i++)
                        {
                            cndb.ResetDB();

                            cndb.AddFieldValue("docRowId", currentDoc.docRows[j].docRowId);
                            cndb.Condition="docRowDetailId=" + currentDoc.docRows[j].docRowDetails[i].docRowDetailId ;
                            cndb.Update();
                        }
                    }
                    // Any exception from DisConnect is swallowed, so the footer finishes normally.
                    try
                    {
                        cndb.DisConnect();
                    }
                    catch { }
                }

            }
        }

        /// <summary>
        /// Returns true while the current document still has rows. Otherwise it resets the row and
        /// page counters and clears currentDoc so the next header loads the next id, then reports
        /// whether ids remain. For example, two ids whose rows each fit on one page give one page
        /// per id, and the second call returns false.
        /// </summary>
        public override bool hasNextPage()
        {
            if (this.printRowIndex < currentDocRows.Length)
                return true;
            this.printRowIndex = 0;
            this.pageIndex = 0;
            docIndex++;
            currentDoc = null;
            if (this.docIndex < this.docIds.Length)
                return true;
            return false;
        }
        //-------------------------------------------
        #endregion



        //-------------------------------------------
    }
}
