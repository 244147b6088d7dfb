using System;
using System.Collections.Generic;
using System.Data;
using Commons;
using common;

namespace AccountingEngin
{
    /// <summary>
    /// Reads issued cheques (table Cheques) for printing: one cheque, the cheques of a finance
    /// council session, and the document numbers behind a set of cheques.
    /// </summary>
    public class ChequeManager
    {
        /// <summary>
        /// The cheque with this id, or null when there is none.
        /// </summary>
        public ChequeClass getCheque(long chequeId)
        {
            ChequeClass[] cheques = getCheques("(Cheques.chequeId=" + chequeId + ")");
            if (cheques == null) return null;
            return cheques[0];
        }

        /// <summary>
        /// The cheques approved in a session, by serial number. Returns null, not an empty array,
        /// when the session has none; rptSessions reads null as "no cheques section".
        /// </summary>
        public ChequeClass[] getSessionCheques(long sessionId)
        {
            return getCheques("(Cheques.sessionId=" + sessionId + ")");
        }

        /// <summary>
        /// The numbers of the documents the given cheques were issued for, within the fiscal year,
        /// in order and without repeats, as one text such as "12، 15". Empty for no ids.
        /// </summary>
        public string getDocNos(long[] chequeIds, int fiscalYearId)
        {
            if (chequeIds == null || chequeIds.Length == 0) return "";
            string ids = "";
            foreach (long id in chequeIds)
            {
                if (!ids.Equals("")) ids += ",";
                ids += id.ToString();
            }
            DBAccess db = DBAccess.GetDB();
            db.SelectSql = "SELECT DISTINCT Docs.docNo FROM Docs INNER JOIN Cheques ON Docs.docId = Cheques.docId";
            db.Condition = "(Cheques.chequeId IN (" + ids + "))AND(Docs.fiscalYearId=" + fiscalYearId + ")";
            db.OrderBy = "Docs.docNo";
            List<string> docNos = db.GetValuesArrayAsString("docNo");
            db.DisConnect();
            return string.Join("، ", docNos.ToArray());
        }

        /// <summary>
        /// Cheques matching the condition, with their session number (0 for a cheque outside any
        /// session), sorted by serial number; null when none match.
        /// </summary>
        private ChequeClass[] getCheques(string cond)
        {
            DBAccess db = DBAccess.GetDB("Cheques LEFT JOIN Sessions ON Cheques.sessionId = Sessions.sessionId");
            db.SelectedFields = "Cheques.*, Sessions.sessionNo";
            db.Condition = cond;
            db.OrderBy = "Cheques.serialNo";
            DataTable dt = db.LoadRecords();
            db.DisConnect();
            if (db.IsEmptyTable(dt)) return null;

            ChequeClass[] cheques = new ChequeClass[dt.Rows.Count];
            int count = 0;
            foreach (DataRow row in dt.Rows)
            {
                ChequeClass cheque = new ChequeClass();
                cheque.chequeId = getLong(row["chequeId"]);
                cheque.docId = getLong(row["docId"]);
                cheque.docRowId = getLong(row["docRowId"]);
                cheque.docNo = (int)getLong(row["docNo"]);
                cheque.chequeBookId = getLong(row["chequeBookId"]);
                cheque.serialNo = getLong(row["serialNo"]);
                cheque.issueDate = getLong(row["issueDate"]);
                cheque.amount = getLong(row["amount"]);
                cheque.recieverName = row["recieverName"].ToString();
                cheque.recieverBankNo = row["recieverBankNo"].ToString();
                cheque.recieverBankName = row["recieverBankName"].ToString();
                cheque.recieverBankBranch = row["recieverBankBranch"].ToString();
                cheque.bankAccountId = getLong(row["bankAccountId"]);
                cheque.sessionId = getLong(row["sessionId"]);
                cheque.sessionNo = getLong(row["sessionNo"]);
                cheque.CertificateLetterNo = row["CertificateLetterNo"].ToString();
                cheque.CertificateLetterDate = getLong(row["CertificateLetterDate"]);
                cheques[count] = cheque;
                count++;
            }
            return cheques;
        }

        /// <summary>
        /// An empty or null column reads as 0.
        /// </summary>
        private long getLong(object value)
        {
            if (value == null) return 0;
            if (value.ToString().Equals("")) return 0;
            return Convert.ToInt64(value.ToString());
        }
    }
}
