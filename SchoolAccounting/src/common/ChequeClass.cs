using System.Windows.Forms;
using System.Data.SqlClient;

namespace common
{
    public class ChequeClass
    {
        public long chequeId;
        public long docId;//شماره سند ما بازای این چک
        public long docRowId;
        public long chequeBookId;//شماره سری چکی که این چک از آن چک بوکصادر شده
        public long serialNo;//سریال چک
        public long amount;
        public long issueDate;
        public int docNo;
        public string recieverName;
        public string recieverBankNo;
        public string recieverBankName;
        public string recieverBankBranch;
        /// <summary>
        /// Can differ from the chequebook's account, so it is stored on the cheque itself.
        /// </summary>
        public long bankAccountId;//حسابی که مربوط به این چک می باشد


        public long sessionId;
        public long sessionNo;
        /// <summary>
        /// Defaults to an empty string and zero, so cheques without a certificate letter still hold
        /// set values.
        /// </summary>
        public string CertificateLetterNo = "";
        public long CertificateLetterDate = 0;
    }
}
