/*
 * Holds print settings and helpers. PaperTypeClass and PrintFontClass read their tables from files
 * unpacked by DataPacker. PrintFontClass keeps static fonts that LoadFonts replaces from the file
 * named by PrintManagment.GetPrintFontsFileName. When no fonts are saved, LoadFonts builds the
 * table from the current fonts. PrintManagment measures and wraps text on one shared off-screen
 * Graphics, and repairs Farsi text in row values before printing.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Commons.Print
{
    /// <summary>
    /// اندازه کاغذ و حاشیه ها (یک صدم اینچ)، پیش فرض A4
    /// </summary>
    public class PaperTypeClass
    {
        public int Width = 827;
        public int Height = 1169;
        /// <summary>
        /// A margin of 50 hundredths is half an inch on each side.
        /// </summary>
        public int MarginLeft = 50;
        public int MarginRight = 50;
        public int MarginTop = 50;
        public int MarginBottom = 50;
        public bool IsLandscape = false;

        /// <summary>
        /// خواندن اندازه کاغذ از جدول PaperSize فایلی که frmSetPrintFonts می نویسد
        /// </summary>
        public static PaperTypeClass Load(string fileName)
        {
            PaperTypeClass paper = new PaperTypeClass();
            // A missing file, or a file with no PaperSize rows, leaves all defaults. Only the
            // first row is read. IsLandscape is true only for the exact text "1", and a
            // non-numeric or DBNull size value makes Convert.ToInt32 throw.
            if (!File.Exists(fileName)) return paper;
            DataTable t = DataPacker.UnpackData(File.ReadAllBytes(fileName)).Tables["PaperSize"];
            if (t == null || t.Rows.Count == 0) return paper;
            DataRow row = t.Rows[0];
            paper.Width = Convert.ToInt32(row["Width"]);
            paper.Height = Convert.ToInt32(row["Height"]);
            paper.IsLandscape = row["IsLandscape"].ToString().Equals("1");
            paper.MarginTop = Convert.ToInt32(row["MarginTop"]);
            paper.MarginBottom = Convert.ToInt32(row["MarginBottom"]);
            paper.MarginLeft = Convert.ToInt32(row["MarginLeft"]);
            paper.MarginRight = Convert.ToInt32(row["MarginRight"]);
            return paper;
        }
    }

    /// <summary>
    /// تنظیمات یک ستون در چاپ لیست
    /// </summary>
    public class PrintedListOption
    {
        public int width;
        public string title = "";
        public int colIndex;
        public bool HasSum;
    }

    /// <summary>
    /// تنظیمات چاپ یک لیست
    /// </summary>
    public class PrintedOption
    {
        /// <summary>
        /// Starts as an empty array, so loops over the columns work without a null check.
        /// </summary>
        public PrintedListOption[] listOptions = new PrintedListOption[0];
        public string reportFooter = "";
        public string pageFooter = "";
        public string reprotTitle = "";
        public string pageTitle = "";
    }

    /// <summary>
    /// فونتهای چاپ که در فرم تنظیم فونتها ذخیره می شوند
    /// </summary>
    public static class PrintFontClass
    {
        /// <summary>
        /// These starting fonts stay in use until LoadFonts finds saved rows that replace them.
        /// </summary>
        public static Font fontMainTitle = GetFont("Tahoma", 14, true);
        public static Font fontListTitle = GetFont("Tahoma", 9, true);
        public static Font fontListText = GetFont("Tahoma", 9, false);
        public static Font fontDate = GetFont("Tahoma", 9, false);
        public static Font fontPrice = GetFont("Tahoma", 9, false);
        public static Font fontSigner = GetFont("Tahoma", 9, true);
        public static Font fontAllText = GetFont("Tahoma", 9, false);

        public static Font GetFont(string name, int size, bool bold)
        {
            return new Font(name, size, bold ? FontStyle.Bold : FontStyle.Regular);
        }

        /// <summary>
        /// خواندن فونتهای ذخیره شده و تنظیم فونتهای چاپ؛ جدول PrintFonts را باز می گرداند
        /// </summary>
        public static DataTable LoadFonts()
        {
            DataTable table = null;
            string fileName = PrintManagment.GetPrintFontsFileName();
            if (File.Exists(fileName))
                table = DataPacker.UnpackData(File.ReadAllBytes(fileName)).Tables["PrintFonts"];
            // The table is null either when the file is missing or when the file has no PrintFonts
            // table.
            if (table == null)
            {
                table = new DataTable("PrintFonts");
                table.Columns.Add("Position");
                table.Columns.Add("FontName");
                table.Columns.Add("FontSize");
                table.Columns.Add("IsBold");
                // Nothing saved yet: the settings form starts from the fonts in use.
                string[] positions = { "MainTitle", "ListTitle", "ListText", "Date", "Price", "Signer", "AllText" };
                Font[] fonts = { fontMainTitle, fontListTitle, fontListText, fontDate, fontPrice, fontSigner, fontAllText };
                for (int i = 0; i < positions.Length; i++)
                    table.Rows.Add(positions[i], fonts[i].Name, ((int)fonts[i].Size).ToString(), fonts[i].Bold ? "1" : "0");
            }
            // Rows with an unknown Position are ignored. When two rows share a Position, the later
            // row wins.
            foreach (DataRow row in table.Rows)
            {
                // FontSize must be whole-number text; a value such as "9.5" makes Convert.ToInt32
                // throw a FormatException.
                Font f = GetFont(row["FontName"].ToString(), Convert.ToInt32(row["FontSize"].ToString()), row["IsBold"].ToString().Equals("1"));
                switch (row["Position"].ToString())
                {
                    case "MainTitle": fontMainTitle = f; break;
                    case "ListTitle": fontListTitle = f; break;
                    case "ListText": fontListText = f; break;
                    case "Date": fontDate = f; break;
                    case "Price": fontPrice = f; break;
                    case "Signer": fontSigner = f; break;
                    case "AllText": fontAllText = f; break;
                }
            }
            return table;
        }
    }

    /// <summary>
    /// توابع کمکی چاپ
    /// </summary>
    public static class PrintManagment
    {
        /// <summary>
        /// A 1x1 bitmap gives a Graphics that is used only for measuring, and all helpers here
        /// share it.
        /// </summary>
        private static Graphics graphics = Graphics.FromImage(new Bitmap(1, 1));

        public static string GetPrintFontsFileName()
        {
            return Functions.InstallPath + "\\PrintFonts.dat";
        }

        public static string GetFarsiText(string text)
        {
            return Functions.GetFarsiText(text);
        }

        public static int GetTextHeight(Font font, string text)
        {
            // The height is rounded up, so a measured 15.2 becomes 16.
            return (int)Math.Ceiling(graphics.MeasureString(text, font).Height);
        }

        /// <summary>
        /// شکستن متن به سطرهایی که در عرض داده شده جا شوند
        /// </summary>
        public static string[] SpliteText(Font font, string text, int width)
        {
            // Words are added greedily. For example, at width 100, if "aa bb" measures 80 and "aa
            // bb cc" measures 120, the result is "aa bb" and "cc". A first word wider than the
            // width is still placed alone on its line.
            List<string> lines = new List<string>();
            string line = "";
            foreach (string word in text.Split(' '))
            {
                string test = line.Equals("") ? word : line + " " + word;
                if (!line.Equals("") && graphics.MeasureString(test, font).Width > width)
                {
                    lines.Add(line);
                    line = word;
                }
                else line = test;
            }
            // The last line is always added, so empty text returns one empty line.
            lines.Add(line);
            return lines.ToArray();
        }

        /// <summary>
        /// اصلاح حروف فارسی مقادیر متنی یک سطر برای چاپ
        /// </summary>
        public static DataRow RepairDataRow(DataRow row)
        {
            // Read-only columns are skipped. DBNull and other non-string values are left as they
            // are, and the same row is changed in place and returned.
            foreach (DataColumn c in row.Table.Columns)
                if (!c.ReadOnly && row[c] is string)
                    row[c] = Functions.RepairFarsiText((string)row[c]);
            return row;
        }

        public static DataGridViewRow RepairDataRow(DataGridViewRow row)
        {
            // Every cell holding a string is rewritten in place.
            foreach (DataGridViewCell c in row.Cells)
                if (c.Value is string)
                    c.Value = Functions.RepairFarsiText((string)c.Value);
            return row;
        }
    }
}
