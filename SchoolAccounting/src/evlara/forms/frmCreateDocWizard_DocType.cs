/*
 * Runs the first step of the voucher wizard and holds what the other steps share. The constructor
 * starts a blank voucher or strips parent rows from a loaded one, then checks the radio button
 * whose type matches the stored DocType. IsDataEntryValid requires a choice, FillDoc writes the
 * chosen type and header fields into the voucher, and GetNextStepName maps the stored type to the
 * step that builds it. The static strings are the DocType values. The static helpers create rows
 * and details, sum both sides, show and pick accounts, check that an account can take postings,
 * and read cheque data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using AccountingEngin;
using Commons;
using common;
using StudentTeacherManagment;

namespace evlara.forms
{
    /// <summary>
    /// First step of the voucher wizard: the user picks the kind of voucher, and the step sends the
    /// wizard to the step that builds that kind. It also holds the DocType strings stored in
    /// Docs.DocType, and the small helpers the other steps use to build rows.
    /// </summary>
    public class frmCreateDocWizard_DocType : frmCreateDocWizard_Step
    {
        /// <summary>
        /// Values stored in Docs.DocType. They are compared with saved vouchers, so a value must not
        /// change once vouchers of that type exist.
        /// </summary>
        public static string FirstDocType = "سند افتتاحيه";
        /// <summary>
        /// LastDocType, CloseTemporaryAccountsDocType, GetStudentPaymentsDocType and the three
        /// cheque types have no radio button here, and GetStepOfDocType returns "" for them, so
        /// this step cannot start such a voucher.
        /// </summary>
        public static string LastDocType = "سند اختتاميه";
        public static string CloseTemporaryAccountsDocType = "سند بستن حسابهاي موقت";
        public static string SaveRecievesDocType = "سند دريافت";
        public static string GetStudentPaymentsDocType = "سند دريافت از دانش آموزان";
        public static string PaymentDocType = "سند پرداخت";
        public static string GetMonyForTankhahDocType = "سند پرداخت تنخواه";
        public static string ReturnTankhahRemainDocType = "سند برگشت مانده تنخواه";
        public static string MaliatDocType = "سند پرداخت ماليات";
        public static string DaryaftVamDocType = "سند دريافت وام";
        public static string PardakhtGhestVamDocType = "سند پرداخت قسط وام";
        public static string ReturnBackCostDocType = "سند برگشت هزينه";
        public static string BestankarChequeDocType = "سند تحويل چک به بستانکار";
        public static string BestankarChequePassedDocType = "سند وصول چک تحويلي به بستانکار";
        public static string BestankarChequeReturnBackDocType = "سند برگشت چک از بستانکار";

        public GroupBox grpDocType;
        public RadioButton rdoRecieve;
        public RadioButton rdoPayment;
        public RadioButton rdoGetMonyForTankhah;
        public RadioButton rdoReturnTankhahRemain;
        public RadioButton rdoFirstDoc;
        public RadioButton rdoMaliat;
        public RadioButton rdoDaryaftVam;
        public RadioButton rdoPardakhtGhestVam;
        public RadioButton rdoReturnBackCost;


        public frmCreateDocWizard_DocType(docClass doc, bool createMode)
        {
            InitializeComponent();
            this.createMode = createMode;
            this.doc = doc;
            // A blank voucher gets -1 as its id, the same "no id yet" value CreateDocRow uses, and
            // empty strings instead of null, so getDocType returns "" and LoadData checks no
            // button.
            if (this.doc == null)
            {
                this.doc = new docClass();
                this.doc.docId = -1;
                this.doc.title = "";
                this.doc.attachment = "";
                this.doc.DocType = "";
                this.doc.IsFinalized = false;
            }
            else
            {
                // A voucher read from the database holds parent-account rows over its leaves. The
                // steps work on the leaves, and createDoc rebuilds the parents when saving.
                if (this.doc.docRows != null)
                    this.doc = new DocManager().removeDocParentAccounts(this.doc);
            }
            LoadData();
        }

        /// <summary>
        /// Every button's Checked is set, true or false, so at most the one matching the stored
        /// type ends up checked; a new voucher, or a stored type with no button, shows none
        /// checked.
        /// </summary>
        void LoadData()
        {
            string docType = getDocType();
            rdoRecieve.Checked = docType.Equals(SaveRecievesDocType);
            rdoPayment.Checked = docType.Equals(PaymentDocType);
            rdoGetMonyForTankhah.Checked = docType.Equals(GetMonyForTankhahDocType);
            rdoReturnTankhahRemain.Checked = docType.Equals(ReturnTankhahRemainDocType);
            rdoFirstDoc.Checked = docType.Equals(FirstDocType);
            rdoMaliat.Checked = docType.Equals(MaliatDocType);
            rdoDaryaftVam.Checked = docType.Equals(DaryaftVamDocType);
            rdoPardakhtGhestVam.Checked = docType.Equals(PardakhtGhestVamDocType);
            rdoReturnBackCost.Checked = docType.Equals(ReturnBackCostDocType);
        }

        /// <summary>
        /// The type the voucher holds now, never null. It changes only when Next is pressed.
        /// </summary>
        public string getDocType()
        {
            if (doc == null || doc.DocType == null)
                return "";
            return doc.DocType;
        }

        /// <summary>
        /// The type chosen on the form, or "" when nothing is chosen.
        /// </summary>
        private string GetSelectedDocType()
        {
            // The buttons share one group box, so WinForms keeps at most one checked and the order
            // of these tests does not change the result.
            if (rdoRecieve.Checked) return SaveRecievesDocType;
            if (rdoPayment.Checked) return PaymentDocType;
            if (rdoGetMonyForTankhah.Checked) return GetMonyForTankhahDocType;
            if (rdoReturnTankhahRemain.Checked) return ReturnTankhahRemainDocType;
            if (rdoFirstDoc.Checked) return FirstDocType;
            if (rdoMaliat.Checked) return MaliatDocType;
            if (rdoDaryaftVam.Checked) return DaryaftVamDocType;
            if (rdoPardakhtGhestVam.Checked) return PardakhtGhestVamDocType;
            if (rdoReturnBackCost.Checked) return ReturnBackCostDocType;
            return "";
        }

        /// <summary>
        /// The wizard step that builds a voucher of the given type, or "" for a type the wizard does
        /// not build.
        /// </summary>
        private static string GetStepOfDocType(string docType)
        {
            // Keep this list in step with GetSelectedDocType and LoadData: a new type needs a
            // button, an entry in both, and a step here, or it maps to "".
            if (docType.Equals(SaveRecievesDocType)) return CreateDocWizardSteps.CreateRecieveDocStep;
            if (docType.Equals(PaymentDocType)) return CreateDocWizardSteps.CreatePaymentDocStep;
            if (docType.Equals(GetMonyForTankhahDocType)) return CreateDocWizardSteps.CreateGetMonyForTankhahDocStep;
            if (docType.Equals(ReturnTankhahRemainDocType)) return CreateDocWizardSteps.CreateReturnTankhahRemainDocStep;
            if (docType.Equals(FirstDocType)) return CreateDocWizardSteps.CreateFirstDocStep;
            if (docType.Equals(MaliatDocType)) return CreateDocWizardSteps.MaliatStep;
            if (docType.Equals(DaryaftVamDocType)) return CreateDocWizardSteps.CreateDaryaftVamDocStep;
            if (docType.Equals(PardakhtGhestVamDocType)) return CreateDocWizardSteps.CreatePardakhtVamGhestDocStep;
            if (docType.Equals(ReturnBackCostDocType)) return CreateDocWizardSteps.ReturnBackCostStep;
            return "";
        }

        public override bool IsDataEntryValid()
        {
            // Checks the form rather than doc.DocType, because the choice reaches the voucher only
            // in FillDoc.
            if (GetSelectedDocType().Equals(""))
            {
                FarsiMSG.Show("نوع سند را انتخاب نمایید");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the chosen type and the header fields every voucher needs into the voucher.
        /// </summary>
        public override void FillDoc()
        {
            doc.DocType = GetSelectedDocType();
            // FillDoc sets the fiscal year and clears IsFinalized on every pass, also for a loaded
            // voucher.
            doc.fiscalYearId = ZalroNex.Properties.Settings.Default.currentFiscalYearId;
            doc.IsFinalized = false;
            if (doc.attachment == null)
                doc.attachment = "";
            if (doc.title == null)
                doc.title = "";
            // A new voucher takes the next free number once; going back and forth keeps it.
            if (createMode && doc.docNo <= 0 && STVariables.docWorker != null)
                doc.docNo = STVariables.docWorker.GetProperDocNo();
        }

        protected override string GetNextStepName()
        {
            // Reads doc.DocType, not the buttons, so it names the chosen step only after FillDoc
            // has stored the choice.
            return GetStepOfDocType(doc.DocType);
        }

        //------------------------------------------------------------------------------------
        // Helpers shared by the wizard steps
        //------------------------------------------------------------------------------------

        /// <summary>
        /// A new leaf row as createDoc expects it: no ids yet, no daily page, no auto account.
        /// </summary>
        public static docRowClass CreateDocRow(long accountId, long debtor, long creditor, int rowOrder)
        {
            // Ids of -1 and ParentRowId 0 mark the row as new; the steps pass rowOrder in steps of
            // 5, for example 5 and 10 for a two-row voucher.
            docRowClass item = new docRowClass();
            item.accountId = accountId;
            item.dailyPageNo = 0;
            item.docId = -1;
            item.docRowId = -1;
            item.ParentRowId = 0;
            item.autoAccountItemCode = "";
            item.rowOrder = rowOrder;
            item.debtor = debtor;
            item.creditor = creditor;
            item.IsCheque = false;
            item.payment = null;
            item.ChildRows = null;
            item.docRowDetails = null;
            return item;
        }

        /// <summary>
        /// Adds one detail line to a row, e.g. the bill or cheque number it was paid with.
        /// </summary>
        public static void AddDocRowDetail(docRowClass row, string title, long amount, string billNo)
        {
            if (row.docRowDetails == null)
                row.docRowDetails = new List<docRowDetailClass>();
            docRowDetailClass d = new docRowDetailClass();
            d.docRowDetailId = -1;
            d.docRowId = -1;
            d.title = title;
            d.amount = amount;
            d.billNo = billNo;
            // Details are numbered from 1 in the order added: the first detail on a row gets 1 and
            // a second one gets 2.
            d.rowOrder = row.docRowDetails.Count + 1;
            row.docRowDetails.Add(d);
        }

        /// <summary>
        /// createDoc stores debtorSum and creditorSum as given, so they are summed from the rows.
        /// </summary>
        public static void SetDocSums(docClass doc)
        {
            long debtor = 0;
            long creditor = 0;
            // With one row debtor 500 and one row creditor 500, both sums become 500; with null
            // rows both sums are 0.
            if (doc.docRows != null)
            {
                foreach (docRowClass row in doc.docRows)
                {
                    debtor += row.debtor;
                    creditor += row.creditor;
                }
            }
            doc.debtorSum = debtor;
            doc.creditorSum = creditor;
        }

        public static string GetAccountTitle(long accountId)
        {
            // -1, the "not chosen" value the steps use, and an id with no matching account both
            // give "", so an empty box means no valid account.
            if (accountId <= 0)
                return "";
            AccountClass account = Accounts.getAccountById(accountId);
            if (account == null)
                return "";
            return account.title;
        }

        /// <summary>
        /// Shows the account picker and writes the choice into accountId and the text box. Returns
        /// false and leaves both unchanged when nothing was picked.
        /// </summary>
        public static bool SelectAccount(ref long accountId, TextBox txtAccount, FilterAccountTypes filter)
        {
            // The picker writes into a local copy, so a cancelled pick leaves the caller's id as
            // it was, and the text box is not touched.
            long id = accountId;
            if (!STVariables.docWorker.SelectAccount(ref id, true, filter))
                return false;
            accountId = id;
            txtAccount.Text = GetAccountTitle(accountId);
            return true;
        }

        /// <summary>
        /// Checks that an account was chosen and can take postings (has no sub-accounts).
        /// </summary>
        public static bool CheckAccount(long accountId, string accountName)
        {
            // The checks run in this order so the message names the first problem: not chosen,
            // then not found, then has sub-accounts; accountName is used only in the messages.
            if (accountId <= 0)
            {
                FarsiMSG.Show("حساب " + accountName + " را انتخاب نمایید");
                return false;
            }
            AccountClass account = Accounts.getAccountById(accountId);
            if (account == null)
            {
                FarsiMSG.Show("حساب " + accountName + " معتبر نیست");
                return false;
            }
            if (account.HasChild)
            {
                FarsiMSG.Show("حساب " + accountName + " دارای زیر حساب است، یکی از زیر حسابهای آن را انتخاب نمایید");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the bank account, serial number and amount of an issued cheque. Returns false
        /// when the cheque is not found.
        /// </summary>
        public static bool GetChequeInfo(long chequeId, ref long bankAccountId, ref long serialNo, ref long amount)
        {
            // A non-positive id is rejected before any query. Only the first matching record is
            // read, and the ref values are written only on success, so on false the caller keeps
            // its own values.
            if (chequeId <= 0)
                return false;
            DBAccess db = DBAccess.GetDB("Cheques");
            db.Condition = "(chequeId=" + chequeId + ")";
            System.Data.DataTable dt = db.LoadRecords();
            db.DisConnect();
            if (db.IsEmptyTable(dt))
                return false;
            System.Data.DataRow row = dt.Rows[0];
            // Each column is passed through ToString before Convert.ToInt64, so a value that does
            // not parse as a whole number throws here.
            bankAccountId = Convert.ToInt64(row["bankAccountId"].ToString());
            serialNo = Convert.ToInt64(row["serialNo"].ToString());
            amount = Convert.ToInt64(row["amount"].ToString());
            return true;
        }

        /// <summary>
        /// Lays out nine radio buttons in two columns inside grpDocType; the inherited
        /// InitializeButtons and InitializeForm add the shared buttons and size the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpDocType = new GroupBox();
            this.rdoRecieve = new RadioButton();
            this.rdoPayment = new RadioButton();
            this.rdoGetMonyForTankhah = new RadioButton();
            this.rdoReturnTankhahRemain = new RadioButton();
            this.rdoFirstDoc = new RadioButton();
            this.rdoMaliat = new RadioButton();
            this.rdoDaryaftVam = new RadioButton();
            this.rdoPardakhtGhestVam = new RadioButton();
            this.rdoReturnBackCost = new RadioButton();
            this.grpDocType.SuspendLayout();
            this.SuspendLayout();
            InitializeHeader("ایجاد سند حسابداری - مرحله اول" + Environment.NewLine + "نوع سندی را که می خواهید ثبت کنید انتخاب نمایید");
            // 
            // grpDocType
            // 
            this.grpDocType.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grpDocType.Controls.Add(this.rdoRecieve);
            this.grpDocType.Controls.Add(this.rdoPayment);
            this.grpDocType.Controls.Add(this.rdoGetMonyForTankhah);
            this.grpDocType.Controls.Add(this.rdoReturnTankhahRemain);
            this.grpDocType.Controls.Add(this.rdoFirstDoc);
            this.grpDocType.Controls.Add(this.rdoMaliat);
            this.grpDocType.Controls.Add(this.rdoDaryaftVam);
            this.grpDocType.Controls.Add(this.rdoPardakhtGhestVam);
            this.grpDocType.Controls.Add(this.rdoReturnBackCost);
            this.grpDocType.Location = new Point(9, 63);
            this.grpDocType.Name = "grpDocType";
            this.grpDocType.Size = new Size(502, 200);
            this.grpDocType.TabIndex = 1;
            this.grpDocType.TabStop = false;
            this.grpDocType.Text = "نوع سند";
            // 
            // rdoRecieve
            // 
            this.rdoRecieve.Location = new Point(262, 25);
            this.rdoRecieve.Name = "rdoRecieve";
            this.rdoRecieve.Size = new Size(230, 24);
            this.rdoRecieve.TabIndex = 0;
            this.rdoRecieve.Text = "دریافت وجه";
            this.rdoRecieve.UseVisualStyleBackColor = true;
            // 
            // rdoPayment
            // 
            this.rdoPayment.Location = new Point(262, 58);
            this.rdoPayment.Name = "rdoPayment";
            this.rdoPayment.Size = new Size(230, 24);
            this.rdoPayment.TabIndex = 1;
            this.rdoPayment.Text = "پرداخت وجه (هزینه)";
            this.rdoPayment.UseVisualStyleBackColor = true;
            // 
            // rdoGetMonyForTankhah
            // 
            this.rdoGetMonyForTankhah.Location = new Point(262, 91);
            this.rdoGetMonyForTankhah.Name = "rdoGetMonyForTankhah";
            this.rdoGetMonyForTankhah.Size = new Size(230, 24);
            this.rdoGetMonyForTankhah.TabIndex = 2;
            this.rdoGetMonyForTankhah.Text = "پرداخت تنخواه به تنخواه دار";
            this.rdoGetMonyForTankhah.UseVisualStyleBackColor = true;
            // 
            // rdoReturnTankhahRemain
            // 
            this.rdoReturnTankhahRemain.Location = new Point(262, 124);
            this.rdoReturnTankhahRemain.Name = "rdoReturnTankhahRemain";
            this.rdoReturnTankhahRemain.Size = new Size(230, 24);
            this.rdoReturnTankhahRemain.TabIndex = 3;
            this.rdoReturnTankhahRemain.Text = "برگشت مانده تنخواه";
            this.rdoReturnTankhahRemain.UseVisualStyleBackColor = true;
            // 
            // rdoFirstDoc
            // 
            this.rdoFirstDoc.Location = new Point(262, 157);
            this.rdoFirstDoc.Name = "rdoFirstDoc";
            this.rdoFirstDoc.Size = new Size(230, 24);
            this.rdoFirstDoc.TabIndex = 4;
            this.rdoFirstDoc.Text = "سند افتتاحیه";
            this.rdoFirstDoc.UseVisualStyleBackColor = true;
            // 
            // rdoMaliat
            // 
            this.rdoMaliat.Location = new Point(12, 25);
            this.rdoMaliat.Name = "rdoMaliat";
            this.rdoMaliat.Size = new Size(230, 24);
            this.rdoMaliat.TabIndex = 5;
            this.rdoMaliat.Text = "پرداخت مالیات";
            this.rdoMaliat.UseVisualStyleBackColor = true;
            // 
            // rdoDaryaftVam
            // 
            this.rdoDaryaftVam.Location = new Point(12, 58);
            this.rdoDaryaftVam.Name = "rdoDaryaftVam";
            this.rdoDaryaftVam.Size = new Size(230, 24);
            this.rdoDaryaftVam.TabIndex = 6;
            this.rdoDaryaftVam.Text = "دریافت وام";
            this.rdoDaryaftVam.UseVisualStyleBackColor = true;
            // 
            // rdoPardakhtGhestVam
            // 
            this.rdoPardakhtGhestVam.Location = new Point(12, 91);
            this.rdoPardakhtGhestVam.Name = "rdoPardakhtGhestVam";
            this.rdoPardakhtGhestVam.Size = new Size(230, 24);
            this.rdoPardakhtGhestVam.TabIndex = 7;
            this.rdoPardakhtGhestVam.Text = "پرداخت قسط وام";
            this.rdoPardakhtGhestVam.UseVisualStyleBackColor = true;
            // 
            // rdoReturnBackCost
            // 
            this.rdoReturnBackCost.Location = new Point(12, 124);
            this.rdoReturnBackCost.Name = "rdoReturnBackCost";
            this.rdoReturnBackCost.Size = new Size(230, 24);
            this.rdoReturnBackCost.TabIndex = 8;
            this.rdoReturnBackCost.Text = "برگشت هزینه";
            this.rdoReturnBackCost.UseVisualStyleBackColor = true;
            // 
            // buttons
            // 
            InitializeButtons(273, 2, "بعدی");
            // This is the first step, so there is nothing before it; Back stays disabled.
            this.btnPrevious.Enabled = false;
            // 
            // frmCreateDocWizard_DocType
            // 
            this.AcceptButton = this.btnNext;
            InitializeForm("frmCreateDocWizard_DocType", "ایجاد سند - نوع سند", 310,
                this.grpDocType);
            this.grpDocType.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
