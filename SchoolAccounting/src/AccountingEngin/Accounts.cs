/*
 * Keeps the chart of accounts in a static array read from the Account table left-joined to
 * BankAccount, and answers lookups and filtered lists from that array. The lookup methods load the
 * array on first use when it is null, and the accounts getter reloads it whenever
 * STVariables.AccountsChanged is set. Other methods build SearchSettingClass objects whose SQL
 * conditions pick accounts for search controls. The class also fills AutoAccountSetting rows and
 * loads them into AccountsOfCost and AccountsOfRevenue. LoadAutoAccounts resolves each row against
 * the cached accounts, so it sees whatever the last load left there.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using Commons;
using System.Windows.Forms;
using StudentTeacherManagment;

namespace AccountingEngin
{
    public class Accounts
    {
        public static int MainAccountLevel = 1;
        public static int MiddleAccountLevel = 2;
        public static int FormalAccountLevel = 3;
        /// <summary>
        /// Special account IDs start at -1. In this class only BedehkaranAccountId and
        /// BestankaranAccountId are assigned, in loadAccounts; the rest keep -1 unless code outside
        /// the class sets these public fields. While an ID is -1, comparisons against it match only
        /// accounts whose ID or parentId is -1.
        /// </summary>
        public static long SandooghAccountId = -1;
        public static long TankhahAccountId = -1;
        public static long MaliatPardakhtaniAccountId = -1;
        public static long MaliatAccountId = -1;
        public static long HoghoghAccountId = -1;
        public static long EblaghAccountId = -1;
        public static long SchoolInsuranceAccountId = -1;
        public static long InsurancePardakhtaniAccountId = -1;
        public static long DaramadShahrieAccountId = -1;
        public static long StudentTasvieDaramadAccountId = -1;
        public static long TakhfifAccountId = -1;
        public static long AsnadDayaftaniAccountId = -1;
        public static long AsnadPardakhtaniAccountId = -1;
        public static long BedehkaranAccountId = -1;
        public static long BedehkaranEmployeeAccountId = -1;
        public static long BestankaranAccountId = -1;
        public static long CapitalAccountId = -1;
        public static long SalaryHoursAccountId = -1;
        public static long KarmozdVamAccountId = -1;
        public static long SoodZianAccountId = -1;
        public static long SayerMazayaAccountID = -1;
        public static long VamDaryaftiAccountId = -1;
        public static long TarazEftetahieAccountId = -1;
        public static long TarazEkhtetamieAccountId = -1;
        public static long SoodZianSanavatiAccountId = -1;

        /// <summary>
        /// Shared cache behind the accounts property. It is null when nothing has been loaded yet
        /// or when the last load returned no rows.
        /// </summary>
        public static common.AccountClass[] _accounts = null;
        /// <summary>
        /// Filled by LoadAutoAccounts with payment entries, in rowOrder order. It stays null when
        /// there are none.
        /// </summary>
        public static common.AutoAccountClass[] AccountsOfCost = null;
        /// <summary>
        /// Filled by LoadAutoAccounts with the non-payment entries. It stays null when there are
        /// none.
        /// </summary>
        public static common.AutoAccountClass[] AccountsOfRevenue = null;
        /// <summary>
        /// Every read checks STVariables.AccountsChanged. A read after a change reloads the whole
        /// table with no filter, so a list from loadActiveAccounts lasts only until then. The
        /// setter bypasses the flag.
        /// </summary>
        public static common.AccountClass[] accounts 
        {
            get
            {
                // The reload runs before the flag is cleared. If loadAccounts throws, the flag
                // stays set and the next read tries again.
                if (STVariables.AccountsChanged)
                {
                    loadAccounts();
                    STVariables.AccountsChanged = false;
                }
                return _accounts; 
            }
            set { _accounts = value;  }
        }
        /// <summary>
        /// Rebuilds _accounts from the database. It first writes derived and default values back to
        /// the Account table, then selects rows ordered by accountType and ID. cond is pasted into
        /// the WHERE clause as raw SQL text, and an empty string means no filter.
        /// </summary>
        public static void loadAccounts(string cond)
        {
            
            // SQL Server and SQL Express get "LEFT OUTER JOIN". Other database types get plain
            // "LEFT JOIN".
            string LeftOuter = "";
            if (Commons.ConnectionSetting.CurrentDatabaseType == Commons.DatabaseType.SQLExpress || Commons.ConnectionSetting.CurrentDatabaseType == Commons.DatabaseType.SqlServer)
            {
                LeftOuter = "OUTER";
            }
            // The left join keeps accounts that have no BankAccount row. Their bank columns come
            // back empty, which later marks them as non-bank accounts.
            string sql = "SELECT     Account.*, BankAccount.bankName,  BankAccount.bankBranchName, BankAccount.bankAccountNo  "
                        + " FROM  Account LEFT " + LeftOuter
                        + " JOIN  BankAccount ON Account.ID = BankAccount.AccountId ";
            if (!cond.Equals(""))
                sql += " WHERE " + cond + " ";
            sql += " ORDER BY Account.accountType, Account.ID";
            DBAccess db = DBAccess.GetDB("Setting");
            // These two IDs are reread from the Setting handle on every load. getAutoAccounts
            // therefore filters with the values from the most recent load.
            BedehkaranAccountId = db.GetValueAsLong("BedehkaranAccountId");
            BestankaranAccountId = db.GetValueAsLong("BestankaranAccountId");
            // HasChild is recomputed in two steps: clear every flag, then set the flag on each ID
            // that appears as some row's ParentId. The order matters. Reversing the statements
            // would leave every account without children.
            db.RunSQL("UPDATE Account SET HasChild = 0");

            db.RunSQL("UPDATE Account SET HasChild = 1 WHERE ID IN (SELECT ParentId FROM Account)");
            
            // Fills NULL AccountOwnerType with isDarmadeh and NULL SchoolId with 0 in the table
            // itself. This keeps the conversions below from meeting empty text for these two
            // columns.
            db.RunSQL("UPDATE Account SET AccountOwnerType = " + (int)common.AccountOwnerTypes.isDarmadeh + " WHERE AccountOwnerType IS NULL");
            db.RunSQL("UPDATE Account SET SchoolId = 0 WHERE SchoolId IS NULL");

            db.SelectSql = sql;
            System.Data.DataTable dt = db.LoadRecords();
            // The connection is closed only after the updates and the select. The rows read
            // already carry the freshly computed HasChild values.
            db.DisConnect();
            // The cache is cleared before the empty check. An empty result leaves null rather than
            // the previous accounts.
            _accounts = null;
            
            if (db.IsEmptyTable(dt))
                return;
            _accounts = new common.AccountClass[dt.Rows.Count];
            int i = 0;
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                _accounts[i] = new common.AccountClass();
                // Numeric columns go through ToString and Convert. A NULL ID or parentId becomes
                // empty text and Convert throws, so every row needs both values.
                _accounts[i].ID = Convert.ToInt64(dr["ID"].ToString());
                _accounts[i].parentId = Convert.ToInt64(dr["parentId"].ToString());
                _accounts[i].title = dr["title"].ToString();
                // Flags are true only when the column text is exactly "1". Any other value,
                // including NULL, gives false.
                _accounts[i].isActive = dr["isActive"].ToString().Equals("1");
                _accounts[i].isBankAccount = false;
                _accounts[i].accountBase = Convert.ToInt32(dr["accountBase"].ToString());
                _accounts[i].accountType = Convert.ToInt32(dr["accountType"].ToString());
                _accounts[i].isCost = dr["isCost"].ToString().Equals("1");
                _accounts[i].isRevenue = dr["isRevenue"].ToString().Equals("1");
                // isRecieve reads the isRevenue column and is true when it holds 2. One column
                // therefore carries both meanings: 1 means revenue, 2 means receive, and a loaded
                // account never has both flags set.
                _accounts[i].isRecieve = dr["isRevenue"].ToString().Equals("2");
                _accounts[i].isPermanent = dr["isPermanent"].ToString().Equals("1");
                _accounts[i].HasMaliat = dr["HasMaliat"].ToString().Equals("1");
                _accounts[i].HasChild = dr["HasChild"].ToString().Equals("1");
                _accounts[i].SchoolId = Convert.ToInt64(dr["SchoolId"].ToString());
                _accounts[i].AccountOwnerType = (common.AccountOwnerTypes)Convert.ToInt32(dr["AccountOwnerType"].ToString());


                _accounts[i].bankAccountNo = "";
                // A row with no BankAccount match yields DBNull, not null. DBNull's ToString gives
                // an empty string, so bankAccountNo ends up "".
                if (dr["bankAccountNo"] != null)
                    _accounts[i].bankAccountNo = dr["bankAccountNo"].ToString();
                // An account counts as a bank account exactly when it has a non-empty
                // bankAccountNo. getBankAccounts and getBankAccountByNo depend on this flag.
                if (!_accounts[i].bankAccountNo.Equals(""))
                {
                    _accounts[i].isBankAccount = true;
                }
                _accounts[i].bankAccountName = "";
                if (dr["bankName"] != null)
                    _accounts[i].bankAccountName = dr["bankName"].ToString();
                _accounts[i].bankAccountBranch = "";
                if (dr["bankBranchName"] != null)
                    _accounts[i].bankAccountBranch = dr["bankBranchName"].ToString();
                i++;
            }
        }
        /// <summary>
        /// Unfiltered load. This is the overload the accounts getter and the lookup methods call.
        /// </summary>
        public static void loadAccounts()
        {
            string cond = "";
            loadAccounts(cond);
        }
        /// <summary>
        /// Loads only rows with isActive=1. The next accounts read after AccountsChanged is set
        /// replaces this list with the full table.
        /// </summary>
        public static void loadActiveAccounts()
        {
            string cond = "(isActive=1)";
            loadAccounts(cond);
        }
        /// <summary>
        /// Returns the position of the account in the current accounts array, or -1 when it is not
        /// found or nothing is loaded. The index is valid only until the array is replaced by a
        /// reload or by AddToAccountList.
        /// </summary>
        public static int getAccountIndexById(long accountId)
        {
            // Reading accounts may itself trigger a reload. The second null check covers an empty
            // Account table.
            if (accounts == null)
                loadAccounts();
            if (accounts == null)
                return -1;
            int i = 0;
            foreach (common.AccountClass account in accounts)
            {
                if (account.ID.Equals(accountId))
                    return i;
                i++;
            }
            return -1;
        }
        
        /// <summary>
        /// Recomputes HasChild in the table. Then, for each root account that has children, it
        /// copies the root's IsCost, IsRevenue and IsPermanent values down to its children,
        /// grandchildren and great-grandchildren. Accounts deeper than three levels below a root
        /// are not changed. The cached accounts are not reloaded here.
        /// </summary>
        public static void RestoreAccounts()
        {
            DBAccess db = DBAccess.GetDB("Account");
            db.KeepConnection = true;
            db.RunSQL("UPDATE Account SET HasChild = 0");
            db.RunSQL("UPDATE Account SET HasChild = 1 WHERE ID IN (SELECT ParentId FROM Account)");
            db.SelectSql = "SELECT * FROM Account WHERE (ParentId=0)AND(HasChild=1)";
            System.Data.DataTable dt = db.LoadRecords();
            // The progress form is sized to the number of roots that have children, and it
            // advances once per root.
            Commons.Forms.frmProgress frm = Commons.Forms.frmProgress.ShowProgress(dt.Rows.Count, "در حال بازسازی حسابها...");
            string IsCost, IsRevenue, IsPermanent, cond;

            foreach (System.Data.DataRow dr in dt.Rows)
            {

                frm.Increase();
                // The connection is dropped whenever the progress bar value is a multiple of 10,
                // e.g. on the 10th and 20th root. Later RunSQL calls use the same db object.
                if (frm.progressBar1.Value % 10 == 0)
                    db.DisConnect();
                // The values are spliced into the SQL as text. A NULL value in a root row would
                // produce an empty value and invalid SQL, so root rows need all three flags set.
                IsCost = dr["IsCost"].ToString();
                IsRevenue = dr["IsRevenue"].ToString();
                IsPermanent = dr["IsPermanent"].ToString();

                // First level: direct children of root R. For example, with root 1, this updates
                // 11, 12 and so on.
                cond = "(ParentId=" + dr["ID"].ToString() + ")";
                db.RunSQL("UPDATE Account SET IsCost=" + IsCost + ", IsRevenue=" + IsRevenue + ", IsPermanent=" + IsPermanent + " WHERE " + cond);

                // Second level: rows whose parent is a child of R, such as 1101 under 11 under 1.
                cond = "(ParentId IN (SELECT ID FROM Account WHERE (ParentId=" + dr["ID"].ToString() + ")))";
                db.RunSQL("UPDATE Account SET IsCost=" + IsCost + ", IsRevenue=" + IsRevenue + ", IsPermanent=" + IsPermanent + " WHERE " + cond);

                // Third level: one more nested subquery reaches rows whose grandparent is a child
                // of R. Nothing deeper is updated.
                cond = "(ParentId IN(SELECT ID FROM Account WHERE (ParentId IN (SELECT ID FROM Account WHERE (ParentId=" + dr["ID"].ToString() + ")))))";
                db.RunSQL("UPDATE Account SET IsCost=" + IsCost + ", IsRevenue=" + IsRevenue + ", IsPermanent=" + IsPermanent + " WHERE " + cond);
                
            }
            frm.Close();
            db.DisConnect();
        }

        /// <summary>
        /// Linear scan of the cache that returns the first account with the ID. It returns null
        /// when the ID is not loaded or the cache is empty.
        /// </summary>
        public static common.AccountClass getAccountById(long accountId)
        {
            if (accounts == null)
                loadAccounts();
            if (accounts == null)
                return null;
            foreach (common.AccountClass account in accounts)
            {
                if (account.ID.Equals(accountId))
                    return account;
            }
            return null;
        }
        /// <summary>
        /// Account code and ID are the same value here, so this just forwards.
        /// </summary>
        public static common.AccountClass getAccountByCode(long accountCode)
        { 
            return getAccountById(accountCode);
        }

        /// <summary>
        /// Finds the account, then looks up its parentId in the cache. A root has parentId 0, so
        /// the result is null unless some account has ID 0.
        /// </summary>
        public static common.AccountClass getParentAccountById(long accountId)
        {
            if (accounts == null)
                loadAccounts();
            if (accounts == null)
                return null;
            foreach (common.AccountClass account in accounts)
            {
                if (account.ID.Equals(accountId))
                {
                    return getAccountById(account.parentId);
                }
            }
            return null;
        }
        /// <summary>
        /// Same forwarding as getAccountByCode: the code is treated as the ID.
        /// </summary>
        public static common.AccountClass getParentAccountByCode(long accountCode)
        {
            return getParentAccountById(accountCode);
        }
        
        /// <summary>
        /// Walks up parent links until it reaches an account whose parentId is 0. An unknown
        /// accountId, or a broken parent chain, returns null.
        /// </summary>
        public static common.AccountClass getMainParentAccountById(long accountId)
        {
            if (accounts == null)
                loadAccounts();
            if (accounts == null)
                return null;
            common.AccountClass account = getAccountById(accountId);
            // Each step moves to the current account's parent. For example, 110101 leads to 1101,
            // then to 11 with parentId 0, and 11 is returned. Parent links must not form a cycle,
            // or the loop does not end.
            while (account != null && account.parentId != 0)
            {
                account = getParentAccountById(account.ID);
            }
            return account;
        }

        /// <summary>
        /// Collects the direct children of parentId from the cache, in cache order. It returns
        /// null, not an empty array, when there are none, so callers must null-check.
        /// </summary>
        public static common.AccountClass[] getAccountsByParent(long parentId)
        {
            if (accounts == null)
                loadAccounts();
            if (accounts == null)
                return null;
            List<common.AccountClass> subs = new List<common.AccountClass>();
            foreach (common.AccountClass account in accounts)
            {
                if (account.parentId.Equals(parentId))
                    subs.Add(account);
            }
            if (subs.Count == 0)
                return null;
            return subs.ToArray();
        }

        /// <summary>
        /// Returns leaf accounts that have a bank account number. Parents are skipped even if they
        /// have a BankAccount row. Returns null when nothing matches.
        /// </summary>
        public static common.AccountClass[] getBankAccounts()
        {
            if (accounts == null)
                loadAccounts();
            if (accounts == null)
                return null;
            List<common.AccountClass> subs = new List<common.AccountClass>();
            foreach (common.AccountClass account in accounts)
            {
                if(account.HasChild) 
                    continue;
                if (account.isBankAccount)
                    subs.Add(account);
            }
            if (subs.Count == 0)
                return null;
            return subs.ToArray();
        }
        /// <summary>
        /// Returns leaves that are TankhahAccountId itself or its direct children. Grandchildren
        /// are not included. Returns null when nothing matches.
        /// </summary>
        public static common.AccountClass[] getTankhahAccounts()
        {
            if (accounts == null)
                loadAccounts();
            if (accounts == null)
                return null;
            List<common.AccountClass> subs = new List<common.AccountClass>();
            foreach (common.AccountClass account in accounts)
            {
                if (account.HasChild)
                    continue;
                if (account.ID == TankhahAccountId || account.parentId == TankhahAccountId)
                {
                    subs.Add(account);
                }
            }
            if (subs.Count == 0)
                return null;
            return subs.ToArray();
        }
        /// <summary>
        /// Finds the first leaf bank account whose number matches after trimming both sides.
        /// bankAccountNo must not be null, since Trim is called on it.
        /// </summary>
        public static common.AccountClass getBankAccountByNo(string bankAccountNo)
        {
            if (accounts == null)
                loadAccounts();
            if (accounts == null)
                return null;

            foreach (common.AccountClass account in accounts)
            {
                if (account.HasChild)
                    continue;
                if (account.isBankAccount)
                    if (account.bankAccountNo.Trim().Equals(bankAccountNo.Trim()))
                        return account;
            }
            return null;
        }

        /// <summary>
        /// Returns leaf accounts with isPermanent set, or null when none qualify.
        /// </summary>
        public static common.AccountClass[] getPermanentAccounts()
        {
            if (accounts == null)
                loadAccounts();
            if (accounts == null)
                return null;
            List<common.AccountClass> subs = new List<common.AccountClass>();
            foreach (common.AccountClass account in accounts)
            {
                if (account.HasChild)
                    continue;
                if (account.isPermanent)
                    subs.Add(account);
            }
            if (subs.Count == 0)
                return null;
            return subs.ToArray();
        }
        /// <summary>
        /// Returns leaf accounts with isCost set, or null when none qualify.
        /// </summary>
        public static common.AccountClass[] getCostAccounts()
        {
            if (accounts == null)
                loadAccounts();
            if (accounts == null)
                return null;
            List<common.AccountClass> subs = new List<common.AccountClass>();
            foreach (common.AccountClass account in accounts)
            {
                if (account.HasChild)
                    continue;
                if (account.isCost)
                    subs.Add(account);
            }
            if (subs.Count == 0)
                return null;
            return subs.ToArray();
        }
        /// <summary>
        /// Returns leaf accounts flagged as revenue (column value 1) or receive (column value 2),
        /// or null when none qualify.
        /// </summary>
        public static common.AccountClass[] getRevenueOrRecieveAccounts()
        {
            if (accounts == null)
                loadAccounts();
            if (accounts == null)
                return null;
            List<common.AccountClass> subs = new List<common.AccountClass>();
            foreach (common.AccountClass account in accounts)
            {
                if (account.HasChild)
                    continue;
                if (account.isRevenue || account.isRecieve)
                    subs.Add(account);
            }
            if (subs.Count == 0)
                return null;
            return subs.ToArray();
        }
        
        /// <summary>
        /// Returns leaves that are candidates for automatic entries. It skips bank accounts, the
        /// Tankhah and Sandoogh accounts themselves, and direct children of Bedehkaran,
        /// Bestankaran, Tankhah and Sandoogh. Grandchildren of those accounts are not skipped.
        /// </summary>
        public static common.AccountClass[] getAutoAccounts()
        {
            if (accounts == null)
                loadAccounts();
            if (accounts == null)
                return null;
            List<common.AccountClass> subs = new List<common.AccountClass>();
            foreach (common.AccountClass account in accounts)
            {
                if (account.HasChild)
                    continue;

                if (account.isBankAccount)
                    continue;
                if (account.ID == TankhahAccountId)
                    continue;
                if (account.ID == SandooghAccountId)
                    continue;
                if (account.parentId == BedehkaranAccountId)
                    continue;
                if (account.parentId == BestankaranAccountId)
                    continue;
                if (account.parentId == TankhahAccountId)
                    continue;
                if (account.parentId == SandooghAccountId)
                    continue;
                subs.Add(account);
            }
            if (subs.Count == 0)
                return null;
            return subs.ToArray();
        }


        /// <summary>
        /// Each Get...SearchSetting method returns a new SearchSettingClass. BaseCondition is the
        /// SQL filter on its table, and PK names the key column. These pickers over Account show ID
        /// and Title, with the Title column 200 wide. This one lists active roots (ParentId=0) with
        /// AccountType 2, AccountBase 1 and IsPermanent 1, and with neither cost nor revenue set.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetParentCapitalSearchSetting()
        {
            Commons.Controls.SearchSettingClass sf = new Commons.Controls.SearchSettingClass();
            sf.BaseCondition = "(AccountType=2)AND(IsActive=1)AND(AccountBase=1)AND(IsCost=0)AND(IsRevenue=0)AND(IsPermanent=1)AND(ParentId=0)";
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد حساب", true, true, true));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "نام حساب", false, true, true));
            sf.table = "Account";
            sf.PK = "ID";
            sf.Fields[1].ColWidth = 200;
            return sf;
        }
        /// <summary>
        /// Lists Account rows that own a BankAccount row and are nobody's parent, so only leaf bank
        /// accounts.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetBankAccountSearchSetting(bool ShowAll)
        {
            Commons.Controls.SearchSettingClass sf = new Commons.Controls.SearchSettingClass();
            if (ShowAll)
            {
                sf.BaseCondition = "(ID IN (SELECT AccountId FROM BankAccount))AND(ID NOT IN(SELECT ParentID FROM Account))";
            }
            else
            {
                sf.BaseCondition = "(ID IN (SELECT AccountId FROM BankAccount))AND(ID NOT IN(SELECT ParentID FROM Account))";
            }
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد حساب", true, true, true));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "نام حساب", false, true, true));
            sf.table = "Account";
            sf.PK = "ID";
            sf.Fields[1].ColWidth = 200;
            return sf;
        }
        /// <summary>
        /// Leaf, non-bank, permanent accounts with AccountType 0 and AccountBase 0, and with
        /// neither cost nor revenue set.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetAsnadDaryaftaniAccountSearchSetting()
        {
            Commons.Controls.SearchSettingClass sf = new Commons.Controls.SearchSettingClass();
            sf.BaseCondition = "(AccountType=0)AND(HasChild=0)AND(ID NOT IN (SELECT AccountId FROM BankAccount))AND(AccountBase=0)AND(IsPermanent=1)AND(IsCost=0)AND(IsRevenue=0)";
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد حساب", true, true, true));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "نام حساب", false, true, true));
            sf.table = "Account";
            sf.PK = "ID";
            sf.Fields[1].ColWidth = 200;
            return sf;
        }
        /// <summary>
        /// Same shape as the previous picker but with AccountType 1 and AccountBase 1. The
        /// condition text is identical to GetBestankaranAccountSearchSetting's.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetAsnadPardakhtaniAccountSearchSetting()
        {
            Commons.Controls.SearchSettingClass sf = new Commons.Controls.SearchSettingClass();
            sf.BaseCondition = "(AccountType=1)AND(HasChild=0)AND(ID NOT IN (SELECT AccountId FROM BankAccount))AND(AccountBase=1)AND(IsPermanent=1)AND(IsCost=0)AND(IsRevenue=0)";
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد حساب", true, true, true));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "نام حساب", false, true, true));
            sf.table = "Account";
            sf.PK = "ID";
            sf.Fields[1].ColWidth = 200;
            return sf;
        }
        

        /// <summary>
        /// Non-bank leaves with AccountType 0 and AccountBase 0. Unlike the Asnad picker, it sets
        /// no permanence, cost or revenue filter.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetSandooghAccountSearchSetting()
        {
            Commons.Controls.SearchSettingClass sf = new Commons.Controls.SearchSettingClass();
            sf.BaseCondition = "(AccountType=0)AND(HasChild=0)AND(ID NOT IN (SELECT AccountId FROM BankAccount))AND(AccountBase=0)";
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد حساب", true, true, true));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "نام حساب", false, true, true));
            sf.table = "Account";
            sf.PK = "ID";
            sf.Fields[1].ColWidth = 200;
            return sf;
        }
        /// <summary>
        /// Outside Mojtama this matches GetSandooghAccountSearchSetting. In Mojtama mode it instead
        /// lists accounts that have at least one child owned as isSandoogh. If no such account
        /// exists, it falls back to leaves not owned as isSandoogh.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetSandooghAccountSearchSettingForSetting()
        {
            string Cond = "ID IN (SELECT parentID FROM Account WHERE AccountOwnerType=" 
                        + (int)common.AccountOwnerTypes.isSandoogh + ")";
            Commons.Controls.SearchSettingClass sf = new Commons.Controls.SearchSettingClass();
            sf.BaseCondition = "(AccountType=0)AND(HasChild=0)AND(ID NOT IN (SELECT AccountId FROM BankAccount))AND(AccountBase=0)";
            if (STVariables.VabastegiType == VabastegiTypes.Mojtama)
            {
                // The swap relies on the exact substring "HasChild=0" in the condition above.
                // Changing that text would silently disable the replacement.
                sf.BaseCondition = sf.BaseCondition.Replace("HasChild=0", Cond);

                DBAccess db = DBAccess.GetDB("Account");
                db.Condition = sf.BaseCondition;
                // A database count checks that the Mojtama condition matches at least one row
                // before it is used.
                if (db.GetCount() == 0)
                {
                    sf.BaseCondition = "(AccountType=0)AND(HasChild=0)AND(ID NOT IN (SELECT AccountId FROM BankAccount))AND(AccountBase=0)"
                                        + "AND(AccountOwnerType<>" + (int)common.AccountOwnerTypes.isSandoogh + ")";
                }
            }

            sf.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد حساب", true, true, true));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "نام حساب", false, true, true));
            sf.table = "Account";
            sf.PK = "ID";
            sf.Fields[1].ColWidth = 200;
            return sf;
        }
        /// <summary>
        /// Non-permanent cost leaves with AccountType 2 and AccountBase 0.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetTakhfifAccountSearchSetting()
        {
            Commons.Controls.SearchSettingClass sf = new Commons.Controls.SearchSettingClass();
            sf.BaseCondition = "(AccountType=2)AND(HasChild=0)AND(AccountBase=0)AND(IsPermanent=0)AND(IsCost=1)";
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد حساب", true, true, true));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "نام حساب", false, true, true));
            sf.table = "Account";
            sf.PK = "ID";
            sf.Fields[1].ColWidth = 200;
            return sf;
        }
        /// <summary>
        /// Any leaf whose isRevenue column is 1. Receive accounts, stored as 2, are excluded.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetDaramadAccountSearchSetting()
        {
            Commons.Controls.SearchSettingClass sf = new Commons.Controls.SearchSettingClass();
            sf.BaseCondition = "(IsRevenue=1)AND(HasChild=0)";
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد حساب", true, true, true));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "نام حساب", false, true, true));
            sf.table = "Account";
            sf.PK = "ID";
            sf.Fields[1].ColWidth = 200;
            return sf;
        }
        /// <summary>
        /// Non-bank leaves with AccountType 1 and AccountBase 1 that are permanent and neither cost
        /// nor revenue.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetBestankaranAccountSearchSetting()
        {
            Commons.Controls.SearchSettingClass sf = new Commons.Controls.SearchSettingClass();
            sf.BaseCondition = "(AccountType=1)AND(HasChild=0)AND(ID NOT IN (SELECT AccountId FROM BankAccount))AND(AccountBase=1)AND(IsPermanent=1)AND(IsCost=0)AND(IsRevenue=0)";
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد حساب", true, true, true));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "نام حساب", false, true, true));
            sf.table = "Account";
            sf.PK = "ID";
            sf.Fields[1].ColWidth = 200;
            return sf;
        }
        /// <summary>
        /// Same as the Bestankaran picker but with no HasChild filter, so parent accounts are
        /// listed too.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetBestankaranWithoutChildAccountSearchSetting()
        {
            Commons.Controls.SearchSettingClass sf = new Commons.Controls.SearchSettingClass();
            sf.BaseCondition = "(AccountType=1)AND(ID NOT IN (SELECT AccountId FROM BankAccount))AND(AccountBase=1)AND(IsPermanent=1)AND(IsCost=0)AND(IsRevenue=0)";
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد حساب", true, true, true));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "نام حساب", false, true, true));
            sf.table = "Account";
            sf.PK = "ID";
            sf.Fields[1].ColWidth = 200;
            return sf;
        }
        /// <summary>
        /// Permanent, non-bank leaves with AccountType 0 and AccountBase 0 that are neither cost
        /// nor revenue.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetBedehkaranAccountSearchSetting()
        {
            Commons.Controls.SearchSettingClass sf = new Commons.Controls.SearchSettingClass();
            sf.BaseCondition = "(AccountType=0)AND(HasChild=0)AND(ID NOT IN (SELECT AccountId FROM BankAccount))AND(AccountBase=0)AND(IsPermanent=1)AND(IsCost=0)AND(IsRevenue=0)";
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد حساب", true, true, true));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "نام حساب", false, true, true));
            sf.table = "Account";
            sf.PK = "ID";
            sf.Fields[1].ColWidth = 200;
            return sf;
        }
        /// <summary>
        /// Non-bank cost leaves with AccountType 2 and AccountBase 0.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetCostSearchSetting()
        {
            Commons.Controls.SearchSettingClass sf = new Commons.Controls.SearchSettingClass();
            sf.BaseCondition = "(AccountType=2)AND(ID NOT IN (SELECT AccountId FROM BankAccount))AND(AccountBase=0)AND(IsCost=1)AND(HasChild=0)";
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد حساب", true, true, true));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "نام حساب", false, true, true));
            sf.table = "Account";
            sf.PK = "ID";
            sf.Fields[1].ColWidth = 200;
            return sf;
        }
        /// <summary>
        /// Non-bank leaves with AccountType 1 and AccountBase 1 that are neither cost nor revenue.
        /// Unlike Bestankaran, it has no IsPermanent filter.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetInsurancePaymentedSearchSetting()
        {
            Commons.Controls.SearchSettingClass sf = new Commons.Controls.SearchSettingClass();
            
            sf.BaseCondition = "(AccountType=1)AND(ID NOT IN (SELECT AccountId FROM BankAccount))AND(AccountBase=1)AND(IsCost=0)AND(IsRevenue=0)AND(HasChild=0)";
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد حساب", true, true, true));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "نام حساب", false, true, true));
            sf.table = "Account";
            sf.PK = "ID";
            sf.Fields[1].ColWidth = 200;
            return sf;
        }
        /// <summary>
        /// Uses the same condition as the insurance picker above.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetBedehiSearchSetting()
        {
            Commons.Controls.SearchSettingClass sf = new Commons.Controls.SearchSettingClass();
            sf.BaseCondition = "(AccountType=1)AND(ID NOT IN (SELECT AccountId FROM BankAccount))AND(AccountBase=1)AND(IsCost=0)AND(IsRevenue=0)AND(HasChild=0)";
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد حساب", true, true, true));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "نام حساب", false, true, true));
            sf.table = "Account";
            sf.PK = "ID";
            sf.Fields[1].ColWidth = 200;
            return sf;
        }
        /// <summary>
        /// Uses the same condition as the insurance and Bedehi pickers.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetMaliatPaymentedSearchSetting()
        {
            Commons.Controls.SearchSettingClass sf = new Commons.Controls.SearchSettingClass();
            sf.BaseCondition = "(AccountType=1)AND(ID NOT IN (SELECT AccountId FROM BankAccount))AND(AccountBase=1)AND(IsCost=0)AND(IsRevenue=0)AND(HasChild=0)";
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد حساب", true, true, true));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "نام حساب", false, true, true));
            sf.table = "Account";
            sf.PK = "ID";
            sf.Fields[1].ColWidth = 200;
            return sf;
        }

        /// <summary>
        /// Non-bank leaves with AccountType 2 and AccountBase 2 that are neither cost nor revenue.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetSoodZianSanavatiSearchSetting()
        {
            Commons.Controls.SearchSettingClass sf = new Commons.Controls.SearchSettingClass();
            sf.BaseCondition = "(AccountType=2)AND(ID NOT IN (SELECT AccountId FROM BankAccount))AND(AccountBase=2)AND(IsCost=0)AND(IsRevenue=0)AND(HasChild=0)";
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد حساب", true, true, true));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "نام حساب", false, true, true));
            sf.table = "Account";
            sf.PK = "ID";
            sf.Fields[1].ColWidth = 200;
            return sf;
        }

        /// <summary>
        /// All leaves with AccountType 3.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetEntezamiAccountsSearchSetting()
        {
            Commons.Controls.SearchSettingClass sf = new Commons.Controls.SearchSettingClass();
            sf.BaseCondition = "(AccountType=3)AND(HasChild=0)";
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد حساب", true, true, true));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "نام حساب", false, true, true));
            sf.table = "Account";
            sf.PK = "ID";
            sf.Fields[1].ColWidth = 200;
            return sf;
        }
        /// <summary>
        /// Root accounts, where a NULL ParentId also counts as a root.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetKolSearchSetting()
        {
            Commons.Controls.SearchSettingClass sf = new Commons.Controls.SearchSettingClass();
            sf.BaseCondition = "(ParentId=0)OR(parentId IS Null)";
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد حساب", true, true, true));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "نام حساب", false, true, true));
            sf.table = "Account";
            sf.PK = "ID";
            sf.Fields[1].ColWidth = 200;
            return sf;
        }
        /// <summary>
        /// Direct children of ParentId. The ID is concatenated into the condition as a number.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetMoeinSearchSetting(long ParentId)
        {
            Commons.Controls.SearchSettingClass sf = new Commons.Controls.SearchSettingClass();
            sf.BaseCondition = "(ParentId=" + ParentId + ")";
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد حساب", true, true, true));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "نام حساب", false, true, true));
            sf.table = "Account";
            sf.PK = "ID";
            sf.Fields[1].ColWidth = 200;
            return sf;
        }



        /// <summary>
        /// The operator that joins two texts in SQL: "||" on SQLite, "+" on Access and SQL Server.
        /// </summary>
        private static string TextJoin()
        {
            if (Commons.ConnectionSetting.CurrentDatabaseType == Commons.DatabaseType.SqLite)
                return " || ";
            return " + ";
        }

        /// <summary>
        /// Lists accounts that have AutoAccountSetting payment rows. sf.table is left empty because
        /// SearchSql supplies the full query. DISTINCT collapses several setting rows for one
        /// account into one line.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetMainCostAccountsSearchSetting()
        {
            Commons.Controls.SearchSettingClass sf = new Commons.Controls.SearchSettingClass();
            sf.BaseCondition = "AutoAccountSetting.isPayment=1";
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("Account", "ParentID", "کد حساب والد", true, false, false));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("Account", "accountId", "کد حساب هزينه", true, true, true));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("", "Title", "عنوان هزينه", false, true, true, false));
            sf.table = "";
            if (STVariables.VabastegiType == VabastegiTypes.Mojtama)
            {
                // In Mojtama mode, Title is the parent's title, a space, then the account's own
                // title. For example, parent "A" and child "B" give "A B". TextJoin picks the
                // string operator for the current database.
                sf.SearchSql = "SELECT DISTINCT Account.ParentID, AutoAccountSetting.accountId,  (SELECT acc.Title FROM Account as acc where acc.id=account.parentid )" + TextJoin() + "' '" + TextJoin() + "Account.Title AS Title  FROM Account INNER JOIN AutoAccountSetting ON Account.ID = AutoAccountSetting.accountId ";
            }
            else
            {
                sf.SearchSql = "SELECT Distinct accountId, Account.Title AS Title, ParentID FROM Account INNER JOIN AutoAccountSetting ON Account.ID = AutoAccountSetting.accountId";
            }
            sf.PK = "accountId";
            // Widths apply to the accountId column (index 1) and the Title column (index 2).
            sf.Fields[1].ColWidth = 90;
            sf.Fields[2].ColWidth = 350;
            return sf;
        }
        /// <summary>
        /// Lists the AutoAccountSetting payment rows of one account, ordered by rowOrder. The key
        /// the setting ends with is accountId.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetSubCostsSearchSetting(long accountId)
        {
            Commons.Controls.SearchSettingClass sf = new Commons.Controls.SearchSettingClass();
            sf.BaseCondition = "(isPayment=1)AND(accountId=" + accountId + ")";
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("itemCode", "شناسه هزینه", false, false, false));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("accountId", "کد حساب هزينه", true, false, false));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("itemTitle", "عنوان هزينه", false, true, true));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("rowOrder", "ترتيب نمايش", true, false, false));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("detailRowTitle", "عنوان جزئي", false, false, false));

            sf.table = "AutoAccountSetting";
            sf.OrderBy = "rowOrder";
            sf.PK = "itemCode";
            sf.PK = "accountId";
            sf.Fields[2].ColWidth = 150;
            sf.PK = "accountId";
            sf.Fields[4].ColWidth = 150;
            return sf;
        }


        /// <summary>
        /// Mirror of GetMainCostAccountsSearchSetting for non-payment rows (isPayment=0). It has
        /// the same Mojtama title composition.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetMainRecieveAccountsSearchSetting()
        {
            Commons.Controls.SearchSettingClass sf = new Commons.Controls.SearchSettingClass();
            sf.BaseCondition = "AutoAccountSetting.isPayment=0";
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("Account", "ParentID", "کد حساب والد", true, false, false));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("Account", "accountId", "کد حساب دريافتي", true, true, true));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("", "Title", "عنوان دریافتی", false, true, true, false));
            sf.table = "";
            if (STVariables.VabastegiType == VabastegiTypes.Mojtama)
            {
                sf.SearchSql = "SELECT DISTINCT Account.ParentID, AutoAccountSetting.accountId,  (SELECT acc.Title FROM Account as acc where acc.id=account.parentid )" + TextJoin() + "' '" + TextJoin() + "Account.Title AS Title  FROM Account INNER JOIN AutoAccountSetting ON Account.ID = AutoAccountSetting.accountId ";
            }
            else
            {
                sf.SearchSql = "SELECT Distinct accountId, Account.Title AS Title, ParentID FROM Account INNER JOIN AutoAccountSetting ON Account.ID = AutoAccountSetting.accountId";
            }
            sf.PK = "accountId";
            sf.Fields[1].ColWidth = 90;
            sf.Fields[2].ColWidth = 350;
            return sf;
        }
        /// <summary>
        /// Mirror of GetSubCostsSearchSetting for non-payment rows of one account, also ordered by
        /// rowOrder.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetSubRecievesSearchSetting(long accountId)
        {
            Commons.Controls.SearchSettingClass sf = new Commons.Controls.SearchSettingClass();
            sf.BaseCondition = "(isPayment=0)AND(accountId=" + accountId + ")";
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("itemCode", "شناسه دریافتی", false, false, false));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("accountId", "کد حساب دریافتی", true, false, false));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("itemTitle", "عنوان دریافتی", false, true, true));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("rowOrder", "ترتيب نمايش", true, false, false));
            sf.Fields.Add(new Commons.Controls.SearchFieldClass("detailRowTitle", "عنوان جزئي", false, false, false));

            sf.table = "AutoAccountSetting";
            sf.OrderBy = "rowOrder";
            sf.PK = "itemCode";
            sf.PK = "accountId";
            sf.Fields[2].ColWidth = 150;
            sf.PK = "accountId";
            sf.Fields[4].ColWidth = 150;
            return sf;
        }
        /// <summary>
        /// Uses the global VabastegiType.
        /// </summary>
        public static long GetSubSchoolAccountID(DBAccess db, long ParentId, long SchoolId)
        {            
            return GetSubSchoolAccountID(db, ParentId, SchoolId, STVariables.VabastegiType);
            
        }
        /// <summary>
        /// In Mojtama mode, returns the ID of the first child of ParentId whose SchoolId matches,
        /// or -1 when none exists. In any other mode, ParentId itself is the account to use.
        /// ResetDB clears whatever state the caller's db handle carried before it is reused.
        /// </summary>
        public static long GetSubSchoolAccountID(DBAccess db, long ParentId, long SchoolId, VabastegiTypes vt)
        {
            if ( vt == VabastegiTypes.Mojtama)
            {
                db.ResetDB();
                db.TableName = "Account";
                db.Condition = "(ParentId=" + ParentId + ")AND(SchoolId=" + SchoolId + ")";
                DataTable dt = db.LoadRecords();
                if (db.IsEmptyTable(dt))
                    return -1;
                return Convert.ToInt64(dt.Rows[0]["ID"].ToString());
            }
            else
                return ParentId;
        }
        /// <summary>
        /// Roots are the accounts whose parentId is 0. Returns null when there are none.
        /// </summary>
        public static common.AccountClass[] getGeneralAccounts()
        {
            return getAccountsByParent(0);
        }
        /// <summary>
        /// Direct children of the given root. Returns null when there are none.
        /// </summary>
        public static common.AccountClass[] getMiddleAccounts(long generalAccountId)
        {
            return getAccountsByParent(generalAccountId);
        }
        /// <summary>
        /// Direct children of the given middle account. Returns null when there are none.
        /// </summary>
        public static common.AccountClass[] getFormalAccounts(long middleAccountId)
        {
            return getAccountsByParent(middleAccountId);
        }
        /// <summary>
        /// Next code under parent: the highest sibling ID plus one. Example:
        /// siblings 1101 and 1102 give 1103.
        /// </summary>
        public static long getProperAccountCode(common.AccountClass parent)
        {
            long newLastNumber = 0;
            // New root account. With no roots it returns 1, otherwise the highest root ID plus one.
            if (parent == null)
            {
                common.AccountClass[] sameLevel = Accounts.getAccountsByParent(0);
                if (sameLevel != null)
                    foreach (common.AccountClass acc in sameLevel) newLastNumber = Math.Max(newLastNumber, acc.ID);
                return newLastNumber + 1;                
            }
            else 
            {
                common.AccountClass[] sameLevel = Accounts.getAccountsByParent(parent.ID);
                if (sameLevel != null)
                    foreach (common.AccountClass acc in sameLevel) newLastNumber = Math.Max(newLastNumber, acc.ID);

                // With no children, newLastNumber is 0 and becomes 1 here, which sends control to
                // the else branch.
                newLastNumber++;
                
                if (newLastNumber > 1)
                    return newLastNumber;
                else
                {
                    // First child of a parent gets the parent ID with "01" appended. For example,
                    // parent 11 gives 1101, and parent 123 gives 12301.
                    string s=parent.ID.ToString()+"01";
                    return Convert.ToInt64(s);                    
                }
            }
            
        }
        /// <summary>
        /// True when at least one docRows row references the account ID. Only the ID is used from
        /// the account.
        /// </summary>
        public static bool IsUsedAccount(common.AccountClass account)
        {
            Commons.DBAccess db = Commons.DBAccess.GetDB();
            db.TableName = "docRows";
            db.Condition = "accountId=" + account.ID;
            bool result=(db.GetCount() > 0);
            db.DisConnect();
            return result  ;
        }
        /// <summary>
        /// True when AccountSource has at least one row for this account ID.
        /// </summary>
        public static bool hasSourceAccount(long costAccountId)
        {
            Commons.DBAccess db=Commons.DBAccess.GetDB("AccountSource");
            db.Condition = "accountId=" + costAccountId;
            bool ress = db.GetCount() > 0;
            db.DisConnect();
            return ress;
        }

        /// <summary>
        /// Appends an account to the cache without writing to the database. A new array replaces
        /// the old one through the setter, so indexes from getAccountIndexById stay valid only for
        /// the old array. The parent's HasChild is set only in memory.
        /// </summary>
        public static void AddToAccountList(common.AccountClass a)
        {
            List<common.AccountClass> Accs = new List<common.AccountClass>();
            // Reading accounts here may first reload from the database if AccountsChanged is set.
            // The new account is then appended to the fresh list.
            if (accounts != null)
                Accs.AddRange(accounts);
            Accs.Add(a);
            accounts = Accs.ToArray() ; 
            if (a.parentId > 0)
            {
                common.AccountClass ParentAcc = getAccountById(a.parentId);
                if (ParentAcc != null)
                    ParentAcc.HasChild = true;
            }
        }

        /// <summary>
        /// Changes the title on the cached object and in the Account row. If the account is not in
        /// the cache, it returns null and the database is left untouched.
        /// </summary>
        public static common.AccountClass UpdateAccountTitle(long accountId, string newTitle)
        {
            common.AccountClass a = getAccountById(accountId);
            if (a == null)
                return null;
            a.title = newTitle;
            DBAccess db = DBAccess.GetDB("account");
            db.Condition = "ID=" + accountId;
            db.AddFieldValue("title", newTitle);
            db.Update();
            db.DisConnect();
            return a;
        }


        /// <summary>
        /// Reloads AccountsOfCost and AccountsOfRevenue from AutoAccountSetting, keeping rowOrder
        /// order. Rows whose account is not loaded, or that now has children, are skipped.
        /// mainParentId and mainParentTitle take the account's immediate parent. When no parent is
        /// loaded, as for a root, they take the account itself.
        /// </summary>
        public static void LoadAutoAccounts()
        {
            common.AccountClass a,b;
            common.AutoAccountClass aa;

            AccountsOfCost = null;
            AccountsOfRevenue = null;
            DBAccess db = DBAccess.GetDB("autoAccountSetting");
            //*** Delete AutoAccounts from incorrrect accountIds ***//
            db.Condition = "accountId=-1";
            // Rows with accountId -1 are deleted from the table before loading, so they never
            // reach the arrays.
            db.Delete();
            db.OrderBy = "rowOrder";
            db.Condition = "";
            DataTable dt = db.LoadRecords();
            db.DisConnect();
            List<common.AutoAccountClass> aCosts = new List<common.AutoAccountClass>();
            List<common.AutoAccountClass> aRecieves = new List<common.AutoAccountClass>();
            AccountsOfCost = null;
            AccountsOfRevenue = null;
            if (!db.IsEmptyTable(dt))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    aa = new common.AutoAccountClass();
                    aa.accountId = Convert.ToInt64(dr["accountId"].ToString());
                    aa.detailRowTitle = dr["detailRowTitle"].ToString();
                    aa.itemCode = dr["itemCode"].ToString();
                    aa.itemTitle = dr["itemTitle"].ToString();
                    aa.isPayment = dr["isPayment"].ToString().Equals("1");
                    // The lookup goes through the accounts cache. The cache must hold current
                    // accounts, or valid entries are skipped.
                    b = getAccountById(aa.accountId);
                    if (b == null)
                        continue;
                    if (b.HasChild)
                        continue;
                        
                    a = getParentAccountById(aa.accountId);
                    if (a == null)
                    {
                        aa.mainParentId = b.ID;
                        aa.mainParentTitle = b.title;
                    }
                    else
                    {
                        aa.mainParentId = a.ID;
                        aa.mainParentTitle = a.title;
                    }
                    if (aa.isPayment)
                        aCosts.Add(aa);
                    else
                        aRecieves.Add(aa);
                }
            }
            // An array is published only when it has entries. Otherwise the field stays null, so
            // readers must null-check.
            if(aCosts.Count > 0)
                AccountsOfCost = aCosts.ToArray();
            if(aRecieves.Count > 0)
                AccountsOfRevenue = aRecieves.ToArray();
        }

        /// <summary>
        /// Rebuilds AutoAccountSetting from the freshly loaded accounts. If no accounts load, it
        /// returns before touching the table.
        /// </summary>
        public static void CreateAutoAccounts()
        {
            loadAccounts();
            if (accounts == null)
                    return;
            DBAccess db = DBAccess.GetDB("autoAccountSetting");
            // Delete runs before any condition is set on this handle, then the table is refilled
            // below.
            db.Delete();
            db.KeepConnection = true;
            
                    int n=1;
                    db.Condition = "";
                    // Iterates in loadAccounts order (accountType, then ID). That order becomes
                    // rowOrder, counting from 1.
                    foreach (common.AccountClass a in accounts)
                    {
                        if (a.isBankAccount)
                            continue;
                        if (a.HasChild)
                            continue;
                        // Only non-bank leaves flagged cost, receive or revenue get a row. For
                        // example, cost leaf 1201 gets itemCode "item_1201" and isPayment true.
                        if (!a.isCost && !a.isRecieve && !a.isRevenue)
                            continue;
                        db.ResetDB();
                        db.AddFieldValue("itemCode", "item_" + a.ID.ToString());
                        db.AddFieldValue("itemTitle", a.title);
                        db.AddFieldValue("accountId", a.ID);
                        if (a.isCost)
                        {
                            db.AddFieldValue("detailRowTitle", "فاکتور شماره ");
                        }
                        else
                        {
                            db.AddFieldValue("detailRowTitle", "فيش شماره ");
                        }
                        db.AddFieldValue("rowOrder", n);
                        // isPayment equals isCost, so revenue and receive accounts land in
                        // AccountsOfRevenue when LoadAutoAccounts runs.
                        db.AddFieldValue("isPayment",a.isCost);
                        db.Insert();
                        n++;
                    }
            db.DisConnect();
        }

        /// <summary>
        /// Copies each field that loadAccounts fills into a new object. Edits to the copy do not
        /// change the cached account.
        /// </summary>
        public static common.AccountClass DuplicateAccount(common.AccountClass a)
        {
            common.AccountClass aa=new common.AccountClass();

            aa.accountBase = a.accountBase;
            aa.ID = a.ID;
            aa.accountType = a.accountType;
            aa.bankAccountBranch = a.bankAccountBranch;
            aa.bankAccountName = a.bankAccountName;
            aa.bankAccountNo = a.bankAccountNo;
            aa.HasChild = a.HasChild;
            aa.isActive = a.isActive;
            aa.isBankAccount = a.isBankAccount;
            aa.isCost = a.isCost;
            aa.isPermanent = a.isPermanent;
            aa.isRecieve = a.isRecieve;
            aa.isRevenue = a.isRevenue;
            aa.parentId = a.parentId;
            aa.title = a.title;
            aa.HasMaliat = a.HasMaliat;
            aa.AccountOwnerType = a.AccountOwnerType;
            aa.SchoolId = a.SchoolId;
            
            return aa;
        }

        /// <summary>
        /// Rewrites HasChild in the table: first clear it everywhere, then set it on every ID used
        /// as a ParentID. Clearing first is what drops stale flags. The cached accounts are not
        /// updated.
        /// </summary>
        public static void UpdateAccountsHasChildFiled()
        {
            DBAccess db = DBAccess.GetDB("Account");
            db.AddFieldValue("HasChild", false);
            db.Update();
            // ResetDB drops the first field value before the condition and the second value are
            // set.
            db.ResetDB();
            db.Condition = "ID IN(SELECT ParentID FROM Account)";
            db.AddFieldValue("HasChild", true);
            db.Update();
            db.DisConnect();
        }
    }
}
