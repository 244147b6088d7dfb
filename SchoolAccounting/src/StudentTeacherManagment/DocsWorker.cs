using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Commons;
using Commons.Forms;
using System.Data;

namespace StudentTeacherManagment
{
    /// <summary>
    /// Builds balanced double-entry vouchers (STDocClass with debtor and creditor rows) from school
    /// data. Each builder returns null when there is nothing to post: no source records, or a zero
    /// total. Callers must treat null as "no voucher", not as an error.
    /// </summary>
    public class DocsWorker
    {
        /// <summary>
        /// One ShahrieManagmer instance is shared by every builder. It supplies the expected
        /// tuition, other-fee and rebate figures that are compared against what has already been
        /// posted.
        /// </summary>
        ShahrieManagmer shm = new ShahrieManagmer();
        /// <summary>
        /// Totals the debits and credits posted to one account in the current fiscal year, across
        /// all voucher types. An empty table or NULL sums leave both totals at 0.
        /// </summary>
        public AccountRemainClass GetAccountRemain(DBAccess db, long AccountId)
        {
            db.OrderBy = "";
            db.Condition = "";
            string ConditionStr = "(docs.FiscalYearID=" + STVariables.FiscalYearId+")"+"AND"+
                "(docrows.AccountID=" + AccountId + ")";
            string sqlStr = "" +
                "SELECT sum(docrows.debtor) as debtSum, sum(docrows.creditor) as creditSum " +
                " " +
                " FROM " +
                "docs INNER JOIN docrows ON docs.docId = docrows.docId " +
                " WHERE " + ConditionStr;
            db.SelectSql = sqlStr;
            DataTable table = db.LoadRecords();
            AccountRemainClass returnclass = new AccountRemainClass();
            returnclass.Debtor = 0;
            returnclass.Creditor = 0;
            if (db.IsEmptyTable(table)) return returnclass;
            // SUM over no rows returns one row of DBNull, not an empty table. DBNull turns into an
            // empty string, hence the second check.
            if (table.Rows[0]["debtSum"] != null)
            {
                if (!table.Rows[0]["debtSum"].ToString().Equals(""))
                {
                    returnclass.Debtor = Convert.ToInt64(table.Rows[0]["debtSum"].ToString());
                }
            }
            if (table.Rows[0]["creditSum"] != null)
            {
                if (!table.Rows[0]["creditSum"].ToString().Equals(""))
                {
                    returnclass.Creditor = Convert.ToInt64(table.Rows[0]["creditSum"].ToString());
                }
            }
            return returnclass;
        }
        /// <summary>
        /// Null or empty type arguments are dropped. With both dropped, no type filter applies and
        /// the sums cover every voucher type.
        /// </summary>
        public AccountRemainClass GetAccountRemain(DBAccess db, long AccountId, string DocType1, string DocType2,long EduYearId)
        {
            List<string> DocTypes = new List<string>();
            if (DocType1 == null) DocType1 = "";
            if (DocType2 == null) DocType2 = "";
            if(!DocType1.Equals(""))DocTypes.Add(DocType1);
            if(!DocType2.Equals(""))DocTypes.Add(DocType2);
            return GetAccountRemain(db, AccountId, DocTypes, EduYearId);
        }
        public AccountRemainClass GetAccountRemain(DBAccess db, long AccountId,
          List<string> DocTypes,long EduYearId)
        {
            db.OrderBy = "";
            db.Condition = "";
            string ConditionStr = 
                "(docs.FiscalYearID=" + STVariables.FiscalYearId + ")"+"AND"+
                "(docs.EduYearId="+EduYearId+")"+"AND"+
                "(docrows.AccountID=" + AccountId+")";
            if (DocTypes != null)
            {
                string typeConditionString = "";
                foreach (string type in DocTypes)
                {
                    // Doubling single quotes keeps a type name containing an apostrophe from
                    // ending the SQL literal early.
                    string safeType = type == null ? null : type.Replace("'", "''");
                    // Access does not accept the N prefix on string literals. The other providers
                    // get DBAccess.NN, which is N on SQL Server only.
                    if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    {

                        if (typeConditionString.Equals(""))
                            typeConditionString = "(DocType='" + safeType + "')";
                        else
                            typeConditionString = typeConditionString + "" + "OR" + "" + "(DocType='" + safeType + "')";
                    }
                    else
                    {
                        if (typeConditionString.Equals(""))
                            typeConditionString = "(DocType=" + DBAccess.NN + "'" + safeType + "')";
                        else
                            typeConditionString = typeConditionString + "" + "OR" + "" + "(DocType=" + DBAccess.NN + "'" + safeType + "')";
                    
                    }
                }
                // An empty list adds no filter rather than a condition matching nothing.
                if (!typeConditionString.Equals(""))
                    ConditionStr = ConditionStr + "" + "AND" + "(" + typeConditionString + ")";
            }
            string sqlStr = "" +
                "SELECT sum(docrows.debtor) as debtSum, sum(docrows.creditor) as creditSum " +
                " " +
                " FROM " +
                "docs INNER JOIN docrows ON docs.docId = docrows.docId " +
                " WHERE " + ConditionStr;
            db.SelectSql = sqlStr;
            DataTable table = db.LoadRecords();
            AccountRemainClass returnclass = new AccountRemainClass();
            returnclass.Debtor = 0;
            returnclass.Creditor = 0;
            if (db.IsEmptyTable(table)) return returnclass;
            if (table.Rows[0]["debtSum"] != null)
            {
                if (!table.Rows[0]["debtSum"].ToString().Equals(""))
                {
                    returnclass.Debtor = Convert.ToInt64(table.Rows[0]["debtSum"].ToString());
                }
            }
            if (table.Rows[0]["creditSum"] != null)
            {
                if (!table.Rows[0]["creditSum"].ToString().Equals(""))
                {
                    returnclass.Creditor = Convert.ToInt64(table.Rows[0]["creditSum"].ToString());
                }
            }
            return returnclass;
        }


        /// <summary>
        /// Same sums as the list overload, fixed to the debt voucher and debt correction types. The
        /// type names are inserted without quote doubling.
        /// </summary>
        public AccountRemainClass GetAccountRemainForDebt(DBAccess db, long AccountId,
         long EduYearId)
        {
            List<string> DocTypes = new List<string>();
            DocTypes.Add(StudentDocTypes.DocType_SaveStudentDebtor);
            DocTypes.Add(StudentDocTypes.DocType_SaveStudentDebtorEdit);
            db.OrderBy = "";
            db.Condition = "";
            string ConditionStr =
                "(docs.FiscalYearID=" + STVariables.FiscalYearId + ")" + "AND" +
                "(docs.EduYearId=" + EduYearId + ")" + "AND" +
                "(docrows.AccountID=" + AccountId + ")";
            if (DocTypes != null)
            {
                string typeConditionString = "";
                foreach (string type in DocTypes)
                {
                    if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
                    {

                        if (typeConditionString.Equals(""))
                            typeConditionString = "(DocType='" + type + "')";
                        else
                            typeConditionString = typeConditionString + "" + "OR" + "" + "(DocType='" + type + "')";
                    }
                    else
                    {
                        if (typeConditionString.Equals(""))
                            typeConditionString = "(DocType=" + DBAccess.NN + "'" + type + "')";
                        else
                            typeConditionString = typeConditionString + "" + "OR" + "" + "(DocType=" + DBAccess.NN + "'" + type + "')";

                    }
                }
                if (!typeConditionString.Equals(""))
                    ConditionStr = ConditionStr + "" + "AND" + "(" + typeConditionString + ")";
            }
            string sqlStr = "" +
                "SELECT sum(docrows.debtor) as debtSum, sum(docrows.creditor) as creditSum " +
                " " +
                " FROM " +
                "docs INNER JOIN docrows ON docs.docId = docrows.docId " +
                " WHERE " + ConditionStr;
            db.SelectSql = sqlStr;
            DataTable table = db.LoadRecords();
            AccountRemainClass returnclass = new AccountRemainClass();
            returnclass.Debtor = 0;
            returnclass.Creditor = 0;
            if (db.IsEmptyTable(table)) return returnclass;
            if (table.Rows[0]["debtSum"] != null)
            {
                if (!table.Rows[0]["debtSum"].ToString().Equals(""))
                {
                    returnclass.Debtor = Convert.ToInt64(table.Rows[0]["debtSum"].ToString());
                }
            }
            if (table.Rows[0]["creditSum"] != null)
            {
                if (!table.Rows[0]["creditSum"].ToString().Equals(""))
                {
                    returnclass.Creditor = Convert.ToInt64(table.Rows[0]["creditSum"].ToString());
                }
            }
            return returnclass;
        }
        /// <summary>
        /// Sums the three accounts' rows in the opening voucher of the fiscal year. It returns the
        /// net as a positive amount when the balance is on the debit side, otherwise as zero or
        /// negative, and sets IsDebtor accordingly.
        /// </summary>
        public long GetAccountDebtorAmountInFirstDoc(DBAccess db, 
            long DebtorAccountId, 
            long CreditorAccountId, 
            long BastankaranAccountId, long FiscalYearId, ref bool IsDebtor)
        {
            long AmountDebtor = 0;
            long AmountCreditor = 0;
            long ReturnAmount = 0;
            db.ResetDB();
            db.TableName = "DocRows";
            db.Condition = "(AccountId=" + DebtorAccountId + ")"+
                "AND(DocRows.DocId IN(SELECT docs.docId FROM docs WHERE (DocType="+
                DBAccess.NN + 
                "'" + evlara.forms.frmCreateDocWizard_DocType.FirstDocType + "'"+
                ")AND(fiscalYearId=" + FiscalYearId + ")))";
            DataTable dt = db.LoadRecords();
            DataRow row;
            // Only the first matching row per account is read, so an account with several opening
            // rows contributes just one.
            if (!db.IsEmptyTable(dt))
            {
                row = dt.Rows[0];
                AmountDebtor+=Convert.ToInt64(row["Debtor"].ToString());
                AmountCreditor +=Convert.ToInt64(row["Creditor"].ToString());
            }
            db.ResetDB();
            db.TableName = "DocRows";
            db.Condition = "(AccountId=" + CreditorAccountId + ")"+
                "AND(DocRows.DocId IN(SELECT docs.docId FROM docs WHERE (DocType=" +
                DBAccess.NN +
                "'" + evlara.forms.frmCreateDocWizard_DocType.FirstDocType + "'" +
                ")AND(fiscalYearId=" + FiscalYearId + ")))";
            dt = db.LoadRecords();
            if (!db.IsEmptyTable(dt))
            {
                row = dt.Rows[0];
                AmountDebtor += Convert.ToInt64(row["Debtor"].ToString());
                AmountCreditor += Convert.ToInt64(row["Creditor"].ToString());
            }
            db.ResetDB();
            db.TableName = "DocRows";
            db.Condition = "(AccountId=" + BastankaranAccountId + ")"+
                "AND(DocRows.DocId IN(SELECT docs.docId FROM docs WHERE (DocType=" +
                DBAccess.NN +
                "'" + evlara.forms.frmCreateDocWizard_DocType.FirstDocType + "'" +
                ")AND(fiscalYearId=" + FiscalYearId + ")))";
            dt = db.LoadRecords();
            if (!db.IsEmptyTable(dt))
            {
                row = dt.Rows[0];
                AmountDebtor += Convert.ToInt64(row["Debtor"].ToString());
                AmountCreditor +=Convert.ToInt64(row["Creditor"].ToString());
            }
            if (AmountDebtor > AmountCreditor)
            {
                IsDebtor = true;
                ReturnAmount = AmountDebtor - AmountCreditor;
            }
            else
            {
                IsDebtor = false;
                // Example: debits 300 and credits 500 give -200 with IsDebtor false. An exact
                // balance also gives 0 with IsDebtor false.
                ReturnAmount = (-1) * (AmountCreditor - AmountDebtor);
            }
            return ReturnAmount;
        }
        /// <summary>
        /// Copies only the listed fields. FishNos, OtherAccountId and any other members start fresh
        /// on the copy.
        /// </summary>
        public STDocRowClass CopyRow(STDocRowClass row)
        {
            return new STDocRowClass
            {
                AccountId = row.AccountId,
                BankAccountId = row.BankAccountId,
                SandooghAccountId = row.SandooghAccountId,
                TankhahAccountId = row.TankhahAccountId,
                ChequeSerialNo = row.ChequeSerialNo,
                Creditor = row.Creditor,
                Debtor = row.Debtor,
                FishNo = row.FishNo,
                PayDate = row.PayDate,
                SchoolId = row.SchoolId
            };
        }
        /// <summary>
        /// Creates a creditor sub-account for a student under the school's creditor parent and
        /// stores it on the student. It sets the flag that tells the rest of the program the chart
        /// of accounts has changed.
        /// </summary>
        private long CreateStudentCreditorAccountId(DBAccess db, long StudentId)
        {
            StudentClass student = CF.GetStudentSimple(db, StudentId);
            long ParentId = CF.GetSubSchoolAccountID(db, STVariables.StudentBestankaranAccountId, student.SchoolId);
            db.TableName = "Account";
            db.Condition = "parentId=" + ParentId;
            long ProperId = db.GetProperID("ID");
            // A first child under the parent gets the parent id followed by 00001. Example: parent
            // 2101 gives 210100001. Later children take the next id that GetProperID returns.
            if (ProperId == 1)
                ProperId = Convert.ToInt64(ParentId.ToString() + "00001");
            db.ResetDB();
            db.TableName = "Account";
            db.AddFieldValue("ID", ProperId);
            db.AddFieldValue("parentId", ParentId);
            db.AddFieldValue("title", student.FirstName + " " + student.LastName);
            db.AddFieldValue("isActive", true);
            db.AddFieldValue("AccountBase", (int)AccountBaseTypes.Bastankar);
            db.AddFieldValue("AccountType", (int)AccountTypes.Daramad);
            db.AddFieldValue("IsCost", false);
            db.AddFieldValue("IsRevenue", false);
            db.AddFieldValue("IsPermanent", true);
            db.AddFieldValue("HasChild", false);
            db.AddFieldValue("HasMaliat", false);
            db.AddFieldValue("AccountOwnerType", (int)common.AccountOwnerTypes.Student);
            db.AddFieldValue("SchoolId", student.SchoolId);
            db.Insert();

            db.ResetDB();
            db.TableName = "Student";
            db.Condition = "ID=" + StudentId;
            db.AddFieldValue("CreditorAccountId", ProperId);
            db.Update();
            STVariables.AccountsChanged = true;
            return ProperId;

        }
        /// <summary>
        /// Reports only whether at least one student in the year has tuition debt not yet posted.
        /// It stops and closes the progress window at the first hit. The student filter compares
        /// Doreh.FiscalYearId with the education-year id, the same as the builders do, so both
        /// agree on which students count.
        /// </summary>
        public bool ExistStudentsDebtorDoc(DBAccess db, long IssueDate, long EduYearId)
        {
            db.ResetDB();
            db.TableName = "Student";
            db.Condition = "(ID IN(SELECT StudentId FROM StudentFiscalYears WHERE (EduYearId=" + EduYearId + ")))"
                + "OR(ID IN(SELECT StudentId FROM DorehStudents WHERE DorehId IN" +
                "(SELECT ID FROM Doreh WHERE FiscalYearId=" + EduYearId + ")))";
            DataTable StudentsTable = db.LoadRecords();
            if (db.IsEmptyTable(StudentsTable)) return false;
            db.SelectSql = "";
            List<STDocRowClass> rows = new List<STDocRowClass>();
            long DebtorAccountId;
            long StudentId;
            AccountRemainClass ar;
            long AmountTotal;
            long AmountRemain;
            frmProgress progress = frmProgress.ShowProgress(StudentsTable.Rows.Count, "در حال خواندن اطلاعات بدهي...");
            // The progress window must be closed on both exits, the early return and the normal
            // end. Otherwise it stays on screen.
            foreach (DataRow row in StudentsTable.Rows)
            {
                progress.Increase();
                DebtorAccountId = Convert.ToInt64(row["DebtorAccountId"].ToString());
                StudentId = Convert.ToInt64(row["ID"].ToString());
                ar = GetAccountRemain(db, DebtorAccountId,
                    StudentDocTypes.DocType_SaveStudentDebtor, StudentDocTypes.DocType_SaveStudentDebtorEdit, EduYearId);
                AmountTotal = shm.GetStudentAllDebtor(db, StudentId,
                    false, EduYearId);
                // The outstanding amount is the expected total debt minus debits already posted,
                // plus any credits posted by correction vouchers. Example: expected 5000, posted
                // debit 3000, posted credit 200 gives 2200 still to post.
                AmountRemain = AmountTotal - ar.Debtor + ar.Creditor;
                if (AmountRemain > 0)
                {
                    progress.Close();
                    return true;
                }
            }
            progress.Close();
            return false;
        }
        /// <summary>
        /// Builds the tuition-debt voucher for one school. Each student's unposted debt is debited
        /// to the student's debtor account, and each fee income account is credited with its
        /// unposted share. Returns null when no student has a positive remainder.
        /// </summary>
        public STDocClass GetStudentsDebtorDoc(DBAccess db, 
            long IssueDate, long EduYearId,long SchoolId)
        {
            db.ResetDB();
            db.TableName = "Student";
            db.Condition = "(Student.SchoolId=" + SchoolId + ")";
            // The year filters are wrapped in one pair of brackets so the OR binds inside them.
            // Without the outer brackets, students of other schools would match through the Doreh
            // branch.
            db.Condition = db.Condition + "AND(" + "(ID IN(SELECT StudentId FROM StudentFiscalYears WHERE (EduYearId=" + EduYearId + ")))"
                + "OR(ID IN(SELECT StudentId FROM DorehStudents WHERE DorehId IN" +
                "(SELECT ID FROM Doreh WHERE FiscalYearId=" + EduYearId + "))))";
            DataTable StudentsTable=db.LoadRecords();
            if (db.IsEmptyTable(StudentsTable)) return null;
              long TotalAmount = 0;
              List<STDocRowClass> rows = new List<STDocRowClass>();
              List<STDocRowClass> OtherShahries=new List<STDocRowClass>();
              // In multi-school setups every sub-account under the tuition income account gets its
              // own entry, tagged with its school. Otherwise only the single income account is
              // used.
              if (STVariables.VabastegiType == VabastegiTypes.Mojtama || 
                  STVariables.VabastegiType == VabastegiTypes.MojtamaWithNazer)
              {
                  db.ResetDB();
                  db.TableName = "Account";
                  db.Condition = "(ParentID=" + STVariables.DaramadShahrieAccountId + ")";
                  DataTable shahrieTable = db.LoadRecords();
                  foreach (DataRow shrow in shahrieTable.Rows)
                  {
                      STDocRowClass shahrierow = new STDocRowClass();
                      shahrierow.AccountId = Convert.ToInt64(shrow["ID"].ToString());
                      shahrierow.SchoolId = Convert.ToInt64(shrow["SchoolId"].ToString());
                      // These entries carry OtherAccountId 0. When grouped below, 0 is passed to
                      // GetShahrieAmount as a fee id; presumably this stands for the base tuition
                      // fee rather than an extra fee.
                      shahrierow.BankAccountId = 0;
                      shahrierow.ChequeSerialNo = 0;
                      shahrierow.Creditor = 0;
                      shahrierow.Debtor = 0;
                      shahrierow.FishNo = "";
                      OtherShahries.Add(shahrierow);
                  }
              }
              else
              {
                  STDocRowClass shahrierow = new STDocRowClass();
                  shahrierow.AccountId = STVariables.DaramadShahrieAccountId;
                  shahrierow.BankAccountId = 0;
                  shahrierow.ChequeSerialNo = 0;
                  shahrierow.Creditor = 0;
                  shahrierow.Debtor = 0;
                  shahrierow.FishNo = "";
                  OtherShahries.Add(shahrierow);
              }
              db.TableName = "OtherShahrie";
              // The extra-fee query has no Condition of its own, so every extra fee in the table
              // is loaded regardless of school. Their school comes from the linked account.
              db.SelectSql = "SELECT OtherShahrie.*, Account.SchoolId FROM OtherShahrie Inner Join Account ON OtherShahrie.AccountId=Account.Id";
              db.Condition = "";
              DataTable OtherShahrieTable=db.LoadRecords();
              if (!db.IsEmptyTable(OtherShahrieTable))
              {
                  foreach (DataRow otherShrow in OtherShahrieTable.Rows)
                  {
                      STDocRowClass shahrierow = new STDocRowClass();
                      shahrierow.AccountId = Convert.ToInt64(otherShrow["AccountId"].ToString());
                      shahrierow.BankAccountId = 0;
                      shahrierow.ChequeSerialNo = 0;
                      shahrierow.Creditor = 0;
                      shahrierow.Debtor = 0;
                      shahrierow.FishNo = "";
                      shahrierow.OtherAccountId = Convert.ToInt64(otherShrow["ID"].ToString());
                      shahrierow.SchoolId = Convert.ToInt64(otherShrow["SchoolId"].ToString());
                      OtherShahries.Add(shahrierow);
                  }

              }
              // SelectSql is cleared so that the GetAccountRemain calls below, which set their own
              // SelectSql, start from a known state. Later LoadRecords calls also stay unaffected
              // by the extra-fee query.
              db.SelectSql = "";
              frmProgress progress = frmProgress.ShowProgress(StudentsTable.Rows.Count, "در حال خواندن اطلاعات بدهي...");
              foreach (DataRow row in StudentsTable.Rows)
              {
                  progress.Increase();
                  long DebtorAccountId = Convert.ToInt64(row["DebtorAccountId"].ToString());
                  long StudentId = Convert.ToInt64(row["ID"].ToString());
                  AccountRemainClass ar = GetAccountRemain(db, DebtorAccountId,
                      StudentDocTypes.DocType_SaveStudentDebtor, StudentDocTypes.DocType_SaveStudentDebtorEdit, EduYearId);
                  long AmountTotal = shm.GetStudentAllDebtor(db, StudentId,
                      false, EduYearId);
                  long AmountRemain = AmountTotal - ar.Debtor + ar.Creditor;
                  // Students already fully posted, or over-posted, add no row. Over-posting is
                  // handled by the correction voucher builders instead.
                  if (AmountRemain <= 0) continue;
                  STDocRowClass srow = new STDocRowClass();
                  srow.AccountId = DebtorAccountId;
                  srow.BankAccountId = 0;
                  srow.ChequeSerialNo = 0;
                  srow.Creditor = 0;
                  srow.Debtor = AmountRemain;
                  srow.FishNo = "";
                  rows.Add(srow);
                  // Only student debits feed TotalAmount. The voucher amount is therefore the
                  // debit side, and the income credits must add up to the same figure for the
                  // voucher to balance.
                  TotalAmount += srow.Debtor + srow.Creditor;
              }
              progress.Close();
              // If no student has an unposted debt, no voucher is built, even when income accounts
              // show a remainder.
              if (TotalAmount == 0) return null;
              //Other Shahries Creditor
              List<ShahrieAccountsClass> shAccs = new List<ShahrieAccountsClass>();
              // Groups the fee entries by income account, so each account gets one credit row
              // holding the sum of all its fees. Example: two extra fees on the same account yield
              // one ShahrieAccountsClass with two ShahrieIds.
              foreach(STDocRowClass shr in OtherShahries)
              {
                  int index = -1;
                  for (int i = 0; i < shAccs.Count;i++ )
                  {
                      if (shr.AccountId == shAccs[i].AccountId)
                      {
                          index = i;
                          break;
                      }
                  
                  }
                  if (index == -1)
                  {
                      ShahrieAccountsClass shAcc = new ShahrieAccountsClass();
                      shAcc.AccountId = shr.AccountId;
                      // The group keeps the school of the first entry seen for that account. Later
                      // entries for the same account only add their fee id.
                      shAcc.SchoolId = shr.SchoolId;
                      shAcc.ShahrieIds.Add(shr.OtherAccountId);
                      shAccs.Add(shAcc);
                  }
                  else
                  {
                      shAccs[index].ShahrieIds.Add(shr.OtherAccountId);
                  }
              }

              foreach (ShahrieAccountsClass shAcc in shAccs)
              {
                  long AmountTotal = 0;
                  foreach (long ShahrieOtherId in shAcc.ShahrieIds)
                  {
                      AmountTotal += shm.GetShahrieAmount(db, ShahrieOtherId, shAcc.SchoolId,
                      EduYearId);
                  }
                  AccountRemainClass ar = GetAccountRemain(db, shAcc.AccountId,
                      StudentDocTypes.DocType_SaveStudentDebtor, StudentDocTypes.DocType_SaveStudentDebtorEdit, EduYearId);
                  // The sign is mirrored against the student side: an income account is credited,
                  // so posted credits reduce the remainder and debit corrections raise it.
                  long AmountRemain = AmountTotal - ar.Creditor + ar.Debtor;
                  if (AmountRemain <= 0) continue;
                  STDocRowClass srow = new STDocRowClass();
                  srow.AccountId = shAcc.AccountId;
                  srow.BankAccountId = 0;
                  srow.ChequeSerialNo = 0;
                  srow.Creditor = AmountRemain;
                  srow.Debtor = 0;
                  srow.FishNo = "";
                  rows.Add(srow);
              }
              STDocClass doc = new STDocClass();
              doc.EduYearId = EduYearId;
              doc.Amount = TotalAmount;
              doc.Attachment = "";
              doc.DocType = StudentDocTypes.DocType_SaveStudentDebtor;
              doc.Title = StudentDocTypes.DocTitle_SaveStudentDebtor;
              doc.IssueDate = IssueDate;
              doc.Rows = rows;

              return doc;
        }


        /// <summary>
        /// Variant without a school filter or a posted-amount check. It posts each student's full
        /// expected debt and each income account's full fee total. It only selects students
        /// enrolled through StudentFiscalYears, not through Doreh.
        /// </summary>
        public STDocClass GetStudentsDebtorDoc(DBAccess db, 
            long IssueDate, long EduYearId)
        {
            db.ResetDB();
            db.TableName = "Student";
            db.Condition = "(ID IN(SELECT StudentId FROM StudentFiscalYears WHERE (EduYearId=" + EduYearId + ")))";
            DataTable StudentsTable = db.LoadRecords();
            if (db.IsEmptyTable(StudentsTable)) return null;
            long TotalAmount = 0;
            List<STDocRowClass> rows = new List<STDocRowClass>();
            List<STDocRowClass> OtherShahries = new List<STDocRowClass>();
            if (STVariables.VabastegiType == VabastegiTypes.Mojtama ||
                STVariables.VabastegiType == VabastegiTypes.MojtamaWithNazer)
            {
                db.ResetDB();
                db.TableName = "Account";
                db.Condition = "(ParentID=" + STVariables.DaramadShahrieAccountId + ")";
                DataTable shahrieTable = db.LoadRecords();
                foreach (DataRow shrow in shahrieTable.Rows)
                {
                    STDocRowClass shahrierow = new STDocRowClass();
                    shahrierow.AccountId = Convert.ToInt64(shrow["ID"].ToString());
                    shahrierow.SchoolId = Convert.ToInt64(shrow["SchoolId"].ToString());
                    shahrierow.BankAccountId = 0;
                    shahrierow.ChequeSerialNo = 0;
                    shahrierow.Creditor = 0;
                    shahrierow.Debtor = 0;
                    shahrierow.FishNo = "";
                    OtherShahries.Add(shahrierow);
                }
            }
            else
            {
                STDocRowClass shahrierow = new STDocRowClass();
                shahrierow.AccountId = STVariables.DaramadShahrieAccountId;
                shahrierow.BankAccountId = 0;
                shahrierow.ChequeSerialNo = 0;
                shahrierow.Creditor = 0;
                shahrierow.Debtor = 0;
                shahrierow.FishNo = "";
                OtherShahries.Add(shahrierow);
            }
            db.TableName = "OtherShahrie";
            db.SelectSql = "SELECT OtherShahrie.*, Account.SchoolId FROM OtherShahrie Inner Join Account ON OtherShahrie.AccountId=Account.Id";
            db.Condition = "";
            DataTable OtherShahrieTable = db.LoadRecords();
            if (!db.IsEmptyTable(OtherShahrieTable))
            {
                foreach (DataRow otherShrow in OtherShahrieTable.Rows)
                {
                    STDocRowClass shahrierow = new STDocRowClass();
                    shahrierow.AccountId = Convert.ToInt64(otherShrow["AccountId"].ToString());
                    shahrierow.BankAccountId = 0;
                    shahrierow.ChequeSerialNo = 0;
                    shahrierow.Creditor = 0;
                    shahrierow.Debtor = 0;
                    shahrierow.FishNo = "";
                    shahrierow.OtherAccountId = Convert.ToInt64(otherShrow["ID"].ToString());
                    shahrierow.SchoolId = Convert.ToInt64(otherShrow["SchoolId"].ToString());
                    OtherShahries.Add(shahrierow);
                }
 
            }
            db.SelectSql = "";
            frmProgress progress = frmProgress.ShowProgress(StudentsTable.Rows.Count, "در حال خواندن اطلاعات بدهي...");
            foreach (DataRow row in StudentsTable.Rows)
            {
                progress.Increase();
                long DebtorAccountId = Convert.ToInt64(row["DebtorAccountId"].ToString());
                long StudentId = Convert.ToInt64(row["ID"].ToString());
                long AmountTotalDebtor = shm.GetStudentAllDebtor(db, StudentId,
                    false, EduYearId);
                if (AmountTotalDebtor <= 0) continue;
                STDocRowClass srow = new STDocRowClass();
                srow.AccountId = DebtorAccountId;
                srow.BankAccountId = 0;
                srow.ChequeSerialNo = 0;
                srow.Creditor = 0;
                srow.Debtor = AmountTotalDebtor;
                srow.FishNo = "";
                rows.Add(srow);
                TotalAmount += srow.Debtor + srow.Creditor;
            }
            progress.Close();
            if (TotalAmount == 0) return null;
            //Other Shahries Creditor
            List<ShahrieAccountsClass> shAccs = new List<ShahrieAccountsClass>();
            foreach (STDocRowClass shr in OtherShahries)
            {
                int index = -1;
                for (int i = 0; i < shAccs.Count; i++)
                {
                    if (shr.AccountId == shAccs[i].AccountId)
                    {
                        index = i;
                        break;
                    }

                }
                if (index == -1)
                {
                    ShahrieAccountsClass shAcc = new ShahrieAccountsClass();
                    shAcc.AccountId = shr.AccountId;
                    shAcc.SchoolId = shr.SchoolId;
                    shAcc.ShahrieIds.Add(shr.OtherAccountId);
                    shAccs.Add(shAcc);
                }
                else
                {
                    shAccs[index].ShahrieIds.Add(shr.OtherAccountId);
                }
            }

            foreach (ShahrieAccountsClass shAcc in shAccs)
            {
                long AmountTotal = 0;
                foreach (long ShahrieOtherId in shAcc.ShahrieIds)
                {
                    AmountTotal += shm.GetShahrieAmount(db, ShahrieOtherId, shAcc.SchoolId,
                        EduYearId);
                }
                // Income accounts whose fee totals are zero or negative are skipped, so a fee
                // schedule with no amounts produces no zero rows.
                if (AmountTotal <= 0) continue;
                STDocRowClass srow = new STDocRowClass();
                srow.AccountId = shAcc.AccountId;
                srow.BankAccountId = 0;
                srow.ChequeSerialNo = 0;
                srow.Creditor = AmountTotal;
                srow.Debtor = 0;
                srow.FishNo = "";
                rows.Add(srow);
            }
            STDocClass doc = new STDocClass();
            doc.EduYearId = EduYearId;
            doc.Amount = TotalAmount;
            doc.Attachment = "";
            doc.DocType = StudentDocTypes.DocType_SaveStudentDebtor;
            doc.Title = StudentDocTypes.DocTitle_SaveStudentDebtor;
            doc.IssueDate = IssueDate;
            doc.Rows = rows;

            return doc;
        }
        /// <summary>
        /// Builds one voucher for all student payments on a date, either advance payments or
        /// ordinary payments, filtered by accounting type. Each payment credits the student
        /// account, and the bank, cash or petty-cash ids ride on the row for the counter side.
        /// </summary>
        public STDocClass GetStudentsPaymentDoc(DBAccess db,
          long PayDate,bool IsPishPardakht,int AccountingType)
        {
            db.Condition = "";
            db.OrderBy = "";
            db.TableName = "StudentPayments";
            string CondionStr = "(StudentPayments.PayDate=" + PayDate + ") AND" +
                "(StudentPayments.IsPishPardakht=" + (IsPishPardakht ? "1" : "0") + ")" +
                " AND" + "(StudentPayments.AccountingType=" + AccountingType + ")";
            db.SelectSql = "SELECT Student.ID, Student.DebtorAccountId, Student.CreditorAccountId, Student.FirstName, Student.LastName, "+ 
" StudentPayments.PayDate, StudentPayments.ExtraAmount, StudentPayments.FishNo, StudentPayments.Amount, StudentPayments.IsPishPardakht, "+ 
" StudentPayments.BankAccountId, StudentPayments.SandooghAccountId, StudentPayments.TankhahAccountId "+
" FROM Student INNER JOIN StudentPayments ON Student.ID = StudentPayments.StudentId " +
" WHERE " + CondionStr;

            DataTable Table = db.LoadRecords();
            if (db.IsEmptyTable(Table)) return null;
            long total = 0;
            long AccountID;
            List<STDocRowClass> allRows = new List<STDocRowClass>();
            STDocRowClass row;
            long Amount;
            foreach (DataRow datarow in Table.Rows)
            {
                AccountID=Convert.ToInt64(datarow["DebtorAccountId"].ToString());
                // Advance payments post against the student's creditor account, not the debtor
                // one. A student with no creditor account gets one created on the spot.
                if (IsPishPardakht)
                {
                    AccountID = Convert.ToInt64(datarow["CreditorAccountId"].ToString());
                    if (AccountID <= 0)
                    {
                        AccountID = this.CreateStudentCreditorAccountId(db,
                            Convert.ToInt64(datarow["ID"].ToString()));
                        // Once a creditor account is created, every other row of the same student
                        // in this batch is updated. Without this, a student with two payments that
                        // day would get a second account.
                        foreach (DataRow innerrow in Table.Rows)
                        {
                            if (innerrow["ID"].ToString().Equals(datarow["ID"].ToString()))
                            {
                                innerrow["CreditorAccountId"] = AccountID;
                            }
                        }
                   
                    }
                }
                Amount = Convert.ToInt64(datarow["Amount"].ToString());
                // Zero or negative amounts are skipped after the account step, so a creditor
                // account may still be created for a student whose payments are all skipped.
                if (Amount <= 0) continue;
                row=new STDocRowClass();
                row.AccountId = AccountID;
                row.BankAccountId = Convert.ToInt64(datarow["BankAccountId"].ToString());
                // Cash and petty-cash ids are optional columns. The nested checks guard against
                // DBNull, whose ToString is an empty string, before converting.
                if(datarow["SandooghAccountId"]!=null)
                    if(!datarow["SandooghAccountId"].ToString().Equals(""))
                row.SandooghAccountId = Convert.ToInt64(datarow["SandooghAccountId"].ToString());
                if(datarow["TankhahAccountId"]!=null)
                    if(!datarow["TankhahAccountId"].ToString().Equals(""))
                row.TankhahAccountId = Convert.ToInt64(datarow["TankhahAccountId"].ToString());
                row.ChequeSerialNo = 0;
                row.Creditor = Amount;
                row.Debtor = 0;
                row.FishNo = datarow["FishNo"].ToString();
                row.PayDate = Convert.ToInt64(datarow["PayDate"].ToString());
                allRows.Add(row);
                total += row.Debtor + row.Creditor;
            }
            if (total == 0) return null;
            STDocClass doc=null;
            int ItemsCount = 0;
            doc = new STDocClass();
            if (IsPishPardakht)
            {
                doc.DocType = StudentDocTypes.DocType_SaveStudentPishPardakht;
                doc.Title = StudentDocTypes.DocTitle_SaveStudentPishPardakht;
            }
            else
            {
                doc.DocType = StudentDocTypes.DocType_SaveStudentPayment;
                doc.Title = StudentDocTypes.DocTitle_SaveStudentPayment;

            }
            doc.IssueDate = PayDate;
            doc.Rows = new List<STDocRowClass>();
            foreach (STDocRowClass r in allRows)
            {
                doc.Amount += r.Creditor + r.Debtor;
                // The attachment count only counts bank-deposit rows (BankAccountId > 0). Cash and
                // petty-cash payments are not counted as attached slips.
                if (r.BankAccountId > 0) ItemsCount++;
                doc.Rows.Add(this.CopyRow(r));
            }
            if (ItemsCount > 0)
            {
                doc.Attachment = ItemsCount.ToString() + " مورد";
            }
            return doc;
 
        }
        /// <summary>
        /// Alternative payment voucher layout that builds both sides explicitly, instead of leaving
        /// the counter side to the caller through the row's bank and cash ids.
        /// </summary>
        public STDocClass GetStudentsPaymentWay2Doc(DBAccess db,
          long PayDate, bool IsPishDaryaft, int AccountingType)
        {
            db.Condition = "";
            db.OrderBy = "";
            db.TableName = "StudentPayments";
            string CondionStr = "(StudentPayments.PayDate=" + PayDate + ") AND" +
                "(StudentPayments.IsPishPardakht=" + (IsPishDaryaft ? "1" : "0") + ")"+
                " AND"+"(StudentPayments.AccountingType="+AccountingType+")";
            db.SelectSql = "SELECT Student.ID, Student.DebtorAccountId, Student.CreditorAccountId, Student.FirstName, Student.LastName, "+ 
                " StudentPayments.PayDate, StudentPayments.ExtraAmount, StudentPayments.FishNo, StudentPayments.Amount, Student.SchoolId As CurrentSchoolId, StudentPayments.IsPishPardakht, " + 
                " StudentPayments.BankAccountId, StudentPayments.ID As PayId, StudentPayments.SandooghAccountId, StudentPayments.TankhahAccountId  FROM Student INNER JOIN StudentPayments ON Student.ID = StudentPayments.StudentId " +
                " WHERE " + CondionStr;
            DataTable Table = db.LoadRecords();
            if (db.IsEmptyTable(Table)) return null;
            long total = 0;
            long AccountID;
            long StudentId;
            STDocRowClass row=null;
            long Amount;
            if (IsPishDaryaft)
            {
                List<STDocRowClass> DebtorRows = new List<STDocRowClass>();
                int ItemsCount = 0;
                foreach (DataRow datarow in Table.Rows)
                {
                    // The receiving account is chosen by priority: bank first, then cash box, then
                    // petty cash. A zero id means "not used" at each step.
                    AccountID = Convert.ToInt64(datarow["BankAccountId"].ToString());
                    if (AccountID <= 0)
                    {
                        if (datarow["SandooghAccountId"] != null)
                            if (!datarow["SandooghAccountId"].ToString().Equals(""))
                                AccountID = Convert.ToInt64(datarow["SandooghAccountId"].ToString());
                        if (AccountID <= 0)
                            AccountID = Convert.ToInt64(datarow["TankhahAccountId"].ToString());
                    }
                    bool alreadyexist = false;
                    // Receipts into the same bank, cash or petty-cash account are merged into one
                    // debit row. Each slip number is kept in FishNos with its own amount.
                    foreach (STDocRowClass r in DebtorRows)
                    {
                        if (r.AccountId == AccountID)
                        {
                            alreadyexist = true;
                            row = r;
                            break;
                        }
                    }
                    if (!alreadyexist)
                    {
                        row = new STDocRowClass();
                        row.AccountId = AccountID;
                    }
                    row.Debtor += Convert.ToInt64(datarow["Amount"].ToString());
                    // FishNo on a merged row is overwritten by the last payment read. The per-slip
                    // detail is only kept in FishNos.
                    row.FishNo = datarow["FishNo"].ToString();
                    if (!row.FishNo.Equals(""))
                    {
                        row.FishNos.Add(new FishClass(row.FishNo, Convert.ToInt64(datarow["Amount"].ToString())));
                        ItemsCount++;
                    }
                    if (!alreadyexist)
                    {
                        DebtorRows.Add(row);
                    }
                    // Only this payment's amount is added, so total matches the merged debit rows.
                    // Example: 100 then 50 into one bank gives total 150, as the debit row holds.
                    total += Convert.ToInt64(datarow["Amount"].ToString());
                }
                //Insert Creditor Rows
                foreach (DataRow datarow in Table.Rows)
                {
                    AccountID = Convert.ToInt64(datarow["CreditorAccountId"].ToString());
                    // Advance receipts are credited to the student's creditor account, created on
                    // demand and propagated to the student's other rows, as in
                    // GetStudentsPaymentDoc.
                    if (AccountID <= 0)
                    {
                        AccountID = this.CreateStudentCreditorAccountId(db,
                            Convert.ToInt64(datarow["ID"].ToString()));
                        foreach(DataRow innerrow in Table.Rows)
                        {
                            if(innerrow["ID"].ToString().Equals(datarow["ID"].ToString()))
                            {
                                innerrow["CreditorAccountId"] = AccountID;
                            }
                         }
                    }
                    StudentId = Convert.ToInt64(datarow["ID"].ToString());
                    Amount = Convert.ToInt64(datarow["Amount"].ToString());
                    if (Amount <= 0) continue;
                    row = new STDocRowClass();
                    row.AccountId = AccountID;
                    row.Creditor = Amount;
                    row.Debtor = 0;
                    DebtorRows.Add(row);
                }
                if (total == 0) return null;
                // Build Document

                STDocClass doc = null;
                doc = new STDocClass();
                doc.DocType = StudentDocTypes.DocType_SaveStudentPishPardakht;
                doc.Title = StudentDocTypes.DocTitle_SaveStudentPishPardakht;
                doc.IssueDate = PayDate;
                doc.Rows = new List<STDocRowClass>();
                doc.Amount = total;
                // Replaces the empty list assigned just above, so the rows are the merged debit
                // rows followed by one credit row per payment.
                doc.Rows = DebtorRows;
                if (ItemsCount > 0)
                {
                    doc.Attachment = ItemsCount.ToString() + " مورد";
                }
                return doc;
 

            }
            else
            {
                List<STDocRowClass> DebtorRows = new List<STDocRowClass>();
                List<STDocRowClass> StudentRows = new List<STDocRowClass>();
                List<STDocRowClass> DaramadRows = new List<STDocRowClass>();
                List<STDocRowClass> CreditorRows = new List<STDocRowClass>();
                db.ResetDB();
                // For an ordinary payment, the voucher first reverses the accrual: the student
                // debtor account is debited per payment, and income is credited further down.
                foreach (DataRow datarow in Table.Rows)
                {
                    AccountID = Convert.ToInt64(datarow["DebtorAccountId"].ToString());
                    Amount = Convert.ToInt64(datarow["Amount"].ToString());
                    if (Amount <= 0) continue;
                    row = new STDocRowClass();
                    row.AccountId = AccountID;
                    row.Debtor = Amount;
                    DebtorRows.Add(row);
                    total += row.Debtor + row.Creditor;
                }
                foreach (DataRow datarow in Table.Rows)
                {
                    long studentId = Convert.ToInt64(datarow["ID"].ToString());
                    long CurrentSchoolId = Convert.ToInt64(datarow["CurrentSchoolId"].ToString());
                    long AmountStudent = Convert.ToInt64(datarow["Amount"].ToString());
                    db.ResetDB();
                    long PayId = Convert.ToInt64(datarow["PayId"].ToString());
                    // The RIGHT JOIN keeps payment-to-fee links whose fee row is missing. For
                    // those, AccountId comes back empty and the row falls back to the school's
                    // tuition income account.
                    string sqlstr = "SELECT StudentShahriePaymented.OtherShahrieId, StudentShahriePaymented.Amount, OtherShahrie.AccountId, StudentShahriePaymented.StudentID " +
                        " FROM OtherShahrie RIGHT JOIN StudentShahriePaymented ON OtherShahrie.ID = StudentShahriePaymented.OtherShahrieId " +
                        " WHERE (StudentShahriePaymented.StudentPaymentID=" + PayId + ")";
                    db.SelectSql = sqlstr;
                    DataTable dt = db.LoadRecords();
                    long tempSum = 0;
                    foreach (DataRow drow in dt.Rows)
                    {
                        AccountID = 0;
                        if (drow["AccountId"] != null)
                            if (!drow["AccountId"].ToString().Equals(""))
                                AccountID = Convert.ToInt64(drow["AccountId"].ToString());
                        // A link with no resolvable income account is credited to the school's
                        // tuition income sub-account.
                        if (AccountID <= 0) AccountID = CF.GetSubSchoolAccountID(db, STVariables.DaramadShahrieAccountId, CurrentSchoolId);
                        bool alreadyexist = false;
                        foreach (STDocRowClass r in DaramadRows)
                        {
                            if (r.AccountId == AccountID)
                            {
                                alreadyexist = true;
                                row = r;
                                break;
                            }
                        }
                        if (!alreadyexist)
                        {
                            row = new STDocRowClass();
                            row.AccountId = AccountID;
                        }
                        row.Creditor += Convert.ToInt64(drow["Amount"].ToString());
                        tempSum += Convert.ToInt64(drow["Amount"].ToString());
                        if (!alreadyexist)
                        {
                            DaramadRows.Add(row);
                        }
                    }
                    // Any part of the payment not matched to fee links is credited to the school's
                    // tuition income. Example: payment 1000 with links of 600 gives 400 more on
                    // tuition income. Links above the payment give a negative top-up.
                    if (tempSum != AmountStudent)
                    {
                        AccountID = CF.GetSubSchoolAccountID(db, STVariables.DaramadShahrieAccountId, CurrentSchoolId);
                        bool alreadyexist = false;
                        foreach (STDocRowClass r in DaramadRows)
                        {
                            if (r.AccountId == AccountID)
                            {
                                alreadyexist = true;
                                row = r;
                                break;
                            }
                        }
                        if (!alreadyexist)
                        {
                            row = new STDocRowClass();
                            row.AccountId = AccountID;
                        }
                        row.Creditor += AmountStudent - tempSum;
                        if (!alreadyexist)
                        {
                            DaramadRows.Add(row);
                        }
                    }
                }

                // Second pair of legs: the receiving account is debited, merged by account as in
                // the advance branch. The student debtor account is then credited. Total gathers
                // the receiving side as well, adding each payment's amount once.
                int ItemsCount = 0;
                foreach (DataRow datarow in Table.Rows)
                {
                    StudentId = Convert.ToInt64(datarow["ID"].ToString());
                    Amount = Convert.ToInt64(datarow["Amount"].ToString());
                    if (Amount <= 0) continue;
                    AccountID = Convert.ToInt64(datarow["BankAccountId"].ToString());
                    if (AccountID <= 0)
                    {
                        if (datarow["SandooghAccountId"] != null)
                            if (!datarow["SandooghAccountId"].ToString().Equals(""))
                                AccountID = Convert.ToInt64(datarow["SandooghAccountId"].ToString());
                        if (AccountID <= 0)
                            AccountID = Convert.ToInt64(datarow["TankhahAccountId"].ToString());
                    }
                    bool alreadyexist = false;
                    foreach (STDocRowClass r in StudentRows)
                    {
                        if (r.AccountId == AccountID)
                        {
                            alreadyexist = true;
                            row = r;
                            break;
                        }
                    }
                    if (!alreadyexist)
                    {
                        row = new STDocRowClass();
                        row.AccountId = AccountID;
                    }
                    row.Debtor += Convert.ToInt64(datarow["Amount"].ToString());
                    row.FishNo = datarow["FishNo"].ToString();

                    if (!row.FishNo.Equals(""))
                    {
                        row.FishNos.Add(new FishClass(row.FishNo, Convert.ToInt64(datarow["Amount"].ToString())));
                        ItemsCount++;
                    }
                    if (!alreadyexist)
                    {
                        StudentRows.Add(row);
                    }
                    total += Amount;
                }
                foreach (DataRow datarow in Table.Rows)
                {
                    // StudentId here actually holds the debtor account id, which is then used as
                    // the row's account.
                    StudentId = Convert.ToInt64(datarow["DebtorAccountId"].ToString());
                    Amount = Convert.ToInt64(datarow["Amount"].ToString());
                    if (Amount <= 0) continue;
                    row = new STDocRowClass();
                    row.AccountId = StudentId;
                    row.Creditor = Amount;
                    CreditorRows.Add(row);
                }
                STDocClass doc = null;
                doc = new STDocClass();
                doc.DocType = StudentDocTypes.DocType_SaveStudentPayment;
                doc.Title = StudentDocTypes.DocTitle_SaveStudentPayment;
                doc.IssueDate = PayDate;
                doc.Rows = new List<STDocRowClass>();
                doc.Amount = total;
                if (ItemsCount > 0)
                {
                    doc.Attachment = ItemsCount.ToString() + " مورد";
                }
                doc.Rows = new List<STDocRowClass>();
                // Row order is fixed: student debits, income credits, receiving debits, student
                // credits. Each adjacent pair balances by itself when the fee links match the
                // payment.
                doc.Rows.AddRange(DebtorRows);
                doc.Rows.AddRange(DaramadRows);
                doc.Rows.AddRange(StudentRows);
                doc.Rows.AddRange(CreditorRows);
                return doc;
            }
 
        }
        /// <summary>
        /// Builds one voucher for all specific (non-tuition) student payments on a date. Each
        /// payment credits the student debtor account, and the bank id is carried on the row.
        /// </summary>
        public STDocClass GetStudentsSpecificPaymentDoc(DBAccess db,
          long PayDate)
        {
            db.Condition = "";
            db.OrderBy = "";
            db.TableName = "StudentSpecificPayments";
            string CondionStr = "(StudentSpecificPayments.PayDate=" + PayDate + ")";
            db.SelectSql = "SELECT Student.ID, Student.DebtorAccountId, Student.FirstName, Student.LastName, " +
 " StudentSpecificPayments.PayDate, StudentSpecificPayments.FishNo, StudentSpecificPayments.Amount, " +
 " StudentSpecificPayments.BankAccountId " +
 " FROM Student INNER JOIN StudentSpecificPayments ON Student.ID = StudentSpecificPayments.StudentId " +
 " WHERE " + CondionStr;
            DataTable Table = db.LoadRecords();
            if (db.IsEmptyTable(Table)) return null;
            long total = 0;
            long AccountID;
            long StudentId;
            List<STDocRowClass> allRows = new List<STDocRowClass>();
            STDocRowClass row;
            long Amount;
            foreach (DataRow datarow in Table.Rows)
            {
                AccountID = Convert.ToInt64(datarow["DebtorAccountId"].ToString());
                StudentId = Convert.ToInt64(datarow["ID"].ToString());
                Amount = Convert.ToInt64(datarow["Amount"].ToString());
                if (Amount <= 0) continue;
                row = new STDocRowClass();
                row.AccountId = AccountID;
                row.BankAccountId = Convert.ToInt64(datarow["BankAccountId"].ToString());
                row.ChequeSerialNo = 0;
                row.Creditor = Amount;
                row.Debtor = 0;
                row.FishNo = datarow["FishNo"].ToString();
                row.PayDate = Convert.ToInt64(datarow["PayDate"].ToString());
                allRows.Add(row);
                total += row.Debtor + row.Creditor;
            }
            if (total == 0) return null;
            STDocClass doc = null;
            int ItemsCount = 0;
            doc = new STDocClass();
            doc.DocType = StudentDocTypes.DocType_SaveStudentSpecificPayment;
            doc.Title = StudentDocTypes.DocTitle_SaveStudentSpecificPayment;
            doc.IssueDate = PayDate;
            doc.Rows = new List<STDocRowClass>();
            foreach (STDocRowClass r in allRows)
            {
                doc.Amount += r.Creditor + r.Debtor;
                if (r.BankAccountId > 0) ItemsCount++;
                doc.Rows.Add(this.CopyRow(r));
            }
            if (ItemsCount > 0)
            {
                doc.Attachment = ItemsCount.ToString() + " مورد";
            }
            return doc;

        }

        /// <summary>
        /// Reports whether any student has rebate not yet posted. Rebate credits the student, so
        /// posted credits reduce the remainder and debits raise it. Example: rebate 500, posted
        /// credit 300 gives 200.
        /// </summary>
        public bool ExistStudentsRebatesDoc(DBAccess db, long IssueDate, long EduYearId)
        {
            db.ResetDB();
            db.TableName = "Student";
            db.Condition = "((ID IN(SELECT StudentId FROM StudentFiscalYears WHERE (EduYearId=" + EduYearId + ")))"
                + "OR(ID IN(SELECT StudentId FROM DorehStudents WHERE DorehId IN" +
                "(SELECT ID FROM Doreh WHERE FiscalYearId=" + EduYearId + "))))";
            DataTable StudentsTable = db.LoadRecords();
            if (db.IsEmptyTable(StudentsTable)) return false;
            long DebtorAccountId;
            long StudentId;
            AccountRemainClass ar;
            long AmountTotal;
            long AmountRemain;
            List<STDocRowClass> rows = new List<STDocRowClass>();
            frmProgress progress = frmProgress.ShowProgress(StudentsTable.Rows.Count, "در حال خواندن اطلاعات تخفيف...");
            foreach (DataRow row in StudentsTable.Rows)
            {
                progress.Increase();
                DebtorAccountId = Convert.ToInt64(row["DebtorAccountId"].ToString());
                StudentId = Convert.ToInt64(row["ID"].ToString());
                ar = GetAccountRemain(db, DebtorAccountId,
  StudentDocTypes.DocType_SaveStudentRebate, StudentDocTypes.DocType_SaveStudentRebateEdit, EduYearId);
                AmountTotal = shm.GetStudentRebateSum(db, StudentId, EduYearId, false);
                AmountRemain = AmountTotal - ar.Creditor + ar.Debtor;

                if (AmountRemain > 0)
                {
                    progress.Close();
                    return true;
                }
            }
            progress.Close();
            return false;
        }

        /// <summary>
        /// Builds the rebate voucher for one school. Each student's unposted rebate is credited to
        /// the student debtor account. No debit row is produced here, so the counter side is left
        /// to the caller.
        /// </summary>
        public STDocClass GetStudentsRebatesDoc(DBAccess db, 
            long IssueDate, long EduYearId, long SchoolId)
        {
            db.ResetDB();
            db.TableName = "Student";
            db.Condition = "(Student.SchoolId=" + SchoolId + ")";
               db.Condition = db.Condition + "AND(" + "(ID IN(SELECT StudentId FROM StudentFiscalYears WHERE (EduYearId=" + EduYearId + ")))"
                + "OR(ID IN(SELECT StudentId FROM DorehStudents WHERE DorehId IN" +
                "(SELECT ID FROM Doreh WHERE FiscalYearId=" + EduYearId + "))))";
             
            DataTable StudentsTable=db.LoadRecords();
            if (db.IsEmptyTable(StudentsTable)) return null;
              long TotalAmount = 0;
              List<STDocRowClass> rows = new List<STDocRowClass>();
                frmProgress progress = frmProgress.ShowProgress(StudentsTable.Rows.Count, "در حال خواندن اطلاعات تخفيف...");
              foreach (DataRow row in StudentsTable.Rows)
              {
                  progress.Increase();
                  long DebtorAccountId = Convert.ToInt64(row["DebtorAccountId"].ToString());
                  long StudentId = Convert.ToInt64(row["ID"].ToString());
                  AccountRemainClass ar = GetAccountRemain(db, DebtorAccountId,
        StudentDocTypes.DocType_SaveStudentRebate, StudentDocTypes.DocType_SaveStudentRebateEdit, EduYearId);

                  long AmountTotal = shm.GetStudentRebateSum(db, StudentId,
                      EduYearId, false);
                  long AmountRemain = AmountTotal - ar.Creditor + ar.Debtor;

                  if (AmountRemain <= 0) continue;
                  STDocRowClass srow = new STDocRowClass();
                  srow.AccountId = DebtorAccountId;
                  srow.BankAccountId = 0;
                  srow.ChequeSerialNo = 0;
                  srow.Creditor = AmountRemain;
                  srow.Debtor = 0;
                  srow.FishNo = "";
                  rows.Add(srow);
                  TotalAmount += srow.Debtor + srow.Creditor;
              }
              progress.Close();
              if (TotalAmount == 0) return null;
              STDocClass doc = new STDocClass();
              doc.EduYearId = EduYearId;
              doc.Amount = TotalAmount;
              doc.Attachment = "";
              doc.DocType = StudentDocTypes.DocType_SaveStudentRebate;
              doc.Title = StudentDocTypes.DocTitle_SaveStudentRebate;
              doc.IssueDate = IssueDate;
              doc.Rows = rows;

              return doc;
        }
        /// <summary>
        /// Builds a voucher for received cheques. Each cheque credits the student account: the
        /// creditor account for advance cheques (created on demand), otherwise the debtor account.
        /// </summary>
        public STDocClass GetStudentChequeDos(DBAccess db,
            long ChequeId, long IssueDate,bool IsPishDaryaft)
        {
            db.OrderBy = "";
            db.TableName = "StudentCheques";
            string CondionStr = "";
            // With integrated cheque vouchers, all cheques taken on the date are posted together.
            // Otherwise only the given cheque is posted.
            if (STVariables.IntegrateSaveStudentChequesDocs)
            {
                CondionStr = "(StudentCheques.TakeDate=" + IssueDate + ")";
            }
            else
            {
                CondionStr = "(StudentCheques.ID=" + ChequeId + ")";
            }
            CondionStr = CondionStr + "AND(StudentCheques.IsPishPardakht=" + (IsPishDaryaft ? "1" : "0") + ")";
            db.SelectSql = "SELECT Student.ID, Student.DebtorAccountId, Student.CreditorAccountId, " +
                " StudentCheques.TakeDate, StudentCheques.ExtraAmount, StudentCheques.Amount, Student.SchoolId As CurrentSchoolId, StudentCheques.IsPishPardakht " +
                " FROM Student INNER JOIN StudentCheques ON Student.ID = StudentCheques.StudentId " +
                " WHERE " + CondionStr;
            DataTable Table = db.LoadRecords();
            if (db.IsEmptyTable(Table)) return null;
            long total = 0;
            long AccountID;
            List<STDocRowClass> allRows = new List<STDocRowClass>();
            STDocRowClass row;
            long Amount;
            foreach (DataRow datarow in Table.Rows)
            {
                AccountID = Convert.ToInt64(datarow["DebtorAccountId"].ToString());
                if (IsPishDaryaft)
                {
                    AccountID = Convert.ToInt64(datarow["CreditorAccountId"].ToString());
                    if (AccountID <= 0)
                    {
                        AccountID = this.CreateStudentCreditorAccountId(db,
                            Convert.ToInt64(datarow["ID"].ToString()));
                        foreach (DataRow innerrow in Table.Rows)
                        {
                            if (innerrow["ID"].ToString().Equals(datarow["ID"].ToString()))
                            {
                                innerrow["CreditorAccountId"] = AccountID;
                            }
                        }
                        // Both the propagation loop and this line write the new account id back,
                        // so later rows of the same student reuse it.
                        datarow["CreditorAccountId"] = AccountID;

                    }
                }
                Amount = Convert.ToInt64(datarow["Amount"].ToString());
                if (Amount <= 0) continue;
                row = new STDocRowClass();
                row.AccountId = AccountID;
                row.BankAccountId = 0;
                row.ChequeSerialNo = 0;
                row.Creditor = Amount;
                row.Debtor = 0;
                row.FishNo = ""; 
                row.PayDate = Convert.ToInt64(datarow["TakeDate"].ToString());
                row.SchoolId = Convert.ToInt64(datarow["CurrentSchoolId"].ToString());
                allRows.Add(row);
                total += row.Debtor + row.Creditor;
            }
            if (total == 0) return null;
            STDocClass doc = null;
            doc = new STDocClass();
            doc.Attachment = "";
            if (IsPishDaryaft)
            {
                doc.DocType = StudentDocTypes.DocType_SaveStudentChequesPishPardakht;
                doc.Title = StudentDocTypes.DocTitle_SaveStudentChequesPishPardakht;
            }
            else
            {
                doc.DocType = StudentDocTypes.DocType_SaveStudentCheques;
                doc.Title = StudentDocTypes.DocTitle_SaveStudentCheques;
            }
            // The issue date comes from the first cheque's TakeDate, not from the IssueDate
            // argument. The two differ when a single cheque is posted by id.
            doc.IssueDate = allRows[0].PayDate;
            doc.Rows = new List<STDocRowClass>();
            foreach (STDocRowClass r in allRows)
            {
                doc.Amount += r.Creditor + r.Debtor;
                doc.Rows.Add(this.CopyRow(r));
            }

            return doc;
 
        }
        /// <summary>
        /// Alternative cheque voucher layout with both sides built. Advance cheques debit the
        /// school's notes-receivable account and credit the student creditor account. Ordinary
        /// cheques reverse the accrual against income, then move the amount into notes receivable.
        /// </summary>
        public STDocClass GetStudentChequeWay2Dos(DBAccess db,
            long ChequeId, long IssueDate, bool IsPishPardakht)
        {
            db.OrderBy = "";
            db.TableName = "StudentCheques";
            string CondionStr = "";
            if (STVariables.IntegrateSaveStudentChequesDocs)
            {
                CondionStr = "(StudentCheques.TakeDate=" + IssueDate + ")";
            }
            else
            {
                CondionStr = "(StudentCheques.ID=" + ChequeId + ")";
            }
            CondionStr = CondionStr + "AND(StudentCheques.IsPishPardakht=" + (IsPishPardakht ? "1" : "0") + ")";
            db.SelectSql = "SELECT Student.ID, Student.DebtorAccountId, Student.CreditorAccountId, StudentCheques.Id As PayId, " +
                " StudentCheques.TakeDate, StudentCheques.ExtraAmount, StudentCheques.Amount, Student.SchoolId As CurrentSchoolId, StudentCheques.IsPishPardakht " +
                " FROM Student INNER JOIN StudentCheques ON Student.ID = StudentCheques.StudentId " +
                " WHERE " + CondionStr;
            DataTable Table = db.LoadRecords();
            if (db.IsEmptyTable(Table)) return null;
            long total = 0;
            long AccountID;
            // This variable holds the first cheque's TakeDate and is used only as the voucher's
            // issue date.
            long StudentId=Convert.ToInt64(Table.Rows[0]["TakeDate"].ToString());
            List<STDocRowClass> allRows = new List<STDocRowClass>();
            STDocRowClass row=null;
            long Amount;
            if (IsPishPardakht)
            {
                foreach (DataRow datarow in Table.Rows)
                {
                    AccountID = CF.GetSubSchoolAccountID(db, STVariables.AsnadDayaftaniAccountId,
                                Convert.ToInt64(datarow["CurrentSchoolId"].ToString())); 
                    Amount = Convert.ToInt64(datarow["Amount"].ToString());
                    if (Amount <= 0) continue;
                    row = new STDocRowClass();
                    row.AccountId = AccountID;
                    row.Debtor = Amount;
                    allRows.Add(row);
                    total += row.Debtor + row.Creditor;
                }

                foreach (DataRow datarow in Table.Rows)
                {
                    AccountID = Convert.ToInt64(datarow["CreditorAccountId"].ToString());
                    if (AccountID <= 0)
                    {
                        AccountID = this.CreateStudentCreditorAccountId(db,
                            Convert.ToInt64(datarow["ID"].ToString()));
                        foreach (DataRow innerrow in Table.Rows)
                        {
                            if (innerrow["ID"].ToString().Equals(datarow["ID"].ToString()))
                            {
                                innerrow["CreditorAccountId"] = AccountID;
                            }
                        }
                        datarow["CreditorAccountId"] = AccountID;

                    }
                    Amount = Convert.ToInt64(datarow["Amount"].ToString());
                    if (Amount <= 0) continue;
                    row = new STDocRowClass();
                    row.AccountId = AccountID;
                    row.Creditor = Amount;
                    allRows.Add(row);
                }
                // An advance voucher with no positive cheque amounts yields null, even if creditor
                // accounts were created on the way.
                if (total == 0) return null;
                STDocClass doc = null;
                doc = new STDocClass();
                doc.Attachment = "";
                doc.DocType = StudentDocTypes.DocType_SaveStudentChequesPishPardakht;
                doc.Title = StudentDocTypes.DocTitle_SaveStudentChequesPishPardakht;
                doc.IssueDate = StudentId;
                doc.Rows = allRows;
                doc.Amount = total;
                return doc;
            }
            else
            {
                List<STDocRowClass> DebtorRows = new List<STDocRowClass>();
                List<STDocRowClass> AmountRows = new List<STDocRowClass>();
                List<STDocRowClass> AsnadRows = new List<STDocRowClass>();
                List<STDocRowClass> CreditorRows = new List<STDocRowClass>();
                db.ResetDB();
                foreach (DataRow datarow in Table.Rows)
                {
                    AccountID = Convert.ToInt64(datarow["DebtorAccountId"].ToString());
                    Amount = Convert.ToInt64(datarow["Amount"].ToString());
                    if (Amount <= 0) continue;
                    row = new STDocRowClass();
                    row.AccountId = AccountID;
                    row.Debtor = Amount;
                    DebtorRows.Add(row);
                    total += row.Debtor + row.Creditor;
                }
                foreach (DataRow datarow in Table.Rows)
                {
                    long studentId = Convert.ToInt64(datarow["ID"].ToString());
                    long CurrentSchoolId = Convert.ToInt64(datarow["CurrentSchoolId"].ToString());
                    long AmountStudent = Convert.ToInt64(datarow["Amount"].ToString());
                    db.ResetDB();
                    long PayId = Convert.ToInt64(datarow["PayId"].ToString());
                    string sqlstr = "SELECT StudentShahriePaymented.OtherShahrieId, StudentShahriePaymented.Amount, OtherShahrie.AccountId " +
                        " FROM OtherShahrie RIGHT JOIN StudentShahriePaymented ON OtherShahrie.ID = StudentShahriePaymented.OtherShahrieId " +
                        " WHERE (StudentShahriePaymented.StudentChequeID=" + PayId + ")";
                    db.SelectSql = sqlstr;
                    DataTable dt = db.LoadRecords();
                    long tempSum = 0;
                    foreach (DataRow drow in dt.Rows)
                    {
                        AccountID =0;
                        if(drow["AccountId"]!=null)
                            if(!drow["AccountId"].ToString().Equals(""))
                        AccountID = Convert.ToInt64(drow["AccountId"].ToString());
                        if (AccountID <= 0) AccountID = CF.GetSubSchoolAccountID(db, STVariables.DaramadShahrieAccountId, CurrentSchoolId);
                        bool alreadyexist = false;
                        STDocRowClass temprow = null;
                        foreach (STDocRowClass r in AmountRows)
                        {
                            if (r.AccountId == AccountID)
                            {
                                alreadyexist = true;
                                temprow = r;
                                break;
                            }
                        }
                        if (!alreadyexist)
                        {
                            temprow = new STDocRowClass();
                            temprow.AccountId = AccountID;
                        }
                        temprow.Creditor += Convert.ToInt64(drow["Amount"].ToString());
                        tempSum += Convert.ToInt64(drow["Amount"].ToString());
                        if (!alreadyexist)
                        {
                            AmountRows.Add(temprow);
                        }
                    }
                    // The portion not matched to fee links goes to the school's tuition income, as
                    // in the payment voucher. Example: cheque 800 with links of 500 gives 300 on
                    // tuition income.
                    if (tempSum != AmountStudent)
                    {
                        AccountID = CF.GetSubSchoolAccountID(db, STVariables.DaramadShahrieAccountId, CurrentSchoolId);
                        bool alreadyexist = false;
                        STDocRowClass tempRow = null;

                        foreach (STDocRowClass r in AmountRows)
                        {
                            if (r.AccountId == AccountID)
                            {
                                alreadyexist = true;
                                tempRow = r;
                                break;
                            }
                        }
                        if (!alreadyexist)
                        {
                            tempRow = new STDocRowClass();
                            tempRow.AccountId = AccountID;
                        }
                        tempRow.Creditor += AmountStudent - tempSum;
                        if (!alreadyexist)
                        {
                            AmountRows.Add(tempRow);
                        }
                    }
                }
                // Notes-receivable debits are one row per cheque, not merged by account, unlike
                // the income rows.
                foreach (DataRow datarow in Table.Rows)
                {
                    Amount = Convert.ToInt64(datarow["Amount"].ToString());
                    if (Amount <= 0) continue;
                    AccountID = CF.GetSubSchoolAccountID(db, STVariables.AsnadDayaftaniAccountId,
                               Convert.ToInt64(datarow["CurrentSchoolId"].ToString()));
                    STDocRowClass tempRow = new STDocRowClass();
                    tempRow.AccountId = AccountID;
                    tempRow.Debtor += Convert.ToInt64(datarow["Amount"].ToString());
                    AsnadRows.Add(tempRow);
                    total += tempRow.Debtor + tempRow.Creditor;
                }
                foreach (DataRow datarow in Table.Rows)
                {
                    AccountID = Convert.ToInt64(datarow["DebtorAccountId"].ToString());
                    Amount = Convert.ToInt64(datarow["Amount"].ToString());
                    if (Amount <= 0) continue;
                    row = new STDocRowClass();
                    row.AccountId = AccountID;
                    row.Creditor = Amount;
                    CreditorRows.Add(row);
                }
                STDocClass doc = null;
                doc = new STDocClass();
                doc.Attachment = "";
                doc.DocType = StudentDocTypes.DocType_SaveStudentCheques;
                doc.Title = StudentDocTypes.DocTitle_SaveStudentCheques;
                doc.IssueDate = StudentId;
                doc.Amount = total;
                doc.Rows = new List<STDocRowClass>();
                doc.Rows.AddRange(DebtorRows);
                doc.Rows.AddRange(AmountRows);
                doc.Rows.AddRange(AsnadRows);
                doc.Rows.AddRange(CreditorRows);
                return doc;
            }
        }
        /// <summary>
        /// Builds the voucher for cleared cheques. Every row gets AccountId -1 and carries the
        /// bank, cash or petty-cash id, so the caller resolves the actual accounts. A ChequeId of
        /// zero or less switches to every cheque cleared on PassDate.
        /// </summary>
        public STDocClass GetStudentChequePassedDoc(DBAccess db,
           long ChequeId, long PassDate)
        {
            db.Condition = "";
            db.OrderBy = "";
            db.TableName = "StudentCheques";
            string CondionStr = "";
            if (STVariables.IntegrateSaveStudentChequesDocs || ChequeId<=0)
            {
                CondionStr = "(StudentCheques.PassDate=" + PassDate + ")";
            }
            else
            {
                CondionStr = "(StudentCheques.ID=" + ChequeId + ")";
            }
            db.SelectSql = "SELECT StudentCheques.*, Student.SchoolId AS CurrentSchoolId" +
                " FROM Student INNER JOIN " +
                " StudentCheques ON Student.ID = StudentCheques.StudentId " +
                "  WHERE " + CondionStr;
            DataTable Table = db.LoadRecords();
            if (db.IsEmptyTable(Table)) return null;
            long total = 0;
            List<STDocRowClass> allRows = new List<STDocRowClass>();
            STDocRowClass row;
            long Amount;
            foreach (DataRow datarow in Table.Rows)
            {
                Amount = Convert.ToInt64(datarow["Amount"].ToString());
                if (Amount <= 0) continue;
                row = new STDocRowClass();
                row.AccountId = -1;
                if (datarow["BankAccountId"] != null)
                    if (!datarow["BankAccountId"].ToString().Equals(""))
                {
                    row.BankAccountId = Convert.ToInt64(datarow["BankAccountId"].ToString());
                }
                if (datarow["SandooghAccountId"] != null)
                    if (!datarow["SandooghAccountId"].ToString().Equals(""))
                {
                    row.SandooghAccountId = Convert.ToInt64(datarow["SandooghAccountId"].ToString());
                }
                if (datarow["TankhahAccountId"] != null)
                    if (!datarow["TankhahAccountId"].ToString().Equals(""))
                {
                    row.TankhahAccountId = Convert.ToInt64(datarow["TankhahAccountId"].ToString());
                }
                // A slip number is only taken when the cheque cleared into a bank account.
                if (row.BankAccountId > 0)
                {
                    if (datarow["FishNo"] != null)
                    {
                        row.FishNo = datarow["FishNo"].ToString();
                    }
                }
                row.ChequeSerialNo = 0;
                row.Creditor = Amount;
                row.Debtor = 0;
                row.PayDate = Convert.ToInt64(datarow["PassDate"].ToString());
                row.SchoolId = Convert.ToInt64(datarow["CurrentSchoolId"].ToString());
                allRows.Add(row);
                total += row.Debtor + row.Creditor;
            }
            if (total == 0) return null;
            STDocClass doc = null;
            doc = new STDocClass();
            doc.DocType = StudentDocTypes.DocType_SaveStudentChequesPassed;
            doc.Title = StudentDocTypes.DocTitle_SaveStudentChequesPassed;
            // The title names only the first row's slip number, even when several cheques are
            // posted together.
            if(!allRows[0].FishNo.Equals(""))
            doc.Title = doc.Title + "- " + "فيش شماره " + allRows[0].FishNo;
            doc.IssueDate = allRows[0].PayDate;
            doc.Rows = new List<STDocRowClass>();
            int ItemsCount = 0;
            foreach (STDocRowClass r in allRows)
            {
                doc.Amount += r.Creditor + r.Debtor;
                if (r.BankAccountId > 0) ItemsCount++;
                doc.Rows.Add(this.CopyRow(r));
            }
            if (ItemsCount > 0)
            {
                doc.Attachment = ItemsCount.ToString() + " مورد";
            }
            return doc;
 
        }


        /// <summary>
        /// Builds the voucher for one cleared tuition instalment: a single credit row on the
        /// student debtor account, carrying the receiving account ids for the caller.
        /// </summary>
        public STDocClass GetStudentGhestPassedDoc(DBAccess db,
         long GhestId)
        {
            db.Condition = "";
            db.OrderBy = "";
            db.TableName = "StudentShahrieAghsat";
            string CondionStr = "(StudentShahrieAghsat.ID=" + GhestId + ")";

            db.SelectSql = "SELECT Student.ID, Student.DebtorAccountId, Student.FirstName, Student.LastName, " +
                " StudentShahrieAghsat.* " +
                " FROM Student INNER JOIN StudentShahrieAghsat ON Student.ID = StudentShahrieAghsat.StudentId " +
                " WHERE " + CondionStr;
            DataTable Table = db.LoadRecords();
            if (db.IsEmptyTable(Table)) return null;
            DataRow row = Table.Rows[0];
            long total = 0;
            long AccountID;
            List<STDocRowClass> allRows = new List<STDocRowClass>();
            AccountID = Convert.ToInt64(row["DebtorAccountId"].ToString());
            STDocRowClass srow;
            long Amount = Convert.ToInt64(row["Amount"].ToString());
            // A zero or negative instalment yields no voucher at all.
            if (Amount <= 0) return null;
            srow = new STDocRowClass();
            srow.AccountId = AccountID;
            srow.BankAccountId = 0;
            if(row["BankAccountId"]!=null)
                if(!row["BankAccountId"].ToString().Equals(""))
            srow.BankAccountId = Convert.ToInt64(row["BankAccountId"].ToString());
            if(row["SandooghAccountId"]!=null)
                if(!row["SandooghAccountId"].ToString().Equals(""))
            srow.SandooghAccountId = Convert.ToInt64(row["SandooghAccountId"].ToString());
            if(row["TankhahAccountId"]!=null)
                if(!row["TankhahAccountId"].ToString().Equals(""))
            srow.TankhahAccountId = Convert.ToInt64(row["TankhahAccountId"].ToString());
            srow.ChequeSerialNo = 0;
            srow.Creditor = Amount;
            srow.Debtor = 0;
            srow.FishNo = "";
            if(row["FishNo"]!=null)
                srow.FishNo = row["FishNo"].ToString();
            srow.PayDate = Convert.ToInt64(row["PayDate"].ToString());
            allRows.Add(srow);
            total += srow.Debtor + srow.Creditor;
            if (total == 0) return null;
            STDocClass doc = null;
            int ItemsCount = 0;
            doc = new STDocClass();
            doc.DocType = StudentDocTypes.DocType_SaveStudentGhestPassed;
            doc.Title = StudentDocTypes.DocTitle_SaveStudentGhestPassed +" "+ row["FirstName"].ToString()+" "+row["LastName"].ToString();
            if (!srow.FishNo.Equals(""))
                doc.Title = doc.Title + "- " + "فيش شماره " + srow.FishNo;
            doc.IssueDate = allRows[0].PayDate;
            doc.Rows = new List<STDocRowClass>();
            foreach (STDocRowClass r in allRows)
            {
                doc.Amount += r.Creditor + r.Debtor;
                if (r.BankAccountId > 0) ItemsCount++;
                doc.Rows.Add(this.CopyRow(r));
            }
            if (ItemsCount > 0)
            {
                doc.Attachment = ItemsCount.ToString() + " مورد";
            }
            return doc;

        }

        /// <summary>
        /// Builds the voucher for sold cheques (passed on to a third party). Each cheque debits the
        /// student creditor account, which is created if missing.
        /// </summary>
        public STDocClass GetStudentChequeForooshDoc(DBAccess db,
            long ChequeId, long ForooshDate)
        {
            db.Condition = "";
            db.OrderBy = "";
            db.TableName = "StudentCheques";
            string CondionStr = "";
            if (STVariables.IntegrateSaveStudentChequesDocs)
            {
                CondionStr = "(StudentCheques.ForooshDate=" + ForooshDate + ")";
            }
            else
            {
                CondionStr = "(StudentCheques.ID=" + ChequeId + ")";
            }
            db.SelectSql = "SELECT StudentCheques.*, Student.SchoolId AS CurrentSchoolId " +
                " FROM Student INNER JOIN " +
                " StudentCheques ON Student.ID = StudentCheques.StudentId " +
                "  WHERE " + CondionStr;
            DataTable Table = db.LoadRecords();
            if (db.IsEmptyTable(Table)) return null;
            long total = 0;
            List<STDocRowClass> allRows = new List<STDocRowClass>();
            STDocRowClass row;
            long Amount;
            string Title="";
            foreach (DataRow datarow in Table.Rows)
            {
                Amount = Convert.ToInt64(datarow["Amount"].ToString());
                if (Amount <= 0) continue;
                row = new STDocRowClass();
                row.AccountId = Convert.ToInt64(datarow["CreditorAccountId"].ToString());
                if (row.AccountId <= 0)
                {
                    row.AccountId = this.CreateStudentCreditorAccountId(db,
                       Convert.ToInt64(datarow["StudentID"].ToString()));
                    foreach (DataRow innerrow in Table.Rows)
                    {
                        if (innerrow["StudentID"].ToString().Equals(datarow["StudentID"].ToString()))
                        {
                            innerrow["CreditorAccountId"] = row.AccountId;
                        }
                    }
                    datarow["CreditorAccountId"] = row.AccountId;

                }
                row.ChequeSerialNo = 0;
                row.Creditor = 0;
                row.Debtor = Amount;
                row.PayDate = Convert.ToInt64(datarow["ForooshDate"].ToString());
                row.SchoolId = Convert.ToInt64(datarow["CurrentSchoolId"].ToString());
                // FishNo is reused to hold the buyer's name for display. When no name is stored, a
                // fixed label is used and the title falls back to the account's title.
                row.FishNo = datarow["CreditorName"].ToString();
                Title = row.FishNo;
                if (Title.Equals(""))
                {
                    row.FishNo = "بستانکار";
                    db.TableName = "Account";
                    db.Condition = "ID=" + row.AccountId;
                    Title=db.GetValueAsString("Title");
                }
                allRows.Add(row);
                total += row.Debtor + row.Creditor;
            }
            if (total == 0) return null;
            STDocClass doc = null;
            doc = new STDocClass();
            doc.DocType = StudentDocTypes.DocType_SaveStudentChequesForoosh;
            doc.Title = StudentDocTypes.DocTitle_SaveStudentChequesForoosh;
            // The buyer's name is appended only when exactly one cheque row was loaded. With
            // several, Title holds just the last buyer's name and is left out.
            if (Table.Rows.Count == 1)
            {
                doc.Title = doc.Title + " " + Title;
            }
            doc.IssueDate = allRows[0].PayDate;
            doc.Rows = new List<STDocRowClass>();
            foreach (STDocRowClass r in allRows)
            {
                doc.Amount += r.Creditor + r.Debtor;
                doc.Rows.Add(this.CopyRow(r));
            }

            return doc;
 
        }
        /// <summary>
        /// Builds the voucher for a returned cheque. The amount goes back on the student: debited
        /// to the creditor account if the cheque was an advance, otherwise to the debtor account.
        /// </summary>
        public STDocClass GetStudentChequeReturnBackDoc(DBAccess db,
            long ChequeId)
        {
            db.OrderBy = "";
            db.TableName = "StudentCheques";
            string CondionStr = "(StudentCheques.ID=" + ChequeId + ")";
            db.SelectSql = "SELECT Student.ID, Student.DebtorAccountId, Student.CreditorAccountId, Student.SchoolId AS CurrentSchoolId, " +
                " StudentCheques.ReturnBackDate, StudentCheques.Amount, StudentCheques.IsPishPardakht " +
                " FROM Student INNER JOIN StudentCheques ON Student.ID = StudentCheques.StudentId " +
                " WHERE " + CondionStr;
            DataTable Table = db.LoadRecords();
            if (db.IsEmptyTable(Table)) return null;
            long total = 0;
            long AccountID;
            long StudentId;
            List<STDocRowClass> allRows = new List<STDocRowClass>();
            STDocRowClass row;
            long Amount;
            bool PayDaryaft = false;
            foreach (DataRow datarow in Table.Rows)
            {
                AccountID = Convert.ToInt64(datarow["DebtorAccountId"].ToString());
                // The advance flag is read as text. Only "1" counts, so a provider that renders
                // the bit as "True" would be treated as an ordinary cheque.
                PayDaryaft = datarow["IsPishPardakht"].ToString().Equals("1");
                if (PayDaryaft)
                {
                    AccountID = Convert.ToInt64(datarow["CreditorAccountId"].ToString());
                    if (AccountID <= 0)
                    {
                        AccountID = this.CreateStudentCreditorAccountId(db,
                            Convert.ToInt64(datarow["ID"].ToString()));
                        foreach (DataRow innerrow in Table.Rows)
                        {
                            if (innerrow["ID"].ToString().Equals(datarow["ID"].ToString()))
                            {
                                innerrow["CreditorAccountId"] = AccountID;
                            }
                        }
                        datarow["CreditorAccountId"] = AccountID;

                    }
                }
                StudentId = Convert.ToInt64(datarow["ID"].ToString());
                Amount = Convert.ToInt64(datarow["Amount"].ToString());
                if (Amount <= 0) continue;
                row = new STDocRowClass();
                row.AccountId = AccountID;
                row.BankAccountId = 0;
                row.ChequeSerialNo = 0;
                row.Creditor = 0;
                row.Debtor = Amount;
                row.FishNo = "";
                row.PayDate = Convert.ToInt64(datarow["ReturnBackDate"].ToString());
                row.SchoolId = Convert.ToInt64(datarow["CurrentSchoolId"].ToString());
                allRows.Add(row);
                total += row.Debtor + row.Creditor;
            }
            if (total == 0) return null;
            STDocClass doc = null;
            doc = new STDocClass();
            doc.Attachment = "";
            doc.DocType = StudentDocTypes.DocType_SaveStudentChequesReturnBack;
            doc.Title = StudentDocTypes.DocTitle_SaveStudentChequesReturnBack;
            doc.IssueDate = allRows[0].PayDate;
            doc.Rows = new List<STDocRowClass>();
            foreach (STDocRowClass r in allRows)
            {
                doc.Amount += r.Creditor + r.Debtor;
                doc.Rows.Add(this.CopyRow(r));
            }
            return doc;
        }
        /// <summary>
        /// Builds the voucher moving a refund amount from the student debtor account to the student
        /// creditor account, so it can later be paid out.
        /// </summary>
        public STDocClass GetStudentShahrieReturnBackDoc(DBAccess db,
           long StudentShahrieReturnBackId)
        {
            db.ResetDB();
            db.TableName = "StudentShahrieReturnBack";
            string CondionStr = "(StudentShahrieReturnBack.ID=" + StudentShahrieReturnBackId + ")";

            db.SelectSql = ""+
                "SELECT StudentShahrieReturnBack.*, Student.SchoolId As CurrentSchoolId, FirstName, LastName, DebtorAccountId, CreditorAccountId "+
                "FROM StudentShahrieReturnBack " +
                " INNER JOIN Student ON Student.ID=StudentShahrieReturnBack.StudentId " +
                " WHERE "+CondionStr;
            DataTable Table = db.LoadRecords();
            if (db.IsEmptyTable(Table)) return null;
            STDocRowClass row;
            long AccountID;
            long Amount;
            STDocClass doc = null;
            DataRow datarow = Table.Rows[0];
            long CurrentSchoolId = Convert.ToInt64(datarow["CurrentSchoolId"].ToString());
            // A missing creditor account is created first and written back into the row, because
            // the credit row below reads it from there.
            if (Convert.ToInt64(datarow["CreditorAccountId"].ToString()) <= 0)
            {
                datarow["CreditorAccountId"] = this.CreateStudentCreditorAccountId(db,
                    Convert.ToInt64(datarow["StudentId"].ToString()));
            }
             db.ResetDB();
             doc = new STDocClass();
             doc.MonthNo = 0;
             doc.Amount = Convert.ToInt64(datarow["Amount"].ToString());
             doc.Attachment = "";
             doc.DocType = StudentDocTypes.DocType_StudentShahrieReturnBack;
             doc.Title = StudentDocTypes.DocTitle_StudentShahrieReturnBack +" " + datarow["FirstName"].ToString()+" "+ datarow["LastName"].ToString();
             doc.OtherId = Convert.ToInt64(datarow["ID"].ToString());
             doc.IssueDate = Convert.ToInt64(datarow["PayDate"].ToString());
             doc.Rows = new List<STDocRowClass>();
             row = new STDocRowClass();
             AccountID = Convert.ToInt64(datarow["DebtorAccountId"].ToString());
             Amount = doc.Amount;
             row.AccountId = AccountID;
             row.OtherAccountId = 0;
             row.BankAccountId = 0;
             row.ChequeSerialNo = 0;
             row.Creditor = 0;
             row.Debtor = Amount;
             row.FishNo = "";
             row.PayDate = 0;
             doc.Rows.Add(row);

             row = new STDocRowClass();
             AccountID = Convert.ToInt64(datarow["CreditorAccountId"].ToString());
             Amount = doc.Amount;
             row.AccountId = AccountID;
             row.OtherAccountId = 0;
             row.BankAccountId = 0;
             row.ChequeSerialNo = 0;
             row.Creditor = Amount;
             row.Debtor = 0;
             row.FishNo = "";
             row.PayDate = 0;
             doc.Rows.Add(row);
            
            return doc;
        }
        /// <summary>
        /// Builds the cancellation voucher: reverses the year's tuition income and extra-fee
        /// income, then spreads it over rebate, settlement income and the student's debt.
        /// </summary>
        public STDocClass GetStudentShahrieReturnBackDaramadDoc(DBAccess db,
            long StudentCancelEduId)
        {
            db.Condition = "";
            db.OrderBy = "";
            db.TableName = "StudentCancelEdu";
            string CondionStr = "(StudentCancelEdu.ID=" + StudentCancelEduId + ")";

            db.SelectSql = "" +
                "SELECT StudentCancelEdu.*, Student.SchoolId As CurrentSchoolId, FirstName, LastName, DebtorAccountId, CreditorAccountId " +
                "FROM StudentCancelEdu " +
                " INNER JOIN Student ON Student.ID=StudentCancelEdu.StudentId " +
                " WHERE " + CondionStr;
            DataTable Table = db.LoadRecords();
            if (db.IsEmptyTable(Table)) return null;
            STDocRowClass row;
            long AccountID;
            long Amount;
            STDocClass doc = null;
            DataRow datarow = Table.Rows[0];
            long CurrentSchoolId = Convert.ToInt64(datarow["CurrentSchoolId"].ToString());

            long StudentId = Convert.ToInt64(datarow["StudentId"].ToString());
            long EduYearId = Convert.ToInt64(datarow["EduYearId"].ToString());
            long ShahrieAmount = Convert.ToInt64(datarow["ShahrieAmount"].ToString());
            long RebateAmount = Convert.ToInt64(datarow["RebateAmount"].ToString());
            long DaramadAmount = Convert.ToInt64(datarow["DaramadAmount"].ToString());
            long CancelDate = Convert.ToInt64(datarow["CancelDate"].ToString());

            ShahrieClass shrclass = this.shm.GetStudentShahrie(db, -1,
                StudentId);

            long TotalShahrie = 0;
            long TotalShahrieSabet = 0;
            if (shrclass.ShahrieHa != null)
            {
                foreach (EduYearShahrieClass shr in shrclass.ShahrieHa)
                {
                    // Only the cancelled year's tuition counts. TotalShahrieSabet ends up as base
                    // tuition plus course fees, and TotalShahrie adds the extra fees as well.
                    if (shr.EduYearId != EduYearId) continue;
                    TotalShahrie += shr.ShahrieSabet;
                    // Assigning instead of adding means that, if several entries share the year,
                    // TotalShahrieSabet keeps the running TotalShahrie. That total includes
                    // earlier entries' extra fees.
                    TotalShahrieSabet = TotalShahrie;
                    if (shr.Others != null)
                    {
                        foreach (OtherShahrieClass ot in shr.Others)
                        {
                            TotalShahrie += ot.Amount;
                        }
                    }
                    if (shr.Doreha != null)
                    {
                        foreach (DorehShahrieClass dh in shr.Doreha)
                        {
                            TotalShahrie += dh.Amount;
                            TotalShahrieSabet += dh.Amount;
                        }
                    }
                }
            }
            doc = new STDocClass();
            doc.MonthNo = 0;
            doc.Amount = TotalShahrie;
            doc.Attachment = "";
            doc.DocType = StudentDocTypes.DocType_StudentShahrieReturnBackDaramad;
            doc.Title = StudentDocTypes.DocTitle_StudentShahrieReturnBackDaramad + " " + datarow["FirstName"].ToString() + " " + datarow["LastName"].ToString();
            doc.OtherId = Convert.ToInt64(datarow["ID"].ToString());
            doc.IssueDate = CancelDate;
            doc.Rows = new List<STDocRowClass>();
            if (TotalShahrieSabet > 0)
            {
                row = new STDocRowClass();
                AccountID = STVariables.DaramadShahrieAccountId;
                if (STVariables.VabastegiType == VabastegiTypes.Mojtama||
                    STVariables.VabastegiType== VabastegiTypes.MojtamaWithNazer)
                {
                    AccountID = CF.GetSubSchoolAccountID(db,
                        STVariables.DaramadShahrieAccountId, CurrentSchoolId);
                }
                Amount = TotalShahrieSabet;
                row.AccountId = AccountID;
                row.OtherAccountId = 0;
                row.BankAccountId = 0;
                row.ChequeSerialNo = 0;
                row.Creditor = 0;
                row.Debtor = Amount;
                row.FishNo = "";
                row.PayDate = 0;
                doc.Rows.Add(row);
            }
            if (TotalShahrie > TotalShahrieSabet)
            {
                foreach (EduYearShahrieClass shr in shrclass.ShahrieHa)
                {
                    if (shr.EduYearId != EduYearId) continue;
                    // Others is read here without the null check used above. The branch is only
                    // reached when extra fees were summed, which requires a non-null list for that
                    // year.
                    foreach (OtherShahrieClass ot in shr.Others)
                    {
                        if (ot.Amount <= 0) continue;
                        row = new STDocRowClass();
                        AccountID = ot.AccountId;
                        if ( 
                            STVariables.VabastegiType == VabastegiTypes.Mojtama ||
                        STVariables.VabastegiType == VabastegiTypes.MojtamaWithNazer
                            )
                        {
                            AccountID = CF.GetSubSchoolAccountID(db,
                                ot.AccountId, CurrentSchoolId);
                        }
                        Amount = ot.Amount;
                        row.AccountId = AccountID;
                        row.OtherAccountId = 0;
                        row.BankAccountId = 0;
                        row.ChequeSerialNo = 0;
                        row.Creditor = 0;
                        row.Debtor = Amount;
                        row.FishNo = "";
                        row.PayDate = 0;
                        doc.Rows.Add(row);
                    }
                }
            }
            Amount = RebateAmount;
            if (Amount > 0)
            {
                row = new STDocRowClass();
                AccountID = STVariables.TakhfifAccountId;
                if (STVariables.VabastegiType == VabastegiTypes.Mojtama||
                    STVariables.VabastegiType == VabastegiTypes.MojtamaWithNazer)
                {
                    AccountID = CF.GetSubSchoolAccountID(db,
                    STVariables.TakhfifAccountId, CurrentSchoolId);
                }
                row.AccountId = AccountID;
                row.OtherAccountId = 0;
                row.BankAccountId = 0;
                row.ChequeSerialNo = 0;
                row.Creditor = Amount;
                row.Debtor = 0;
                row.FishNo = "";
                row.PayDate = 0;
                doc.Rows.Add(row);

            }
            Amount = DaramadAmount;
            if (Amount > 0)
            {
                row = new STDocRowClass();
                AccountID = STVariables.StudentTasvieDaramadAccountId;
                
                if (STVariables.VabastegiType == VabastegiTypes.Mojtama ||
                    STVariables.VabastegiType == VabastegiTypes.MojtamaWithNazer)
                {
                    AccountID = CF.GetSubSchoolAccountID(db,
                    STVariables.StudentTasvieDaramadAccountId, CurrentSchoolId);
                }
                row.AccountId = AccountID;
                row.OtherAccountId = 0;
                row.BankAccountId = 0;
                row.ChequeSerialNo = 0;
                row.Creditor = Amount;
                row.Debtor = 0;
                row.FishNo = "";
                row.PayDate = 0;
                doc.Rows.Add(row);

            }

            // Whatever the rebate and settlement income do not absorb is credited back to the
            // student debtor account. Example: tuition 10000, rebate 1000, settlement 2000 gives
            // 7000. Debits equal credits only when this remainder is not negative.
            Amount = TotalShahrie- RebateAmount-DaramadAmount;
            if (Amount > 0)
            {
                row = new STDocRowClass();
                AccountID = Convert.ToInt64(datarow["DebtorAccountId"].ToString());

                row.AccountId = AccountID;
                row.OtherAccountId = 0;
                row.BankAccountId = 0;
                row.ChequeSerialNo = 0;
                row.Creditor = Amount;
                row.Debtor = 0;
                row.FishNo = "";
                row.PayDate = 0;
                doc.Rows.Add(row);

            }
            return doc;
        }
        /// <summary>
        /// Builds the refund payout voucher: debit the student creditor account, credit the bank,
        /// cash box or petty cash chosen by pay type.
        /// </summary>
        public STDocClass GetStudentShahrieReturnBackPaymentDoc(DBAccess db,
          long StudentShahrieReturnBackId, long PayDate)
        {
            db.Condition = "";
            db.OrderBy = "";
            db.TableName = "StudentShahrieReturnBack";
            string CondionStr = "(StudentShahrieReturnBack.ID=" + StudentShahrieReturnBackId + ")";

            db.SelectSql = "" +
                "SELECT StudentShahrieReturnBack.*, Student.SchoolId As CurrentSchoolId, FirstName, LastName, DebtorAccountId, CreditorAccountId " +
                "FROM StudentShahrieReturnBack " +
                " INNER JOIN Student ON Student.ID=StudentShahrieReturnBack.StudentId " +
                " WHERE " + CondionStr;
            DataTable Table = db.LoadRecords();
            if (db.IsEmptyTable(Table)) return null;
            STDocRowClass row;
            long AccountID;
            long Amount;
            STDocClass doc = null;
            DataRow datarow = Table.Rows[0];
            long CurrentSchoolId = Convert.ToInt64(datarow["CurrentSchoolId"].ToString());
            doc = new STDocClass();
            doc.MonthNo = 0;
            doc.Amount = Convert.ToInt64(datarow["Amount"].ToString());
            doc.Attachment = "";
            doc.DocType = StudentDocTypes.DocType_StudentShahrieReturnBackPayment;
            doc.Title = StudentDocTypes.DocTitle_StudentShahrieReturnBackPayment + " " + datarow["FirstName"].ToString() + " " + datarow["LastName"].ToString();
            doc.OtherId = Convert.ToInt64(datarow["ID"].ToString());
            doc.IssueDate = PayDate;
            doc.Rows = new List<STDocRowClass>();
            row = new STDocRowClass();
            AccountID = Convert.ToInt64(datarow["CreditorAccountId"].ToString());
            if (AccountID <= 0)
            {
                AccountID = this.CreateStudentCreditorAccountId(db,
                    Convert.ToInt64(datarow["StudentId"].ToString()));
            }
            Amount = Convert.ToInt64(datarow["Amount"].ToString());
            row.AccountId = AccountID;
            row.OtherAccountId = 0;
            row.BankAccountId = 0;
            row.ChequeSerialNo = 0;
            row.Creditor = 0;
            row.Debtor = Amount;
            row.FishNo = "";
            row.PayDate = 0;
            doc.Rows.Add(row);

            // Pay types other than cheque, cash and petty cash leave AccountID holding the student
            // creditor account id. The credit row then hits the same account as the debit row.
            PaymentTypes paytype =
                (PaymentTypes)Convert.ToInt32(datarow["PayType"].ToString());
            row = new STDocRowClass();
            row.BankAccountId = 0;
            row.ChequeSerialNo = 0;
            if (paytype == PaymentTypes.Cheque)
            {
                AccountID = Convert.ToInt64(datarow["BankAccountId"].ToString());
                row.BankAccountId = AccountID;
                row.ChequeSerialNo = Convert.ToInt64(datarow["ChequeSerial"].ToString());
            }
            else if (paytype == PaymentTypes.NaghdiSandoogh)
            {
                AccountID = CF.GetSubSchoolAccountID(db,
                   STVariables.SandooghAccountId, CurrentSchoolId);
            }
            else if (paytype == PaymentTypes.NaghdiTankhah)
            {
                AccountID = CF.GetSubSchoolAccountID(db,
                    STVariables.TankhahAccountId, CurrentSchoolId);
            }
            Amount = Convert.ToInt64(datarow["Amount"].ToString());
            row.AccountId = AccountID;
            row.Creditor = Amount;
            row.Debtor = 0;
            row.FishNo = "";
            row.PayDate = 0;
            doc.Rows.Add(row);
            return doc;
        }

        /// <summary>
        /// Mirror of ExistStudentsDebtorDoc: the remainder is negated, so it reports whether any
        /// student has more debt posted than is now expected.
        /// </summary>
        public bool ExistStudentsDebtorDocEdit(DBAccess db, long IssueDate, long EduYearId)
        {
            db.ResetDB();
            db.TableName = "Student";
            db.Condition = "(ID IN(SELECT StudentId FROM StudentFiscalYears WHERE (EduYearId=" + EduYearId + ")))"
                + "OR(ID IN(SELECT StudentId FROM DorehStudents WHERE DorehId IN" +
                "(SELECT ID FROM Doreh WHERE FiscalYearId=" + EduYearId + ")))";
            DataTable StudentsTable = db.LoadRecords();
            if (db.IsEmptyTable(StudentsTable)) return false;
            db.SelectSql = "";
            List<STDocRowClass> rows = new List<STDocRowClass>();
            long DebtorAccountId;
            long StudentId;
            AccountRemainClass ar;
            long AmountTotal;
            long AmountRemain;
            frmProgress progress = frmProgress.ShowProgress(StudentsTable.Rows.Count, "در حال خواندن اصلاحات بدهي...");
            foreach (DataRow row in StudentsTable.Rows)
            {
                progress.Increase();
                DebtorAccountId = Convert.ToInt64(row["DebtorAccountId"].ToString());
                StudentId = Convert.ToInt64(row["ID"].ToString());
                ar = GetAccountRemain(db, DebtorAccountId,
                    StudentDocTypes.DocType_SaveStudentDebtor, StudentDocTypes.DocType_SaveStudentDebtorEdit, EduYearId);
                AmountTotal = shm.GetStudentAllDebtor(db, StudentId,
                    false, EduYearId);
                AmountRemain = AmountTotal - ar.Debtor + ar.Creditor;
                AmountRemain = AmountRemain * (-1);
                if (AmountRemain > 0)
                {
                    progress.Close();
                    return true;
                }
            }
            progress.Close();
            return false;
        }
        /// <summary>
        /// Correction voucher for over-posted tuition. Signs are flipped against
        /// GetStudentsDebtorDoc: income accounts are debited and students credited by the excess.
        /// </summary>
        public STDocClass GetStudentsDebtorDocEdit(DBAccess db,
           long IssueDate, long EduYearId, long SchoolId)
        {
            db.ResetDB();
            db.TableName = "Student";
            db.Condition = "(Student.SchoolId=" + SchoolId + ")";
            db.Condition = db.Condition + "AND(" + "(ID IN(SELECT StudentId FROM StudentFiscalYears WHERE (EduYearId=" + EduYearId + ")))"
                + "OR(ID IN(SELECT StudentId FROM DorehStudents WHERE DorehId IN" +
                "(SELECT ID FROM Doreh WHERE FiscalYearId=" + EduYearId + "))))";

            DataTable StudentsTable = db.LoadRecords();
            if (db.IsEmptyTable(StudentsTable)) return null;
            long TotalAmount = 0;
            List<STDocRowClass> rows = new List<STDocRowClass>();
            List<STDocRowClass> OtherShahries = new List<STDocRowClass>();
            if (STVariables.VabastegiType == VabastegiTypes.Mojtama||
                STVariables.VabastegiType == VabastegiTypes.MojtamaWithNazer)
            {
                db.ResetDB();
                db.TableName = "Account";
                db.Condition = "(ParentID=" + STVariables.DaramadShahrieAccountId + ")";
                DataTable shahrieTable = db.LoadRecords();
                foreach (DataRow shrow in shahrieTable.Rows)
                {
                    STDocRowClass shahrierow = new STDocRowClass();
                    shahrierow.AccountId = Convert.ToInt64(shrow["ID"].ToString());
                    shahrierow.SchoolId = Convert.ToInt64(shrow["SchoolId"].ToString());
                    shahrierow.BankAccountId = 0;
                    shahrierow.ChequeSerialNo = 0;
                    shahrierow.Creditor = 0;
                    shahrierow.Debtor = 0;
                    shahrierow.FishNo = "";
                    OtherShahries.Add(shahrierow);
                }
            }
            else
            {
                STDocRowClass shahrierow = new STDocRowClass();
                shahrierow.AccountId = STVariables.DaramadShahrieAccountId;
                shahrierow.BankAccountId = 0;
                shahrierow.ChequeSerialNo = 0;
                shahrierow.Creditor = 0;
                shahrierow.Debtor = 0;
                shahrierow.FishNo = "";
                OtherShahries.Add(shahrierow);
            }
            db.TableName = "OtherShahrie";
            db.SelectSql = "SELECT OtherShahrie.*, Account.SchoolId FROM OtherShahrie Inner Join Account ON OtherShahrie.AccountId=Account.Id";
            db.Condition = "";
            DataTable OtherShahrieTable = db.LoadRecords();
            if (!db.IsEmptyTable(OtherShahrieTable))
            {
                foreach (DataRow otherShrow in OtherShahrieTable.Rows)
                {
                    STDocRowClass shahrierow = new STDocRowClass();
                    shahrierow.AccountId = Convert.ToInt64(otherShrow["AccountId"].ToString());
                    shahrierow.SchoolId = Convert.ToInt64(otherShrow["SchoolId"].ToString());
                    shahrierow.BankAccountId = 0;
                    shahrierow.ChequeSerialNo = 0;
                    shahrierow.Creditor = 0;
                    shahrierow.Debtor = 0;
                    shahrierow.FishNo = "";
                    shahrierow.OtherAccountId = Convert.ToInt64(otherShrow["ID"].ToString());
                    OtherShahries.Add(shahrierow);
                }

            }

            // The income rows are built before the students are scanned. A null return when no
            // student is over-posted therefore also drops any income corrections.
            db.SelectSql = "";
            //Other Shahries Creditor
            List<ShahrieAccountsClass> shAccs = new List<ShahrieAccountsClass>();
            foreach (STDocRowClass shr in OtherShahries)
            {
                int index = -1;
                for (int i = 0; i < shAccs.Count; i++)
                {
                    if (shr.AccountId == shAccs[i].AccountId)
                    {
                        index = i;
                        break;
                    }

                }
                if (index == -1)
                {
                    ShahrieAccountsClass shAcc = new ShahrieAccountsClass();
                    shAcc.AccountId = shr.AccountId;
                    shAcc.SchoolId = shr.SchoolId;
                    shAcc.ShahrieIds.Add(shr.OtherAccountId);
                    shAccs.Add(shAcc);
                }
                else
                {
                    shAccs[index].ShahrieIds.Add(shr.OtherAccountId);
                }
            }

            foreach (ShahrieAccountsClass shAcc in shAccs)
            {
                long AmountTotal = 0;
                foreach (long ShahrieOtherId in shAcc.ShahrieIds)
                {
                    AmountTotal += shm.GetShahrieAmount(db, ShahrieOtherId, shAcc.SchoolId,
                    EduYearId);
                }
                AccountRemainClass ar = GetAccountRemain(db, shAcc.AccountId,
                    StudentDocTypes.DocType_SaveStudentDebtor, StudentDocTypes.DocType_SaveStudentDebtorEdit, EduYearId);
                // Negating the remainder turns an over-posted income account into a positive
                // amount to reverse. Example: expected 4000, posted credit 4500 gives -500, then
                // 500 debited.
                long AmountRemain = AmountTotal - ar.Creditor + ar.Debtor;
                AmountRemain *= -1;
                if (AmountRemain <= 0) continue;
                STDocRowClass srow = new STDocRowClass();
                srow.AccountId = shAcc.AccountId;
                srow.BankAccountId = 0;
                srow.ChequeSerialNo = 0;
                srow.Creditor = 0;
                srow.Debtor = AmountRemain;
                srow.FishNo = "";
                rows.Add(srow);
            }
            frmProgress progress = frmProgress.ShowProgress(StudentsTable.Rows.Count, "در حال خواندن اطلاعات بدهي...");
            foreach (DataRow row in StudentsTable.Rows)
            {
                progress.Increase();
                long DebtorAccountId = Convert.ToInt64(row["DebtorAccountId"].ToString());
                long StudentId = Convert.ToInt64(row["ID"].ToString());
                AccountRemainClass ar = GetAccountRemain(db, DebtorAccountId,
                    StudentDocTypes.DocType_SaveStudentDebtor, StudentDocTypes.DocType_SaveStudentDebtorEdit, EduYearId);
                long AmountTotal = shm.GetStudentAllDebtor(db, StudentId,
                    false, EduYearId);
                long AmountRemain = AmountTotal - ar.Debtor + ar.Creditor;
                AmountRemain *= -1;
                if (AmountRemain <= 0) continue;
                STDocRowClass srow = new STDocRowClass();
                srow.AccountId = DebtorAccountId;
                srow.BankAccountId = 0;
                srow.ChequeSerialNo = 0;
                srow.Creditor = AmountRemain;
                srow.Debtor = 0;
                srow.FishNo = "";
                rows.Add(srow);
                TotalAmount += srow.Debtor + srow.Creditor;
            }
            progress.Close();
            if (TotalAmount == 0) return null;
            STDocClass doc = new STDocClass();
            doc.EduYearId = EduYearId;
            doc.Amount = TotalAmount;
            doc.Attachment = "";
            doc.DocType = StudentDocTypes.DocType_SaveStudentDebtorEdit;
            doc.Title = StudentDocTypes.DocTitle_SaveStudentDebtorEdit;
            doc.IssueDate = IssueDate;
            doc.Rows = rows;

            return doc;
        }
        /// <summary>
        /// Reports whether any student has more rebate posted than is now expected (remainder
        /// negated).
        /// </summary>
        public bool ExistStudentsRebatesDocEdit(DBAccess db, long IssueDate, long EduYearId)
        {
            db.ResetDB();
            db.TableName = "Student";
            db.Condition = "(ID IN(SELECT StudentId FROM StudentFiscalYears WHERE (EduYearId=" + EduYearId + ")))"
                + "OR(ID IN(SELECT StudentId FROM DorehStudents WHERE DorehId IN" +
                "(SELECT ID FROM Doreh WHERE FiscalYearId=" + EduYearId + ")))";

            DataTable StudentsTable = db.LoadRecords();
            if (db.IsEmptyTable(StudentsTable)) return false;
            long DebtorAccountId;
            long StudentId;
            AccountRemainClass ar;
            long AmountTotal;
            long AmountRemain;
            List<STDocRowClass> rows = new List<STDocRowClass>();
            frmProgress progress = frmProgress.ShowProgress(StudentsTable.Rows.Count, "در حال خواندن اصلاحات تخفيف...");
            foreach (DataRow row in StudentsTable.Rows)
            {
                progress.Increase();
                DebtorAccountId = Convert.ToInt64(row["DebtorAccountId"].ToString());
                StudentId = Convert.ToInt64(row["ID"].ToString());
                ar = GetAccountRemain(db, DebtorAccountId,
      StudentDocTypes.DocType_SaveStudentRebate, StudentDocTypes.DocType_SaveStudentRebateEdit, EduYearId);
                AmountTotal = shm.GetStudentRebateSum(db, StudentId, EduYearId, false);
                AmountRemain = AmountTotal - ar.Creditor + ar.Debtor;
                AmountRemain *= -1;
                if (AmountRemain > 0)
                {
                    progress.Close();
                    return true;
                }
            }
            progress.Close();
            return false;

        }
        /// <summary>
        /// Correction voucher for over-posted rebate: each excess is debited back to the student
        /// debtor account. No counter row is built here.
        /// </summary>
        public STDocClass GetStudentsRebatesDocEdit(DBAccess db,
           long IssueDate, long EduYearId, long SchoolId)
        {
            db.ResetDB();
            db.TableName = "Student";
            db.Condition = "(Student.SchoolId=" + SchoolId + ")";
            db.Condition = db.Condition + "AND(" + "(ID IN(SELECT StudentId FROM StudentFiscalYears WHERE (EduYearId=" + EduYearId + ")))"
             + "OR(ID IN(SELECT StudentId FROM DorehStudents WHERE DorehId IN" +
             "(SELECT ID FROM Doreh WHERE FiscalYearId=" + EduYearId + "))))";
            DataTable StudentsTable = db.LoadRecords();
            if (db.IsEmptyTable(StudentsTable)) return null;
            long TotalAmount = 0;
            List<STDocRowClass> rows = new List<STDocRowClass>();
            frmProgress progress = frmProgress.ShowProgress(StudentsTable.Rows.Count, "در حال جمع اصلاحات تخفيف...");

            foreach (DataRow row in StudentsTable.Rows)
            {
                progress.Increase();
                long DebtorAccountId = Convert.ToInt64(row["DebtorAccountId"].ToString());
                long StudentId = Convert.ToInt64(row["ID"].ToString());
                AccountRemainClass ar = GetAccountRemain(db, DebtorAccountId,
      StudentDocTypes.DocType_SaveStudentRebate, StudentDocTypes.DocType_SaveStudentRebateEdit, EduYearId);

                long AmountTotal = shm.GetStudentRebateSum(db, StudentId,
                    EduYearId, false);
                long AmountRemain = AmountTotal - ar.Creditor + ar.Debtor;
                AmountRemain *= -1;
                if (AmountRemain <= 0) continue;
                STDocRowClass srow = new STDocRowClass();
                srow.AccountId = DebtorAccountId;
                srow.BankAccountId = 0;
                srow.ChequeSerialNo = 0;
                srow.Creditor = 0;
                srow.Debtor = AmountRemain;
                srow.FishNo = "";
                rows.Add(srow);
                TotalAmount += srow.Debtor + srow.Creditor;
            }
            progress.Close();
            if (TotalAmount == 0) return null;
            STDocClass doc = new STDocClass();
            doc.EduYearId = EduYearId;
            doc.Amount = TotalAmount;
            doc.Attachment = "";
            doc.DocType = StudentDocTypes.DocType_SaveStudentRebateEdit;
            doc.Title = StudentDocTypes.DocTitle_SaveStudentRebateEdit;
            doc.IssueDate = IssueDate;
            doc.Rows = rows;

            return doc;
 
        }

        /// <summary>
        /// Builds the monthly salary-accrual voucher for all active employees. Returns null when no
        /// employee is active or when the gross total is not positive.
        /// </summary>
        public STDocClass GetEmployeeSalarySetDoc(DBAccess db, int MonthNo, long SetDate)
        {
            db.Condition = "";
            db.OrderBy = "";
            db.TableName = "Employees";
            string CondionStr = "(IsActive=1)";
            db.Condition = CondionStr;
            DataTable table=db.LoadRecords();
            if (db.IsEmptyTable(table)) return null;
            db.OrderBy = "";
            db.Condition = "";
            List<STDocRowClass> allRows = new List<STDocRowClass>();
            List<STDocRowClass> ghestrows = new List<STDocRowClass>();
            STDocRowClass row;
            long TotalMaliat = 0;
            long TotalInsurance = 0;
            long TotalSchoolInsurance = 0;
            long TotalHoghogh = 0;
            long TotalEblagh = 0;
            long TotalSayerMazaya = 0;
            long CreditorId;
            long EmployeeId;
            long TotalAmount = 0;
            long SchoolId = 0;
            Dictionary<long, long[]> SchoolTotals = new Dictionary<long, long[]>();
            foreach (DataRow datarow in table.Rows)
            {
                CreditorId = Convert.ToInt64(datarow["CreditorAccountId"].ToString());
                EmployeeId = Convert.ToInt64(datarow["ID"].ToString());
                // SchoolId holds the current employee's school. The totals are kept per school,
                // so each summary row below uses its own school's sub-account.
                SchoolId = Convert.ToInt64(datarow["SchoolId"].ToString());
                EmployeeMonthMaliClass emc = CF.GetEmployeeMonthMali(db, MonthNo, EmployeeId);
                // Employees with no salary amount for the month contribute nothing, not even their
                // advance or instalment rows.
                if (emc.Amount == 0) continue;
                long Tahotcost = 0;
                long NoTahotCost = 0;
                if (emc.hours != null)
                    NoTahotCost += emc.hours.Amount;
                if (emc.OtherPayments != null)
                {
                    foreach (EmployeeOtherPaymentClass op in emc.OtherPayments)
                    {
                        if (op.OtherPaymentType == OtherPaymentTypes.HoghoghAsli)
                            Tahotcost += op.Amount;
                        else
                            NoTahotCost += op.Amount;
                    }
                }
                // Reductions come off the HoghoghAsli part first, then off the other-payment part,
                // and any excess is pushed back onto HoghoghAsli. Example 1: Tahotcost 1000,
                // NoTahotCost 300, Reduce 200 gives 800 / 300. Example 2: Reduce 1000 is not below
                // 1000, so it comes off NoTahot if it is below 300. It is not, so the else branch
                // runs: Tahot 1000 - (1000 - 300) = 300 and NoTahot 0. The two parts still total
                // 1300 - 1000 = 300.
                if (emc.Reduce < Tahotcost)
                    Tahotcost -= emc.Reduce;
                else
                {
                    if (emc.Reduce < NoTahotCost)
                        NoTahotCost -= emc.Reduce;
                    else
                    {
                        // When Reduce exceeds both parts combined, Tahotcost goes negative, and
                        // that negative value flows into TotalHoghogh and the employee's creditor
                        // row.
                        Tahotcost -= (emc.Reduce - NoTahotCost);
                        NoTahotCost = 0;
                    }
                }
                if (!SchoolTotals.ContainsKey(SchoolId)) SchoolTotals[SchoolId] = new long[6];
                SchoolTotals[SchoolId][0] += emc.Maliat;
                // School insurance is added to TotalInsurance as well as TotalSchoolInsurance. The
                // payable insurance row credits both shares, and a separate debit row carries the
                // school's share as an expense, so the two cancel for that share.
                SchoolTotals[SchoolId][1] += emc.Insurance + emc.SchoolInsurance;
                SchoolTotals[SchoolId][2] += emc.SchoolInsurance;
                SchoolTotals[SchoolId][3] += Tahotcost;
                SchoolTotals[SchoolId][4] += emc.Eblagh;
                SchoolTotals[SchoolId][5] += NoTahotCost;
                row = new STDocRowClass();
                row.AccountId = CreditorId;
                row.BankAccountId = 0;
                row.ChequeSerialNo = 0;
                // The employee is credited net pay: gross (Tahot + NoTahot + Eblagh) less tax and
                // the employee's insurance. Example: 800 + 300 + 100 - 50 - 70 = 1080. The
                // withheld 120 is credited instead to the tax and insurance payable rows built
                // after the loop.
                row.Creditor = Tahotcost + NoTahotCost + emc.Eblagh - emc.Maliat - emc.Insurance;
                row.Debtor = 0;
                row.FishNo = "";
                row.PayDate = 0;
                allRows.Add(row);
                // TotalAmount adds tax and insurance back onto the net credit, so each employee
                // contributes gross pay to the voucher amount (1080 + 50 + 70 = 1200 in the
                // example above).
                TotalAmount += row.Creditor + row.Debtor + emc.Maliat + emc.Insurance;
                // An advance payment or loan instalment recorded for the month is settled in the
                // same voucher. The amount is debited to the employee's creditor account and
                // credited to the employee's debtor account. These rows are kept apart so they
                // land after the summary rows.
                if (emc.Payment + emc.GhestAmount> 0)
                {
                    row = new STDocRowClass();
                    row.AccountId = Convert.ToInt64(datarow["CreditorAccountId"].ToString());
                    row.BankAccountId = 0;
                    row.ChequeSerialNo = 0;
                    row.Creditor = 0;
                    row.Debtor = emc.Payment+emc.GhestAmount;
                    row.FishNo = "";
                    row.PayDate = 0;
                    ghestrows.Add(row);
                    TotalAmount += row.Creditor + row.Debtor;
                    row = new STDocRowClass();
                    row.AccountId = Convert.ToInt64(datarow["DebtorAccountId"].ToString());
                    row.BankAccountId = 0;
                    row.ChequeSerialNo = 0;
                    row.Creditor = emc.Payment + emc.GhestAmount;
                    row.Debtor = 0;
                    row.FishNo = "";
                    row.PayDate = 0;
                    ghestrows.Add(row);

                }
            }
            long AccountId;
            foreach (KeyValuePair<long, long[]> schoolTotal in SchoolTotals)
            {
            SchoolId = schoolTotal.Key;
            TotalMaliat = schoolTotal.Value[0];
            TotalInsurance = schoolTotal.Value[1];
            TotalSchoolInsurance = schoolTotal.Value[2];
            TotalHoghogh = schoolTotal.Value[3];
            TotalEblagh = schoolTotal.Value[4];
            TotalSayerMazaya = schoolTotal.Value[5];
            if (TotalMaliat > 0)
            {
                AccountId = CF.GetSubSchoolAccountID(db, 
                    STVariables.MaliatPardakhtaniAccountId, SchoolId);
                row = new STDocRowClass();
                row.AccountId = AccountId;
                row.BankAccountId = 0;
                row.ChequeSerialNo = 0;
                row.Creditor = TotalMaliat;
                row.Debtor = 0;
                row.FishNo = "";
                row.PayDate = 0;
                // Each summary row is inserted at index 0, so each school's rows come in the
                // reverse of the insertion order: Hoghogh, Eblagh, SayerMazaya, SchoolInsurance,
                // Insurance, Maliat. All summary rows precede the employee rows, then the
                // instalment rows.
                allRows.Insert(0, row);
            }
            if (TotalInsurance > 0)
            {
                AccountId = CF.GetSubSchoolAccountID(db, 
                    STVariables.InsurancePardakhtaniAccountId, SchoolId);
                row = new STDocRowClass();
                row.AccountId = AccountId;
                row.BankAccountId = 0;
                row.ChequeSerialNo = 0;
                row.Creditor = TotalInsurance;
                row.Debtor = 0;
                row.FishNo = "";
                row.PayDate = 0;
                allRows.Insert(0,row);
            }
            if (TotalSchoolInsurance > 0)
            {
                AccountId = CF.GetSubSchoolAccountID(db, 
                    STVariables.SchoolInsuranceAccountId, SchoolId);
                row = new STDocRowClass();
                row.AccountId = AccountId;
                row.BankAccountId = 0;
                row.ChequeSerialNo = 0;
                row.Creditor = 0;
                row.Debtor = TotalSchoolInsurance;
                row.FishNo = "";
                row.PayDate = 0;
                allRows.Insert(0,row);
            }
            if (TotalSayerMazaya > 0)
            {
                AccountId = CF.GetSubSchoolAccountID(db,
                    STVariables.SayerMazayaAccountID, SchoolId);
                row = new STDocRowClass();
                row.AccountId = AccountId;
                row.BankAccountId = 0;
                row.ChequeSerialNo = 0;
                row.Creditor = 0;
                row.Debtor = TotalSayerMazaya;
                row.FishNo = "";
                row.PayDate = 0;
                allRows.Insert(0, row);
            }
            // When allowance and base salary share one account, the allowance is merged into the
            // salary total so a single debit row is produced for that account instead of two.
            if (STVariables.EblaghAccountId == STVariables.HoghoghAccountId)
            {
                TotalHoghogh += TotalEblagh;
                TotalEblagh = 0;
            }
            if (TotalEblagh > 0)
            {
                AccountId = CF.GetSubSchoolAccountID(db, 
                    STVariables.EblaghAccountId, SchoolId);
                row = new STDocRowClass();
                row.AccountId = AccountId;
                row.BankAccountId = 0;
                row.ChequeSerialNo = 0;
                row.Creditor = 0;
                row.Debtor = TotalEblagh;
                row.FishNo = "";
                row.PayDate = 0;
                allRows.Insert(0,row);
            }
            if (TotalHoghogh > 0)
            {
                AccountId = CF.GetSubSchoolAccountID(db, 
                    STVariables.HoghoghAccountId, SchoolId);
                row = new STDocRowClass();
                row.AccountId = AccountId;
                row.BankAccountId = 0;
                row.ChequeSerialNo = 0;
                row.Creditor = 0;
                row.Debtor = TotalHoghogh;
                row.FishNo = "";
                row.PayDate = 0;
                allRows.Insert(0,row);
            }
            }
            // The instalment rows are copied, not added by reference, so the document does not
            // share row objects with ghestrows.
            foreach (STDocRowClass r in ghestrows)
            {
                allRows.Add(CopyRow(r));
            }

            if(TotalAmount>0)
            {
                STDocClass doc = new STDocClass();
                doc.MonthNo = MonthNo;
                doc.Amount = TotalAmount;
                doc.Attachment = "";
                doc.DocType = EmployeeDocTypes.DocType_SaveEmployeeCreditor;
                doc.Title = EmployeeDocTypes.DocTitle_SaveEmployeeCreditor+" "+ CF.GetMonthName(MonthNo)+" ماه ";
                doc.IssueDate = SetDate;
                doc.Rows=new List<STDocRowClass>();
                doc.Rows.AddRange(allRows.ToArray());
                return doc;
            }
            else
                return null;
    }

        /// <summary>
        /// Builds the school-insurance voucher for the month: one debit row with AccountId 0, which
        /// the caller must fill. Returns null when the month's school insurance is zero or less.
        /// </summary>
        public STDocClass GetSchoolInsuranceDoc(DBAccess db, int MonthNo, long SetDate)
        {
            db.Condition = "";
            db.OrderBy = "";
            long TotalAmount = 0;
            List<STDocRowClass> allRows = new List<STDocRowClass>();
            STDocRowClass row;
            long NoHoghoghInsurance;
            STDocClass doc = null;
           
            TotalAmount = 0;
            allRows.Clear();
            Int64 temInsuranceSchool = CF.GetInsuranceSchool(db, MonthNo);
            NoHoghoghInsurance = temInsuranceSchool;
            if (NoHoghoghInsurance <= 0) return null;
            row = new STDocRowClass();
            row.AccountId = 0;
            row.BankAccountId = 0;
            row.ChequeSerialNo = 0;
            row.Creditor = 0;
            row.Debtor = NoHoghoghInsurance;
            row.FishNo = "";
            row.PayDate = 0;
            allRows.Add(row);
            TotalAmount += row.Debtor + row.Creditor;
            if (TotalAmount > 0)
            {
                doc = new STDocClass();
                doc.MonthNo = MonthNo;
                doc.Amount = TotalAmount;
                doc.Attachment = "";
                doc.DocType = EmployeeDocTypes.DocType_SaveSchoolInsurance;
                doc.Title = EmployeeDocTypes.DocTitle_SaveSchoolInsurance+" "+CF.GetMonthName(MonthNo)+" ماه ";
                doc.IssueDate = SetDate;
                doc.Rows = new List<STDocRowClass>();
                doc.Rows.AddRange(allRows.ToArray());
                return doc;
            }
            else
                return null;
        }
        /// <summary>
        /// Builds one employee payment voucher: debit the employee debtor account, credit the
        /// paying account chosen by pay type. The employee's creditor account rides on
        /// OtherAccountId.
        /// </summary>
        public STDocClass GetEmployeePaymentDoc(DBAccess db,
           long PaymentId)
        {
            db.Condition = "";
            db.OrderBy = "";
            db.TableName = "EmployeePayments";
            string CondionStr = "(EmployeePayments.ID=" + PaymentId + ")";

            db.SelectSql = "SELECT EmployeePayments.*, Employees.SchoolId As CurrentSchoolId, FirstName, LastName, DebtorAccountId, CreditorAccountId"+
                " FROM EmployeePayments "+
                " INNER JOIN Employees ON Employees.ID=EmployeePayments.EmployeeId "+
                " WHERE " + CondionStr;
            DataTable Table = db.LoadRecords();
            if (db.IsEmptyTable(Table)) return null;
            STDocRowClass row;
            long AccountID;
            long Amount;
            STDocClass doc = null;
            DataRow datarow = Table.Rows[0];
            long CurrentSchoolId = Convert.ToInt64(datarow["CurrentSchoolId"].ToString());
            doc = new STDocClass();
            doc.MonthNo = Convert.ToInt32(datarow["MonthNo"].ToString());
            doc.Amount = Convert.ToInt64(datarow["Amount"].ToString());
            doc.Attachment = "";
            if (datarow["FishNo"] != null)
                if (!datarow["FishNo"].ToString().Equals(""))
                {
                    doc.Attachment = "فيش شماره " + datarow["FishNo"].ToString();
                }
            doc.DocType = EmployeeDocTypes.DocType_SaveEmployeePayment;
            doc.Title = EmployeeDocTypes.DocTitle_SaveEmployeePayment + " "+ datarow["FirstName"].ToString()+" "+ datarow["LastName"].ToString()+" در "+CF.GetMonthName(doc.MonthNo)+" ماه";
            doc.OtherId = Convert.ToInt64(datarow["ID"].ToString());
            doc.IssueDate = Convert.ToInt64(datarow["PayDate"].ToString());
            doc.Rows = new List<STDocRowClass>();
            row = new STDocRowClass();
            AccountID = Convert.ToInt64(datarow["DebtorAccountId"].ToString());
            Amount = Convert.ToInt64(datarow["Amount"].ToString());
            row.AccountId = AccountID;
            row.OtherAccountId = Convert.ToInt64(datarow["CreditorAccountId"].ToString());
            row.BankAccountId = 0;
            row.ChequeSerialNo = 0;
            row.Creditor = 0;
            row.Debtor = Amount;
            row.FishNo = "";
            if (datarow["FishNo"] != null)
                if (!datarow["FishNo"].ToString().Equals(""))
            {
                row.FishNo = datarow["FishNo"].ToString();
            }
            row.PayDate = 0;
            doc.Rows.Add(row);

            // Pay types other than the three handled leave AccountID holding the employee debtor
            // account, so both rows land on one account.
            PaymentTypes paytype =
                (PaymentTypes)Convert.ToInt32(datarow["PayType"].ToString());
            row = new STDocRowClass();
            row.BankAccountId = 0;
            row.ChequeSerialNo = 0;
            if (paytype == PaymentTypes.Cheque)
            {
                AccountID = Convert.ToInt64(datarow["BankAccountId"].ToString());
                row.BankAccountId = AccountID;
                row.ChequeSerialNo = Convert.ToInt64(datarow["ChequeSerial"].ToString());
            }
            else if (paytype == PaymentTypes.NaghdiSandoogh)
            {
                AccountID = CF.GetSubSchoolAccountID(db,
                    STVariables.SandooghAccountId, CurrentSchoolId);
            }
            else if (paytype == PaymentTypes.NaghdiTankhah)
            {
                AccountID = CF.GetSubSchoolAccountID(db,
                    STVariables.TankhahAccountId, CurrentSchoolId);
            }
            Amount = Convert.ToInt64(datarow["Amount"].ToString());
            row.AccountId = AccountID;
            row.Creditor = Amount;
            row.Debtor = 0;
            row.FishNo = "";
            row.PayDate = 0;
            doc.Rows.Add(row);
            return doc;
        }

        /// <summary>
        /// Specific payments post four rows. Salary expense is debited against the employee
        /// creditor account (accrual), then the creditor account is debited against the paying
        /// account (payout).
        /// </summary>
        public STDocClass GetEmployeeSpecificPaymentDoc(DBAccess db,
          long PaymentId)
        {
            db.Condition = "";
            db.OrderBy = "";
            db.TableName = "EmployeeSpecificPayments";
            string CondionStr = "(EmployeeSpecificPayments.ID=" + PaymentId + ")";

            db.SelectSql = "SELECT EmployeeSpecificPayments.*, Employees.SchoolId As CurrentSchoolId, FirstName, LastName, DebtorAccountId, CreditorAccountId" +
                " FROM EmployeeSpecificPayments " +
                " INNER JOIN Employees ON Employees.ID=EmployeeSpecificPayments.EmployeeId " +
                " WHERE " + CondionStr;
            DataTable Table = db.LoadRecords();
            if (db.IsEmptyTable(Table)) return null;
            STDocRowClass row;
            long AccountID;
            long Amount;
            STDocClass doc = null;
            DataRow datarow = Table.Rows[0];
            long CurrentSchoolId = Convert.ToInt64(datarow["CurrentSchoolId"].ToString());
            doc = new STDocClass();
            doc.MonthNo = Convert.ToInt32(datarow["MonthNo"].ToString());
            doc.Amount = Convert.ToInt64(datarow["Amount"].ToString());
            doc.Attachment = "";
            if (datarow["FishNo"] != null)
                if (!datarow["FishNo"].ToString().Equals(""))
                {
                    doc.Attachment = "فيش شماره " + datarow["FishNo"].ToString();
                }
            doc.DocType = EmployeeDocTypes.DocType_SaveEmployeeSpecificPayment;
            doc.Title = EmployeeDocTypes.DocTitle_SaveEmployeeSpecificPayment + " " + datarow["FirstName"].ToString() + " " + datarow["LastName"].ToString() + " در " + CF.GetMonthName(doc.MonthNo) + " ماه";
            doc.OtherId = Convert.ToInt64(datarow["ID"].ToString());
            doc.IssueDate = Convert.ToInt64(datarow["PayDate"].ToString());
            doc.Rows = new List<STDocRowClass>();
            row = new STDocRowClass();
            AccountID = CF.GetSubSchoolAccountID(db,
                STVariables.HoghoghAccountId, CurrentSchoolId);
            Amount = Convert.ToInt64(datarow["Amount"].ToString());
            row.AccountId = AccountID;
            row.OtherAccountId = 0;
            row.BankAccountId = 0;
            row.ChequeSerialNo = 0;
            row.Creditor = 0;
            row.Debtor = Amount;
            row.FishNo = "";
            row.PayDate = 0;
            doc.Rows.Add(row);

            row = new STDocRowClass();
            AccountID = Convert.ToInt64(datarow["CreditorAccountId"].ToString());
            Amount = Convert.ToInt64(datarow["Amount"].ToString());
            row.AccountId = AccountID;
            row.OtherAccountId =  0;
            row.BankAccountId = 0;
            row.ChequeSerialNo = 0;
            row.Creditor = Amount;
            row.Debtor = 0;
            row.FishNo = "";
            row.PayDate = 0;
            doc.Rows.Add(row);

            row = new STDocRowClass();
            AccountID = Convert.ToInt64(datarow["CreditorAccountId"].ToString());
            Amount = Convert.ToInt64(datarow["Amount"].ToString());
            row.AccountId = AccountID;
            row.OtherAccountId = 0;
            row.BankAccountId = 0;
            row.ChequeSerialNo = 0;
            row.Creditor = 0;
            row.Debtor = Amount;
            row.FishNo = "";
            if (datarow["FishNo"] != null)
                if (!datarow["FishNo"].ToString().Equals(""))
                {
                    row.FishNo = datarow["FishNo"].ToString();
                }
            row.PayDate = 0;
            doc.Rows.Add(row);
            PaymentTypes paytype =
                (PaymentTypes)Convert.ToInt32(datarow["PayType"].ToString());
            row = new STDocRowClass();
            row.BankAccountId = 0;
            row.ChequeSerialNo = 0;
            if (paytype == PaymentTypes.Cheque)
            {
                AccountID = Convert.ToInt64(datarow["BankAccountId"].ToString());
                row.BankAccountId = AccountID;
                row.ChequeSerialNo = Convert.ToInt64(datarow["ChequeSerial"].ToString());
            }
            else if (paytype == PaymentTypes.NaghdiSandoogh)
            {
                AccountID = CF.GetSubSchoolAccountID(db,
                    STVariables.SandooghAccountId, CurrentSchoolId);
            }
            else if (paytype == PaymentTypes.NaghdiTankhah)
            {
                AccountID = CF.GetSubSchoolAccountID(db,
                    STVariables.TankhahAccountId, CurrentSchoolId);
            }
            Amount = Convert.ToInt64(datarow["Amount"].ToString());
            row.AccountId = AccountID;
            row.Creditor = Amount;
            row.Debtor = 0;
            row.FishNo = "";
            row.PayDate = 0;
            doc.Rows.Add(row);
            return doc;
        }
        /// <summary>
        /// Builds an insurance deposit voucher from the deposit VarizId. Only the credit side is
        /// built.
        /// </summary>
        public STDocClass GetInsuranceVarizDoc(DBAccess db,
            long VarizId)
        {
            db.Condition = "";
            db.OrderBy = "";
            db.TableName = "InsuranceVariz";
            string CondionStr = "(InsuranceVariz.ID=" + VarizId + ")";
   
            db.SelectSql = "SELECT * FROM InsuranceVariz "+
                " WHERE " + CondionStr+"  ORDER BY PayDate";
            DataTable Table = db.LoadRecords();
            if (db.IsEmptyTable(Table)) return null;
            STDocRowClass row;
            long AccountID;
            long Amount;
            STDocClass doc = null;
            DataRow datarow = Table.Rows[0];
            int MonthNoBaseFirstRow = Convert.ToInt32(datarow["MonthNo"].ToString());
            doc = new STDocClass();
            doc.MonthNo = MonthNoBaseFirstRow;
            doc.DocType = EmployeeDocTypes.DocType_SaveEmployeeInsurancePayment;
            doc.Title = EmployeeDocTypes.DocTitle_SaveEmployeeInsurancePayment+" "+CF.GetMonthName(MonthNoBaseFirstRow)+" ماه ";
            doc.IssueDate =Convert.ToInt64(datarow["PayDate"].ToString());
            doc.OtherId = Convert.ToInt64(datarow["ID"].ToString());
            doc.Rows = new List<STDocRowClass>();
            doc.Amount = Convert.ToInt64(datarow["Amount"].ToString());
             AccountID = 0;
             Amount = Convert.ToInt64(datarow["Amount"].ToString());
            PaymentTypes paytype =
                (PaymentTypes)Convert.ToInt32(datarow["PayType"].ToString());
            // Pay types other than the three handled leave the account at 0.
            if (paytype == PaymentTypes.Cheque)
            {
                AccountID = Convert.ToInt64(datarow["BankAccountId"].ToString());
            }
            else if (paytype == PaymentTypes.NaghdiSandoogh)
            {
                AccountID = Convert.ToInt64(datarow["SandooghAccountId"].ToString());
            }
            else if (paytype == PaymentTypes.NaghdiTankhah)
            {
                AccountID = Convert.ToInt64(datarow["TankhahAccountId"].ToString());
            }
            row = new STDocRowClass();
            row.AccountId = AccountID;
            row.BankAccountId = Convert.ToInt64(datarow["BankAccountId"].ToString());
            row.ChequeSerialNo = Convert.ToInt64(datarow["ChequeSerial"].ToString());
            row.Creditor = Amount;
            row.Debtor = 0;
            row.FishNo = datarow["FishNo"].ToString();
            row.PayDate = Convert.ToInt64(datarow["PayDate"].ToString());
            doc.Rows.Add(row);

            return doc;
        }
        /// <summary>
        /// Builds a salary payout voucher: one debit per employee on the creditor account, and one
        /// credit for the sum on the paying account.
        /// </summary>
        public STDocClass GetEmployeeSalaryPaymentedDoc(DBAccess db,
          long PaymentId)
        {
            db.Condition = "";
            db.OrderBy = "";
            db.TableName = "EmployeeSalaryPaymented";
            string CondionStr = "(ID=" + PaymentId + ")";
            db.Condition = CondionStr;
            DataTable Table = db.LoadRecords();
            if (db.IsEmptyTable(Table)) return null;
            db.Condition = "";
            STDocRowClass row;
            long AccountID = 0;
            long Amount;
            STDocClass doc = null;
            DataRow datarow = Table.Rows[0];
            doc = new STDocClass();
            doc.MonthNo = Convert.ToInt32(datarow["MonthNo"].ToString());
            doc.Amount = 0;
            doc.Attachment = "";
            doc.DocType = EmployeeDocTypes.DocType_SaveEmployeeSalary;
            doc.Title = EmployeeDocTypes.DocTitle_SaveEmployeeSalary + " " + CF.GetMonthName(doc.MonthNo) + " ماه";
            doc.OtherId = Convert.ToInt64(datarow["ID"].ToString());
            doc.IssueDate = Convert.ToInt64(datarow["PayDate"].ToString());
            PaymentTypes paytype =
                (PaymentTypes)Convert.ToInt32(datarow["PayType"].ToString());

            db.SelectSql = "SELECT Employees.CreditorAccountId, EmployeeSalaryEmployees.ChequeSerial, EmployeeSalaryEmployees.FishNo, " +
" EmployeeSalaryEmployees.Amount, EmployeeSalaryPaymented.MainChequeSerial, Employees.SchoolId As CurrentSchoolId " +
" FROM EmployeeSalaryPaymented INNER JOIN " +
" (Employees INNER JOIN EmployeeSalaryEmployees ON Employees.ID = EmployeeSalaryEmployees.EmployeeId) ON " +
" EmployeeSalaryPaymented.ID = EmployeeSalaryEmployees.EmployeeSalaryPaymentedId " +
" WHERE (EmployeeSalaryEmployees.EmployeeSalaryPaymentedId=" + doc.OtherId + ")";
            // The voucher amount is rebuilt from the employee lines. A payout with no employee
            // lines gives an amount of 0 and a lone zero credit row.
            DataTable salaryTable = db.LoadRecords();
            
            doc.Rows = new List<STDocRowClass>();
            foreach (DataRow srow in salaryTable.Rows)
            {
                doc.Amount += Convert.ToInt64(srow["Amount"].ToString());
                row = new STDocRowClass();
                AccountID = Convert.ToInt64(srow["CreditorAccountId"].ToString());
                Amount = Convert.ToInt64(srow["Amount"].ToString());
                row.AccountId = AccountID;
                row.BankAccountId = 0;
                row.ChequeSerialNo = 0;
                row.Creditor = 0;
                row.Debtor = Amount;
                row.FishNo = "";
                if (paytype == PaymentTypes.VarizBeHesab)
                {
                    if (srow["FishNo"] != null)
                        if (!srow["FishNo"].ToString().Equals(""))
                        {
                            row.FishNo = srow["FishNo"].ToString();
                        }
                }
                else if (paytype == PaymentTypes.Cheque)
                {
                    row.ChequeSerialNo = Convert.ToInt64(srow["ChequeSerial"].ToString());
                }
                row.PayDate = 0;
                doc.Rows.Add(row);
            }

            row = new STDocRowClass();
            row.BankAccountId = 0;
            row.ChequeSerialNo = 0;
            // For cheque payouts the serial is per employee, on the debit rows. For bank deposits
            // the main cheque serial sits on the credit row.
            if (paytype == PaymentTypes.Cheque)
            {
                AccountID = Convert.ToInt64(datarow["BankAccountId"].ToString());
                row.BankAccountId = AccountID;
                row.ChequeSerialNo = 0;
            }
            else if (paytype == PaymentTypes.VarizBeHesab)
            {
                AccountID = Convert.ToInt64(datarow["BankAccountId"].ToString());
                row.BankAccountId = AccountID;
                row.ChequeSerialNo = Convert.ToInt64(datarow["MainChequeSerial"].ToString());
            }
            else if (paytype == PaymentTypes.NaghdiSandoogh)
            {
                AccountID = Convert.ToInt64(datarow["SandooghAccountId"].ToString());
            }
            else if (paytype == PaymentTypes.NaghdiTankhah)
            {
                AccountID = Convert.ToInt64(datarow["TankhahAccountId"].ToString());
            }
            Amount = doc.Amount;
            row.AccountId = AccountID;
            row.Creditor = Amount;
            row.Debtor = 0;
            row.FishNo = "";
            row.PayDate = 0;
            doc.Rows.Add(row);
            return doc;
        }

        /// <summary>
        /// Builds a loan voucher: debit the employee debtor account with the full loan, credit the
        /// fee income with the fee, and credit the paying account with the net. Example: loan
        /// 10000, fee 500 gives a payout of 9500, and the rows balance at 10000.
        /// </summary>
        public STDocClass GetEmployeeVamDoc(DBAccess db,
          long VamId)
        {
            db.Condition = "";
            db.OrderBy = "";
            db.TableName = "Vams";
            string CondionStr = "(Vams.ID=" + VamId + ")";

            db.SelectSql = "SELECT Vams.*, Employees.SchoolId As CurrentSchoolId, FirstName, LastName, DebtorAccountId, CreditorAccountId" +
                " FROM Vams " +
                " INNER JOIN Employees ON Employees.ID=Vams.EmployeeId " +
                " WHERE " + CondionStr;
            DataTable Table = db.LoadRecords();
            if (db.IsEmptyTable(Table)) return null;
            STDocRowClass row;
            long AccountID;
            long Amount;
            STDocClass doc = null;
            DataRow datarow = Table.Rows[0];
            long CurrentSchoolId = Convert.ToInt64(datarow["CurrentSchoolId"].ToString());

            doc = new STDocClass();
            doc.Amount = Convert.ToInt64(datarow["Amount"].ToString());
            doc.Attachment = "";
            if (datarow["FishNo"] != null)
                if (!datarow["FishNo"].ToString().Equals(""))
                {
                    doc.Attachment = "فيش شماره " + datarow["FishNo"].ToString();
                }
            doc.DocType = EmployeeDocTypes.DocType_SaveEmployeeVam;
            doc.Title = EmployeeDocTypes.DocTitle_SaveEmployeeVam + " " + datarow["FirstName"].ToString() + " " + datarow["LastName"].ToString();
            doc.OtherId = Convert.ToInt64(datarow["ID"].ToString());
            doc.IssueDate = Convert.ToInt64(datarow["PayDate"].ToString());
            doc.Rows = new List<STDocRowClass>();
            row = new STDocRowClass();
            AccountID = Convert.ToInt64(datarow["DebtorAccountId"].ToString());
            Amount = Convert.ToInt64(datarow["Amount"].ToString());
            row.AccountId = AccountID;
            row.OtherAccountId = Convert.ToInt64(datarow["CreditorAccountId"].ToString());
            row.BankAccountId = 0;
            row.ChequeSerialNo = 0;
            row.Creditor = 0;
            row.Debtor = Amount;
            row.FishNo = "";
            if (datarow["FishNo"] != null)
                if (!datarow["FishNo"].ToString().Equals(""))
                {
                    row.FishNo = datarow["FishNo"].ToString();
                }
            row.PayDate = 0;
            doc.Rows.Add(row);

            if (Convert.ToInt64(datarow["Karmozd"].ToString()) > 0)
            {
                row = new STDocRowClass();
                AccountID = CF.GetSubSchoolAccountID(db,
                    STVariables.KarmozdVamAccountId, CurrentSchoolId);
                Amount = Convert.ToInt64(datarow["Karmozd"].ToString());
                row.AccountId = AccountID;
                row.OtherAccountId = 0;
                row.BankAccountId = 0;
                row.ChequeSerialNo = 0;
                row.Creditor = Amount;
                row.Debtor = 0;
                row.FishNo = "";
                row.PayDate = 0;
                doc.Rows.Add(row);

            }
            PaymentTypes paytype =
                 (PaymentTypes)Convert.ToInt32(datarow["PayType"].ToString());
            row = new STDocRowClass();
            row.BankAccountId = 0;
            row.ChequeSerialNo = 0;
            if (paytype == PaymentTypes.Cheque)
            {
                AccountID = Convert.ToInt64(datarow["BankAccountId"].ToString());
                row.BankAccountId = AccountID;
                row.ChequeSerialNo = Convert.ToInt64(datarow["ChequeSerial"].ToString());
            }
            else if (paytype == PaymentTypes.NaghdiSandoogh)
            {
                AccountID = CF.GetSubSchoolAccountID(db,
                   STVariables.SandooghAccountId, CurrentSchoolId);
            }
            else if (paytype == PaymentTypes.NaghdiTankhah)
            {
                AccountID = CF.GetSubSchoolAccountID(db,
                    STVariables.TankhahAccountId, CurrentSchoolId);
            }
            Amount = Convert.ToInt64(datarow["Amount"].ToString())-
                Convert.ToInt64(datarow["Karmozd"].ToString());
            row.AccountId = AccountID;
            row.Creditor = Amount;
            row.Debtor = 0;
            row.FishNo = "";
            row.PayDate = 0;
            doc.Rows.Add(row);

            return doc;
        }
        /// <summary>
        /// Builds a loan instalment voucher: debit the receiving account and credit the employee
        /// debtor account. Pay types other than the three handled leave the receiving account as
        /// -1.
        /// </summary>
        public STDocClass GetEmployeeGhestDoc(DBAccess db,
          long GhestId)
        {
            db.Condition = "";
            db.OrderBy = "";
            db.TableName = "VamGhest";
            string CondionStr = "(VamGhest.ID=" + GhestId + ")";

            db.SelectSql = "SELECT VamGhest.*, Employees.SchoolId As CurrentSchoolId, Employees.FirstName, Employees.LastName, Employees.DebtorAccountId, Employees.CreditorAccountId "+
                " FROM (Employees INNER JOIN Vams ON Employees.ID = Vams.EmployeeId) INNER JOIN VamGhest ON Vams.ID = VamGhest.VamId "+
                " WHERE " + CondionStr;
            DataTable Table = db.LoadRecords();
            if (db.IsEmptyTable(Table)) return null;
            STDocRowClass row;
            long AccountID=-1;
            long Amount;
            STDocClass doc = null;
            DataRow datarow = Table.Rows[0];
            long CurrentSchoolId = Convert.ToInt64(datarow["CurrentSchoolId"].ToString());
            GhestPayTypes GP =
                (GhestPayTypes)Convert.ToInt32(datarow["GhestPayType"].ToString());
            doc = new STDocClass();
            doc.Amount = Convert.ToInt64(datarow["Amount"].ToString());
            doc.Attachment = "";
            // For bank deposits the slip number is used as is, even when it is empty.
            if (GP == GhestPayTypes.VarizBeHesab)
            {
                doc.Attachment = "فيش شماره " + datarow["FishNo"].ToString();
            }
            doc.DocType = EmployeeDocTypes.DocType_SaveEmployeeVamGhest;
            doc.Title = EmployeeDocTypes.DocTitle_SaveEmployeeVamGhest + " " + datarow["FirstName"].ToString() + " " + datarow["LastName"].ToString();
            doc.OtherId = Convert.ToInt64(datarow["ID"].ToString());
            doc.IssueDate = Convert.ToInt64(datarow["PayDate"].ToString());
            doc.Rows = new List<STDocRowClass>();
            row = new STDocRowClass();
            Amount = Convert.ToInt64(datarow["Amount"].ToString());
            row.FishNo = "";
            if (GP == GhestPayTypes.VarizBeHesab)
            {
                AccountID = Convert.ToInt64(datarow["BankAccountId"].ToString());
                row.FishNo = datarow["FishNo"].ToString();
            }
            else if (GP == GhestPayTypes.NaghdiSandoogh)
            {
                AccountID = CF.GetSubSchoolAccountID(db,
                    STVariables.SandooghAccountId, CurrentSchoolId);
            }
            else if (GP == GhestPayTypes.NaghdiTankhah)
            {
                AccountID = CF.GetSubSchoolAccountID(db,
                    STVariables.TankhahAccountId, CurrentSchoolId);
            }
            row.AccountId = AccountID;
            row.OtherAccountId = 0;
            row.BankAccountId = 0;
            row.ChequeSerialNo = 0;
            row.Creditor = 0;
            row.Debtor = Amount;
            row.PayDate = 0;
            doc.Rows.Add(row);
            row = new STDocRowClass();
            AccountID = Convert.ToInt64(datarow["DebtorAccountId"].ToString());
            row.AccountId = AccountID;
            row.OtherAccountId = 0;
            row.BankAccountId = 0;
            row.ChequeSerialNo = 0;
            row.Creditor = Amount;
            row.Debtor = 0;
            row.FishNo = "";
            row.PayDate = 0;
            doc.Rows.Add(row);
            return doc;
        }

        /// <summary>
        /// Builds the course enrolment voucher: each student is debited the course fee, and the
        /// school's tuition income is credited the total. Rebates then debit the rebate account and
        /// credit each student.
        /// </summary>
        public STDocClass GetDorehCreateDoc(DBAccess db,
         long DorehId,long IssueDate)
        {
            db.Condition = "";
            db.OrderBy = "";
            db.TableName = "Doreh";
            string CondionStr = "(ID=" + DorehId + ")";
            db.Condition = CondionStr;
            DataTable Table = db.LoadRecords();
            if (db.IsEmptyTable(Table)) return null;
            db.Condition = "";
            STDocRowClass row;
            long AccountID;
            long Amount;
            STDocClass doc = null;
            DataRow datarow = Table.Rows[0];
            doc = new STDocClass();
            doc.Amount = 0;
            doc.Attachment = "";
            doc.DocType = EmployeeDocTypes.DocType_DorehCreate;
            doc.Title = EmployeeDocTypes.DocTitle_DorehCreate + " " + datarow["Comment"].ToString();
            doc.OtherId = Convert.ToInt64(datarow["ID"].ToString());
            doc.IssueDate = IssueDate;
            db.SelectSql = "SELECT DorehStudents.StudentId, Student.DebtorAccountId, DorehStudents.Amount, " + 
 " DorehStudents.Rebate, Doreh.SchoolID AS CurrentSchoolId " +
 " FROM Doreh INNER JOIN (DorehStudents INNER JOIN " +
 " Student ON DorehStudents.StudentId = Student.ID) ON Doreh.ID = DorehStudents.DorehId " +
 " WHERE     (DorehStudents.DorehId = " + doc.OtherId + ")";
            DataTable dorehTable = db.LoadRecords();
            doc.Rows = new List<STDocRowClass>();
            long Rebate=0;
            long CurrentSchoolId=0;
            // All rows take the course's school. CurrentSchoolId stays 0 when no student is
            // enrolled, and the voucher then holds a single zero credit row.
            foreach(DataRow drow in dorehTable.Rows)
            {
                CurrentSchoolId=Convert.ToInt64(drow["CurrentSchoolId"].ToString());
                doc.Amount += Convert.ToInt64(drow["Amount"].ToString());
                Rebate+=Convert.ToInt64(drow["Rebate"].ToString());
                row=new STDocRowClass();
                AccountID=Convert.ToInt64(drow["DebtorAccountId"].ToString());
                Amount=Convert.ToInt64(drow["Amount"].ToString());
                row.AccountId=AccountID;
                row.BankAccountId=0;
                row.ChequeSerialNo=0;
                row.Creditor=0;
                row.Debtor = Amount;
                row.FishNo = "";
                doc.Rows.Add(row);
            }
            AccountID=CF.GetSubSchoolAccountID(db,
                STVariables.DaramadShahrieAccountId,CurrentSchoolId);
            row = new STDocRowClass();
            row.AccountId = AccountID;
            row.BankAccountId = 0;
            row.ChequeSerialNo = 0;
            row.Creditor = doc.Amount;
            row.Debtor = 0;
            row.FishNo = "";
            doc.Rows.Add(row);
            if (Rebate > 0)
            {
                AccountID=CF.GetSubSchoolAccountID(db, 
                    STVariables.TakhfifAccountId,CurrentSchoolId);
                row = new STDocRowClass();
                row.AccountId = AccountID;
                row.BankAccountId = 0;
                row.ChequeSerialNo = 0;
                row.Creditor = 0;
                row.Debtor = Rebate;
                row.FishNo = "";
                doc.Rows.Add(row);
                foreach (DataRow drow in dorehTable.Rows)
                {
                    // The rebate is added to the amount, so the voucher amount is fees plus
                    // rebates. Example: fees 3000, rebates 400 gives 3400.
                    doc.Amount += Convert.ToInt64(drow["Rebate"].ToString());
                    row = new STDocRowClass();
                    AccountID = Convert.ToInt64(drow["DebtorAccountId"].ToString());
                    Amount = Convert.ToInt64(drow["Rebate"].ToString());
                    row.AccountId = AccountID;
                    row.BankAccountId = 0;
                    row.ChequeSerialNo = 0;
                    row.Creditor = Amount;
                    row.Debtor = 0;
                    row.FishNo = "";
                    doc.Rows.Add(row);
                }

            }

            return doc;
        }
    }
}
