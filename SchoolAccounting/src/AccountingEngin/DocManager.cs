/*
 * Reads accounting documents from the database into trees of rows, row details and payments,
 * writes such trees back, and maintains the derived tables and numbers built from them. getDocs
 * runs three joined queries under one caller condition; GetDocRows then rebuilds each document's
 * row tree from the flat result, linking rows through ParentRowId and removing a document's lines
 * from the shared table once that document is built. createDoc merges rows on the same account,
 * wraps each row in its ancestor accounts, merges again, and then inserts the header, rows,
 * details and payments in that order, because details and payments need the row ids assigned while
 * rows are saved. The rest of the class works on the stored data: it sums accounts, renumbers
 * documents and daily-book pages, deletes documents together with their linked records, and fills
 * DocRowsTemp with per-school or per-month figures.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Commons;
using Commons.Forms;
using common;
using AppSettings = ZalroNex.Properties.Settings;

namespace AccountingEngin
{
    /// <summary>
    /// Has no fields, so every method depends only on its arguments, the database helpers and the
    /// global settings.
    /// </summary>
    public class DocManager
    {
        /// <summary>
        /// For a row with no children, attaches the first payment line whose DocRowID matches and
        /// removes that line from dt, so later lookups scan a smaller table. For a row with
        /// children, it recurses into each child instead, so payments end up only on leaf rows.
        /// Nothing happens when the table's DataSet is empty.
        /// </summary>
        private void SetDocRowPayment(ref DataTable dt, ref docRowClass row)
        {
            List<int> foundIndexes = new List<int>();
            if (!Commons.Functions.IsDataSetEmpty(dt.DataSet))
            {
                // The break below means this list holds at most one index per call.
                foundIndexes.Clear();
                if (row.ChildRows == null)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (dt.Rows[i]["DocRowID"].ToString().Equals(row.docRowId.ToString()))
                        {
                            DocRowPaymentClass payment = new DocRowPaymentClass();
                            // An empty chequeId value makes Convert.ToInt64 throw a
                            // FormatException.
                            payment.chequeId = System.Convert.ToInt64(dt.Rows[i]["chequeId"].ToString());
                            payment.fishNo = dt.Rows[i]["fishNo"].ToString();
                            payment.docRowId = row.docRowId;
                            row.payment = payment;
                            foundIndexes.Add(i);
                            break;
                        }
                    }
                    // Indexes are removed from last to first so that earlier indexes still point
                    // to the right rows.
                    for (int i = foundIndexes.Count - 1; i >= 0; i--)
                        dt.Rows.RemoveAt(foundIndexes[i]);
                }
                else
                {
                    foreach (docRowClass child in row.ChildRows)
                    {
                        // A foreach variable can't be passed by ref, so the child is copied into a
                        // local first.
                        docRowClass childRow = child;
                        SetDocRowPayment(ref dt, ref childRow);
                    }
                }
            }
        }

        /// <summary>
        /// Collects one detail for each joined line of this row that has an amount. Because of the
        /// left join, a row without details still produces one line, with empty detail columns, and
        /// that line is skipped. Returns null rather than an empty list when nothing matches.
        /// </summary>
        private List<docRowDetailClass> GetDocRowDetails(DataTable dt, long docRowId)
        {
            List<docRowDetailClass> details = new List<docRowDetailClass>();
            docRowDetailClass detail;
            foreach (DataRow r in dt.Rows)
            {
                if (!r["docRowId"].ToString().Equals(docRowId.ToString()))
                    continue;
                if (r["amount"] == null)
                    continue;
                // The DataRow indexer returns DBNull for a missing joined value, and DBNull's text
                // is empty, so this empty-string test is the check that skips detail-less lines.
                if (r["amount"].ToString().Equals(""))
                    continue;

                detail = new docRowDetailClass();
                detail.amount = System.Convert.ToInt64(r["amount"].ToString());
                detail.docRowDetailId = System.Convert.ToInt64(r["docRowDetailId"].ToString());
                detail.docRowId = docRowId;
                detail.title = r["Title"].ToString();
                detail.rowOrder = System.Convert.ToInt32(r["detailRowOrder"].ToString());
                // billNo defaults to an empty string, so a loaded detail never carries a null bill
                // number.
                detail.billNo = "";
                if (r["billNo"] != null)
                {
                    if (!r["billNo"].ToString().Equals(""))
                        detail.billNo = r["billNo"].ToString();
                }
                details.Add(detail);
            }
            if (details.Count == 0)
                return null;
            return details;
        }

        /// <summary>
        /// Recursively builds the rows of docId whose ParentRowId equals parentId, and gives each
        /// row its details and its child rows. The joined table repeats a row once per detail, so
        /// addedIds ensures each docRowId is built once. Example: lines (row 10, detail a), (row
        /// 10, detail b), (row 11 under 10, no detail) give one row 10 with details a and b and one
        /// child, row 11.
        /// </summary>
        private List<docRowClass> GetDocRows(ref DataTable dt, long docId, long parentId)
        {
            List<docRowClass> rows = new List<docRowClass>();
            docRowClass row;
            List<long> addedIds = new List<long>();
            foreach (DataRow r in dt.Rows)
            {
                if (!r["docId"].ToString().Equals(docId.ToString()))
                    continue;
                if (!r["ParentRowId"].ToString().Equals(parentId.ToString()))
                    continue;
                if (addedIds.IndexOf(System.Convert.ToInt64(r["docRowId"].ToString())) >= 0)
                    continue;

                // The row id is recorded before recursing, so the repeated lines of this row are
                // skipped later in the same loop.
                addedIds.Add(System.Convert.ToInt64(r["docRowId"].ToString()));
                row = new docRowClass();
                row.ParentRowId = parentId;
                row.accountId = System.Convert.ToInt64(r["accountId"].ToString());
                row.dailyPageNo = System.Convert.ToInt32(r["dailyPageNo"].ToString());
                row.docId = docId;
                row.docRowId = System.Convert.ToInt64(r["docRowId"].ToString());
                row.rowOrder = System.Convert.ToInt32(r["rowOrder"].ToString());
                row.creditor = System.Convert.ToInt64(r["creditor"].ToString());
                row.debtor = System.Convert.ToInt64(r["debtor"].ToString());
                row.autoAccountItemCode = r["autoAccountItemCode"].ToString();
                row.IsCheque = r["IsCheque"].ToString().Equals("1");
                row.docRowDetails = GetDocRowDetails(dt, row.docRowId);
                // The recursive call passes this row's id as parentId, which is not 0, so the
                // deletion step below runs only in the top-level call.
                row.ChildRows = GetDocRows(ref dt, docId, row.docRowId);
                rows.Add(row);
            }

            // Only the top-level call removes this document's lines, and it does so after the
            // foreach ends, so no recursive scan sees the table change. Later documents then
            // search fewer lines.
            if (parentId == 0)
            {
                for (int i = dt.Rows.Count - 1; i >= 0; i--)
                {
                    if (dt.Rows[i]["docId"].ToString().Equals(docId.ToString()))
                        dt.Rows.RemoveAt(i);
                }
            }
            // Returning null instead of an empty list marks a leaf row. SetDocRowPayment,
            // SaveDocRow, CopyDocRow and the print code all test ChildRows against null.
            if (rows.Count == 0)
                return null;
            return rows;
        }

        /// <summary>
        /// Returns all documents matching cond, fully built, or null when no header matches. cond
        /// is applied to all three queries. The payment query joins only DocRows, DocRowPayments
        /// and Docs, so a condition that names DocRowDetails columns suits the first two queries
        /// only. progress may be null.
        /// </summary>
        public List<docClass> getDocs(string cond, ProgressBar progress)
        {
            // Access databases get a plain LEFT JOIN; other database types get LEFT OUTER JOIN.
            string joinText = " Left OUTER JOIN ";
            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                joinText = " Left JOIN ";

            // DISTINCT is needed because the joins repeat a header once for every row and detail
            // it has.
            string sql = "SELECT Distinct Docs.*  FROM (Docs INNER JOIN DocRows ON Docs.docID = DocRows.DocID)  " + joinText + " DocRowDetails ON DocRows.docRowID = DocRowDetails.DocRowID ";
            DBAccess db = DBAccess.GetDB("docs");
            // Missing page numbers are set to 0 first, because the row builder parses dailyPageNo
            // with Convert.ToInt32, which throws on an empty value.
            db.RunSQL("update docrows set dailyPageNo=0 where dailyPageNo is null");
            db.SelectSql = sql;
            // The connection is kept open so that the three loads below share it until the
            // DisConnect calls.
            db.KeepConnection = true;
            // docID comes second in the sort so that documents with the same date or number still
            // come out in a fixed order.
            if (MyVariables.DocSortBase == DocSortType.Date)
                db.OrderBy = "Docs.IssueDate, Docs.docID";
            else
                db.OrderBy = "Docs.DocNo, Docs.docID";
            db.Condition = cond;
            DataTable dtDocs = db.LoadRecords();
            // getDoc relies on this null result to detect a missing document.
            if (db.IsEmptyTable(dtDocs))
            {
                db.DisConnect();
                return null;
            }

            if (progress != null)
            {
                progress.Value = 0;
                progress.Maximum = dtDocs.Rows.Count;
            }

            // The detail rowOrder is aliased as detailRowOrder so it doesn't clash with the row's
            // own rowOrder. The sort by document, row order and detail order makes rows and
            // details come out in display order.
            sql = "SELECT Docs.DocNo, Docs.docID, Docs.EduYearId, DocRows.docRowID, DocRows.ParentRowId, DocRows.AccountID,  DocRows.Debtor, DocRows.Creditor, DocRows.DailyPageNo, DocRows.rowOrder, DocRows.autoAccountItemCode,  DocRows.IsCheque, DocRowDetails.docRowDetailID, DocRowDetails.Title, DocRowDetails.BillNo,  DocRowDetails.rowOrder AS detailRowOrder, DocRowDetails.amount  FROM (Docs INNER JOIN DocRows ON Docs.docID = DocRows.DocID)  " + joinText + " DocRowDetails ON DocRows.docRowID = DocRowDetails.DocRowID ";
            db.SelectSql = sql;
            if (MyVariables.DocSortBase == DocSortType.Date)
                db.OrderBy = "Docs.IssueDate, Docs.docID, DocRows.rowOrder, DocRowDetails.rowOrder";
            else
                db.OrderBy = "Docs.DocNo, Docs.docID, DocRows.rowOrder, DocRowDetails.rowOrder";
            db.Condition = cond;
            DataTable dtRows = db.LoadRecords();

            List<docClass> docs = new List<docClass>();
            docClass doc;
            // Every document consumes its own lines from dtRows through GetDocRows, so the header
            // order and the line order have to follow the same sort.
            foreach (DataRow r in dtDocs.Rows)
            {
                doc = new docClass();
                doc.attachment = r["attachment"].ToString();
                doc.creditorSum = System.Convert.ToInt64(r["creditorSum"].ToString());
                doc.debtorSum = System.Convert.ToInt64(r["debtorSum"].ToString());
                doc.IsFinalized = r["IsFinalized"].ToString().Equals("1");
                doc.docId = System.Convert.ToInt64(r["docId"].ToString());
                doc.docNo = System.Convert.ToInt32(r["docNo"].ToString());
                doc.fiscalYearId = System.Convert.ToInt32(r["fiscalYearId"].ToString());
                // When EduYearId is empty, the document keeps its default value.
                if (r["EduYearId"] != null)
                {
                    if (!r["EduYearId"].ToString().Equals(""))
                        doc.EduYearId = System.Convert.ToInt32(r["EduYearId"].ToString());
                }
                doc.issueDate = System.Convert.ToInt64(r["issueDate"].ToString());
                doc.title = r["title"].ToString();
                doc.DocType = r["DocType"].ToString();
                // Passing parentId 0 selects the top-level rows and also makes GetDocRows remove
                // this document's lines afterwards.
                doc.docRows = GetDocRows(ref dtRows, doc.docId, 0);
                docs.Add(doc);
            }

            db.SelectSql = "SELECT     DocRowPayments.DocRowID, DocRowPayments.chequeId, DocRowPayments.fishNo  FROM         (DocRows INNER JOIN                        DocRowPayments ON DocRows.docRowID = DocRowPayments.DocRowID) INNER JOIN                        Docs ON DocRows.DocID = Docs.docID";
            db.Condition = cond;
            db.OrderBy = "DocRowPayments.DocRowID";
            DataTable dtPayments = db.LoadRecords();
            if (!db.IsEmptyTable(dtPayments))
            {
                foreach (docClass d in docs)
                {
                    // Rows whose credit is larger than their debit are skipped, so payments are
                    // matched only on the other rows and their descendants.
                    foreach (docRowClass docRow in d.docRows)
                    {
                        if (docRow.creditor > docRow.debtor)
                            continue;
                        docRowClass paymentRow = docRow;
                        SetDocRowPayment(ref dtPayments, ref paymentRow);
                        // Both loops stop as soon as every payment line has been used up.
                        if (db.IsEmptyTable(dtPayments))
                            break;
                    }
                    if (db.IsEmptyTable(dtPayments))
                        break;
                }
            }
            db.DisConnect();
            return docs;
        }

        /// <summary>
        /// Returns the highest docNo in the fiscal year plus one, or 1 when the year has no
        /// documents. Example: if the year's highest number is 41, the method returns 42.
        /// </summary>
        public int getProperDocNo(int fiscalYearId)
        {
            DBAccess db = DBAccess.GetDB("docs");
            db.SelectSql = "SELECT MAX(docNo) AS result FROM docs";
            db.Condition = "(fiscalYearId=" + fiscalYearId + ")";
            DataTable dt = db.LoadRecords();
            db.DisConnect();
            if (db.IsEmptyTable(dt))
                return 1;
            if (dt.Rows[0]["result"] == null)
                return 1;
            if (dt.Rows[0]["result"].ToString().Equals(""))
                return 1;
            return System.Convert.ToInt32(dt.Rows[0]["result"].ToString()) + 1;
        }

        /// <summary>
        /// Selects documents of the year that have at least one row marked as a cheque, with a
        /// positive credit, on an account listed in BankAccount.
        /// </summary>
        public List<docClass> getChequeAbleDocs(int fiscalYearId, ProgressBar progress)
        {
            string cond = "(docs.fiscalYearId=" + fiscalYearId + ")";
            cond += "AND(docs.docId IN (SELECT docId FROM docRows WHERE (creditor>0)AND(IsCheque=1)AND(docRows.accountId IN(SELECT ID FROM Account WHERE (Account.Id IN (SELECT AccountId FROM BankAccount))))  ))";
            return getDocs(cond, progress);
        }

        /// <summary>
        /// Because getDocs returns null when nothing matches, a non-null list always has a first
        /// element here.
        /// </summary>
        public docClass getDoc(long docId)
        {
            List<docClass> docs = getDocs("(docs.docId=" + docId + ")", null);
            if (docs == null)
                return null;
            return docs[0];
        }

        /// <summary>
        /// Works like GetDocRows but reads a DocRowsTemp-shaped table that has no detail columns,
        /// so every row it builds has null docRowDetails. It also deduplicates by docRowId and
        /// removes the document's lines at top level in the same way.
        /// </summary>
        private List<docRowClass> GetDocRowsTajmi(ref DataTable dt, long docId, long parentId)
        {
            List<docRowClass> rows = new List<docRowClass>();
            docRowClass row;
            List<long> addedIds = new List<long>();
            foreach (DataRow r in dt.Rows)
            {
                if (!r["docId"].ToString().Equals(docId.ToString()))
                    continue;
                if (!r["ParentRowId"].ToString().Equals(parentId.ToString()))
                    continue;
                if (addedIds.IndexOf(System.Convert.ToInt64(r["docRowId"].ToString())) >= 0)
                    continue;

                addedIds.Add(System.Convert.ToInt64(r["docRowId"].ToString()));
                row = new docRowClass();
                row.ParentRowId = parentId;
                row.accountId = System.Convert.ToInt64(r["accountId"].ToString());
                row.dailyPageNo = System.Convert.ToInt32(r["dailyPageNo"].ToString());
                row.docId = docId;
                row.docRowId = System.Convert.ToInt64(r["docRowId"].ToString());
                row.rowOrder = System.Convert.ToInt32(r["rowOrder"].ToString());
                row.creditor = System.Convert.ToInt64(r["creditor"].ToString());
                row.debtor = System.Convert.ToInt64(r["debtor"].ToString());
                row.autoAccountItemCode = r["autoAccountItemCode"].ToString();
                row.IsCheque = r["IsCheque"].ToString().Equals("1");
                row.docRowDetails = null;
                row.ChildRows = GetDocRowsTajmi(ref dt, docId, row.docRowId);
                rows.Add(row);
            }

            if (parentId == 0)
            {
                for (int i = dt.Rows.Count - 1; i >= 0; i--)
                {
                    if (dt.Rows[i]["docId"].ToString().Equals(docId.ToString()))
                        dt.Rows.RemoveAt(i);
                }
            }
            if (rows.Count == 0)
                return null;
            return rows;
        }

        /// <summary>
        /// Builds a document in memory for period index docId; nothing is saved. Index 0 and index
        /// 13 get fixed titles. Any other index gets the title template from the settings, with
        /// "mm" replaced by the month name. docNo is the index plus one. The TajmiMahianeAsnadDate
        /// setting picks one of three CF date helpers: 0, 1, or any other value. Example: index 3
        /// gives docNo 4 and a title naming month 3.
        /// </summary>
        public docClass getDocTajmi(int docId)
        {
            docClass doc = new docClass();
            doc.attachment = "";
            doc.creditorSum = 0;
            doc.debtorSum = 0;
            doc.docId = docId;
            doc.docNo = docId + 1;
            doc.fiscalYearId = AppSettings.Default.currentFiscalYearId;
            if (AppSettings.Default.TajmiMahianeAsnadDate == 0)
                doc.issueDate = CF.GetMonthEndDate(docId);
            else if (AppSettings.Default.TajmiMahianeAsnadDate == 1)
                doc.issueDate = CF.GetMonthMiddleDate(docId);
            else
                doc.issueDate = CF.GetMonthStartDate(docId);

            if (docId == 0)
                doc.title = "سند افتتاحيه";
            else if (docId == 13)
                doc.title = "سند اختتاميه";
            else
                doc.title = AppSettings.Default.TajmiMahianeAsnadTitle.Replace("mm", CF.GetMonthName(docId));

            doc.DocType = "Tajmi";
            // DocRowsTemp rows are keyed by this same period index in their DocId column, which is
            // how PrepareDataPerMonthes writes them.
            DBAccess db = DBAccess.GetDB("DocRowsTemp");
            db.Condition = "DocId=" + docId;
            db.OrderBy = "Creditor";
            DataTable dt = db.LoadRecords();
            doc.docRows = GetDocRowsTajmi(ref dt, docId, 0);
            // Only top-level rows are added into the totals, so child amounts aren't counted a
            // second time.
            if (doc.docRows != null)
            {
                foreach (docRowClass row in doc.docRows)
                {
                    doc.debtorSum += row.debtor;
                    doc.creditorSum += row.creditor;
                }
            }
            return doc;
        }

        /// <summary>
        /// Groups the docs and docrows join by account, filtered by cond. cond goes right after
        /// WHERE, so it must not be empty. Each account gets a one-sided remainder. Example: debit
        /// 700 and credit 250 give DebtorRemainder 450 and CreditorRemainder 0. Equal sums take the
        /// else branch, and both remainders are 0. Returns null when nothing matches, and it
        /// disconnects the caller's db before returning.
        /// </summary>
        public amountSumClass[] getAccountsSum(DBAccess db, string cond)
        {
            db.ResetDB();
            db.SelectSql = "SELECT distinct docrows.accountId, sum(docrows.debtor) as debtSum, sum(docrows.creditor) as creditSum  FROM docs INNER JOIN docrows ON docs.docId = docrows.docId  WHERE " + cond + " group by docrows.accountId ";
            DataTable dt = db.LoadRecords();
            db.DisConnect();
            if (db.IsEmptyTable(dt))
                return null;

            amountSumClass[] sums = new amountSumClass[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sums[i] = new amountSumClass();
                sums[i].accountId = System.Convert.ToInt64(dt.Rows[i]["accountId"].ToString());
                sums[i].debtor = System.Convert.ToInt64(dt.Rows[i]["debtSum"].ToString());
                sums[i].creditor = System.Convert.ToInt64(dt.Rows[i]["creditSum"].ToString());
                if (sums[i].debtor > sums[i].creditor)
                {
                    sums[i].DebtorRemainder = sums[i].debtor - sums[i].creditor;
                    sums[i].CreditorRemainder = 0;
                }
                else
                {
                    sums[i].CreditorRemainder = sums[i].creditor - sums[i].debtor;
                    sums[i].DebtorRemainder = 0;
                }
            }
            return sums;
        }

        /// <summary>
        /// Opens its own connection and closes it again after the shared query.
        /// </summary>
        public amountSumClass[] getAccountsSum(string cond)
        {
            DBAccess db = DBAccess.GetDB();
            amountSumClass[] sums = getAccountsSum(db, cond);
            db.DisConnect();
            return sums;
        }

        public amountSumClass getAccountSum(long fiscalYearId, long accountId)
        {
            DBAccess db = DBAccess.GetDB();
            amountSumClass sum = getAccountSum(db, fiscalYearId, accountId);
            db.DisConnect();
            return sum;
        }

        /// <summary>
        /// When the account has no rows, returns a zero-filled sum instead of null. Otherwise the
        /// result has exactly one entry, because the condition fixes the account.
        /// </summary>
        public amountSumClass getAccountSum(DBAccess db, long fiscalYearId, long accountId)
        {
            string cond = " (docs.fiscalYearId=" + fiscalYearId + ") AND (docrows.accountId=" + accountId + ")";
            amountSumClass[] sums = getAccountsSum(db, cond);
            if (sums == null)
                return new amountSumClass() { accountId = accountId, creditor = 0, CreditorRemainder = 0, debtor = 0, DebtorRemainder = 0 };
            return sums[0];
        }

        /// <summary>
        /// The date limit is inclusive. Passing a doc leaves that document out of the sum, for
        /// example one that is being edited.
        /// </summary>
        public amountSumClass getAccountSum(long fiscalYearId, long beforDate, docClass doc, long accountId)
        {
            string cond = " (docs.fiscalYearId=" + fiscalYearId + ") AND(docrows.accountId=" + accountId + ")AND(docs.issueDate<=" + beforDate + ")";
            if (doc != null)
                cond = cond + "AND(docrows.docId<>" + doc.docId + ")";
            amountSumClass[] sums = getAccountsSum(cond);
            if (sums == null)
                return new amountSumClass() { accountId = accountId, creditor = 0, CreditorRemainder = 0, debtor = 0, DebtorRemainder = 0 };
            return sums[0];
        }

        /// <summary>
        /// Returns the credit this row puts on bank accounts. Any row with a positive debit counts
        /// as 0. A leaf row counts its credit only if its account is a bank account without
        /// children. A parent row adds up its children. Example: a parent with credit 500 whose
        /// children are a bank leaf with 300 and a cash leaf with 200 yields 300.
        /// </summary>
        public long getBankCreditorSum(docRowClass row)
        {
            long sum = 0;
            if (row.debtor > 0)
                return 0;

            if (row.ChildRows == null)
            {
                AccountClass account = Accounts.getAccountById(row.accountId);
                if (account.isBankAccount && !account.HasChild)
                    sum = row.creditor;
            }
            else
            {
                foreach (docRowClass child in row.ChildRows)
                    sum += getBankCreditorSum(child);
            }
            return sum;
        }

        /// <summary>
        /// doc.docRows must not be null. Top-level rows with more debit than credit are skipped
        /// before recursing.
        /// </summary>
        public long getBankCreditorSum(docClass doc)
        {
            long sum = 0;
            for (int i = 0; i < doc.docRows.Count; i++)
            {
                if (doc.docRows[i].debtor > doc.docRows[i].creditor)
                    continue;
                sum += getBankCreditorSum(doc.docRows[i]);
            }
            return sum;
        }

        /// <summary>
        /// Renumbers from the first day of the fiscal year, so every document of the year is
        /// renumbered.
        /// </summary>
        public void generateDocNo(int fiscalYearId)
        {
            long startDate = FiscalYears.getFiscalYearStartDate(fiscalYearId);
            generateDocNo(fiscalYearId, startDate);
        }

        /// <summary>
        /// Documents issued before startDate keep their numbers. The rest are numbered after them,
        /// following the sort setting. Example: with 5 earlier documents, the first renumbered
        /// document becomes 6, the next 7, and so on. The method then rebuilds
        /// UnChechedBalanceAccounts for the current fiscal year from the settings, not for
        /// fiscalYearId.
        /// </summary>
        public void generateDocNo(int fiscalYearId, long startDate)
        {
            DBAccess db = DBAccess.GetDB("docs");
            db.Condition = "(fiscalYearId=" + fiscalYearId + ")AND(issueDate<" + startDate + ")";
            int docNo = db.GetCount() + 1;

            db.Condition = "(fiscalYearId=" + fiscalYearId + ")AND(issueDate>=" + startDate + ")";
            if (MyVariables.DocSortBase == DocSortType.Date)
                db.OrderBy = "issueDate,docNo";
            else
                db.OrderBy = "docNo, issueDate";
            DataTable dt = db.LoadRecords();
            db.DisConnect();
            // When there is nothing to renumber, the method returns here and the
            // UnChechedBalanceAccounts rebuild doesn't run.
            if (db.IsEmptyTable(dt))
                return;

            DBAccess updateDb = DBAccess.GetDB("docs");
            updateDb.KeepConnection = true;
            foreach (DataRow r in dt.Rows)
            {
                updateDb.Condition = "docId=" + r["docId"].ToString();
                updateDb.AddFieldValue("docNo", docNo);
                updateDb.Update();
                docNo++;
                // ResetDB runs between updates so that the next document's condition and field
                // value are set from scratch.
                updateDb.ResetDB();
            }

            updateDb.ResetDB();
            updateDb.TableName = "UnChechedBalanceAccounts";
            updateDb.Condition = "FiscalYearId=" + AppSettings.Default.currentFiscalYearId;
            updateDb.Delete();
            updateDb.ResetDB();
            // firstId is used as an offset for the inserted IDs. Example: with firstId 100,
            // account 7 gets ID 107.
            long firstId = updateDb.GetProperID("ID");

            string sql = "delete from UnChechedBalanceAccounts where FiscalYearId=" + AppSettings.Default.currentFiscalYearId;
            updateDb.RunSQL(sql);

            // For SQL Server and SQL Express, the SELECT that feeds the INSERT is wrapped in
            // parentheses; other database types get it bare.
            bool wrapSelect = ConnectionSetting.CurrentDatabaseType == DatabaseType.SQLExpress || ConnectionSetting.CurrentDatabaseType == DatabaseType.SqlServer;
            sql = "INSERT INTO UnChechedBalanceAccounts (ID, FiscalYearId, AccountId, AccountBase)";
            if (wrapSelect)
                sql += "(";
            // Only leaf accounts (HasChild=0) with AccountBase of 1 or less are inserted.
            sql += "SELECT (ID+" + firstId + ")AS ID2, " + AppSettings.Default.currentFiscalYearId + " AS FiscalYearId, ID AS AccountId, AccountBase FROM Account WHERE (HasChild=0)AND(AccountBase<=1)";
            if (wrapSelect)
                sql += ")";
            updateDb.RunSQL(sql);
            updateDb.DisConnect();
        }

        /// <summary>
        /// Saves the row and then its descendants in pre-order. rowId and rowOrder are shared
        /// counters that move forward across the whole document. Example: starting from id 50 and
        /// order 1, a top row A with children B and C gets A=50/1, B=51/2, C=52/3, and the next top
        /// row gets 53/4.
        /// </summary>
        private void SaveDocRow(DBAccess db, ref docRowClass row, ref long rowId, ref int rowOrder, long docId)
        {
            db.ResetDB();
            db.TableName = "docRows";
            row.docRowId = rowId;
            row.rowOrder = rowOrder;
            // The counters are advanced before the insert and the recursion, so each child takes
            // the next free values.
            rowOrder = rowOrder + 1;
            rowId = rowId + 1;
            db.AddFieldValue("docRowId", row.docRowId);
            db.AddFieldValue("docId", docId);
            db.AddFieldValue("ParentRowId", row.ParentRowId);
            db.AddFieldValue("debtor", row.debtor);
            db.AddFieldValue("creditor", row.creditor);
            db.AddFieldValue("accountId", row.accountId);
            db.AddFieldValue("dailyPageNo", row.dailyPageNo);
            db.AddFieldValue("rowOrder", row.rowOrder);
            db.AddFieldValue("autoAccountItemCode", row.autoAccountItemCode);
            db.AddFieldValue("IsCheque", row.IsCheque);
            db.Insert();

            // A row with an empty child list still counts as a leaf.
            bool isLeaf = true;
            if (row.ChildRows != null)
            {
                for (int i = 0; i < row.ChildRows.Count; i++)
                {
                    isLeaf = false;
                    // Each child is linked to the id just given to this row, which replaces any
                    // placeholder id such as the -1 set by expandDocRow.
                    row.ChildRows[i].ParentRowId = row.docRowId;
                    docRowClass child = row.ChildRows[i];
                    SaveDocRow(db, ref child, ref rowId, ref rowOrder, docId);
                }
            }

            // For a leaf, the method deletes any UnChechedBalanceAccounts entry for the same
            // account in the current year, or with this row's id, and then inserts one entry whose
            // ID is the row id.
            if (isLeaf)
            {
                db.ResetDB();
                db.TableName = "UnChechedBalanceAccounts";
                db.Condition = "((FiscalYearId=" + AppSettings.Default.currentFiscalYearId + ")AND(AccountId=" + row.accountId + "))OR(ID=" + row.docRowId + ")";
                db.Delete();
                db.Condition = "";
                db.AddFieldValue("ID", row.docRowId);
                db.AddFieldValue("FiscalYearId", AppSettings.Default.currentFiscalYearId);
                db.AddFieldValue("AccountId", row.accountId);
                db.AddFieldValue("AccountBase", row.AccountBase);
                db.Insert();
            }
        }

        /// <summary>
        /// Gives each detail the next id from the shared counter, first this row's details in list
        /// order and then its children's, depth-first. It uses row.docRowId, so SaveDocRow must
        /// already have assigned the row ids.
        /// </summary>
        private void SaveDocRowDetail(DBAccess db, ref docRowClass row, ref long rowDetailId)
        {
            if (row.docRowDetails != null)
            {
                for (int i = 0; i < row.docRowDetails.Count; i++)
                {
                    db.ResetDB();
                    row.docRowDetails[i].docRowDetailId = rowDetailId;
                    rowDetailId = rowDetailId + 1;
                    db.AddFieldValue("docRowDetailId", row.docRowDetails[i].docRowDetailId);
                    db.AddFieldValue("docRowId", row.docRowId);
                    db.AddFieldValue("title", row.docRowDetails[i].title);
                    db.AddFieldValue("amount", row.docRowDetails[i].amount);
                    db.AddFieldValue("rowOrder", row.docRowDetails[i].rowOrder);
                    db.AddFieldValue("billNo", row.docRowDetails[i].billNo);
                    db.Insert();
                }
            }
            if (row.ChildRows != null)
            {
                for (int i = 0; i < row.ChildRows.Count; i++)
                {
                    docRowClass child = row.ChildRows[i];
                    SaveDocRowDetail(db, ref child, ref rowDetailId);
                }
            }
        }

        /// <summary>
        /// Inserts one payment for every row at any depth that has one, and copies the row id back
        /// into the payment. Row ids must already be assigned.
        /// </summary>
        private void SaveDocRowPayment(DBAccess db, ref docRowClass row)
        {
            if (row.payment != null)
            {
                db.ResetDB();
                db.AddFieldValue("docRowId", row.docRowId);
                db.AddFieldValue("chequeId", row.payment.chequeId);
                db.AddFieldValue("fishNo", row.payment.fishNo);
                db.Insert();
                row.payment.docRowId = row.docRowId;
            }
            if (row.ChildRows != null)
            {
                for (int i = 0; i < row.ChildRows.Count; i++)
                {
                    docRowClass child = row.ChildRows[i];
                    SaveDocRowPayment(db, ref child);
                }
            }
        }

        /// <summary>
        /// doc.docRows must not be null, because MergDocRows reads its Count first. Returns the
        /// same document with docId and all row and detail ids filled in.
        /// </summary>
        public docClass createDoc(docClass doc)
        {
            // For org ids inside a fixed range, creating a document fails with an exception once
            // the docs table holds 20 or more records.
            if (AppSettings.Default.currentOrgId >= 10001000 && AppSettings.Default.currentOrgId <= 10001005)
            {
                DBAccess countDb = DBAccess.GetDB("docs");
                if (countDb.GetCount() >= 20)
                {
                    countDb.DisConnect();
                    string message = "مجوز استفاده از نرم افزار به پايان رسيده است" + Environment.NewLine + "براي برقراري ارتباط با شرکت نمونه به آدرس زير مراجعه نمائيد" + Environment.NewLine + "http://vendor.example";
                    throw new Exception(message);
                }
            }

            // The first merge combines same-account rows. Expansion then wraps each row in its
            // ancestor accounts. The second merge joins trees that now share a root, and MergRows
            // merges their children recursively. Example: debits on leaves 111 and 112 under 11
            // under 1 become one tree, 1 > 11 > {111, 112}, with the amounts added up at 1 and at
            // 11.
            doc = MergDocRows(doc);
            doc = ExpandDocRows(doc);
            doc = MergDocRows(doc);

            DBAccess docsDb = DBAccess.GetDB("docs");
            DBAccess rowsDb = DBAccess.GetDB("docRows");
            DBAccess detailsDb = DBAccess.GetDB("docRowDetails");
            DBAccess paymentsDb = DBAccess.GetDB("DocRowPayments");
            // All three starting ids are read before anything is inserted, and the counters move
            // forward locally, so the rows of one document get consecutive ids.
            long docId = docsDb.GetProperID("docId");
            long rowId = rowsDb.GetProperID("docRowId");
            long rowDetailId = detailsDb.GetProperID("docRowDetailId");

            doc.docId = docId;
            docsDb.TableName = "docs";
            docsDb.AddFieldValue("docId", docId);
            docsDb.AddFieldValue("title", doc.title);
            docsDb.AddFieldValue("fiscalYearId", doc.fiscalYearId);
            docsDb.AddFieldValue("EduYearId", doc.EduYearId);
            docsDb.AddFieldValue("issueDate", doc.issueDate);
            docsDb.AddFieldValue("docNo", doc.docNo);
            docsDb.AddFieldValue("debtorSum", doc.debtorSum);
            docsDb.AddFieldValue("creditorSum", doc.creditorSum);
            docsDb.AddFieldValue("IsFinalized", doc.IsFinalized ? 1 : 0);
            docsDb.AddFieldValue("attachment", doc.attachment);
            docsDb.AddFieldValue("DocType", doc.DocType);
            docsDb.AddFieldValue("IsActive", true);
            docsDb.Insert();

            rowsDb.KeepConnection = true;
            // rowOrder starts at 1 and keeps running through every level of the document in
            // pre-order.
            int rowOrder = 1;
            docRowClass row;
            for (int i = 0; i < doc.docRows.Count; i++)
            {
                // Top-level rows are stored with ParentRowId 0, which is how getDocs finds the
                // roots.
                doc.docRows[i].ParentRowId = 0;
                row = doc.docRows[i];
                SaveDocRow(rowsDb, ref row, ref rowId, ref rowOrder, doc.docId);
            }
            rowsDb.DisConnect();

            detailsDb.KeepConnection = true;
            // Details and payments are saved after all rows because they take their docRowId from
            // the ids assigned in the loop above.
            for (int i = 0; i < doc.docRows.Count; i++)
            {
                row = doc.docRows[i];
                SaveDocRowDetail(detailsDb, ref row, ref rowDetailId);
            }
            detailsDb.DisConnect();

            paymentsDb.KeepConnection = true;
            for (int i = 0; i < doc.docRows.Count; i++)
            {
                row = doc.docRows[i];
                SaveDocRowPayment(paymentsDb, ref row);
            }
            paymentsDb.DisConnect();
            return doc;
        }

        /// <summary>
        /// Copies each field of the detail into a new object.
        /// </summary>
        public docRowDetailClass CopyDocRowDetail(docRowDetailClass d)
        {
            return new docRowDetailClass() { amount = d.amount, billNo = d.billNo, docRowDetailId = d.docRowDetailId, docRowId = d.docRowId, rowOrder = d.rowOrder, title = d.title };
        }

        /// <summary>
        /// Makes a deep copy of the row, including its payment, children and details. Empty lists
        /// become null so the leaf tests still hold. ParentRowId is not copied, so the copy keeps
        /// the default value.
        /// </summary>
        public docRowClass CopyDocRow(docRowClass r)
        {
            docRowClass copy = new docRowClass();
            copy.accountId = r.accountId;
            copy.AccountBase = r.AccountBase;
            copy.autoAccountItemCode = r.autoAccountItemCode;
            copy.creditor = r.creditor;
            copy.dailyPageNo = r.dailyPageNo;
            copy.debtor = r.debtor;
            copy.docId = r.docId;
            copy.docRowId = r.docRowId;
            copy.IsCheque = r.IsCheque;
            if (r.payment != null)
            {
                copy.payment = new DocRowPaymentClass();
                copy.payment.chequeId = r.payment.chequeId;
                copy.payment.docRowId = r.payment.docRowId;
                copy.payment.fishNo = r.payment.fishNo;
            }
            copy.rowOrder = r.rowOrder;
            if (r.ChildRows != null)
            {
                copy.ChildRows = new List<docRowClass>();
                foreach (docRowClass child in r.ChildRows)
                    copy.ChildRows.Add(CopyDocRow(child));
                if (copy.ChildRows.Count == 0)
                    copy.ChildRows = null;
            }
            if (r.docRowDetails != null)
            {
                copy.docRowDetails = new List<docRowDetailClass>();
                foreach (docRowDetailClass detail in r.docRowDetails)
                    copy.docRowDetails.Add(CopyDocRowDetail(detail));
                if (copy.docRowDetails.Count == 0)
                    copy.docRowDetails = null;
            }
            return copy;
        }

        /// <summary>
        /// Merges in place the children that share an account and don't sit on opposite sides. A
        /// pair is skipped when one side has a positive debit and the other a positive credit, so
        /// rows with both amounts at 0 merge with either side. After a merge, i stays where it is,
        /// so the merged row is compared again. Example: [A debit 100, B, A debit 50, A credit 30]
        /// becomes [A debit 150, B, A credit 30].
        /// </summary>
        public void MergChildRows(ref docRowClass r)
        {
            if (r.ChildRows == null)
                return;
            if (r.ChildRows.Count == 0)
                return;

            bool loop = true;
            int i = 0;
            while (loop)
            {
                bool found = false;
                int mergeIndex = -1;
                for (int j = i + 1; j < r.ChildRows.Count; j++)
                {
                    if (r.ChildRows[i].accountId != r.ChildRows[j].accountId)
                        continue;
                    if (r.ChildRows[i].debtor > 0 && r.ChildRows[j].creditor > 0)
                        continue;
                    if (r.ChildRows[i].creditor > 0 && r.ChildRows[j].debtor > 0)
                        continue;
                    found = true;
                    mergeIndex = j;
                    break;
                }
                if (found)
                {
                    // MergRows calls back into MergChildRows, so the children of merged rows are
                    // merged all the way down.
                    r.ChildRows[i] = MergRows(r.ChildRows[i], r.ChildRows[mergeIndex]);
                    r.ChildRows.RemoveAt(mergeIndex);
                }
                else
                    i++;
                if (i == r.ChildRows.Count)
                    loop = false;
            }
        }

        /// <summary>
        /// Returns a new row that keeps r1's account, ids, order and payment, with the debit and
        /// credit of both rows added together. r2's payment is not carried over. Deep copies of
        /// both rows' children and details are appended, then the details are renumbered and the
        /// children merged. Example: details r1 [x1, y2] and r2 [z1] become x1, y2, z3.
        /// </summary>
        public docRowClass MergRows(docRowClass r1, docRowClass r2)
        {
            docRowClass merged = new docRowClass();
            merged.accountId = r1.accountId;
            merged.AccountBase = r1.AccountBase;
            merged.autoAccountItemCode = r1.autoAccountItemCode;
            merged.creditor = r1.creditor + r2.creditor;
            merged.dailyPageNo = r1.dailyPageNo;
            merged.debtor = r1.debtor + r2.debtor;
            merged.docId = r1.docId;
            merged.docRowId = r1.docRowId;
            merged.IsCheque = r1.IsCheque;
            merged.rowOrder = r1.rowOrder;
            if (r1.payment != null)
            {
                merged.payment = new DocRowPaymentClass();
                merged.payment.chequeId = r1.payment.chequeId;
                merged.payment.docRowId = r1.payment.docRowId;
                merged.payment.fishNo = r1.payment.fishNo;
            }

            merged.ChildRows = new List<docRowClass>();
            if (r1.ChildRows != null)
            {
                for (int i = 0; i < r1.ChildRows.Count; i++)
                    merged.ChildRows.Add(CopyDocRow(r1.ChildRows[i]));
            }
            if (r2.ChildRows != null)
            {
                for (int i = 0; i < r2.ChildRows.Count; i++)
                    merged.ChildRows.Add(CopyDocRow(r2.ChildRows[i]));
            }
            // Empty lists are set back to null so the leaf tests used elsewhere still work.
            if (merged.ChildRows.Count == 0)
                merged.ChildRows = null;

            merged.docRowDetails = new List<docRowDetailClass>();
            if (r1.docRowDetails != null)
            {
                for (int i = 0; i < r1.docRowDetails.Count; i++)
                    merged.docRowDetails.Add(CopyDocRowDetail(r1.docRowDetails[i]));
            }
            if (r2.docRowDetails != null)
            {
                for (int i = 0; i < r2.docRowDetails.Count; i++)
                    merged.docRowDetails.Add(CopyDocRowDetail(r2.docRowDetails[i]));
            }
            if (merged.docRowDetails.Count == 0)
                merged.docRowDetails = null;
            else
            {
                for (int i = 0; i < merged.docRowDetails.Count; i++)
                    merged.docRowDetails[i].rowOrder = i + 1;
            }

            MergChildRows(ref merged);
            return merged;
        }

        /// <summary>
        /// Works like MergChildRows but on doc.docRows, and returns the same document after
        /// changing it in place. An empty list ends the loop at once because i becomes 1.
        /// </summary>
        public docClass MergDocRows(docClass doc)
        {
            bool loop = true;
            int i = 0;
            while (loop)
            {
                bool found = false;
                int mergeIndex = -1;
                for (int j = i + 1; j < doc.docRows.Count; j++)
                {
                    if (doc.docRows[i].accountId != doc.docRows[j].accountId)
                        continue;
                    if (doc.docRows[i].debtor > 0 && doc.docRows[j].creditor > 0)
                        continue;
                    if (doc.docRows[i].creditor > 0 && doc.docRows[j].debtor > 0)
                        continue;
                    found = true;
                    mergeIndex = j;
                    break;
                }
                if (found)
                {
                    doc.docRows[i] = MergRows(doc.docRows[i], doc.docRows[mergeIndex]);
                    doc.docRows.RemoveAt(mergeIndex);
                }
                else
                    i++;
                if (i >= doc.docRows.Count)
                    loop = false;
            }
            return doc;
        }

        /// <summary>
        /// Sets the row's AccountBase and, if its account has a parent, wraps the row in one new
        /// row per ancestor, each holding the same debit, credit and rowOrder. Example: a debit of
        /// 200 on account 111, whose parent is 11 with parent 1, returns 1(200) &gt; 11(200) &gt;
        /// 111(200). The ancestor rows use -1 ids, which SaveDocRow overwrites later.
        /// </summary>
        public docRowClass expandDocRow(docRowClass docRow)
        {
            AccountClass account = Accounts.getAccountById(docRow.accountId);
            docRow.AccountBase = account.accountBase;
            // An account with parentId 0 or below counts as a root, and the row comes back
            // unchanged apart from AccountBase.
            if (account.parentId <= 0)
                return docRow;

            bool hasParent = true;
            docRowClass parentRow = null;
            while (hasParent)
            {
                account = Accounts.getAccountById(account.parentId);
                parentRow = new docRowClass();
                parentRow.accountId = account.ID;
                parentRow.AccountBase = account.accountBase;
                parentRow.dailyPageNo = 0;
                parentRow.docId = -1;
                parentRow.docRowId = -1;
                parentRow.rowOrder = docRow.rowOrder;
                parentRow.autoAccountItemCode = "";
                parentRow.docRowDetails = null;
                parentRow.debtor = docRow.debtor;
                parentRow.creditor = docRow.creditor;
                // The loop ends when it reaches an account whose parentId is 0 or below, so it
                // depends on the account chain ending at a root.
                hasParent = account.parentId > 0;
                parentRow.ChildRows = new List<docRowClass>();
                parentRow.ChildRows.Add(docRow);
                docRow = parentRow;
            }
            return docRow;
        }

        /// <summary>
        /// Replaces each top-level row with its expanded tree. A null or empty row list is returned
        /// unchanged.
        /// </summary>
        public docClass ExpandDocRows(docClass doc)
        {
            if (doc.docRows == null)
                return doc;
            if (doc.docRows.Count == 0)
                return doc;
            for (int i = 0; i < doc.docRows.Count; i++)
                doc.docRows[i] = expandDocRow(doc.docRows[i]);
            return doc;
        }

        /// <summary>
        /// Flattens a row tree into its leaves, depth-first and left to right. A leaf returns
        /// itself.
        /// </summary>
        private List<docRowClass> GetChildRows(docRowClass row)
        {
            List<docRowClass> rows = new List<docRowClass>();
            if (row.ChildRows == null)
                rows.Add(row);
            else
            {
                foreach (docRowClass child in row.ChildRows)
                    rows.AddRange(GetChildRows(child).ToArray());
            }
            return rows;
        }

        /// <summary>
        /// Replaces the row trees with their leaf rows, which undoes the ancestor wrapping.
        /// Example: 1 &gt; 11 &gt; {111, 112} becomes [111, 112].
        /// </summary>
        public docClass removeDocParentAccounts(docClass doc)
        {
            if (doc.docRows == null)
                return doc;
            if (doc.docRows.Count == 0)
                return doc;

            List<docRowClass> rows = new List<docRowClass>();
            foreach (docRowClass row in doc.docRows)
                rows.AddRange(GetChildRows(row).ToArray());
            doc.docRows = rows;
            return doc;
        }

        /// <summary>
        /// This overload always deletes the document's cheques as well.
        /// </summary>
        public void DeleteDoc(long docId, bool DeleteFromRelated)
        {
            DeleteDoc(docId, true, DeleteFromRelated);
        }

        /// <summary>
        /// Deletes the document header and clears or removes what points to it. With
        /// DeleteFromRelated, most linked records are deleted. Without it, most links are set to
        /// null, but some tables are still deleted in both cases, such as EmployeeSalary,
        /// EmployeeSallaryDocs, EmployeeMaliatDocs, InsuranceSchoolDocs and EmployeeInsuranceDocs.
        /// </summary>
        public void DeleteDoc(long docId, bool DeleteCheque, bool DeleteFromRelated)
        {
            DBAccess db = DBAccess.GetDB("cheques");
            db.KeepConnection = false;
            if (DeleteFromRelated)
            {
                db.RunSQL("update StudentPayments set docId=null where docid=" + docId);
                db.RunSQL("update StudentCancelEdu set docId=null where docid=" + docId);
                db.RunSQL("update StudentPayments set PishPardakhtDocId=null where PishPardakhtDocId=" + docId);
                db.RunSQL("delete from StudentSpecificPayments where docid=" + docId);
                db.RunSQL("delete from BestankaranCheques where docid=" + docId);
                db.RunSQL("update BestankaranCheques set PassDate=null, ReturnBackDate=null, docId2=null where docid2=" + docId);
                db.RunSQL("update StudentCheques set docId=null where docid=" + docId);
                db.RunSQL("update StudentCheques set PishPardakhtDocId=null where PishPardakhtDocId=" + docId);
                db.RunSQL("update StudentCheques set docId2=null where docid2=" + docId);
                db.RunSQL("update StudentCheques set docId3=null where docid3=" + docId);
                db.RunSQL("update StudentCheques set docId4=null where docid4=" + docId);
                db.RunSQL("update StudentShahrieAghsat set PayDate=null, docId=null where docid=" + docId);
                // Detail rows are deleted before their parent rows because the inner SELECT finds
                // them through the parent rows, which must still exist.
                db.RunSQL("delete from StudentShahrieReturnBackDetail where StudentShahrieReturnBackId IN(select ID from StudentShahrieReturnBack where docid=" + docId + ")");
                db.RunSQL("delete from StudentShahrieReturnBack where docid=" + docId);
                db.RunSQL("update StudentShahrieReturnBack set docId2=null where docid2=" + docId);
                db.RunSQL("update StudentShahrieReturnBack set docId3=null where docid3=" + docId);
                db.RunSQL("delete from EmployeePayments where docid=" + docId);
                db.RunSQL("delete from EmployeeSalary where docid=" + docId);
                db.RunSQL("delete from InsuranceVariz where docid=" + docId);
                db.RunSQL("delete from EmployeePayments where docid=" + docId);
                db.RunSQL("delete from EmployeeSpecificPayments where docid=" + docId);
                db.RunSQL("delete from EmployeeSalaryEmployees where EmployeeSalaryPaymentedId IN(select ID from EmployeeSalaryPaymented where docid=" + docId + ")");
                db.RunSQL("delete from EmployeeSalaryPaymented where docid=" + docId);
                db.RunSQL("delete from EmployeeSallaryDocs where docid=" + docId);
                db.RunSQL("delete from EmployeeMaliatDocs where docid=" + docId);
                db.RunSQL("delete from InsuranceSchoolDocs where docid=" + docId);
                db.RunSQL("delete from EmployeeInsuranceDocs where docid=" + docId);
                db.RunSQL("delete from VamGhest where docid=" + docId);
                db.RunSQL("delete from Vams where docid=" + docId);
                // After the Vams rows for this document are removed, VamGhest rows whose VamId no
                // longer exists are removed as well.
                db.RunSQL("delete from VamGhest where VamId NOT IN (SELECT ID FROM Vams)");
                db.RunSQL("delete from DorehStudents where DorehId IN(select ID from Doreh where docid=" + docId + ")");
                db.RunSQL("delete from Doreh where docid=" + docId);
                db.RunSQL("delete from docs where docid=" + docId);
            }
            else
            {
                db.RunSQL("update StudentPayments set PishPardakhtDocId=null where PishPardakhtDocId=" + docId);
                db.RunSQL("update StudentCancelEdu set docId=null where docid=" + docId);
                db.RunSQL("update StudentPayments set docId= null where docid=" + docId);
                db.RunSQL("update StudentSpecificPayments set docId= null where docid=" + docId);
                db.RunSQL("update StudentCheques set docId=null where docid=" + docId);
                db.RunSQL("update StudentCheques set PishPardakhtDocId=null where PishPardakhtDocId=" + docId);
                db.RunSQL("update StudentCheques set docId2=null where docid2=" + docId);
                db.RunSQL("update StudentCheques set docId3=null where docid3=" + docId);
                db.RunSQL("update StudentCheques set docId4=null where docid4=" + docId);
                db.RunSQL("update StudentShahrieReturnBack set docId=null where docid=" + docId);
                db.RunSQL("update StudentShahrieReturnBack set docId2=null where docid2=" + docId);
                db.RunSQL("update StudentShahrieReturnBack set docId3=null where docid3=" + docId);
                db.RunSQL("update BestankaranCheques set docId=null where docid=" + docId);
                db.RunSQL("update BestankaranCheques set PassDate=null, ReturnBackDate=null, docId2=null where docid2=" + docId);
                db.RunSQL("update StudentShahrieAghsat set docId=null where docid=" + docId);
                db.RunSQL("delete from EmployeeSalary where docid=" + docId);
                db.RunSQL("update InsuranceVariz set docId=null where docid=" + docId);
                db.RunSQL("update EmployeePayments set docId=null where docid=" + docId);
                db.RunSQL("update EmployeeSpecificPayments set docId=null where docid=" + docId);
                db.RunSQL("update EmployeeSalaryPaymented set docId=null where docid=" + docId);
                db.RunSQL("delete from EmployeeSallaryDocs where docid=" + docId);
                db.RunSQL("delete from EmployeeMaliatDocs where docid=" + docId);
                db.RunSQL("delete from InsuranceSchoolDocs where docid=" + docId);
                db.RunSQL("delete from EmployeeInsuranceDocs where docid=" + docId);
                // When related records are kept, only installments with GhestPayType=1 are
                // deleted. The remaining installments on this document just lose the link.
                db.RunSQL("delete from VamGhest where (docid=" + docId + ")AND(GhestPayType=1)");
                db.RunSQL("update VamGhest set docId=null where docid=" + docId);
                db.RunSQL("update Vams set docId=null where docid=" + docId);
                db.RunSQL("update Doreh set docId=null where docid=" + docId);
                db.RunSQL("delete from docs where docid=" + docId);
            }

            // Cheques are either deleted or kept with docNo and docId set to 0.
            if (DeleteCheque)
                db.RunSQL("delete from cheques where docid=" + docId);
            else
                db.RunSQL("update cheques set docNo=0, docId=0 where docid=" + docId);
            db.DisConnect();
            AppSettings.Default.DocsCounter += 1;
        }

        /// <summary>
        /// Sums the debit of this document's rows on root accounts (parentId=0). After expansion,
        /// lower levels repeat the same amounts, so only roots are counted. Returns 0 when there
        /// are no rows or the sum is empty.
        /// </summary>
        public long getSumDebtor(long docId, DBAccess db)
        {
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = "docRows";
            db.SelectSql = "SELECT SUM(debtor) AS result FROM docRows";
            db.Condition = "(docId=" + docId + ")AND(accountId IN (SELECT ID FROM Account WHERE (parentId=0)))";
            DataTable dt = db.LoadRecords();
            if (db.IsEmptyTable(dt))
                return 0;
            if (dt.Rows[0]["result"] == null)
                return 0;
            if (dt.Rows[0]["result"].ToString().Equals(""))
                return 0;
            return System.Convert.ToInt64(dt.Rows[0]["result"].ToString());
        }

        /// <summary>
        /// Works like getSumDebtor but for credit, and it disconnects db before reading the result.
        /// </summary>
        public long getSumCreditor(long docId, DBAccess db)
        {
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = "docRows";
            db.SelectSql = "SELECT SUM(creditor) AS result FROM docRows";
            db.Condition = "(docId=" + docId + ")AND(accountId IN (SELECT Id FROM Account WHERE (parentId=0)))";
            DataTable dt = db.LoadRecords();
            db.DisConnect();
            if (db.IsEmptyTable(dt))
                return 0;
            if (dt.Rows[0]["result"] == null)
                return 0;
            if (dt.Rows[0]["result"].ToString().Equals(""))
                return 0;
            return System.Convert.ToInt64(dt.Rows[0]["result"].ToString());
        }

        /// <summary>
        /// Overwrites the stored debit total of the document with the given amount.
        /// </summary>
        public void setDebtorSum(long docId, long amount)
        {
            DBAccess db = DBAccess.GetDB("docs");
            db.Condition = "(docId=" + docId + ")";
            db.AddFieldValue("debtorSum", amount);
            db.Update();
            db.DisConnect();
        }

        public void setCreditorSum(long docId, long amount)
        {
            DBAccess db = DBAccess.GetDB("docs");
            db.Condition = "(docId=" + docId + ")";
            db.AddFieldValue("creditorSum", amount);
            db.Update();
            db.DisConnect();
        }

        /// <summary>
        /// Rebuilds the books in this order: delete headers that have no rows, renumber documents
        /// unless sorting by date, recompute daily page numbers for the current year, mark the year
        /// as updated, and log the event. The progress bar has six steps, and each step moves it
        /// forward by one.
        /// </summary>
        public void restoring_books(ProgressBar progress, Commons.Print.PaperTypeClass paper)
        {
            progress.Value = 0;
            progress.Maximum = 6;
            int paperWidth = paper.Width - (paper.MarginLeft + paper.MarginRight);
            DBAccess.GetDB().RunSQL("Delete FROM Docs WHERE docId NOT IN (SELECT docId FROM Docrows)");
            progress.Value += 1;
            // DoEvents lets the window repaint the progress bar between the long database steps.
            Application.DoEvents();
            if (MyVariables.DocSortBase != DocSortType.Date)
                generateDocNo(AppSettings.Default.currentFiscalYearId);
            progress.Value += 1;
            Application.DoEvents();
            progress.Value += 1;
            Application.DoEvents();
            progress.Value += 1;
            Application.DoEvents();
            generateDailyPageNo(AppSettings.Default.currentFiscalYearId, paperWidth);
            progress.Value += 1;
            Application.DoEvents();
            FiscalYears.setFiscalYearUpdated(AppSettings.Default.currentOrgId, AppSettings.Default.currentFiscalYearId, true);
            progress.Value += 1;
            Application.DoEvents();
            EventsLogManager.SaveEvent(new EventsLogClass("بازسازي اسناد", "بازسازي اسناد", 0, 0, EventLogOperation.Edit));
        }

        /// <summary>
        /// Recomputes HasChild for every account, resets the year's page numbers, and pages through
        /// the leaf rows, which are the rows no other row names as parent, in document and row
        /// order. Each row adds one line, and a change of document adds one more. When the count
        /// reaches DailyBookMaxRow, the next page starts.
        /// </summary>
        public void generateDailyPageNo(int fiscalYearId, int PAPER_WIDTH)
        {
            DBAccess db = DBAccess.GetDB("docRows");
            db.KeepConnection = true;
            // The first statement clears every flag, and the second sets the flag on each account
            // that appears as some account's parent.
            db.RunSQL("UPDATE Account set HasChild=0");
            db.RunSQL("UPDATE Account set HasChild=1 where id in (select parentid from account)");
            db.RunSQL("UPDATE docRows SET dailyPageNo=0 WHERE docId IN (SELECT docId FROM docs WHERE (FiscalYearID=" + fiscalYearId + "))");
            db.SelectSql = "SELECT Docs.DocNo, DocRows.docRowID, DocRows.Debtor, DocRows.Creditor, DocRows.rowOrder  FROM Docs INNER JOIN DocRows ON Docs.docID = DocRows.DocID  where (docRowId Not In (select ParentRowId from docRows))  AND(Docs.FiscalYearID = " + fiscalYearId + ")  ORDER BY Docs.DocNo, DocRows.rowOrder";
            DataTable dt = db.LoadRecords();
            if (db.IsEmptyTable(dt))
            {
                db.DisConnect();
                return;
            }

            int pageNo = 1;
            int rowCount = 0;
            int currentDocNo = System.Convert.ToInt32(dt.Rows[0]["DocNo"].ToString());
            foreach (DataRow r in dt.Rows)
            {
                rowCount++;
                db.ResetDB();
                db.Condition = "docRowId=" + r["docRowId"].ToString();
                // The page is written before the count is checked, so the row that fills the page
                // stays on it. Example with a maximum of 5: three rows of document 1 reach a count
                // of 3, and the first row of document 2 brings it to 5 (one for the row, one for
                // the new document), stays on page 1, and the next row goes to page 2.
                db.AddFieldValue("dailyPageNo", pageNo);
                db.Update();
                if (System.Convert.ToInt32(r["DocNo"].ToString()) != currentDocNo)
                {
                    currentDocNo = System.Convert.ToInt32(r["DocNo"].ToString());
                    rowCount++;
                }
                if (rowCount >= AppSettings.Default.DailyBookMaxRow)
                {
                    rowCount = 0;
                    pageNo++;
                }
            }
            db.DisConnect();
        }

        /// <summary>
        /// Same rebuild as restoring_books, but page numbers are computed on DocRowsTemp.
        /// </summary>
        public void restoring_booksTemp(ProgressBar progress)
        {
            progress.Value = 0;
            progress.Maximum = 6;
            DBAccess.GetDB().RunSQL("Delete FROM Docs WHERE docId NOT IN (SELECT docId FROM Docrows)");
            progress.Value += 1;
            Application.DoEvents();
            if (MyVariables.DocSortBase != DocSortType.Date)
                generateDocNo(AppSettings.Default.currentFiscalYearId);
            progress.Value += 1;
            Application.DoEvents();
            progress.Value += 1;
            Application.DoEvents();
            progress.Value += 1;
            Application.DoEvents();
            generateDailyPageNoTemp(AppSettings.Default.currentFiscalYearId);
            progress.Value += 1;
            Application.DoEvents();
            FiscalYears.setFiscalYearUpdated(AppSettings.Default.currentOrgId, AppSettings.Default.currentFiscalYearId, true);
            progress.Value += 1;
            Application.DoEvents();
            EventsLogManager.SaveEvent(new EventsLogClass("بازسازي اسناد", "بازسازي اسناد", 0, 0, EventLogOperation.Edit));
        }

        /// <summary>
        /// Works like generateDailyPageNo over DocRowsTemp, with two differences: it pages
        /// top-level rows (ParentRowId=0) instead of leaves, and it clears the page numbers of the
        /// whole table, not just the year's rows.
        /// </summary>
        public void generateDailyPageNoTemp(int fiscalYearId)
        {
            DBAccess db = DBAccess.GetDB("DocRowsTemp");
            db.KeepConnection = true;
            db.RunSQL("UPDATE Account set HasChild=0");
            db.RunSQL("UPDATE Account set HasChild=1 where id in (select parentid from account)");
            db.RunSQL("UPDATE DocRowsTemp SET dailyPageNo=0");
            db.SelectSql = "SELECT Docs.DocNo, DocRowsTemp.docRowID, DocRowsTemp.Debtor, DocRowsTemp.Creditor, DocRowsTemp.rowOrder  FROM Docs INNER JOIN DocRowsTemp ON Docs.docID = DocRowsTemp.DocID  where (ParentRowId=0)  AND(Docs.FiscalYearID = " + fiscalYearId + ")  ORDER BY Docs.DocNo, DocRowsTemp.rowOrder";
            DataTable dt = db.LoadRecords();
            if (db.IsEmptyTable(dt))
            {
                db.DisConnect();
                return;
            }

            int pageNo = 1;
            int rowCount = 0;
            int currentDocNo = System.Convert.ToInt32(dt.Rows[0]["DocNo"].ToString());
            foreach (DataRow r in dt.Rows)
            {
                rowCount++;
                db.ResetDB();
                db.Condition = "docRowId=" + r["docRowId"].ToString();
                db.AddFieldValue("dailyPageNo", pageNo);
                db.Update();
                if (System.Convert.ToInt32(r["DocNo"].ToString()) != currentDocNo)
                {
                    currentDocNo = System.Convert.ToInt32(r["DocNo"].ToString());
                    rowCount++;
                }
                if (rowCount >= AppSettings.Default.DailyBookMaxRow)
                {
                    rowCount = 0;
                    pageNo++;
                }
            }
            db.DisConnect();
        }

        /// <summary>
        /// Same rebuild, without renumbering documents, with page numbers taken from
        /// generateDailyPageNoTempTajmi.
        /// </summary>
        public void restoring_booksTempTajmi(ProgressBar progress)
        {
            progress.Value = 0;
            progress.Maximum = 6;
            DBAccess.GetDB().RunSQL("Delete FROM Docs WHERE docId NOT IN (SELECT docId FROM Docrows)");
            progress.Value += 1;
            Application.DoEvents();
            progress.Value += 1;
            Application.DoEvents();
            progress.Value += 1;
            Application.DoEvents();
            progress.Value += 1;
            Application.DoEvents();
            generateDailyPageNoTempTajmi();
            progress.Value += 1;
            Application.DoEvents();
            FiscalYears.setFiscalYearUpdated(AppSettings.Default.currentOrgId, AppSettings.Default.currentFiscalYearId, true);
            progress.Value += 1;
            Application.DoEvents();
            EventsLogManager.SaveEvent(new EventsLogClass("بازسازي اسناد", "بازسازي اسناد", 0, 0, EventLogOperation.Edit));
        }

        /// <summary>
        /// Pages the top-level rows of DocRowsTemp by rowOrder. PrepareDataPerMonthes stores the
        /// period index in rowOrder, so the extra line is counted at each change of period instead
        /// of each change of document. At the end, a copy of DocRowsTemp replaces the contents of
        /// DocRowsTemp3.
        /// </summary>
        public void generateDailyPageNoTempTajmi()
        {
            DBAccess db = DBAccess.GetDB("DocRowsTemp");
            db.KeepConnection = true;
            db.RunSQL("UPDATE Account set HasChild=0");
            db.RunSQL("UPDATE Account set HasChild=1 where id in (select parentid from account)");
            db.RunSQL("UPDATE DocRowsTemp SET dailyPageNo=0");
            db.SelectSql = "SELECT DocRowsTemp.docRowID, DocRowsTemp.Debtor, DocRowsTemp.Creditor, DocRowsTemp.rowOrder  FROM DocRowsTemp  where (ParentRowId=0)  ORDER BY DocRowsTemp.rowOrder";
            DataTable dt = db.LoadRecords();
            if (db.IsEmptyTable(dt))
            {
                db.DisConnect();
                return;
            }

            int pageNo = 1;
            int rowCount = 0;
            int currentRowOrder = System.Convert.ToInt32(dt.Rows[0]["rowOrder"].ToString());
            foreach (DataRow r in dt.Rows)
            {
                rowCount++;
                db.ResetDB();
                db.Condition = "docRowId=" + r["docRowId"].ToString();
                db.AddFieldValue("dailyPageNo", pageNo);
                db.Update();
                if (System.Convert.ToInt32(r["rowOrder"].ToString()) != currentRowOrder)
                {
                    currentRowOrder = System.Convert.ToInt32(r["rowOrder"].ToString());
                    rowCount++;
                }
                if (rowCount >= AppSettings.Default.DailyBookMaxRow)
                {
                    rowCount = 0;
                    pageNo++;
                }
            }
            db.ResetDB();
            db.RunSQL("delete from DocRowsTemp3");
            db.RunSQL("insert into docRowsTemp3 select * from DocRowsTemp");
            db.DisConnect();
        }

        /// <summary>
        /// Linear search by account id. Returns null when the array is null or the account isn't in
        /// it.
        /// </summary>
        private amountSumClass findAmount(amountSumClass[] amounts, long accountId)
        {
            if (amounts == null)
                return null;
            for (int i = 0; i < amounts.Length; i++)
            {
                if (amounts[i].accountId == accountId)
                    return amounts[i];
            }
            return null;
        }

        /// <summary>
        /// Reports every document as not finalized, whatever the id.
        /// </summary>
        public bool IsFinalized(long docId)
        {
            return false;
        }

        /// <summary>
        /// Sets IsFinalized to 1 on the document header.
        /// </summary>
        public void SetFinalized(long docId)
        {
            DBAccess db = DBAccess.GetDB("docs");
            db.Condition = "(docId=" + docId + ")";
            db.AddFieldValue("IsFinalized", 1);
            db.Update();
            db.DisConnect();
        }

        /// <summary>
        /// True when at least one docRows record has this docId.
        /// </summary>
        public bool hasRow(long docId)
        {
            DBAccess db = DBAccess.GetDB("docRows");
            db.Condition = "(docId=" + docId + ")";
            bool result = db.GetCount() > 0;
            db.DisConnect();
            return result;
        }

        /// <summary>
        /// True when the document has a row marked as a cheque, with a positive credit, on an
        /// account listed in BankAccount. The same rule appears in getChequeAbleDocs.
        /// </summary>
        public bool chequeCanBeIssued(long docId, DBAccess db)
        {
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = "docRows";
            db.Condition = "(DocRows.docId=" + docId.ToString() + ")and(DocRows.accountId in(SELECT Id FROM account WHERE (Account.Id IN (SELECT AccountId FROM BankAccount))))and(DocRows.creditor>0)AND(DocRows.IsCheque=1)";
            int count = db.GetCount();
            return count > 0;
        }

        /// <summary>
        /// Sums the amounts of the cheques linked to the document. Any exception raised while
        /// reading the value yields 0.
        /// </summary>
        public long getSumOfIssuedCheques(long docId, DBAccess db)
        {
            db.Condition = "";
            db.ResetDB();
            db.OrderBy = "";
            db.TableName = "cheques";
            db.Condition = "(docId=" + docId.ToString() + ")";
            db.SelectSql = "SELECT SUM(amount) AS result FROM cheques";
            try
            {
                return db.GetValueAsLong("result");
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns 1 when the document has no rows, and 2 when root-level credit and debit differ.
        /// It returns 3 when the document can have cheques, DetectChequeError is on, and the bank
        /// credit in the in-memory tree differs from the stored cheque total. Otherwise it returns
        /// 20. Example: balanced at 1000 each, bank credit 600, cheques 400, setting on: the result
        /// is 3.
        /// </summary>
        public int IsFinalizAble(docClass doc, DBAccess db)
        {
            if (!hasRow(doc.docId))
                return 1;

            long creditorSum = getSumCreditor(doc.docId, db);
            long debtorSum = getSumDebtor(doc.docId, db);
            long issuedChequesSum = getSumOfIssuedCheques(doc.docId, db);
            // This sum comes from doc.docRows in memory, while the other three sums are read from
            // the database.
            long bankCreditorSum = getBankCreditorSum(doc);
            if (creditorSum != debtorSum)
                return 2;

            if (chequeCanBeIssued(doc.docId, db))
            {
                if (bankCreditorSum != issuedChequesSum && AppSettings.Default.DetectChequeError)
                    return 3;
            }
            return 20;
        }

        /// <summary>
        /// Describes the daily-book pages of a document's leaf-account rows, skipping page 0. In
        /// period mode it reads DocRowsTemp and returns the lowest page, or the lowest and highest
        /// joined by a connector word. Otherwise it reads docRows and lists at most two distinct
        /// pages. Example: pages 3, 3, 4, 5 give "3و4".
        /// </summary>
        public string getDailyPageNos(long docId, bool IsTajmi)
        {
            DBAccess db;
            DataTable dt;
            string pages;
            if (IsTajmi)
            {
                db = DBAccess.GetDB("DocRowsTemp");
                db.Condition = "(docId=" + docId + ")AND(accountId IN (SELECT ID FROM Account WHERE HasChild=0))";
                db.DisConnect();
                dt = db.LoadRecords();
                if (db.IsEmptyTable(dt))
                    return "";

                int minPage = 99999999;
                int maxPage = 0;
                int page;
                foreach (DataRow r in dt.Rows)
                {
                    // Rows with page 0 haven't been paged yet and are left out of the range.
                    if (r["dailyPageNo"].ToString().Equals("0"))
                        continue;
                    page = System.Convert.ToInt32(r["dailyPageNo"].ToString());
                    if (page < minPage) minPage = page;
                    if (page > maxPage) maxPage = page;
                }
                if (minPage == maxPage)
                    pages = minPage.ToString();
                else
                    pages = minPage.ToString() + " تا " + maxPage.ToString();
                return pages;
            }

            db = DBAccess.GetDB("docRows");
            db.Condition = "(docId=" + docId + ")AND(accountId IN (SELECT ID FROM Account WHERE HasChild=0))";
            db.DisConnect();
            dt = db.LoadRecords();
            if (db.IsEmptyTable(dt))
                return "";

            pages = "";
            foreach (DataRow r in dt.Rows)
            {
                if (r["dailyPageNo"].ToString().Equals("0"))
                    continue;
                if (pages.Equals(""))
                    pages = r["dailyPageNo"].ToString();
                else if (!r["dailyPageNo"].ToString().Equals(pages))
                {
                    pages = pages + "و" + r["dailyPageNo"].ToString();
                    // The method returns at the first page that differs from the first one, so any
                    // later pages aren't listed.
                    return pages;
                }
            }
            return pages;
        }

        /// <summary>
        /// Returns the page numbers 1 to the highest page. Example: a highest page of 4 gives [1,
        /// 2, 3, 4]. When the lookup fails, the highest page is 0 and the array is empty.
        /// </summary>
        public long[] getDailyPageNos(long orgId, int fiscalYearId)
        {
            long[] pages = new long[getMaxDailysPageNo(orgId, fiscalYearId)];
            for (int i = 1; i <= pages.Length; i++)
                pages[i - 1] = i;
            return pages;
        }

        public long[] getDailyPageNosTajmi(long orgId, int fiscalYearId)
        {
            long[] pages = new long[getMaxDailysPageNoTajmi(orgId, fiscalYearId)];
            for (int i = 1; i <= pages.Length; i++)
                pages[i - 1] = i;
            return pages;
        }

        /// <summary>
        /// Reads the highest page in DocRowsTemp among the year's active documents. Any exception
        /// yields 0.
        /// </summary>
        public int getMaxDailysPageNo(long orgId, int fiscalYearId)
        {
            try
            {
                DBAccess db = DBAccess.GetDB();
                db.SelectSql = "SELECT MAX(dailyPageNo)AS result FROM DocRowsTemp";
                db.Condition = "(docId in (SELECT docId FROM docs WHERE (fiscalYearId=" + fiscalYearId + ")AND(IsActive=1)))";
                int result = db.GetValueAsInt("result");
                db.DisConnect();
                return result;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Reads the highest page over the whole of DocRowsTemp, without a year filter.
        /// </summary>
        public int getMaxDailysPageNoTajmi(long orgId, int fiscalYearId)
        {
            try
            {
                DBAccess db = DBAccess.GetDB();
                db.SelectSql = "SELECT MAX(dailyPageNo)AS result FROM DocRowsTemp";
                db.Condition = "";
                int result = db.GetValueAsInt("result");
                db.DisConnect();
                return result;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Loads the account list if it isn't loaded yet and returns null if it still isn't there.
        /// Then it turns each row tree into print lines, depth-first, with rowIndex shared across
        /// trees so that root rows are numbered through the whole document.
        /// </summary>
        public PrintDocRowClass[] getPrintDocRow(docClass doc)
        {
            if (doc == null)
                return null;
            if (doc.docRows == null)
                return null;

            List<PrintDocRowClass> printRows = new List<PrintDocRowClass>();
            if (Accounts.accounts == null)
                Accounts.loadAccounts();
            if (Accounts.accounts == null)
                return null;

            int rowIndex = 0;
            foreach (docRowClass row in doc.docRows)
                printRows.AddRange(GetPrintDocRows(row, ref rowIndex));
            return printRows.ToArray();
        }

        /// <summary>
        /// A root-account row puts its amount in the debit or credit column and gets the next row
        /// number. Other rows put their amount in the single amount column. The side is debit only
        /// when debit is larger than credit, so equal amounts print as credit. Children are printed
        /// next, then the row's details, which use the row's side.
        /// </summary>
        private PrintDocRowClass[] GetPrintDocRows(docRowClass row, ref int rInd)
        {
            List<PrintDocRowClass> printRows = new List<PrintDocRowClass>();
            PrintDocRowClass printRow;
            string creditorText = "";
            string debtorText = "";
            string amountText = "";
            string titleText = "";
            string codeText = "";
            string rowNoText = "";
            bool isCreditor = true;

            AccountClass account = Accounts.getAccountById(row.accountId);
            // The counter moves forward before it is used, so the first root row is numbered 1.
            if (account.parentId == 0)
                rInd = rInd + 1;

            if (account.parentId == 0)
            {
                if (row.debtor > row.creditor)
                {
                    debtorText = Commons.Functions.GetFarsiText(Commons.Functions.SeparateNumber(row.debtor));
                    isCreditor = false;
                }
                else
                    creditorText = Commons.Functions.GetFarsiText(Commons.Functions.SeparateNumber(row.creditor));
            }
            else
            {
                if (row.debtor > row.creditor)
                {
                    amountText = Commons.Functions.GetFarsiText(Commons.Functions.SeparateNumber(row.debtor));
                    isCreditor = false;
                }
                else
                    amountText = Commons.Functions.GetFarsiText(Commons.Functions.SeparateNumber(row.creditor));
            }

            titleText = Commons.Functions.GetFarsiText(account.title);
            codeText = Commons.Functions.GetFarsiText(account.ID.ToString());
            if (account.parentId == 0)
                rowNoText = Commons.Functions.GetFarsiText(rInd.ToString());
            printRow = new PrintDocRowClass(creditorText, debtorText, amountText, titleText, codeText, rowNoText, isCreditor);
            printRows.Add(printRow);

            if (row.ChildRows != null)
            {
                foreach (docRowClass child in row.ChildRows)
                    printRows.AddRange(GetPrintDocRows(child, ref rInd));
            }

            if (row.docRowDetails != null)
            {
                foreach (docRowDetailClass detail in row.docRowDetails)
                {
                    creditorText = "";
                    debtorText = "";
                    amountText = Commons.Functions.GetFarsiText(Commons.Functions.SeparateNumber(detail.amount));
                    titleText = Commons.Functions.GetFarsiText(detail.title);
                    codeText = "";
                    rowNoText = "";
                    printRow = new PrintDocRowClass(creditorText, debtorText, amountText, titleText, codeText, rowNoText, isCreditor);
                    printRows.Add(printRow);
                }
            }
            return printRows.ToArray();
        }

        /// <summary>
        /// True when the fiscal year has at least one active document.
        /// </summary>
        public bool hasDoc(int fiscalYearId)
        {
            DBAccess db = DBAccess.GetDB("docs");
            db.Condition = "(fiscalYearId=" + fiscalYearId + ")AND(IsActive=1)";
            bool result = db.GetCount() > 0;
            db.DisConnect();
            return result;
        }

        public bool isAllDocsFinalized(int fiscalYearId)
        {
            return true;
        }

        /// <summary>
        /// Returns 1 when the year has no active documents, 2 when not every document is finalized,
        /// and 3 when CheckErrors reports any error. Otherwise it returns 20.
        /// </summary>
        public int isCloseAble(int fiscalYearId)
        {
            if (!hasDoc(fiscalYearId))
                return 1;
            if (!isAllDocsFinalized(fiscalYearId))
                return 2;

            CheckErrors checker = new CheckErrors();
            errorDetail[] errors = checker.getErrors();
            if (errors != null)
                return 3;

            if (!hasMaliatAccountRemain(fiscalYearId))
                return 20;
            else
                return 20;
        }

        /// <summary>
        /// True when the MaliatPardakhtaniAccountId account has more credit than debit in the year.
        /// </summary>
        public bool hasMaliatAccountRemain(int fiscalYearId)
        {
            amountSumClass sum = getAccountSum(fiscalYearId, Accounts.MaliatPardakhtaniAccountId);
            if (sum == null)
                return false;
            return sum.CreditorRemainder > 0;
        }

        /// <summary>
        /// Resets both outputs, then sets MaliatAmount to the credit remainder of
        /// MaliatPardakhtaniAccountId and PayAmount to the debit remainder of MaliatAccountId.
        /// </summary>
        public void CheckMaliatMaxAmount(int fiscalYearId, ref long MaliatAmount, ref long PayAmount)
        {
            PayAmount = 0;
            MaliatAmount = 0;
            amountSumClass maliatPardakhtaniSum = getAccountSum(fiscalYearId, Accounts.MaliatPardakhtaniAccountId);
            amountSumClass maliatSum = getAccountSum(fiscalYearId, Accounts.MaliatAccountId);
            if (maliatPardakhtaniSum != null)
                MaliatAmount = maliatPardakhtaniSum.CreditorRemainder;
            if (maliatSum != null)
                PayAmount = maliatSum.DebtorRemainder;
        }

        /// <summary>
        /// Maps every BankCoverages record of the year, org and account into an object. Returns
        /// null when there are none.
        /// </summary>
        public BankCoverageClass[] getBankCoverage(int fiscalYearId, long orgId, long accountId)
        {
            DBAccess db = DBAccess.GetDB("BankCoverages");
            db.Condition = "(fiscalYearId=" + fiscalYearId + ")AND(orgId=" + orgId + ")AND(accountId=" + accountId + ")";
            DataTable dt = db.LoadRecords();
            db.DisConnect();
            if (db.IsEmptyTable(dt))
                return null;

            List<BankCoverageClass> coverages = new List<BankCoverageClass>();
            BankCoverageClass coverage;
            foreach (DataRow r in dt.Rows)
            {
                coverage = new BankCoverageClass();
                coverage.accountId = System.Convert.ToInt64(r["accountId"].ToString());
                coverage.amount = System.Convert.ToInt64(r["amount"].ToString());
                coverage.docId = System.Convert.ToInt64(r["docId"].ToString());
                coverage.docRowDetailId = System.Convert.ToInt64(r["docRowDetailId"].ToString());
                coverage.fiscalYearId = System.Convert.ToInt32(r["fiscalYearId"].ToString());
                coverage.isDebtor = r["isDebtor"].ToString().Equals("1");
                coverage.issueDate = System.Convert.ToInt64(r["issueDate"].ToString());
                coverage.issueTime = System.Convert.ToInt64(r["issueTime"].ToString());
                coverage.orgId = System.Convert.ToInt64(r["orgId"].ToString());
                coverages.Add(coverage);
            }
            return coverages.ToArray();
        }

        /// <summary>
        /// Same mapping for the manual table, which has no detail id, issue date or issue time
        /// columns.
        /// </summary>
        public BankCoverageClass[] getBankCoverageManual(int fiscalYearId, long orgId, long accountId)
        {
            DBAccess db = DBAccess.GetDB("BankCoveragesManual");
            db.Condition = "(fiscalYearId=" + fiscalYearId + ")AND(orgId=" + orgId + ")AND(accountId=" + accountId + ")";
            DataTable dt = db.LoadRecords();
            db.DisConnect();
            if (db.IsEmptyTable(dt))
                return null;

            List<BankCoverageClass> coverages = new List<BankCoverageClass>();
            BankCoverageClass coverage;
            foreach (DataRow r in dt.Rows)
            {
                coverage = new BankCoverageClass();
                coverage.accountId = System.Convert.ToInt64(r["accountId"].ToString());
                coverage.amount = System.Convert.ToInt64(r["amount"].ToString());
                coverage.docId = System.Convert.ToInt64(r["docId"].ToString());
                coverage.fiscalYearId = System.Convert.ToInt32(r["fiscalYearId"].ToString());
                coverage.isDebtor = r["isDebtor"].ToString().Equals("1");
                coverage.orgId = System.Convert.ToInt64(r["orgId"].ToString());
                coverages.Add(coverage);
            }
            return coverages.ToArray();
        }

        /// <summary>
        /// Sums the root-account rows of docRowsTemp on pages 1 to pageNO-1 for the year, which
        /// gives the totals carried into page pageNO. Example: pageNO 3 adds pages 1 and 2. Page 0
        /// is left out because those rows haven't been paged yet. Empty sums become 0.
        /// </summary>
        public prePageSumDetail getDailyBookSumToPage(DBAccess db, long pageNO, long orgId, int fiscalYearId)
        {
            prePageSumDetail sum = new prePageSumDetail();
            string sql = "SELECT Sum(creditor) AS SumOfcreditor, Sum(debtor) AS SumOfdebtor  FROM docRowsTemp  WHERE (accountId IN (SELECT ID FROM Account WHERE (ParentId=0))) AND(dailyPageNo<" + pageNO + ")AND(dailyPageNo>0) AND (docId IN (SELECT docId FROM docs WHERE (fiscalYearId=" + fiscalYearId + "))) ";
            db.ResetDB();
            db.SelectSql = sql;
            DataTable dt = db.LoadRecords();
            db.DisConnect();
            if (db.IsEmptyTable(dt))
            {
                sum.prePageCreditorSum = 0;
                sum.prePageDebtorSum = 0;
                return sum;
            }

            DataRow r = dt.Rows[0];
            if (r["SumOfdebtor"] == null)
                sum.prePageDebtorSum = 0;
            else if (r["SumOfdebtor"].ToString().Equals(""))
                sum.prePageDebtorSum = 0;
            else
                sum.prePageDebtorSum = System.Convert.ToInt64(r["SumOfdebtor"].ToString());

            if (r["SumOfcreditor"] == null)
                sum.prePageCreditorSum = 0;
            else if (r["SumOfcreditor"].ToString().Equals(""))
                sum.prePageCreditorSum = 0;
            else
                sum.prePageCreditorSum = System.Convert.ToInt64(r["SumOfcreditor"].ToString());
            return sum;
        }

        /// <summary>
        /// Same carried totals, but over all of docRowsTemp without a fiscal year filter.
        /// </summary>
        public prePageSumDetail getDailyBookSumToPageTajmi(DBAccess db, long pageNO, long orgId, int fiscalYearId)
        {
            prePageSumDetail sum = new prePageSumDetail();
            string sql = "SELECT Sum(creditor) AS SumOfcreditor, Sum(debtor) AS SumOfdebtor  FROM docRowsTemp  WHERE (accountId IN (SELECT ID FROM Account WHERE (ParentId=0))) AND(dailyPageNo<" + pageNO + ")AND(dailyPageNo>0)";
            db.ResetDB();
            db.SelectSql = sql;
            DataTable dt = db.LoadRecords();
            db.DisConnect();
            if (db.IsEmptyTable(dt))
            {
                sum.prePageCreditorSum = 0;
                sum.prePageDebtorSum = 0;
                return sum;
            }

            DataRow r = dt.Rows[0];
            if (r["SumOfdebtor"] == null)
                sum.prePageDebtorSum = 0;
            else if (r["SumOfdebtor"].ToString().Equals(""))
                sum.prePageDebtorSum = 0;
            else
                sum.prePageDebtorSum = System.Convert.ToInt64(r["SumOfdebtor"].ToString());

            if (r["SumOfcreditor"] == null)
                sum.prePageCreditorSum = 0;
            else if (r["SumOfcreditor"].ToString().Equals(""))
                sum.prePageCreditorSum = 0;
            else
                sum.prePageCreditorSum = System.Convert.ToInt64(r["SumOfcreditor"].ToString());
            return sum;
        }

        /// <summary>
        /// Highest page in docRows among the year's active documents. Returns 0 when the result is
        /// empty or reading it fails.
        /// </summary>
        public int getDailyEndPageNo(long orgId, int fiscalYearId)
        {
            DBAccess db = DBAccess.GetDB("docRows");
            db.SelectSql = "SELECT MAX(dailyPageNo) AS maxPageNo FROM docRows WHERE  (docId IN (SELECT docId FROM docs WHERE (fiscalYearId=" + fiscalYearId + ")AND(IsActive=1)))";
            DataTable dt = db.LoadRecords();
            db.DisConnect();
            if (db.IsEmptyTable(dt))
                return 0;
            try
            {
                return db.GetValueAsInt("maxPageNo");
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Highest page over all of DocRowsTemp, or 0 on an empty result or a failure.
        /// </summary>
        public int getDailyEndPageNoTajmi(long orgId, int fiscalYearId)
        {
            DBAccess db = DBAccess.GetDB("docRows");
            db.SelectSql = "SELECT MAX(dailyPageNo) AS maxPageNo FROM DocRowsTemp";
            DataTable dt = db.LoadRecords();
            db.DisConnect();
            if (db.IsEmptyTable(dt))
                return 0;
            try
            {
                return db.GetValueAsInt("maxPageNo");
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Scans only the top-level rows of doc.docRows. Credits on MaliatPardakhtaniAccountId are
        /// added to MaliatPardakhtaniAmount. Debits on leaf accounts flagged HasMaliat are added to
        /// MaliatAmount, which is not reset first, so the caller's value is included. That base is
        /// then scaled by MaliatBasePercent and truncated. Example: 9 percent of 10050 gives 904.
        /// </summary>
        public bool CheckMaliat(docClass doc, ref long MaliatPardakhtaniAmount, ref long MaliatAmount)
        {
            bool hasMaliat = false;
            MaliatPardakhtaniAmount = 0;
            AccountClass account;
            foreach (docRowClass row in doc.docRows)
            {
                if (row.accountId == Accounts.MaliatPardakhtaniAccountId)
                {
                    if (row.creditor > 0)
                    {
                        MaliatPardakhtaniAmount = MaliatPardakhtaniAmount + row.creditor;
                        hasMaliat = true;
                    }
                }
                else if (row.debtor > 0)
                {
                    account = Accounts.getAccountById(row.accountId);
                    // Parent accounts are skipped, so a fully expanded tree, whose top rows are
                    // root accounts, adds nothing here unless a root account is itself a leaf.
                    if (account.HasChild)
                        continue;
                    if (account.HasMaliat)
                    {
                        hasMaliat = true;
                        MaliatAmount = MaliatAmount + row.debtor;
                    }
                }
            }
            MaliatAmount = (long)(AppSettings.Default.MaliatBasePercent / 100d * MaliatAmount);
            return hasMaliat;
        }

        /// <summary>
        /// Latest issue date among the active documents, or a fixed fallback value when there are
        /// none.
        /// </summary>
        public long GetMaxDocDate()
        {
            DBAccess db = DBAccess.GetDB();
            db.SelectSql = "SELECT MAX(IssueDate) AS maxDate FROM docs WHERE (IsActive=1)";
            DataTable dt = db.LoadRecords();
            db.DisConnect();
            if (db.IsEmptyTable(dt))
                return 13890101;

            DataRow r = dt.Rows[0];
            if (r["maxDate"] == null)
                return 13890101;
            if (r["maxDate"].ToString().Equals(""))
                return 13890101;
            return System.Convert.ToInt64(r["maxDate"].ToString());
        }

        /// <summary>
        /// First repairs rows with an empty ParentRowId. Then, with SchoolId at 0 or below, it
        /// copies docRows into docRowsTemp unchanged. For a positive SchoolId, it zeroes the leaf
        /// rows of accounts belonging to other schools and recomputes every parent row from its
        /// children into docRowsTemp, using docRowsTemp2 and docRowsTemp3 as work tables.
        /// </summary>
        public void PrepareDataForSingleSchool(long SchoolId)
        {
            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            db.SelectSql = "select * from docrows where parentrowid is null";
            string sql;
            frmProgress progressForm;
            DataTable dtNoParentRows = db.LoadRecords();
            if (!db.IsEmptyTable(dtNoParentRows))
            {
                frmProgress fixProgress = frmProgress.ShowProgress(dtNoParentRows.Rows.Count, "در حال رفع اشکالات رديفهاي سند...");
                foreach (DataRow noParentRow in dtNoParentRows.Rows)
                {
                    fixProgress.Increase();
                    // The document's rows are walked in rowOrder. A row with no parent becomes the
                    // child of the row just before it when that row's account is its account's
                    // parent; otherwise it becomes top-level. Example: accounts 1, 11 (under 1),
                    // 111 (under 11) and 12 (under 1) give parents 0, row of 1, row of 11, and 0.
                    db.SelectSql = "select * from docrows where docid = " + noParentRow["docId"].ToString() + " ORDER BY rowOrder";
                    DataTable dtDocRows = db.LoadRecords();
                    long parentRowId = 0;
                    long previousAccountId = 0;
                    foreach (DataRow docRow in dtDocRows.Rows)
                    {
                        if (docRow["ParentRowId"] == null)
                            docRow["ParentRowId"] = "";
                        // DBNull's text is empty, so this test catches missing parents even though
                        // the null check above doesn't.
                        if (docRow["ParentRowId"].ToString().Equals(""))
                        {
                            AccountClass account = Accounts.getAccountById(System.Convert.ToInt64(docRow["AccountId"].ToString()));
                            if (account.parentId != previousAccountId)
                                parentRowId = 0;
                            db.RunSQL("update docrows set ParentRowId=" + parentRowId + " where DocRowId=" + docRow["DocRowId"].ToString());
                            parentRowId = System.Convert.ToInt64(docRow["DocRowId"].ToString());
                            previousAccountId = System.Convert.ToInt64(docRow["AccountId"].ToString());
                        }
                        else
                        {
                            parentRowId = System.Convert.ToInt64(docRow["DocRowId"].ToString());
                            previousAccountId = System.Convert.ToInt64(docRow["AccountId"].ToString());
                        }
                    }
                }
                fixProgress.Close();
            }

            // With SchoolId at 0 or below, no filtering is done and docRowsTemp becomes a plain
            // copy of docRows.
            if (SchoolId <= 0)
            {
                progressForm = frmProgress.ShowProgress(2, "در حال تفکيک و بازسازي اطلاعات...");
                sql = "DELETE FROM docRowsTemp";
                db.RunSQL(sql);
                progressForm.Increase();
                sql = "insert into docRowsTemp select * from docRows";
                db.RunSQL(sql);
                progressForm.Increase();
                db.DisConnect();
                progressForm.Close();
                return;
            }

            progressForm = frmProgress.ShowProgress(60, "در حال تفکيک و بازسازي اطلاعات...");
            long debtorSum = 0;
            long creditorSum = 0;
            sql = "SELECT Sum(Debtor) AS SumOfDebtor, Sum(Creditor) AS SumOfCreditor FROM DocRows";
            db.SelectSql = sql;
            DataTable dtSums = db.LoadRecords();
            progressForm.Increase();
            if (!db.IsEmptyTable(dtSums))
            {
                if (dtSums.Rows[0]["SumOfDebtor"] != null)
                    if (!dtSums.Rows[0]["SumOfDebtor"].ToString().Equals(""))
                        debtorSum += System.Convert.ToInt64(dtSums.Rows[0]["SumOfDebtor"].ToString());
                if (dtSums.Rows[0]["SumOfCreditor"] != null)
                    if (!dtSums.Rows[0]["SumOfCreditor"].ToString().Equals(""))
                        creditorSum += System.Convert.ToInt64(dtSums.Rows[0]["SumOfCreditor"].ToString());
            }
            // When docRows holds no amounts, the method returns here and docRowsTemp is left as it
            // was.
            if (debtorSum + creditorSum == 0)
            {
                db.DisConnect();
                progressForm.Close();
                return;
            }

            sql = "DELETE FROM docRowsTemp2";
            db.RunSQL(sql);
            progressForm.Increase();
            sql = "DELETE FROM docRowsTemp3";
            db.RunSQL(sql);
            progressForm.Increase();
            sql = "insert into docRowsTemp2 select * from docRows";
            db.RunSQL(sql);
            progressForm.Increase();
            sql = "insert into docRowsTemp3 select * from docRows";
            db.RunSQL(sql);
            // Only leaf rows (rows that no row names as parent) on leaf accounts of other schools
            // are zeroed. Parent amounts are rebuilt in the loop below.
            sql = "Update docRowsTemp2 SET Debtor=0, Creditor=0 WHERE (AccountId IN (SELECT ID FROM Account  WHERE (SchoolId<>" + SchoolId + ")AND(HasChild=0)))AND(docRowId Not In (SELECT ParentRowId from docRowsTemp2))";
            db.RunSQL(sql);
            progressForm.Increase();
            sql = "Update docRowsTemp3 SET Debtor=0, Creditor=0 WHERE (AccountId IN (SELECT ID FROM Account  WHERE (SchoolId<>" + SchoolId + ")AND(HasChild=0)))AND(docRowId Not In (SELECT ParentRowId from docRowsTemp3))";
            db.RunSQL(sql);
            progressForm.Increase();

            // Each pass replaces every parent row with the sum of its children's current amounts,
            // so changes move up one level per pass. The loop stops when the totals of the parent
            // rows match those of the previous pass. Example: root R > P > {L1 100, L2 zeroed from
            // 50}: the first pass gives P=100 and R=150, the second R=100, and the third changes
            // nothing.
            bool changed = true;
            while (changed)
            {
                sql = "DELETE FROM docRowsTemp";
                db.RunSQL(sql);
                progressForm.Increase();
                sql = "insert into docRowsTemp  Select * from (  SELECT DocRowsTemp3.docRowID, DocRowsTemp3.ParentRowId, DocRowsTemp3.DocID, DocRowsTemp3.AccountID,   (SELECT Sum(DocRowsTemp2.Debtor) AS Amount FROM docRowsTemp2 WHERE DocRowsTemp3.docRowId=docRowsTemp2.parentRowId ) AS Debtor,   (SELECT Sum(DocRowsTemp2.Creditor) AS Amount FROM docRowsTemp2 WHERE DocRowsTemp3.docRowId=docRowsTemp2.parentRowId  ) AS Creditor,   DocRowsTemp3.DailyPageNo, DocRowsTemp3.rowOrder, DocRowsTemp3.autoAccountItemCode,   DocRowsTemp3.IsCheque, DocRowsTemp3.SendId, DocRowsTemp3.SendState  FROM DocRowsTemp3  where DocRowsTemp3.docRowId in (select parentRowId from docRowsTemp3)  GROUP BY DocRowsTemp3.docRowID, DocRowsTemp3.ParentRowId, DocRowsTemp3.DocID,   DocRowsTemp3.AccountID, DocRowsTemp3.DailyPageNo, DocRowsTemp3.rowOrder,   DocRowsTemp3.autoAccountItemCode, DocRowsTemp3.IsCheque, DocRowsTemp3.SendId, DocRowsTemp3.SendState) AS t1";
                db.RunSQL(sql);
                progressForm.Increase();
                // Parents are removed from both work tables and inserted again below with their
                // new amounts, so the next pass sums the updated values.
                sql = "Delete From docRowsTemp2 Where docRowId IN (SELECT docRowsTemp.docRowId FROM docRowsTemp)";
                db.RunSQL(sql);
                progressForm.Increase();
                sql = "Delete From docRowsTemp3 Where docRowId IN (SELECT docRowsTemp.docRowId FROM docRowsTemp)";
                db.RunSQL(sql);
                progressForm.Increase();
                sql = "SELECT Sum(Debtor) AS SumOfDebtor, Sum(Creditor) AS SumOfCreditor FROM DocRowsTemp";
                db.SelectSql = sql;
                dtSums = db.LoadRecords();
                progressForm.Increase();

                long newDebtorSum = 0;
                long newCreditorSum = 0;
                if (!db.IsEmptyTable(dtSums))
                {
                    if (dtSums.Rows[0]["SumOfDebtor"] != null)
                        if (!dtSums.Rows[0]["SumOfDebtor"].ToString().Equals(""))
                            newDebtorSum = System.Convert.ToInt64(dtSums.Rows[0]["SumOfDebtor"].ToString());
                    if (dtSums.Rows[0]["SumOfCreditor"] != null)
                        if (!dtSums.Rows[0]["SumOfCreditor"].ToString().Equals(""))
                            newCreditorSum = System.Convert.ToInt64(dtSums.Rows[0]["SumOfCreditor"].ToString());
                }
                if (newDebtorSum == debtorSum && newCreditorSum == creditorSum)
                    changed = false;
                else
                {
                    debtorSum = newDebtorSum;
                    creditorSum = newCreditorSum;
                }

                sql = "INSERT INTO docRowsTemp2  SELECT * FROM docRowsTemp WHERE docRowId NOT IN (SELECT docRowsTemp2.docRowId FROM docRowsTemp2)";
                db.RunSQL(sql);
                progressForm.Increase();
                sql = "INSERT INTO docRowsTemp3  SELECT * FROM docRowsTemp WHERE docRowId NOT IN (SELECT docRowsTemp3.docRowId FROM docRowsTemp3)";
                db.RunSQL(sql);
                progressForm.Increase();
            }

            // After the loop, the leaf rows from docRowsTemp2 are added to the parent rows. Rows
            // with 0 in both columns are then dropped, which removes the other schools' lines.
            sql = "INSERT INTO docRowsTemp  SELECT * FROM docRowsTemp2 WHERE docRowId NOT IN (SELECT docRowsTemp.docRowId FROM docRowsTemp)";
            db.RunSQL(sql);
            progressForm.Increase();
            sql = "DELETE FROM docRowsTemp WHERE (Debtor=0)AND(Creditor=0)";
            db.RunSQL(sql);
            db.DisConnect();
            progressForm.Close();
        }

        /// <summary>
        /// Replaces docRowsTemp with one row per account, side and period, taken from the previous
        /// contents, which are moved to docRowsTemp2. Period 0 holds documents of the first type,
        /// period 13 documents of the last type, and periods 1 to 12 the other documents by month.
        /// hasFirst becomes false when period 0 has no rows.
        /// </summary>
        public void PrepareDataPerMonthes(ref bool hasFirst)
        {
            hasFirst = true;
            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            string sql;
            frmProgress progressForm = frmProgress.ShowProgress(29, "در حال تفکيک و بازسازي اطلاعات...");
            sql = "DELETE FROM docRowsTemp2";
            db.RunSQL(sql);
            progressForm.Increase();
            sql = "insert into docRowsTemp2 select * from docRowsTemp";
            db.RunSQL(sql);
            progressForm.Increase();
            sql = "DELETE FROM docRowsTemp";
            db.RunSQL(sql);
            progressForm.Increase();

            sql = "SELECT ID, ParentID FROM Account WHERE ID IN(SELECT AccountID FROM DocRowsTemp2 WHERE DocID IN(SELECT Docs.docID FROM Docs WHERE (FiscalYearID=" + AppSettings.Default.currentFiscalYearId + ")))";
            db.SelectSql = sql;
            // The two lists are used in parallel: parentIds[k] is taken as the parent of
            // accountIds[k].
            List<long> accountIds = db.GetValuesArrayAsLong("ID");
            List<long> parentIds = db.GetValuesArrayAsLong("ParentID");
            if (accountIds == null || accountIds.Count == 0)
            {
                db.DisConnect();
                progressForm.Close();
                return;
            }

            string firstDocType = evlara.forms.frmCreateDocWizard_DocType.FirstDocType;
            string lastDocType = evlara.forms.frmCreateDocWizard_DocType.LastDocType;
            // startDate and endDate are placeholders that each month replaces with that month's
            // bounds.
            string monthSqlTemplate = "SELECT     AccountID, SUM(Debtor) AS Debtor, SUM(Creditor) AS Creditor   FROM         DocRowsTemp2  WHERE DocID IN(SELECT Docs.docID FROM Docs WHERE   (FiscalYearID=" + AppSettings.Default.currentFiscalYearId + ")AND(IssueDate>=startDate)AND(IssueDate<=endDate)  AND(Docs.DocType<>" + DBAccess.NN + "'" + firstDocType + "') AND(Docs.DocType<>" + DBAccess.NN + "'" + lastDocType + "')) GROUP BY AccountID";
            int pageNo = 1;
            int rowCount = 0;
            for (int month = 0; month <= 13; month++)
            {
                progressForm.Increase();
                sql = monthSqlTemplate;
                if (month == 0)
                    sql = "SELECT     AccountID, SUM(Debtor) AS Debtor, SUM(Creditor) AS Creditor   FROM         DocRowsTemp2  WHERE DocID IN(SELECT Docs.docID FROM Docs WHERE  (FiscalYearID=" + AppSettings.Default.currentFiscalYearId + ")AND (Docs.DocType=" + DBAccess.NN + "'" + firstDocType + "'))  GROUP BY AccountID";
                else if (month == 13)
                    sql = "SELECT     AccountID, SUM(Debtor) AS Debtor, SUM(Creditor) AS Creditor   FROM         DocRowsTemp2  WHERE DocID IN(SELECT Docs.docID FROM Docs WHERE  (FiscalYearID=" + AppSettings.Default.currentFiscalYearId + ")AND (Docs.DocType=" + DBAccess.NN + "'" + lastDocType + "'))  GROUP BY AccountID";
                else
                    sql = sql.Replace("startDate", CF.GetMonthStartDate(month).ToString()).Replace("endDate", CF.GetMonthEndDate(month).ToString());

                db.SelectSql = sql;
                DataTable dtSums = db.LoadRecords();
                if (db.IsEmptyTable(dtSums))
                {
                    progressForm.Increase();
                    if (month == 0)
                        hasFirst = false;
                    continue;
                }

                progressForm.Increase();
                foreach (DataRow sumRow in dtSums.Rows)
                {
                    long debtor = System.Convert.ToInt64(sumRow["Debtor"].ToString());
                    long creditor = System.Convert.ToInt64(sumRow["Creditor"].ToString());
                    int accountIndex;
                    long rowId;
                    long parentRowId;
                    if (debtor > 0)
                    {
                        rowCount++;
                        accountIndex = accountIds.IndexOf(System.Convert.ToInt64(sumRow["AccountID"].ToString()));
                        // The id joins month+10, the account's index and a side digit, 0 for debit
                        // and 1 for credit. month+10 always has two digits (10 to 23), so each
                        // period, account and side gets its own id. Example: month 3, index 7,
                        // debit gives 1370. The parent id is built the same way from the parent's
                        // index, so it points to the parent's row for the same period and side. A
                        // root account keeps parent id 0.
                        rowId = System.Convert.ToInt64((month + 10).ToString() + accountIndex.ToString() + "0");
                        parentRowId = parentIds[accountIndex];
                        if (parentRowId > 0)
                        {
                            accountIndex = accountIds.IndexOf(parentRowId);
                            parentRowId = System.Convert.ToInt64((month + 10).ToString() + accountIndex.ToString() + "0");
                        }
                        // DocID and rowOrder both hold the period index, which getDocTajmi and
                        // generateDailyPageNoTempTajmi rely on. The current page is written with
                        // the row.
                        sql = "INSERT INTO DocRowsTemp ([docRowID] ,[ParentRowId],[DocID],[AccountID],[Debtor],[Creditor]  ,[DailyPageNo],[rowOrder],[autoAccountItemCode],[IsCheque]) Values(" + rowId.ToString() + ", " + parentRowId + ", " + month + ", " + sumRow["AccountID"].ToString() + ", " + debtor + ", 0,  " + pageNo + ", " + month + ", " + DBAccess.NN + "'', 0)";
                        db.RunSQL(sql);
                        // The page moves on after the row that fills it. Example: with a maximum
                        // of 20, the 20th row stays on page 1 and the next row starts page 2.
                        if (rowCount % AppSettings.Default.DailyBookMaxRow == 0)
                        {
                            rowCount = 0;
                            pageNo++;
                        }
                    }
                    if (creditor > 0)
                    {
                        rowCount++;
                        accountIndex = accountIds.IndexOf(System.Convert.ToInt64(sumRow["AccountID"].ToString()));
                        rowId = System.Convert.ToInt64((month + 10).ToString() + accountIndex.ToString() + "1");
                        parentRowId = parentIds[accountIndex];
                        if (parentRowId > 0)
                        {
                            accountIndex = accountIds.IndexOf(parentRowId);
                            parentRowId = System.Convert.ToInt64((month + 10).ToString() + accountIndex.ToString() + "1");
                        }
                        sql = "INSERT INTO DocRowsTemp ([docRowID] ,[ParentRowId],[DocID],[AccountID],[Debtor],[Creditor]  ,[DailyPageNo],[rowOrder],[autoAccountItemCode],[IsCheque]) Values(" + rowId.ToString() + ", " + parentRowId + ", " + month + ", " + sumRow["AccountID"].ToString() + ", 0 , " + creditor + ",  " + pageNo + ", " + month + ", " + DBAccess.NN + "'', 0)";
                        db.RunSQL(sql);
                        if (rowCount % AppSettings.Default.DailyBookMaxRow == 0)
                        {
                            rowCount = 0;
                            pageNo++;
                        }
                    }
                }
            }
            db.DisConnect();
            progressForm.Close();
        }
    }
}
