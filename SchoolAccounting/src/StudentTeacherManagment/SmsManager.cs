/*
 * Validates mobile numbers, stores the SMS account setting on the Org table, and queues outgoing
 * messages in the Smses table. It also fills message templates for student debts, bills, cheques
 * and tuition instalments. Every save, whether insert or update, writes state Ready with zero send
 * date and time, so the row counts as not yet sent. The template builders read their texts from
 * STVariables, substitute values by plain string replacement and return the text without storing
 * it; a caller passes that text to SaveSms. Overloads that take a DBAccess leave the connection to
 * the caller, while the others open and close their own.
 */
using System;
using Commons;
using System.Data;

namespace StudentTeacherManagment
{
    public class SmsManager
    {
        /// <summary>
        /// Accepts an 11-character string whose numeric value has exactly 10 digits and starts with
        /// 9. For example, "09121234567" parses to 9121234567 and passes. Text that fails to parse
        /// leaves 0 and is rejected. A null argument throws on the length check.
        /// </summary>
        public bool IsValidMobileNo(string no)
        {
            if (no.Length != 11)
                return false;

            long n = 0;
            Int64.TryParse(no, out n);

            if (n.ToString().Length != 10)
                return false;

            if (n.ToString().IndexOf("9") != 0)
                return false;

            return true;

        }

        /// <summary>
        /// Adds the SmsSecurityKey column first if the table lacks it. The stored value joins the
        /// current org id, the user name and a hash of user and password, then encrypts the whole
        /// string, so the password appears only inside that hash.
        /// </summary>
        public void SaveSmsSetting(string user, string pass)
        {
            string key = "SMS_ENCRYPTION_KEY_PLACEHOLDER";

            common.DatabaseUpdater dbUp = new common.DatabaseUpdater();
            DBAccess db = DBAccess.GetDB("Smses");
            if (!dbUp.ExistColumn("Org", "SmsSecurityKey"))
            {
                db.RunSQL("ALTER TABLE Org ADD SmsSecurityKey nvarchar(200)");
            }


            string st = ZalroNex.Properties.Settings.Default.currentOrgId + "_" + user + "_" + Functions.Hash(user + "_" + pass);
            st = Functions.EncryptWithHex(st, true, key);

            db.ResetDB();
            db.TableName = "Org";
            db.AddFieldValue("SmsSecurityKey", st);
            db.Update();
            db.DisConnect();
           
        }

        /// <summary>
        /// Returns the stored value still encrypted. It returns an empty string when the column is
        /// absent, the table has no rows, or the value is null. Only the first row is read.
        /// </summary>
        public string GetSmsSetting()
        {
            common.DatabaseUpdater dbUp = new common.DatabaseUpdater();
            DBAccess db = DBAccess.GetDB("Org");

            if (!dbUp.ExistColumn("Org", "SmsSecurityKey"))
            {
                db.DisConnect();
                return "";
            }

            DataTable dt= db.LoadRecords();

            db.DisConnect();

            if (db.IsEmptyTable(dt)) return "";
            if (dt.Rows[0]["SmsSecurityKey"] == null)
                return "";

            return dt.Rows[0]["SmsSecurityKey"].ToString();
        }

        /// <summary>
        /// An oldId of zero or less inserts a new row and writes its id back through the ref.
        /// Calling again with the same variable then updates that row instead of adding another. A
        /// fresh id is fetched on every call, even for an update.
        /// </summary>
        public void SaveSms(ref long oldId, string Mobile,string Message,SmsTypes SmsType,long studentId,string melicode)
        {

            DBAccess db = DBAccess.GetDB("Smses");
            long newId = db.GetProperID("ID");

            SaveSms(db, oldId, newId, Mobile, Message, SmsType, studentId, melicode);
            if (oldId <= 0)
                oldId = newId;
            db.DisConnect();
        }

        public void SaveSms(DBAccess db, long oldId, long newId, string Mobile, string Message, SmsTypes SmsType, long studentId, string melicode)
        {

            // A longer message is cut to 247 characters plus three dots, which makes exactly 250
            // in all.
            if (Message.Length > 250)
            {
                Message = Message.Substring(0, 247) + "...";
            }

            db.ResetDB();
            db.TableName = "Smses";
            db.AddFieldValue("CreateDate", DateTimeManager.GetNowDateLong());
            db.AddFieldValue("CreateTime", DateTimeManager.GetNowTime());
            db.AddFieldValue("Mobile", Mobile);
            db.AddFieldValue("studentId", studentId);
            db.AddFieldValue("melicode", melicode);
            db.AddFieldValue("Message", Message);
            db.AddFieldValue("SmsState", (int)SmsStates.Ready);
            db.AddFieldValue("SmsType", (int)SmsType);
            db.AddFieldValue("SendDate", 0);
            db.AddFieldValue("SendTime", 0);         


            // An update overwrites every field listed above. It resets the state to Ready and the
            // send date and time to 0, so an edited message is queued again.
            if (oldId > 0)
            {
                db.Condition = "ID=" + oldId;
                db.Update();
            }
            else
            {
                oldId = newId;
                db.AddFieldValue("ID", oldId);
                db.Insert();
            }
        }


        public void DeleteSms(long SmsId)
        {
            DBAccess db = DBAccess.GetDB();
            DeleteSms(db, SmsId);
            db.DisConnect();
        }

        public void DeleteSms(DBAccess db, long SmsId)
        {
            db.ResetDB();
            db.TableName = "Smses";
            db.Condition = "ID=" + SmsId;
            db.Delete();
        }

        /// <summary>
        /// The template is lowercased before replacement, so keywords typed in any case are found,
        /// but the rest of the template text is lowercased too. The debtor amount passes through
        /// SeparateNumber before it is inserted.
        /// </summary>
        public string CreateStudentDebtorSms(string studentname, long debtor)
        {
            string sm = STVariables.SmsStudentDebtor.ToLower();
            if (sm.Trim().Equals("") || sm.Trim().Equals("-"))
                sm = "بدهي در sch دانش آموز: stu  بدهکار: bed";

            sm = sm.Replace("sch", STVariables.CurrentOrgName);
            sm = sm.Replace("stu", studentname);
            sm = sm.Replace("bed", Functions.SeparateNumber(debtor));

            return sm;
        }

        /// <summary>
        /// Debtor, creditor and remaining amounts are each formatted by SeparateNumber and inserted
        /// for bed, bes and mande.
        /// </summary>
        public string CreateStudentBillSms(string studentname, long debtor, long creditor, long remain) 
        {
            string sm = STVariables.SmsStudentBill.ToLower();
            if (sm.Trim().Equals("") || sm.Trim().Equals("-"))
                sm = "صورتحساب مدرسه sch دانش آموز: stu  بدهکار: bed بستانکار: bes مانده: mande";

            sm = sm.Replace("sch", STVariables.CurrentOrgName);
            sm = sm.Replace("stu", studentname);
            sm = sm.Replace("bed", Functions.SeparateNumber(debtor));
            sm = sm.Replace("bes", Functions.SeparateNumber(creditor));
            sm = sm.Replace("mande", Functions.SeparateNumber(remain));

            return sm;
        }

        /// <summary>
        /// Starts from the due-cheque template and switches to the passed or not-passed template
        /// only for those two types; any other type keeps the due text. The date goes through
        /// DateTimeManager.ChangeDate, and the serial is inserted as plain digits.
        /// </summary>
        public string CreateStudentChequeSms(string studentname, long amount, long serial, long date, SmsTypes SmsType)
        {
            string sm = STVariables.SmsStudentChequeToPass.ToLower();
            if (sm.Trim().Equals("") || sm.Trim().Equals("-"))
                sm = "سررسيد چک در sch دانش آموز: stu  مبلغ: mablagh تاريخ: date سريال چک: serial";

            if (SmsType == SmsTypes.StudentChequePassed)
            {
                sm = STVariables.SmsStudentChequePassed.ToLower();
                if (sm.Trim().Equals("") || sm.Trim().Equals("-"))
                    sm = "وصول چک در sch دانش آموز: stu  مبلغ: mablagh تاريخ: date سريال چک: serial";
               
            }
            else if (SmsType == SmsTypes.StudentChequeNotPass)
            {
                sm = STVariables.SmsStudentChequeNotPass.ToLower();
                if (sm.Trim().Equals("") || sm.Trim().Equals("-"))
                    sm = "وصول نشدن چک در sch دانش آموز: stu  مبلغ: mablagh تاريخ: date سريال چک: serial";

            }


            sm = sm.Replace("sch", STVariables.CurrentOrgName);
            sm = sm.Replace("stu", studentname);
            sm = sm.Replace("mablagh", Functions.SeparateNumber(amount));
            sm = sm.Replace("date", DateTimeManager.ChangeDate(date));
            sm = sm.Replace("serial", serial.ToString());

            return sm;
        }

        /// <summary>
        /// Defaults to the instalment-paid template and switches to the instalment-due template
        /// only when the type is ShahrieGhest. The amount and remainder are both formatted by
        /// SeparateNumber.
        /// </summary>
        public string CreateStudentAghsatSms(string studentname, long amount, long mande, long date, SmsTypes SmsType)
        {
            string sm=STVariables.SmsStudentShahrieGhestPassed.ToLower();
            if (sm.Trim().Equals("") || sm.Trim().Equals("-"))
                sm = "وصول قسط شهريه در sch دانش آموز: stu  مبلغ: mablagh تاريخ: date مانده: mande";

            if (SmsType == SmsTypes.ShahrieGhest)
            {
                sm=STVariables.SmsStudentShahrieGhest.ToLower();
                if (sm.Trim().Equals("") || sm.Trim().Equals("-"))
                    sm = "سررسيد قسط شهريه در sch دانش آموز: stu  مبلغ: mablagh تاريخ: date مانده: mande";
               
            }
            

            sm = sm.Replace("sch", STVariables.CurrentOrgName);
            sm = sm.Replace("stu", studentname);
            sm = sm.Replace("mablagh", Functions.SeparateNumber(amount));
            sm = sm.Replace("date", DateTimeManager.ChangeDate(date));
            sm = sm.Replace("mande", Functions.SeparateNumber(mande));

            return sm;
        }
    }
}
