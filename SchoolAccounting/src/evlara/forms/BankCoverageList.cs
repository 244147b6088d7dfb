/*
 * Plain data holder for a title, an amount and an isAdded flag.
 */
namespace evlara.forms
{
    public class BankCoverageList
    {
        public bool isAdded;
        public string title;
        public long amount;
    }
}
