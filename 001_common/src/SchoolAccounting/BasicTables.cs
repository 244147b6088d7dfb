using Commons;


namespace SchoolAccounting
{
  /// <summary>
  /// Holds no members; the constructor takes no arguments and does nothing.
  /// </summary>
  public   class BasicTables
    {
      public BasicTables()
      { }
    }
}
