namespace StudentTeacherManagment
{
    /// <summary>
    /// Account.AccountBase: 0 debtor, 1 creditor.
    /// </summary>
    public enum AccountBaseTypes
    {
        Bastankar = 1   //بستانکار
    }

    /// <summary>
    /// Account.AccountType: 0 asset, 1 liability, 2 revenue and cost, 3 memo.
    /// </summary>
    public enum AccountTypes
    {
        Daramad = 2     //درآمد
    }
}
