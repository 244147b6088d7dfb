/*
 * Document header holding dates, number, debtor and creditor sums, finalized and send state, and
 * its list of rows.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace common
{
    public class docClass
    {
        public int MonthNo;
        public long OtherId;
        public long docId;
        public string title;
        public int fiscalYearId;
        public long EduYearId;
        public long issueDate;
        public int docNo;
        public long debtorSum;
        public long creditorSum;
        public bool IsFinalized;
        public string attachment;
        public int SendState;
        /// <summary>
        /// Starts null, so a list must be assigned before rows are added, or Add throws a
        /// NullReferenceException.
        /// </summary>
        public List<docRowClass> docRows;
        public string DocType;
    }
}
