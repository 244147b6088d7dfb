using System;
using System.Collections.Generic;
using System.Data;

using AccountingEngin;
using evlara.forms;
using StudentTeacherManagment;
using Commons;
using Commons.Forms;
using Properties = ZalroNex.Properties;

namespace common
{
    public class DocWorker : SEDocWorker
    {

        public override long SearchCheque(long CurrentChequeId)
        {
            // Lists cheques that have no voucher yet, plus the current cheque, so it can be
            // selected again.
            string Condition = "((Cheques.docId<=0)OR(Cheques.docId IS Null)OR(Cheques.chequeId=" + CurrentChequeId + "))";
            frmSearchCheques Frm = new frmSearchCheques(Condition);
            Frm.ShowDialog();
            if (Frm.FormResult == Commons.FormResultTypes.ChangesSaved)
            {
                ChequeClass cheque = Frm.getCheque();
                if (cheque != null)
                {
                    return cheque.chequeId;
                }
            }
            // -1 means nothing was chosen.
            return -1;
        }

        public override long IssueCheque(long CurrentAmount)
        {
            bool ShowIssueChequeFrm = true;
            bool LinkIssueChequeToExist = false;
            long Session = -1;
            long existId = -1;
            // When a session is required, cancelling the session dialog either links an existing
            // cheque (winState2) or aborts; both skip the issue form.
            if (Properties.Settings.Default.ChequeNeedSession)
            {
                evlara.forms.frmSelectSession frm = new evlara.forms.frmSelectSession();
                frm.ShowDialog();
                if (frm.FormResult == Commons.FormResultTypes.ChangesSaved)
                {
                    Session = frm.getSessionId();
                }
                else
                {
                    if (frm.winState2 == Commons.FormResultTypes.ChangesSaved)
                    {
                        ShowIssueChequeFrm = false;
                        LinkIssueChequeToExist = true;
                        existId = frm.LastChequeId;
                    }
                    else
                    {
                        ShowIssueChequeFrm = false;
                    }
                }
            }
            if (ShowIssueChequeFrm)
            {
                frmChequesEdit Frm = new frmChequesEdit(true, -1, Session, null);
                // Pre-fills the cheque amount.
                Frm.preCreditorAmount = CurrentAmount;
                Frm.ShowDialog();
                if (Frm.FormResult == Commons.FormResultTypes.ChangesSaved)
                {
                    return Frm.getChequeId();
                }
            }
            else
            {
                if (LinkIssueChequeToExist)
                {
                    return existId;
                }
            }
            return -1;
        }
        public override void DeleteDoc(long docId, bool DeleteFromRelated)
        {
            DocManager man = new DocManager();
            man.DeleteDoc(docId, DeleteFromRelated);
        }
        public override int GetProperDocNo()
        {
            DocManager man = new DocManager();
            return man.getProperDocNo(Properties.Settings.Default.currentFiscalYearId);
        }

        /// <summary>
        /// Returns false and leaves SelectedId unchanged when the dialog is not confirmed.
        /// </summary>
        public override bool SelectAccount(ref long SelectedId, bool SaveLastAccount, FilterAccountTypes FilterType)
        {
            frmSelectAccount frm = new frmSelectAccount(SelectedId, SaveLastAccount,FilterType );
            frm.ShowDialog();
            if (frm.FormResult != Commons.FormResultTypes.ChangesSaved)
                return false;
            SelectedId = frm.GetSelectedAccount().ID;
            return true;
        }

        /// <summary>
        /// Rebuilds the whole-year student debt voucher from scratch. Earlier vouchers of this type
        /// for the year are deleted, but the first one's id, number, date and title are kept for
        /// the new voucher.
        /// </summary>
        public override void CreateStudentDebtorDoc(int EduYearId)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;
            // Only accounting type 1 gets automatic student debt vouchers.
            if (STVariables.AccountingType != 1)//سند سمت مالی
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            long FiscalYearId = StudentTeacherManagment.STYear.GetEduFiscalYearId(db, EduYearId);
            // Without a fiscal year linked to the education year there is nowhere to post, so
            // nothing happens.
            if (FiscalYearId <= 0)
                return;

            //ابتدا اسناد ایجاد شده قبلی حذف شود          
            db.TableName = "Docs";
            db.Condition = "(DocType=" + DBAccess.NN + "'" + StudentTeacherManagment.StudentDocTypes.DocType_SaveStudentDebtor + "')AND(EduYearId=" + EduYearId + ")";
            System.Data.DataTable dt = db.LoadRecords();
            // Deletes with the same condition that was just loaded, so every older voucher of this
            // type for the year goes, not just the first.
            db.Delete();

            DocManager man = new DocManager();
            long DocId = 0, DocNo = 0, IssueDate = 0;
            string title = "";
            // On the first build a new id and number are taken, and the voucher is dated at the
            // start of the fiscal year.
            if (db.IsEmptyTable(dt))
            {
                db.ResetDB();
                DocId = db.GetProperID("docId");
                DocNo = man.getProperDocNo((int)FiscalYearId);
                IssueDate = FiscalYears.getFiscalYearStartDate(FiscalYearId);
                title = StudentDocTypes.DocTitle_SaveStudentDebtor;
            }
            else
            {
                DocId = long.Parse(dt.Rows[0]["docId"].ToString());
                DocNo = long.Parse(dt.Rows[0]["docNo"].ToString());
                IssueDate = long.Parse(dt.Rows[0]["issueDate"].ToString());
                title = dt.Rows[0]["title"].ToString();
            }
            //ایجاد سند
            db.ResetDB();
            db.TableName = "Docs";
            db.AddFieldValue("docId", DocId);
            db.AddFieldValue("title", title);
            db.AddFieldValue("fiscalYearId", FiscalYearId);
            db.AddFieldValue("EduYearId", EduYearId);
            db.AddFieldValue("issueDate", IssueDate);
            db.AddFieldValue("docNo", DocNo);
            // The sums start at zero and are filled in at the end, once all rows are saved.
            db.AddFieldValue("debtorSum", 0);
            db.AddFieldValue("creditorSum", 0);
            db.AddFieldValue("IsFinalized", 0);
            db.AddFieldValue("attachment", "");
            db.AddFieldValue("DocType", StudentDocTypes.DocType_SaveStudentDebtor);
            db.AddFieldValue("IsActive", true);
            db.Insert();
            //حذف ردیفها ثبت شده قبلی
            db.ResetDB();
            db.TableName = "DocRows";
            // The next free row id. It is passed by ref into SetDocRowIds so that debt rows and
            // income rows, with their children, get consecutive ids without clashing.
            long docRowId = db.GetProperID("docRowID");

            frmProgress Frm = frmProgress.ShowProgress(2,"لطفا کمي صبر کنيد...");
            Frm.Increase();

            List<StudentDebtorDocRowsClass> rows = new StudentDebtorDocRowsClass().Load(db, EduYearId);
            bool EmptyDoc = true;
            if (rows != null)
            {
                if (rows.Count > 0)
                {
                    EmptyDoc = false;
                }
            }

            // No student rows means the header inserted above is removed again, so no empty
            // voucher is left.
            if (EmptyDoc)
            {
                db.ResetDB();
                db.TableName = "Docs";
                db.Condition = "docId=" + DocId;
                db.Delete();
                
                Frm.Close();
                return;
            }

            long AllAmount = 0;
            int tmpDocRowOrder = 0;
            foreach (StudentDebtorDocRowsClass row in rows)
            {
                StudentDebtorDocRowsClass row1 = row;
                row1.SetDocRowIds(row1, ref docRowId,0, ref tmpDocRowOrder);
                AllAmount += row1.amount;
            }

            frmProgress Frm1 =frmProgress.ShowProgress(rows.Count, "در حال ثبت سند بدهي...");
             foreach (StudentDebtorDocRowsClass row in rows)
            {
                StudentDebtorDocRowsClass row1 = row;

                Frm1.Increase();
                SaveStudentsDebtorDocRows(db, row1, DocId);
            }
            Frm1.Close();

            

            Frm.Increase();
           
            List<StudentDebtorDocDaramadCalss> rows1 = new StudentDebtorDocDaramadCalss().Load(db, EduYearId);
            long AllAmount1 = 0;
            foreach (StudentDebtorDocDaramadCalss row in rows1)
            {
                StudentDebtorDocDaramadCalss row1 = row;
                row1.SetDocRowIds(row1, ref docRowId,0, ref tmpDocRowOrder);
                AllAmount1 += row1.amount;
            }
             Frm1 =frmProgress.ShowProgress(rows1.Count, "در حال ثبت سند بدهي...");
             // The connection is closed before the income loop and again every 100 progress steps,
             // so the long insert run does not hold one connection open the whole time.
             db.DisConnect();
             foreach (StudentDebtorDocDaramadCalss row in rows1)
            {
                StudentDebtorDocDaramadCalss row1 = row;

                Frm1.Increase();
                SaveStudentsDebtorDocRows(db, row1, DocId);
                if(Frm1.progressBar1.Value%100==0) db.DisConnect();
            }
             Frm1.Close();

            //UPDATE مجموع بدهکار و بستانکار در سند
            {
                db.ResetDB();
                db.TableName = "Docs";
                // The debit sum comes from the student rows and the credit sum from the income
                // rows. The two match only if the loaded amounts agree.
                db.AddFieldValue("debtorSum", AllAmount);
                db.AddFieldValue("creditorSum", AllAmount1);
                db.Condition = "docId=" + DocId;
                db.Update();
            }

            Frm.Close();

            db.DisConnect();
        }

        /// <summary>
        /// Returns the student's debtor account together with its chain of parent accounts.
        /// </summary>
        private StudentAndAccountClass GetStudentAccount(DBAccess db, long stuId)
        {
            StudentAndAccountClass sanda = new StudentAndAccountClass();
            db.ResetDB();
            db.TableName = "Student";
            db.Condition = "ID=" + stuId;
            sanda.StudentId = stuId;
            sanda.AccountId = db.GetValueAsLong("DebtorAccountId");
            sanda.parent = GetParentAccount(db, sanda.AccountId);
            return sanda;
        }

        /// <summary>
        /// Builds the chain of parent accounts by recursion until ParentID is 0, which marks the
        /// top and ends the chain with null.
        /// </summary>
        private StudentAndAccountClass GetParentAccount(DBAccess db, long AccId)
        { 
            db.TableName = "Account";
            db.Condition = "ID=" + AccId;
            DataTable dt = db.LoadRecords();
            long ParentId = db.GetValueAsLong("ParentID");
            if (ParentId == 0) return null;

            StudentAndAccountClass sanda = new StudentAndAccountClass();
            sanda.AccountId = ParentId;
            sanda.parent = GetParentAccount(db, ParentId);
            return sanda;
        }

        
        
        /// <summary>
        /// Writes an income row as a credit and then its children. Saving the parent first means
        /// each child's ParentRowId points to a row that already exists.
        /// </summary>
        private void SaveStudentsDebtorDocRows(DBAccess db, StudentDebtorDocDaramadCalss row, long docId)
        {
            //Save Parent
            db.TableName = "DocRows";
            db.ResetDB();
            db.AddFieldValue("docRowID", row.docRowId);
            db.AddFieldValue("ParentRowId", row.parentDocRowId);
            db.AddFieldValue("DocID", docId);
            db.AddFieldValue("AccountID", row.accountId);
            db.AddFieldValue("Debtor", 0);
            db.AddFieldValue("Creditor", row.amount);
            db.AddFieldValue("DailyPageNo", 0);
            db.AddFieldValue("rowOrder", row.rowOrder);
            db.AddFieldValue("autoAccountItemCode", "");
            db.AddFieldValue("IsCheque", 0);
            db.Insert();

            //Save Childes
            if (row.childs != null)
            {
                foreach (StudentDebtorDocDaramadCalss child in row.childs)
                {
                    SaveStudentsDebtorDocRows(db, child, docId);
                }
            }
        }

        /// <summary>
        /// Same as the income overload, but the student rows go on the debit side.
        /// </summary>
        private void SaveStudentsDebtorDocRows(DBAccess db, StudentDebtorDocRowsClass row, long docId)
        {
            //Save Parent
            db.TableName = "DocRows";
            db.ResetDB();
            db.AddFieldValue("docRowID", row.docRowId);
            db.AddFieldValue("ParentRowId", row.parentDocRowId);
            db.AddFieldValue("DocID", docId);
            db.AddFieldValue("AccountID", row.accountId);
            db.AddFieldValue("Debtor", row.amount);
            db.AddFieldValue("Creditor", 0);
            db.AddFieldValue("DailyPageNo", 0);
            db.AddFieldValue("rowOrder", row.rowOrder);
            db.AddFieldValue("autoAccountItemCode", "");
            db.AddFieldValue("IsCheque", 0);
            db.Insert();

            //Save Childes
            if (row.childs != null)
            {
                foreach (StudentDebtorDocRowsClass child in row.childs)
                {
                    SaveStudentsDebtorDocRows(db, child, docId);
                }
            }
        }

        /// <summary>
        /// Posts a change to a student's yearly charge as a correction voucher. It reuses and
        /// rebalances the existing one for the tuition account, or creates a new two-row voucher.
        /// </summary>
        public override void CreateStudentDebtorDoc(int EduYearId, long Amount, long ShahrieAccountId, long StudentDebtorAccountId)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;
            if (STVariables.AccountingType != 1)//سند سمت مالی
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            long FiscalYearId = Properties.Settings.Default.currentFiscalYearId;



            List<docRowClass> rows = new List<docRowClass>();
            List<docRowClass> rows1 = new List<docRowClass>();


            db.TableName = "Docs";
            // Finds this year's correction voucher that touches the given tuition account, so each
            // tuition account keeps its own correction voucher.
            db.Condition = "(DocType=" + DBAccess.NN + "'" + StudentTeacherManagment.StudentDocTypes.DocType_SaveStudentDebtorEdit + "')AND(FiscalYearId=" + FiscalYearId + ")AND(docId IN " +
                "(SELECT DocRows.docId FROM DocRows WHERE (AccountID=" + ShahrieAccountId + ")))";
            DataTable dt = db.LoadRecords();


            long DocId = 0, DocNo = 0, IssueDate = 0;
            string title = "";
            DocManager man = new DocManager();
            long rowOrder = 5;
            long DocAmount = 0;
            if (db.IsEmptyTable(dt) == false)//سند برای ویرایش موجود است
            {
                DocId = long.Parse(dt.Rows[0]["docId"].ToString());
                DocNo = long.Parse(dt.Rows[0]["docNo"].ToString());
                IssueDate = long.Parse(dt.Rows[0]["issueDate"].ToString());
                title = dt.Rows[0]["title"].ToString();

                //بدست آوردن ردیفهای سند برای تصحیح
                db.TableName = "DocRows";
                // Loads only leaf rows, skipping any row that another row names as its parent, so
                // tree totals are not counted twice.
                db.Condition = "(docId=" + DocId + ")AND(docRowId NOT IN (SELECT ParentRowId FROM DocRows))";
                // Ordering by Creditor puts the debit rows (creditor 0) first.
                db.OrderBy = "Creditor, rowOrder";
                dt = db.LoadRecords();
                //صدف پاک کردن سند موجود
                db.TableName = "Docs";
                db.ResetDB();
                db.Condition = "docId=" + DocId;
                // The old correction voucher is deleted before it is rebuilt. Only its number,
                // issue date and title carry over to the new one.
                db.Delete();

                //کپی ردیفهای سند پاک شده در لیست
                foreach (DataRow row in dt.Rows)
                {
                    docRowClass item = new docRowClass();
                    item.accountId = long.Parse(row["AccountID"].ToString());
                    item.dailyPageNo = 0;
                    item.docId = -1;
                    item.docRowId = -1;
                    item.autoAccountItemCode = "";
                    item.rowOrder = (int)rowOrder;
                    rowOrder += 5;
                    item.autoAccountItemCode = "";
                    item.creditor = long.Parse(row["Creditor"].ToString());
                    item.debtor = long.Parse(row["Debtor"].ToString());
                    rows.Add(item);
                }

                //هماهنگ کردن ردیفهای تصحیح سند

                bool FindStudentDebtorAccountId = false;
                long remain = Amount;
                long debtorsum = 0;
                long creditorsum = 0;
                // Walks the rows backwards because matched rows are removed with RemoveAt; a
                // forward walk would skip the row after each removal.
                for (int i = rows.Count -1 ; i >= 0; i--)
                {
                    if (rows[i].accountId == StudentDebtorAccountId)
                    {
                        FindStudentDebtorAccountId = true;
                        // Sums the student's old net debit with the change. Example: an old debit
                        // of 1000 and an Amount of -300 give a remain of 700, which stays a debit;
                        // an Amount of -1500 gives -500, which becomes a credit.
                        remain = rows[i].debtor - rows[i].creditor + Amount;
                        if (remain > 0)
                        {
                            rows[i].debtor = remain;
                            rows[i].creditor = 0;
                            debtorsum += rows[i].debtor;
                            creditorsum += rows[i].creditor;
                        }
                        else if (remain < 0)
                        {
                            rows[i].debtor = 0;
                            rows[i].creditor = -1 * remain;
                            // A row whose net went to credit is dropped here. The flag is reset so
                            // the block below adds a fresh creditor row of -remain at the end of
                            // the list.
                            rows.RemoveAt(i);
                            FindStudentDebtorAccountId = false;
                        }
                        else
                        {
                            // A net of zero leaves no student row at all. The flag stays true, so
                            // no new row is added.
                            rows.RemoveAt(i);
                        }
                    }
                    else if (rows[i].accountId == ShahrieAccountId)
                    {
                        // Old tuition rows are dropped; the balancing step below replaces them
                        // with one net row.
                        rows.RemoveAt(i);//حسابهای شهریه از لیست حذف شوند
                    }
                    else
                    {
                        debtorsum += rows[i].debtor;
                        creditorsum += rows[i].creditor;
                    }
                }//end for
                // If the student account was never in the old doc, remain is still Amount. A
                // positive remain becomes a debit row at the front, anything else a credit row at
                // the end.
                if (FindStudentDebtorAccountId == false)//حساب بدهکاری دانش آموز پیدا نشده
                {
                    docRowClass row = new docRowClass();
                    row.accountId = StudentDebtorAccountId;
                    row.AccountBase = 0;                    
                    row.dailyPageNo = 0;
                    row.docId = -1;
                    row.docRowId = -1;
                    row.autoAccountItemCode = "";
                    row.rowOrder = (int)rowOrder;
                    rowOrder += 5;
                    row.autoAccountItemCode = "";
                    if (remain > 0)
                    {
                        row.creditor = 0;
                        row.debtor = remain;
                        rows.Insert(0, row);
                    }
                    else
                    {
                        row.creditor = -1 * remain;
                        row.debtor = 0;
                        rows.Add(row);
                    }
                    debtorsum += row.debtor;
                    creditorsum += row.creditor;
                }
                

                //مرتب کردن ردیفها بدهکار و بستانکار
                for (int i = rows.Count - 1; i >= 0; i--)
                {
                    if (rows[i].debtor > 0)
                        rows1.Insert(0, CopyDocRow(rows[i]));
                    else
                        rows1.Add(CopyDocRow(rows[i]));
                }

                //افزودن حساب مانده
                if (debtorsum != creditorsum)
                {
                    docRowClass row = new docRowClass();
                    row.accountId = ShahrieAccountId;
                    row.AccountBase = 1;
                    row.dailyPageNo = 0;
                    row.docId = -1;
                    row.docRowId = -1;
                    row.autoAccountItemCode = "";
                    row.rowOrder = (int)rowOrder;
                    if (debtorsum > creditorsum)
                    {
                        row.creditor = debtorsum - creditorsum;
                        row.debtor = 0;
                        rows1.Add(row);
                    }
                    else
                    {
                        row.creditor = 0;
                        row.debtor = creditorsum - debtorsum;
                        rows1.Insert(0, row);
                    }
                }

                //تصحیح شماره ردیف
                rowOrder = 5;
                DocAmount = 0;
                for (int i = 0; i < rows1.Count; i++)
                {
                    DocAmount += rows1[i].debtor;
                    rows1[i].rowOrder = (int)rowOrder;
                    rowOrder++;
                }
            }
            else
            {//سند تصحیح وجود ندارد و باید ایجاد شود
                // -1 leaves the new id to createDoc.
                DocId = -1;
                DocNo = man.getProperDocNo((int)FiscalYearId);
                IssueDate = Commons.DateTimeManager.GetNowDateLong();
                title = StudentDocTypes.DocTitle_SaveStudentDebtorEdit;
                // The voucher total is the size of the change. Its sign only picks which account
                // is debited.
                DocAmount = Math.Abs(Amount);
                if (Amount > 0)//حساب دانش آموز بدهکار شده و حساب شهریه بستانکار شده است
                {
                    long AbsAmount = DocAmount;
                    docRowClass item = new docRowClass();
                    item.accountId = StudentDebtorAccountId;
                    item.dailyPageNo = 0;
                    item.docId = -1;
                    item.docRowId = -1;
                    item.autoAccountItemCode = "";
                    item.rowOrder = (int)rowOrder;
                    rowOrder += 5;
                    item.autoAccountItemCode = "";
                    item.creditor = 0;
                    item.debtor = AbsAmount;
                    rows1.Add(item);

                    item = new docRowClass();
                    item.accountId = ShahrieAccountId;
                    item.dailyPageNo = 0;
                    item.docId = -1;
                    item.docRowId = -1;
                    item.autoAccountItemCode = "";
                    item.rowOrder = (int)rowOrder;
                    rowOrder += 5;
                    item.autoAccountItemCode = "";
                    item.creditor = AbsAmount;
                    item.debtor = 0;
                    rows1.Add(item);
                }
                else if (Amount < 0)//حساب دانش آموز بستانکار شده و حساب شهریه بدهکار شده است
                {
                    long AbsAmount = DocAmount;

                    docRowClass item = new docRowClass();
                    item.accountId = ShahrieAccountId;
                    item.dailyPageNo = 0;
                    item.docId = -1;
                    item.docRowId = -1;
                    item.autoAccountItemCode = "";
                    item.rowOrder = (int)rowOrder;
                    rowOrder += 5;
                    item.autoAccountItemCode = "";
                    item.creditor = 0;
                    item.debtor = AbsAmount;
                    rows1.Add(item);

                    item = new docRowClass();
                    item.accountId = StudentDebtorAccountId;
                    item.dailyPageNo = 0;
                    item.docId = -1;
                    item.docRowId = -1;
                    item.autoAccountItemCode = "";
                    item.rowOrder = (int)rowOrder;
                    rowOrder += 5;
                    item.autoAccountItemCode = "";
                    item.creditor = AbsAmount;
                    item.debtor = 0;
                    rows1.Add(item);
                }
                else//این حالت نباید برقرار شود
                {
                    // A zero change writes nothing.
                    return;
                }
            }

            docClass doc = new docClass();
            doc.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            doc.IsFinalized = false;
            doc.issueDate = IssueDate;
            doc.title = title;
            doc.attachment = "";
            doc.docNo = (int)DocNo;
            doc.DocType = StudentDocTypes.DocType_SaveStudentDebtorEdit;
            doc.creditorSum = DocAmount;
            doc.debtorSum = DocAmount;
            doc.EduYearId = EduYearId;
            doc.docRows=rows1;
            // With no rows nothing is created, even though any earlier correction voucher has
            // already been deleted above.
            if (rows1.Count > 0)
            {
                doc = man.createDoc(doc);
            }
            db.DisConnect();

        }

        private docRowClass CopyDocRow(docRowClass row)
        {
            docRowClass item = new docRowClass();
            item.accountId = row.accountId;
            item.AccountBase = row.AccountBase;
            item.dailyPageNo = row.dailyPageNo;
            item.docId = row.docId;
            item.docRowId = row.docRowId;
            item.autoAccountItemCode = row.autoAccountItemCode;
            item.rowOrder = row.rowOrder;
            item.creditor = row.creditor;
            item.debtor = row.debtor;
            return item;
        }

        /// <summary>
        /// Whole-year discount voucher: discount rows are debited and student rows credited, with
        /// the same delete-and-rebuild rules as the debt voucher.
        /// </summary>
        public override void CreateStudentRebateDoc(int EduYearId)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;
            if (STVariables.AccountingType != 1)//سند سمت مالی
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            long FiscalYearId = StudentTeacherManagment.STYear.GetEduFiscalYearId(db, EduYearId);
            if (FiscalYearId <= 0)
                return;

            //ابتدا اسناد ایجاد شده قبلی حذف شود          
            db.TableName = "Docs";
            db.Condition = "(DocType=" + DBAccess.NN + "'" + StudentTeacherManagment.StudentDocTypes.DocType_SaveStudentRebate + "')AND(EduYearId=" + EduYearId + ")";
            System.Data.DataTable dt = db.LoadRecords();
            db.Delete();

            DocManager man = new DocManager();
            long DocId = 0, DocNo = 0, IssueDate = 0;
            string title = "";
            if (db.IsEmptyTable(dt))
            {
                db.ResetDB();
                DocId = db.GetProperID("docId");
                DocNo = man.getProperDocNo((int)FiscalYearId);
                IssueDate = FiscalYears.getFiscalYearStartDate(FiscalYearId);
                title = StudentDocTypes.DocTitle_SaveStudentRebate;
            }
            else
            {
                DocId = long.Parse(dt.Rows[0]["docId"].ToString());
                DocNo = long.Parse(dt.Rows[0]["docNo"].ToString());
                IssueDate = long.Parse(dt.Rows[0]["issueDate"].ToString());
                title = dt.Rows[0]["title"].ToString();
            }
            //ایجاد سند
            db.ResetDB();
            db.TableName = "Docs";
            db.AddFieldValue("docId", DocId);
            db.AddFieldValue("title", title);
            db.AddFieldValue("fiscalYearId", FiscalYearId);
            db.AddFieldValue("EduYearId", EduYearId);
            db.AddFieldValue("issueDate", IssueDate);
            db.AddFieldValue("docNo", DocNo);
            db.AddFieldValue("debtorSum", 0);
            db.AddFieldValue("creditorSum", 0);
            db.AddFieldValue("IsFinalized", 0);
            db.AddFieldValue("attachment", "");
            db.AddFieldValue("DocType", StudentDocTypes.DocType_SaveStudentRebate);
            db.AddFieldValue("IsActive", true);
            db.Insert();
            //حذف ردیفها ثبت شده قبلی
            db.ResetDB();
            db.TableName = "DocRows";
            long docRowId = db.GetProperID("docRowID");

            frmProgress Frm = frmProgress.ShowProgress(2, "لطفا کمي صبر کنيد...");
            Frm.Increase();

            List<StudentRebateDocTakhfifCalss> rows = new StudentRebateDocTakhfifCalss().Load(db, EduYearId);
            bool EmptyDoc = true;
            if (rows != null)
            {
                if (rows.Count > 0)
                {
                    EmptyDoc = false;
                }
            }

            if (EmptyDoc)
            {
                db.ResetDB();
                db.TableName = "Docs";
                db.Condition = "docId=" + DocId;
                db.Delete();

                Frm.Close();
                return;
            }

            long AllAmount = 0;
            int tmpDocRowOrder = 0;
            foreach (StudentRebateDocTakhfifCalss row in rows)
            {
                StudentRebateDocTakhfifCalss row1 = row;
                row1.SetDocRowIds(row1, ref docRowId,0, ref tmpDocRowOrder);
                AllAmount += row1.amount;
            }

            frmProgress Frm1 = frmProgress.ShowProgress(rows.Count, "در حال ثبت سند تخفيف...");
            foreach (StudentRebateDocTakhfifCalss row in rows)
            {
                StudentRebateDocTakhfifCalss row1 = row;

                Frm1.Increase();
                SaveStudentsRebateDocRows(db, row1, DocId);
            }
            Frm1.Close();



            Frm.Increase();

            List<StudentRebateDocRowsClass> rows1 = new StudentRebateDocRowsClass().Load(db, EduYearId);
            long AllAmount1 = 0;
            foreach (StudentRebateDocRowsClass row in rows1)
            {
                StudentRebateDocRowsClass row1 = row;
                row1.SetDocRowIds(row1, ref docRowId,0, ref tmpDocRowOrder);
                AllAmount1 += row1.amount;
            }
            Frm1 = frmProgress.ShowProgress(rows1.Count, "در حال ثبت سند تخفيف...");
            foreach (StudentRebateDocRowsClass row in rows1)
            {
                StudentRebateDocRowsClass row1 = row;

                Frm1.Increase();
                SaveStudentsRebateDocRows(db, row1, DocId);
            }
            Frm1.Close();

            //UPDATE مجموع بدهکار و بستانکار در سند
            {
                db.ResetDB();
                db.TableName = "Docs";
                db.AddFieldValue("debtorSum", AllAmount);
                db.AddFieldValue("creditorSum", AllAmount1);
                db.Condition = "docId=" + DocId;
                db.Update();
            }

            Frm.Close();
            db.DisConnect();

        }

        
        /// <summary>
        /// Student rows of the discount voucher are written as credits, with each parent saved
        /// before its children.
        /// </summary>
        private void SaveStudentsRebateDocRows(DBAccess db, StudentRebateDocRowsClass row, long docId)
        {
            //Save Parent
            db.TableName = "DocRows";
            db.ResetDB();
            db.AddFieldValue("docRowID", row.docRowId);
            db.AddFieldValue("ParentRowId", row.parentDocRowId);
            db.AddFieldValue("DocID", docId);
            db.AddFieldValue("AccountID", row.accountId);
            db.AddFieldValue("Debtor", 0);
            db.AddFieldValue("Creditor", row.amount);
            db.AddFieldValue("DailyPageNo", 0);
            db.AddFieldValue("rowOrder", row.rowOrder);
            db.AddFieldValue("autoAccountItemCode", "");
            db.AddFieldValue("IsCheque", 0);
            db.Insert();

            //Save Childes
            if (row.childs != null)
            {
                foreach (StudentRebateDocRowsClass child in row.childs)
                {
                    SaveStudentsRebateDocRows(db, child, docId);
                }
            }
        }
        
        /// <summary>
        /// Discount rows are written as debits, with each parent saved before its children.
        /// </summary>
        private void SaveStudentsRebateDocRows(DBAccess db, StudentRebateDocTakhfifCalss row, long docId)
        {
            //Save Parent
            db.TableName = "DocRows";
            db.ResetDB();
            db.AddFieldValue("docRowID", row.docRowId);
            db.AddFieldValue("ParentRowId", row.parentDocRowId);
            db.AddFieldValue("DocID", docId);
            db.AddFieldValue("AccountID", row.accountId);
            db.AddFieldValue("Debtor", row.amount);
            db.AddFieldValue("Creditor", 0);
            db.AddFieldValue("DailyPageNo", 0);
            db.AddFieldValue("rowOrder", row.rowOrder);
            db.AddFieldValue("autoAccountItemCode", "");
            db.AddFieldValue("IsCheque", 0);
            db.Insert();

            //Save Childes
            if (row.childs != null)
            {
                foreach (StudentRebateDocTakhfifCalss child in row.childs)
                {
                    SaveStudentsRebateDocRows(db, child, docId);
                }
            }
        }

        /// <summary>
        /// Posts a change to a student's discount as a correction voucher for the current fiscal
        /// year, debiting or crediting the discount account against the student account.
        /// </summary>
        public override void CreateStudentRebateDoc(int EduYearId, long Amount, long StudentDebtorAccountId)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;
            if (STVariables.AccountingType != 1)//سند سمت مالی
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            long FiscalYearId = Properties.Settings.Default.currentFiscalYearId;



            List<docRowClass> rows = new List<docRowClass>();
            List<docRowClass> rows1 = new List<docRowClass>();


            db.TableName = "Docs";
            db.Condition = "(DocType=" + DBAccess.NN + "'" + StudentTeacherManagment.StudentDocTypes.DocType_SaveStudentRebateEdit + "')AND(FiscalYearId=" + FiscalYearId + ")";
            DataTable dt = db.LoadRecords();


            long DocId = 0, DocNo = 0, IssueDate = 0;
            string title = "";
            DocManager man = new DocManager();
            long rowOrder = 5;
            long DocAmount = 0;
            if (db.IsEmptyTable(dt) == false)//سند برای ویرایش موجود است
            {
                DocId = long.Parse(dt.Rows[0]["docId"].ToString());
                DocNo = long.Parse(dt.Rows[0]["docNo"].ToString());
                IssueDate = long.Parse(dt.Rows[0]["issueDate"].ToString());
                title = dt.Rows[0]["title"].ToString();

                //بدست آوردن ردیفهای سند برای تصحیح
                db.TableName = "DocRows";
                db.Condition = "(docId=" + DocId + ")AND(docRowId NOT IN (SELECT ParentRowId FROM DocRows))";
                db.OrderBy = "Creditor, rowOrder";
                dt = db.LoadRecords();
                //صدف پاک کردن سند موجود
                db.TableName = "Docs";
                db.ResetDB();
                db.Condition = "docId=" + DocId;
                db.Delete();

                //کپی ردیفهای سند پاک شده در لیست
                foreach (DataRow row in dt.Rows)
                {
                    docRowClass item = new docRowClass();
                    item.accountId = long.Parse(row["AccountID"].ToString());
                    item.dailyPageNo = 0;
                    item.docId = -1;
                    item.docRowId = -1;
                    item.autoAccountItemCode = "";
                    item.rowOrder = (int)rowOrder;
                    rowOrder += 5;
                    item.autoAccountItemCode = "";
                    item.creditor = long.Parse(row["Creditor"].ToString());
                    item.debtor = long.Parse(row["Debtor"].ToString());
                    rows.Add(item);
                }

                //هماهنگ کردن ردیفهای تصحیح سند

                bool FindStudentDebtorAccountId = false;
                long remain = Amount;
                long debtorsum = 0;
                long creditorsum = 0;
                for (int i = rows.Count - 1; i >= 0; i--)
                {
                    if (rows[i].accountId == StudentDebtorAccountId)
                    {
                        FindStudentDebtorAccountId = true;
                        // The sign is mirrored compared with the charge correction, because a
                        // discount credits the student account.
                        remain = rows[i].creditor - rows[i].debtor  + Amount;
                        if (remain > 0)
                        {
                            rows[i].creditor = remain;
                            rows[i].debtor = 0;
                            debtorsum += rows[i].debtor;
                            creditorsum += rows[i].creditor;
                        }
                        else if (remain < 0)
                        {
                            rows[i].creditor = 0;
                            rows[i].debtor = -1 * remain;                            
                            // A net that turns to debit drops the row and clears the flag, so the
                            // block below adds one debit row for the student.
                            rows.RemoveAt(i);
                            FindStudentDebtorAccountId = false;
                        }
                        else
                        {
                            rows.RemoveAt(i);
                        }
                    }
                    else if (rows[i].accountId == Accounts.TakhfifAccountId)
                    {
                        // Old discount rows are dropped; the balancing step below puts back one
                        // net discount row.
                        rows.RemoveAt(i);//حسابهای تخفیف از لیست حذف شوند
                    }
                    else
                    {
                        debtorsum += rows[i].debtor;
                        creditorsum += rows[i].creditor;
                    }
                }//end for
                if (FindStudentDebtorAccountId == false)//حساب بدهکاری دانش آموز پیدا نشده
                {
                    docRowClass row = new docRowClass();
                    row.accountId = StudentDebtorAccountId;
                    row.AccountBase = 0;
                    row.dailyPageNo = 0;
                    row.docId = -1;
                    row.docRowId = -1;
                    row.autoAccountItemCode = "";
                    row.rowOrder = (int)rowOrder;
                    rowOrder += 5;
                    row.autoAccountItemCode = "";
                    if (remain > 0)
                    {
                        row.debtor = 0;
                        row.creditor = remain;
                        rows.Add(row);
                    }
                    else
                    {
                        row.debtor = -1 * remain;
                        row.creditor = 0;
                        rows.Insert(0, row);
                    }
                    debtorsum += row.debtor;
                    creditorsum += row.creditor;
                }


                //مرتب کردن ردیفها بدهکار و بستانکار
                for (int i = rows.Count - 1; i >= 0; i--)
                {
                    if (rows[i].debtor > 0)
                        rows1.Insert(0, CopyDocRow(rows[i]));
                    else
                        rows1.Add(CopyDocRow(rows[i]));
                }

                //افزودن حساب مانده
                if (debtorsum != creditorsum)
                {
                    docRowClass row = new docRowClass();
                    long accID = Accounts.TakhfifAccountId;
                    row.accountId = accID;
                    row.AccountBase = 0;
                    row.dailyPageNo = 0;
                    row.docId = -1;
                    row.docRowId = -1;
                    row.autoAccountItemCode = "";
                    row.rowOrder = (int)rowOrder;
                    if (debtorsum > creditorsum)
                    {
                        row.creditor = debtorsum - creditorsum;
                        row.debtor = 0;
                        rows1.Add(row);
                    }
                    else
                    {
                        row.creditor = 0;
                        row.debtor = creditorsum - debtorsum;
                        rows1.Insert(0, row);
                    }
                }

                //تصحیح شماره ردیف
                rowOrder = 5;
                DocAmount = 0;
                for (int i = 0; i < rows1.Count; i++)
                {
                    DocAmount += rows1[i].debtor;
                    rows1[i].rowOrder = (int)rowOrder;
                    rowOrder++;
                }
            }
            else
            {//سند تصحیح وجود ندارد و باید ایجاد شود
                // Takes a new docId from whatever table db currently targets. createDoc builds the
                // voucher from the docClass, which carries no id.
                DocId = db.GetProperID("docId");               
                DocNo = man.getProperDocNo((int)FiscalYearId);
                IssueDate = Commons.DateTimeManager.GetNowDateLong();
                title = StudentDocTypes.DocTitle_SaveStudentRebateEdit;
                DocAmount = Math.Abs(Amount);
                if (Amount > 0)//حساب تخفیف بدهکار شده و حساب دانش آموز بستانکار شده است
                {
                    long AbsAmount = DocAmount;
                    docRowClass item = new docRowClass();
                    item.accountId = Accounts.TakhfifAccountId;
                    item.dailyPageNo = 0;
                    item.docId = -1;
                    item.docRowId = -1;
                    item.autoAccountItemCode = "";
                    item.rowOrder = (int)rowOrder;
                    rowOrder += 5;
                    item.autoAccountItemCode = "";
                    item.creditor = 0;
                    item.debtor = AbsAmount;
                    rows1.Add(item);

                    item = new docRowClass();
                    item.accountId = StudentDebtorAccountId;
                    item.dailyPageNo = 0;
                    item.docId = -1;
                    item.docRowId = -1;
                    item.autoAccountItemCode = "";
                    item.rowOrder = (int)rowOrder;
                    rowOrder += 5;
                    item.autoAccountItemCode = "";
                    item.creditor = AbsAmount;
                    item.debtor = 0;
                    rows1.Add(item);
                }
                else if (Amount < 0)//حساب دانش آموز بدهکار شده و حساب تخفیف بستانکار شده است
                {
                    long AbsAmount = DocAmount;

                    docRowClass item = new docRowClass();
                    item.accountId = StudentDebtorAccountId;
                    item.dailyPageNo = 0;
                    item.docId = -1;
                    item.docRowId = -1;
                    item.autoAccountItemCode = "";
                    item.rowOrder = (int)rowOrder;
                    rowOrder += 5;
                    item.autoAccountItemCode = "";
                    item.creditor = 0;
                    item.debtor = AbsAmount;
                    rows1.Add(item);

                    item = new docRowClass();
                    item.accountId = Accounts.TakhfifAccountId;
                    item.dailyPageNo = 0;
                    item.docId = -1;
                    item.docRowId = -1;
                    item.autoAccountItemCode = "";
                    item.rowOrder = (int)rowOrder;
                    rowOrder += 5;
                    item.autoAccountItemCode = "";
                    item.creditor = AbsAmount;
                    item.debtor = 0;
                    rows1.Add(item);
                }
                else//این حالت نباید برقرار شود
                {
                    return;
                }
            }

            docClass doc = new docClass();
            doc.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            doc.IsFinalized = false;
            doc.issueDate = IssueDate;
            doc.title = title;
            doc.attachment = "";
            doc.docNo = (int)DocNo;
            doc.DocType = StudentDocTypes.DocType_SaveStudentRebateEdit;
            doc.creditorSum = DocAmount;
            doc.debtorSum = DocAmount;
            doc.EduYearId = EduYearId;
            doc.docRows = rows1;
            if (rows1.Count > 0)
            {
                doc = man.createDoc(doc);
            }
            db.DisConnect();

        }


        /// <summary>
        /// Rebuilds the single voucher for one day's student payments with the same prepayment flag
        /// and accounting type.
        /// </summary>
        public override void CreateStudentPaymentDoc(long PayDate, bool IsPishPardakht, int AccountingType, long EduYearId)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            DocsWorker worker = new DocsWorker();
            STDocClass strDoc = worker.GetStudentsPaymentDoc(db, PayDate, IsPishPardakht, AccountingType);
            AccountClass[] account = Accounts.getBankAccounts();
            // A school with no bank account still takes cash, and getBankAccounts gives null then.
            if (account == null)
                account = new AccountClass[0];
            DocManager man = new DocManager();

            db.TableName = "StudentPayments";
            db.Condition = "(PayDate=" + PayDate + ")AND(IsPishPardakht=" + (IsPishPardakht ? "1" : "0") + ")AND(AccountingType=" + AccountingType + ")";
            DataRow row = db.LoadRecords().Rows[0];

            //get Doc No
            int docNo = man.getProperDocNo(Properties.Settings.Default.currentFiscalYearId);
            long docid = 0;
            // These nested checks skip a null, empty or non-positive docId, so only a real linked
            // voucher is replaced.
            if (row["docId"] != null)
                if (!row["docId"].ToString().Equals(""))
                    if (long.Parse(row["docId"].ToString()) > 0)
                    {
                        docid = long.Parse(row["docId"].ToString());
                        db.TableName = "docs";
                        db.Condition = "(docId=" + row["docId"].ToString() + ")";
                        // If the number lookup fails, the freshly reserved number is kept.
                        try
                        {
                            docNo = db.GetValueAsInt("docNo");
                        }
                        catch
                        {
                        }
                    }

            //create Doc
            string ControlNumber = "";
            // The old voucher is deleted only after its number is read, so the rebuilt voucher
            // keeps the same number.
            if (docid > 0) man.DeleteDoc(docid, false);

            docClass doc = ConvertStudentsPaymentDoc(strDoc, docNo, account);
            doc.EduYearId = EduYearId;
            doc = man.createDoc(doc);
            //save docid to StudentPayments Table
            db.OrderBy = "";
            // All payment rows with the same date, prepayment flag and accounting type share one
            // voucher, so all of them are relinked.
            ControlNumber = "(PayDate=" + PayDate + ")AND(IsPishPardakht=" + (IsPishPardakht ? "1" : "0") + ")AND(AccountingType=" + AccountingType + ")";
            db.ResetDB();
            db.TableName = "StudentPayments";
            db.Condition = ControlNumber;
            db.AddFieldValue("docId", doc.docId);
            db.Update();

            //delete docs that don't have any StudentPayment item
            db.Condition = "";
            string cmd;
            // Access takes plain quoted literals. The other engines get DBAccess.NN, the N prefix
            // that SQL Server needs for Unicode literals and nothing on SQLite.
            if (Commons.ConnectionSetting.CurrentDatabaseType == Commons.DatabaseType.Access || Commons.ConnectionSetting.CurrentDatabaseType == Commons.DatabaseType.Access2010)
            {
                cmd = @"DELETE  FROM Docs WHERE ((DocType='" + StudentDocTypes.DocType_SaveStudentPayment + @"')OR(DocType='" + StudentDocTypes.DocType_SaveStudentPishPardakht + @"'))AND(FiscalYearID=" + doc.fiscalYearId + @")AND(docID NOT IN (SELECT docId FROM StudentPayments WHERE NOT(StudentPayments.docId IS NULL)))";
                db.RunSQL(cmd);//            ok
            }
            else
            {
                cmd = @"DELETE  FROM Docs WHERE ((DocType=" + DBAccess.NN + "'" + StudentDocTypes.DocType_SaveStudentPayment + @"')OR(DocType=" + DBAccess.NN + "'" + StudentDocTypes.DocType_SaveStudentPishPardakht + @"'))AND(FiscalYearID=" + doc.fiscalYearId + @")AND(docID NOT IN (SELECT docId FROM StudentPayments WHERE NOT(StudentPayments.docId IS NULL)))";
                db.RunSQL(cmd);//            ok
            }
            db.DisConnect();
            // DocsCounter counts vouchers created in this session. The setting is only raised
            // here, not saved.
            Properties.Settings.Default.DocsCounter++;
        }


        /// <summary>
        /// Debits each bank with the sum of its deposits, listing each deposit slip as a detail.
        /// Cash and petty-cash amounts are debited per account, and the source rows are then copied
        /// with their own sides.
        /// </summary>
        private docClass ConvertStudentsPaymentDoc(STDocClass inDoc, int docNo, AccountClass[] BankAccounts)
        {
            long[] accSum = new long[BankAccounts.Length];
            List<docRowDetailClass>[] docDetail = new List<docRowDetailClass>[BankAccounts.Length];
            int i = 0;
            for (; i < accSum.Length; i++)
            {
                accSum[i] = 0;
                docDetail[i] = new List<docRowDetailClass>();
            }
            docClass ret = new docClass();
            ret.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            ret.IsFinalized = false;
            ret.issueDate = inDoc.IssueDate;
            ret.title = inDoc.Title;
            ret.attachment = inDoc.Attachment;
            ret.docNo = docNo;
            ret.DocType = inDoc.DocType;
            ret.creditorSum = inDoc.Amount;
            ret.debtorSum = inDoc.Amount;

            List<long> tmpSandoogAccounts = new List<long>();
            List<long> tmpTankhwaAccounts = new List<long>();
            List<long> tmpSandoogAmounts = new List<long>();
            List<long> tmpTankhwaAmounts = new List<long>();
            foreach (STDocRowClass row in inDoc.Rows)
            {
                STDocRowClass r = row;
                // Rows with a bank account go to the bank totals. Others go to a cash box if they
                // have one, else to petty cash, else to no debit row at all.
                if (r.BankAccountId > 0)
                {
                    // A bank id missing from BankAccounts adds nothing to the debit side.
                    for (i = 0; i < BankAccounts.Length; i++)
                    {
                        if (BankAccounts[i].ID == r.BankAccountId)
                        {
                            accSum[i] += r.Creditor;
                            docRowDetailClass d = new docRowDetailClass();
                            d.amount = r.Creditor;
                            d.billNo = r.FishNo;
                            d.rowOrder = docDetail[i].Count + 1;
                            d.title = "فيش شماره " + r.FishNo;
                            docDetail[i].Add(d);
                            break;
                        }
                    }
                }
                else
                {

                    if (r.SandooghAccountId > 0)
                    {
                        if (tmpSandoogAccounts.IndexOf(r.SandooghAccountId) == -1)
                        {
                            // New accounts are inserted at index 0 in both lists, so the amount
                            // list stays aligned with the account list; output order is the
                            // reverse of first appearance.
                            tmpSandoogAccounts.Insert(0, r.SandooghAccountId);
                            tmpSandoogAmounts.Insert(0, r.Creditor);
                        }
                        else
                        {
                            tmpSandoogAmounts[tmpSandoogAccounts.IndexOf(r.SandooghAccountId)] += r.Creditor;
                        }
                    }
                    else if (r.TankhahAccountId > 0)
                    {
                        if (tmpTankhwaAccounts.IndexOf(r.TankhahAccountId) == -1)
                        {
                            tmpTankhwaAccounts.Insert(0, r.TankhahAccountId);
                            tmpTankhwaAmounts.Insert(0, r.Creditor);
                        }
                        else
                        {
                            tmpTankhwaAmounts[tmpTankhwaAccounts.IndexOf(r.TankhahAccountId)] += r.Creditor;
                        }
                    }
                }
            }
            List<docRowClass> rows = new List<docRowClass>();
            // Row orders go 5, 10, 15, leaving gaps for rows inserted later.
            int acOrderNumber = 5;
            for (i = 0; i < accSum.Length; i++)
            {
                if (accSum[i] > 0)
                {

                    // Merges details that share a slip number. Example: two details on slip 12 for
                    // 100 and 50 become one of 150. count drops with each removal so the outer
                    // loop stays in range.
                    int count = docDetail[i].Count;
                    for (int j = 0; j < count; j++)
                    {
                        for (int k = count - 1; k > j; k--)
                        {
                            if (docDetail[i][j].billNo.Equals(docDetail[i][k].billNo))
                            {
                                docDetail[i][j].amount += docDetail[i][k].amount;
                                docDetail[i].RemoveAt(k);
                                count--;
                            }
                        }
                    }



                    docRowClass item = new docRowClass();
                    item.accountId = BankAccounts[i].ID;
                    item.dailyPageNo = 0;
                    item.docId = -1;
                    item.docRowId = -1;
                    item.autoAccountItemCode = "";
                    item.rowOrder = acOrderNumber;
                    acOrderNumber += 5;
                    item.autoAccountItemCode = "";
                    item.creditor = 0;
                    item.debtor = accSum[i];
                    item.docRowDetails = docDetail[i];
                    rows.Add(item);
                }
            }
            for (i = 0; i < tmpSandoogAccounts.Count; i++)
            {
                docRowClass item = new docRowClass();
                item.accountId = tmpSandoogAccounts[i];
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = 0;
                item.debtor = tmpSandoogAmounts[i];
                rows.Add(item);
            }
            for (i = 0; i < tmpTankhwaAccounts.Count; i++)
            {
                docRowClass item = new docRowClass();
                item.accountId = tmpTankhwaAccounts[i];
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = 0;
                item.debtor = tmpTankhwaAmounts[i];
                rows.Add(item);
            }
            // The source rows follow the debit rows with their own sides. Balance depends on the
            // cash rows summing to the same amount.
            foreach (STDocRowClass row in inDoc.Rows)
            {
                STDocRowClass r = row;
                docRowClass item = new docRowClass();
                item.accountId = r.AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = r.Creditor;
                item.debtor = r.Debtor;
                rows.Add(item);
            }
            ret.docRows = rows;
            return ret;
        }

        /// <summary>
        /// The second payment style: the source rows already carry both sides, so they are copied
        /// with their slip details.
        /// </summary>
        public override void CreateStudentPaymentWay2Doc(long PayDate, bool IsPishPardakht, int AccountingType, long EduYearId)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            DocsWorker worker = new DocsWorker();
            STDocClass strDoc = worker.GetStudentsPaymentWay2Doc(db, PayDate, IsPishPardakht, AccountingType);

            DocManager man = new DocManager();

            db.TableName = "StudentPayments";
            db.Condition = "(PayDate=" + PayDate + ")AND(IsPishPardakht=" + (IsPishPardakht ? "1" : "0") + ")AND(AccountingType=" + AccountingType + ")";
            DataRow row = db.LoadRecords().Rows[0];

            //get Doc No
            int docNo = man.getProperDocNo(Properties.Settings.Default.currentFiscalYearId);
            long docid = 0;
            if (row["docId"] != null)
                if (!row["docId"].ToString().Equals(""))
                    if (long.Parse(row["docId"].ToString()) > 0)
                    {
                        docid = long.Parse(row["docId"].ToString());
                        db.TableName = "docs";
                        db.Condition = "(docId=" + row["docId"].ToString() + ")";
                        // Unlike the first payment style, a failed number lookup here is not
                        // caught.
                        docNo = db.GetValueAsInt("docNo");
                    }

            //create Doc
            string ControlNumber = "";
            if (docid > 0) man.DeleteDoc(docid, false);

            docClass doc = ConvertStudentsPaymentWay2Doc(strDoc, docNo);
            doc.EduYearId = EduYearId;
            doc = man.createDoc(doc);
            //save docid to StudentPayments Table
            db.OrderBy = "";
            ControlNumber = "(PayDate=" + PayDate + ")AND(IsPishPardakht=" + (IsPishPardakht ? "1" : "0") + ")AND(AccountingType=" + AccountingType + ")";
            db.ResetDB();
            db.TableName = "StudentPayments";
            db.Condition = ControlNumber;
            db.AddFieldValue("docId", doc.docId);
            db.Update();

            //delete docs that don't have any StudentPayment item
            db.Condition = "";
            string cmd;
            if (Commons.ConnectionSetting.CurrentDatabaseType == Commons.DatabaseType.Access || Commons.ConnectionSetting.CurrentDatabaseType == Commons.DatabaseType.Access2010)
            {
                cmd = @"DELETE  FROM Docs WHERE ((DocType='" + StudentDocTypes.DocType_SaveStudentPayment + @"')OR(DocType='" + StudentDocTypes.DocType_SaveStudentPishPardakht + @"'))AND(FiscalYearID=" + doc.fiscalYearId + @")AND(docID NOT IN (SELECT docId FROM StudentPayments WHERE NOT(StudentPayments.docId IS NULL)))";
                db.RunSQL(cmd);//            ok
            }
            else
            {
                cmd = @"DELETE  FROM Docs WHERE ((DocType=" + DBAccess.NN + "'" + StudentDocTypes.DocType_SaveStudentPayment + @"')OR(DocType=" + DBAccess.NN + "'" + StudentDocTypes.DocType_SaveStudentPishPardakht + @"'))AND(FiscalYearID=" + doc.fiscalYearId + @")AND(docID NOT IN (SELECT docId FROM StudentPayments WHERE NOT(StudentPayments.docId IS NULL)))";
                db.RunSQL(cmd);//            ok
            }
            db.DisConnect();
            
            Properties.Settings.Default.DocsCounter++;
        }


        private docClass ConvertStudentsPaymentWay2Doc(STDocClass inDoc, int docNo)
        {
            docClass ret = new docClass();
            ret.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            ret.IsFinalized = false;
            ret.issueDate = inDoc.IssueDate;
            ret.title = inDoc.Title;
            ret.attachment = inDoc.Attachment;
            ret.docNo = docNo;
            ret.DocType = inDoc.DocType;
            ret.creditorSum = inDoc.Amount;
            ret.debtorSum = inDoc.Amount;

            List<docRowClass> rows = new List<docRowClass>();
            int acOrderNumber = 5;
            foreach (STDocRowClass row in inDoc.Rows)
            {
                STDocRowClass r = row;
                docRowClass item = new docRowClass();
                item.accountId = r.AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = r.Creditor;
                item.debtor = r.Debtor;
                // One detail per slip, numbered from 1 within the row.
                if (r.FishNos.Count > 0)
                {
                    item.docRowDetails = new List<docRowDetailClass>();
                    foreach (FishClass fish in r.FishNos)
                    {
                        docRowDetailClass d = new docRowDetailClass();
                        d.amount = fish.Amount;
                        d.billNo = fish.No;
                        d.rowOrder = item.docRowDetails.Count + 1;
                        d.title = "فيش شماره " + fish.No;
                        item.docRowDetails.Add(d);
                    }
                }
                rows.Add(item);
            }
            ret.docRows = rows;
            return ret;
        }

        /// <summary>
        /// Returns the new voucher id, or -1 when automatic vouchers are off.
        /// </summary>
        public override long CreateStudentPaymentTahaghoghDoc(STDocClass inDoc, int docNo)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return -1;
            DocManager man = new DocManager();
            docClass doc = ConvertStudentPaymentTahaghoghDoc(inDoc, docNo);
            doc = man.createDoc(doc);
            Properties.Settings.Default.DocsCounter++;
            return doc.docId;
        }

        /// <summary>
        /// Every source row gives two rows: its Creditor amount debited to AccountId, then the same
        /// amount credited to OtherAccountId. All debits come before all credits.
        /// </summary>
        private docClass ConvertStudentPaymentTahaghoghDoc(STDocClass inDoc, int docNo)
        {
            docClass ret = new docClass();
            ret.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            ret.IsFinalized = false;
            ret.issueDate = inDoc.IssueDate;
            ret.title = inDoc.Title;
            ret.attachment = inDoc.Attachment;
            ret.docNo = docNo;
            ret.DocType = inDoc.DocType;
            ret.creditorSum = inDoc.Amount;
            ret.debtorSum = inDoc.Amount;

            List<docRowClass> rows = new List<docRowClass>();
            int acOrderNumber = 5;
            foreach (STDocRowClass row in inDoc.Rows)
            {
                STDocRowClass r = row;
                docRowClass item = new docRowClass();
                item.accountId = r.AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = 0;
                item.debtor = r.Creditor;
                rows.Add(item);
            }
            foreach (STDocRowClass row in inDoc.Rows)
            {
                STDocRowClass r = row;
                docRowClass item = new docRowClass();
                item.accountId = r.OtherAccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = r.Creditor;
                item.debtor = 0;
                rows.Add(item);
            }
            ret.docRows = rows;
            return ret;
        }



        /// <summary>
        /// Copies the source rows as given; returns -1 when automatic vouchers are off.
        /// </summary>
        public override long CreateStudentPaymentTahaghoghWay2Doc(STDocClass inDoc, int docNo)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return -1;
            DocManager man = new DocManager();
            docClass doc = ConvertStudentPaymentTahaghoghWay2Doc(inDoc, docNo);
            doc = man.createDoc(doc);
            Properties.Settings.Default.DocsCounter++;
            return doc.docId;
        }

        private docClass ConvertStudentPaymentTahaghoghWay2Doc(STDocClass inDoc, int docNo)
        {
            docClass ret = new docClass();
            ret.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            ret.IsFinalized = false;
            ret.issueDate = inDoc.IssueDate;
            ret.title = inDoc.Title;
            ret.attachment = inDoc.Attachment;
            ret.docNo = docNo;
            ret.DocType = inDoc.DocType;
            ret.creditorSum = inDoc.Amount;
            ret.debtorSum = inDoc.Amount;

            List<docRowClass> rows = new List<docRowClass>();
            int acOrderNumber = 5;
            foreach (STDocRowClass row in inDoc.Rows)
            {
                STDocRowClass r = row;
                docRowClass item = new docRowClass();
                item.accountId = r.AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = r.Creditor;
                item.debtor = r.Debtor;
                rows.Add(item);
            }
            ret.docRows = rows;
            return ret;
        }


        /// <summary>
        /// Builds one voucher for all specific payments of a pay date. It reuses the number of the
        /// linked voucher if there is one.
        /// </summary>
        public override void CreateStudentSpecificPaymentDoc(long PayDate, long EduYearId)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            DocsWorker worker = new DocsWorker();
            STDocClass strDoc = worker.GetStudentsSpecificPaymentDoc(db, PayDate);
            AccountClass[] account = Accounts.getBankAccounts();
            DocManager man = new DocManager();

            db.TableName = "StudentSpecificPayments";
            db.Condition = "PayDate=" + PayDate;
            // Assumes at least one payment row exists; with none, Rows[0] throws.
            DataRow row = db.LoadRecords().Rows[0];

            //get Doc No
            int docNo = man.getProperDocNo(Properties.Settings.Default.currentFiscalYearId);
            if (row["docId"] != null)
                if (!row["docId"].ToString().Equals(""))
                    if (long.Parse(row["docId"].ToString()) > 0)
                    {
                        db.TableName = "docs";
                        db.Condition = "(docId=" + row["docId"].ToString() + ")";
                        docNo = db.GetValueAsInt("docNo");
                    }

            //Delete Docs That Saved Before
            string con;
            if (Commons.ConnectionSetting.CurrentDatabaseType == DatabaseType.Access || Commons.ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
            {
                con = "(docs.DocType='" + StudentDocTypes.DocType_SaveStudentSpecificPayment + "') AND(docs.IssueDate=" + PayDate + @")";
            }
            else
            {
                con = "(docs.DocType=" + DBAccess.NN + "'" + StudentDocTypes.DocType_SaveStudentSpecificPayment + "') AND(docs.IssueDate=" + PayDate + @")";
            }
            // Every specific-payment voucher dated on this pay date is deleted, not only the one
            // linked to the row read above.
            List<docClass> _docs = man.getDocs(con,null);
            if(_docs!=null)
            {
                foreach (docClass doc in _docs)
                {
                    man.DeleteDoc(doc.docId, false);
                }
             }
            
            docClass is_Doc = ConvertStudentsSpecificPaymentDoc(strDoc, docNo, account);
            is_Doc.EduYearId = EduYearId;
            is_Doc = man.createDoc(is_Doc);
            //save docid to StudentSpecificPayments Table
            db.OrderBy = "";
            // Only rows not yet linked get the new voucher id.
            con = "(StudentSpecificPayments.PayDate=" + PayDate + ") AND(docId IS NULL)";
            db.ResetDB();
            db.TableName = "StudentSpecificPayments";
            db.Condition = con;
            db.AddFieldValue("docId", is_Doc.docId);
            db.Update();
            db.DisConnect();
            
            Properties.Settings.Default.DocsCounter++;
        }

        private docClass ConvertStudentsSpecificPaymentDoc(STDocClass inDoc, int docNo, AccountClass[] BankAccounts)
        {
            long[] accSum = new long[BankAccounts.Length];
            List<docRowDetailClass>[] docDetail = new List<docRowDetailClass>[BankAccounts.Length];
            int i = 0;
            for (; i < accSum.Length; i++)
            {
                accSum[i] = 0;
                docDetail[i] = new List<docRowDetailClass>();
            }
            docClass ret = new docClass();
            ret.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            ret.IsFinalized = false;
            ret.issueDate = inDoc.IssueDate;
            ret.title = inDoc.Title;
            ret.attachment = inDoc.Attachment;
            ret.docNo = docNo;
            ret.DocType = inDoc.DocType;
            // Twice the amount, because the rows hold two balanced pairs: the reversed prepayment
            // rows against income, and the banks against the original rows.
            ret.creditorSum = inDoc.Amount *2;
            ret.debtorSum = inDoc.Amount*2;
            foreach (STDocRowClass row in inDoc.Rows)
            {
                STDocRowClass r = row;
                for (i = 0; i < BankAccounts.Length; i++)
                {
                    if (BankAccounts[i].ID == r.BankAccountId)
                    {
                        accSum[i] += r.Creditor;
                        docRowDetailClass d = new docRowDetailClass();
                        d.amount = r.Creditor;
                        d.billNo = r.FishNo;
                        d.rowOrder = docDetail[i].Count + 1;
                        d.title = "فيش شماره " + r.FishNo;
                        docDetail[i].Add(d);
                        break;
                    }
                }
            }
            List<docRowClass> rows = new List<docRowClass>();
            int acOrderNumber = 5;
            foreach (STDocRowClass row in inDoc.Rows)
            {//شهریه های ویژه مربوط به پیش پرداخت
                STDocRowClass r = row;
                docRowClass item = new docRowClass();
                item.accountId = r.AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                // The sides are swapped on purpose, so this block reverses the prepayment rows;
                // the original sides are posted again at the end.
                item.creditor = r.Debtor;//<-----
                item.debtor = r.Creditor;//<-----
                rows.Add(item);
            }

            {//افزودن حساب درآمد شهریه
                docRowClass item = new docRowClass();
                item.accountId = Accounts.DaramadShahrieAccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                // One income credit for the whole amount balances the reversed rows above.
                item.creditor = inDoc.Amount;
                item.debtor = 0;
                rows.Add(item);
            }

            for (i = 0; i < accSum.Length; i++)
            {
                if (accSum[i] == 0)
                    continue;

                int count = docDetail[i].Count;
                for (int j = 0; j < count; j++)
                {
                    for (int k = count - 1; k > j; k--)
                    {
                        if (docDetail[i][j].billNo.Equals(docDetail[i][k].billNo))
                        {
                            docDetail[i][j].amount += docDetail[i][k].amount;
                            docDetail[i].RemoveAt(k);
                            count--;
                        }
                    }
                }



                docRowClass item = new docRowClass();
                item.accountId = BankAccounts[i].ID;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = 0;
                item.debtor = accSum[i];
                item.docRowDetails = docDetail[i];
                rows.Add(item);
            }
            foreach (STDocRowClass row in inDoc.Rows)
            {//شهریه های مربوط به پیش پرداخت
                STDocRowClass r = row;
                docRowClass item = new docRowClass();
                item.accountId = r.AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = r.Creditor;
                item.debtor = r.Debtor;
                rows.Add(item);
            }
            ret.docRows = rows;
            return ret;
        }






        /// <summary>
        /// Rebuilds the voucher for one paid tuition instalment, reusing the number of the old one.
        /// </summary>
        public override void CreateStudentGhestPassedDoc(long GhestId, long EduYearId)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            DocsWorker worker = new DocsWorker();
            STDocClass strDoc = worker.GetStudentGhestPassedDoc(db, GhestId);
            AccountClass[] account = Accounts.getBankAccounts();
            // A school with no bank account still takes cash, and getBankAccounts gives null then.
            if (account == null)
                account = new AccountClass[0];
            DocManager man = new DocManager();

            db.OrderBy = "";
            db.TableName = "StudentShahrieAghsat";
            db.Condition = "ID=" + GhestId;
            DataRow row = db.LoadRecords().Rows[0];

            //get Doc No
            int docNo = man.getProperDocNo(Properties.Settings.Default.currentFiscalYearId);
            if (row["docId"] != null)
                if (!row["docId"].ToString().Equals(""))
                    if (long.Parse(row["docId"].ToString()) > 0)
                    {
                        db.TableName = "docs";
                        db.Condition = "(docId=" + row["docId"].ToString() + ")";
                        docNo = db.GetValueAsInt("docNo");
                        man.DeleteDoc(long.Parse(row["docId"].ToString()), false);
                    }


            docClass doc = ConvertStudentsGhestPassed(strDoc, docNo, account);
            doc.EduYearId = EduYearId;
            doc = man.createDoc(doc);
            //save docid to StudentShahrieAghsat Table
            db.OrderBy = "";
            string ControlNumber = "(ID=" + GhestId + ")";
            db.ResetDB();
            db.TableName = "StudentShahrieAghsat";
            db.Condition = ControlNumber;
            db.AddFieldValue("docId", doc.docId);
            db.Update();
            db.DisConnect();
            
            Properties.Settings.Default.DocsCounter++;
        }

        /// <summary>
        /// Same layout as the payment voucher: banks with slip details, then cash boxes, petty
        /// cash, and the source rows.
        /// </summary>
        private docClass ConvertStudentsGhestPassed(STDocClass inDoc, int docNo, AccountClass[] BankAccounts)
        {
            long[] accSum = new long[BankAccounts.Length];
            List<docRowDetailClass>[] docDetail = new List<docRowDetailClass>[BankAccounts.Length];
            int i = 0;
            for (; i < accSum.Length; i++)
            {
                accSum[i] = 0;
                docDetail[i] = new List<docRowDetailClass>();
            }
            docClass ret = new docClass();
            ret.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            ret.IsFinalized = false;
            ret.issueDate = inDoc.IssueDate;
            ret.title = inDoc.Title;
            ret.attachment = inDoc.Attachment;
            ret.docNo = docNo;
            ret.DocType = inDoc.DocType;
            ret.creditorSum = inDoc.Amount;
            ret.debtorSum = inDoc.Amount;

            List<long> tmpSandoogAccounts = new List<long>();
            List<long> tmpTankhwaAccounts = new List<long>();
            List<long> tmpSandoogAmounts = new List<long>();
            List<long> tmpTankhwaAmounts = new List<long>();
            foreach (STDocRowClass row in inDoc.Rows)
            {
                STDocRowClass r = row;
                if (r.BankAccountId > 0)
                {
                    for (i = 0; i < BankAccounts.Length; i++)
                    {
                        if (BankAccounts[i].ID == r.BankAccountId)
                        {
                            accSum[i] += r.Creditor;
                            docRowDetailClass d = new docRowDetailClass();
                            d.amount = r.Creditor;
                            d.billNo = r.FishNo;
                            d.rowOrder = docDetail[i].Count + 1;
                            d.title = "فيش شماره " + r.FishNo;
                            docDetail[i].Add(d);
                            break;
                        }
                    }
                }
                else
                {

                    if (r.SandooghAccountId > 0)
                    {
                        if (tmpSandoogAccounts.IndexOf(r.SandooghAccountId) == -1)
                        {
                            tmpSandoogAccounts.Insert(0, r.SandooghAccountId);
                            tmpSandoogAmounts.Insert(0, r.Creditor);
                        }
                        else
                        {
                            tmpSandoogAmounts[tmpSandoogAccounts.IndexOf(r.SandooghAccountId)] += r.Creditor;
                        }
                    }
                    else if (r.TankhahAccountId > 0)
                    {
                        if (tmpTankhwaAccounts.IndexOf(r.TankhahAccountId) == -1)
                        {
                            tmpTankhwaAccounts.Insert(0, r.TankhahAccountId);
                            tmpTankhwaAmounts.Insert(0, r.Creditor);
                        }
                        else
                        {
                            tmpTankhwaAmounts[tmpTankhwaAccounts.IndexOf(r.TankhahAccountId)] += r.Creditor;
                        }
                    }
                }
            }
            List<docRowClass> rows = new List<docRowClass>();
            int acOrderNumber = 5;
            for (i = 0; i < accSum.Length; i++)
            {
                if (accSum[i] > 0)
                {

                    int count = docDetail[i].Count;
                    for (int j = 0; j < count; j++)
                    {
                        for (int k = count - 1; k > j; k--)
                        {
                            if (docDetail[i][j].billNo.Equals(docDetail[i][k].billNo))
                            {
                                docDetail[i][j].amount += docDetail[i][k].amount;
                                docDetail[i].RemoveAt(k);
                                count--;
                            }
                        }
                    }



                    docRowClass item = new docRowClass();
                    item.accountId = BankAccounts[i].ID;
                    item.dailyPageNo = 0;
                    item.docId = -1;
                    item.docRowId = -1;
                    item.autoAccountItemCode = "";
                    item.rowOrder = acOrderNumber;
                    acOrderNumber += 5;
                    item.autoAccountItemCode = "";
                    item.creditor = 0;
                    item.debtor = accSum[i];
                    item.docRowDetails = docDetail[i];
                    rows.Add(item);
                }
            }
            for (i = 0; i < tmpSandoogAccounts.Count; i++)
            {
                docRowClass item = new docRowClass();
                item.accountId = tmpSandoogAccounts[i];
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = 0;
                item.debtor = tmpSandoogAmounts[i];
                rows.Add(item);
            }
            for (i = 0; i < tmpTankhwaAccounts.Count; i++)
            {
                docRowClass item = new docRowClass();
                item.accountId = tmpTankhwaAccounts[i];
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = 0;
                item.debtor = tmpTankhwaAmounts[i];
                rows.Add(item);
            }
            foreach (STDocRowClass row in inDoc.Rows)
            {
                STDocRowClass r = row;
                docRowClass item = new docRowClass();
                item.accountId = r.AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = r.Creditor;
                item.debtor = r.Debtor;
                rows.Add(item);
            }
            ret.docRows = rows;
            return ret;
        }

        public override void CreateStudentChequeDoc(long ChequeId, long IssueDate, bool IsPishPardakht, long EduYearId)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            DocsWorker worker = new DocsWorker();
            STDocClass strDoc = worker.GetStudentChequeDos(db, ChequeId, IssueDate, IsPishPardakht);
            DocManager man = new DocManager();

            db.OrderBy = "";
            db.TableName = "StudentCheques";
            int docNo = man.getProperDocNo(Properties.Settings.Default.currentFiscalYearId);
            // A non-positive cheque id skips the lookup, so a fresh number is used and no old
            // voucher is deleted.
            if (ChequeId > 0)
            {
                db.Condition = "ID=" + ChequeId;
                DataRow row = db.LoadRecords().Rows[0];

                //get Doc No
                
                if (row["docId"] != null)
                    if (!row["docId"].ToString().Equals(""))
                        if (long.Parse(row["docId"].ToString()) > 0)
                        {
                            db.TableName = "docs";
                            db.Condition = "(docId=" + row["docId"].ToString() + ")";
                            docNo = db.GetValueAsInt("docNo");
                            man.DeleteDoc(long.Parse(row["docId"].ToString()), false);
                        }
            }


            docClass doc = ConvertStudentCheque(strDoc, docNo);
            doc.EduYearId = EduYearId;
            doc = man.createDoc(doc);
            //save docid to StudentCheques Table
            db.OrderBy = "";
            string ControlNumber = "(ID=" + ChequeId + ")";
            // With integrated cheque vouchers, every cheque taken on that date is linked to this
            // one voucher, not just this cheque.
            if (STVariables.IntegrateSaveStudentChequesDocs)
            {
                ControlNumber = "(TakeDate=" + IssueDate + ")";
            }
            db.ResetDB();
            db.TableName = "StudentCheques";
            db.Condition = ControlNumber;
            db.AddFieldValue("docId", doc.docId);
            db.Update();

            //delete docs that don't have any StudentCheques item
            db.Condition = "";
            string cmd;
            if (Commons.ConnectionSetting.CurrentDatabaseType == Commons.DatabaseType.Access || Commons.ConnectionSetting.CurrentDatabaseType == Commons.DatabaseType.Access2010)
            {
                // Removes this year's received-cheque vouchers no cheque points to, which can
                // happen after integration moved rows to a new voucher.
                cmd = @"DELETE  FROM Docs WHERE ((DocType='" + StudentDocTypes.DocType_SaveStudentCheques + @"')OR(DocType='" + StudentDocTypes.DocType_SaveStudentChequesPishPardakht + @"'))AND(FiscalYearID=" + doc.fiscalYearId + @")AND(docID NOT IN (SELECT docId FROM StudentCheques WHERE NOT(StudentCheques.docId IS NULL)))";
                db.RunSQL(cmd);//            ok
            }
            else
            {
                cmd = @"DELETE  FROM Docs WHERE ((DocType=" + DBAccess.NN + "'" + StudentDocTypes.DocType_SaveStudentCheques + @"')OR(DocType=" + DBAccess.NN + "'" + StudentDocTypes.DocType_SaveStudentChequesPishPardakht + @"'))AND(FiscalYearID=" + doc.fiscalYearId + @")AND(docID NOT IN (SELECT docId FROM StudentCheques WHERE NOT(StudentCheques.docId IS NULL)))";
                db.RunSQL(cmd);//            ok
            }

            db.DisConnect();
            Properties.Settings.Default.DocsCounter++;
        }

        /// <summary>
        /// Debits receivable notes, per school in Mojtama mode, against the cheque's source rows.
        /// </summary>
        private docClass ConvertStudentCheque(STDocClass inDoc, int docNo)
        {
            docClass ret = new docClass();
            ret.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            ret.IsFinalized = false;
            ret.issueDate = inDoc.IssueDate;
            ret.title = inDoc.Title;
            ret.attachment = inDoc.Attachment;
            ret.docNo = docNo;
            ret.DocType = inDoc.DocType;
            ret.creditorSum = inDoc.Amount;
            ret.debtorSum = inDoc.Amount;

            List<long> schId = new List<long>();
            List<long> schAmounts = new List<long>();
            // In Mojtama mode, amounts are grouped per school, adding Creditor and Debtor because
            // each row holds only one side.
            if (STVariables.VabastegiType == VabastegiTypes.Mojtama)
            {
                foreach (STDocRowClass row in inDoc.Rows)
                {
                    STDocRowClass r = row;
                    int SchoolExist = schId.IndexOf(r.SchoolId);
                    if (SchoolExist == -1)
                    {
                        schId.Insert(0, r.SchoolId);
                        schAmounts.Insert(0, r.Creditor + r.Debtor);
                    }
                    else
                    {
                        schAmounts[SchoolExist] += (r.Creditor + r.Debtor);
                    }
                }
            }


            List<docRowClass> rows = new List<docRowClass>();
            int acOrderNumber = 5;

            if (STVariables.VabastegiType == VabastegiTypes.Mojtama)
            {
                DBAccess tmpdb = DBAccess.GetDB();
                tmpdb.KeepConnection = true;
                for (int i = 0; i < schId.Count; i++)
                {
                    docRowClass item = new docRowClass();
                    // Each school gets its own sub-account under the receivable notes account.
                    item.accountId = Accounts.GetSubSchoolAccountID(tmpdb, Accounts.AsnadDayaftaniAccountId, schId[i]);
                    item.dailyPageNo = 0;
                    item.docId = -1;
                    item.docRowId = -1;
                    item.autoAccountItemCode = "";
                    item.rowOrder = acOrderNumber;
                    acOrderNumber += 5;
                    item.autoAccountItemCode = "";
                    item.creditor = 0;
                    item.debtor = schAmounts[i];
                    rows.Add(item);
                }
                tmpdb.DisConnect();
            }
            else
            {
                docRowClass item = new docRowClass();
                item.accountId = Accounts.AsnadDayaftaniAccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = 0;
                // Outside Mojtama mode, one receivable notes debit covers the whole amount.
                item.debtor = inDoc.Amount;
                rows.Add(item);
            }
            foreach (STDocRowClass row in inDoc.Rows)
            {
                STDocRowClass r = row;
                docRowClass item = new docRowClass();
                item.accountId = r.AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = r.Creditor;
                item.debtor = r.Debtor;
                rows.Add(item);
            }
            ret.docRows = rows;
            return ret;
        }

        /// <summary>
        /// The second cheque style: the source rows are copied with their slip details, with no
        /// separate receivable notes row.
        /// </summary>
        public override void CreateStudentChequeWay2Doc(long ChequeId, long IssueDate, bool IsPishPardakht, long EduYearId)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            DocsWorker worker = new DocsWorker();
            STDocClass strDoc = worker.GetStudentChequeWay2Dos(db, ChequeId, IssueDate, IsPishPardakht);
            DocManager man = new DocManager();

            db.OrderBy = "";
            db.TableName = "StudentCheques";
            db.Condition = "ID=" + ChequeId;
            DataRow row = db.LoadRecords().Rows[0];

            //get Doc No
            int docNo = man.getProperDocNo(Properties.Settings.Default.currentFiscalYearId);
            if (row["docId"] != null)
                if (!row["docId"].ToString().Equals(""))
                    if (long.Parse(row["docId"].ToString()) > 0)
                    {
                        db.TableName = "docs";
                        db.Condition = "(docId=" + row["docId"].ToString() + ")";
                        docNo = db.GetValueAsInt("docNo");
                        man.DeleteDoc(long.Parse(row["docId"].ToString()), false);
                    }


            docClass doc = ConvertStudentChequeWay2(strDoc, docNo);
            doc.EduYearId = EduYearId;
            doc = man.createDoc(doc);
            //save docid to StudentCheques Table
            db.OrderBy = "";
            string ControlNumber = "(ID=" + ChequeId + ")";
            if (STVariables.IntegrateSaveStudentChequesDocs)
            {
                ControlNumber = "(TakeDate=" + IssueDate + ")";
            }
            db.ResetDB();
            db.TableName = "StudentCheques";
            db.Condition = ControlNumber;
            db.AddFieldValue("docId", doc.docId);
            db.Update();

            //delete docs that don't have any StudentCheques item
            db.Condition = "";
            string cmd;
            if (Commons.ConnectionSetting.CurrentDatabaseType == Commons.DatabaseType.Access || Commons.ConnectionSetting.CurrentDatabaseType == Commons.DatabaseType.Access2010)
            {
                cmd = @"DELETE  FROM Docs WHERE ((DocType='" + StudentDocTypes.DocType_SaveStudentCheques + @"')OR(DocType='" + StudentDocTypes.DocType_SaveStudentChequesPishPardakht + @"'))AND(FiscalYearID=" + doc.fiscalYearId + @")AND(docID NOT IN (SELECT docId FROM StudentCheques WHERE NOT(StudentCheques.docId IS NULL)))";
                db.RunSQL(cmd);//            ok
            }
            else
            {
                cmd = @"DELETE  FROM Docs WHERE ((DocType=" + DBAccess.NN + "'" + StudentDocTypes.DocType_SaveStudentCheques + @"')OR(DocType=" + DBAccess.NN + "'" + StudentDocTypes.DocType_SaveStudentChequesPishPardakht + @"'))AND(FiscalYearID=" + doc.fiscalYearId + @")AND(docID NOT IN (SELECT docId FROM StudentCheques WHERE NOT(StudentCheques.docId IS NULL)))";
                db.RunSQL(cmd);//            ok
            }

            db.DisConnect();
            Properties.Settings.Default.DocsCounter++;
        }

        private docClass ConvertStudentChequeWay2(STDocClass inDoc, int docNo)
        {
            docClass ret = new docClass();
            ret.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            ret.IsFinalized = false;
            ret.issueDate = inDoc.IssueDate;
            ret.title = inDoc.Title;
            ret.attachment = inDoc.Attachment;
            ret.docNo = docNo;
            ret.DocType = inDoc.DocType;
            ret.creditorSum = inDoc.Amount;
            ret.debtorSum = inDoc.Amount;


            List<docRowClass> rows = new List<docRowClass>();
            int acOrderNumber = 5;

            foreach (STDocRowClass row in inDoc.Rows)
            {
                STDocRowClass r = row;
                docRowClass item = new docRowClass();
                item.accountId = r.AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = r.Creditor;
                item.debtor = r.Debtor;
                if (r.FishNos.Count > 0)
                {
                    item.docRowDetails = new List<docRowDetailClass>();
                    foreach (FishClass fish in r.FishNos)
                    {
                        docRowDetailClass d = new docRowDetailClass();
                        d.amount = fish.Amount;
                        d.billNo = fish.No;
                        d.rowOrder = item.docRowDetails.Count + 1;
                        d.title = "فيش شماره " + fish.No;
                        item.docRowDetails.Add(d);
                    }
                }
                rows.Add(item);
            }
            ret.docRows = rows;
            return ret;
        }

        public override void CreateStudentChequePassedDoc(long ChequeId, long PassDate, long EduYearId)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            DocsWorker worker = new DocsWorker();
            STDocClass strDoc = worker.GetStudentChequePassedDoc(db, ChequeId, PassDate);
            AccountClass[] account = Accounts.getBankAccounts();
            DocManager man = new DocManager();

            db.OrderBy = "";
            db.TableName = "StudentCheques";
            db.Condition = "ID=" + ChequeId;
            // A non-positive id finds the cheque by pass date instead.
            if (ChequeId <= 0)
            {
                db.Condition = "(PassDate=" + PassDate + ")";
            }
            DataRow row = db.LoadRecords().Rows[0];

            //get Doc No
            int docNo = man.getProperDocNo(Properties.Settings.Default.currentFiscalYearId);
            // docId2 holds a cheque's pass voucher, separate from its receipt voucher in docId.
            if (row["docId2"] != null)
                if (!row["docId2"].ToString().Equals(""))
                    if (long.Parse(row["docId2"].ToString()) > 0)
                    {
                        db.TableName = "docs";
                        db.Condition = "(docId=" + row["docId2"].ToString() + ")";
                        docNo = db.GetValueAsInt("docNo");
                        man.DeleteDoc(long.Parse(row["docId2"].ToString()), false);
                    }


            docClass doc = ConvertStudentsChequesPassed(strDoc, docNo, account);
            doc.EduYearId = EduYearId;
            doc = man.createDoc(doc);
            //save docid to StudentCheques Table
            db.OrderBy = "";
            string ControlNumber = "(ID=" + ChequeId + ")";
            if (STVariables.IntegrateSaveStudentChequesDocs)
            {
                // With integration, every cheque passed on that date shares this voucher.
                ControlNumber = "(PassDate=" + PassDate + ")";
            }
            db.ResetDB();
            db.TableName = "StudentCheques";
            db.Condition = ControlNumber;
            db.AddFieldValue("docId2", doc.docId);
            db.Update();

            //delete docs that don't have any StudentCheques item
            db.Condition = "";
            string cmd;
            if (Commons.ConnectionSetting.CurrentDatabaseType == Commons.DatabaseType.Access || Commons.ConnectionSetting.CurrentDatabaseType == Commons.DatabaseType.Access2010)
            {
                // The cleanup uses the built voucher's own type and the docId2 column, so receipt
                // vouchers are not touched.
                cmd = @"DELETE  FROM Docs WHERE (DocType='" + doc.DocType + @"')AND(FiscalYearID=" + doc.fiscalYearId + @")AND(docID NOT IN (SELECT docId2 FROM StudentCheques WHERE NOT(StudentCheques.docId2 IS NULL)))";
                db.RunSQL(cmd);//            ok
            }
            else
            {
                cmd = @"DELETE  FROM Docs WHERE (DocType=" + DBAccess.NN + "'" + doc.DocType + @"')AND(FiscalYearID=" + doc.fiscalYearId + @")AND(docID NOT IN (SELECT docId2 FROM StudentCheques WHERE NOT(StudentCheques.docId2 IS NULL)))";
                db.RunSQL(cmd);//            ok
            }


            db.DisConnect();
            Properties.Settings.Default.DocsCounter++;
        }


        /// <summary>
        /// Debits banks, cash boxes and petty cash with the cashed amounts, and credits receivable
        /// notes, per school in Mojtama mode.
        /// </summary>
        private docClass ConvertStudentsChequesPassed(STDocClass inDoc, int docNo, AccountClass[] BankAccounts)
        {
            long[] accSum = new long[BankAccounts.Length];
            List<docRowDetailClass>[] docDetail = new List<docRowDetailClass>[BankAccounts.Length];
            int i = 0;
            for (; i < accSum.Length; i++)
            {
                accSum[i] = 0;
                docDetail[i] = new List<docRowDetailClass>();
            }
            docClass ret = new docClass();
            ret.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            ret.IsFinalized = false;
            ret.issueDate = inDoc.IssueDate;
            ret.title = inDoc.Title;
            ret.attachment = inDoc.Attachment;
            ret.docNo = docNo;
            ret.DocType = inDoc.DocType;
            ret.creditorSum = inDoc.Amount;
            ret.debtorSum = inDoc.Amount;

            List<long> tmpSandoogAccounts = new List<long>();
            List<long> tmpTankhwaAccounts = new List<long>();
            List<long> tmpSandoogAmounts = new List<long>();
            List<long> tmpTankhwaAmounts = new List<long>();

            List<long> schId = new List<long>();
            List<long> schAmounts = new List<long>();

            if (STVariables.VabastegiType == VabastegiTypes.Mojtama)
            {
                foreach (STDocRowClass row in inDoc.Rows)
                {
                    STDocRowClass r = row;
                    int SchoolExist = schId.IndexOf(r.SchoolId);
                    if (SchoolExist == -1)
                    {
                        schId.Insert(0, r.SchoolId);
                        schAmounts.Insert(0, r.Creditor + r.Debtor);
                    }
                    else
                    {
                        schAmounts[SchoolExist] += (r.Creditor + r.Debtor);
                    }
                }
            }

            foreach (STDocRowClass row in inDoc.Rows)
            {
                STDocRowClass r = row;
                if (r.BankAccountId > 0)
                {
                    for (i = 0; i < BankAccounts.Length; i++)
                    {
                        if (BankAccounts[i].ID == r.BankAccountId)
                        {
                            accSum[i] += r.Creditor;
                            docRowDetailClass d = new docRowDetailClass();
                            d.amount = r.Creditor;
                            d.billNo = r.FishNo;
                            d.rowOrder = docDetail[i].Count + 1;
                            d.title = "فيش شماره " + r.FishNo;
                            docDetail[i].Add(d);
                            break;
                        }
                    }
                }
                else
                {

                    if (r.SandooghAccountId > 0)
                    {
                        if (tmpSandoogAccounts.IndexOf(r.SandooghAccountId) == -1)
                        {
                            tmpSandoogAccounts.Insert(0, r.SandooghAccountId);
                            tmpSandoogAmounts.Insert(0, r.Creditor);
                        }
                        else
                        {
                            tmpSandoogAmounts[tmpSandoogAccounts.IndexOf(r.SandooghAccountId)] += r.Creditor;
                        }
                    }
                    else if (r.TankhahAccountId > 0)
                    {
                        if (tmpTankhwaAccounts.IndexOf(r.TankhahAccountId) == -1)
                        {
                            tmpTankhwaAccounts.Insert(0, r.TankhahAccountId);
                            tmpTankhwaAmounts.Insert(0, r.Creditor);
                        }
                        else
                        {
                            tmpTankhwaAmounts[tmpTankhwaAccounts.IndexOf(r.TankhahAccountId)] += r.Creditor;
                        }
                    }
                }
            }
            List<docRowClass> rows = new List<docRowClass>();
            int acOrderNumber = 5;
            for (i = 0; i < accSum.Length; i++)
            {
                if (accSum[i] > 0)
                {

                    int count = docDetail[i].Count;
                    for (int j = 0; j < count; j++)
                    {
                        for (int k = count - 1; k > j; k--)
                        {
                            if (docDetail[i][j].billNo.Equals(docDetail[i][k].billNo))
                            {
                                docDetail[i][j].amount += docDetail[i][k].amount;
                                docDetail[i].RemoveAt(k);
                                count--;
                            }
                        }
                    }



                    docRowClass item = new docRowClass();
                    item.accountId = BankAccounts[i].ID;
                    item.dailyPageNo = 0;
                    item.docId = -1;
                    item.docRowId = -1;
                    item.autoAccountItemCode = "";
                    item.rowOrder = acOrderNumber;
                    acOrderNumber += 5;
                    item.autoAccountItemCode = "";
                    item.creditor = 0;
                    item.debtor = accSum[i];
                    item.docRowDetails = docDetail[i];
                    rows.Add(item);
                }
            }
            for (i = 0; i < tmpSandoogAccounts.Count; i++)
            {
                docRowClass item = new docRowClass();
                item.accountId = tmpSandoogAccounts[i];
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = 0;
                item.debtor = tmpSandoogAmounts[i];
                rows.Add(item);
            }
            for (i = 0; i < tmpTankhwaAccounts.Count; i++)
            {
                docRowClass item = new docRowClass();
                item.accountId = tmpTankhwaAccounts[i];
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = 0;
                item.debtor = tmpTankhwaAmounts[i];
                rows.Add(item);
            }
            if (STVariables.VabastegiType == VabastegiTypes.Mojtama)
            {
                DBAccess tmpdb = DBAccess.GetDB();
                tmpdb.KeepConnection = true;
                for (i = 0; i < schId.Count; i++)
                {
                    docRowClass item = new docRowClass();
                    item.accountId = Accounts.GetSubSchoolAccountID(tmpdb, Accounts.AsnadDayaftaniAccountId, schId[i]);
                    item.dailyPageNo = 0;
                    item.docId = -1;
                    item.docRowId = -1;
                    item.autoAccountItemCode = "";
                    item.rowOrder = acOrderNumber;
                    acOrderNumber += 5;
                    item.autoAccountItemCode = "";
                    item.creditor =schAmounts[i];
                    item.debtor =0 ;
                    rows.Add(item);
                }
                tmpdb.DisConnect();
            }
            else
            {
                docRowClass item = new docRowClass();
                item.accountId = Accounts.AsnadDayaftaniAccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = inDoc.Amount;
                item.debtor = 0;
                rows.Add(item);
            }
            ret.docRows = rows;
            return ret;
        }


        public override void CreateStudentChequeReturnBackDoc(long ChequeId, long EduYearId)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            DocsWorker worker = new DocsWorker();
            STDocClass strDoc = worker.GetStudentChequeReturnBackDoc(db, ChequeId);
            DocManager man = new DocManager();

            db.OrderBy = "";
            db.TableName = "StudentCheques";
            db.Condition = "ID=" + ChequeId;
            DataRow row = db.LoadRecords().Rows[0];

            //get Doc No
            int docNo = man.getProperDocNo(Properties.Settings.Default.currentFiscalYearId);
            // docId3 holds the returned-cheque voucher.
            if (row["docId3"] != null)
                if (!row["docId3"].ToString().Equals(""))
                    if (long.Parse(row["docId3"].ToString()) > 0)
                    {
                        db.TableName = "docs";
                        db.Condition = "(docId=" + row["docId3"].ToString() + ")";
                        docNo = db.GetValueAsInt("docNo");
                        man.DeleteDoc(long.Parse(row["docId3"].ToString()), false);
                    }


            docClass doc = ConvertStudentsChequesReturnBack(strDoc, docNo);
            doc.EduYearId = EduYearId;
            doc = man.createDoc(doc);
            //save docid to StudentCheques Table
            db.OrderBy = "";
            string ControlNumber = "(ID=" + ChequeId + ")";
            db.ResetDB();
            db.TableName = "StudentCheques";
            db.Condition = ControlNumber;
            db.AddFieldValue("docId3", doc.docId);
            db.Update();
            db.DisConnect();
            
            Properties.Settings.Default.DocsCounter++;
        }

        /// <summary>
        /// Copies the source rows, then credits receivable notes for the same total, per school in
        /// Mojtama mode.
        /// </summary>
        private docClass ConvertStudentsChequesReturnBack(STDocClass inDoc, int docNo)
        {
            docClass ret = new docClass();
            ret.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            ret.IsFinalized = false;
            ret.issueDate = inDoc.IssueDate;
            ret.title = inDoc.Title;
            ret.attachment = inDoc.Attachment;
            ret.docNo = docNo;
            ret.DocType = inDoc.DocType;
            ret.creditorSum = inDoc.Amount;
            ret.debtorSum = inDoc.Amount;

            List<docRowClass> rows = new List<docRowClass>();
            int acOrderNumber = 5;

            List<long> schId = new List<long>();
            List<long> schAmounts = new List<long>();

            if (STVariables.VabastegiType == VabastegiTypes.Mojtama)
            {
                foreach (STDocRowClass row in inDoc.Rows)
                {
                    STDocRowClass r = row;
                    int SchoolExist = schId.IndexOf(r.SchoolId);
                    if (SchoolExist == -1)
                    {
                        schId.Insert(0, r.SchoolId);
                        schAmounts.Insert(0, r.Creditor + r.Debtor);
                    }
                    else
                    {
                        schAmounts[SchoolExist] += (r.Creditor + r.Debtor);
                    }
                }
            }

            foreach (STDocRowClass row in inDoc.Rows)
            {
                STDocRowClass r = row;
                docRowClass item = new docRowClass();
                item.accountId = r.AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = r.Creditor;
                item.debtor = r.Debtor;
                rows.Add(item);
            }
            if (STVariables.VabastegiType == VabastegiTypes.Mojtama)
            {
                DBAccess tmpdb = DBAccess.GetDB();
                tmpdb.KeepConnection = true;
                for (int i = 0; i < schId.Count; i++)
                {
                    docRowClass item = new docRowClass();
                    item.accountId = Accounts.GetSubSchoolAccountID(tmpdb, Accounts.AsnadDayaftaniAccountId, schId[i]);
                    item.dailyPageNo = 0;
                    item.docId = -1;
                    item.docRowId = -1;
                    item.autoAccountItemCode = "";
                    item.rowOrder = acOrderNumber;
                    acOrderNumber += 5;
                    item.autoAccountItemCode = "";
                    item.creditor = schAmounts[i];
                    item.debtor = 0;
                    rows.Add(item);
                }
                tmpdb.DisConnect();
            }
            else
            {
                docRowClass item = new docRowClass();
                item.accountId = Accounts.AsnadDayaftaniAccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = inDoc.Amount;
                item.debtor = 0;
                rows.Add(item);
            }
            ret.docRows = rows;
            return ret;
        }


        public override void CreateStudentChequeForooshDoc(long ChequeId, long ForooshDate)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            DocsWorker worker = new DocsWorker();
            STDocClass strDoc = worker.GetStudentChequeForooshDoc(db, ChequeId, ForooshDate);
            DocManager man = new DocManager();

            db.OrderBy = "";
            db.TableName = "StudentCheques";
            // Only cheques already linked to a sale voucher on this date are read, to find the
            // voucher that is rebuilt.
            db.Condition = "(ForooshDate=" + ForooshDate + ")AND(docId4>0)";
            DataTable dt = db.LoadRecords();

            //get Doc No
            int docNo = man.getProperDocNo(Properties.Settings.Default.currentFiscalYearId);
            if (db.IsEmptyTable(dt) == false)
            {
                DataRow row = dt.Rows[0];
                if (row["docId4"] != null)
                    if (!row["docId4"].ToString().Equals(""))
                        if (long.Parse(row["docId4"].ToString()) > 0)
                        {
                            db.TableName = "docs";
                            db.Condition = "(docId=" + row["docId4"].ToString() + ")";
                            docNo = db.GetValueAsInt("docNo");
                            man.DeleteDoc(long.Parse(row["docId4"].ToString()), false);
                        }
            }
            // The creditors debited are those of the cheques in the new voucher, so a first sale
            // on this date, not yet linked to any voucher, is debited too.
            List<long> creditorAccounts = new List<long>();
            foreach (STDocRowClass r in strDoc.Rows)
            {
                if (creditorAccounts.IndexOf(r.AccountId) == -1)
                {
                    creditorAccounts.Add(r.AccountId);
                }
            }
            docClass doc = ConvertStudentsChequesForoosh(strDoc, docNo, creditorAccounts);
            doc = man.createDoc(doc);
            //save docid to StudentCheques Table
            db.OrderBy = "";
            string ControlNumber = "(ForooshDate=" + ForooshDate + ")";
            db.ResetDB();
            db.TableName = "StudentCheques";
            db.Condition = ControlNumber;
            // Every cheque sold on that date is linked to the new voucher.
            db.AddFieldValue("docId4", doc.docId);
            db.Update();
            db.DisConnect();
            Properties.Settings.Default.DocsCounter++;
        }

        /// <summary>
        /// Debits each creditor account with its cheques, one detail per cheque number, and credits
        /// receivable notes.
        /// </summary>
        private docClass ConvertStudentsChequesForoosh(STDocClass inDoc, int docNo, List<long> CreditorAccounts)
        {
            long[] accSum = new long[CreditorAccounts.Count];
            List<docRowDetailClass>[] docDetail = new List<docRowDetailClass>[CreditorAccounts.Count];
            int i = 0;
            for (; i < accSum.Length; i++)
            {
                accSum[i] = 0;
                docDetail[i] = new List<docRowDetailClass>();
            }
            docClass ret = new docClass();
            ret.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            ret.IsFinalized = false;
            ret.issueDate = inDoc.IssueDate;
            ret.title = inDoc.Title;
            ret.attachment = inDoc.Attachment;
            ret.docNo = docNo;
            ret.DocType = inDoc.DocType;
            ret.creditorSum = inDoc.Amount;
            ret.debtorSum = inDoc.Amount;


            List<docRowClass> rows = new List<docRowClass>();
            int acOrderNumber = 5;


            List<long> schId = new List<long>();
            List<long> schAmounts = new List<long>();
            if (STVariables.VabastegiType == VabastegiTypes.Mojtama)
            {
                foreach (STDocRowClass row in inDoc.Rows)
                {
                    STDocRowClass r = row;
                    int SchoolExist = schId.IndexOf(r.SchoolId);
                    if (SchoolExist == -1)
                    {
                        schId.Insert(0, r.SchoolId);
                        schAmounts.Insert(0, r.Creditor + r.Debtor);
                    }
                    else
                    {
                        schAmounts[SchoolExist] += (r.Creditor + r.Debtor);
                    }
                }
            }


            foreach (STDocRowClass row in inDoc.Rows)
            {
                STDocRowClass r = row;
                for (i = 0; i < CreditorAccounts.Count; i++)
                {
                    if (CreditorAccounts[i] == r.AccountId)
                    {
                        // The cheque amount here is taken from the Debtor side of the source row.
                        accSum[i] += r.Debtor;
                        docRowDetailClass d = new docRowDetailClass();
                        d.amount = r.Debtor;
                        d.billNo = r.FishNo;
                        d.rowOrder = docDetail[i].Count + 1;
                        // The detail title is the bare cheque number, with no prefix.
                        d.title = r.FishNo;
                        docDetail[i].Add(d);
                        break;
                    }
                }
            }
            for (i = 0; i < accSum.Length; i++)
            {
                int count = docDetail[i].Count;
                for (int j = 0; j < count; j++)
                {
                    for (int k = count - 1; k > j; k--)
                    {
                        if (docDetail[i][j].billNo.Equals(docDetail[i][k].billNo))
                        {
                            docDetail[i][j].amount += docDetail[i][k].amount;
                            docDetail[i].RemoveAt(k);
                            count--;
                        }
                    }
                }
                docRowClass item = new docRowClass();
                item.accountId = CreditorAccounts[i];
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = 0;
                item.debtor = accSum[i];
                item.docRowDetails = docDetail[i];
                rows.Add(item);
            }
            if (STVariables.VabastegiType == VabastegiTypes.Mojtama)
            {
                DBAccess tmpdb = DBAccess.GetDB();
                tmpdb.KeepConnection = true;
                for (i = 0; i < schId.Count; i++)
                {
                    docRowClass item = new docRowClass();
                    item.accountId = Accounts.GetSubSchoolAccountID(tmpdb, Accounts.AsnadDayaftaniAccountId, schId[i]);
                    item.dailyPageNo = 0;
                    item.docId = -1;
                    item.docRowId = -1;
                    item.autoAccountItemCode = "";
                    item.rowOrder = acOrderNumber;
                    acOrderNumber += 5;
                    item.autoAccountItemCode = "";
                    item.creditor = schAmounts[i];
                    item.debtor = 0;
                    rows.Add(item);
                }
                tmpdb.DisConnect();
            }
            else
            {
                docRowClass item = new docRowClass();
                item.accountId = Accounts.AsnadDayaftaniAccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = inDoc.Amount;
                item.debtor = 0;
                rows.Add(item);
            }
            ret.docRows = rows;
            return ret;
        }



        public override void CreateStudentShahrieReturnBackDoc(long StudentShahrieReturnBackId, long EduYearId)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            DocsWorker worker = new DocsWorker();
            STDocClass strDoc = worker.GetStudentShahrieReturnBackDoc(db, StudentShahrieReturnBackId);
            DocManager man = new DocManager();

            db.OrderBy = "";
            db.TableName = "StudentShahrieReturnBack";
            db.Condition = "ID=" + StudentShahrieReturnBackId;
            DataRow row = db.LoadRecords().Rows[0];

            //get Doc No
            int docNo = man.getProperDocNo(Properties.Settings.Default.currentFiscalYearId);
            if (row["docId"] != null)
                if (!row["docId"].ToString().Equals(""))
                    if (long.Parse(row["docId"].ToString()) > 0)
                    {
                        db.TableName = "docs";
                        db.Condition = "(docId=" + row["docId"].ToString() + ")";
                        docNo = db.GetValueAsInt("docNo");
                        man.DeleteDoc(long.Parse(row["docId"].ToString()), false);
                    }


            docClass doc = ConvertStudentShahrieReturnBackDoc(strDoc, docNo);
            doc.EduYearId = EduYearId;
            doc = man.createDoc(doc);
            //save docid to StudentShahrieReturnBack Table
            db.OrderBy = "";
            string ControlNumber = "(ID=" + StudentShahrieReturnBackId + ")";
            db.ResetDB();
            db.TableName = "StudentShahrieReturnBack";
            db.Condition = ControlNumber;
            db.AddFieldValue("docId", doc.docId);
            db.Update();
            db.DisConnect();
            
            Properties.Settings.Default.DocsCounter++;
        }


        private docClass ConvertStudentShahrieReturnBackDoc(STDocClass inDoc, int docNo)
        {
            docClass ret = new docClass();
            ret.OtherId = inDoc.OtherId;
            ret.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            ret.IsFinalized = false;
            ret.issueDate = inDoc.IssueDate;
            ret.title = inDoc.Title;
            ret.attachment = inDoc.Attachment;
            ret.docNo = docNo;
            ret.DocType = inDoc.DocType;
            ret.creditorSum = inDoc.Amount;
            ret.debtorSum = inDoc.Amount;


            List<docRowClass> rows = new List<docRowClass>();
            int acOrderNumber = 5;
            {
                docRowClass item = new docRowClass();
                // Assumes the source has exactly two rows, in order; fewer throws.
                item.accountId = inDoc.Rows[0].AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = inDoc.Rows[0].Creditor;
                item.debtor = inDoc.Rows[0].Debtor;
                rows.Add(item);
            }
            {
                docRowClass item = new docRowClass();
                item.accountId = inDoc.Rows[1].AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = inDoc.Rows[1].Creditor;
                item.debtor = inDoc.Rows[1].Debtor;
                rows.Add(item);
            }
            ret.docRows = rows;
            return ret;
        }



        public override void CreateStudentShahrieReturnBackDocDaramad(long StudentCancelEduId, long DaramadDate, long EduYearId)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            DocsWorker worker = new DocsWorker();
            STDocClass strDoc = worker.GetStudentShahrieReturnBackDaramadDoc(db, StudentCancelEduId);
            DocManager man = new DocManager();

            db.OrderBy = "";
            db.TableName = "StudentCancelEdu";
            db.Condition = "ID=" + StudentCancelEduId;
            DataRow row = db.LoadRecords().Rows[0];

            //get Doc No
            int docNo = man.getProperDocNo(Properties.Settings.Default.currentFiscalYearId);
            if (row["docId"] != null)
                if (!row["docId"].ToString().Equals(""))
                    if (long.Parse(row["docId"].ToString()) > 0)
                    {
                        db.TableName = "docs";
                        db.Condition = "(docId=" + row["docId"].ToString() + ")";
                        docNo = db.GetValueAsInt("docNo");
                        man.DeleteDoc(long.Parse(row["docId"].ToString()), false);
                    }

            // StudentId is read but not used further here.
            long StudentId = long.Parse(row["StudentId"].ToString());
            docClass doc = ConvertStudentShahrieReturnBackDocDaramad(strDoc, docNo);
            doc.EduYearId = EduYearId;
            // The income voucher is dated on the given income date, not on the source's date.
            doc.issueDate = DaramadDate;
            doc = man.createDoc(doc);
            //save docid to StudentCancelEdu Table
            db.OrderBy = "";
            string ControlNumber = "(ID=" + StudentCancelEduId + ")";
            db.ResetDB();
            db.TableName = "StudentCancelEdu";
            db.Condition = ControlNumber;
            db.AddFieldValue("docId", doc.docId);
            db.Update();
            db.DisConnect();
            
            Properties.Settings.Default.DocsCounter++;
        }

        private docClass ConvertStudentShahrieReturnBackDocDaramad(STDocClass inDoc, int docNo)
        {
            docClass ret = new docClass();
            ret.OtherId = inDoc.OtherId;
            ret.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            ret.IsFinalized = false;
            ret.issueDate = inDoc.IssueDate;
            ret.title = inDoc.Title;
            ret.attachment = inDoc.Attachment;
            ret.docNo = docNo;
            ret.DocType = inDoc.DocType;
            ret.creditorSum = inDoc.Amount;
            ret.debtorSum = inDoc.Amount;


            List<docRowClass> rows = new List<docRowClass>();
            int acOrderNumber = 5;
            for (int ind = 0; ind < inDoc.Rows.Count; ind++)
            {
                STDocRowClass strItem = inDoc.Rows[ind]; ;
                docRowClass item = new docRowClass();
                item.accountId = strItem.AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = strItem.Creditor;
                item.debtor = strItem.Debtor;
                rows.Add(item);
            }

            ret.docRows = rows;
            return ret;
        }



        public override void CreateStudentShahrieReturnBackDocPayment(long StudentShahrieReturnBackId, long PayDate, long EduYearId)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            DocsWorker worker = new DocsWorker();
            STDocClass strDoc = worker.GetStudentShahrieReturnBackPaymentDoc(db, StudentShahrieReturnBackId, PayDate);
            DocManager man = new DocManager();

            db.OrderBy = "";
            db.TableName = "StudentShahrieReturnBack";
            db.Condition = "ID=" + StudentShahrieReturnBackId;
            DataRow row = db.LoadRecords().Rows[0];

            //get Doc No
            int docNo = man.getProperDocNo(Properties.Settings.Default.currentFiscalYearId);
            if (row["docId2"] != null)
                if (!row["docId2"].ToString().Equals(""))
                    if (long.Parse(row["docId2"].ToString()) > 0)
                    {
                        db.TableName = "docs";
                        db.Condition = "(docId=" + row["docId2"].ToString() + ")";
                        docNo = db.GetValueAsInt("docNo");
                        man.DeleteDoc(long.Parse(row["docId2"].ToString()), false);
                    }

            // Without a real cheque id, the update below runs with chequeId -1.
            long RealChequeId = -1;
            if (row["RealChequeId"] != null)
                if (!row["RealChequeId"].ToString().Equals(""))
                {
                    RealChequeId = long.Parse(row["RealChequeId"].ToString());
                }



            docClass doc = ConvertStudentShahrieReturnBackDocPayment(strDoc, docNo);
            doc.EduYearId = EduYearId;
            doc = man.createDoc(doc);
            //save docid to StudentShahrieReturnBack Table
            db.OrderBy = "";
            string ControlNumber = "(ID=" + StudentShahrieReturnBackId + ")";
            db.ResetDB();
            db.TableName = "StudentShahrieReturnBack";
            db.Condition = ControlNumber;
            db.AddFieldValue("docId2", doc.docId);
            db.Update();
            
            db.ResetDB();
            db.Condition = "(chequeId=" + RealChequeId + ")";
            db.TableName = "Cheques";
            db.AddFieldValue("docId", doc.docId);
            db.AddFieldValue("docNo", doc.docNo);
            // Stamps the paying cheque with this voucher's id and number.
            db.Update();
            
            db.DisConnect();
            Properties.Settings.Default.DocsCounter++;
        }


        private docClass ConvertStudentShahrieReturnBackDocPayment(STDocClass inDoc, int docNo)
        {
            docClass ret = new docClass();
            ret.OtherId = inDoc.OtherId;
            ret.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            ret.IsFinalized = false;
            ret.issueDate = inDoc.IssueDate;
            ret.title = inDoc.Title;
            ret.attachment = inDoc.Attachment;
            ret.docNo = docNo;
            ret.DocType = inDoc.DocType;
            ret.creditorSum = inDoc.Amount;
            ret.debtorSum = inDoc.Amount;


            List<docRowClass> rows = new List<docRowClass>();
            int acOrderNumber = 5;
            {
                docRowClass item = new docRowClass();
                item.accountId = inDoc.Rows[0].AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = inDoc.Rows[0].Creditor;
                item.debtor = inDoc.Rows[0].Debtor;
                rows.Add(item);
            }
            {
                docRowClass item = new docRowClass();
                item.accountId = inDoc.Rows[1].AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = inDoc.Rows[1].Creditor;
                item.debtor = inDoc.Rows[1].Debtor;
                if (inDoc.Rows[1].BankAccountId > 0)
                {
                    item.docRowDetails = new List<docRowDetailClass>();
                    docRowDetailClass d = new docRowDetailClass();
                    d.amount = inDoc.Amount;
                    d.billNo = "";
                    d.rowOrder = 1;
                    d.title = "چک شماره " + inDoc.Rows[1].ChequeSerialNo;
                    item.docRowDetails.Add(d);
                }
                rows.Add(item);
            }
            ret.docRows = rows;
            return ret;
        }


        public override void CreateEmployeeSallarySetDoc(int MonthNo, long SetDate)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            DocsWorker worker = new DocsWorker();
            STDocClass strDoc = worker.GetEmployeeSalarySetDoc(db, MonthNo, SetDate);
            DocManager man = new DocManager();

            db.OrderBy = "";
            db.TableName = "EmployeeSalary";
            db.Condition = "(FiscalYearId=" + Properties.Settings.Default.currentFiscalYearId + ")AND(MonthNo=" + MonthNo + ")";
            // Assumes the month already has a salary row; with none, Rows[0] throws.
            DataRow row = db.LoadRecords().Rows[0];

            //get Doc No
            int docNo = man.getProperDocNo(Properties.Settings.Default.currentFiscalYearId);
            if (row["docId"] != null)
                if (!row["docId"].ToString().Equals(""))
                    if (long.Parse(row["docId"].ToString()) > 0)
                    {
                        db.TableName = "docs";
                        db.Condition = "(docId=" + row["docId"].ToString() + ")";
                        docNo = db.GetValueAsInt("docNo");
                        man.DeleteDoc(long.Parse(row["docId"].ToString()), false);
                    }

            docClass doc = ConvertEmployeeSallarySetDoc(strDoc, docNo);
            doc = man.createDoc(doc);
            db.OrderBy = "";
            db.Condition = "";
            //save docid to EmployeeSalary Table
            db.ResetDB();
            db.TableName = "EmployeeSalary";
            db.AddFieldValue("docId", doc.docId);
            db.Condition = "(FiscalYearId=" + Properties.Settings.Default.currentFiscalYearId + ")AND(MonthNo=" + MonthNo + ")";
            db.Update();

            db.Condition = "";
            //save docid to EmployeeInsuranceDocs Table
            db.ResetDB();
            db.TableName = "EmployeeInsuranceDocs";
            // A new insurance link row and a new tax link row are added on every rebuild, each
            // with a fresh ID.
            db.AddFieldValue("ID", db.GetProperID("ID"));
            db.AddFieldValue("FiscalYearId", Properties.Settings.Default.currentFiscalYearId);
            db.AddFieldValue("MonthNo", MonthNo);
            db.AddFieldValue("docId", doc.docId);
            db.Insert();

            db.Condition = "";
            //save docid to EmployeeMaliatDocs Table
            db.ResetDB();
            db.TableName = "EmployeeMaliatDocs";
            db.AddFieldValue("ID", db.GetProperID("ID"));
            db.AddFieldValue("FiscalYearId", Properties.Settings.Default.currentFiscalYearId);
            db.AddFieldValue("MonthNo", MonthNo);
            db.AddFieldValue("docId", doc.docId);
            db.Insert();

            db.DisConnect();
            Properties.Settings.Default.DocsCounter++;

        }


        private docClass ConvertEmployeeSallarySetDoc(STDocClass inDoc, int docNo)
        {
            docClass ret = new docClass();
            ret.MonthNo = inDoc.MonthNo;
            ret.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            ret.IsFinalized = false;
            ret.issueDate = inDoc.IssueDate;
            ret.title = inDoc.Title;
            ret.attachment = inDoc.Attachment;
            ret.docNo = docNo;
            ret.DocType = inDoc.DocType;
            ret.creditorSum = inDoc.Amount;
            ret.debtorSum = inDoc.Amount;


            List<docRowClass> rows = new List<docRowClass>();
            int acOrderNumber = 5;
            foreach (STDocRowClass row in inDoc.Rows)
            {
                STDocRowClass r = row;
                docRowClass item = new docRowClass();
                item.accountId = r.AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = r.Creditor;
                item.debtor = r.Debtor;
                rows.Add(item);
            }
            ret.docRows = rows;
            return ret;
        }



        public override void CreateEmployeePaymentDoc(long PaymentId)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            DocsWorker worker = new DocsWorker();
            STDocClass strDoc = worker.GetEmployeePaymentDoc(db, PaymentId);
            DocManager man = new DocManager();

            db.OrderBy = "";
            db.TableName = "EmployeePayments";
            db.Condition = "ID=" + PaymentId;
            DataRow row = db.LoadRecords().Rows[0];

            //get Doc No
            int docNo = man.getProperDocNo(Properties.Settings.Default.currentFiscalYearId);
            if (row["docId"] != null)
                if (!row["docId"].ToString().Equals(""))
                    if (long.Parse(row["docId"].ToString()) > 0)
                    {
                        db.TableName = "docs";
                        db.Condition = "(docId=" + row["docId"].ToString() + ")";
                        docNo = db.GetValueAsInt("docNo");
                        man.DeleteDoc(long.Parse(row["docId"].ToString()), false);
                    }


            long RealChequeId = -1;
            if (row["RealChequeId"] != null)
                if (!row["RealChequeId"].ToString().Equals(""))
                {
                    RealChequeId = long.Parse(row["RealChequeId"].ToString());
                }

            docClass doc = ConvertEmployeePaymentDoc(strDoc, docNo);
            doc = man.createDoc(doc);
            //save docid to EmployeePayments Table
            db.OrderBy = "";
            string ControlNumber = "(ID=" + PaymentId + ")";
            db.ResetDB();
            db.TableName = "EmployeePayments";
            db.Condition = ControlNumber;
            db.AddFieldValue("docId", doc.docId);
            db.Update();
            db.ResetDB();
            db.Condition = "(chequeId=" + RealChequeId + ")";
            db.TableName = "Cheques";
            db.AddFieldValue("docId", doc.docId);
            db.AddFieldValue("docNo", doc.docNo);
            db.Update();
            db.DisConnect();
            
            Properties.Settings.Default.DocsCounter++;
        }


        private docClass ConvertEmployeePaymentDoc(STDocClass inDoc, int docNo)
        {
            docClass ret = new docClass();
            ret.OtherId = inDoc.OtherId;
            ret.MonthNo = inDoc.MonthNo;
            ret.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            ret.IsFinalized = false;
            ret.issueDate = inDoc.IssueDate;
            ret.title = inDoc.Title;
            ret.attachment = inDoc.Attachment;
            ret.docNo = docNo;
            ret.DocType = inDoc.DocType;
            ret.creditorSum = inDoc.Amount;
            ret.debtorSum = inDoc.Amount;


            List<docRowClass> rows = new List<docRowClass>();
            int acOrderNumber = 5;
            //-----
            {
                docRowClass item = new docRowClass();
                item.accountId = inDoc.Rows[0].AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = inDoc.Rows[0].Creditor;
                item.debtor = inDoc.Rows[0].Debtor;
                if (!inDoc.Rows[0].FishNo.Equals(""))
                {
                    item.docRowDetails = new List<docRowDetailClass>();
                    docRowDetailClass d = new docRowDetailClass();
                    d.amount = inDoc.Amount;
                    d.billNo = inDoc.Rows[0].FishNo;
                    d.rowOrder = 1;
                    d.title = "فيش شماره " + inDoc.Rows[0].FishNo;
                    item.docRowDetails.Add(d);
                }
                rows.Add(item);
            }
            //----
            {
                docRowClass item = new docRowClass();
                item.accountId = inDoc.Rows[1].AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = inDoc.Rows[1].Creditor;
                item.debtor = inDoc.Rows[1].Debtor;
                if (inDoc.Rows[1].BankAccountId > 0)
                {
                    item.docRowDetails = new List<docRowDetailClass>();
                    docRowDetailClass d = new docRowDetailClass();
                    d.amount = inDoc.Amount;
                    d.billNo = "";
                    d.rowOrder = 1;
                    d.title = "چک شماره " + inDoc.Rows[1].ChequeSerialNo;
                    item.docRowDetails.Add(d);
                }
                rows.Add(item);
            }
            //---
            ret.docRows = rows;
            return ret;
        }


        public override void CreateEmployeeSpecificPaymentDoc(long SpecificPaymentId)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            DocsWorker worker = new DocsWorker();
            STDocClass strDoc = worker.GetEmployeeSpecificPaymentDoc(db, SpecificPaymentId);
            DocManager man = new DocManager();

            db.OrderBy = "";
            db.TableName = "EmployeeSpecificPayments";
            db.Condition = "ID=" + SpecificPaymentId;
            DataRow row = db.LoadRecords().Rows[0];

            if (row["docId"] != null)
                if (!row["docId"].ToString().Equals(""))
                    if (long.Parse(row["docId"].ToString()) > 0)
                    {
                        man.DeleteDoc(long.Parse(row["docId"].ToString()), false);
                    }

            long RealChequeId = -1;
            if (row["RealChequeId"] != null)
                if (!row["RealChequeId"].ToString().Equals(""))
                {
                    RealChequeId = long.Parse(row["RealChequeId"].ToString());
                }
            int docNo = man.getProperDocNo(Properties.Settings.Default.currentFiscalYearId);
            docClass doc = ConvertEmployeeSpecificPaymentDoc(strDoc, docNo);
            doc = man.createDoc(doc);
            //save docid to EmployeeSpecificPayments Table
            db.OrderBy = "";
            string ControlNumber = "(ID=" + SpecificPaymentId + ")";
            db.ResetDB();
            db.TableName = "EmployeeSpecificPayments";
            db.Condition = ControlNumber;
            db.AddFieldValue("docId", doc.docId);
            db.Update();
            db.ResetDB();
            db.Condition = "(chequeId=" + RealChequeId + ")";
            db.TableName = "Cheques";
            db.AddFieldValue("docId", doc.docId);
            db.AddFieldValue("docNo", doc.docNo);
            db.Update();
            db.DisConnect();
            
            Properties.Settings.Default.DocsCounter++;
        }

        private docClass ConvertEmployeeSpecificPaymentDoc(STDocClass inDoc, int docNo)
        {
            docClass ret = new docClass();
            ret.OtherId = inDoc.OtherId;
            ret.MonthNo = inDoc.MonthNo;
            ret.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            ret.IsFinalized = false;
            ret.issueDate = inDoc.IssueDate;
            ret.title = inDoc.Title;
            ret.attachment = inDoc.Attachment;
            ret.docNo = docNo;
            ret.DocType = inDoc.DocType;
            // Twice the amount, because four rows form two balanced pairs.
            ret.creditorSum = inDoc.Amount * 2;
            ret.debtorSum = inDoc.Amount * 2;


            List<docRowClass> rows = new List<docRowClass>();
            int acOrderNumber = 5;
            //-----
            {
                docRowClass item = new docRowClass();
                item.accountId = inDoc.Rows[0].AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = inDoc.Rows[0].Creditor;
                item.debtor = inDoc.Rows[0].Debtor;
                rows.Add(item);
            }
            //----
            {
                docRowClass item = new docRowClass();
                item.accountId = inDoc.Rows[1].AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = inDoc.Rows[1].Creditor;
                item.debtor = inDoc.Rows[1].Debtor;
                rows.Add(item);
            }
            //-----
            ret.docRows = rows;
            {
                docRowClass item = new docRowClass();
                item.accountId = inDoc.Rows[2].AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = inDoc.Rows[2].Creditor;
                item.debtor = inDoc.Rows[2].Debtor;
                if (!inDoc.Rows[2].FishNo.Equals(""))
                {
                    item.docRowDetails = new List<docRowDetailClass>();
                    docRowDetailClass d = new docRowDetailClass();
                    d.amount = inDoc.Amount;
                    d.billNo = inDoc.Rows[2].FishNo;
                    d.rowOrder = 1;
                    d.title = "فيش شماره " + inDoc.Rows[2].FishNo;
                    item.docRowDetails.Add(d);
                }
                rows.Add(item);
            }
            //----
            {
                docRowClass item = new docRowClass();
                item.accountId = inDoc.Rows[3].AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = inDoc.Rows[3].Creditor;
                item.debtor = inDoc.Rows[3].Debtor;
                if (inDoc.Rows[3].BankAccountId > 0)
                {
                    item.docRowDetails = new List<docRowDetailClass>();
                    docRowDetailClass d = new docRowDetailClass();
                    d.amount = inDoc.Amount;
                    d.billNo = "";
                    d.rowOrder = 1;
                    d.title = "چک شماره " + inDoc.Rows[3].ChequeSerialNo;
                    item.docRowDetails.Add(d);
                }
                rows.Add(item);
            }
            ret.docRows = rows;
            return ret;
        }



        public override void CreateInsuranceVarizDoc(long VarizId)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            DocsWorker worker = new DocsWorker();
            STDocClass strDoc = worker.GetInsuranceVarizDoc(db, VarizId);
            DocManager man = new DocManager();

            db.OrderBy = "";
            db.TableName = "InsuranceVariz";
            db.Condition = "ID=" + VarizId;
            DataRow row = db.LoadRecords().Rows[0];

            if (row["docId"] != null)
                if (!row["docId"].ToString().Equals(""))
                    if (long.Parse(row["docId"].ToString()) > 0)
                    {
                        man.DeleteDoc(long.Parse(row["docId"].ToString()), false);
                    }

            long RealChequeId = -1;
            if (row["RealChequeId"] != null)
                if (!row["RealChequeId"].ToString().Equals(""))
                {
                    RealChequeId = long.Parse(row["RealChequeId"].ToString());
                }
            int docNo = man.getProperDocNo(Properties.Settings.Default.currentFiscalYearId);
            docClass doc = ConvertInsuranceVarizDoc(strDoc, docNo);
            doc = man.createDoc(doc);
            //save docid to InsuranceVariz Table
            db.OrderBy = "";
            string ControlNumber = "(ID=" + VarizId + ")";
            db.ResetDB();
            db.TableName = "InsuranceVariz";
            db.Condition = ControlNumber;
            db.AddFieldValue("docId", doc.docId);
            db.Update();
            db.ResetDB();
            db.Condition = "(chequeId=" + RealChequeId + ")";
            db.TableName = "Cheques";
            db.AddFieldValue("docId", doc.docId);
            db.AddFieldValue("docNo", doc.docNo);
            db.Update();
            db.DisConnect();
            
            Properties.Settings.Default.DocsCounter++;
        }

        private docClass ConvertInsuranceVarizDoc(STDocClass inDoc, int docNo)
        {
            docClass ret = new docClass();
            ret.OtherId = inDoc.OtherId;
            ret.MonthNo = inDoc.MonthNo;
            ret.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            ret.IsFinalized = false;
            ret.issueDate = inDoc.IssueDate;
            ret.title = inDoc.Title;
            ret.attachment = inDoc.Attachment;
            ret.docNo = docNo;
            ret.DocType = inDoc.DocType;
            ret.creditorSum = inDoc.Amount;
            ret.debtorSum = inDoc.Amount;

            STDocRowClass item2 = inDoc.Rows[0];
            List<docRowClass> rows = new List<docRowClass>();
            int acOrderNumber = 5;
            {
                docRowClass item = new docRowClass();
                item.accountId = Accounts.InsurancePardakhtaniAccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = 0;
                item.debtor = inDoc.Amount;
                rows.Add(item);
            }
            {
                docRowClass item = new docRowClass();
                item.accountId = item2.AccountId;
                if (item2.BankAccountId > 0)
                {
                    item.docRowDetails = new List<docRowDetailClass>();
                    docRowDetailClass d = new docRowDetailClass();
                    d.amount = inDoc.Amount;
                    d.billNo = "";
                    d.rowOrder = 1;
                    d.title = "چک شماره " + item2.ChequeSerialNo;
                    item.docRowDetails.Add(d);
                }
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = inDoc.Amount;
                item.debtor = 0;
                rows.Add(item);
            }
            ret.docRows = rows;
            return ret;
        }



        public override void CreateEmployeeSalaryPaymentDoc(long PaymentId)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            DocsWorker worker = new DocsWorker();
            STDocClass strDoc = worker.GetEmployeeSalaryPaymentedDoc(db, PaymentId);
            DocManager man = new DocManager();

            db.OrderBy = "";
            db.TableName = "EmployeeSalaryPaymented";
            db.Condition = "ID=" + PaymentId;
            DataRow row = db.LoadRecords().Rows[0];

            if (row["docId"] != null)
                if (!row["docId"].ToString().Equals(""))
                    if (long.Parse(row["docId"].ToString()) > 0)
                    {
                        man.DeleteDoc(long.Parse(row["docId"].ToString()), false);
                    }

            long RealChequeId = -1;
            if (row["RealChequeId"] != null)
                if (!row["RealChequeId"].ToString().Equals(""))
                {
                    RealChequeId = long.Parse(row["RealChequeId"].ToString());
                }
            int docNo = man.getProperDocNo(Properties.Settings.Default.currentFiscalYearId);
            docClass doc = ConvertEmployeeSalaryPaymentedDoc(strDoc, docNo);
            doc = man.createDoc(doc);
            //save docid to EmployeeSalaryPaymented Table
            db.OrderBy = "";
            string ControlNumber = "(ID=" + PaymentId + ")";
            db.ResetDB();
            db.TableName = "EmployeeSalaryPaymented";
            db.Condition = ControlNumber;
            db.AddFieldValue("docId", doc.docId);
            db.Update();
            db.ResetDB();
            db.Condition = "(chequeId=" + RealChequeId + ")";
            db.TableName = "Cheques";
            db.AddFieldValue("docId", doc.docId);
            db.AddFieldValue("docNo", doc.docNo);
            db.Update();
            db.DisConnect();
            
            Properties.Settings.Default.DocsCounter++;
        }


        private docClass ConvertEmployeeSalaryPaymentedDoc(STDocClass inDoc, int docNo)
        {
            docClass ret = new docClass();
            ret.OtherId = inDoc.OtherId;
            ret.MonthNo = inDoc.MonthNo;
            ret.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            ret.IsFinalized = false;
            ret.issueDate = inDoc.IssueDate;
            ret.title = inDoc.Title;
            ret.attachment = inDoc.Attachment;
            ret.docNo = docNo;
            ret.DocType = inDoc.DocType;
            ret.creditorSum = inDoc.Amount;
            ret.debtorSum = inDoc.Amount;


            List<docRowClass> rows = new List<docRowClass>();
            int acOrderNumber = 5;
            // The last row with a positive credit becomes the single paying row and goes last.
            // Without one, item2 stays null and the access below throws.
            STDocRowClass item2 = null;
            foreach (STDocRowClass row in inDoc.Rows)
            {
                STDocRowClass r = row;
                if (r.Creditor > 0)
                {
                    item2 = r;
                    continue;
                }
                docRowClass item = new docRowClass();
                item.accountId = r.AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = r.Creditor;
                item.debtor = r.Debtor;
                if (!r.FishNo.Equals(""))
                {
                    item.docRowDetails = new List<docRowDetailClass>();
                    docRowDetailClass d = new docRowDetailClass();
                    d.amount = r.Debtor;
                    d.billNo = r.FishNo;
                    d.rowOrder = 1;
                    d.title = "فيش شماره " + r.FishNo;
                    item.docRowDetails.Add(d);
                }
                rows.Add(item);
            }
            {                
                docRowClass item = new docRowClass();
                item.accountId = item2.AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = item2.Creditor;
                item.debtor = item2.Debtor;
                // A bank payment with no single cheque lists one cheque detail per paid row; with
                // a cheque serial it lists one detail for the whole credit.
                if (item2.BankAccountId > 0 && item2.ChequeSerialNo <= 0)
                {
                    item.docRowDetails = new List<docRowDetailClass>();
                    foreach (STDocRowClass row in inDoc.Rows)
                    {
                        STDocRowClass r = row;
                        if (r.Creditor > 0)
                            continue;
                        docRowDetailClass d = new docRowDetailClass();
                        d.amount = r.Debtor;
                        d.billNo = "";
                        d.rowOrder = 1;
                        d.title = "چک شماره " + r.ChequeSerialNo;
                        item.docRowDetails.Add(d);
                    }
                }
                else if (item2.BankAccountId > 0 && item2.ChequeSerialNo > 0)
                {
                    item.docRowDetails = new List<docRowDetailClass>();
                    docRowDetailClass d = new docRowDetailClass();
                    d.amount = item2.Creditor;
                    d.billNo = "";
                    d.rowOrder = 1;
                    d.title = "چک شماره " + item2.ChequeSerialNo;
                    item.docRowDetails.Add(d);
                }
                rows.Add(item);
            }
            ret.docRows = rows;
            return ret;
        }



        public override void CreateEmployeeVamDoc(long VamId)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            DocsWorker worker = new DocsWorker();
            STDocClass strDoc = worker.GetEmployeeVamDoc(db, VamId);
            DocManager man = new DocManager();

            db.OrderBy = "";
            db.TableName = "Vams";
            db.Condition = "ID=" + VamId;
            DataRow row = db.LoadRecords().Rows[0];

            //get Doc No
            int docNo = man.getProperDocNo(Properties.Settings.Default.currentFiscalYearId);
            if (row["docId"] != null)
                if (!row["docId"].ToString().Equals(""))
                    if (long.Parse(row["docId"].ToString()) > 0)
                    {
                        db.TableName = "docs";
                        db.Condition = "(docId=" + row["docId"].ToString() + ")";
                        docNo = db.GetValueAsInt("docNo");
                        man.DeleteDoc(long.Parse(row["docId"].ToString()), false);
                    }

            long RealChequeId = -1;
            if (row["RealChequeId"] != null)
                if (!row["RealChequeId"].ToString().Equals(""))
                {
                    RealChequeId = long.Parse(row["RealChequeId"].ToString());
                }

            docClass doc = ConvertEmployeeVamDoc(strDoc, docNo);
            doc = man.createDoc(doc);
            //save docid to Vams Table
            db.OrderBy = "";
            string ControlNumber = "(ID=" + VamId + ")";
            db.ResetDB();
            db.TableName = "Vams";
            db.Condition = ControlNumber;
            db.AddFieldValue("docId", doc.docId);
            db.Update();
            db.ResetDB();
            db.Condition = "(chequeId=" + RealChequeId + ")";
            db.TableName = "Cheques";
            db.AddFieldValue("docId", doc.docId);
            db.AddFieldValue("docNo", doc.docNo);
            db.Update();
            db.DisConnect();
            
            Properties.Settings.Default.DocsCounter++;
        }


        private docClass ConvertEmployeeVamDoc(STDocClass inDoc, int docNo)
        {
            docClass ret = new docClass();
            ret.OtherId = inDoc.OtherId;
            ret.MonthNo = inDoc.MonthNo;
            ret.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            ret.IsFinalized = false;
            ret.issueDate = inDoc.IssueDate;
            ret.title = inDoc.Title;
            ret.attachment = inDoc.Attachment;
            ret.docNo = docNo;
            ret.DocType = inDoc.DocType;
            ret.creditorSum = inDoc.Amount;
            ret.debtorSum = inDoc.Amount;


            List<docRowClass> rows = new List<docRowClass>();
            int acOrderNumber = 5;
            //---------
            {
                docRowClass item = new docRowClass();
                item.accountId = inDoc.Rows[0].AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = inDoc.Rows[0].Creditor;
                item.debtor = inDoc.Rows[0].Debtor;
                if (!inDoc.Rows[0].FishNo.Equals(""))
                {
                    item.docRowDetails = new List<docRowDetailClass>();
                    docRowDetailClass d = new docRowDetailClass();
                    d.amount = inDoc.Amount;
                    d.billNo = inDoc.Rows[0].FishNo;
                    d.rowOrder = 1;
                    d.title = "فيش شماره " + inDoc.Rows[0].FishNo;
                    item.docRowDetails.Add(d);
                }
                rows.Add(item);
            }
            //-----------

            int i = 1;
            // With three source rows the middle one is posted too; otherwise the last row is taken
            // from index 1.
            if (inDoc.Rows.Count == 3)
            {
                docRowClass item = new docRowClass();
                item.accountId = inDoc.Rows[i].AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = inDoc.Rows[i].Creditor;
                item.debtor = inDoc.Rows[i].Debtor;
                rows.Add(item);
                ret.docRows = rows;
                i++;
            }
            {
                docRowClass item = new docRowClass();
                item.accountId = inDoc.Rows[i].AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = inDoc.Rows[i].Creditor;
                item.debtor = inDoc.Rows[i].Debtor;
                // A bank on the paying row adds one cheque detail for the full amount.
                if (inDoc.Rows[i].BankAccountId > 0)
                {
                    item.docRowDetails = new List<docRowDetailClass>();
                    docRowDetailClass d = new docRowDetailClass();
                    d.amount = inDoc.Amount;
                    d.billNo = "";
                    d.rowOrder = 1;
                    d.title = "چک شماره " + inDoc.Rows[i].ChequeSerialNo;
                    item.docRowDetails.Add(d);
                }
                rows.Add(item);
            }
            //---------
            ret.docRows = rows;
            return ret;
        }


        public override void CreateEmployeeGhestDoc(long GhestId)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            DocsWorker worker = new DocsWorker();
            STDocClass strDoc = worker.GetEmployeeGhestDoc(db, GhestId);
            DocManager man = new DocManager();

            db.OrderBy = "";
            db.TableName = "VamGhest";
            db.Condition = "ID=" + GhestId;
            DataRow row = db.LoadRecords().Rows[0];

            //get Doc No
            int docNo = man.getProperDocNo(Properties.Settings.Default.currentFiscalYearId);
            if (row["docId"] != null)
                if (!row["docId"].ToString().Equals(""))
                    if (long.Parse(row["docId"].ToString()) > 0)
                    {
                        db.TableName = "docs";
                        db.Condition = "(docId=" + row["docId"].ToString() + ")";
                        docNo = db.GetValueAsInt("docNo");
                        man.DeleteDoc(long.Parse(row["docId"].ToString()), false);
                    }

            docClass doc = ConvertEmployeeGhestDoc(strDoc, docNo);
            doc = man.createDoc(doc);
            //save docid to VamGhest Table
            db.OrderBy = "";
            string ControlNumber = "(ID=" + GhestId + ")";
            db.ResetDB();
            db.TableName = "VamGhest";
            db.Condition = ControlNumber;
            db.AddFieldValue("docId", doc.docId);
            db.Update();
            db.DisConnect();
            
            Properties.Settings.Default.DocsCounter++;
        }

        private docClass ConvertEmployeeGhestDoc(STDocClass inDoc, int docNo)
        {
            docClass ret = new docClass();
            ret.OtherId = inDoc.OtherId;
            ret.MonthNo = inDoc.MonthNo;
            ret.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            ret.IsFinalized = false;
            ret.issueDate = inDoc.IssueDate;
            ret.title = inDoc.Title;
            ret.attachment = inDoc.Attachment;
            ret.docNo = docNo;
            ret.DocType = inDoc.DocType;
            ret.creditorSum = inDoc.Amount;
            ret.debtorSum = inDoc.Amount;


            List<docRowClass> rows = new List<docRowClass>();
            int acOrderNumber = 5;
            //---------
            {
                docRowClass item = new docRowClass();
                item.accountId = inDoc.Rows[0].AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = inDoc.Rows[0].Creditor;
                item.debtor = inDoc.Rows[0].Debtor;
                if (!inDoc.Rows[0].FishNo.Equals(""))
                {
                    item.docRowDetails = new List<docRowDetailClass>();
                    docRowDetailClass d = new docRowDetailClass();
                    d.amount = inDoc.Amount;
                    d.billNo = inDoc.Rows[0].FishNo;
                    d.rowOrder = 1;
                    d.title = "فيش شماره " + inDoc.Rows[0].FishNo;
                    item.docRowDetails.Add(d);
                }
                rows.Add(item);
            }
            //-----------

            int i = 1;
            {
                // Only rows 0 and 1 are posted; any further source rows are ignored.
                docRowClass item = new docRowClass();
                item.accountId = inDoc.Rows[i].AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = inDoc.Rows[i].Creditor;
                item.debtor = inDoc.Rows[i].Debtor;
                rows.Add(item);
            }
            //---------
            ret.docRows = rows;
            return ret;
        
        }




        public void CreateBestankarChequeDoc(long ChequeId)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            DocManager man = new DocManager();

            db.OrderBy = "";
            db.TableName = "BestankaranCheques";
            db.Condition = "ID=" + ChequeId;
            DataRow row = db.LoadRecords().Rows[0];

            //get Doc No
            int docNo = man.getProperDocNo(Properties.Settings.Default.currentFiscalYearId);
            if (row["docId"] != null)
                if (!row["docId"].ToString().Equals(""))
                    if (long.Parse(row["docId"].ToString()) > 0)
                    {
                        db.TableName = "docs";
                        db.Condition = "(docId=" + row["docId"].ToString() + ")";
                        docNo = db.GetValueAsInt("docNo");
                        man.DeleteDoc(long.Parse(row["docId"].ToString()), false);
                    }

            docClass doc = GetBastankarChequeDoc(db, ChequeId,docNo);
            doc = man.createDoc(doc);
            //save docid to Table
            db.OrderBy = "";
            string ControlNumber = "(ID=" + ChequeId + ")";
            db.ResetDB();
            db.TableName = "BestankaranCheques";
            db.Condition = ControlNumber;
            db.AddFieldValue("docId", doc.docId);
            db.Update();
            db.DisConnect();
            
            Properties.Settings.Default.DocsCounter++;
        }

        private docClass GetBastankarChequeDoc(DBAccess db,long ChequeId,int docNo)
        {
            db.OrderBy = "";
            db.TableName = "BestankaranCheques";
            db.Condition = "ID=" + ChequeId;
            DataRow row = db.LoadRecords().Rows[0];
            docClass ret =new docClass ();

            ret.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            ret.IsFinalized = false;
            ret.issueDate = long.Parse( row["IssueDate"].ToString());
            ret.attachment = "";
            ret.docNo = docNo;
            string cName = row["CreditorName"].ToString();
            // A non-empty creditor name is replaced by the title of the creditor's account.
            if (!cName.Equals(""))
            {
                db.TableName = "Account";
                db.Condition = "ID=" + row["CreditorAccountId"].ToString();
                cName = db.GetValueAsString("Title");
            }
            // Debits the creditor and credits notes payable for the cheque amount.
            ret.title =  "بابت تحويل چک به بستانکار "+cName;
            ret.DocType = evlara.forms.frmCreateDocWizard_DocType.BestankarChequeDocType;
            ret.creditorSum = long.Parse(row["Amount"].ToString());
            ret.debtorSum = ret.creditorSum;


            List<docRowClass > rows =new List<docRowClass >();
            docRowClass item;
            int acOrderNumber=5;
            item = new docRowClass();
            item.accountId = long.Parse(row["CreditorAccountId"].ToString());
            item.dailyPageNo = 0;
            item.docId = -1;
            item.docRowId = -1;
            item.autoAccountItemCode = "";
            item.rowOrder = acOrderNumber;
            acOrderNumber += 5;
            item.autoAccountItemCode = "";
            item.creditor = 0;
            item.debtor = ret.creditorSum;
            rows.Add(item);


            item = new docRowClass();
            item.accountId = Accounts.AsnadPardakhtaniAccountId;
            item.dailyPageNo = 0;
            item.docId = -1;
            item.docRowId = -1;
            item.autoAccountItemCode = "";
            item.rowOrder = acOrderNumber;
            acOrderNumber += 5;
            item.autoAccountItemCode = "";
            item.creditor = ret.creditorSum;
            item.debtor = 0;
            rows.Add(item);


            ret.docRows = rows;
            return ret;
        }


        public void CreateBestankarChequePassedDoc(long ChequeId)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            DocManager man = new DocManager();

            db.OrderBy = "";
            db.TableName = "BestankaranCheques";
            db.Condition = "ID=" + ChequeId;
            DataRow row = db.LoadRecords().Rows[0];

            //get Doc No
            int docNo = man.getProperDocNo(Properties.Settings.Default.currentFiscalYearId);
            if (row["docId2"] != null)
                if (!row["docId2"].ToString().Equals(""))
                    if (long.Parse(row["docId2"].ToString()) > 0)
                    {
                        db.TableName = "docs";
                        db.Condition = "(docId=" + row["docId2"].ToString() + ")";
                        docNo = db.GetValueAsInt("docNo");
                        man.DeleteDoc(long.Parse(row["docId2"].ToString()), false);
                    }

            docClass doc = GetBastankarChequePassedDoc(db, ChequeId, docNo);
            doc = man.createDoc(doc);
            //save docid to Table
            db.OrderBy = "";
            string ControlNumber = "(ID=" + ChequeId + ")";
            db.ResetDB();
            db.TableName = "BestankaranCheques";
            db.Condition = ControlNumber;
            db.AddFieldValue("docId2", doc.docId);
            db.Update();
            db.DisConnect();
            
            Properties.Settings.Default.DocsCounter++;
        }

        /// <summary>
        /// On cashing, notes payable is debited and the bank credited, with one cheque detail.
        /// </summary>
        private docClass GetBastankarChequePassedDoc(DBAccess db, long ChequeId, int docNo)
        {
            db.OrderBy = "";
            db.TableName = "BestankaranCheques";
            db.Condition = "ID=" + ChequeId;
            DataRow row = db.LoadRecords().Rows[0];
            docClass ret = new docClass();

            ret.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            ret.IsFinalized = false;
            ret.issueDate = long.Parse(row["PassDate"].ToString());
            ret.attachment = "";
            ret.docNo = docNo;
            ret.title = "بابت وصول چک تحويل داده شده به بستانکار";
            ret.DocType = evlara.forms.frmCreateDocWizard_DocType.BestankarChequePassedDocType;
            ret.creditorSum = long.Parse(row["Amount"].ToString());
            ret.debtorSum = ret.creditorSum;


            List<docRowClass> rows = new List<docRowClass>();
            docRowClass item;
            int acOrderNumber = 5;
            item = new docRowClass();
            item.accountId = Accounts.AsnadPardakhtaniAccountId;
            item.dailyPageNo = 0;
            item.docId = -1;
            item.docRowId = -1;
            item.autoAccountItemCode = "";
            item.rowOrder = acOrderNumber;
            acOrderNumber += 5;
            item.autoAccountItemCode = "";
            item.creditor = 0;
            item.debtor = ret.creditorSum;
            rows.Add(item);


            item = new docRowClass();
            item.accountId = long.Parse( row["BankAccountId"].ToString());
            item.dailyPageNo = 0;
            item.docId = -1;
            item.docRowId = -1;
            item.autoAccountItemCode = "";
            item.rowOrder = acOrderNumber;
            acOrderNumber += 5;
            item.autoAccountItemCode = "";
            item.creditor = ret.creditorSum;
            item.debtor = 0;
            item.docRowDetails = new List<docRowDetailClass>();
                    docRowDetailClass d = new docRowDetailClass();
                    d.amount = ret.creditorSum;
                    d.billNo = "";
                    d.rowOrder = 1;
                    d.title = "چک شماره " +row["SerialNo"].ToString();
                    item.docRowDetails.Add(d);
            rows.Add(item);


            ret.docRows = rows;
            return ret;
        }


        public void CreateBestankarChequeReturnBackDoc(long ChequeId)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            DocManager man = new DocManager();

            db.OrderBy = "";
            db.TableName = "BestankaranCheques";
            db.Condition = "ID=" + ChequeId;
            DataRow row = db.LoadRecords().Rows[0];

            //get Doc No
            int docNo = man.getProperDocNo(Properties.Settings.Default.currentFiscalYearId);
            // The return voucher is kept in docId2, the same column as the cashed voucher, so
            // creating one replaces the other.
            if (row["docId2"] != null)
                if (!row["docId2"].ToString().Equals(""))
                    if (long.Parse(row["docId2"].ToString()) > 0)
                    {
                        db.TableName = "docs";
                        db.Condition = "(docId=" + row["docId2"].ToString() + ")";
                        docNo = db.GetValueAsInt("docNo");
                        man.DeleteDoc(long.Parse(row["docId2"].ToString()), false);
                    }

            docClass doc = GetBastankarChequeReturnBackDoc(db, ChequeId, docNo);
            doc = man.createDoc(doc);
            //save docid to Table
            db.OrderBy = "";
            string ControlNumber = "(ID=" + ChequeId + ")";
            db.ResetDB();
            db.TableName = "BestankaranCheques";
            db.Condition = ControlNumber;
            db.AddFieldValue("docId2", doc.docId);
            db.Update();
            db.DisConnect();
            
            Properties.Settings.Default.DocsCounter++;
        }

        /// <summary>
        /// On return, notes payable is debited and the creditor credited back.
        /// </summary>
        private docClass GetBastankarChequeReturnBackDoc(DBAccess db, long ChequeId, int docNo)
        {
            db.OrderBy = "";
            db.TableName = "BestankaranCheques";
            db.Condition = "ID=" + ChequeId;
            DataRow row = db.LoadRecords().Rows[0];
            docClass ret = new docClass();

            ret.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            ret.IsFinalized = false;
            ret.issueDate = long.Parse(row["ReturnBackDate"].ToString());
            ret.attachment = "";
            ret.docNo = docNo;
            ret.title = "بابت پس دادن چک از طرف بستانکار";
            ret.DocType = evlara.forms.frmCreateDocWizard_DocType.BestankarChequeReturnBackDocType;
            ret.creditorSum = long.Parse(row["Amount"].ToString());
            ret.debtorSum = ret.creditorSum;


            List<docRowClass> rows = new List<docRowClass>();
            docRowClass item;
            int acOrderNumber = 5;
            item = new docRowClass();
            item.accountId = Accounts.AsnadPardakhtaniAccountId;
            item.dailyPageNo = 0;
            item.docId = -1;
            item.docRowId = -1;
            item.autoAccountItemCode = "";
            item.rowOrder = acOrderNumber;
            acOrderNumber += 5;
            item.autoAccountItemCode = "";
            item.creditor = 0;
            item.debtor = ret.creditorSum;
            rows.Add(item);


            item = new docRowClass();
            item.accountId = long.Parse(row["CreditorAccountId"].ToString());
            item.dailyPageNo = 0;
            item.docId = -1;
            item.docRowId = -1;
            item.autoAccountItemCode = "";
            item.rowOrder = acOrderNumber;
            acOrderNumber += 5;
            item.autoAccountItemCode = "";
            item.creditor = ret.creditorSum;
            item.debtor = 0;
            rows.Add(item);


            ret.docRows = rows;
            return ret;
        }


        public override void CreateDorehCreateDoc(long DorehId, long EduYearId)
        {
            if (STVariables.AutomaticlyDocsMustBeCreate == false)
                return;

            DBAccess db = DBAccess.GetDB();
            db.KeepConnection = true;
            DocManager man = new DocManager();

            //get IssueDate
            db.OrderBy = "";
            db.TableName = "doreh";
            db.Condition = "ID=" + DorehId;
            DataRow row = db.LoadRecords().Rows[0];

            // The issue date defaults to today. A rebuild keeps the old voucher's date and number.
            long IssueDate = Commons.DateTimeManager.GetNowDateLong();
            int docNo = man.getProperDocNo(Properties.Settings.Default.currentFiscalYearId);
            if (row["docId"] != null)
                if (!row["docId"].ToString().Equals(""))
                    if (long.Parse(row["docId"].ToString()) > 0)
                    {
                        db.TableName = "docs";
                        db.Condition = "(docId=" + row["docId"].ToString() + ")";
                        IssueDate = db.GetValueAsLong("IssueDate");
                        docNo = db.GetValueAsInt("docNo");
                        man.DeleteDoc(long.Parse(row["docId"].ToString()), false);
                    }

            StudentTeacherManagment.DocsWorker worker = new StudentTeacherManagment.DocsWorker();
            // The source rows are built after the old date is known, so they carry the same date.
            StudentTeacherManagment.STDocClass strDoc = worker.GetDorehCreateDoc(db, DorehId, IssueDate);




            docClass doc = ConvertCreateDorehCreateDoc(strDoc, docNo);
            doc.EduYearId = EduYearId;
            doc = man.createDoc(doc);
            //save docid to Doreh Table
            db.OrderBy = "";
            string ControlNumber = "(ID=" + DorehId + ")";
            db.ResetDB();
            db.TableName = "Doreh";
            db.Condition = ControlNumber;
            db.AddFieldValue("docId", doc.docId);
            db.Update();
            db.DisConnect();
            
            Properties.Settings.Default.DocsCounter++;
        }

        private docClass ConvertCreateDorehCreateDoc(StudentTeacherManagment.STDocClass inDoc, int docNo)
        {
            docClass ret = new docClass();
            ret.fiscalYearId = Properties.Settings.Default.currentFiscalYearId;
            ret.IsFinalized = false;
            ret.issueDate = inDoc.IssueDate;
            ret.title = inDoc.Title;
            ret.attachment = inDoc.Attachment;
            ret.docNo = docNo;
            ret.DocType = inDoc.DocType;
            ret.creditorSum = inDoc.Amount;
            ret.debtorSum = inDoc.Amount;


            List<docRowClass> rows = new List<docRowClass>();
            int acOrderNumber = 5;
            foreach (StudentTeacherManagment.STDocRowClass row in inDoc.Rows)
            {
                StudentTeacherManagment.STDocRowClass r = row;
                docRowClass item = new docRowClass();
                item.accountId = r.AccountId;
                item.dailyPageNo = 0;
                item.docId = -1;
                item.docRowId = -1;
                item.autoAccountItemCode = "";
                item.rowOrder = acOrderNumber;
                acOrderNumber += 5;
                item.autoAccountItemCode = "";
                item.creditor = r.Creditor;
                item.debtor = r.Debtor;
                rows.Add(item);
            }
            ret.docRows = rows;
            return ret;
        }
    }
}
