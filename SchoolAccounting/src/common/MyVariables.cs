/*
 * Process-wide static values read and written across the program: version numbers, paths, period
 * and percent settings, sort order, and session state such as the logged-in user, title and header
 * image.
 */
namespace common
{
    public class MyVariables
    {
        
        public MyVariables()
        {
        }
        
        public static long SoftwareVersion = 13980225;

        public static long SettingMinVersion = 13800201;

        public static string DatabasesPath = "";

        public static int SendDataPeriod = 0;

        public static bool HAS_ERROR = true;

        public static string AllSchoolPass = "<ALL_SCHOOL_PASSWORD>";

        public static int MaliatPercent = 5;

        public static DocSortType DocSortBase = DocSortType.Date;

        /// <summary>
        /// Stays null until assigned elsewhere. NewMenuItem reads User.Username when editing
        /// shortcuts.
        /// </summary>
        public static UserDetail User=null;

        //وجود عملیات مطابق اصول حرفه ای دانش آموز در دیتابیس
        public static bool HasStudentOperations=false;

        //وجود عملیات مطابق اصول حرفه ای کارکنان در دیتابیس
        public static bool HasEmployeeOperations = false;

        public static string SystemTitle = "";

        public static int AccountingType = 1;

        public static System.Drawing.Image HeaderImage=null;

        public static long dbVersion = 13950805;
        public static long SoftwareCheckDate = 13900501;
    }
}
