/*
 * Enumerates school levels; UnKnown is zero, the default value, and numbering skips 1 and 6–89.
 */
namespace StudentTeacherManagment
{
    public enum LevelTypes
    {
        UnKnown = 0,
        PishDabestani = 2,
        Ebtedaei = 3,
        Rahnamaei = 4,
        Motevasete = 5,
        EbtedaeiAval = 90,
        EbtedaeiDovom = 91,
        MotevaseteAval = 92,
        MotevaseteDovom = 93,
        Honarestan = 94,
    };
}
