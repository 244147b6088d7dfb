/*
 * Prints one cheque on a single page. printHeader looks up the cheque by the id given to the
 * constructor and builds four strings: the amount in words and in digits, and the issue date in
 * words and in digits. It records a print event, then draws each value at the position, and within
 * the width, read from the cheque print settings. The signer names passed in are drawn side by
 * side along the signer line. printContent and printFooter draw nothing, and hasNextPage returns
 * false, so printing always stops after this one page.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using Commons;
using common;
using Commons.Print;
using Common;
using AccountingEngin;

namespace accounting.report
{
    public class rptCheque : PrintManager
    {
        /// <summary>
        /// Starts at -1; the constructor always overwrites it with the cheque to print.
        /// </summary>
        private long chequeId = -1;
        /// <summary>
        /// At most the first five entries are drawn; a null or empty array draws no signer line.
        /// </summary>
        private string[] signers;

        public rptCheque(System.Drawing.Printing.PrintPageEventArgs doc,long chequeId,string[] signers, PaperTypeClass paperType)
            : base(doc,paperType)
        {
            this.chequeId = chequeId;
            this.signers = signers;
        }
        public override void printHeader()
        {
            ChequeManager chequeMan = new ChequeManager();
            ChequeClass cheque = chequeMan.getCheque(chequeId);
            // An unknown id prints a blank page and logs no print event.
            if (cheque == null) return;
            string orgTitle = ZalroNex.Properties.Settings.Default.currentOrgTitle;
            string amountChar = Commons.Functions.GetCharactricalOfNumber(cheque.amount) + " ريال";
            string amountNumber = Commons.Functions.GetFarsiText(Commons.Functions.SeparateNumber(cheque.amount));
            string dateChar = Commons.Functions.GetCharactricalOfDate(cheque.issueDate);
            string dateNumber = Commons.Functions.GetFarsiText(DateTimeManager.ChangeDate(cheque.issueDate));
            // The event is saved before anything is drawn, so it is recorded once per call for any
            // cheque that is found.
            EventsLogManager.SaveEvent(new EventsLogClass("چک ها", "چاپ چک",
                                       cheque.chequeId, cheque.serialNo, EventLogOperation.Print));
            ChequePrintSetting cps = ChequePrintSetting.GetChequePrintSetting();

            // When this setting is on, both amount strings gain an X at each end, so "12,000"
            // becomes "X12,000X".
            if (cps.ShowX)
            {
                amountChar = "X" + amountChar + "X";
                amountNumber = "X" + amountNumber + "X";
            }

            //چاپ بر فراز چک
            if (cps.PrintPorFarajh)
            {
                // fontPrice is shared through PrintFontClass, so the original is kept in fTmp and
                // put back on the next lines. Without that, the amount in digits further down, and
                // any later report, would use the six-times font. The Font constructor throws when
                // a family has no bold face, so the catch retries with the regular style.
                Font fTmp = PrintFontClass.fontPrice;
                try
                {
                    PrintFontClass.fontPrice = new Font(fTmp.FontFamily, fTmp.Size * 6, FontStyle.Bold, GraphicsUnit.Point, 178);
                }
                catch (Exception ex)
                {
                    PrintFontClass.fontPrice = new Font(fTmp.FontFamily, fTmp.Size * 6, FontStyle.Regular, GraphicsUnit.Point, 178);
                }

                // The brush is swapped to brush2 only for this large amount and is restored right
                // after it is drawn.
                System.Drawing.Brush bTmp = brush;
                this.brush = brush2;
                // This large amount uses fixed coordinates rather than the print settings.
                base.printLeft(amountNumber, PrintFontClass.fontPrice, 50, 110, 520, 160, false);
                PrintFontClass.fontPrice = fTmp;
                this.brush = bTmp;
            }

            //چاپ تاریخ عددی
            base.printRight(dateChar, PrintFontClass.fontAllText, cps.DateCharX, cps.DateCharY, cps.DateCharW, 25, false);
            base.printLeft(dateNumber, PrintFontClass.fontDate, cps.DateNumberX, cps.DateNumberY, cps.DateNumberW, 25, false);
            //چاپ مبلغ
            base.printRight(amountChar, PrintFontClass.fontAllText, cps.AmountCharX, cps.AmountCharY, cps.AmountCharW, 50, false);
            //چاپ در وجه
            if (cheque.recieverBankNo.Trim().Equals(""))
            {
                base.printRight(cheque.recieverName, PrintFontClass.fontAllText, cps.ReciverX, cps.ReciverY, cps.ReciverW, 25, false);
            }
            else
            {
                base.printRight(cheque.recieverBankNo + " "+
                    cheque.recieverBankName +" "+cheque.recieverBankBranch
                    +" به نام " + cheque.recieverName, PrintFontClass.fontAllText, cps.ReciverX, cps.ReciverY, cps.ReciverW, 25, false);

            }
            //چاپ مبلغ عددی
            base.printLeft(amountNumber, PrintFontClass.fontPrice, cps.AmountNumberX, cps.AmountNumberY, cps.AmountNumberW, 25, false);
            // Each signer is drawn at SignerX plus a multiple of SignerW. With SignerX 100 and
            // SignerW 150, the first three go at 100, 250 and 400.
            if (signers != null && signers.Length > 0)
            {
                int signerX = cps.SignerX;
                int signerW = cps.SignerW / signers.Length;
                base.printLeft(signers[0], PrintFontClass.fontSigner, signerX, cps.SignerY, cps.SignerW, 25, false);
                signerX += cps.SignerW;
                if (signers.Length > 1)
                {
                    base.printLeft(signers[1], PrintFontClass.fontSigner, signerX, cps.SignerY, cps.SignerW, 25, false);
                    signerX += cps.SignerW;
                }
                if (signers.Length > 2)
                {
                    base.printLeft(signers[2], PrintFontClass.fontSigner, signerX, cps.SignerY, cps.SignerW, 25, false);
                    signerX += cps.SignerW;
                }
                if (signers.Length > 3)
                {
                    base.printLeft(signers[3], PrintFontClass.fontSigner, signerX, cps.SignerY, cps.SignerW, 25, false);
                    signerX += cps.SignerW;
                }
                if (signers.Length > 4)
                {
                    base.printLeft(signers[4], PrintFontClass.fontSigner, signerX, cps.SignerY, cps.SignerW, 25, false);
                    signerX += cps.SignerW;
                }
            }
        }

        public override void printContent()
        {
      
        }
        public override void printFooter()
        {
        }

        /// <summary>
        /// A cheque always fits on one page.
        /// </summary>
        public override bool hasNextPage()
        {
            return false;
        }
    }
}
