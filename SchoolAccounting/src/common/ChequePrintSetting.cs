using System;
using System.Data;
using System.IO;
using Commons;
using Commons.Print;

namespace common
{
    /// <summary>
    /// Where rptCheque places each field on the cheque, in hundredths of an inch from the top
    /// left corner of the sheet, as the cheque is fed into the printer. X and Y are the top left
    /// of a field's box and W its width. The defaults fit a standard bank cheque (about 18 by 8
    /// cm) fed at the top left corner. Kept as a packed file beside the print fonts file.
    /// </summary>
    public class ChequePrintSetting
    {
        /// <summary>
        /// Wraps the amount in X marks in words and in figures so nothing can be added.
        /// </summary>
        public bool ShowX = true;
        /// <summary>
        /// Prints the amount a second time, large and grey, across the cheque.
        /// </summary>
        public bool PrintPorFarajh = false;

        //تاريخ به حروف
        public int DateCharX = 230;
        public int DateCharY = 75;
        public int DateCharW = 420;
        //تاريخ به عدد
        public int DateNumberX = 40;
        public int DateNumberY = 35;
        public int DateNumberW = 170;
        //مبلغ به حروف
        public int AmountCharX = 110;
        public int AmountCharY = 110;
        public int AmountCharW = 540;
        //مبلغ به عدد
        public int AmountNumberX = 40;
        public int AmountNumberY = 225;
        public int AmountNumberW = 200;
        //در وجه
        public int ReciverX = 110;
        public int ReciverY = 170;
        public int ReciverW = 540;
        //امضا كنندگان
        public int SignerX = 40;
        public int SignerY = 270;
        public int SignerW = 150;

        private const string TABLE_NAME = "ChequePrintSetting";

        private static string GetChequePrintSettingFileName()
        {
            string fontsFile = PrintManagment.GetPrintFontsFileName();
            return fontsFile.Substring(0, fontsFile.LastIndexOf("\\") + 1) + "ChequePrintSetting.dat";
        }

        /// <summary>
        /// The saved setting, or the defaults when nothing is saved or the file cannot be read.
        /// A value missing from the file keeps its default.
        /// </summary>
        public static ChequePrintSetting GetChequePrintSetting()
        {
            ChequePrintSetting cps = new ChequePrintSetting();
            string fileName = GetChequePrintSettingFileName();
            if (!File.Exists(fileName)) return cps;
            DataTable table;
            try
            {
                table = DataPacker.UnpackData(File.ReadAllBytes(fileName)).Tables[TABLE_NAME];
            }
            catch
            {
                return cps;
            }
            if (table == null || table.Rows.Count == 0) return cps;
            DataRow row = table.Rows[0];
            cps.ShowX = GetValue(row, "ShowX", cps.ShowX ? 1 : 0) == 1;
            cps.PrintPorFarajh = GetValue(row, "PrintPorFarajh", cps.PrintPorFarajh ? 1 : 0) == 1;
            cps.DateCharX = GetValue(row, "DateCharX", cps.DateCharX);
            cps.DateCharY = GetValue(row, "DateCharY", cps.DateCharY);
            cps.DateCharW = GetValue(row, "DateCharW", cps.DateCharW);
            cps.DateNumberX = GetValue(row, "DateNumberX", cps.DateNumberX);
            cps.DateNumberY = GetValue(row, "DateNumberY", cps.DateNumberY);
            cps.DateNumberW = GetValue(row, "DateNumberW", cps.DateNumberW);
            cps.AmountCharX = GetValue(row, "AmountCharX", cps.AmountCharX);
            cps.AmountCharY = GetValue(row, "AmountCharY", cps.AmountCharY);
            cps.AmountCharW = GetValue(row, "AmountCharW", cps.AmountCharW);
            cps.AmountNumberX = GetValue(row, "AmountNumberX", cps.AmountNumberX);
            cps.AmountNumberY = GetValue(row, "AmountNumberY", cps.AmountNumberY);
            cps.AmountNumberW = GetValue(row, "AmountNumberW", cps.AmountNumberW);
            cps.ReciverX = GetValue(row, "ReciverX", cps.ReciverX);
            cps.ReciverY = GetValue(row, "ReciverY", cps.ReciverY);
            cps.ReciverW = GetValue(row, "ReciverW", cps.ReciverW);
            cps.SignerX = GetValue(row, "SignerX", cps.SignerX);
            cps.SignerY = GetValue(row, "SignerY", cps.SignerY);
            cps.SignerW = GetValue(row, "SignerW", cps.SignerW);
            return cps;
        }

        private static int GetValue(DataRow row, string name, int defaultValue)
        {
            if (!row.Table.Columns.Contains(name)) return defaultValue;
            int value;
            if (!int.TryParse(row[name].ToString(), out value)) return defaultValue;
            return value;
        }
    }
}
