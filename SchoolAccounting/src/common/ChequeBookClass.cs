/*
 * Plain data holder for a cheque book: its bank account id, title, start and end serial numbers,
 * and an active flag.
 */
using System.Windows.Forms;
using System.Data.SqlClient;

namespace common
{
    public class ChequeBookClass
    {
         public long ID;
          public long AccountID ;//بانک مربوطه
         public string Title ;
         public long StartSerialNo ;
         public long EndSerialNo ;
         public bool IsActive ;
    }
}
