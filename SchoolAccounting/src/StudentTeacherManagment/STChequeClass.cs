/*
 * Describes one issued cheque: its book, serial number, amount and issue date, and the document
 * and row it belongs to. It also holds the receiver's bank details, the paying bank account and
 * session, and a certificate letter number and date that default to empty and 0.
 */
namespace StudentTeacherManagment
{
    public class STChequeClass
    {
        public long chequeId;
        public long docId;
        public long docRowId;
        public long chequeBookId;
        public long serialNo;
        public long amount;
        public long issueDate;
        public int docNo;
        public string recieverName;
        public string recieverBankNo;
        public string recieverBankName;
        public string recieverBankBranch;
        public long bankAccountId;

        public long sessionId;
        public long sessionNo;

        public string CertificateLetterNo = "";
        public long CertificateLetterDate = 0;

    }
}
