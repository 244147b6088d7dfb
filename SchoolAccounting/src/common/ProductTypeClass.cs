/*
 * Product type record linking a scale id to an account id and account code.
 */
namespace common
{
    public class ProductTypeClass
    {
        public long ProductTypeId;
        public string title;
        public string itemCode;
        public long scaleId;
        public long accountId;
        public long accountCode;
    }
}
