// A small stand-in for the commercial Janus GridEX grid, built on DataGridView; only the members
// this program calls. This file: the enums, holding only the values the program uses.
namespace Janus.Windows.GridEX
{
    public enum InheritableBoolean { False, True }
    public enum ColumnType { Text }
    public enum EditType { NoEdit }
    public enum ColumnBoundMode { Bound, UnboundFetch }
    public enum FilterEditType { NoEdit, TextBox }
    public enum FilterConditionOperator { Contains }
    public enum ColumnAutoSizeMode { None, DataWidth }

    // Cosmetic only: kept so the designer code compiles, the grid does not act on them.
    public enum EnterKeyBehavior { None }
    public enum FilterMode { Automatic }
    public enum FilterRowButtonStyle { ConditionOperatorDropDown }
    public enum GroupMode { Collapsed }
    public enum GroupTotals { Always }
    public enum TextAlignment { Near, Center }
    public enum Office2007ColorScheme { Default }
    public enum BackgroundGradientMode { Horizontal }
    public enum TotalRowPosition { BottomFixed }
    public enum VisualStyle { Office2007 }
    public enum Appearance { Raised }
}
