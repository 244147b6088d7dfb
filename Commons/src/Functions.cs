/*
 * Provides static helpers for a Windows Forms application: grouping digits with commas, converting
 * digits and amounts into Persian words and glyphs, checking dates, emails and images, hashing and
 * encrypting text, and reading help data through DBAccess. Many properties are thin wrappers over
 * Settings.Default that save the settings on every set. Some of them keep a static fallback field
 * that the getter returns when reading the setting throws. ConvertDataSetToXmlFile and
 * ConvertDataSetToXmlString share one temp folder under InstallPath and wipe it on each call, so
 * calls to them must not overlap. Encrypt/Decrypt and their Hex variants must be called with the
 * same key and hashing flag to round-trip.
 */
using System;
using System.Text;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Net;
using Microsoft.Win32;
using System.Net.NetworkInformation;
using Commons.Properties;
using System.Security.Cryptography;
using System.Xml;

namespace Commons
{
    public class Functions
    {
        /// <summary>
        /// Shared converter that turns each byte into two uppercase hex digits, used by BytesToHex
        /// to build the SHA-1 string in Hash.
        /// </summary>
        private static Converter<byte, string> ToHexStringConverter = new Converter<byte, string>(x => x.ToString("X2"));
        /// <summary>
        /// Groups the digits of a long with commas from the right, so 1234567 becomes "1,234,567".
        /// </summary>
        public static string SeparateNumber(long number)
        {
            string intPart = number.ToString();

            //if some separators have been added then
            //first remove them
            if (!intPart.Equals(""))
            {
                try
                {
                    // The decimal round trip gives back a plain digit string; it cannot fail for a
                    // long's text, but it mirrors the string overload.
                    intPart = Convert.ToString(Convert.ToDecimal(intPart)); ;
                }
                catch
                {
                    //if non-numeric characters have been used
                    //it will give exception because they can not
                    //be processed give back original string
                    return intPart;
                }
            }

            string finalString = "";
            int counter = 0;

            // Walks from the last character to the first, prepending each one; after every third
            // character a comma is prepended unless that character was the first, so no leading
            // comma appears.
            for (int i = intPart.Length - 1; i >= 0; i--)
            {
                counter++;
                finalString = intPart.Substring(i, 1) + finalString;
                if (counter == 3)
                {
                    if (i > 0)
                    {
                        finalString = "," + finalString;
                        counter = 0;
                    }
                }
            }
            return finalString;
        }
        /// <summary>
        /// Same grouping as the long overload but for text; a null input is treated as empty and
        /// gives back an empty string.
        /// </summary>
        public static string SeparateNumber(string number)
        {
            string intPart = number;
            if (intPart == null)
                intPart = "";
            //if some separators have been added then
            //first remove them
            if (!intPart.Equals(""))
            {
                try
                {
                    // Reparsing through decimal normalises the text in the current culture, for
                    // example "007" becomes "7", and drops group separators that decimal parsing
                    // accepts; text that cannot be parsed is returned unchanged, without grouping.
                    intPart = Convert.ToString(Convert.ToDecimal(intPart)); ;
                }
                catch
                {
                    //if non-numeric characters have been used
                    //it will give exception because they can not
                    //be processed give back original string
                    return intPart;
                }
            }

            string finalString = "";
            int counter = 0;

            // Trace for "12345": characters 5, 4, 3 are prepended, a comma follows at i = 2, then
            // 2 and 1, giving "12,345".
            for (int i = intPart.Length - 1; i >= 0; i--)
            {
                counter++;
                finalString = intPart.Substring(i, 1) + finalString;
                if (counter == 3)
                {
                    if (i > 0)
                    {
                        finalString = "," + finalString;
                        counter = 0;
                    }
                }
            }
            return finalString;
        }
        /// <summary>
        /// Reverses SeparateNumber: "1,234,567" keeps only its digits and returns 1234567, and text
        /// without digits returns 0 instead of throwing.
        /// </summary>
        public static long GetNumberOfSeperatedString(string str)
        {
            string s = RemoveNonNumericChar(str);
            if (s.Trim().Equals(""))
                return 0;
            else
                return Convert.ToInt64(s);
        }
        /// <summary>
        /// Keeps only the characters that parse alone as an Int16, which for single characters
        /// means digits, then strips leading zeros through a decimal round trip: "a007b" gives "7".
        /// </summary>
        public static string RemoveNonNumericChar(string str)
        {
            string res = "";
            int i = 0;
            while (i < str.Length)
            {
                try
                {
                    // The conversion serves only as a test: a throw lands in the empty catch, and
                    // the character is dropped.
                    Convert.ToInt16(str.Substring(i, 1));
                    res = res + str.Substring(i, 1);
                }
                catch
                {
                }
                i++;
            }
            // An empty result is returned as is, because converting an empty string to decimal
            // would throw.
            if (res.Length > 0)
            {
                res = Convert.ToString(Convert.ToDecimal(res));
            }
            return res;
        }
        /// <summary>
        /// Makes the first installed input language whose culture English name contains one of the
        /// listed words the current one; if none matches, the current language is assigned back
        /// unchanged.
        /// </summary>
        public static void SetLanguageToFarsi()
        {
            InputLanguage cur = InputLanguage.CurrentInputLanguage;
            foreach (InputLanguage lang in InputLanguage.InstalledInputLanguages)
            {
                // IndexOf is case-sensitive, so each casing to accept is listed as its own test.
                if ((lang.Culture.EnglishName.IndexOf("Farsi") != -1) ||
                    (lang.Culture.EnglishName.IndexOf("farsi") != -1) ||
                    (lang.Culture.EnglishName.IndexOf("FARSI") != -1) ||
                    (lang.Culture.EnglishName.IndexOf("Persian") != -1) ||
                    (lang.Culture.EnglishName.IndexOf("persian") != -1) ||
                    (lang.Culture.EnglishName.IndexOf("Iran") != -1) ||
                    (lang.Culture.EnglishName.IndexOf("iran") != -1))
                {
                    cur = lang;
                    break;
                }
            }
            InputLanguage.CurrentInputLanguage = cur;
        }
        /// <summary>
        /// Makes the first installed input language whose culture English name contains "English"
        /// or "english" current; with no match the current language stays.
        /// </summary>
        public static void SetLanguageToEnglish()
        {
            InputLanguage cur = InputLanguage.CurrentInputLanguage;
            foreach (InputLanguage lang in InputLanguage.InstalledInputLanguages)
            {
                if ((lang.Culture.EnglishName.IndexOf("English") != -1) ||
                    (lang.Culture.EnglishName.IndexOf("english") != -1))
                {
                    cur = lang;
                    break;
                }
            }
            InputLanguage.CurrentInputLanguage = cur;
        }
        /// <summary>
        /// Replaces each ASCII digit with the glyph at the same index in data, so '3' becomes
        /// data[3]; all other characters are copied, and null returns null.
        /// </summary>
        public static string GetFarsiText(String instr)
        {
            if (instr == null)
            {
                return null;
            }

            String[] data = new string[]
            {
            "۰",
            "۱",
            "۲",
            "۳",
            "۴",
            "۵",
            "۶",
            "۷",
            "۸",
            "۹"};
            String output = "";
            for (int i = 0; i < instr.Length; i++)
            {
                switch (instr.Substring(i, 1))
                {
                    case "0":
                        output += data[0];
                        break;
                    case "1":
                        output += data[1];
                        break;
                    case "2":
                        output += data[2];
                        break;
                    case "3":
                        output += data[3];
                        break;
                    case "4":
                        output += data[4];
                        break;
                    case "5":
                        output += data[5];
                        break;
                    case "6":
                        output += data[6];
                        break;
                    case "7":
                        output += data[7];
                        break;
                    case "8":
                        output += data[8];
                        break;
                    case "9":
                        output += data[9];
                        break;
                    default:
                        output += instr.Substring(i, 1);
                        break;
                }
            }

            return output;
        }
        /// <summary>
        /// Replaces a fixed list of code points with one of two target characters: the first group
        /// all become the character with code 1610 and the second group the character with code
        /// 1705. None of the targets is itself replaced later (the 1705-to-1705 line leaves text
        /// unchanged), so the order of the calls does not alter the result.
        /// </summary>
        public static string RepairFarsiText(string text)
        {
            // ConvertFromUtf32 turns each code point into a one-character string for Replace; a
            // null text throws here.
            text = text.Replace(char.ConvertFromUtf32(1609), char.ConvertFromUtf32(1610));
            text = text.Replace(char.ConvertFromUtf32(1740), char.ConvertFromUtf32(1610));
            text = text.Replace(char.ConvertFromUtf32(1741), char.ConvertFromUtf32(1610));
            text = text.Replace(char.ConvertFromUtf32(1742), char.ConvertFromUtf32(1610));
            text = text.Replace(char.ConvertFromUtf32(1743), char.ConvertFromUtf32(1610));
            text = text.Replace(char.ConvertFromUtf32(1744), char.ConvertFromUtf32(1610));
            text = text.Replace(char.ConvertFromUtf32(1745), char.ConvertFromUtf32(1610));
            text = text.Replace(char.ConvertFromUtf32(1746), char.ConvertFromUtf32(1610));
            text = text.Replace(char.ConvertFromUtf32(1747), char.ConvertFromUtf32(1610));
            text = text.Replace(char.ConvertFromUtf32(64484), char.ConvertFromUtf32(1610));
            text = text.Replace(char.ConvertFromUtf32(64485), char.ConvertFromUtf32(1610));
            text = text.Replace(char.ConvertFromUtf32(64486), char.ConvertFromUtf32(1610));
            text = text.Replace(char.ConvertFromUtf32(64487), char.ConvertFromUtf32(1610));
            text = text.Replace(char.ConvertFromUtf32(64488), char.ConvertFromUtf32(1610));
            text = text.Replace(char.ConvertFromUtf32(64489), char.ConvertFromUtf32(1610));
            text = text.Replace(char.ConvertFromUtf32(64490), char.ConvertFromUtf32(1610));
            text = text.Replace(char.ConvertFromUtf32(64491), char.ConvertFromUtf32(1610));
            text = text.Replace(char.ConvertFromUtf32(65263), char.ConvertFromUtf32(1610));
            text = text.Replace(char.ConvertFromUtf32(65264), char.ConvertFromUtf32(1610));
            text = text.Replace(char.ConvertFromUtf32(65265), char.ConvertFromUtf32(1610));
            text = text.Replace(char.ConvertFromUtf32(65266), char.ConvertFromUtf32(1610));
            text = text.Replace(char.ConvertFromUtf32(65267), char.ConvertFromUtf32(1610));
            text = text.Replace(char.ConvertFromUtf32(65268), char.ConvertFromUtf32(1610));
            text = text.Replace(char.ConvertFromUtf32(1603), char.ConvertFromUtf32(1705));
            text = text.Replace(char.ConvertFromUtf32(1705), char.ConvertFromUtf32(1705));
            text = text.Replace(char.ConvertFromUtf32(1706), char.ConvertFromUtf32(1705));
            text = text.Replace(char.ConvertFromUtf32(1707), char.ConvertFromUtf32(1705));
            text = text.Replace(char.ConvertFromUtf32(1708), char.ConvertFromUtf32(1705));
            text = text.Replace(char.ConvertFromUtf32(1709), char.ConvertFromUtf32(1705));
            text = text.Replace(char.ConvertFromUtf32(1710), char.ConvertFromUtf32(1705));
            text = text.Replace(char.ConvertFromUtf32(64398), char.ConvertFromUtf32(1705));
            text = text.Replace(char.ConvertFromUtf32(64399), char.ConvertFromUtf32(1705));
            text = text.Replace(char.ConvertFromUtf32(64400), char.ConvertFromUtf32(1705));
            text = text.Replace(char.ConvertFromUtf32(64401), char.ConvertFromUtf32(1705));
            text = text.Replace(char.ConvertFromUtf32(65241), char.ConvertFromUtf32(1705));
            text = text.Replace(char.ConvertFromUtf32(65242), char.ConvertFromUtf32(1705));
            text = text.Replace(char.ConvertFromUtf32(65243), char.ConvertFromUtf32(1705));
            text = text.Replace(char.ConvertFromUtf32(65244), char.ConvertFromUtf32(1705));
            return text;
        }
        /// <summary>
        /// Returns the word for a ones digit 1 to 9; zero or any other value gives an empty string,
        /// so Get3Digit can leave that part out.
        /// </summary>
        private static string GetYekan(int yekan)
        {
            switch (yekan)
            {
                case 1:
                    return "يک";

                case 2:
                    return "دو";

                case 3:
                    return "سه";

                case 4:
                    return "چهار";

                case 5:
                    return "پنج";

                case 6:
                    return "شش";

                case 7:
                    return "هفت";

                case 8:
                    return "هشت";

                case 9:
                    return "نه";

                default:
                    return "";
            }
        }
        /// <summary>
        /// Returns the word for a tens digit; when the tens digit is 1 the ones digit selects one
        /// of the words for 11 to 19, and 10 alone falls to the default word. Zero gives an empty
        /// string.
        /// </summary>
        private static string GetDahgan(int dahgan, int yekan)
        {
            switch (dahgan)
            {
                case 1:
                    switch (yekan)
                    {
                        case 1:
                            return "یازده";

                        case 2:
                            return "دوازده";

                        case 3:
                            return "سيزده";

                        case 4:
                            return "چهارده";

                        case 5:
                            return "پانزده";

                        case 6:
                            return "شانزده";

                        case 7:
                            return "هفده";

                        case 8:
                            return "هجده";

                        case 9:
                            return "نوزده";

                        default:
                            return "ده";
                    }

                case 2:
                    return "بيست";

                case 3:
                    return "سي";

                case 4:
                    return "چهل";

                case 5:
                    return "پنجاه";

                case 6:
                    return "شصت";

                case 7:
                    return "هفتاد";

                case 8:
                    return "هشتاد";

                case 9:
                    return "نود";

                default:
                    return "";
            }
        }
        /// <summary>
        /// Returns the word for a hundreds digit 1 to 9, and an empty string for zero.
        /// </summary>
        private static string GetSadgan(int sadgan)
        {
            switch (sadgan)
            {
                case 1:
                    return "يکصد";

                case 2:
                    return "دويست";

                case 3:
                    return "سيصد";

                case 4:
                    return "چهارصد";

                case 5:
                    return "پانصد";

                case 6:
                    return "ششصد";

                case 7:
                    return "هفتصد";

                case 8:
                    return "هشتصد";

                case 9:
                    return "نهصد";

                default:
                    return "";
            }
        }
        /// <summary>
        /// Spells out a value from 0 to 999. Despite their names, rem1000 holds the ones digit,
        /// rem100 the tens and rem10 the hundreds: 357 gives 7, 5 and 3. Non-empty parts are joined
        /// hundreds first with " و ", and 0 gives an empty string.
        /// </summary>
        private static string Get3Digit(int num3digit)
        {
            int tmp = num3digit;
            int rem1000 = tmp % 10;
            // Subtracting the remainder before dividing keeps the division exact, leaving 35 after
            // the first step for 357.
            tmp = (tmp - rem1000) / 10;

            int rem100 = tmp % 10;
            tmp = (tmp - rem100) / 10;

            int rem10 = tmp % 10;


            //one rial
            string yekan = GetYekan(rem1000);

            //ده تومان
            string dahgan = GetDahgan(rem100, rem1000);

            // صد
            string sadgan = GetSadgan(rem10);

            // For 10 to 19 the tens word already covers the ones digit (315 uses the word for
            // fifteen), so the separate ones word is cleared to avoid saying it twice.
            if (rem100 == 1)
                yekan = "";

            string ret = sadgan;
            if (!dahgan.Equals(""))
            {
                if (ret.Equals(""))
                    ret = dahgan;
                else
                    ret = ret + " و " + dahgan;
            }
            if (!yekan.Equals(""))
            {
                if (ret.Equals(""))
                    ret = yekan;
                else
                    ret = ret + " و " + yekan;
            }
            return ret;
        }
        /// <summary>
        /// Spells out the integer part of a number in Persian words. The sign and the fraction are
        /// dropped, so -12.7 is spelled like 12, and a value such as 0.5 returns an empty string.
        /// The digits are left-padded with zeros to 15 and cut into five groups of three, from
        /// trillions down to units.
        /// </summary>
        public static string GetCharactricalOfNumber(decimal num)
        {
            if (num == 0)
                return "صفر";
            string ret = "";
            string tmp = "";
            // Format "0" prints the truncated magnitude without separators or decimals, so only
            // digits reach the padding loop.
            string strTomanNum = Math.Truncate(Math.Abs(num)).ToString("0");
            while (strTomanNum.Length < 15)
                strTomanNum = "0" + strTomanNum;

            // Example 1002003 pads to "000000001002003". The first two groups are empty and get no
            // scale word, group three gives one + million, group four two + thousand, group five
            // three, all joined with " و ".
            string str = strTomanNum.Substring(0, 3);
            tmp = Get3Digit(Convert.ToInt32(str));
            if (!tmp.Equals(""))
            {
                ret = tmp + " تريليون";
            }
            str = strTomanNum.Substring(3, 3);
            tmp = Get3Digit(Convert.ToInt32(str));

            if (!tmp.Equals(""))
            {
                if (ret.Equals(""))
                    ret = tmp + " ميليارد";
                else
                    ret = ret + " و " + tmp + " ميليارد";
            }
            str = strTomanNum.Substring(6, 3);
            tmp = Get3Digit(Convert.ToInt32(str));

            if (!tmp.Equals(""))
            {
                if (ret.Equals(""))
                    ret = tmp + " ميليون";
                else
                    ret = ret + " و " + tmp + " ميليون";
            }
            str = strTomanNum.Substring(9, 3);
            tmp = Get3Digit(Convert.ToInt32(str));
            if (!tmp.Equals(""))
            {
                if (ret.Equals(""))
                    ret = tmp + " هزار";
                else
                    ret = ret + " و " + tmp + " هزار";
            }
            // The last group is the units and gets no scale word.
            str = strTomanNum.Substring(12, 3);
            tmp = Get3Digit(Convert.ToInt32(str));

            if (!tmp.Equals(""))
            {
                if (ret.Equals(""))
                    ret = tmp;
                else
                    ret = ret + " و " + tmp;
            }
            return ret;
        }
        /// <summary>
        /// Spells a date whose digits are written as YYYYMMDD: the day and year go through
        /// GetCharactricalOfNumber and the month through a name table. A value with fewer than
        /// eight digits makes Substring throw.
        /// </summary>
        public static string GetCharactricalOfDate(long date)
        {
            string strDate = date.ToString();
            string dayStr = GetCharactricalOfNumber(Convert.ToDecimal(strDate.Substring(6, 2)));
            string monthStr = "";
            // Each month word carries its own leading space. A month outside 1 to 12 leaves it
            // empty, and the day and year are then joined by the single space added below.
            switch (Convert.ToInt32(strDate.Substring(4, 2)))
            {
                case 1:
                    monthStr += " فروردين";
                    break;
                case 2:
                    monthStr += " ارديبهشت";
                    break;
                case 3:
                    monthStr += " خرداد";
                    break;
                case 4:
                    monthStr += " تير";
                    break;
                case 5:
                    monthStr += " مرداد";
                    break;
                case 6:
                    monthStr += " شهريور";
                    break;
                case 7:
                    monthStr += " مهر";
                    break;
                case 8:
                    monthStr += " آبان";
                    break;
                case 9:
                    monthStr += " آذر";
                    break;
                case 10:
                    monthStr += " دي";
                    break;
                case 11:
                    monthStr += " بهمن";
                    break;
                case 12:
                    monthStr += " اسفند";
                    break;
            }
            string yearStr = GetCharactricalOfNumber(Convert.ToDecimal(strDate.Substring(0, 4)));

            monthStr = dayStr + monthStr + " " + yearStr;
            return monthStr;
        }

        /// <summary>
        /// Fallback values for SystemName, SystemVersion and InstallPath, used only when reading or
        /// saving Settings throws; the fallback getters can see them only after a fallback setter
        /// has stored them.
        /// </summary>
        private static string sysName = "";
        private static string sysVersion = "";
        private static string instPath = "";

        /// <summary>
        /// Reads and writes the setting, saving on every set; if the settings store throws, the
        /// value is kept in sysName for this process only.
        /// </summary>
        public static string SystemName
        {
            get
            {
                try
                {
                    return Settings.Default.SystemName;
                }
                catch
                {
                    return sysName;
                }
            }
            set
            {
                try
                {
                    Settings.Default.SystemName = value;
                    Settings.Default.Save();
                }
                catch
                {
                    sysName = value;
                }
            }
        }
        /// <summary>
        /// The getter falls back to "0" when the setting cannot be read, but the setter has no
        /// fallback, so a failing Save throws to the caller.
        /// </summary>
        public static string CostumerID
        {
            get
            {
                try
                {
                    return Settings.Default.CostumerID;
                }
                catch
                {
                    return "0";
                }
            }
            set
            {
                Settings.Default.CostumerID = value;
                Settings.Default.Save();
            }
        }
        
        /// <summary>
        /// Same pattern as SystemName with sysVersion as the in-process fallback.
        /// </summary>
        public static string SystemVersion
        {
            get
            {
                try
                {
                    return Settings.Default.SystemVersion;
                }
                catch
                {
                    return sysVersion;
                }
            }
            set
            {
                try
                {
                    Settings.Default.SystemVersion = value;
                    Settings.Default.Save();
                }
                catch
                {
                    sysVersion = value;
                }
            }
        }
        /// <summary>
        /// Base folder for the temp files written by ConvertDataSetToXmlFile and
        /// ConvertDataSetToXmlString; instPath is the fallback when the setting fails.
        /// </summary>
        public static string InstallPath
        {
            get
            {
                try
                {
                    return Settings.Default.InstallPath;
                }
                catch
                {
                    return instPath;
                }
            }
            set
            {
                try
                {

                    Settings.Default.InstallPath = value;
                    Settings.Default.Save();
                }
                catch
                {
                    instPath = value;
                }
            }
        }
        private static string dbConnectionFileName = "";
        /// <summary>
        /// Same pattern as SystemName with dbConnectionFileName as the in-process fallback.
        /// </summary>
        public static string DatabaseConnectionFileName
        {
            get
            {
                try
                {
                    return Settings.Default.DatabaseConnectionFileName;
                }
                catch
                {
                    return dbConnectionFileName;
                }
            }
            set
            {
                try
                {

                    Settings.Default.DatabaseConnectionFileName = value;
                    Settings.Default.Save();
                }
                catch
                {
                    dbConnectionFileName = value;
                }
            }
        }
        /// <summary>
        /// No fallback here: errors from Settings reach the caller on both get and set.
        /// </summary>
        public static string VariablesFileName
        {
            get
            {
                return Settings.Default.VariablesFileName;
            }
            set
            {
                Settings.Default.VariablesFileName = value;
                Settings.Default.Save();
            }
        }
        /// <summary>
        /// Reading falls back to an empty string; writing saves straight away and lets errors
        /// through.
        /// </summary>
        public static string CostumerEmail
        {
            get
            {
                try
                {
                    return Settings.Default.CostumerEmail;
                }
                catch
                {
                    return "";
                }
            }
            set
            {
                Settings.Default.CostumerEmail = value;
                Settings.Default.Save();
            }
        }
        public static string CostumerPhone
        {
            get
            {
                try
                {
                    return Settings.Default.CostumerPhone;
                }
                catch
                {
                    return "";
                }
            }
            set
            {
                Settings.Default.CostumerPhone = value;
                Settings.Default.Save();
            }
        }
        /// <summary>
        /// The on/off flag is always stored, but the server details are written only when enabling,
        /// so turning the proxy off keeps the previous details for later. The user name is trimmed
        /// before it is stored.
        /// </summary>
        public static void SetProxy(bool UseProxy, string server, int port, string user, string password)
        {
            Settings.Default.UseProxyServer = UseProxy;
            if (UseProxy)
            {
                Settings.Default.ProxyServer = server;
                Settings.Default.ProxyPort = port;
                Settings.Default.ProxyUser = user.Trim();
                Settings.Default.ProxyPassword = password;
            }
            Settings.Default.Save();
        }

        /// <summary>
        /// Get webproxy object and proxy settings
        /// </summary>
        /// <param name="server">proxy server name</param>
        /// <param name="port">port number</param>
        /// <param name="user">username</param>
        /// /// <param name="password">password</param>
        /// <returns>WebProxy Object or null</returns>
        public static WebProxy GetProxySetting(ref string server, ref int port, ref string user, ref string password)
        {
            // The ref arguments are written only when the proxy is on; otherwise the caller's
            // values stay untouched and null is returned.
            if (Settings.Default.UseProxyServer)
            {
                server = Settings.Default.ProxyServer;
                port = Settings.Default.ProxyPort;
                // User and password are reset first, so the caller gets empty strings when no
                // proxy user is stored.
                user = "";
                password = "";
                WebProxy wp;

                wp = new WebProxy(Settings.Default.ProxyServer, Settings.Default.ProxyPort);
                if (!Settings.Default.ProxyUser.Equals(""))
                {
                    user = Settings.Default.ProxyUser;
                    password = Settings.Default.ProxyPassword;
                    wp.Credentials = new NetworkCredential(Settings.Default.ProxyUser, Settings.Default.ProxyPassword);
                }
                return wp;
            }
            else
                return null;
        }
        /// <summary>
        /// Builds the same WebProxy as the ref overload without reporting the values;
        /// InternetConnection.CheckConnection2 assigns its result to a request, where null leaves
        /// no proxy object set on that request.
        /// </summary>
        public static WebProxy GetProxySetting()
        {
            if (Settings.Default.UseProxyServer)
            {
                WebProxy wp;

                wp = new WebProxy(Settings.Default.ProxyServer, Settings.Default.ProxyPort);
                if (!Settings.Default.ProxyUser.Equals(""))
                {
                    wp.Credentials = new NetworkCredential(Settings.Default.ProxyUser, Settings.Default.ProxyPassword);
                }
                return wp;
            }
            else
                return null;
        }
        /// <summary>
        /// Stored flag; every set is saved straight away.
        /// </summary>
        public static bool SendErrorToCompany
        {
            get
            {
                return Settings.Default.SendErrorToCompany;
            }
            set
            {
                Settings.Default.SendErrorToCompany = value;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Treats a data set as empty when it is null, has no tables, or its first table has no
        /// rows; tables after the first are not checked.
        /// </summary>
        public static bool IsDataSetEmpty(DataSet ds)
        {
            if (ds == null)
                return true;

            if (ds.Tables == null)
                return true;

            if (ds.Tables.Count == 0)
                return true;

            if (ds.Tables[0].Rows == null)
                return true;

            if (ds.Tables[0].Rows.Count == 0)
                return true;

            return false;
        }
        /// <summary>
        /// Writes the data set as xmlTemp.xml into InstallPath\temp and returns its bytes, or, with
        /// ZipIt, the bytes of xmlTemp.zip created by Zip.CreateZip from that folder.
        /// </summary>
        public static byte[] ConvertDataSetToXmlFile(DataSet ds, bool ZipIt)
        {
            string path =Functions.InstallPath + "\\temp";

            // The folder is deleted recursively and then recreated, so any earlier files are gone
            // and a call running at the same time in ConvertDataSetToXmlString would lose its
            // file.
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }

            Directory.CreateDirectory(path);
            ds.WriteXml(path + "\\xmlTemp.xml");
            if (ZipIt)
            {
                //if zip option is true then zip it and return the value
                Zip.CreateZip(path, path + "\\xmlTemp.zip");
                return File.ReadAllBytes(path + "\\xmlTemp.zip");
            }
            else
            {
                //get the xml file bytes and return
                return File.ReadAllBytes(path + "\\xmlTemp.xml");
            }
        }
        /// <summary>
        /// Returns the data set's XML as a string, going through the same temp file that
        /// ConvertDataSetToXmlFile uses and deletes.
        /// </summary>
        public static string ConvertDataSetToXmlString(DataSet ds)
        {
            string path = Functions.InstallPath + "\\temp";

            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }

            Directory.CreateDirectory(path);
            ds.WriteXml(path + "\\xmlTemp.xml");
            //get the xml file bytes and return
            XmlDocument doc = new XmlDocument();
            // Loading into XmlDocument and reading InnerXml returns the XML text without the
            // indentation WriteXml put in the file.
            doc.Load(path + "\\xmlTemp.xml");
            return doc.InnerXml;
        }

        //help functions
        public static HelpNode[] getHelpTitles()
        {
            // Loads the helpTitles table sorted by priority and turns each row into a HelpNode
            // whose Text is its title; an empty table gives null rather than an empty array.
            DBAccess db = DBAccess.GetDB("helpTitles");
            
            db.OrderBy = "priority";
            DataTable dt = db.LoadRecords();
            // The connection is closed as soon as the table is loaded; the rows below are read
            // from the DataTable alone.
            db.DisConnect();
            if (db.IsEmptyTable(dt))
                return null;
            HelpNode[] nodes = new HelpNode[dt.Rows.Count];
            int c = 0;
            foreach (DataRow row in dt.Rows)
            {
                nodes[c] = new HelpNode();
                nodes[c].formName = row["formName"].ToString();
                // A database null reaches here as DBNull, not null, and its ToString also gives an
                // empty string, so parentName is empty either way.
                if (row["parentName"] == null)
                {
                    nodes[c].parentName = "";
                }
                else
                    nodes[c].parentName = row["parentName"].ToString();
                nodes[c].title = row["title"].ToString();
                // The priority column must hold an integer in text form, or Convert throws and no
                // nodes are returned.
                nodes[c].priority = Convert.ToInt32(row["priority"].ToString());
                nodes[c].Text = nodes[c].title;
                c++;
            }
            return nodes;

        }
        /// <summary>
        /// Looks up the formName for a subform in helpFormForward, returning an empty string when
        /// no row matches.
        /// </summary>
        public static string getHelpFormName(string subForm)
        {
            DBAccess db = DBAccess.GetDB("helpFormForward");
            // Single quotes are doubled, and null becomes an empty string, so the value stays
            // inside the quoted literal of the condition.
            db.Condition = "subform='" + (subForm ?? "").Replace("'", "''") + "'";
            if (db.GetCount() == 0)
                return "";
            else
                return (string)db.GetValue("formName");

        }

        /// <summary>
        /// Wraps the text in fixed prefix and suffix strings, takes its UTF-16 bytes and sums each
        /// byte times its 1-based position: bytes [a, b, c] give a + 2b + 3c. The long sum is
        /// narrowed to int on return.
        /// </summary>
        public static int GetHashId(string str)
        {
            str = "spx" + str + "coRenvebex";
            byte[] bytes = Encoding.Unicode.GetBytes(str);
            long res = 0;
            if (bytes != null)
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    res += (i + 1) * bytes[i];
                }
            }
            return (int)res;
        }
        /// <summary>
        /// Same weighted sum as GetHashId, but over the UTF-16 bytes of the Base64 text of the
        /// wrapped string, and returned as a long without narrowing.
        /// </summary>
        public static long GetHashId2(string str)
        {
            str = "spx" + str + "coRenvebex";
            byte[] bytes = Encoding.Unicode.GetBytes(str);
            str = Convert.ToBase64String(bytes);
            bytes = Encoding.Unicode.GetBytes(str);
            long res = 0;
            if (bytes != null)
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    res += (i + 1) * bytes[i];
                }
            }
            return res;
        }

        public static bool IsValidEmail(string email)
        {
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(@"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*");
            System.Text.RegularExpressions.Match m = re.Match(email);
            if (m.Success && m.Value.Equals(email))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Stored setting; every set saves immediately.
        /// </summary>
        public static string AccessDefaultFile
        {
            get
            {
                return Settings.Default.AccessDefaultFile;
            }
            set
            {
                Settings.Default.AccessDefaultFile = value;
                Settings.Default.Save();
            }
        }
        /// <summary>
        /// Exposed under a shorter name than the setting SqLiteDefaultFileName it stores.
        /// </summary>
        public static string SqLiteDefaultFile
        {
            get
            {
                return Settings.Default.SqLiteDefaultFileName;
            }
            set
            {
                Settings.Default.SqLiteDefaultFileName = value;
                Settings.Default.Save();
            }
        }
        /// <summary>
        /// Stored setting; every set saves immediately.
        /// </summary>
        public static string SqlServerDefaultFile
        {
            get
            {
                return Settings.Default.SqlServerDefaultFile;
            }
            set
            {
                Settings.Default.SqlServerDefaultFile = value;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Reduces a qualified, bracketed name to its last part: "[dbo].[Orders].[Id]" loses its
        /// brackets and keeps the text after the last dot, "Id".
        /// </summary>
        public static string GetFieldAbsoluteName(string FieldName)
        {
            string fieldName = FieldName;
            if (fieldName.IndexOf("[") >= 0)
            {
                fieldName = fieldName.Replace("[", "");
                fieldName = fieldName.Replace("]", "");
            }
            if (fieldName.IndexOf(".") >= 0)
            {
                fieldName = fieldName.Substring(fieldName.LastIndexOf(".") + 1);
            }
            return fieldName;
        }

        /// <summary>
        /// Returns the name for month 1 to 12 without the leading space that GetCharactricalOfDate
        /// adds; any other value gives an empty string.
        /// </summary>
        public static string GetMonthName(int month)
        {
            switch (month)
            {
                case 1: return "فروردين";
                case 2: return "ارديبهشت";
                case 3: return "خرداد";
                case 4: return "تير";
                case 5: return "مرداد";
                case 6: return "شهريور";
                case 7: return "مهر";
                case 8: return "آبان";
                case 9: return "آذر";
                case 10: return "دي";
                case 11: return "بهمن";
                case 12: return "اسفند";
                default: return "";
            }
        }

        public static PlatformType GetPlatformType()
        {
            return PlatformCheck.GetPlatform();
        }

        /// <summary>
        /// Accepts YYYYMMDD with or without slashes. The digits must parse as a long whose text is
        /// exactly eight characters, the year must be 1300 to 9999, the month 1 to 12, and the day
        /// must lie within DateTimeManager.GetMonthDays for that year and month.
        /// </summary>
        public static bool IsValidDate(string date)
        {

            date = date.Replace("/", "");
            long tmp = 0;
            if (!long.TryParse(date, out tmp))
                return false;
            // Checking the length of the parsed value rather than of the input rejects text with a
            // leading zero, since "0" is lost when the number is printed.
            if (tmp.ToString().Length != 8)
                return false;
            int year = Convert.ToInt32(date.Substring(0, 4));
            int month = Convert.ToInt32(date.Substring(4, 2));
            int day = Convert.ToInt32(date.Substring(6, 2));
            if (year < 1300 || year > 9999)
            {
                return false;
            }
            if (month <= 0 || month > 12)
            {
                return false;
            }
            if (day <= 0 || day > DateTimeManager.GetMonthDays(year, month))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Any failure, including null or unreadable bytes, returns null. The stream is left open
        /// because an Image made by FromStream needs its stream for as long as the image lives.
        /// </summary>
        public static Image GetImage(byte[] bytes)
        {
            try
            {
                MemoryStream ms = new MemoryStream(bytes);
                return Image.FromStream(ms);
            }
            catch 
            {
                return null;
            }
        }
        /// <summary>
        /// Always encodes as JPEG, whatever the image's own format, and returns null if saving
        /// fails or img is null.
        /// </summary>
        public static byte[] GetImageBytes(Image img)
        {
            try
            {
                MemoryStream ms = new MemoryStream();
                img.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                return ms.ToArray();
            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// Stored flag; every set saves immediately.
        /// </summary>
        public static bool ShowErrorWithMessage
        {
            get
            {
                return Settings.Default.ShowErrorWithMessage;
            }
            set
            {
                Settings.Default.ShowErrorWithMessage = value;
                Settings.Default.Save();
            }
        }
        /// <summary>
        /// Returns the SHA-1 of the text as 40 lowercase hex characters. ASCII encoding turns every
        /// non-ASCII character into '?', so texts differing only in such characters hash alike.
        /// </summary>
        public static string Hash(string value)
        {
            SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
            byte[] hash = sha1.ComputeHash(System.Text.Encoding.ASCII.GetBytes(value));
            return BytesToHex(hash).ToLower();
        }
        /// <summary>
        /// Removes every listed character wherever it appears, so "a-b_c" becomes "abc"; other
        /// characters, including single quotes, are kept, and null input throws on ToString.
        /// </summary>
        public static string ConvertToValidDbString(string value)
        {
            string tmp = value.ToString();
            tmp = tmp.Replace("-", "");
            tmp = tmp.Replace("\"", "");
            tmp = tmp.Replace(";", "");
            tmp = tmp.Replace(":", "");
            tmp = tmp.Replace("_", "");
            tmp = tmp.Replace("%", "");
            tmp = tmp.Replace("&", "");
            tmp = tmp.Replace("<", "");
            tmp = tmp.Replace(">", "");
            tmp = tmp.Replace("\\", "");
            tmp = tmp.Replace("*", "");
            tmp = tmp.Replace("+", "");
            tmp = tmp.Replace("#", "");
            tmp = tmp.Replace("{", "");
            tmp = tmp.Replace("}", "");
            tmp = tmp.Replace("[", "");
            tmp = tmp.Replace("]", "");
            return tmp;

        }
        /// <summary>
        /// Joins the two-digit uppercase hex of each byte: {0x0A, 0xFF} gives "0AFF".
        /// </summary>
        static string BytesToHex(byte[] bytes)
        {
            return string.Concat(Array.ConvertAll(bytes, ToHexStringConverter));
        }

        /// <summary>
        /// Encrypts the UTF-8 bytes of the text with TripleDES and returns Base64. With useHashing
        /// the key is the 16-byte MD5 of the key text; without it the raw UTF-8 bytes are used and
        /// must be a length TripleDES accepts, or setting Key throws.
        /// </summary>
        public static string Encrypt(string toEncrypt, bool useHashing, string SecurityKey)
        {
            byte[] keyArray;
            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

            string key = SecurityKey;
            if (useHashing)
            {
                MD5CryptoServiceProvider hash = new MD5CryptoServiceProvider();
                keyArray = hash.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));
                hash.Clear();
            }
            else
                keyArray = UTF8Encoding.UTF8.GetBytes(key);

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            // ECB mode needs no IV, so Decrypt can rebuild the same transform from the key alone;
            // PKCS7 pads the input to whole 8-byte blocks.
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateEncryptor();
            byte[] resultArray =
              cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }
        /// <summary>
        /// Undoes Encrypt only when given the same key text and useHashing flag; a different key or
        /// damaged Base64 makes FromBase64String or the padding check throw.
        /// </summary>
        public static string Decrypt(string cipherString, bool useHashing, string SecurityKey)
        {
            byte[] keyArray;
            byte[] toEncryptArray = Convert.FromBase64String(cipherString);

            string key = SecurityKey;
            if (useHashing)
            {
                MD5CryptoServiceProvider hash = new MD5CryptoServiceProvider();
                keyArray = hash.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));
                hash.Clear();
            }
            else
            {
                keyArray = UTF8Encoding.UTF8.GetBytes(key);
            }

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();
            return UTF8Encoding.UTF8.GetString(resultArray);
        }
        /// <summary>
        /// Writes two uppercase hex digits per encoded byte: "AB" in UTF-8 gives "4142".
        /// </summary>
        public static string ConvertStringToHex(string input, Encoding encoding)
        {
            Byte[] stringBytes = encoding.GetBytes(input);
            StringBuilder sbBytes = new StringBuilder(stringBytes.Length * 2);
            foreach (byte b in stringBytes)
            {
                sbBytes.AppendFormat("{0:X2}", b);
            }
            return sbBytes.ToString();
        }
        /// <summary>
        /// Reads the text two hex digits at a time back into bytes, so "4142" gives "AB" in UTF-8;
        /// an odd-length input makes the last Substring throw.
        /// </summary>
        public static string ConvertHexToString(string hexInput, Encoding encoding)
        {

            int numberChars = hexInput.Length;
            byte[] bytes = new byte[numberChars / 2];
            for (int i = 0; i < numberChars; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(hexInput.Substring(i, 2), 16);
            }
            return encoding.GetString(bytes);
        }
        /// <summary>
        /// Encrypts to Base64 and then writes the UTF-8 bytes of that Base64 text as hex, doubling
        /// its length; DecryptWithHex undoes the steps in reverse order.
        /// </summary>
        public static string EncryptWithHex(string toEncrypt, bool useHashing, string SecurityKey)
        {
            string returnString = Encrypt(toEncrypt, useHashing, SecurityKey);
            returnString = ConvertStringToHex(returnString, System.Text.UTF8Encoding.UTF8);
            return returnString;
        }
        /// <summary>
        /// The hex must first be turned back into the Base64 text, since Decrypt expects Base64,
        /// not raw bytes.
        /// </summary>
        public static string DecryptWithHex(string cipherString, bool useHashing, string SecurityKey)
        {
            string returnString = ConvertHexToString(cipherString, System.Text.UTF8Encoding.UTF8);
            returnString = Decrypt(returnString, useHashing, SecurityKey);
            return returnString;
        }
    }
}
