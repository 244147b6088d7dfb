/*
 * Plain data holder for one account's flags, bank details, owner and parent link, plus a Windows
 * Forms tree node that carries such an account object in its account field.
 */
using System.Windows.Forms;
using System.Data.SqlClient;

namespace common
{
    public class AccountClass
    {
        public long ID;
        public long parentId;
        public string title;
        public string bankAccountNo;
        public string bankAccountName;
        public string bankAccountBranch;
        public bool isActive;
        public bool HasChild;
        public bool isBankAccount;
        public bool isCost;
        public bool isRevenue;
        public bool isRecieve;
        public int accountBase;
        public int accountType;
        public bool isPermanent;
        public bool HasMaliat;
        /// <summary>
        /// Owner type starts as School unless a caller assigns another value.
        /// </summary>
        public AccountOwnerTypes AccountOwnerType = AccountOwnerTypes.School;
        public long SchoolId;
    }

    public class TreeAccount : TreeNode
    {
        public AccountClass account;
    }
}
