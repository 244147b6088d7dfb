using System.Collections.Generic;
using common;
using Commons;

namespace SchoolAccounting
{
    /// <summary>
    /// ثبت سند با ویزارد: هر سندی که ویزارد برمی گرداند ذخیره می شود
    /// </summary>
    partial class frmHome
    {
        void CreateDocByWizard()
        {
            docClass[] docs = evlara.forms.CreateDocWizard.RunCreateDocWizard(null);
            if (docs == null) return;
            AccountingEngin.DocManager manager = new AccountingEngin.DocManager();
            foreach (docClass doc in docs)
            {
                List<long> chequeIds = new List<long>();
                foreach (docRowClass row in doc.docRows)
                    if (row.payment != null && row.payment.chequeId > 0) chequeIds.Add(row.payment.chequeId);
                docClass saved = manager.createDoc(doc);
                // The cheques issued in the wizard belong to the saved document.
                foreach (long chequeId in chequeIds)
                {
                    DBAccess db = DBAccess.GetDB("Cheques");
                    db.Condition = "chequeId=" + chequeId;
                    db.AddFieldValue("docId", saved.docId);
                    db.AddFieldValue("docNo", saved.docNo);
                    db.Update();
                    db.DisConnect();
                }
                FarsiMSG.Show("سند شماره " + saved.docNo + " ثبت گرديد");
            }
        }

        void NewDocGeneral()
        {
            CreateDocByWizard();
        }

        void CreateFirstDoc()
        {
            CreateDocByWizard();
        }
    }
}
