/*
 * Turns one education year's student tuition, other-fee and rebate figures into trees of
 * accounting rows, one tree per top-level account. Each of the four row classes has the same
 * `Load` pattern. It first collects leaf entries of account id and amount. It then walks each
 * entry's chain of `ParentId` links in `Account` until it reaches `ParentId` 0. Finally it merges
 * those chains into a forest whose roots are the returned list, and sets every inner node to the
 * sum of the leaves under it. `SetDocRowIds` then numbers one tree in pre-order, and its `ref`
 * counters let numbering run on across several roots. `Load` issues all its reads through the one
 * `DBAccess` it is given, setting `TableName`, `Condition` and `SelectSql` on it, and the two
 * per-student loaders also delete rows before reading.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Commons;
using StudentTeacherManagment;
using System.Windows.Forms;
using AccountingEngin;


namespace common
{
    /// <summary>
    /// بدهکاران شهریه و سایر شهریه
    /// </summary>
    public class StudentDebtorDocRowsClass
    {
       /// <summary>
       /// Row id assigned by `SetDocRowIds`. `parentDocRowId` holds the id of the row above, or for
       /// a root whatever the caller passed in.
       /// </summary>
       public long docRowId;
       public long parentDocRowId;
       /// <summary>
       /// Leaves carry a student's debtor account; inner nodes carry an ancestor account taken from
       /// the `ParentId` chain.
       /// </summary>
       public long accountId;
       /// <summary>
       /// For a leaf, the student's tuition plus other fees. After `Load`, for an inner node, the
       /// sum of its children.
       /// </summary>
       public long amount;
       /// <summary>
       /// For inner nodes this is the previous account on the path. For roots it stays 0.
       /// </summary>
       public long parentAccountId;
       /// <summary>
       /// Pre-order position given by `SetDocRowIds`. It grows in step with `docRowId`.
       /// </summary>
       public int rowOrder;
       public StudentDebtorDocRowsClass parent;
       /// <summary>
       /// Tree links. `childs` stays null on leaves and is created when the first child is
       /// attached.
       /// </summary>
       public List<StudentDebtorDocRowsClass> childs;
        /// <summary>
        /// Returns the root nodes of a forest holding one leaf per enrolled student with a nonzero
        /// total, hung under the chain of ancestors of that student's debtor account.
        /// </summary>
        public List<StudentDebtorDocRowsClass> Load(DBAccess db, int EduYearId)
        {
            List<StudentDebtorDocRowsClass> list = new List<StudentDebtorDocRowsClass>();
            db.ResetDB();
            // Permanently deletes fiscal-year rows of students missing from `Student`, so the
            // joins below only ever see existing students.
            db.RunSQL("DELETE FROM StudentFiscalYears WHERE StudentID NOT IN(SELECT ID FROM Student)");
            // Permanently deletes this year's other-fee rows of students who are not enrolled in
            // this year, so no such fees remain in the table.
            db.RunSQL("DELETE FROM StudentOtherShahrie WHERE (EduYearId=" + EduYearId + ")AND(StudentOtherShahrie.StudentID NOT IN(SELECT StudentID FROM StudentFiscalYears WHERE (EduYearId="+EduYearId+")))");
            // One row per student enrolled this year. `OtherShahrieAmount` starts as the constant
            // 0 and is filled in below. `ParentID` is the parent of the debtor account.
            db.SelectSql = "SELECT StudentFiscalYears.StudentID, Student.DebtorAccountId, StudentFiscalYears.ShahrieForLevel, " +
                           " (0) AS OtherShahrieAmount, "+
                           " Account.ParentID " +
                           " FROM Account INNER JOIN (Student INNER JOIN StudentFiscalYears ON Student.ID = StudentFiscalYears.StudentID) " +
                           " ON Account.ID = Student.DebtorAccountId " +
                           " WHERE (StudentFiscalYears.EduYearId=" + EduYearId + ")" ;
            DataTable dt = db.LoadRecords();
            // One total of other fees per student for this year, used to fill
            // `OtherShahrieAmount`.
            db.SelectSql = "SELECT StudentID, SUM(Amount) AS Amount FROM StudentOtherShahrie WHERE (EduYearId="+EduYearId+") GROUP BY StudentID";
            DataTable StudentsOther = db.LoadRecords();
            // For each student, the grouped rows are scanned from the end and the matching total
            // is copied in. The matched row is then removed, so later students scan fewer rows,
            // and scanning backwards keeps `i` valid after `RemoveAt`. Students with no match keep
            // 0. Example: other fees of 300 and 200 group to 500, which lands in that student's
            // row.
            foreach(DataRow r in dt.Rows)
            {
                for (int i=StudentsOther.Rows.Count -1; i>=0;i--)
                {
                    DataRow r2 = StudentsOther.Rows[i];
                    if(r["StudentID"].ToString().Equals(r2["StudentID"].ToString()))
                    {
                        r["OtherShahrieAmount"] = r2["Amount"].ToString();
                        StudentsOther.Rows.RemoveAt(i);
                        break;
                    }
                }
            }
            long ttl1 = 0;
            long ttl2 = 0;
            // Builds the flat leaf list, one entry per student with a nonzero combined amount.
            foreach(DataRow r in dt.Rows)
            {
                StudentDebtorDocRowsClass obj = new StudentDebtorDocRowsClass();
                obj.accountId = Convert.ToInt64(r["DebtorAccountId"].ToString());
                obj.parentAccountId = Convert.ToInt64(r["ParentId"].ToString());
                long amount = 0;
                // A SQL NULL comes back as `DBNull.Value`, not null, and its `ToString` is empty.
                // The empty-string test is what skips it.
                if(r["ShahrieForLevel"] != null)
                    if (!r["ShahrieForLevel"].ToString().Equals(""))
                    {
                        amount += Convert.ToInt64(r["ShahrieForLevel"].ToString());
                        ttl1 += Convert.ToInt64(r["ShahrieForLevel"].ToString());
                    }
                if(r["OtherShahrieAmount"] != null)
                    if(!r["OtherShahrieAmount"].ToString().Equals(""))
                    {
                        amount += Convert.ToInt64(r["OtherShahrieAmount"].ToString());
                        ttl2 += Convert.ToInt64(r["OtherShahrieAmount"].ToString());
                    }
                // Example: `ShahrieForLevel` 1000000 and other fees 500 give a leaf of 1000500. A
                // student with both parts empty or 0 gets no row.
                if (amount == 0)
                    continue;
                obj.amount = amount;
                list.Add(obj);
            }

            // `newList` holds the roots. `allPaths` caches ancestor chains root first, each ending
            // with a parent account, so students who share a parent account cost only one walk up
            // `Account`.
            List<StudentDebtorDocRowsClass> newList = new List<StudentDebtorDocRowsClass>();
            List<List<long>> allPaths = new List<List<long>>();
            foreach(StudentDebtorDocRowsClass obj2 in list)
            {
                bool finished = true;
                int index = -1;
                // Reuses a cached chain only when its last element is this student's parent
                // account.
                for(int n=0;n< allPaths.Count;n++)
                {
                    if (allPaths[n][allPaths[n].Count - 1] == obj2.parentAccountId)
                    {
                        index = n;
                        break;
                    }
                }
                if (index == -1)
                {
                    // The chain starts with the parent account, and each `ParentId` read is put in
                    // front until 0 is returned. Example: parent 30 with `ParentId` 20, and 20
                    // with `ParentId` 10 whose `ParentId` is 0, gives [10, 20, 30]. The loop ends
                    // only when the chain reaches `ParentId` 0.
                    List<long> path = new List<long>();
                    path.Insert(0, obj2.parentAccountId);
                    long st = obj2.parentAccountId;
                    db.TableName = "Account";
                    finished = true;
                    while (finished)
                    {
                        db.Condition = "ID=" + st;
                        long val = db.GetValueAsLong("ParentId");
                        if (val == 0)
                            finished = false;
                        else
                        {
                            path.Insert(0, val);
                            st = val;
                        }
                    }
                    allPaths.Add(path);
                    index = allPaths.Count - 1;
                }

                // Makes sure each account on the chain exists as a node. Index 0 becomes a root in
                // `newList`. Each later account is hung under the node of the account before it,
                // which `Find` locates because the previous step ensured it. Existing nodes are
                // reused, so branches shared by students merge.
                for (int ind = 0; ind < allPaths[index].Count;ind++)
                {
                    StudentDebtorDocRowsClass obj3 = Find(newList, allPaths[index][ind]);
                    if (obj3 == null)
                    {
                        obj3 = new StudentDebtorDocRowsClass();
                        obj3.accountId = allPaths[index][ind];
                        if (ind == 0)
                        { newList.Add(obj3); }
                        else
                        {
                            obj3.parentAccountId = allPaths[index][ind - 1];
                            obj3.parent = Find(newList, allPaths[index][ind - 1]);
                            if (obj3.parent.childs == null)
                                obj3.parent.childs = new List<StudentDebtorDocRowsClass>();
                            obj3.parent.childs.Add(obj3);
                        }
                    }

                }

                // Each student gets a fresh leaf, so two students with the same debtor account
                // give two leaves. The leaf hangs under the last account on the chain.
                StudentDebtorDocRowsClass obj4 = new StudentDebtorDocRowsClass();
                obj4.accountId = obj2.accountId;
                obj4.amount = obj2.amount;
                if (allPaths[index].Count == 0)
                { newList.Add(obj4); }
                else
                {
                    obj4.parentAccountId = allPaths[index][allPaths[index].Count - 1];
                    obj4.parent = Find(newList, obj4.parentAccountId);
                    if (obj4.parent.childs == null)
                        obj4.parent.childs = new List<StudentDebtorDocRowsClass>();
                    obj4.parent.childs.Add(obj4);
                }

            }

            // Rolls amounts up from the leaves: every root and inner node ends with the sum of the
            // leaves below it.
            foreach (StudentDebtorDocRowsClass obj in newList)
            {
                obj.amount = CalcAmount(obj);
            }

            return newList;
        }

        /// <summary>
        /// A node with null `childs` returns its own amount. Otherwise each child is totalled
        /// recursively, and that total is stored back in the child before being added. Example: B
        /// with leaves 100 and 250 becomes 350, and its parent A with only child B becomes 350.
        /// </summary>
        long CalcAmount(StudentDebtorDocRowsClass list)
        {
            long amount = 0;
            if (list.childs == null)
                amount = list.amount;
            else
            {
                foreach (StudentDebtorDocRowsClass itr in list.childs)
                {
                    itr.amount = CalcAmount(itr);
                    amount += itr.amount;
                }
            }
            return amount;
        }

        /// <summary>
        /// Numbers a tree in pre-order. Both counters advance by one per node and are passed by
        /// ref, so the caller's values continue past this tree. Example: starting at 10 and 1 on a
        /// root with two leaves gives ids 10, 11, 12 and orders 1, 2, 3, with both leaves pointing
        /// to parent 10. The counters end at 13 and 4.
        /// </summary>
        public void SetDocRowIds(StudentDebtorDocRowsClass list,ref long newDocRowId, long ParentDocRowId,ref  int newRowOrder)
        {
            list.docRowId = newDocRowId;
            list.parentDocRowId = ParentDocRowId;
            newDocRowId++;
            list.rowOrder = newRowOrder;
            newRowOrder++;
            if (list.childs != null)
            {
                foreach (StudentDebtorDocRowsClass obj in list.childs)
                {
                    SetDocRowIds(obj, ref newDocRowId, list.docRowId, ref newRowOrder);
                }
            }
        }

        /// <summary>
        /// Checks every node on the given level before descending into each node's children in
        /// turn. It returns the first node with the account id in that order, or null for an empty
        /// list or no match.
        /// </summary>
        StudentDebtorDocRowsClass Find(List<StudentDebtorDocRowsClass> main, long AccountId)
        {
            if (main.Count == 0)
                return null;
            foreach (StudentDebtorDocRowsClass itr in main)
            {
                if (itr.accountId == AccountId)
                    return itr;
            }
            foreach(StudentDebtorDocRowsClass itr in main)
            {
                if (itr.childs == null)
                    continue;
                StudentDebtorDocRowsClass ret = Find(itr.childs, AccountId);
                if (ret != null)
                    return ret;
            }
            return null;
        }

        
    }


    /// <summary>
    /// Same tree building as `StudentDebtorDocRowsClass`, but each leaf carries one student's
    /// rebate total for the year.
    /// </summary>
    public class StudentRebateDocRowsClass
    {
       public long docRowId;
       public long parentDocRowId;
       public long accountId;
       public long amount;
       public long parentAccountId;
       public int rowOrder;
       public StudentRebateDocRowsClass parent;
       public List<StudentRebateDocRowsClass> childs;
        /// <summary>
        /// Returns the roots of a forest with one leaf per enrolled student who has a nonzero
        /// rebate total, placed under the ancestors of the student's debtor account.
        /// </summary>
        public List<StudentRebateDocRowsClass> Load(DBAccess db, int EduYearId)
        {
            List<StudentRebateDocRowsClass> list = new List<StudentRebateDocRowsClass>();
            db.ResetDB();
            db.RunSQL("DELETE FROM StudentFiscalYears WHERE StudentID NOT IN(SELECT ID FROM Student)");
            // Permanently deletes this year's rebate rows of students not enrolled in this year.
            db.RunSQL("DELETE FROM StudentRebates WHERE (EduYearId=" + EduYearId + ")AND(StudentRebates.StudentID NOT IN(SELECT StudentID FROM StudentFiscalYears WHERE (EduYearId=" + EduYearId + ")))");
            // The correlated subquery sums each student's rebates for the year. It yields NULL
            // when there are none, and such rows then get amount 0 and are skipped.
            db.SelectSql = "SELECT StudentFiscalYears.StudentID, Student.DebtorAccountId, " +
                           " (SELECT SUM(Amount) AS Amount2 FROM StudentRebates WHERE (StudentRebates.StudentID = StudentFiscalYears.StudentID) "+
                           "  AND (EduYearId =" + EduYearId +")) AS RebateAmount, Account.ParentID " +
                           " FROM Account INNER JOIN (Student INNER JOIN StudentFiscalYears ON Student.ID = StudentFiscalYears.StudentID) " +
                           " ON Account.ID = Student.DebtorAccountId " +
                           " WHERE (EduYearId=" + EduYearId + ") ";
            DataTable dt = db.LoadRecords();
            foreach(DataRow r in dt.Rows)
            {
                StudentRebateDocRowsClass obj = new StudentRebateDocRowsClass();
                obj.accountId = Convert.ToInt64(r["DebtorAccountId"].ToString());
                obj.parentAccountId = Convert.ToInt64(r["ParentId"].ToString());
                long amount = 0;
                // A NULL sum arrives as `DBNull`, whose `ToString` is empty, so the inner test
                // keeps `amount` at 0.
                if (r["RebateAmount"] != null)
                    if (!r["RebateAmount"].ToString().Equals(""))
                    {
                        amount += Convert.ToInt64(r["RebateAmount"].ToString());
                    }
                if (amount == 0)
                    continue;
                obj.amount = amount;
                list.Add(obj);
            }

            // Same merge as in `StudentDebtorDocRowsClass.Load`: chains are cached by their last
            // element (the parent account), built root first, and their nodes are shared between
            // students.
            List<StudentRebateDocRowsClass> newList = new List<StudentRebateDocRowsClass>();
            List<List<long>> allPaths = new List<List<long>>();
            foreach (StudentRebateDocRowsClass obj2 in list)
            {
                bool finished = true;
                int index = -1;
                for (int n = 0; n < allPaths.Count; n++)
                {
                    if (allPaths[n][allPaths[n].Count - 1] == obj2.parentAccountId)
                    {
                        index = n;
                        break;
                    }
                }
                if (index == -1)
                {
                    List<long> path = new List<long>();
                    // The chain starts at the parent account and grows toward the root until
                    // `ParentId` 0 is read.
                    path.Insert(0, obj2.parentAccountId);
                    long st = obj2.parentAccountId;
                    db.TableName = "Account";
                    finished = true;
                    while (finished)
                    {
                        db.Condition = "ID=" + st;
                        long val = db.GetValueAsLong("ParentId");
                        if (val == 0)
                            finished = false;
                        else
                        {
                            path.Insert(0, val);
                            st = val;
                        }
                    }
                    allPaths.Add(path);
                    index = allPaths.Count - 1;
                }

                // Ensures every chain account has a node. The first is a root, and each later one
                // is attached under its predecessor.
                for (int ind = 0; ind < allPaths[index].Count; ind++)
                {
                    StudentRebateDocRowsClass obj3 = Find(newList, allPaths[index][ind]);
                    if (obj3 == null)
                    {
                        obj3 = new StudentRebateDocRowsClass();
                        obj3.accountId = allPaths[index][ind];
                        if (ind == 0)
                        { newList.Add(obj3); }
                        else
                        {
                            obj3.parentAccountId = allPaths[index][ind - 1];
                            obj3.parent = Find(newList, allPaths[index][ind - 1]);
                            if (obj3.parent.childs == null)
                                obj3.parent.childs = new List<StudentRebateDocRowsClass>();
                            obj3.parent.childs.Add(obj3);
                        }
                    }

                }

                // A fresh leaf per student, hung under the chain's last account.
                StudentRebateDocRowsClass obj4 = new StudentRebateDocRowsClass();
                obj4.accountId = obj2.accountId;
                obj4.amount = obj2.amount;
                if (allPaths[index].Count == 0)
                { newList.Add(obj4); }
                else
                {
                    obj4.parentAccountId = allPaths[index][allPaths[index].Count - 1];
                    obj4.parent = Find(newList, obj4.parentAccountId);
                    if (obj4.parent.childs == null)
                        obj4.parent.childs = new List<StudentRebateDocRowsClass>();
                    obj4.parent.childs.Add(obj4);
                }

            }

            // Fills each inner node with the sum of its leaves.
            foreach (StudentRebateDocRowsClass obj in newList)
            {
                obj.amount = CalcAmount(obj);
            }

            return newList;
        }

        /// <summary>
        /// Returns the leaf amount, or the recursive sum of the children after storing each child's
        /// total in it.
        /// </summary>
        long CalcAmount(StudentRebateDocRowsClass list)
        {
            long amount = 0;
            if (list.childs == null)
                amount = list.amount;
            else
            {
                foreach (StudentRebateDocRowsClass itr in list.childs)
                {
                    itr.amount = CalcAmount(itr);
                    amount += itr.amount;
                }
            }
            return amount;
        }

        /// <summary>
        /// Pre-order numbering. The `ref` counters carry on across calls, and children point to
        /// this node's `docRowId`.
        /// </summary>
        public void SetDocRowIds(StudentRebateDocRowsClass list, ref long newDocRowId, long ParentDocRowId, ref int newRowOrder)
        {
            list.docRowId = newDocRowId;
            list.parentDocRowId = ParentDocRowId;
            newDocRowId++;
            list.rowOrder = newRowOrder;
            newRowOrder++;
            if (list.childs != null)
            {
                foreach (StudentRebateDocRowsClass obj in list.childs)
                {
                    SetDocRowIds(obj, ref newDocRowId, list.docRowId, ref newRowOrder);
                }
            }
        }

        /// <summary>
        /// Searches the current level first, then each subtree in order. Returns the first match or
        /// null.
        /// </summary>
        StudentRebateDocRowsClass Find(List<StudentRebateDocRowsClass> main, long AccountId)
        {
            if (main.Count == 0)
                return null;
            foreach (StudentRebateDocRowsClass itr in main)
            {
                if (itr.accountId == AccountId)
                    return itr;
            }
            foreach (StudentRebateDocRowsClass itr in main)
            {
                if (itr.childs == null)
                    continue;
                StudentRebateDocRowsClass ret = Find(itr.childs, AccountId);
                if (ret != null)
                    return ret;
            }
            return null;
        }
    }

    /// <summary>
    /// جزء بالا سمت چپ در تخفیف
    /// </summary>
    public class StudentRebateDocTakhfifCalss
    {
        /// <summary>
        /// Fields match `StudentDebtorDocRowsClass`. Leaves here are rebate accounts instead of
        /// student debtor accounts.
        /// </summary>
        public long docRowId;
        public long parentDocRowId;
        public long accountId;
        public long amount;
        public long parentAccountId;
        public int rowOrder;
        public StudentRebateDocTakhfifCalss parent;
        public List<StudentRebateDocTakhfifCalss> childs;
        /// <summary>
        /// Returns the roots of a forest whose leaves are the year's rebate totals. There is one
        /// leaf per sub-account of `Accounts.TakhfifAccountId`, or a single leaf for that account
        /// when it has no sub-accounts.
        /// </summary>
        public List<StudentRebateDocTakhfifCalss> Load(DBAccess db, int EduYearId)
        {
            List<StudentRebateDocTakhfifCalss> list = new List<StudentRebateDocTakhfifCalss>();
            //تاپیک بالا سمت چپ

            db.ResetDB();
            db.TableName = "Account";
            // Each sub-account row is read for its `SchoolId` below, which ties it to one school's
            // enrolments.
            db.Condition = "(ParentID=" + Accounts.TakhfifAccountId + ")";
            DataTable schools = db.LoadRecords();
            // With no sub-accounts, all of the year's rebates go to the main rebate account.
            if (db.IsEmptyTable(schools))
            {
                StudentRebateDocTakhfifCalss obj = new StudentRebateDocTakhfifCalss();
                obj.accountId = Accounts.TakhfifAccountId;
                db.ResetDB();
                db.SelectSql = "SELECT SUM(Amount) AS Amount FROM StudentRebates " +
                               " WHERE (EduYearId=" + EduYearId + ")";
                DataTable dt = db.LoadRecords();
                if (!db.IsEmptyTable(dt))
                {
                    DataRow r = dt.Rows[0];
                    if (r["Amount"] != null)
                        if (!r["Amount"].ToString().Equals(""))
                            obj.amount = Convert.ToInt64(r["Amount"].ToString());
                    // Only a positive total becomes an entry. A NULL sum leaves `amount` at 0.
                    if (obj.amount > 0)
                        list.Add(obj);
                }
            }
            else
            {
                // Per sub-account, sums the rebates of students enrolled this year in the school
                // named by that account's `SchoolId`.
                foreach (DataRow r in schools.Rows)
                {
                    StudentRebateDocTakhfifCalss obj = new StudentRebateDocTakhfifCalss();
                    obj.accountId = Convert.ToInt64(r["ID"].ToString());
                    db.ResetDB();
                    db.SelectSql = "SELECT SUM(Amount) AS Amount FROM StudentRebates " +
                                   " WHERE (EduYearId=" + EduYearId + ")" +
                                   "AND(StudentID IN (SELECT StudentId FROM StudentFiscalYears WHERE "+
                                   " (SchoolId="+r["SchoolId"].ToString()+")"+
                                   "AND(EduYearId="+EduYearId+")))";
                    DataTable dt = db.LoadRecords();
                    if (!db.IsEmptyTable(dt))
                    {
                        DataRow r2 = dt.Rows[0];
                        if (r2["Amount"] != null)
                            if (!r2["Amount"].ToString().Equals(""))
                                obj.amount = Convert.ToInt64(r2["Amount"].ToString());
                        if (obj.amount > 0)
                            list.Add(obj);
                    }
                }
            }

            // Records each entry's parent account. The tree below takes the parent from the chain
            // walk instead.
            db.TableName = "Account";
            foreach (StudentRebateDocTakhfifCalss itr in list)
            {
                db.Condition = "ID=" + itr.accountId;
                itr.parentAccountId = db.GetValueAsLong("ParentId");
            }

            List<StudentRebateDocTakhfifCalss> newList = new List<StudentRebateDocTakhfifCalss>();
            // Here the chain starts above the entry's own account and nothing is cached. Example:
            // sub-account 45 under 40, with 40 under 4 whose `ParentId` is 0, gives [4, 40], and
            // the leaf for 45 goes under 40.
            foreach(StudentRebateDocTakhfifCalss obj2 in list)
            {
                bool finished = true;
                List<long> path = new List<long>();
                db.TableName = "Account";
                long st = obj2.accountId;
                while(finished)
                {
                    db.Condition = "ID=" + st;
                    long val = db.GetValueAsLong("ParentId");
                    if (val == 0)
                        finished = false;
                    else
                    {
                        path.Insert(0, val);
                        st = val;
                    }
                }

                // Creates missing chain nodes. The first is a root, and the rest are attached
                // under the node of the preceding account.
                for(int ind = 0; ind < path.Count;ind++)
                {
                    StudentRebateDocTakhfifCalss obj3 = Find(newList, path[ind]);
                    if (obj3 == null)
                    {
                        obj3 = new StudentRebateDocTakhfifCalss();
                        obj3.accountId = path[ind];
                        if (ind == 0)
                        { newList.Add(obj3); }
                        else
                        {
                            obj3.parentAccountId = path[ind - 1];
                            obj3.parent = Find(newList, path[ind-1]);
                            if (obj3.parent.childs == null)
                                obj3.parent.childs = new List<StudentRebateDocTakhfifCalss>();
                            obj3.parent.childs.Add(obj3);
                        }
                    }

                }

                // The leaf keeps the entry's own account and amount.
                StudentRebateDocTakhfifCalss obj4 = new StudentRebateDocTakhfifCalss();
                obj4.accountId = obj2.accountId;
                obj4.amount = obj2.amount;
                // An empty chain means the entry's account has `ParentId` 0, so the leaf itself
                // becomes a root.
                if (path.Count == 0)
                { newList.Add(obj4); }
                else
                {
                    obj4.parentAccountId = path[path.Count - 1];
                    obj4.parent =Find(newList,obj4.parentAccountId);
                    if( obj4.parent.childs == null)
                        obj4.parent.childs = new List<StudentRebateDocTakhfifCalss>();
                    obj4.parent.childs.Add(obj4);
                }

            }

            // Rolls each tree up so inner nodes hold the sum of their leaves.
            foreach (StudentRebateDocTakhfifCalss itr in newList)
            {
                itr.amount = CalcAmount(itr);
            }

            return newList;
        }

        /// <summary>
        /// Leaf amount, or the recursive sum of the children with each child's total stored in it.
        /// </summary>
        long CalcAmount(StudentRebateDocTakhfifCalss list)
        {
            long amount = 0;
            if (list.childs == null)
                amount = list.amount;
            else
            {
                foreach (StudentRebateDocTakhfifCalss itr in list.childs)
                {
                    itr.amount = CalcAmount(itr);
                    amount += itr.amount;
                }
            }
            return amount;
        }

        /// <summary>
        /// Pre-order numbering with `ref` counters that continue across roots.
        /// </summary>
        public void SetDocRowIds(StudentRebateDocTakhfifCalss list, ref long newDocRowId, long ParentDocRowId, ref int newRowOrder)
        {
            list.docRowId = newDocRowId;
            list.parentDocRowId = ParentDocRowId;
            newDocRowId++;
            list.rowOrder = newRowOrder;
            newRowOrder++;
            if (list.childs != null)
            {
                foreach (StudentRebateDocTakhfifCalss obj in list.childs)
                {
                    SetDocRowIds(obj, ref newDocRowId, list.docRowId, ref newRowOrder);
                }
            }
        }

        /// <summary>
        /// Searches the current level, then descends child list by child list. Returns the first
        /// match or null.
        /// </summary>
        StudentRebateDocTakhfifCalss Find(List<StudentRebateDocTakhfifCalss> main, long AccountId)
        {
            if (main.Count == 0)
                return null;
            foreach (StudentRebateDocTakhfifCalss itr in main)
            {
                if (itr.accountId == AccountId)
                    return itr;
            }
            foreach (StudentRebateDocTakhfifCalss itr in main)
            {
                if (itr.childs == null)
                    continue;
                StudentRebateDocTakhfifCalss ret = Find(itr.childs, AccountId);
                if (ret != null)
                    return ret;
            }
            return null;
        }
    }

    /// <summary>
    /// جزء بالا سمت چپ در در آمد
    /// </summary>
    public class StudentDebtorDocDaramadCalss
    {
        /// <summary>
        /// Fields match `StudentDebtorDocRowsClass`. Leaves here are income accounts.
        /// </summary>
        public long docRowId;
        public long parentDocRowId;
        public long accountId;
        public long amount;
        public long parentAccountId;
        public int rowOrder;
        public StudentDebtorDocDaramadCalss parent;
        public List<StudentDebtorDocDaramadCalss> childs;
        /// <summary>
        /// Returns the roots of a forest of income leaves. Tuition leaves come per sub-account of
        /// `STVariables.DaramadShahrieAccountId`, or one for that account when it has none. Other
        /// fees add one leaf per income account they are tied to.
        /// </summary>
        public List<StudentDebtorDocDaramadCalss> Load(DBAccess db, int EduYearId)
        {
            List<StudentDebtorDocDaramadCalss> list = new List<StudentDebtorDocDaramadCalss>();
            //تاپیک بالا سمت چپ

            db.ResetDB();
            db.TableName = "Account";
            // Sub-accounts of the tuition income account. Each row is read for its `SchoolId`
            // below.
            db.Condition = "(ParentID=" + STVariables.DaramadShahrieAccountId + ")";
            DataTable schools = db.LoadRecords();
            //--شهریه
            if (db.IsEmptyTable(schools))
            {
                // With no sub-accounts, the year's whole `ShahrieForLevel` total goes to the
                // tuition income account itself.
                StudentDebtorDocDaramadCalss obj = new StudentDebtorDocDaramadCalss();
                obj.accountId = STVariables.DaramadShahrieAccountId;
                db.ResetDB();
                db.SelectSql = "SELECT SUM(ShahrieForLevel) AS Amount FROM StudentFiscalYears " +
                               " WHERE (EduYearId=" + EduYearId + ")";
                DataTable dt = db.LoadRecords();
                if (!db.IsEmptyTable(dt))
                {
                    DataRow r = dt.Rows[0];
                    if (r["Amount"] != null)
                        if (!r["Amount"].ToString().Equals(""))
                            obj.amount = Convert.ToInt64(r["Amount"].ToString());
                    // Only a positive total is kept. A NULL sum, when nobody is enrolled, leaves
                    // 0.
                    if (obj.amount > 0)
                        list.Add(obj);
                }
            }
            else
            {
                // Per sub-account, sums `ShahrieForLevel` of this year's enrolments in that
                // account's school.
                foreach (DataRow r in schools.Rows)
                {
                    StudentDebtorDocDaramadCalss obj = new StudentDebtorDocDaramadCalss();
                    obj.accountId = Convert.ToInt64(r["ID"].ToString());
                    db.ResetDB();
                    db.SelectSql = "SELECT SUM(ShahrieForLevel) AS Amount FROM StudentFiscalYears " +
                                   " WHERE (EduYearId=" + EduYearId + ")"+
                                   "AND(SchoolId="+r["SchoolId"].ToString()+")";
                    DataTable dt = db.LoadRecords();
                    if (!db.IsEmptyTable(dt))
                    {
                        DataRow r2 = dt.Rows[0];
                        if (r2["Amount"] != null)
                            if (!r2["Amount"].ToString().Equals(""))
                                obj.amount = Convert.ToInt64(r2["Amount"].ToString());
                        if (obj.amount > 0)
                            list.Add(obj);
                    }
                }
            }
//شهریه ها

            //در آمد های جانبی
            db.ResetDB();
            // Totals other fees per income account of their fee type. Example: two fee types on
            // account 70 with 300 and 200 give one entry of 500. Such entries are separate leaves
            // from the tuition entries, even when the account ids coincide.
            db.SelectSql = "SELECT     OtherShahrie.AccountId, SUM(StudentOtherShahrie.Amount) AS Amount "+
" FROM   OtherShahrie INNER JOIN StudentOtherShahrie ON OtherShahrie.ID = StudentOtherShahrie.OtherShahrieId "+
" WHERE (EduYearId="+EduYearId+")"+
"  GROUP BY OtherShahrie.AccountId";
            DataTable dt2 = db.LoadRecords();
            if (!db.IsEmptyTable(dt2))
            {
                foreach (DataRow r in dt2.Rows)
                {
                    StudentDebtorDocDaramadCalss obj = new StudentDebtorDocDaramadCalss();
                    obj.accountId = Convert.ToInt64(r["AccountId"].ToString());
                    obj.amount = Convert.ToInt64(r["Amount"].ToString());
                    // Only positive totals become leaves.
                    if (obj.amount > 0)
                        list.Add(obj);
                }
            }

            // Records each entry's parent account. The tree itself takes the parent from the chain
            // walk below.
            db.TableName = "Account";
            foreach (StudentDebtorDocDaramadCalss itr in list)
            {
                db.Condition = "ID=" + itr.accountId;
                itr.parentAccountId = db.GetValueAsLong("ParentId");
            }

            List<StudentDebtorDocDaramadCalss> newList = new List<StudentDebtorDocDaramadCalss>();
            // Same uncached chain walk as in `StudentRebateDocTakhfifCalss`: the chain covers the
            // ancestors above the entry's own account, root first.
            foreach (StudentDebtorDocDaramadCalss obj2 in list)
            {
                bool finished = true;
                List<long> path = new List<long>();
                db.TableName = "Account";
                long st = obj2.accountId;
                while (finished)
                {
                    db.Condition = "ID=" + st;
                    long val = db.GetValueAsLong("ParentId");
                    if (val == 0)
                        finished = false;
                    else
                    {
                        path.Insert(0, val);
                        st = val;
                    }
                }

                // Adds missing ancestor nodes, attaching each under the node of the account before
                // it.
                for (int ind = 0; ind < path.Count; ind++)
                {
                    StudentDebtorDocDaramadCalss obj3 = Find(newList, path[ind]);
                    if (obj3 == null)
                    {
                        obj3 = new StudentDebtorDocDaramadCalss();
                        obj3.accountId = path[ind];
                        if (ind == 0)
                        { newList.Add(obj3); }
                        else
                        {
                            obj3.parentAccountId = path[ind - 1];
                            obj3.parent = Find(newList, path[ind - 1]);
                            if (obj3.parent.childs == null)
                                obj3.parent.childs = new List<StudentDebtorDocDaramadCalss>();
                            obj3.parent.childs.Add(obj3);
                        }
                    }

                }

                // The leaf goes under the nearest ancestor, or becomes a root when the account
                // itself has `ParentId` 0.
                StudentDebtorDocDaramadCalss obj4 = new StudentDebtorDocDaramadCalss();
                obj4.accountId = obj2.accountId;
                obj4.amount = obj2.amount;
                if (path.Count == 0)
                { newList.Add(obj4); }
                else
                {
                    obj4.parentAccountId = path[path.Count - 1];
                    obj4.parent = Find(newList, obj4.parentAccountId);
                    if (obj4.parent.childs == null)
                        obj4.parent.childs = new List<StudentDebtorDocDaramadCalss>();
                    obj4.parent.childs.Add(obj4);
                }

            }

            // Fills inner nodes with the sum of their leaves.
            foreach (StudentDebtorDocDaramadCalss itr in newList)
            {
                itr.amount = CalcAmount(itr);
            }

            return newList;
        }

        /// <summary>
        /// Leaf amount, or the recursive sum of the children with each child's total stored in it.
        /// </summary>
        long CalcAmount(StudentDebtorDocDaramadCalss list)
        {
            long amount = 0;
            if (list.childs == null)
                amount = list.amount;
            else
            {
                foreach (StudentDebtorDocDaramadCalss itr in list.childs)
                {
                    itr.amount = CalcAmount(itr);
                    amount += itr.amount;
                }
            }
            return amount;
        }

        /// <summary>
        /// Pre-order numbering. Ids and row order both advance by one per node through the `ref`
        /// counters.
        /// </summary>
        public void SetDocRowIds(StudentDebtorDocDaramadCalss list, ref long newDocRowId, long ParentDocRowId, ref int newRowOrder)
        {
            list.docRowId = newDocRowId;
            list.parentDocRowId = ParentDocRowId;
            newDocRowId++;
            list.rowOrder = newRowOrder;
            newRowOrder++;
            if (list.childs != null)
            {
                foreach (StudentDebtorDocDaramadCalss obj in list.childs)
                {
                    SetDocRowIds(obj, ref newDocRowId, list.docRowId, ref newRowOrder);
                }
            }
        }

        /// <summary>
        /// Checks the current level first, then recurses into each child list. Returns the first
        /// match or null.
        /// </summary>
        StudentDebtorDocDaramadCalss Find(List<StudentDebtorDocDaramadCalss> main, long AccountId)
        {
            if (main.Count == 0)
                return null;
            foreach (StudentDebtorDocDaramadCalss itr in main)
            {
                if (itr.accountId == AccountId)
                    return itr;
            }
            foreach (StudentDebtorDocDaramadCalss itr in main)
            {
                if (itr.childs == null)
                    continue;
                StudentDebtorDocDaramadCalss ret = Find(itr.childs, AccountId);
                if (ret != null)
                    return ret;
            }
            return null;
        }
    }

    /// <summary>
    /// Holds an account id and a student id, with a link to a parent of the same type. It has no
    /// behaviour of its own.
    /// </summary>
    public class StudentAndAccountClass
    {
        public long AccountId;
        public long StudentId;
        public StudentAndAccountClass parent;
    }
}
