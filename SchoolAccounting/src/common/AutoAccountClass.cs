/*
 * Plain field container linking an item title and code to an account id and a main parent.
 */
namespace common
{
    public class AutoAccountClass
    {
        public string itemTitle;
        public string itemCode;
        public long accountId;
        public string detailRowTitle;
        public bool isPayment;
        public long mainParentId;
        public string mainParentTitle;
    }
}
