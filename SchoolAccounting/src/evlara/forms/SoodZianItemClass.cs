namespace evlara.forms
{
    /// <summary>
    /// یک سطر صورت سود و زیان: عنوان، مبلغ و سود یا زیان بودن آن
    /// </summary>
    public class SoodZianItemClass
    {
        public string title;
        public long amount;
        public bool IsSood;
    }
}
