/*
 * Enumerations shared across the program: database engines, wizard page outcomes and steps,
 * platform, logged operations, message-box buttons, and print borders and alignments.
 */
namespace Commons
{
    /// <summary>
    /// The explicit values start at 1, so a stored number keeps naming the same engine even if
    /// members are reordered.
    /// </summary>
    public enum DatabaseType
    {
        Access = 1,
        SQLExpress = 2,
        SqlServer = 3,
        Access2010 = 4,
        SqLite = 5
    }

    /// <summary>
    /// What a wizard page leaves in FormResult: Cancel by default, Next or OK from the Next button,
    /// Back from the Previous button.
    /// </summary>
    public enum FormResultTypes { Cancel, OK, Next, Back, ChangesSaved }

    public enum CnnSetSteps { SingleMultiple, DBType, Folder, Access, SqLite, SqlExpress, SqlServer, SqlServerDatabases, Finish }

    public enum PlatformType { X86, X64, Unknown }

    public enum EventLogOperation { Edit, Print }

    public enum FarsiMSGBtn { OK, YES_NO }

    public enum FarsiMSGDefaultBtn { YES, NO }
}

namespace Commons.Forms
{
    public enum ShortMessageFormSize { Small, Large }
}

namespace Commons.Print
{
    public enum PrintTextBorders { None, All, Bottom, BottomLeft, BottomRight, Left, LeftRight, Right, Top, TopBottom, TopLeft, TopRight }

    public enum PrintTextAlign { CenterBottom, CenterMiddle, CenterTop, LeftBottom, LeftMiddle, LeftTop, RightBottom, RightMiddle, RightTop }
}
