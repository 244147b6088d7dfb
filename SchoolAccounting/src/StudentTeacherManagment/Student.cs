using common;

namespace StudentTeacherManagment
{
    public enum GenderTypes
    {
        Men = 1,        // آقا		مذکر
        Women = 2,       //خانم        مونث
        /// <summary>
        /// No explicit value, so this takes 3, one after Women.
        /// </summary>
        Men_Vomen       //همجنس
    };
    public enum VabastegiTypes
    {
        Mostaghel = 1,              // وابسته هفتگی مستقل
        MostaghelWithParent = 2,    // وابسته هفتگی مستقل همراه ولي
        Mojtama = 3,          // وابسته هفتگی مجتمع 
        MojtamaWithNazer = 4    // وابسته هفتگی مجتمع همراه ناظر مرکز
    };
    /// <summary>
    /// All is a filter choice rather than a real student state.
    /// </summary>
    public enum StudentStates
    {
        Active = 1,
        TasvieShode = 2,
        DeActive = 3,
        All = 4
    };
}
