/*
 * Scans the current fiscal year's accounting documents for consistency problems and returns them
 * as errorDetail records, or null when none are found. getErrors is the entry point: it runs
 * createErrors and stores whether anything was found in MyVariables.HAS_ERROR and in the saved
 * hasError setting. createErrors opens one DBAccess on the docs table, keeps its connection open,
 * and passes it to the helper queries. Each helper rewrites SelectSql, Condition or TableName
 * before loading, so callers must not rely on the object's state between calls. The checks cover
 * unbalanced documents, cheque totals that differ from bank credits, rows whose details don't add
 * up, and accounts whose balance sits on the wrong side, each with a numeric errorType.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Data;
using System.Windows.Forms;

using AccountingEngin;
using Commons;

namespace common
{
    public class CheckErrors
    {
        public CheckErrors()
        { 
        }
        /// <summary>
        /// The result is null when createErrors found nothing or skipped the scan; otherwise it is
        /// an array holding at least one entry.
        /// </summary>
        public errorDetail[] getErrors()
        {
            errorDetail[] x = createErrors();
            // A null result also covers the cases where createErrors skipped the scan (no
            // accounts, a closed fiscal year, no documents), so those cases clear the flag too.
            if (x==null)
            {
                MyVariables.HAS_ERROR = false;
            }
            else
            {
                MyVariables.HAS_ERROR = true;
            }
            // The flag is copied into the persisted settings and saved at once, so its value
            // survives a restart.
            ZalroNex.Properties.Settings.Default.hasError = MyVariables.HAS_ERROR;
            ZalroNex.Properties.Settings.Default.Save();
            return x;
        }

        /// <summary>
        /// Returns null without scanning when accounts cannot be loaded, when the current fiscal
        /// year is closed, or when the year has no documents; otherwise it gathers the results of
        /// every check into one list.
        /// </summary>
        private errorDetail[] createErrors()
        {
            // Accounts.accounts is loaded lazily here; if loading still leaves it null, the whole
            // check is abandoned.
            if (AccountingEngin.Accounts.accounts == null) AccountingEngin.Accounts.loadAccounts();
            if (AccountingEngin.Accounts.accounts == null) return null;
           
            // A closed fiscal year is not checked at all.
            if (AccountingEngin.FiscalYears.isFiscalYearClosed(ZalroNex.Properties.Settings.Default.currentOrgId,
                ZalroNex.Properties.Settings.Default.currentFiscalYearId)) return null;
            // The progress form is shown, and DoEvents lets it paint before the queries below run
            // on the same thread.
            Commons.Forms.frmProgress frmp = new Commons.Forms.frmProgress();
            frmp.Show();
            Application.DoEvents();
            frmp.TopLevel = true;
            frmp.TopMost = true;
            
            DocManager dc = new DocManager();
            List<errorDetail> errors = new List<errorDetail>();
            
            frmp.progressBar1.Value = 0;
            errorDetail e;
            // One DBAccess object serves every query and delete below, and KeepConnection holds
            // its connection open across them; both return paths below call DisConnect.
            Commons.DBAccess db = Commons.DBAccess.GetDB("docs");
            db.KeepConnection = true;
            db.Condition = "(FiscalYearId=" + ZalroNex.Properties.Settings.Default.currentFiscalYearId + ")";
            // Zero documents in the current fiscal year means there is nothing to check, so the
            // form is closed and null is returned.
            if(db.GetCount()==0)
            {
                db.DisConnect();
                frmp.Close();
                return null;
            }
            // The fiscal-year condition is cleared because the helpers below build their own
            // complete SelectSql.
            db.Condition = "";
            // Document-level errors are gathered first, then row-detail mismatches; each helper
            // returns null rather than an empty array, which is why the null checks are needed.
            errorDetail[] x = getDocsErroes(db);
            if (x != null)
            {
                errors.AddRange(x);
            }
            x = getDocDetailsErroes(db);
            if (x != null)
            {
                errors.AddRange(x);
            }
            // Bank accounts are fetched once before the loop, so IsBankAccount can test every row
            // against the same array.
            AccountClass[] banks = AccountingEngin.Accounts.getBankAccounts();
            db.ResetDB();
            // UnChechedBalanceAccounts holds accounts still awaiting a balance-side check for this
            // year; rows that pass are deleted in the loop below. Accounts used as a student's
            // Debtor, Creditor or Bastankaran account are excluded.
            db.TableName = "UnChechedBalanceAccounts";
            db.Condition = "(FiscalYearId=" + ZalroNex.Properties.Settings.Default.currentFiscalYearId + ")"
                + "AND(AccountId NOT IN (SELECT DebtorAccountId FROM Student))"
                + "AND(AccountId NOT IN (SELECT CreditorAccountId FROM Student))"
                + "AND(AccountId NOT IN (SELECT BastankaranAccountId FROM Student))";
            DataTable temp = db.LoadRecords();
            // The maximum is one more than the row count, so the bar ends one step short of full;
            // with zero rows the maximum is 1 and the value stays 0.
            frmp.progressBar1.Maximum = temp.Rows.Count+1;
            for (int i = 0; i < temp.Rows.Count; i++)
            {
                frmp.progressBar1.Value+=1;
                // Values are converted through ToString, so a DBNull cell becomes an empty string
                // and the conversion throws.
                long accountId = Convert.ToInt64(temp.Rows[i]["AccountId"].ToString());
                int accountBase = Convert.ToInt32(temp.Rows[i]["AccountBase"].ToString());
                // The account matching MaliatAccountId is skipped, and its row stays in the table.
                if (accountId == AccountingEngin.Accounts.MaliatAccountId) continue;
                // Base 3 rows are skipped and stay in the table. Base 0 is checked as debtor-side
                // and base 1 as creditor-side; any other base counts as passing.
                if (accountBase == 3) continue;
                // Bank and non-bank accounts go through the same base 0/1 checks in both branches
                // below.
                if (IsBankAccount(banks, accountId))
                {
                    // CheckAccountRemainError resets the shared db, so the loop iterates the
                    // DataTable loaded above, not db.
                    if (accountBase == 0)
                    {
                        e = CheckAccountRemainError(accountId, db, true);
                    }
                    else if (accountBase == 1)
                    {
                        e = CheckAccountRemainError(accountId, db, false);
                    }
                    else e = null;
                    // A passing account's row is deleted. TableName and Condition are rebuilt
                    // first because the check just reset db. For example, an account with base 2
                    // gets e = null and is deleted without any query.
                    if (e == null)
                    {
                        db.ResetDB();
                        db.TableName = "UnChechedBalanceAccounts";
                        db.Condition = "(FiscalYearId=" + ZalroNex.Properties.Settings.Default.currentFiscalYearId + ")"
                                      + "AND(AccountId=" + accountId + ")";
                        db.Delete();
                    }
                    else
                    {
                        errors.Add(e);
                    }                
                }
                else
                {
                    if (accountBase == 0)
                    {
                        e = CheckAccountRemainError(accountId, db, true);
                    }
                    else if (accountBase == 1)
                    {
                        e = CheckAccountRemainError(accountId, db, false);
                    }
                    else e = null;
                    // This branch uses the same rule as the bank branch: delete the row on a pass,
                    // collect the error otherwise.
                    if (e == null)
                    {
                        db.ResetDB();
                        db.TableName = "UnChechedBalanceAccounts";
                        db.Condition = "(FiscalYearId=" + ZalroNex.Properties.Settings.Default.currentFiscalYearId + ")"
                                      + "AND(AccountId=" + accountId + ")";
                        db.Delete();
                    }
                    else
                    {
                        errors.Add(e);
                    }
                }
                
            }
            // The connection and progress form are released before the result is built.
            db.DisConnect();
            frmp.Close();
            // An empty list is returned as null, matching the helpers and getErrors' test.
            if (errors.Count == 0)
            {
                return null;
            }
            return errors.ToArray();
        }
        /// <summary>
        /// Linear scan by ID; a null banks array means no account is treated as a bank account.
        /// </summary>
        bool IsBankAccount(AccountClass[] banks, long aId)
        {
            if (banks != null)
            {
                foreach (AccountClass a in banks)
                {
                    if (a.ID == aId) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Finds the current year's documents whose stored DebtorSum and CreditorSum differ (type
        /// 22). When the DetectChequeError setting is on, it also finds documents whose cheque
        /// credits on bank accounts don't match the cheques recorded for them (type 23). Returns
        /// null if neither check found anything.
        /// </summary>
        public errorDetail[] getDocsErroes(Commons.DBAccess db)
        {
            db.OrderBy = "";
            db.Condition = "";
            String strSQL = "SELECT * FROM Docs WHERE(DebtorSum <> CreditorSum)"
                + "AND(FiscalYearId=" + ZalroNex.Properties.Settings.Default.currentFiscalYearId + ") ";
            db.SelectSql = strSQL;
            DataTable tbl = db.LoadRecords();
            List<common.errorDetail> ll = new List<common.errorDetail>();
            // Each unbalanced document gives one type 22 entry, with docDate and docNo taken from
            // the row and "-" as the account title.
            if (!db.IsEmptyTable(tbl))
            {
                
                foreach (DataRow dr in tbl.Rows)
                {
                    errorDetail e = new errorDetail();
                    e.errorType = 22;
                    e.accountTitle = "-";
                    e.docDate = Convert.ToInt64(dr["IssueDate"].ToString());
                    e.docNo = Convert.ToInt32(dr["docNo"].ToString());
                    e.msg = "در اين سند مجموع بدهکار و بستانکار با هم برابر نمي باشند";
                    ll.Add(e);
                }
            }
            if (ZalroNex.Properties.Settings.Default.DetectChequeError)
            {
                String s0 = " Left OUTER JOIN ";
                // Access databases get a grouped join query, a second Cheques query and an
                // in-memory comparison; other databases do the whole comparison in one nested SQL
                // statement.
                if (Commons.ConnectionSetting.CurrentDatabaseType == DatabaseType.Access
                    || Commons.ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                {
                    strSQL = " SELECT Docs.docId, Docs.IssueDate, Docs.DocNo, "
                        + " (SELECT SUM(DocRows.creditor) AS DocCreditorSum FROM DocRows "
	                    + "	WHERE (Docs.docId=DocRows.docId) "
                        + "    AND(DocRows.accountId in(SELECT Id FROM account WHERE (Account.Id IN (SELECT AccountId FROM BankAccount))))"
                        + "    AND(DocRows.creditor>0)AND(DocRows.IsCheque=1) " 
	                    + "    AND(DocRows.docRowID NOT IN(SELECT ParentRowId FROM DocRows))"
	                    + "    ) AS DocCreditorSum "
                        + "  FROM docs "
                        + "  WHERE (Docs.FiscalYearId=" + ZalroNex.Properties.Settings.Default.currentFiscalYearId + ") " 
                        + " AND(Docs.DocId IN (SELECT DocId FROM DocRows WHERE (DocRows.IsCheque=1)AND(DocRows.Creditor>0))) ";

                    // For each current-year document, this sums the creditor amounts of cheque
                    // rows (IsCheque=1, Creditor>0) posted to accounts listed in BankAccount.
                    strSQL = "SELECT Docs.docID, Docs.IssueDate, Docs.DocNo, SUM(DocRows.Creditor) AS  DocCreditorSum "
                      + " FROM Docs INNER JOIN DocRows ON Docs.docID = DocRows.DocID "
                       + " WHERE (DocRows.Creditor>0) AND (DocRows.IsCheque=1) AND (Docs.FiscalYearID=" + ZalroNex.Properties.Settings.Default.currentFiscalYearId + ") " 
                       +" AND(DocRows.accountId in(SELECT AccountId FROM BankAccount)) "
                      + " group by Docs.docID, Docs.IssueDate, Docs.DocNo ";
                    strSQL = strSQL.Replace("\t", "");
                    db.SelectSql = strSQL;
                    DataTable tempChecks = db.LoadRecords();
                    // With no documents carrying cheque credits there is nothing to compare, so
                    // the cheque check adds nothing.
                    if (!db.IsEmptyTable(tempChecks))
                    {
                        // Gets the cheque totals per DocId for the current year's documents, to be
                        // compared with tempChecks in memory below.
                        strSQL = "SELECT DocId, SUM(amount) AS ChequesSum FROM Cheques "
                            + " WHERE (DocId IN (SELECT docId FROM Docs WHERE FiscalYearId=" + ZalroNex.Properties.Settings.Default.currentFiscalYearId + ")) "
                            + " GROUP BY DocId";
                        db.SelectSql = strSQL;
                        DataTable exactChecks = db.LoadRecords();
                        // When no cheques are recorded at all, every document whose cheque credit
                        // sum is present and non-zero is reported.
                        if (db.IsEmptyTable(exactChecks))
                        {
                            foreach (DataRow dr in tempChecks.Rows)
                            {
                                // A DBNull sum prints as an empty string, which is how missing
                                // sums are skipped here.
                                if (dr["DocCreditorSum"] == null) continue;
                                if ( dr["DocCreditorSum"].ToString().Equals("")) continue;
                                
                                if(Convert.ToInt64(dr["DocCreditorSum"].ToString())==0)continue;
                                errorDetail e = new errorDetail();
                                e.errorType = 23;
                                e.accountTitle = "-";
                                e.docDate = Convert.ToInt64(dr["IssueDate"].ToString());
                                e.docNo = Convert.ToInt32(dr["docNo"].ToString());
                                e.msg = "در اين سند چکهاي مربوطه يا صادر نشده اند و يا با سند مرتبط نشده اند و يا مجموع آنها با بستانکار سند برابر نمي باشد";
                                ll.Add(e);
                            }
                        }
                        else
                        {
                            // Otherwise a document passes only if some Cheques row has the same
                            // DocId and a ChequesSum whose text equals DocCreditorSum's text. For
                            // example, a credit of 5000 with cheques of 5000 passes; with cheques
                            // of 3000, or with no cheques, the document is reported.
                            foreach (DataRow ch in tempChecks.Rows)
                            {
                                if (ch["DocCreditorSum"] == null) continue;
                                if (ch["DocCreditorSum"].ToString().Equals("")) continue;
                                bool ok = false;
                                foreach (DataRow ex in exactChecks.Rows)
                                {
                                    if (ex["docId"].ToString().Equals(ch["docId"].ToString())
                                        && ex["ChequesSum"].ToString().Equals(ch["DocCreditorSum"].ToString()))
                                    {
                                        ok = true;
                                        break;
                                    }
                                }
                                if (!ok)
                                {
                                    errorDetail e = new errorDetail();
                                    e.errorType = 23;
                                    e.accountTitle = "-";
                                    e.docDate = Convert.ToInt64(ch["IssueDate"].ToString());
                                    e.docNo = Convert.ToInt32(ch["docNo"].ToString());
                                    e.msg = "در اين سند چکهاي مربوطه يا صادر نشده اند و يا با سند مرتبط نشده اند و يا مجموع آنها با بستانکار سند برابر نمي باشد";
                                    ll.Add(e);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // In this nested query, T1 computes each cheque-bearing document's bank credit
                    // sum, ignoring rows that serve as another row's ParentRowId, and T2 drops
                    // documents with no such sum. The left join with Cheques and the grouping give
                    // ChequesSum. The outer filter keeps documents with no cheques or with a
                    // differing total.
                    strSQL = "SELECT * FROM("
                    + " SELECT docId, IssueDate, DocNo, DocCreditorSum, SUM(amount) AS ChequesSum FROM("
                    + " SELECT T2.*, Cheques.amount FROM ( "
                    + " SELECT * FROM ( "
                    + " SELECT Docs.docId, Docs.IssueDate, Docs.DocNo, "
                    + " (SELECT SUM(DocRows.creditor) AS DocCreditorSum FROM DocRows "
	                + "	WHERE (Docs.docId=DocRows.docId) "
                    + "    AND(DocRows.accountId in(SELECT Id FROM account WHERE (Account.Id IN (SELECT AccountId FROM BankAccount))))"
                    + "    AND(DocRows.creditor>0)AND(DocRows.IsCheque=1) " 
	                + "    AND(DocRows.docRowID NOT IN(SELECT ParentRowId FROM DocRows))"
	                + "    ) AS DocCreditorSum "
                    + "  FROM docs "
                    + "  WHERE (Docs.FiscalYearId=" + ZalroNex.Properties.Settings.Default.currentFiscalYearId + ") " 
                    + " AND(Docs.DocId IN (SELECT DocId FROM DocRows WHERE DocRows.IsCheque=1))" 
                    + " ) AS T1 "
                    + " WHERE NOT(DocCreditorSum IS NULL) "
                    + " ) AS T2"
                    + " Left OUTER JOIN "
                    + " Cheques ON T2.docID = Cheques.docId "
                    + " ) AS T3 GROUP BY docId, IssueDate, DocNo, DocCreditorSum "
                    + " )AS T4 "
                    + " WHERE (ChequesSum IS NULL)OR(ChequesSum<>DocCreditorSum) ";
                    db.SelectSql = strSQL;
                    tbl = db.LoadRecords();
                    if (!db.IsEmptyTable(tbl))
                    {
                        foreach (DataRow dr in tbl.Rows)
                        {
                            errorDetail e = new errorDetail();
                            e.errorType = 23;
                            e.accountTitle = "-";
                            e.docDate = Convert.ToInt64(dr["IssueDate"].ToString());
                            e.docNo = Convert.ToInt32(dr["docNo"].ToString());
                            e.msg = "در اين سند چکهاي مربوطه يا صادر نشده اند و يا با سند مرتبط نشده اند و يا مجموع آنها با بستانکار سند برابر نمي باشد";
                            ll.Add(e);
                        }
                    }
                }

            }
            // Null is returned rather than an empty array when nothing was found.
            if (ll.Count == 0) return null;
            else return ll.ToArray();
        }

        /// <summary>
        /// Maps the code from DocManager.IsFinalizAble for a single document to an errorDetail: 1
        /// means a document with no rows (type 21), 2 means unequal debtor and creditor totals
        /// (type 22), and 3 means a cheque mismatch (type 23). Any other code returns null.
        /// </summary>
        public errorDetail getDocError(docClass doc,Commons.DBAccess db)
        {
            DocManager dm = new DocManager();
            int rr = dm.IsFinalizAble(doc, db);
            errorDetail e;
            if (rr == 1)
            {
                 e = new errorDetail();
                e.errorType = 21;
                // docId is filled only in this case; the type 22 and 23 results leave it at its
                // default.
                e.docId = doc.docId;
                e.accountTitle = "-";
                e.docDate = doc.issueDate;
                e.docNo = doc.docNo;
                e.msg = "در اين سند هيچ رديفي وجود ندارد";
                return e;
            }
            else if (rr == 2)
            {
                e = new errorDetail();
                e.errorType = 22;
                e.accountTitle = "-";
                e.docDate = doc.issueDate;
                e.docNo = doc.docNo;
                e.msg = "در اين سند مجموع بدهکار و بستانکار با هم برابر نمي باشند";
                return e;
            }
            else if (rr == 3)
            {
                e = new errorDetail();
                e.errorType = 23;
                e.accountTitle = "-";
                e.docDate = doc.issueDate;
                e.docNo = doc.docNo;
                e.msg = "در اين سند چکهاي مربوطه يا صادر نشده اند و يا با سند مرتبط نشده اند و يا مجموع آنها با بستانکار سند برابر نمي باشد";
                return e;
            }
            else return null;
        }
        /// <summary>
        /// Reports each current-year document row whose debtor-plus-creditor amount differs from
        /// the sum of its DocRowDetails (type 33). Rows with no details are dropped by the inner
        /// join and never reported.
        /// </summary>
        public errorDetail[] getDocDetailsErroes(Commons.DBAccess db)
        {
            db.OrderBy = "";
            db.Condition = "";
            // Grouping per row lets HAVING compare the row amount with SUM(DocRowDetails.amount).
            // For example, a row with debtor 1000 and details of 600 and 300 gives 1000 <> 900 and
            // is returned.
            String strSQL = "SELECT " 
    + "    DocRows.docRowID, DocRows.AccountID, (DocRows.Debtor + DocRows.Creditor) AS RowAmount, " 
	+ "			SUM(DocRowDetails.amount) AS DetailAmount,  " 
    + "                        COUNT(DocRowDetails.DocRowID) AS DetailCount, Docs.docID, Docs.DocNo, Docs.IssueDate, Account.Title "
    + " FROM Account INNER JOIN (Docs INNER JOIN (DocRows INNER JOIN DocRowDetails ON DocRows.docRowID = DocRowDetails.DocRowID) "
    + " ON Docs.docID = DocRows.DocID) ON Account.Id = DocRows.AccountId "
    + " WHERE (Docs.FiscalYearId=" + ZalroNex.Properties.Settings.Default.currentFiscalYearId + ")"
	+" GROUP BY DocRows.docRowID, DocRows.AccountID, DocRows.Debtor, DocRows.Creditor, Docs.docID, Docs.DocNo, Docs.IssueDate, Account.Title "
    + " HAVING      ((DocRows.Debtor + DocRows.Creditor) <> SUM(DocRowDetails.amount))";

            strSQL = strSQL.Replace("\t", "");
            db.SelectSql = strSQL;
            DataTable temp = db.LoadRecords();
            List<common.errorDetail> ll = new List<common.errorDetail>();
            if (!db.IsEmptyTable(temp))
            {
                
                foreach (DataRow dr in temp.Rows)
                {
                    errorDetail e = new errorDetail();
                    e.errorType = 33;
                    e.accountTitle = "-";
                    e.docDate = Convert.ToInt64(dr["IssueDate"].ToString());
                    e.docNo = Convert.ToInt32(dr["docNo"].ToString());
                    // The account title and both amounts, formatted by Functions.SeparateNumber,
                    // go into the message, while accountTitle stays "-".
                    e.msg = "در اين سند و در رديف " + dr["Title"].ToString() + " ، مبلغ آن با جمع جزئياتش برابر نمي باشد."
                        + " مبلغ رديف برابر با "
                        + Functions.SeparateNumber(dr["RowAmount"].ToString()) + " و جمع جزئيات آن برابر با " 
                        + Functions.SeparateNumber(dr["DetailAmount"].ToString()) + " است";
                    ll.Add(e);
                }
            }
            if (ll.Count == 0) return null;
            else return ll.ToArray();
        }
        /// <summary>
        /// Walks the account's rows in the current year's active documents, in document and row
        /// order, keeping a running debtor-minus-creditor balance. The first row that drives the
        /// balance below zero is returned as type 11; otherwise the result is null.
        /// </summary>
        errorDetail getDebtorError(long aId, Commons.DBAccess db)
        {
            db.Condition = "";
            db.OrderBy = "";
            db.ResetDB();
            db.TableName = "allDocRows";
            String cnd = "(docs.fiscalYearId=" + ZalroNex.Properties.Settings.Default.currentFiscalYearId + ")"
            + "AND(docRows.accountId=" + aId + ")"
            + "AND(docs.IsActive=1)";

            db.SelectSql = "SELECT docs.issueDate, docs.docNo, account.title, docRows.accountId, docRows.creditor, " +
                "docRows.debtor, docs.fiscalYearId, docs.docId " +
                " FROM docs INNER JOIN (account INNER JOIN docRows ON account.ID = docRows.accountId)" +
                " ON docs.docId = docRows.docId " +
                " WHERE " + cnd + " ORDER BY docs.docNo, docRows.rowOrder";
            db.Condition = "";
            DataTable tbl = db.LoadRecords();
            if (db.IsEmptyTable(tbl)) return null;
            long cre = 0;
            foreach (DataRow dr in tbl.Rows)
            {
                // Example: a debit of 500 followed by a credit of 800 gives 500, then -300, so the
                // second row's document is reported.
                cre += Convert.ToInt64(dr["debtor"].ToString()) - Convert.ToInt64(dr["creditor"].ToString());
                if (cre < 0)
                {
                    errorDetail e = new errorDetail();
                    e.errorType = 11;
                    e.docId = Convert.ToInt64(dr["docId"].ToString());
                    AccountClass acc = AccountingEngin.Accounts.getAccountById(aId);
                    e.accountTitle = "[" + acc.ID + "]" + acc.title;
                    e.docDate = Convert.ToInt64(dr["issueDate"].ToString());
                    e.docNo = Convert.ToInt32(dr["docNo"].ToString());
                    e.msg = "اين سرفصل هميشه بايد بدهکار باشد، اما در اين تاريخ و سند مقدار آن بستانکار شده است";
                    return e;
                }
            }
            return null;
        }

        /// <summary>
        /// Mirrors getDebtorError: the running balance is creditor minus debtor, and a negative
        /// value gives type 12.
        /// </summary>
        errorDetail getCreditortorError(long aId, Commons.DBAccess db)
        {
            db.Condition = "";
            db.OrderBy = "";
            db.ResetDB();
            db.TableName = "allDocRows";
            String cnd = "(docs.fiscalYearId=" + ZalroNex.Properties.Settings.Default.currentFiscalYearId + ")"
            + "AND(docRows.accountId=" + aId + ")"
            + "AND(docs.IsActive=1)";
            db.SelectSql = "SELECT docs.issueDate, docs.docNo, account.title, docRows.accountId, docRows.creditor, " +
                "docRows.debtor, docs.fiscalYearId, docs.docId " +
                " FROM docs INNER JOIN (account INNER JOIN docRows ON account.ID = docRows.accountId)" +
                " ON docs.docId = docRows.docId " +
                " WHERE " + cnd + " ORDER BY docs.docNo, docRows.rowOrder";
            db.Condition = "";
            DataTable tbl = db.LoadRecords();
            if (db.IsEmptyTable(tbl)) return null;
            long cre = 0;
            foreach (DataRow dr in tbl.Rows)
            {
                cre +=  Convert.ToInt64(dr["creditor"].ToString())- Convert.ToInt64(dr["debtor"].ToString());
                if (cre < 0)
                {
                    errorDetail e = new errorDetail();
                    e.errorType = 12;

                    AccountClass acc = AccountingEngin.Accounts.getAccountById(aId);
                    e.docId = Convert.ToInt64(dr["docId"].ToString());
                    e.accountTitle = "[" + acc.ID + "]" + acc.title;
                    e.docDate = Convert.ToInt64(dr["issueDate"].ToString());
                    e.docNo = Convert.ToInt32(dr["docNo"].ToString());
                    e.msg = "اين سرفصل هميشه بايد بستانکار باشد، اما در اين تاريخ و سند مقدار آن بدهکار شده است";
                    return e;
                }
            }

            return null;
        }

        /// <summary>
        /// Checks only the account's final totals for the year, across all its documents, rather
        /// than a running balance. For a debtor-side account, credit above debit is an error; for a
        /// creditor-side account, debit above credit is. Equal totals pass, and both error cases
        /// use errorType 11.
        /// </summary>
        errorDetail CheckAccountRemainError(long aId, DBAccess db, bool isDebtor)
        {
            db.Condition = "";
            db.OrderBy = "";
            db.ResetDB();
            db.TableName = "allDocRows";
            String cnd = "(docs.fiscalYearId=" + ZalroNex.Properties.Settings.Default.currentFiscalYearId + ")"
                + "AND(docRows.accountId=" + aId + ")";
            // The accountId is fixed in the condition, so grouping gives summary rows per title,
            // and only Rows[0] is read.
            db.SelectSql = "SELECT account.title, docRows.accountId, Sum(docRows.creditor)AS creditor, "
                + " Sum(docRows.debtor) AS debtor "
                + " FROM docs INNER JOIN (account INNER JOIN docRows ON account.ID = docRows.accountId) "
                + " ON docs.docId = docRows.docId "
                + " WHERE " + cnd + " GROUP BY account.title, docRows.accountId";

            db.Condition = "";
            DataTable tbl = db.LoadRecords();
            if (db.IsEmptyTable(tbl)) return null;
            DataRow dr = tbl.Rows[0];
            long deb=0, cre=0;
            // A DBNull sum prints as an empty string, so a missing total stays 0. For example,
            // debit 1000 and credit 1200 on a debtor-side account gives cre > deb and an error.
            if (dr["debtor"] != null) if (!dr["debtor"].ToString().Equals(""))deb = Convert.ToInt64(dr["debtor"].ToString());
            if (dr["creditor"] != null) if (!dr["creditor"].ToString().Equals(""))cre = Convert.ToInt64(dr["creditor"].ToString());
                if (isDebtor)
                {
                    if (cre > deb)
                    {
                        errorDetail e = new errorDetail();
                        e.errorType = 11;
                        // docId -1 with docDate and docNo 0 marks a whole-account result that is
                        // not tied to any document.
                        e.docId = -1;
                        AccountClass acc = AccountingEngin.Accounts.getAccountById(aId);
                        e.accountTitle = "[" + acc.ID + "]" + acc.title;
                        e.docDate = 0;
                        e.docNo = 0;
                        e.msg = "مانده اين حساب هميشه بايد بدهکار باشد، اما  مانده آن بستانکار شده است";
                        return e;
                    }
            }
            else
            {
                    if (deb > cre)
                    {
                        errorDetail e = new errorDetail();
                        e.errorType = 11;
                        e.docId = -1;
                        AccountClass acc = AccountingEngin.Accounts.getAccountById(aId);
                        e.accountTitle = "[" + acc.ID + "]" + acc.title;
                        e.docDate = 0;
                        e.docNo = 0;
                        e.msg = "مانده اين حساب هميشه بايد بستانکار باشد، اما  مانده آن بدهکار شده است";
                        return e;
                    }
            }
            
            return null;
        }

    }
}
