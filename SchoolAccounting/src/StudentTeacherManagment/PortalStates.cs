/*
 * Lists three portal states; zero, the default value, names none of them.
 */
namespace StudentTeacherManagment
{
    public enum PortalStates
    {
        Full = 1,   // همگانی ومجازی
        OnlySMS = 2,
        None = 3
    }
}
