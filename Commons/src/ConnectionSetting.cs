using System.Collections.Generic;

namespace Commons
{
    /// <summary>
    /// کلاس ذخیره سازی تنظیمات اتصال به پایگاه داده
    /// </summary>
    public class ConnectionSetting
    {
        /// <summary>
        /// استفاده از رشته اتصال ثابت
        /// </summary>
        public static string FixConnection = "";

        /// <summary>
        /// آیا می توان از حالت تک مرکزی استفاده کرد
        /// </summary>
        public static bool IsSingleSchool = true;

        /// <summary>
        /// آیا می توان از پایگاه داده ماکروسافت اکسس استفاده کرد
        /// </summary>
        public static bool CanUseAccess = true;

        /// <summary>
        /// آیا می توان از پایگاه داده سرور اس کیو ال ایکسپرس استفاده کرد
        /// </summary>
        public static bool CanUseSQLExpress = true;

        /// <summary>
        /// آیا می توان از پایگاه داده سرور اس کیو ال سرور استفاده کرد
        /// </summary>
        public static bool CanUseSQLServer = true;

        /// <summary>
        /// Whether the SQLite database may be chosen; it is saved as "1" or "0" and is false when
        /// missing from the file.
        /// </summary>
        public static bool CanUseSQLite = true;

        /// <summary>
        /// Folder that holds the per-school database files when not in single-school mode;
        /// LoadSetting falls back to the Data folder under the install path.
        /// </summary>
        public static string DatabasesFolder = "";

        /// <summary>
        /// مسیر و نام فایل پایگاه داده ماکروسافت اکسس
        /// </summary>
        public static string AccessFileName = "";

        /// <summary>
        /// کلمه عبور پایگاه داده ماکروسافت اکسس
        /// </summary>
        public static string AccessPassword = "";

        /// <summary>
        /// مسیر سرور اس کیو ال ایکسپرس
        /// </summary>
        public static string SQLExpressPath = "";

        /// <summary>
        /// نام فایل پایگاه داده سرور اس کیو ال ایکسپرس
        /// </summary>
        public static string SQLExpressDataFileName = "";

        /// <summary>
        /// نام فایل ورود و خروج پایگاه داده سرور اس کیو ال ایکسپرس
        /// </summary>
        public static string SQLExpressLogFileName = "";

        /// <summary>
        /// نام سرور اس کیو ال ایکسپرس
        /// </summary>
        public static string SQLExpressInstance = @".\SQLEXPRESS";

        /// <summary>
        /// نام سرور اس کیو ال سرو
        /// </summary>
        public static string SQLServerName = "";

        /// <summary>
        /// نام پایگاه داده سرور اس کیو ال سرور
        /// </summary>
        public static string SQLServerDatabaseName = "";

        /// <summary>
        /// نام کاربری سرور اس کیو ال سرور
        /// </summary>
        public static string SQLServerUsername = "";

        /// <summary>
        /// کلمه عبور سرور اس کیو ال سرور
        /// </summary>
        public static string SQLServerPassword = "";

        /// <summary>
        /// نوع پایگاه داده
        /// </summary>
        public static DatabaseType CurrentDatabaseType = DatabaseType.SQLExpress;

        /// <summary>
        /// مسیر پایگاه داده پیش فرض
        /// </summary>
        public static string DefalutDataPath = "";

        /// <summary>
        /// نام فایل ورود و خروج پایگاه داده پیش فرض
        /// </summary>
        public static string DefalutLogFileName = "";

        /// <summary>
        /// نام فایل پایگاه داده پیش فرض
        /// </summary>
        public static string DefalutDataFileName = "";

        /// <summary>
        /// مسیر پایگاه داده مدیریت مدارس
        /// </summary>
        public static string SqLiteFileName = "";

        /// <summary>
        /// Added to the SQLite connection string only when it is not empty.
        /// </summary>
        public static string SqLitePassword = "";

        /// <summary>
        /// Names of the school databases, saved as one row each in the Databases table; LoadSetting
        /// clears it before reloading.
        /// </summary>
        public static List<string> Databases = new List<string>();
    }
}
