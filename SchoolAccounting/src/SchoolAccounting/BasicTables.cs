using System;
using System.Data;
using Commons;


namespace SchoolAccounting
{
  /// <summary>
  /// Basic tables of the school; the reports read their signers (table Signer) through it.
  /// </summary>
  public   class BasicTablesManager
    {
      public BasicTablesManager()
      { }

      /// <summary>
      /// The signers in force at the date: the Signer row with the greatest StartDate not after
      /// it. count returns how many names are filled. Returns null when there is no such row or
      /// no name is filled, since the reports divide the page width by count.
      /// </summary>
      public common.SignerClass GetSigners(long date, ref int count)
      {
          count = 0;
          DBAccess db = DBAccess.GetDB("Signer");
          db.Condition = "(StartDate<=" + date + ")";
          db.OrderBy = "StartDate DESC, ID DESC";
          DataTable dt = db.LoadRecords();
          db.DisConnect();
          if (db.IsEmptyTable(dt)) return null;

          DataRow row = dt.Rows[0];
          common.SignerClass signer = new common.SignerClass();
          signer.ID = Convert.ToInt64(row["ID"].ToString());
          signer.StartDate = Convert.ToInt64(row["StartDate"].ToString());
          signer.Name1 = row["Name1"].ToString().Trim();
          signer.Name2 = row["Name2"].ToString().Trim();
          signer.Name3 = row["Name3"].ToString().Trim();
          signer.Name4 = row["Name4"].ToString().Trim();
          signer.Name5 = row["Name5"].ToString().Trim();
          signer.Post1 = row["Post1"].ToString().Trim();
          signer.Post2 = row["Post2"].ToString().Trim();
          signer.Post3 = row["Post3"].ToString().Trim();
          signer.Post4 = row["Post4"].ToString().Trim();
          signer.Post5 = row["Post5"].ToString().Trim();

          if (!signer.Name1.Equals("")) count++;
          if (!signer.Name2.Equals("")) count++;
          if (!signer.Name3.Equals("")) count++;
          if (!signer.Name4.Equals("")) count++;
          if (!signer.Name5.Equals("")) count++;
          if (count == 0) return null;
          return signer;
      }
    }
}
