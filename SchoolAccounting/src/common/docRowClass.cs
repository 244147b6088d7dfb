/*
 * Document row types: a row with debtor and creditor amounts that can nest child rows and carry
 * details and a payment, a payment link, a print-ready row made only of strings, and a row detail
 * with an amount and bill number.
 */
using System.Collections.Generic;

namespace common
{
    public class docRowClass
    {
        public long docRowId;
        public long ParentRowId;
        public long docId;
        public long debtor;
        public long creditor;
        public long accountId;
        public int dailyPageNo;
        public int rowOrder;
        public string autoAccountItemCode;
        public bool IsCheque = false;
        public DocRowPaymentClass payment;
        /// <summary>
        /// Null by default rather than empty, so code walking nested rows must check for null
        /// before iterating.
        /// </summary>
        public List<docRowClass> ChildRows = null;
        /// <summary>
        /// Also null until assigned, unlike IsCheque, which has an explicit default.
        /// </summary>
        public List<docRowDetailClass> docRowDetails;
        public int AccountBase;
    }

    public class DocRowPaymentClass
    {
        public long docRowId;//سطری که روی آن سند پرداخت زده ایم
        public long chequeId;//اگر پرداخت به حساب باشد متناظر این پرداخت
        public string fishNo;//اگر پرداخت از نوع نقدی یا حواله باشد این فیش
    }

    public class PrintDocRowClass
    {
        /// <summary>
        /// Copies each argument into the matching field unchanged; creditor comes before debtor in
        /// the parameter order, so callers must pass them in that order.
        /// </summary>
        public PrintDocRowClass(string creditor, string debtor, string detail, string title, string code, string rowIndex, bool isLeft)
        {
            this.creditor = creditor;
            this.debtor = debtor;
            this.detail = detail;
            this.title = title;
            this.code = code;
            this.rowIndex = rowIndex;
            this.isLeft = isLeft;
        }

        public string creditor;
        public string debtor;
        public string detail;
        public string title;
        public string code;
        public string rowIndex;
        public bool isLeft;
    }

    public class docRowDetailClass
    {
        public long docRowDetailId;
        public long docRowId;
        public string title;
        public long amount;
        public int rowOrder;
        public string billNo;
    }
}
