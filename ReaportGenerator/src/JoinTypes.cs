namespace ReaportGenerator
{
    /// <summary>
    /// نوع ارتباط دو جدول: equal هر دو موجود و برابر (INNER JOIN)، table1 همه جدول 1 (LEFT JOIN)،
    /// table2 همه جدول 2 (RIGHT JOIN)
    /// </summary>
    public enum JoinTypes { equal, table1, table2 }
}
