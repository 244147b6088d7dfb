using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AccountingEngin;
using Commons;
using common;
using evlara.forms;
using Xunit;

/// <summary>
/// The voucher wizard: the voucher a step builds as it is saved, and going back through the
/// steps, each on a fresh SQLite school database (fiscal year 1).
/// </summary>
[CollectionDefinition("Wizard", DisableParallelization = true)]
public class WizardCollection { }

[Collection("Wizard")]
public class WizardTests
{
    public WizardTests()
    {
        SchoolDb.Create();
    }

    /// <summary>
    /// Receipt of 2,500,000 from tuition revenue (8001) into the cash box (1002, the default),
    /// with bill number 77. Saved, each leaf row sits under its parent account (100, 800).
    /// </summary>
    [Fact]
    public void Receipt_voucher_is_saved_balanced_under_its_parent_accounts()
    {
        frmCreateDocWizard_Recieve step = new frmCreateDocWizard_Recieve(null, true);
        step.AccountId = 8001;
        step.numAmount.Value = 2500000;
        step.txtBillNo.Text = "77";
        Assert.Equal(Accounts.SandooghAccountId, step.DepositAccountId);
        Assert.True(step.IsDataEntryValid());
        step.FillDoc();
        docClass doc = step.getDoc();
        Assert.Equal(new[] { "1002:2500000:0", "8001:0:2500000" }, doc.docRows.Select(r => r.accountId + ":" + r.debtor + ":" + r.creditor));
        Assert.Equal("77", doc.docRows[1].docRowDetails.Single().billNo);
        // The type step writes these before the receipt step is reached.
        doc.fiscalYearId = 1;
        doc.docNo = 1;

        docClass saved = new DocManager().createDoc(doc);

        Assert.Equal(Stored("سند دریافت|بابت دریافت از درآمد شهريه|2500000|2500000|" + StudentTeacherManagment.STYear.GetEduYearId(doc.issueDate)),
            Row("SELECT DocType || '|' || title || '|' || debtorSum || '|' || creditorSum || '|' || EduYearId FROM Docs WHERE docId=" + saved.docId));
        // parent account : account : debtor : creditor
        Assert.Equal(new[] { "0:100:2500000:0", "0:800:0:2500000", "100:1002:2500000:0", "800:8001:0:2500000" },
            Rows("SELECT COALESCE(p.AccountID, 0) || ':' || r.AccountID || ':' || r.Debtor || ':' || r.Creditor FROM DocRows r LEFT JOIN DocRows p ON p.docRowID=r.ParentRowId WHERE r.DocID=" + saved.docId).OrderBy(s => s));
        Assert.Equal("0", Row("SELECT SUM(Debtor) - SUM(Creditor) FROM DocRows WHERE DocID=" + saved.docId));
        Assert.Equal(Stored("8001:فیش شماره 77:2500000:77"),
            Row("SELECT r.AccountID || ':' || d.title || ':' || d.amount || ':' || d.billNo FROM DocRowDetails d JOIN DocRows r ON r.docRowID=d.docRowId WHERE r.DocID=" + saved.docId));

        docClass loaded = new DocManager().getDoc(saved.docId);
        Assert.Equal(2500000, loaded.docRows.Sum(r => r.debtor));
        Assert.Equal(2500000, loaded.docRows.Sum(r => r.creditor));
    }

    /// <summary>
    /// The wizard itself, driven by a timer on its open dialogs: payment type, then the payment
    /// step, then the payment-type step; Back twice finds each earlier step as it was left, and
    /// Cancel on the type step ends the wizard with no voucher.
    /// </summary>
    [Fact]
    public void Back_shows_the_earlier_steps_with_their_values()
    {
        List<string> shown = new List<string>();
        List<string> errors = new List<string>();
        string paymentTypeAmount = "";
        string paymentAgain = "";
        bool typeAgain = false;

        Queue<Func<Form, bool>> script = new Queue<Func<Form, bool>>();
        script.Enqueue(delegate (Form f)
        {
            frmCreateDocWizard_DocType dlg = (frmCreateDocWizard_DocType)f;
            dlg.rdoPayment.Checked = true;
            dlg.btnNext.PerformClick();
            return true;
        });
        script.Enqueue(delegate (Form f)
        {
            frmCreateDocWizard_Payment dlg = (frmCreateDocWizard_Payment)f;
            dlg.AccountId = 9019;
            dlg.ShowAccounts();
            dlg.numAmount.Value = 400000;
            dlg.txtTitle.Text = "خرید لوازم";
            dlg.btnNext.PerformClick();
            return true;
        });
        script.Enqueue(delegate (Form f)
        {
            frmCreateDocWizard_SetPaymnetType dlg = (frmCreateDocWizard_SetPaymnetType)f;
            paymentTypeAmount = dlg.numAmount.Value.ToString();
            dlg.btnPrevious.PerformClick();
            return true;
        });
        script.Enqueue(delegate (Form f)
        {
            frmCreateDocWizard_Payment dlg = (frmCreateDocWizard_Payment)f;
            paymentAgain = dlg.AccountId + "|" + dlg.txtAccount.Text + "|" + dlg.numAmount.Value + "|" + dlg.txtTitle.Text;
            dlg.btnPrevious.PerformClick();
            return true;
        });
        script.Enqueue(delegate (Form f)
        {
            frmCreateDocWizard_DocType dlg = (frmCreateDocWizard_DocType)f;
            typeAgain = dlg.rdoPayment.Checked;
            dlg.btnCancel.PerformClick();
            return true;
        });

        Form acted = null;
        int ticks = 0;
        Timer timer = new Timer();
        timer.Interval = 100;
        timer.Tick += delegate
        {
            ticks++;
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Modal || !f.Visible) continue;
                // A message box, or the watchdog: close it and stop the wizard.
                if (!f.GetType().Name.StartsWith("frmCreateDocWizard_") || ticks > 150)
                {
                    errors.Add(f.GetType().Name + ": " + string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)));
                    f.Close();
                    continue;
                }
                // The dialog acted on last is closing; wait until it is hidden.
                if (f == acted) continue;
                shown.Add(f.GetType().Name);
                acted = f;
                try
                {
                    if (script.Count == 0 || !script.Dequeue()(f))
                        f.Close();
                }
                catch (Exception ex)
                {
                    errors.Add(f.GetType().Name + ": " + ex.Message);
                    f.Close();
                }
                return;
            }
            acted = null;
        };
        timer.Start();
        docClass[] docs;
        try
        {
            docs = CreateDocWizard.RunCreateDocWizard(null);
        }
        finally
        {
            timer.Stop();
            timer.Dispose();
        }

        Assert.Empty(errors);
        Assert.Null(docs);
        Assert.Equal(new[] { "frmCreateDocWizard_DocType", "frmCreateDocWizard_Payment", "frmCreateDocWizard_SetPaymnetType", "frmCreateDocWizard_Payment", "frmCreateDocWizard_DocType" }, shown);
        Assert.Equal("400000", paymentTypeAmount);
        Assert.Equal("9019|" + frmCreateDocWizard_DocType.GetAccountTitle(9019) + "|400000|خرید لوازم", paymentAgain);
        Assert.True(typeAgain);
    }

    /// <summary>
    /// The data layer stores the Persian yeh as the Arabic one.
    /// </summary>
    private static string Stored(string text)
    {
        return text.Replace('ی', 'ي');
    }

    private static string Row(string sql)
    {
        return Convert.ToString(SchoolDb.Scalar(sql));
    }

    private static List<string> Rows(string sql)
    {
        DBAccess db = DBAccess.GetDB();
        db.SelectSql = sql;
        System.Data.DataTable table = db.LoadRecords();
        db.DisConnect();
        return table.Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToString(r[0])).ToList();
    }
}
