using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Commons;
using Commons.Forms;
using Commons.Controls;
using System.IO;
using System.Security.Cryptography;


namespace StudentTeacherManagment
{
    public class CF
    {
         static bool checkCurency = true;
         public static string GetDayName(int day)
         {
             switch (day)
             {
                 case 0: return "شنبه";
                 case 1: return "یکشنبه";
                 case 2: return "دوشنبه";
                 case 3: return "سه شنبه";
                 case 4: return "چهارشنبه";
                 case 5: return "پنجشنبه";
                 case 6: return "جمعه";
                 default: return "";
             }
         }
         public static string GetMonthName(int month)
         {
             switch (month)
             {
                 case 1: return "فروردين";
                 case 2: return "ارديبهشت";
                 case 3: return "خرداد";
                 case 4: return "تير";
                 case 5: return "مرداد";
                 case 6: return "شهريور";
                 case 7: return "مهر";
                 case 8: return "آبان";
                 case 9: return "آذر";
                 case 10: return "دي";
                 case 11: return "بهمن";
                 case 12: return "اسفند";
                 default: return "";
             }
         }
         /// <summary>
         /// Builds the yyyymmdd date of day 01 of the given month in the current fiscal year.
         /// Months that come before the fiscal year's starting month fall in the next calendar
         /// year. For example, if the year starts in month 07, month 03 is given the following
         /// year.
         /// </summary>
         public static long GetMonthStartDate(int month)
         {
             string Date = "";
             switch (month)
             {
                 case 1: Date ="0101" ; break;
                 case 2: Date ="0201" ; break;
                 case 3: Date = "0301"; break;
                 case 4: Date = "0401"; break;
                 case 5: Date = "0501"; break;
                 case 6: Date = "0601"; break;
                 case 7: Date = "0701"; break;
                 case 8: Date = "0801"; break;
                 case 9: Date = "0901"; break;
                 case 10: Date = "1001"; break;
                 case 11: Date = "1101"; break;
                 case 12: Date = "1201"; break;
             }
            // The start date must be in yyyymmdd form: the year is read from characters 0–3 and
            // the month from 4–5.
            long startDate = GetFiscalYearStartDate(STVariables.FiscalYearId);
            int yearVal = Convert.ToInt32(startDate.ToString().Substring(0, 4));
            if (month < Convert.ToInt32(startDate.ToString().Substring(4,2)))
            {
                yearVal++;
            }
            
             // A month outside 1–12 leaves Date empty, and the result is just the four-digit year.
             return Convert.ToInt64(yearVal.ToString()+Date);
         }
         /// <summary>
         /// Same year rule as GetMonthStartDate. The last day is 31 for months 1–6, 30 for months
         /// 7–11 and 29 for month 12, matching GetMonthDaysCount.
         /// </summary>
         public static long GetMonthEndDate(int month)
         {
             string Date = "";
             switch (month)
             {
                 case 1: Date = "0131"; break;
                 case 2: Date = "0231"; break;
                 case 3: Date = "0331"; break;
                 case 4: Date = "0431"; break;
                 case 5: Date = "0531"; break;
                 case 6: Date = "0631"; break;
                 case 7: Date = "0730"; break;
                 case 8: Date = "0830"; break;
                 case 9: Date = "0930"; break;
                 case 10: Date = "1030"; break;
                 case 11: Date = "1130"; break;
                 case 12: Date = "1229"; break;
             }
            long startDate = GetFiscalYearStartDate(STVariables.FiscalYearId);
            int yearVal = Convert.ToInt32(startDate.ToString().Substring(0, 4));
            if (month < Convert.ToInt32(startDate.ToString().Substring(4, 2)))
            {
                yearVal++;
            }
            return Convert.ToInt64(yearVal.ToString() + Date);
         }
         /// <summary>
         /// Anything up to 6, including 0 or negative values, gives 31. Month 12 gives 29, and
         /// every other value gives 30.
         /// </summary>
         public static int GetMonthDaysCount(int month)
         {
             if(month<=6)return 31;
             if (month == 12) return 29;
             return 30;
         }
         /// <summary>
         /// Left-pads text with fillchar to exactly length, or keeps only the first length
         /// characters. For example, ("42", 5, '0') gives "00042".
         /// </summary>
         public static string StringFitter(string text, int length , char fillchar)
         {
             string res = string.Empty;
             if (text.Length > length)
             {
                 text = text.Substring(0, length);
             }
             else if(text.Length<length)
             {
                 for (int i = text.Length; i < length; i++)
                 {
                     res = res + fillchar;
                 }
             }
             return res+text;
         }
         /// <summary>
         /// Screen point just below the control's bottom-left corner, for placing a popup. Negative
         /// coordinates are pushed to 1 so the popup stays on screen.
         /// </summary>
         public static Point GetControlPoint(Control ctrl)
         {
             Screen scr = System.Windows.Forms.Screen.PrimaryScreen;
             Point p = new Point(0, 0);

             p = ctrl.PointToScreen(p);

             if (p.X < 0) p.X = 1;
             if (p.Y < 0) p.Y = 1;
             p.Y = p.Y + ctrl.Height;
             
             return p;
         }
         /// <summary>
         /// Screen point under a grid cell, measured from the grid's right edge. Each displayed
         /// column up to and including col is subtracted, which suits a right-to-left layout.
         /// Hidden row headers give back their width.
         /// </summary>
         public static Point GetCellPoint(DataGridView dgv, int row, int col)
         {
             Screen scr = System.Windows.Forms.Screen.PrimaryScreen;
             Point p = new Point(0, 0);

             p = dgv.PointToScreen(p);
             int val = p.X + dgv.Width - dgv.RowHeadersWidth;
             if(!dgv.RowHeadersVisible)val = val+dgv.RowHeadersWidth;
             for (int i = 0; i <= col; i++)
             {
                 if (dgv.Columns[i].Displayed) val = val - dgv.Columns[i].Width;
             }

             p.X = val;
             if (p.X < 0) p.X = 1;

             val = p.Y + dgv.ColumnHeadersHeight;
             if(!dgv.ColumnHeadersVisible)val=val-dgv.ColumnHeadersHeight;
             // Adds the height of each displayed row up to and including row, so the point lands
             // below the cell. Rows scrolled out of view are skipped.
             for (int i = 0; i <= row; i++)
             {
                 if (dgv.Rows[i].Displayed)
                     val = val + dgv.Rows[i].Height;
             }
             p.Y = val;
             if (p.Y < 0) p.Y = 1;
             
             return p;
         }

        public static object[] GetGrixEXRowValues(Janus.Windows.GridEX.GridEXRow gr)
         {
             object[] o = new object[gr.Cells.Count];
             for (int i = 0; i < gr.Cells.Count; i++) o[i] = gr.Cells[i].Value;
             return o;
         }
         /// <summary>
         /// The row is removed by copying all other rows' values, clearing the grid and adding them
         /// back. Any formatting or state not held in cell values is lost.
         /// </summary>
         public static void DeleteRow(Janus.Windows.GridEX.GridEX dgv, int ind)
         {
             List<object[]> rowsArray= new List<object[]>();
             foreach (Janus.Windows.GridEX.GridEXRow row in dgv.GetRows())
             {
                 if (row.RowIndex == ind) 
                 {
                 }
                 else rowsArray.Add(GetGrixEXRowValues(row));
             }
             dgv.ClearItems();
             foreach (object[] arr in rowsArray)
             {
                 dgv.AddItem(arr);
             }
             if (dgv.RowCount > 0)
             {
                 // After deleting the last row, the selection moves to the new last row. MoveTo
                 // failures are ignored on purpose, so a failed move leaves no selection rather
                 // than throwing.
                 if (dgv.RowCount == ind) ind--;
                 try
                 {
                     dgv.MoveTo(ind);
                 }
                 catch { }
             }
         }
         public static void ShowHelp(System.Windows.Forms.Form frm, object sender)
         {
             try
             {
                 frmHelp h = new frmHelp(frm .Name);
                 h.Show();
             }
             catch
             {
                 FarsiMSG.Show("فايل هاي راهنما نصب نشده اند");
             }
         }
         public static void MoveToRow(Janus.Windows.GridEX.GridEX dgv, int index)
         {
             if (index < 0) return;
             // Out-of-range indexes are ignored silently, as are failures inside MoveTo.
             if(!(index<dgv.RowCount))return;
             try
             {
                 dgv.MoveTo(index);
             }
             catch { }
         }

         /// <summary>
         /// Reformats the box as a grouped number while keeping the caret in place. Writing Text
         /// can raise TextChanged, and the static checkCurency flag stops this method from
         /// re-entering while it is still running.
         /// </summary>
         public static void repairTextBoxToCurency(TextBox textbox)
         {
             if (!checkCurency) return;
             checkCurency = false;
             int selectionStart = textbox.SelectionStart;
             int textLenghtPrimery = textbox.Text.Length;
             string txtVal = Functions.RemoveNonNumericChar(textbox.Text);
             // A box with no digits, such as one the user cleared, is left as it is.
             if (!txtVal.Equals("")) textbox.Text = Functions.SeparateNumber(Convert.ToInt64(txtVal));
             // The caret moves by however much the text grew. For example, "1234" with the caret
             // at 4 becomes "1,234" with the caret at 5. A negative result leaves the caret where
             // the text change put it.
             selectionStart = selectionStart + (textbox.Text.Length - textLenghtPrimery);
             if (!(selectionStart < 0))
             {
                 
                 textbox.SelectionStart = selectionStart;

             }
             // If the conversion above throws, this line is never reached and the flag stays
             // false, so later calls return at once.
             checkCurency = true;
         }
         
         
         /// <summary>
         /// Multiplies and then drops the fraction toward zero. For example, 1234.56 becomes 1234,
         /// and −7.9 becomes −7.
         /// </summary>
         public static decimal GetLongValue(decimal val1 , double val2)
         {
             decimal res = val1 * (decimal)val2;
             return GetLongValue(res);
         }
         public static decimal GetLongValue(decimal val)
         {
             // Truncation is done on the decimal's text form, cut at the point. This relies on "."
             // being the decimal separator in the current culture. A value that prints without a
             // point is returned unchanged.
             string res = val.ToString();
             if (res.IndexOf(".") >= 0)
             {
                 res = res.Substring(0, res.IndexOf("."));
             }
             if (res.Equals("")) res = "0";
             return Convert.ToDecimal(res);            
         }
         //*********SearchSettings
         public static SearchSettingClass GetStudentGroupsSearchSetting()
         {
             SearchSettingClass s = new SearchSettingClass();
             s.BaseCondition = "";
             s.Fields.Add(new SearchFieldClass("ID", "کد گروه", true, true  ,true));
             s.Fields.Add(new SearchFieldClass("Title", "نام گروه", false, true, true));
             s.table = "StudentGroups";
             s.PK = "ID";
             s.Fields[1].ColWidth = 200;
             return s;

         }
         public static SearchSettingClass GetDoroosSearchSetting()
         {
             SearchSettingClass s = new SearchSettingClass();
             s.BaseCondition = "";
             s.Fields.Add(new SearchFieldClass("ID", "کد درس", true, true  ,true));
             s.Fields.Add(new SearchFieldClass("Title", "نام درس", false, true, true));
             s.table = "Doroos";
             s.PK = "ID";
             s.Fields[1].ColWidth = 200;
             return s;
         }
         public static SearchSettingClass GetDorehClassesSearchSetting()
         {
             SearchSettingClass s = new SearchSettingClass();
             s.BaseCondition = "";
             s.Fields.Add(new SearchFieldClass("ID", "کد کلاس", true, false, false));
             s.Fields.Add(new SearchFieldClass("Title", "نام کلاس", false, true, true));
             s.table = "DorehClasses";
             s.PK = "ID";
             s.Fields[1].ColWidth = 200;
             return s;
         }
        

         /// <summary>
         /// A positive mainTypeId limits course contents to that lesson. Zero or a negative value
         /// lists all of them.
         /// </summary>
         public static SearchSettingClass GetDorehTypesSearchSetting(long mainTypeId)
         {
             SearchSettingClass s = new SearchSettingClass();
             if (mainTypeId > 0)
             {
                 s.BaseCondition = "(DarsId=" + mainTypeId + ")";
             }
             else
             {
                 s.BaseCondition = "";
             }
             s.Fields.Add(new SearchFieldClass("ID", "کد محتوي دوره", true, true, true));
             s.Fields.Add(new SearchFieldClass("Title", "محتوي دوره", false, true, true));
             s.table = "DorehTypes";
             s.PK = "ID";
             s.Fields[1].ColWidth = 200;
             return s;
         }
         public static SearchSettingClass GetDorehMainTypesSearchSetting()
         {
             SearchSettingClass s = new SearchSettingClass();
             s.BaseCondition = "";
             s.Fields.Add(new SearchFieldClass("ID", "کد نوع دوره", true, true, true));
             s.Fields.Add(new SearchFieldClass("Title", "نوع دوره", false, true, true));
             s.table = "DorehMainTypes";
             s.PK = "ID";
             s.Fields[1].ColWidth = 200;
             return s;
         }
         public static SearchSettingClass GetActiveDorehSearchSetting(long DorehTypeId)
         {
             SearchSettingClass s = new SearchSettingClass();
             s.Fields.Add(new SearchFieldClass("Doreh","ID", "کد دوره", true, true, true , true));
             // Only courses in the two in-progress states are listed. A positive DorehTypeId
             // narrows the list further to one course type.
             s.BaseCondition = "((Doreh.DorehState=" + (int)DorehStates.DarHaleTakmil + ")OR(Doreh.DorehState=" + (int)DorehStates.DarHaleEjad + "))";
             if (DorehTypeId > 0)
             {
                 s.BaseCondition = s.BaseCondition + "AND(Doreh.DorehTypeId=" + DorehTypeId  + ")";
                 s.SearchSql = "SELECT     Doreh.ID, Doreh.StartDate, Doreh.EndDate, Doreh.Comment, DorehTypes.Title  FROM         Doreh INNER JOIN  DorehTypes ON Doreh.DorehTypeId = DorehTypes.ID";
                 s.Fields.Add(new SearchFieldClass("DorehTypes", "Title", "نوع دوره", false, true, true , true));
             }
             else
             {
                 s.SearchSql = "SELECT     Doreh.ID, Doreh.StartDate, Doreh.EndDate, Doreh.Comment, DorehTypes.Title  FROM         Doreh INNER JOIN  DorehTypes ON Doreh.DorehTypeId = DorehTypes.ID";
                 s.Fields.Add(new SearchFieldClass("DorehTypes", "Title", "نوع دوره", false, true, true , true));
             }
             s.Fields.Add(new SearchFieldClass("Doreh","StartDate", "تاريخ شروع", true, true, true , true));
             s.Fields.Add(new SearchFieldClass("Doreh","EndDate", "تاريخ پايان", true, true, true , true));
             s.Fields.Add(new SearchFieldClass("Doreh","Comment", "توضيحات", false, true, true , true));
             s.PK = "ID";

             // The field list has the same order in both branches: ID, type title, start, end,
             // comment. That is why the same indexes get widths.
             if (DorehTypeId > 0)
             {
                 s.Fields[1].ColWidth = 150;
                 s.Fields[4].ColWidth = 150;
             }
             else
             {
                 s.Fields[1].ColWidth = 150;
                 s.Fields[4].ColWidth = 150;
             }
             return s;
         }
         public static SearchSettingClass GetDorehaSearchSetting(long DorehTypeId)
         {
             SearchSettingClass s = new SearchSettingClass();
             s.Fields.Add(new SearchFieldClass("Doreh", "ID", "کد دوره", true, true, true, true));
             s.BaseCondition = "";
             // With a type filter, the type-title column is not added, so the fields shift by one
             // and the comment is at index 3.
             if (DorehTypeId > 0)
             {
                 s.BaseCondition = s.BaseCondition + "(Doreh.DorehTypeId=" + DorehTypeId + ")";
                 s.table = "Doreh";
             }
             else
             {
                 s.SearchSql = "SELECT     Doreh.ID, Doreh.StartDate, Doreh.EndDate, Doreh.Comment, DorehTypes.Title  FROM         Doreh INNER JOIN  DorehTypes ON Doreh.DorehTypeId = DorehTypes.ID";
                 s.Fields.Add(new SearchFieldClass("DorehTypes", "Title", "نوع دوره", false, true, true, true));
             }
             s.Fields.Add(new SearchFieldClass("Doreh", "StartDate", "تاريخ شروع", true, true, true, true));
             s.Fields.Add(new SearchFieldClass("Doreh", "EndDate", "تاريخ پايان", true, true, true, true));
             s.Fields.Add(new SearchFieldClass("Doreh", "Comment", "توضيحات", false, true, true, true));
             s.PK = "ID";

             if (DorehTypeId > 0)
             {
                 s.Fields[3].ColWidth = 150;
             }
             else
             {
                 s.Fields[1].ColWidth = 150;
                 s.Fields[4].ColWidth = 150;
             }
             return s;
         }
         public static SearchSettingClass GetActiveStudentSearchSetting(long EduYearId)
         {
             return GetStudentSearchSetting(StudentStates.Active, EduYearId);
         }
         /// <summary>
         /// A positive EduYearId limits the list to students enrolled in that year, and adds level,
         /// degree and field columns from sub-queries. All skips the IsActive filter; any other
         /// state is matched as its integer value.
         /// </summary>
         public static SearchSettingClass GetStudentSearchSetting(StudentStates state, long EduYearId)
         {
             if (EduYearId > 0)
             {
                 SearchSettingClass s = new SearchSettingClass();
                 if (state == StudentStates.All)
                 {
                     s.BaseCondition = "(ID IN (SELECT StudentId FROM StudentFiscalYears WHERE EduYearId=" + EduYearId + "))";
                 }
                 else
                 {
                     s.BaseCondition = "(Student.IsActive=" + (int)state + ")AND(ID IN (SELECT StudentId FROM StudentFiscalYears WHERE EduYearId=" + EduYearId + "))";
                 }
                 s.Fields.Add(new SearchFieldClass("Student", "ID", "شماره دانش آموزي", true, true, true, true));
                 s.Fields.Add(new SearchFieldClass("Student", "FirstName", "نام", false, true, true, true));
                 s.Fields.Add(new SearchFieldClass("Student", "LastName", "نام خانوادگي", false, true, true, true));
                 s.Fields.Add(new SearchFieldClass("Student", "MeliCode", "کد ملی", false, false, true, true));
                 s.Fields.Add(new SearchFieldClass("", "LevelTitle", "مقطع", false, false, true, false));
                 s.Fields.Add(new SearchFieldClass("", "Degree", "پايه", false, false, true, false));
                 s.Fields.Add(new SearchFieldClass("", "FieldTitle", "رشته", false, false, true, false));
                 s.Fields.Add(new SearchFieldClass("Student", "SchoolId", "کد مدرسه", false, false, true, false));
                 
                 s.table = "Student";
                 s.PK = "ID";
                 s.SearchSql = "SELECT Student.*,  (SELECT [Level].[Name] FROM [Level] WHERE ID IN (SELECT LevelId FROM StudentFiscalYears WHERE (StudentId=Student.Id)AND(EduYearId=" + EduYearId + ") )) AS LevelTitle,   (SELECT Degree FROM StudentFiscalYears WHERE (StudentId=Student.Id)AND(EduYearId=" + EduYearId + ") ) AS Degree,  (SELECT Title FROM StudentFields WHERE ID IN (SELECT FieldId FROM StudentFiscalYears WHERE (StudentId=Student.Id)AND(EduYearId=" + EduYearId + ") )) AS FieldTitle  FROM Student ";
                 
                 s.Fields[1].ColWidth = 100;
                 s.Fields[2].ColWidth = 100;

                 return s;
             }
             else
             {
                 SearchSettingClass s = new SearchSettingClass();
                 if (state == StudentStates.All)
                 {
                     s.BaseCondition = "";
                 }
                 else
                 {
                     s.BaseCondition = "(Student.IsActive=" + (int)state + ")";
                 }
                 s.Fields.Add(new SearchFieldClass("Student", "ID", "شماره دانش آموزي", true, true, true, true));
                 s.Fields.Add(new SearchFieldClass("Student", "FirstName", "نام", false, true, true, true));
                 s.Fields.Add(new SearchFieldClass("Student", "LastName", "نام خانوادگي", false, true, true, true));
                 s.Fields.Add(new SearchFieldClass("Student", "MeliCode", "کد ملی", false, false, true, true));
                 s.Fields.Add(new SearchFieldClass("Student", "SchoolId", "کد مدرسه", false, false, true, false));
                 s.table = "Student";
                 s.PK = "ID";

                 s.Fields[1].ColWidth = 100;
                 s.Fields[2].ColWidth = 100;

                 return s;
             }

         }

         public static SearchSettingClass GetActiveEmployeeSearchSetting()
         {
             SearchSettingClass s = new SearchSettingClass();

             s.BaseCondition = "(Employees.IsActive=1)";

             s.Fields.Add(new SearchFieldClass("ID", "کد پرسنلي", true, true, true));
             s.Fields.Add(new SearchFieldClass("FirstName", "نام", false, true, true));
             s.Fields.Add(new SearchFieldClass("LastName", "نام خانوادگي", false, true, true));
             s.table = "Employees";
             s.PK = "ID";

             s.Fields[1].ColWidth = 100;
             s.Fields[2].ColWidth = 100;
             return s;
         }
         public static SearchSettingClass GetDaramadAccountSearchSetting()
         {
             SearchSettingClass s = new SearchSettingClass();

             // Only leaf revenue accounts are listed: those that are not any account's parent.
             s.BaseCondition = "(IsRevenue=1)AND(ID NOT IN(SELECT ParentID FROM Account))";

             s.Fields.Add(new SearchFieldClass("ID", "کد حساب", true, true, true));
             s.Fields.Add(new SearchFieldClass("Title", "نام حساب", false, true, true));
             s.table = "Account";
             s.PK = "ID";

             s.Fields[1].ColWidth = 200;
             return s;
         }
         public static SearchSettingClass GetCostAccountSearchSetting()
         {
             SearchSettingClass s = new SearchSettingClass();

             s.BaseCondition = "(IsCost=1)AND(ID NOT IN(SELECT ParentID FROM Account))";

             s.Fields.Add(new SearchFieldClass("ID", "کد حساب", true, true, true));
             s.Fields.Add(new SearchFieldClass("Title", "نام حساب", false, true, true));
             s.table = "Account";
             s.PK = "ID";

             s.Fields[1].ColWidth = 200;
             return s;
         }

         public static SearchSettingClass GetEmployeeSearchSetting()
         {
             SearchSettingClass s = new SearchSettingClass();

             s.BaseCondition = "(IsActive=1)";

             s.Fields.Add(new SearchFieldClass("ID", "کد پرسنلي", true, true, true));
             s.Fields.Add(new SearchFieldClass("FirstName", "نام", false, true, true));
             s.Fields.Add(new SearchFieldClass("LastName", "نام خانوادگي", false, true, true));
             s.table = "Employees";
             s.PK = "ID";

             s.Fields[1].ColWidth = 100;
             s.Fields[2].ColWidth = 100;
             return s;
         }
         public static SearchSettingClass GetEmployeeSearchSetting(long DorehId)
         {
             SearchSettingClass s = new SearchSettingClass();

             s.BaseCondition = "(ID IN (SELECT EmployeeId FROM Eblagh WHERE DorehId=" + DorehId + "))";

             s.Fields.Add(new SearchFieldClass("ID", "کد پرسنلي", true, true, true));
             s.Fields.Add(new SearchFieldClass("FirstName", "نام", false, true, true));
             s.Fields.Add(new SearchFieldClass("LastName", "نام خانوادگي", false, true, true));
             s.table = "Employees";
             s.PK = "ID";

             s.Fields[1].ColWidth = 100;
             s.Fields[2].ColWidth = 100;
             return s;
         }
         public static SearchSettingClass GetBankAccountSearchSetting(bool ShowAll)
         {
             SearchSettingClass s = new SearchSettingClass();

             s.Fields.Add(new SearchFieldClass("AccountId", "کد حساب", true, false, true));
             s.Fields.Add(new SearchFieldClass("bankAccountNo", "شماره حساب", false, true, true));
             s.Fields.Add(new SearchFieldClass("bankName", "نام بانک", false, true, true));
             s.Fields.Add(new SearchFieldClass("bankBranchName", "شعبه", false, true, true));
             s.table = "BankAccount";
             s.PK = "AccountId";

             s.Fields[1].ColWidth = 200;
             return s;
         }
         public static SearchSettingClass GetKosooratAccountSearchSetting()
         {
             SearchSettingClass s = new SearchSettingClass();

             // Cash-type or cost accounts, excluding bank accounts, limited to leaf accounts.
             s.BaseCondition = "((AccountType=0)OR(IsCost=1))AND(ID NOT IN (SELECT AccountId FROM BankAccount))AND(ID NOT IN(SELECT ParentID FROM Account))";
             s.Fields.Add(new SearchFieldClass("ID", "کد حساب", true, true, true));
             s.Fields.Add(new SearchFieldClass("Title", "نام حساب", false, true, true));
             s.table = "Account";
             s.PK = "ID";

             s.Fields[1].ColWidth = 200;
             return s;
         }
         public static SearchSettingClass GetLevelsSearchSetting()
         {
             SearchSettingClass s = new SearchSettingClass();
             s.BaseCondition = "";
             s.Fields.Add(new SearchFieldClass("ID", "کد مقطع", true, true, true));
             s.Fields.Add(new SearchFieldClass("Name", "نام مقطع", false, true, true));
             s.table = "Level";
             s.PK = "ID";

             s.Fields[1].ColWidth = 200;
             return s;
         }
         public static SearchSettingClass GetStudentFieldsSearchSetting()
         {
             SearchSettingClass s = new SearchSettingClass();
             s.BaseCondition = "";
             s.Fields.Add(new SearchFieldClass("ID", "کد رشته", true, true, true));
             s.Fields.Add(new SearchFieldClass("Title", "نام رشته", false, true, true));
             s.table = "StudentFields";
             s.PK = "ID";
             s.OrderBy = "ID";

             s.Fields[1].ColWidth = 200;
             return s;
         }
         public static SearchSettingClass GetOtherShahrieSearchSetting(long EduYearId)
         {
             SearchSettingClass s = new SearchSettingClass();
             if (EduYearId > 0)
             {
                 s.BaseCondition = "(ID IN (SELECT OtherShahrieId FROM OtherShahrieFiscalYear WHERE EduYearId=" + EduYearId + "))";
             }
             else
             {
                 s.BaseCondition = "";
             }
             s.Fields.Add(new SearchFieldClass("ID", "کد شهريه", true, true, true));
             s.Fields.Add(new SearchFieldClass("Title", "عنوان شهريه", false, true, true));
             s.table = "OtherShahrie";
             s.PK = "ID";

             s.Fields[1].ColWidth = 200;
             return s;
         }
         public static SearchSettingClass GetRebateSearchSetting(long EduYearId)
         {
             SearchSettingClass s = new SearchSettingClass();
             if (EduYearId > 0)
             {
                 s.BaseCondition = "(ID IN (SELECT RebateId FROM RebateFiscalYear WHERE EduYearId=" + EduYearId + "))";
             }
             else
             {
                 s.BaseCondition = "";
             }
             s.Fields.Add(new SearchFieldClass("ID", "کد تخفيف", true, true, true));
             s.Fields.Add(new SearchFieldClass("Title", "عنوان تخفيف", false, true, true));
             s.table = "Rebates";
             s.PK = "ID";

             s.Fields[1].ColWidth = 200;
             return s;
         }
         public static SearchSettingClass GetOtherPaymentSearchSetting()
         {
             SearchSettingClass s = new SearchSettingClass();
             s.BaseCondition = "";
             s.Fields.Add(new SearchFieldClass("ID", "کد پرداختني", true, true, true));
             s.Fields.Add(new SearchFieldClass("Title", "عنوان پرداختني", false, true, true));
             s.table = "OtherPayment";
             s.PK = "ID";

             s.Fields[1].ColWidth = 200;
             return s;
         }
         public static SearchSettingClass GetOtherReduceSearchSetting()
         {
             SearchSettingClass s = new SearchSettingClass();
             s.BaseCondition = "";
             s.Fields.Add(new SearchFieldClass("ID", "کد کسر", true, true, true));
             s.Fields.Add(new SearchFieldClass("Title", "عنوان کسر", false, true, true));
             s.table = "OtherReduce";
             s.PK = "ID";

             s.Fields[1].ColWidth = 200;
             return s;
         }
         public static SearchSettingClass GetBestankaranWithoutChildAccountSearchSetting()
         {
             SearchSettingClass s = new SearchSettingClass();

             s.BaseCondition = "(AccountType=1)AND(ID NOT IN (SELECT AccountId FROM BankAccount))AND(AccountBase=1)AND(IsPermanent=1)AND(IsCost=0)AND(IsRevenue=0)";
             s.Fields.Add(new SearchFieldClass("ID", "کد حساب", true, true, true));
             s.Fields.Add(new SearchFieldClass("Title", "نام حساب", false, true, true));
             s.table = "Account";
             s.PK = "ID";

             s.Fields[1].ColWidth = 200;
             return s;
         }
         public static SearchSettingClass GetCitiesSearchSetting()
         {
             SearchSettingClass s = new SearchSettingClass();
             s.BaseCondition = "";
             s.Fields.Add(new SearchFieldClass("ID", "کد شهر", true, true, true));
             s.Fields.Add(new SearchFieldClass("Title", "نام شهر", false, true, true));
             s.table = "Cities";
             s.PK = "ID";

             s.Fields[1].ColWidth = 200;
             return s;
         }
         public static SearchSettingClass GetCountriesSearchSetting()
         {
             SearchSettingClass s = new SearchSettingClass();
             s.BaseCondition = "";
             s.Fields.Add(new SearchFieldClass("ID", "کد کشور", true, true, true));
             s.Fields.Add(new SearchFieldClass("Title", "نام کشور", false, true, true));
             s.table = "Countries";
             s.PK = "ID";

             s.Fields[1].ColWidth = 200;
             return s;
         }
         public static SearchSettingClass GetPostSearchSetting()
         {
             SearchSettingClass s = new SearchSettingClass();
             s.BaseCondition = "";
             s.Fields.Add(new SearchFieldClass("ID", "کد سمت", true, true, true));
             s.Fields.Add(new SearchFieldClass("ItemCode", "کد سمت", true, true, true));
             s.Fields.Add(new SearchFieldClass("Title", "نام سمت", false, true, true));
             s.table = "Posts";
             s.PK = "ID";

             s.Fields[2].ColWidth = 200;
             return s;
         }
         public static SearchSettingClass GetMadrakSearchSetting()
         {
             SearchSettingClass s = new SearchSettingClass();
             s.BaseCondition = "";
             s.Fields.Add(new SearchFieldClass("ID", "کد مدرک", true, true, true));
             s.Fields.Add(new SearchFieldClass("Title", "نام مدرک", false, true, true));
             s.table = "Madrak";
             s.PK = "ID";

             s.Fields[1].ColWidth = 200;
             return s;
         }
         public static SearchSettingClass GetReshtehSearchSetting()
         {
             SearchSettingClass s = new SearchSettingClass();
             s.BaseCondition = "";
             s.Fields.Add(new SearchFieldClass("ID", "کد رشته", true, true, true));
             s.Fields.Add(new SearchFieldClass("Title", "نام رشته", false, true, true));
             s.table = "Reshte";
             s.PK = "ID";

             s.Fields[1].ColWidth = 200;
             return s;
         }
         public static SearchSettingClass GetParentJobsSearchSetting()
         {
             SearchSettingClass s = new SearchSettingClass();
             s.BaseCondition = "";
             s.Fields.Add(new SearchFieldClass("ID", "کد شغل", true, true, true));
             s.Fields.Add(new SearchFieldClass("Title", "نام شغل", false, true, true));
             s.table = "ParentJobs";
             s.PK = "ID";

             s.Fields[1].ColWidth = 200;
             return s;
         }
         public static SearchSettingClass GetSubSchoolsSearchSetting()
         {
             SearchSettingClass s = new SearchSettingClass();
             s.BaseCondition = "";
             s.Fields.Add(new SearchFieldClass("ID", "کد مدرسه", true, true, true));
             s.Fields.Add(new SearchFieldClass("Title", "نام مدرسه", false, true, true));
             s.table = "SubSchools";
             s.PK = "ID";

             s.Fields[1].ColWidth = 200;
             return s;
         }
         public static SearchSettingClass GetClassesSearchSetting(long eduId, long schId)
         {
             SearchSettingClass s = new SearchSettingClass();
             s.BaseCondition = "(EduYearId=" + eduId+")AND(SchoolId=" + schId + ")";
             s.Fields.Add(new SearchFieldClass("ID", "کد کلاس", true, false,false));
             s.Fields.Add(new SearchFieldClass("Title", "نام کلاس", false, true, true));
             s.table = "SchoolClasses";
             s.PK = "ID";

             s.Fields[1].ColWidth = 200;
             return s;
         }
         public static SearchSettingClass GetBanksSearchSetting()
         {
             SearchSettingClass s = new SearchSettingClass();
             s.BaseCondition = "";
             s.Fields.Add(new SearchFieldClass("ID", "کد بانک", true, true, true));
             s.Fields.Add(new SearchFieldClass("Title", "نام بانک", false, true, true));
             s.table = "Banks";
             s.PK = "ID";

             s.Fields[1].ColWidth = 200;
             return s;
         }
         public static SearchSettingClass GetSandooghAccountSearchSetting()
         {
             SearchSettingClass s = new SearchSettingClass();

             s.BaseCondition = "(AccountType=0)AND(ID NOT IN (SELECT AccountId FROM BankAccount))AND(AccountBase=0)";
             s.Fields.Add(new SearchFieldClass("ID", "کد حساب", true, true, true));
             s.Fields.Add(new SearchFieldClass("Title", "نام حساب", false, true, true));
             s.table = "Account";
             s.PK = "ID";

             s.Fields[1].ColWidth = 200;
             return s;
         }
         public static SearchSettingClass GetFiscalYearSearchSetting()
         {
             SearchSettingClass s = new SearchSettingClass();
             s.BaseCondition = "";
             s.Fields.Add(new SearchFieldClass("ID", "کد سمت", true, false, false));
             s.Fields.Add(new SearchFieldClass("Title", "نام سمت", false, true, true));
             s.Fields.Add(new SearchFieldClass("StartDate", "تاريخ شروع", true, false, true));
             s.Fields.Add(new SearchFieldClass("EndDate", "تاريخ پايان", true, false, true));
             s.table = "FiscalYear";
             s.PK = "ID";

             s.Fields[1].ColWidth = 200;
             return s;
         }

         /// <summary>
         /// Fills the combo with the cash account, or with its child accounts when it has any.
         /// </summary>
         public static void FillSandooghAccounts(SearchBox cmb)
         {
             SearchSettingClass s = new SearchSettingClass();
             s.BaseCondition = "(ID=" + STVariables.SandooghAccountId + ")";
             s.Fields.Add(new SearchFieldClass("ID", "کد حساب", true, true, true));
             s.Fields.Add(new SearchFieldClass("Title", "نام حساب", false, true, true));
             s.table = "Account";
             s.PK = "ID";
             s.Fields[1].ColWidth = 200;

             DBAccess db = DBAccess.GetDB();
             // Any stored ID whose digits contain 1002 is rewritten to exactly 1002, in the
             // Setting table and in both static copies, so they stay in agreement.
             if (STVariables.SandooghAccountId.ToString().IndexOf("1002") >=0)
             {
                 db.RunSQL("UPDATE Setting SET SandooghAccountId=1002");
                 STVariables.SandooghAccountId = 1002;
                 AccountingEngin.Accounts.SandooghAccountId=1002;
             }
             db.ResetDB();
             db.TableName = "Account";
             db.Condition = "(ParentId=" + STVariables.SandooghAccountId + ")";
             DataTable dtSan = db.LoadRecords();
             if (!db.IsEmptyTable(dtSan))
             {
                 s.BaseCondition = "(ParentId=" + STVariables.SandooghAccountId + ")";
             }
             cmb.FillFromDb(DBAccess.GetDB(), s);
             // A single choice is selected automatically.
             if (cmb.Items.Rows.Count == 1)
             {
                 cmb.SelectItem(Convert.ToInt64(cmb.Items.Rows[0][cmb.DBSetting.PK].ToString()));
             }
         }
         public static void FillTankhahAccounts(SearchBox cmb)
         {
             SearchSettingClass s = new SearchSettingClass();
             s.BaseCondition = "(ID=" + STVariables.TankhahAccountId + ")";
             s.Fields.Add(new SearchFieldClass("ID", "کد حساب", true, true, true));
             s.Fields.Add(new SearchFieldClass("Title", "نام حساب", false, true, true));
             s.table = "Account";
             s.PK = "ID";
             s.Fields[1].ColWidth = 200;

             DBAccess db = DBAccess.GetDB();
             
             // Same normalisation as the cash account, using 1003.
             if (STVariables.TankhahAccountId.ToString().IndexOf("1003") >= 0)
             {
                 db.RunSQL("UPDATE Setting SET TankhahAccountId=1003");
                 STVariables.TankhahAccountId = 1003;
                 AccountingEngin.Accounts.TankhahAccountId = 1003;
             }
             db.ResetDB();
             db.TableName = "Account";
             db.Condition = "(ParentId=" + STVariables.TankhahAccountId + ")";
             DataTable dtSan = db.LoadRecords();
             if (!db.IsEmptyTable(dtSan))
             {
                 s.BaseCondition = "(ParentId=" + STVariables.TankhahAccountId + ")";
             }
             cmb.FillFromDb(DBAccess.GetDB(), s);
             if (cmb.Items.Rows.Count == 1)
             {
                 cmb.SelectItem(Convert.ToInt64(cmb.Items.Rows[0][cmb.DBSetting.PK].ToString()));
             }
         }

         

         /// <summary>
         /// Returns null when no cheque matches, and otherwise the first match by serial number.
         /// </summary>
         public static STChequeClass getCheque(long chequeId)
         {
             string cond = "(cheques.chequeId=" + chequeId+")";
             STChequeClass[] cheques = getCheques(cond);
             if (cheques == null) return null;
             return cheques[0];
         }
         /// <summary>
         /// Cheques are joined to their session for the session number and sorted by serial.
         /// Returns null, not an empty array, when none match.
         /// </summary>
         public static STChequeClass[] getCheques(string cond)
         {
             DBAccess db = DBAccess.GetDB("cheques inner join sessions on cheques.sessionId=sessions.sessionId");
             db.SelectedFields = "cheques.*, sessions.sessionNo";
             db.Condition = cond;
             db.OrderBy = "serialNo";
             DataTable dtbl = db.LoadRecords();
             db.DisConnect();
             if (db.IsEmptyTable(dtbl))
             {
                 return null;
             }

             STChequeClass[] cheques = new STChequeClass[dtbl.Rows.Count];
             int count = 0;
             foreach (DataRow row in dtbl.Rows)
             {
                cheques[count] = new STChequeClass();
                cheques[count].chequeId = Convert.ToInt64(row["chequeId"].ToString());
                cheques[count].docId = Convert.ToInt64(row["docId"].ToString());
                cheques[count].docRowId = Convert.ToInt64(row["docRowId"].ToString());
                cheques[count].docNo = Convert.ToInt32(row["docNo"].ToString());
                cheques[count].chequeBookId = Convert.ToInt64(row["chequeBookId"].ToString());
                cheques[count].serialNo = Convert.ToInt64(row["serialNo"].ToString());
                cheques[count].issueDate = Convert.ToInt64(row["issueDate"].ToString());
                cheques[count].amount = Convert.ToInt64(row["amount"].ToString());
                cheques[count].recieverName = row["recieverName"].ToString();
                cheques[count].recieverBankNo = row["recieverBankNo"].ToString();
                cheques[count].recieverBankName = row["recieverBankName"].ToString();
                cheques[count].recieverBankBranch = row["recieverBankBranch"].ToString();
                cheques[count].bankAccountId = Convert.ToInt64(row["bankAccountId"].ToString());
                cheques[count].sessionId = Convert.ToInt64(row["sessionId"].ToString());
                cheques[count].sessionNo = Convert.ToInt64(row["sessionNo"].ToString());
                
                if (row["CertificateLetterNo"] != null) cheques[count].CertificateLetterNo = row["CertificateLetterNo"].ToString();
                else cheques[count].CertificateLetterNo = "";
                
                cheques[count].CertificateLetterDate = 0;
                // An empty certificate date stays 0.
                if (row["CertificateLetterDate"] != null)
                    if (!row["CertificateLetterDate"].ToString().Equals(""))
                    {
                        cheques[count].CertificateLetterDate = Convert.ToInt64(row["CertificateLetterDate"].ToString());
                    }
                count++;

             }
             return cheques;
         }
         /// <summary>
         /// Returns null for unreadable bytes. The stream is left open because Image.FromStream
         /// needs it for the image's lifetime.
         /// </summary>
         public static Image GetImage(byte[] bytes)
         {
             try
             {
                 MemoryStream ms = new MemoryStream(bytes);
                 return Image.FromStream(ms); 
             }
             catch
             {
                 return null;
             }
         }
         /// <summary>
         /// Always re-encodes as JPEG, which is lossy. Returns null on failure.
         /// </summary>
         public static byte[] GetImageBytes(Image img)
         {
             try
             {
                 MemoryStream ms = new MemoryStream();
                 img.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                 return ms.ToArray();
             }
             catch
             {
                 return null;
             }
         }

        #region Login
        #region staticloginInfoes
        #region student
         public static StudentClass GetStudentSimple(long ID)
         {
             DBAccess db = DBAccess.GetDB();
             StudentClass res = GetStudentSimple(db, ID);;
             db.DisConnect();
             return res;

         }
         /// <summary>
         /// Resets db and loads one student without enrolment rows. Returns null when the ID is not
         /// found.
         /// </summary>
         public static StudentClass GetStudentSimple(DBAccess db, long ID)
         {
             db.ResetDB();
             string sql = "SELECT * FROM Student";
             string cond = "Student.ID=" + ID;

             db.Condition = cond;
             db.SelectSql = sql;

             DataTable tbl = db.LoadRecords();
             if (db.IsEmptyTable(tbl)) return null;
             DataRow row = tbl.Rows[0];
             StudentClass st = new StudentClass();
             st.CreditorAccountId = Convert.ToInt64(row["CreditorAccountId"].ToString());
             st.BastankaranAccountId = Convert.ToInt64(row["BastankaranAccountId"].ToString());
             st.DebtorAccountId = Convert.ToInt64(row["DebtorAccountId"].ToString());
                     
             st.FirstName = row["FirstName"].ToString();
             st.LastName = row["LastName"].ToString();
             st.Father = row["Father"].ToString();
             st.MeliCode = row["MeliCode"].ToString();
             st.IDNo = row["IDNo"].ToString();
             st.BirthPlace = row["BirthPlace"].ToString();
             st.BirthDate = Convert.ToInt64(row["BirthDate"].ToString());
             st.Gender = Convert.ToInt32(row["Gender"].ToString());
             st.ID = Convert.ToInt64(row["ID"].ToString());
             st.IsActive = (StudentStates)Convert.ToInt32(row["IsActive"].ToString());
             st.FatherJobId = Convert.ToInt64(row["FatherJobId"].ToString());
             st.MotherJobId = Convert.ToInt64(row["MotherJobId"].ToString());
             st.Moadel = Convert.ToDouble(row["Moadel"].ToString());
             st.SchoolId = Convert.ToInt64(row["SchoolId"].ToString());
             if (row["Address"] != null) st.Address = row["Address"].ToString();
             if (row["Phone"] != null) st.Phone = row["Phone"].ToString();
             if (row["Mobile"] != null) st.Mobile = row["Mobile"].ToString();
             if (row["FatherMobile"] != null) st.FatherMobile = row["FatherMobile"].ToString();
             if (row["MotherMobile"] != null) st.MotherMobile = row["MotherMobile"].ToString();   

             return st;

         }
         /// <summary>
         /// Adds the student's enrolment rows. EduYears stays null when there are none. Empty
         /// columns keep the class defaults.
         /// </summary>
         public static StudentClass GetStudent(DBAccess db, long ID)
         {
             StudentClass st = GetStudentSimple( db,  ID);
             if (st == null) return null;

             db.ResetDB();
             db.TableName = "StudentFiscalYears";
             db.Condition = "StudentId=" + ID ;
             DataTable dt = db.LoadRecords();
             if (db.IsEmptyTable(dt)) return st;
             st.EduYears = new List<StudentEduYearClass>();
             StudentEduYearClass stedu;
             foreach (DataRow r in dt.Rows)
             {
                 stedu = new StudentEduYearClass();
                 if (r["EduYearId"] != null)
                 {
                     if (!r["EduYearId"].ToString().Equals(""))
                     {
                         stedu.EduYearId = Convert.ToInt64(r["EduYearId"].ToString());
                     }
                 }
                 if (r["LevelId"] != null)
                 {
                     if (!r["LevelId"].ToString().Equals(""))
                     {
                         stedu.LevelId = Convert.ToInt64(r["LevelId"].ToString());
                     }
                 }
                 if (r["Degree"] != null)
                 {
                     if (!r["Degree"].ToString().Equals(""))
                     {
                         stedu.Degree = Convert.ToInt32(r["Degree"].ToString());
                     }
                 }
                 if (r["FieldId"] != null)
                 {
                     if (!r["FieldId"].ToString().Equals(""))
                     {
                         stedu.FieldId = Convert.ToInt64(r["FieldId"].ToString());
                     }
                 }
                 if (r["ShahrieForLevel"] != null)
                 {
                     if (!r["ShahrieForLevel"].ToString().Equals(""))
                     {
                         stedu.ShahrieForLevel = Convert.ToInt64(r["ShahrieForLevel"].ToString());
                     }
                 }
                 st.EduYears.Add(stedu);
                                      
             }
             return st;

         }

         /// <summary>
         /// Resets the level tuition for every student in one education year from the matching
         /// LevelShahrie row. The match must agree on year, degree, level, field and school.
         /// Students with no matching tuition row are left unchanged.
         /// </summary>
         public static int RestoreShahrieForLevel(long SchoolId, long LevelId, long FieldId, long Degree , long EduYearId)
         {
             frmProgress f = frmProgress.ShowProgress(2, "در حال باز سازي اطلاعات دانش آموزان...");
             string sql = "SELECT StudentFiscalYears.StudentId, LevelShahrie.Amount  " +
                 "FROM (StudentFiscalYears INNER JOIN Student ON StudentFiscalYears.StudentId=Student.ID) INNER JOIN " +
                 "LevelShahrie ON  (StudentFiscalYears.EduYearId = LevelShahrie.EduYearId) AND " +
                 "(StudentFiscalYears.Degree = LevelShahrie.Degree) AND " +
                 "(StudentFiscalYears.LevelId = LevelShahrie.LevelId)AND " +
                 "(StudentFiscalYears.FieldId = LevelShahrie.FieldId)AND " +
                 "(Student.SchoolId = LevelShahrie.SchoolId) "+
                 "WHERE (StudentFiscalYears.EduYearId=" + EduYearId + ")  ";
             // LevelId > 0 narrows the reset to one level, with degree and field applied together.
             // Degree and FieldId are therefore used only when LevelId is given.
             if (LevelId > 0)
             {
                 sql = sql + " AND (StudentFiscalYears.LevelId = " + LevelId + ") ";
                 sql = sql + " AND (StudentFiscalYears.Degree = " + Degree + ") ";
                 sql = sql + " AND (StudentFiscalYears.FieldId = " + FieldId + ") ";
             }
             if (SchoolId > 0)
             {
                 sql = sql + " AND (Student.SchoolId = " + SchoolId + ") ";
             }


             DBAccess db = DBAccess.GetDB();
             db.SelectSql = sql;
             DataTable dt = db.LoadRecords();

             if (db.IsEmptyTable(dt))
             {
                 f.Close();
                 db.DisConnect();
                 return 0;
             }
             f.progressBar1.Maximum = dt.Rows.Count;
             db.KeepConnection = true;
             db.TableName = "StudentFiscalYears";
             foreach (DataRow row in dt.Rows)
             {
                 f.Increase();
                 db.ResetDB();
                 // Each student's row is updated one at a time over a connection kept open for the
                 // whole loop. The progress bar advances once per row.
                 db.AddFieldValue("ShahrieForLevel" ,Convert.ToInt64(row["Amount"].ToString()));
                 db.Condition = "(StudentId=" + row["StudentId"].ToString()   +")AND(EduYearId="+EduYearId+")";
                 db.Update();
             }
             db.DisConnect();      
             f.Close();

             // The debtor accounting document for the year is regenerated after the amounts
             // change, so it reflects the new tuition.
             STVariables.docWorker.CreateStudentDebtorDoc((int)EduYearId);
             return dt.Rows.Count;

 
         }

         /// <summary>
         /// Pushes the current amount of each extra fee defined for the year onto the active
         /// students who have that fee. Returns the number of fee definitions processed, not the
         /// number of students.
         /// </summary>
         public static int RestoreShahrieForOtherShahrie( long OtherShahrieId, long EduYearId)
         {
             frmProgress f = frmProgress.ShowProgress(2, "در حال باز سازي اطلاعات دانش آموزان...");
             string sql = "SELECT * FROM OtherShahrieFiscalYear "+
                 " WHERE (OtherShahrieFiscalYear.EduYearId=" + EduYearId + ") ";
             
             if (OtherShahrieId  > 0)
             {
                 sql = sql + " AND(OtherShahrieId=" + OtherShahrieId + ")";
             }


             DBAccess db = DBAccess.GetDB();
             db.SelectSql = sql;
             DataTable dt = db.LoadRecords();

             // When the fee is no longer defined for the year, all student assignments of that fee
             // for the year are deleted instead.
             if (db.IsEmptyTable(dt))
             {
                 db.TableName = "StudentOtherShahrie";
                 db.Condition = "(OtherShahrieId=" + OtherShahrieId + ")AND(EduYearId=" + EduYearId + ")";
                 db.Delete();

                 f.Close();
                 db.DisConnect();
                 return 0;
             }
             f.progressBar1.Maximum = dt.Rows.Count;
             db.KeepConnection = true;
             db.TableName = "StudentOtherShahrie";
             int countTotal = 0;
             foreach (DataRow row in dt.Rows)
             {
                 f.Increase();
                 db.ResetDB();
                 string res = "AND(StudentID IN (SELECT ID FROM Student WHERE IsActive=" + (int)StudentStates.Active + "))";
                 db.Condition = "(OtherShahrieId=" + row["OtherShahrieId"].ToString() + ")AND(EduYearId=" + EduYearId + ")" + res;
                 // countTotal counts the affected students. The method does not return it.
                 countTotal += db.GetCount();
                 db.AddFieldValue("Amount", Convert.ToInt64(row["Amount"].ToString()));
                 db.Update();
             }
             db.DisConnect();
             f.Close();
             STVariables.docWorker.CreateStudentDebtorDoc((int)EduYearId);
             return dt.Rows.Count;
         }
         /// <summary>
         /// Recomputes each active student's discount for the year from the current discount
         /// definition. A percentage discount is charged on the student's total debt. Otherwise the
         /// fixed amount is used.
         /// </summary>
         public static int RestoreStudentRebates(long RebateId, long EduYearId)
         {
             ShahrieManagmer sm = new ShahrieManagmer();
             frmProgress f = frmProgress.ShowProgress(2, "در حال باز سازي اطلاعات دانش آموزان...");
             string res = "AND(StudentRebates.StudentID IN (SELECT ID FROM Student WHERE IsActive=" + (int)StudentStates.Active + "))";
             string sql = "SELECT StudentRebates.StudentId, RebateFiscalYear.RebatePercent, RebateFiscalYear.RebateAmount,  StudentRebates.RebateId  "+
                 "FROM RebateFiscalYear INNER JOIN StudentRebates ON  "+
                 "(RebateFiscalYear.EduYearId = StudentRebates.EduYearId)  "+
                 "AND (RebateFiscalYear.RebateId = StudentRebates.RebateId)  "+
                 "WHERE (StudentRebates.EduYearId=" + EduYearId + ") "+res;
             if (RebateId > 0)
             {
                 sql = sql + " AND (StudentRebates.RebateId = " + RebateId + ") ";
             }

             DBAccess db = DBAccess.GetDB();
             db.SelectSql = sql;
             DataTable dt = db.LoadRecords();

             if (db.IsEmptyTable(dt))
             {
                 f.Close();
                 db.DisConnect();
                 return 0;
             }
             f.progressBar1.Maximum = dt.Rows.Count;
             db.KeepConnection = true;
             db.TableName = "StudentRebates";

             long Amount = 0;
             // A second connection is kept open because the debt lookup runs while db is set up
             // for the update of the same row.
             DBAccess db2 = DBAccess.GetDB();
             db2.KeepConnection = true;
             foreach (DataRow row in dt.Rows)
             {
                 f.Increase();
                 db.ResetDB();
               
                 double rbt = 0;
                 Amount = 0;
                 if (row["RebatePercent"] != null)
                 {
                     if (!row["RebatePercent"].ToString().Equals(""))
                     {
                         rbt = Convert.ToDouble( row["RebatePercent"].ToString());
                     }
                 }
                 if (row["RebateAmount"] != null)
                 {
                     if (!row["RebateAmount"].ToString().Equals(""))
                     {
                         Amount = Convert.ToInt64(row["RebateAmount"].ToString());
                     }
                 }
                
                 // Percentage case. For example, 15% on a debt of 200,000 gives 200,000 × 0.15 =
                 // 30,000, with the fraction dropped by GetLongValue. RebateAmount is cleared so
                 // the row is marked as percentage-based.
                 if (rbt > 0)
                 {
                         db.AddFieldValue("RebatePercent", rbt);
                         db.AddFieldValue("Amount", (long)GetLongValue(sm.GetStudentAllDebtor(db2, Convert.ToInt64(row["StudentId"].ToString()), false, EduYearId), rbt * 0.01));
                         db.AddFieldValue("RebateAmount");
                 }
                 else     
                 {
                     // Fixed case. RebatePercent is cleared, and Amount and RebateAmount both hold
                     // the fixed value. A definition with neither value writes 0.
                     db.AddFieldValue("RebatePercent");
                     db.AddFieldValue("Amount", Amount);
                     db.AddFieldValue("RebateAmount", Amount);

                 }
                 db.Condition = "(StudentId=" + row["StudentId"].ToString()  +")AND(RebateId="+row["RebateId"].ToString()+")AND(EduYearId="+EduYearId+")";
                 
                 db.Update();
             }
             db2.DisConnect();
             db.DisConnect();
             f.Close();
             STVariables.docWorker.CreateStudentRebateDoc((int)EduYearId);
             return dt.Rows.Count;
         }
         #endregion
        #endregion
        #endregion

         /// <summary>
         /// Deletes and recreates the temp folder under the install path on every call. Two calls
         /// running at the same time would share and wipe each other's files.
         /// </summary>
         public static byte[] ConvertDataSetToXmlFile(DataSet ds , bool ZipIt)
         {
             string path = Functions.InstallPath+"\\temp";
             if (Directory.Exists(path))
             {
                 Directory.Delete(path,true);
             }
             Directory.CreateDirectory(path);
             ds.WriteXml(path + "\\xmlTemp.xml");
             if (ZipIt)
             {
                 Zip.CreateZip(path, path+"\\xmlTemp.zip");
                 return File.ReadAllBytes(path + "\\xmlTemp.zip");
             }
             return File.ReadAllBytes(path + "\\xmlTemp.xml");
         }
         public static string ConvertDataSetToXmlString(DataSet ds)
         {
             string path = Functions.InstallPath + "\\temp";
             if (Directory.Exists(path))
             {
                 Directory.Delete(path, true);
             }
             Directory.CreateDirectory(path);
             ds.WriteXml(path + "\\xmlTemp.xml");

             System.Xml.XmlDocument xmls = new System.Xml.XmlDocument();
            
             xmls.Load(path + "\\xmlTemp.xml");

            
             return xmls.InnerXml;
         }

        /// <summary>
        /// Any state not listed returns the generic unknown title.
        /// </summary>
        public static string GetChequeStateTitle(ChequeStates state)
         {
             switch(state)
             {
                 case ChequeStates.Normal : return "عادي" ;
                 case ChequeStates.Passed : return "وصول شده" ;
                 case ChequeStates.ReturnBackToOwner : return "برگشت به صاحب" ;
                 case ChequeStates.SendToPass : return "در جريان وصول" ;
                 case ChequeStates.Sold : return "فروخته شده" ;
                 case ChequeStates.UnableToPass : return "غیر قابل وصول" ;
                 case ChequeStates.UnableToPassAndReturnBack : return "فرم خورده-برگشتي" ;
             }
             return "نامشخص";

         }
       

         /// <summary>
         /// In the two multi-school modes, this returns the child account of ParentId that belongs
         /// to the school. If ParentId has no children, ParentId itself is returned. If it has
         /// children but none for this school, -1 is returned. In other modes ParentId is returned
         /// unchanged.
         /// </summary>
         public static long GetSubSchoolAccountID(DBAccess db , long ParentId , long SchoolId)
         {
             if (STVariables.VabastegiType == VabastegiTypes.Mojtama || STVariables.VabastegiType == VabastegiTypes.MojtamaWithNazer)
             {
                 db.ResetDB();
                 db.SelectSql = "SELECT * FROM Account";
                 db.ResetDB();
                 db.TableName = "Account";
                 db.Condition = "(ParentId="+ParentId+")AND(SchoolId="+SchoolId+")";
                 DataTable dt = db.LoadRecords();
                 if (!db.IsEmptyTable(dt))
                 {
                     return Convert.ToInt64(dt.Rows[0]["ID"].ToString());
                 }
                 else
                 {
                     db.Condition = "(ParentId=" + ParentId + ")";
                     dt = db.LoadRecords();
                     if (db.IsEmptyTable(dt))return ParentId   ;
                     else return -1;
                 }
             }
             else return ParentId ;
         }

         /// <summary>
         /// Step one gives every student without any enrolment row a row in EduYearId. IDs are
         /// taken one after another from GetProperID.
         /// </summary>
         public static void CheckStudentFiscalYear(long EduYearId)
         {
             DBAccess db = DBAccess.GetDB("Student");
             db.KeepConnection = true;
             db.Condition = "Student.ID NOT IN (SELECT StudentId FROM StudentFiscalYears)";
             DataTable dtbl = db.LoadRecords();
             if (!db.IsEmptyTable(dtbl))
             {
                 db.ResetDB();
                 db.TableName = "StudentFiscalYears";
                 long ProperId = db.GetProperID("ID");
                 foreach (DataRow row in dtbl.Rows)
                 {
                     db.ResetDB();
                     db.AddFieldValue("ID", ProperId);
                     db.AddFieldValue("StudentId", Convert.ToInt64(row["ID"].ToString()));
                     db.AddFieldValue("EduYearId", EduYearId);
                     db.AddFieldValue("SchoolID", Convert.ToInt64(row["SchoolID"].ToString()));
                     db.Insert();
                     ProperId++;
                 }
             }
             // Step two finds students with more than one degree entry in the same year. For the
             // given year it keeps only the row with the highest ID and deletes the rest.
             db.ResetDB();
             db.SelectSql = "select * from ("+
                            "  select studentid , EduYearId, count(degree)as degco "+
                            "  from studentFiscalYears "+
                            "  group by studentid , EduYearId) "+
                            "as t1 "+
                            "where degco>1 ";
             dtbl = db.LoadRecords();
             if(!db.IsEmptyTable(dtbl))
             {
                 db.ResetDB();
                 db.TableName = "StudentFiscalYears";
                 foreach (DataRow row in dtbl.Rows)
                 {
                     long studentId = Convert.ToInt64(row["studentId"].ToString());
                     db.SelectSql = "select max(id) as maxId from studentFiscalYears where (studentId=" + studentId + ")and(EduYearId="+EduYearId+")"; 
                     long Id=db.GetValueAsLong("maxId");
                     db.RunSQL("delete from StudentFiscalYears where (studentId=" + studentId + ")and(EduYearId="+EduYearId+")and(id<>"+Id+")");

                 }
             }
           
             db.DisConnect();
         }

         public static bool CheckStudentDebtorDoc(long StudentId, long EduYearId, ref string msg, long PayAmount)
         {
             if (STVariables.AccountingType != 1) return true;
             return true;
         }

        public static EmployeeClass GetEmployee(long ID)
        {
            DBAccess db = DBAccess.GetDB();
            EmployeeClass res = GetEmployee(db, ID, -1);
            db.DisConnect();
            return res;

        }
        public static EmployeeClass GetEmployee(DBAccess db, long ID)
        {

            return GetEmployee(db, ID , -1);
        }
        /// <summary>
        /// Loads the employee and, when orders exist, the most recent one (LastHokm). With ToDate
        /// &gt; 0, only orders dated on or before ToDate are considered. A ToDate of -1 or 0 means
        /// there is no limit.
        /// </summary>
        public static EmployeeClass GetEmployee(DBAccess db, long ID , long ToDate)
        {
            db.Condition = "";
            db.OrderBy = "";
            string sql = "SELECT Employees.* FROM Employees ";
            string cond = "Employees.ID=" + ID;

            db.Condition = cond;
            db.SelectSql = sql;

            DataTable tbl = db.LoadRecords();
            if (db.IsEmptyTable(tbl)) return null;
            DataRow row = tbl.Rows[0];
            EmployeeClass st = new EmployeeClass();
            st.SchoolId = Convert.ToInt64(row["SchoolId"].ToString());
            st.CreditorAccountId = Convert.ToInt64(row["CreditorAccountId"].ToString());
            st.DebtorAccountId = Convert.ToInt64(row["DebtorAccountId"].ToString());
            st.FirstName = row["FirstName"].ToString();
            st.LastName = row["LastName"].ToString();
            st.Post = row["Post"].ToString();
            st.InsuranceNumber = Convert.ToInt64(row["InsuranceNumber"].ToString());
            st.BankName = row["BankName"].ToString();
            st.BankBranch = row["BankBranch"].ToString();
            st.BankAccountNo = row["BankAccountNo"].ToString();
            st.ID = Convert.ToInt64(row["ID"].ToString());
            st.IsActive = row["IsActive"].ToString().Equals("1");
            st.HasInsurance = row["HasInsurance"].ToString().Equals("1");
            st.HasMaliat = row["HasMaliat"].ToString().Equals("1");
            st.EmployeeType = (EmployeeTypes)Convert.ToInt32(row["EmployeeType"].ToString());
            st.IDNumber = Convert.ToInt64(row["IDNumber"].ToString());
            st.Father = row["Father"].ToString();
            st.IssueDate = Convert.ToInt64(row["IssueDate"].ToString());
            st.IsMen = row["IsMen"].ToString().Equals("1");
            st.IsMaried = row["IsMaried"].ToString().Equals("1");
            st.ChildCount= Convert.ToInt32(row["ChildCount"].ToString());
            st.TakafolCount = Convert.ToInt32(row["TakafolCount"].ToString());

            if (row["IsIrani"] != null) st.IsIrani = row["IsIrani"].ToString().Equals("1");
            if (row["MosalsalHarf"] != null) st.MosalsalHarf = row["MosalsalHarf"].ToString();
            if (row["MosalsalAdad"] != null) st.MosalsalAdad = row["MosalsalAdad"].ToString();
            if (row["MosalsalSerial"] != null) st.MosalsalSerial = row["MosalsalSerial"].ToString();
            if (row["IssueCityId"] != null)if(!row["IssueCityId"].ToString().Equals(""))st.IssueCityId = Convert.ToInt64(row["IssueCityId"].ToString());
            if (row["IssueBakhsh"] != null) st.IssueBakhsh = row["IssueBakhsh"].ToString();
            if (row["BirthCityId"] != null) if (!row["BirthCityId"].ToString().Equals("")) st.BirthCityId = Convert.ToInt64(row["BirthCityId"].ToString());
            if (row["BirthCountryId"] != null) if (!row["BirthCountryId"].ToString().Equals("")) st.BirthCountryId = Convert.ToInt64(row["BirthCountryId"].ToString());
            if (row["MeliCode"] != null) st.MeliCode = row["MeliCode"].ToString();
            if (row["BirthDate"] != null) if (!row["BirthDate"].ToString().Equals("")) st.BirthDate = Convert.ToInt64(row["BirthDate"].ToString());
            if (row["PostCode"] != null) st.PostCode = row["PostCode"].ToString();
            if (row["Email"] != null) st.Email= row["Email"].ToString();
            if (row["HomeTel"] != null) st.HomeTel= row["HomeTel"].ToString();
            if (row["PhonePreCode"] != null) st.PhonePreCode = row["PhonePreCode"].ToString();
            if (row["Mobile"] != null) st.Mobile = row["Mobile"].ToString();
            if (row["Address"] != null) st.Address = row["Address"].ToString();
            if (row["Photo"] != null) if (!row["Photo"].ToString().Equals("")) st.Photo = (byte[])row["Photo"];

            db.Condition = "";
            db.OrderBy = "";
            st.EmployeeDate = 0;
            // Orders are sorted oldest first here, so row 0 is the earliest order. Its date
            // becomes EmployeeDate.
            sql = "SELECT * FROM EmployeeHokms WHERE (EmployeeId="+ID +") ORDER BY AfterDate ";
            db.SelectSql = sql;
            tbl = db.LoadRecords();
            if (!db.IsEmptyTable(tbl))
            {
                row = tbl.Rows[0];
                st.EmployeeDate = Convert.ToInt64(row["AfterDate"].ToString());
            }

            if (ToDate > 0)
            {
                sql = "SELECT * FROM EmployeeHokms WHERE (EmployeeId=" + ID + ")AND(AfterDate<=" + ToDate + ") ORDER BY AfterDate DESC ";
            }
            else
            {
                sql = "SELECT * FROM EmployeeHokms WHERE (EmployeeId=" + ID + ") ORDER BY AfterDate DESC ";
            }
            db.Condition = "";
            db.OrderBy = "";
            db.SelectSql = sql;
            tbl = db.LoadRecords();
            if (!db.IsEmptyTable(tbl))
            {
                row = tbl.Rows[0];
                st.LastHokm = new EmployeeHokmClass();
                st.LastHokm.HokmType = (HokmTypes)Convert.ToInt32(row["HokmType"].ToString());
                st.LastHokm.AfterDate = Convert.ToInt64(row["AfterDate"].ToString());
                st.LastHokm.EmployeeId = Convert.ToInt64(row["EmployeeId"].ToString());
                st.LastHokm.HiddenAmount = Convert.ToInt64(row["HiddenAmount"].ToString());
                st.LastHokm.HoursPerWeek = Convert.ToInt64(row["HoursPerWeek"].ToString());
                st.LastHokm.ID = Convert.ToInt64(row["ID"].ToString());
                st.LastHokm.InsuranceAmount = Convert.ToInt64(row["InsuranceAmount"].ToString());
                st.LastHokm.InsuranceSchoolAmount = Convert.ToInt64(row["InsuranceSchoolAmount"].ToString());
                st.LastHokm.MaliatAmount = Convert.ToInt64(row["MaliatAmount"].ToString());
                st.LastHokm.PricePerHour = Convert.ToInt64(row["PricePerHour"].ToString());

                // PostID, MadrakId and ReshteId may be empty. In that case they keep the class
                // defaults.
                if (row["PostID"] != null) if (!row["PostID"].ToString().Equals("")) st.LastHokm.PostID = Convert.ToInt64(row["PostID"].ToString());
                if (row["MadrakId"] != null) if (!row["MadrakId"].ToString().Equals("")) st.LastHokm.MadrakId = Convert.ToInt64(row["MadrakId"].ToString());
                if (row["ReshteId"] != null) if (!row["ReshteId"].ToString().Equals("")) st.LastHokm.ReshteId = Convert.ToInt64(row["ReshteId"].ToString());
                // With descending order, the last row is the earliest order in the considered
                // range. That becomes WorkStartDate.
                st.WorkStartDate = Convert.ToInt64(tbl.Rows[tbl.Rows.Count - 1]["AfterDate"].ToString());
                db.Condition = "";
                db.OrderBy = "";
                // Post code and title are filled only when the order's PostID matches a Posts row.
                sql = "SELECT * FROM Posts WHERE (ID="+st.LastHokm.PostID+")";
                db.SelectSql = sql;
                tbl = db.LoadRecords();
                if (!db.IsEmptyTable(tbl))
                {
                    row = tbl.Rows[0];
                    st.LastHokm.PostCode = row["ItemCode"].ToString();
                    st.LastHokm.PostTitle = row["Title"].ToString();
                }
                
                // Payment and reduction items are loaded for the latest order only. The lists stay
                // null, not empty, when the order has none.
                sql="SELECT OtherPayment.ID, OtherPayment.Title, EmployeeHokmOtherPayments.Amount  "+
                    "FROM OtherPayment INNER JOIN EmployeeHokmOtherPayments ON OtherPayment.ID=EmployeeHokmOtherPayments.OtherPaymentId "+
                    "WHERE EmployeeHokmId=" + st.LastHokm.ID;
                db.Condition = "";
                db.OrderBy = "";
                db.SelectSql = sql;
                tbl = db.LoadRecords();
                if (!db.IsEmptyTable(tbl))
                {
                    st.LastHokm.Payments = new List<HokmItemClass>();
                    foreach (DataRow r in tbl.Rows)
                    {
                        HokmItemClass his = new HokmItemClass();
                        his.Amount = Convert.ToInt64(r["Amount"].ToString());
                        his.ID = Convert.ToInt64(r["ID"].ToString());
                        his.Title = r["Title"].ToString();
                        st.LastHokm.Payments.Add(his);

                    }
                }
                 sql="SELECT OtherReduce.ID, OtherReduce.Title, EmployeeHokmOtherReduces.Amount  "+
                    "FROM OtherReduce INNER JOIN EmployeeHokmOtherReduces ON OtherReduce.ID=EmployeeHokmOtherReduces.OtherReduceId "+
                    "WHERE EmployeeHokmId=" + st.LastHokm.ID;
                db.Condition = "";
                db.OrderBy = "";
                db.SelectSql = sql;
                tbl = db.LoadRecords();
                if (!db.IsEmptyTable(tbl))
                {
                    st.LastHokm.Reduces = new List<HokmItemClass>();
                    foreach (DataRow r in tbl.Rows)
                    {
                        HokmItemClass his = new HokmItemClass();
                        his.Amount = Convert.ToInt64(r["Amount"].ToString());
                        his.ID = Convert.ToInt64(r["ID"].ToString());
                        his.Title = r["Title"].ToString();
                        st.LastHokm.Reduces.Add(his);

                    }
                }

               
            }
            return st;

        }
        /// <summary>
        /// Loads one assignment with its hour rows, ordered by fiscal year and then month. Optional
        /// IDs (DorehId, DarsId, LevelId, Degree, FieldId) become 0 when empty. Hours stays null
        /// when there are no hour rows.
        /// </summary>
        public static EmployeeEblaghClass GetEblagh(DBAccess db, long ID)
        {
            db.OrderBy = "";
            db.TableName = "Eblagh";
            db.Condition = "ID=" + ID;
            DataTable dtbl = db.LoadRecords();
            if (db.IsEmptyTable(dtbl)) return null;
            DataRow row = dtbl.Rows[0];
            EmployeeEblaghClass eb = new EmployeeEblaghClass();
            eb.Comment = row["Comment"].ToString();
            eb.EmployeeId = Convert.ToInt64(row["EmployeeId"].ToString());
            eb.DorehId = 0;
            if (row ["DorehId"]!=null )
            {
                if(!row["DorehId"].ToString().Equals(""))
                {
                    eb.DorehId = Convert.ToInt64(row["DorehId"].ToString());
                }
            }
            eb.DarsId = 0;
            if (row["DarsId"] != null)
            {
                if (!row["DarsId"].ToString().Equals(""))
                {
                    eb.DarsId = Convert.ToInt64(row["DarsId"].ToString());
                }
            }
            eb.EndDate = Convert.ToInt64(row["EndDate"].ToString());
            eb.HasInsurance = row["HasInsurance"].ToString().Equals("1");
            eb.HasMaliat = row["HasMaliat"].ToString().Equals("1");
            eb.HoursPerWeek = Convert.ToInt64(row["HoursPerWeek"].ToString());
            eb.ID = Convert.ToInt64(row["ID"].ToString());
            eb.PricePerHour = Convert.ToInt64(row["PricePerHour"].ToString());
            eb.StartDate = Convert.ToInt64(row["StartDate"].ToString());
            eb.LevelId = 0;
            if (row["LevelId"] != null)
            {
                if (!row["LevelId"].ToString().Equals(""))
                {
                    eb.LevelId = Convert.ToInt64(row["LevelId"].ToString());
                }
            }
            eb.Degree = 0;
            if (row["Degree"] != null)
            {
                if (!row["Degree"].ToString().Equals(""))
                {
                    eb.Degree = Convert.ToInt32(row["Degree"].ToString());
                }
            }
            eb.FieldId = 0;
            if (row["FieldId"] != null)
            {
                if (!row["FieldId"].ToString().Equals(""))
                {
                    eb.FieldId = Convert.ToInt64(row["FieldId"].ToString());
                }
            }

            db.TableName = "EblaghHours";
            db.Condition = "EblaghId=" + ID;
            db.OrderBy = "FiscalYearId, MonthNo";
            dtbl = db.LoadRecords();
            if (!db.IsEmptyTable(dtbl))
            {
                eb.Hours = new List<EblaghHoursClass>();
                foreach (DataRow r in dtbl.Rows)
                {
                    EblaghHoursClass ebh = new EblaghHoursClass();
                    ebh.Amount = Convert.ToInt64(r["Amount"].ToString());
                    ebh.Comment = r["Comment"].ToString();
                    ebh.EblaghId = Convert.ToInt64(r["EblaghId"].ToString());
                    ebh.FiscalYearId = Convert.ToInt64(r["FiscalYearId"].ToString());
                    ebh.ID = Convert.ToInt64(r["ID"].ToString());
                    ebh.MonthNo = Convert.ToInt64(r["MonthNo"].ToString());
                    ebh.HoursCount = Convert.ToInt64(r["HoursCount"].ToString());
                    eb.Hours.Add(ebh);
                }
 
            }

            db.OrderBy = "";
            return eb;

        }

        /// <summary>
        /// Returns the employee's assignments that overlap the period from mStartDate to mEndDate:
        /// those ending inside it, those starting inside it, and those covering it completely.
        /// Returns null, not an empty list, when there are none.
        /// </summary>
        public static List<EmployeeEblaghClass> GetEmployeeEblaghs(DBAccess db ,long EmployeeID,  long mStartDate, long mEndDate)
        {
            db.OrderBy = "";
            db.TableName = "Eblagh";
            string cond = "(EmployeeId=" + EmployeeID+")";
            cond = cond + "AND(((EndDate<=" + mEndDate + ")AND(EndDate>" + mStartDate + "))";
            cond = cond + "OR((StartDate>=" + mStartDate + ")AND(StartDate<" + mEndDate + "))";
            cond = cond + "OR((StartDate<=" + mStartDate + ")AND(EndDate>=" + mEndDate + ")))";
            db.Condition = cond;
            DataTable dtbl = db.LoadRecords();
            if (db.IsEmptyTable(dtbl)) return null;
            List<EmployeeEblaghClass> eblaghs = new List<EmployeeEblaghClass>();
            foreach (DataRow row in dtbl.Rows)
            {
                // GetEblagh reuses the same db object and changes TableName and Condition. This is
                // safe here only because the outer rows were already loaded into dtbl.
                eblaghs.Add(GetEblagh(db, Convert.ToInt64(row["ID"].ToString())));
            }
            return eblaghs;

        }
        /// <summary>
        /// Loads a course and its students. The Paymented column is a correlated SUM of the
        /// student's payments for this course, and it is empty for students who have paid nothing.
        /// Those students keep 0.
        /// </summary>
        public static DorehClass GetDoreh(DBAccess db, long ID)
        {
            db.OrderBy = "";
            db.TableName = "Doreh";
            db.Condition = "ID=" + ID;
            DataTable dtbl = db.LoadRecords();
            if (db.IsEmptyTable(dtbl)) return null;
            DataRow row = dtbl.Rows[0];
            DorehClass eb = new DorehClass();
            eb.Comment = row["Comment"].ToString();
            eb.DorehTypeId = Convert.ToInt64(row["DorehTypeId"].ToString());
            eb.SchoolId = Convert.ToInt64(row["SchoolId"].ToString());
            eb.FiscalYearId = Convert.ToInt64(row["FiscalYearId"].ToString());
            eb.DorehState = (DorehStates)Convert.ToInt32(row["DorehState"].ToString());
            eb.EndDate = Convert.ToInt64(row["EndDate"].ToString());
            eb.StudentCost  = Convert.ToInt64(row["StudentCost"].ToString());
            eb.ID = Convert.ToInt64(row["ID"].ToString());
            if (row["docId"] != null)
            {
                if (!row["docId"].ToString().Equals(""))
                {
                    eb.docId = Convert.ToInt64(row["docId"].ToString());
                }
            }
            
            
            eb.StartDate = Convert.ToInt64(row["StartDate"].ToString());

            db.ResetDB();
            db.TableName = "DorehStudents";
            db.SelectSql = "SELECT     DorehStudents.*,  " +
                "(SELECT SUM(Amount) AS Paymented FROM StudentShahriePaymented WHERE (DorehId=" + ID +")AND(StudentShahriePaymented.StudentID=DorehStudents.StudentId)) AS Paymented  "+
                "FROM         DorehStudents  WHERE     (DorehId = " + ID + ")";
            dtbl = db.LoadRecords();
            if (!db.IsEmptyTable(dtbl))
            {
                eb.students = new List<DorehStudentClass>();
                foreach (DataRow r in dtbl.Rows)
                {
                    eb.students.Add(
                        new DorehStudentClass()
                        {
                            Amount = Convert.ToInt64(r["Amount"].ToString()),
                            DorehId = Convert.ToInt64(r["DorehId"].ToString()),
                            Rebate = Convert.ToInt64(r["Rebate"].ToString()),
                            StudentId = Convert.ToInt64(r["StudentId"].ToString()),
                            ID = Convert.ToInt64(r["ID"].ToString()),
                            Paymented = 0
                            
                        });
                    if (r["Paymented"] != null)
                        if (!r["Paymented"].ToString().Equals(""))
                            eb.students[eb.students.Count - 1].Paymented = Convert.ToInt64(r["Paymented"].ToString());
                }
            }

            db.OrderBy = "";
            return eb;

        }

        /// <summary>
        /// Builds monthly figures from the employee's latest order only. The hourly part is hours
        /// per week × price per hour × 4.5 weeks. For example, 10 × 50,000 × 4.5 = 2,250,000. All
        /// ref outputs are reset to 0 first, so a missing order yields all zeros.
        /// </summary>
        public static void CalculateInturanceRelated(DataTable dtOtherPayment, EmployeeClass emp,ref long DailySalary, ref long MonthSalary, ref long MazayaAmount , ref long InsuranceIncluded, ref long AllSum)
        {
            DailySalary = 0;
            MonthSalary = 0;
            MazayaAmount = 0;
            InsuranceIncluded = 0;
            AllSum = 0;
            if (emp.LastHokm == null) return;
            MonthSalary = MonthSalary+(long)(emp.LastHokm.HoursPerWeek*emp.LastHokm.PricePerHour*4.5);
            if (STVariables.HoursSalaryHasInsurance)
            {
                InsuranceIncluded = InsuranceIncluded + (long)(emp.LastHokm.HoursPerWeek * emp.LastHokm.PricePerHour * 4.5) ;
            }
            AllSum = AllSum + (long)(emp.LastHokm.HoursPerWeek * emp.LastHokm.PricePerHour * 4.5); ;
            if (emp.LastHokm.Payments != null)
            {
                // Each order item is matched by ID against dtOtherPayment to read its flags. Items
                // with no matching row are skipped completely and count in no total. The break
                // stops after the first match, so duplicate IDs in the table add the item only
                // once.
                foreach (HokmItemClass item in emp.LastHokm.Payments)
                {
                    foreach (DataRow r in dtOtherPayment.Rows)
                    {
                        if (r["ID"].ToString().Equals(item.ID.ToString()))
                        {
                            if (r["HasInsurance"].ToString().Equals("1"))
                            {
                                InsuranceIncluded = InsuranceIncluded + item.Amount;
                            }
                            // Benefit-type items go into MazayaAmount, not MonthSalary, so they
                            // are left out of the daily rate below. They are still included in
                            // AllSum.
                            if (Convert.ToInt32(r["OtherPaymentType"].ToString()) == (int)OtherPaymentTypes.Mazaya)
                            {
                                MazayaAmount = MazayaAmount + item.Amount;
                            }
                            else
                            {
                                MonthSalary = MonthSalary+ item.Amount;
                            }
                            AllSum = AllSum + item.Amount;
                            break;
                        }
                    }

                   
                }
            }
            // A month is taken as 30 days whatever its real length, and integer division
            // truncates. For example, 2,250,000 / 30 = 75,000.
            DailySalary = MonthSalary / 30;
        }
        /// <summary>
        /// Returns the summed assignment amount for the month, or 0. PricePerHour is a SUM across
        /// the employee's assignments, so with two assignments it is the total of both rates, not
        /// an average.
        /// </summary>
        public static long GetEmployeeEblagh(DBAccess db , int MonthNo, long EmployeeId  , ref long PricePerHour , ref long HoursCount)
        {
            PricePerHour = 0;
            HoursCount = 0;
            db.OrderBy = "";
            db.Condition = "";
            db.SelectSql = "SELECT Sum(EblaghHours.Amount) AS SumOfAmount, Sum(Eblagh.PricePerHour) AS PricePerHour, Sum(EblaghHours.HoursCount) AS HoursCount  " +
                "FROM EblaghHours INNER JOIN Eblagh ON Eblagh.ID = EblaghHours.EblaghId  " +
                "WHERE (Eblagh.EmployeeId=" + EmployeeId + ")   " +
                "AND (EblaghHours.FiscalYearId=" + STVariables.FiscalYearId + ")   " +
                "AND (EblaghHours.MonthNo=" + MonthNo + ") ";
            DataTable dt = db.LoadRecords();
            if (!db.IsEmptyTable(dt))
            {
                if (dt.Rows[0]["SumOfAmount"] != null)
                {
                    // SUM over no rows returns a single row with empty values. Testing SumOfAmount
                    // for an empty string is what tells "no assignment hours" apart from a real
                    // amount.
                    if (!dt.Rows[0]["SumOfAmount"].ToString().Equals(""))
                    {
                        HoursCount = Convert.ToInt64(dt.Rows[0]["HoursCount"].ToString());
                        PricePerHour = Convert.ToInt64(dt.Rows[0]["PricePerHour"].ToString());
                        return Convert.ToInt64(dt.Rows[0]["SumOfAmount"].ToString());
                    
                    }
                }
            }

            return 0;
        
        }

        public static long GetEmployeeMaliat(DBAccess db, int MonthNo, long EmployeeId)
        {
            db.OrderBy = "";
            db.Condition = "";
            string cond = "(EmployeeId=" + EmployeeId + ") AND(FiscalYearId=" + STVariables.FiscalYearId + ") AND(MonthNo=" + MonthNo + ")";
            string sql = "SELECT * FROM EmployeeMaliat WHERE " + cond;
            db.SelectSql = sql;
            DataTable dt = db.LoadRecords();
            if (!db.IsEmptyTable(dt))
            {
                return Convert.ToInt64(dt.Rows[0]["Amount"].ToString());
            }
            return 0;

        }
        public static long GetEmployeeInsurance(DBAccess db , int MonthNo, long EmployeeId)
        {
            db.OrderBy = "";
            db.Condition = "";
            string cond = "(EmployeeId=" + EmployeeId + ") AND(FiscalYearId=" + STVariables.FiscalYearId + ") AND(MonthNo=" + MonthNo + ")";
            string sql = "SELECT InsurancePaymentedEmployees.Amount, InsurancePaymentedEmployees.SchoolAmount  " +
                "FROM InsurancePaymented INNER JOIN InsurancePaymentedEmployees ON  " +
                "InsurancePaymented.ID = InsurancePaymentedEmployees.InsurancePaymentedId  " +
                "WHERE " + cond;
            db.SelectSql = sql;
            DataTable dt = db.LoadRecords();
            if (!db.IsEmptyTable(dt))
            {
                return Convert.ToInt64(dt.Rows[0]["Amount"].ToString());
            }
            return 0;
        }
        public static long GetEmployeeSchoolInsurance(DBAccess db, int MonthNo, long EmployeeId)
        {
            db.OrderBy = "";
            db.Condition = "";
            string cond = "(EmployeeId=" + EmployeeId + ") AND(FiscalYearId=" + STVariables.FiscalYearId + ") AND(MonthNo=" + MonthNo + ")";
            string sql = "SELECT InsurancePaymentedEmployees.Amount, InsurancePaymentedEmployees.SchoolAmount  " +
                "FROM InsurancePaymented INNER JOIN InsurancePaymentedEmployees ON  " +
                "InsurancePaymented.ID = InsurancePaymentedEmployees.InsurancePaymentedId  " +
                "WHERE " + cond;
            db.SelectSql = sql;
            DataTable dt = db.LoadRecords();
            if (!db.IsEmptyTable(dt))
            {
                return Convert.ToInt64(dt.Rows[0]["SchoolAmount"].ToString());
            }
            return 0;
        }
        /// <summary>
        /// Loans granted within the month are found by comparing PayDate against the month's first
        /// and last dates. These come from GetMonthStartDate and GetMonthEndDate, so the calendar
        /// year is inferred from the fiscal year start.
        /// </summary>
        public static long GetEmployeeVamPaymented(DBAccess db, int MonthNo, long EmployeeId)
        {
            db.OrderBy = "";
            db.Condition = "";
            string cond = "(EmployeeId=" + EmployeeId + ") " +
                "AND(PayDate>=" + GetMonthStartDate(MonthNo) + ") " +
                "AND(PayDate<=" + GetMonthEndDate(MonthNo)+ ")";
            string sql = "SELECT SUM(Vams.Amount)AS Amount FROM Vams  " +
                "WHERE " + cond;
            db.SelectSql = sql;
            DataTable dt = db.LoadRecords();
            if (!db.IsEmptyTable(dt))
            {
                DataRow row = dt.Rows[0];
                if (row["Amount"] != null)
                    if (!row["Amount"].ToString().Equals(""))
                        return Convert.ToInt64(row["Amount"].ToString());
            }
            return 0;
        }
        public static long GetEmployeeGhestPaymented(DBAccess db, int MonthNo, long EmployeeId)
        {
            db.OrderBy = "";
            db.Condition = "";
            string cond = "(EmployeeId=" + EmployeeId + ") " +
                "AND(VamGhest.PayDate>=" + GetMonthStartDate(MonthNo) + ") " +
                "AND(VamGhest.PayDate<=" + GetMonthEndDate(MonthNo) + ")";
            string sql = "SELECT SUM(VamGhest.Amount)AS Amount FROM Vams INNER JOIN VamGhest ON Vams.ID=VamGhest.VamId " +
                "WHERE " + cond;
            db.SelectSql = sql;
            DataTable dt = db.LoadRecords();
            if (!db.IsEmptyTable(dt))
            {
                DataRow row = dt.Rows[0];
                if (row["Amount"] != null)
                    if (!row["Amount"].ToString().Equals(""))
                        return Convert.ToInt64(row["Amount"].ToString());
            }
            return 0;
        }
        /// <summary>
        /// Sums the instalment still due this month across the employee's uncollected loans that
        /// are repaid with salary. Each loan contributes its fixed instalment, or only what is left
        /// if that is smaller.
        /// </summary>
        public static long GetEmployeeGhestAmount(DBAccess db, int MonthNo, long EmployeeId)
        {
            db.OrderBy = "";
            db.Condition = "";

            string cond = ""; ;
            string OuterSTR = " Left OUTER JOIN ";
            // These two database types use the shorter LEFT JOIN wording. A loan with no
            // instalments yet still appears, with an empty Vosool, which is read as 0.
            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
            {
                OuterSTR = " Left JOIN ";
            }
            string sql = "SELECT Vams.EmployeeId, Vams.IsGhestWithSalary, Vams.Amount, Vams.Ghest, Sum(VamGhest.Amount) AS Vosool  " +
				"FROM Vams " + OuterSTR + " VamGhest ON Vams.ID = VamGhest.VamId  " +
                "WHERE (Vams.EmployeeId=" + EmployeeId + ") AND(Vams.VamState<>" + (int)VamStates.Finished + ")AND (Vams.IsGhestWithSalary=1) AND (Vams.Ghest>0) " +
				"GROUP BY Vams.EmployeeId, Vams.IsGhestWithSalary, Vams.Amount, Vams.Ghest ";
            db.SelectSql = sql;
            DataTable dt = db.LoadRecords();
            long res = 0;
            if (!db.IsEmptyTable(dt))
            {
                foreach (DataRow row in dt.Rows)
                {
                    long amount = Convert.ToInt64(row["Amount"].ToString());
                    long ghest = Convert.ToInt64(row["Ghest"].ToString());
                    long vosool = 0;
                    if (row["Vosool"] != null)
                        if (!row["Vosool"].ToString().Equals(""))
                            vosool = Convert.ToInt64(row["Vosool"].ToString());
                    // Example: loan 1,000,000, instalment 300,000, already collected 800,000.
                    // Since 300,000 + 800,000 exceeds 1,000,000, only the remaining 200,000 is
                    // added.
                    if (ghest + vosool <= amount)
                    {
                        res = res + ghest;
                    }
                    else
                    {
                        res += amount - vosool;
                    }
                }
            }
            return res;
        }
        /// <summary>
        /// Total outstanding across every uncollected loan: amount minus what has been collected,
        /// summed. Unlike GetEmployeeGhestAmount, this is not limited to loans repaid with salary.
        /// </summary>
        public static long GetEmployeeVamRemain(DBAccess db, long EmployeeId)
        {
            db.OrderBy = "";
            db.Condition = "";

            string cond = ""; ;
            string OuterSTR = " Left OUTER JOIN ";
            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.Access ||
                ConnectionSetting.CurrentDatabaseType == DatabaseType.Access2010)
            {
                OuterSTR = " Left JOIN ";
            }
            string sql = "SELECT Vams.EmployeeId,  Vams.Amount, Sum(VamGhest.Amount) AS Vosool  " +
				"FROM Vams " + OuterSTR + " VamGhest ON Vams.ID = VamGhest.VamId  " +
                "WHERE (Vams.EmployeeId=" + EmployeeId + ") AND(Vams.VamState<>" + (int)VamStates.Finished + ") " +
				"GROUP BY Vams.EmployeeId,  Vams.Amount ";
            db.SelectSql = sql;
            DataTable dt = db.LoadRecords();
            long res = 0;
            if (!db.IsEmptyTable(dt))
            {
                foreach (DataRow row in dt.Rows)
                {
                    long amount = Convert.ToInt64(row["Amount"].ToString());
                    long vosool = 0;
                    if (row["Vosool"] != null)
                        if (!row["Vosool"].ToString().Equals(""))
                            vosool = Convert.ToInt64(row["Vosool"].ToString());
                    res = res + amount - vosool;
                }
            }
            return res;
        }
        /// <summary>
        /// Returns a record with only EmployeeId and MonthNO set when no hourly salary exists for
        /// the month. Otherwise AmountPerHour is the price per hour from the latest order whose
        /// AfterDate is on or before the month's end.
        /// </summary>
        public static EmployeeHoursClass GetEmployeeHours(DBAccess db, int MonthNo, long EmployeeId)
        {
            EmployeeHoursClass res = new EmployeeHoursClass();
            res.EmployeeId = EmployeeId;
            res.MonthNO = MonthNo;
            db.OrderBy = "";
            db.Condition = "";
            string cond = "(EmployeeId=" + EmployeeId + ") AND(FiscalYearId=" + STVariables.FiscalYearId + ") AND(MonthNo=" + MonthNo + ")";
            string sql = "SELECT * FROM EmployeeHoursSalary WHERE " + cond;
            db.SelectSql = sql;
            DataTable dt = db.LoadRecords();
            if (!db.IsEmptyTable(dt))
            {
                res.Amount = Convert.ToInt64(dt.Rows[0]["HoursSalary"].ToString());
                res.Count = Convert.ToInt32(dt.Rows[0]["HoursCount"].ToString());
                db.ResetDB();
                db.TableName = "EmployeeHokms";
                db.Condition = "(EmployeeId=" + EmployeeId + ")AND(AfterDate<=" + CF.GetMonthEndDate(MonthNo) + ")";
                db.OrderBy = "AfterDate DESC";
                res.AmountPerHour = db.GetValueAsLong("PricePerHour");

            }

            return res;
            
        }

        public static List<EmployeeOtherPaymentClass> GetEmployeeOtherPayments(DBAccess db, int MonthNo, long EmployeeId)
        {
            List<EmployeeOtherPaymentClass> res = new List<EmployeeOtherPaymentClass>();
            db.OrderBy = "";
            db.Condition = "";
            string cond = "(EmployeeId=" + EmployeeId + ") AND(FiscalYearId=" + STVariables.FiscalYearId + ") AND(MonthNo=" + MonthNo + ")";
            string sql = "SELECT OtherPayment.ID AS OtherPayment_ID, OtherPayment.Title, OtherPayment.OtherPaymentType, OtherPayment.AccountId, EmployeeOtherPayment.*  " +
                "FROM OtherPayment INNER JOIN EmployeeOtherPayment ON OtherPayment.ID = EmployeeOtherPayment.OtherPaymentId WHERE " + cond;
            db.SelectSql = sql;
            DataTable dt = db.LoadRecords();
            if (!db.IsEmptyTable(dt))
            {
                EmployeeOtherPaymentClass item;
                foreach (DataRow row in dt.Rows)
                {
                    item = new EmployeeOtherPaymentClass();
                    item.AccountId = Convert.ToInt64(row["AccountId"].ToString());
                    item.Amount = Convert.ToInt64(row["Amount"].ToString());
                    item.EmployeeId = EmployeeId;
                    item.ID = Convert.ToInt64(row["OtherPayment_ID"].ToString());
                    item.MonthNo = MonthNo;
                    item.Title = row["Title"].ToString();
                    item.OtherPaymentType = (OtherPaymentTypes)Convert.ToInt32(row["OtherPaymentType"].ToString());
                    res.Add(item);

                }
            }
            return res;

        }

        public static List<EmployeeOtherReduceClass> GetEmployeeOtherReduces(DBAccess db, int MonthNo, long EmployeeId)
        {
            List<EmployeeOtherReduceClass> res = new List<EmployeeOtherReduceClass>();
            db.OrderBy = "";
            db.Condition = "";
            string cond = "(EmployeeId=" + EmployeeId + ") AND(FiscalYearId=" + STVariables.FiscalYearId + ") AND(MonthNo=" + MonthNo + ")";
            string sql = "SELECT OtherReduce.ID AS OtherReduce_ID, OtherReduce.Title, OtherReduce.AccountId, EmployeeOtherReduce.*  " +
                "FROM OtherReduce INNER JOIN EmployeeOtherReduce ON OtherReduce.ID = EmployeeOtherReduce.OtherReduceId WHERE " + cond;
            db.SelectSql = sql;
            DataTable dt = db.LoadRecords();
            if (!db.IsEmptyTable(dt))
            {
                EmployeeOtherReduceClass item;
                foreach (DataRow row in dt.Rows)
                {
                    item = new EmployeeOtherReduceClass();
                    item.AccountId = Convert.ToInt64(row["AccountId"].ToString());
                    item.Amount = Convert.ToInt64(row["Amount"].ToString());
                    item.EmployeeId = EmployeeId;
                    item.ID = Convert.ToInt64(row["OtherReduce_ID"].ToString());
                    item.MonthNo = MonthNo;
                    item.Title = row["Title"].ToString();
                    res.Add(item);

                }
            }
            return res;

        }

        public static List<EmployeeMonthPaymentedClass> GetEmployeePayments(DBAccess db , int MonthNo, long EmployeeId)
        {
            List<EmployeeMonthPaymentedClass> res = new List<EmployeeMonthPaymentedClass>();
            db.OrderBy = "";
            db.Condition = "";
            string cond = "(EmployeeId=" + EmployeeId + ") AND(FiscalYearId=" + STVariables.FiscalYearId + ") AND(MonthNo=" + MonthNo + ")";
            string sql = "SELECT * FROM EmployeePayments WHERE " + cond + " ORDER BY PayDate";
            db.SelectSql = sql;
            DataTable dt = db.LoadRecords();
            if (!db.IsEmptyTable(dt))
            {
                EmployeeMonthPaymentedClass item;
                foreach (DataRow row in dt.Rows)
                {
                    item = new EmployeeMonthPaymentedClass();
                    item.EmployeeId = EmployeeId;
                    item.MonthNo = MonthNo;
                    item.Amount = Convert.ToInt64(row["Amount"].ToString());
                    item.PayDate = Convert.ToInt64(row["PayDate"].ToString());
                    item.PayType = (PaymentTypes)Convert.ToInt32(row["PayType"].ToString());
                    if (row["BankAccountId"] != null)
                        if (!row["BankAccountId"].ToString().Equals(""))
                            item.BankAccountId = Convert.ToInt64(row["BankAccountId"].ToString());
                    if (row["ChequeSerial"] != null)
                        if (!row["ChequeSerial"].ToString().Equals(""))
                            item.ChequeSerial = Convert.ToInt64(row["ChequeSerial"].ToString());
                    if (row["FishNo"] != null) item.FishNo = row["FishNo"].ToString();
                    item.ID = Convert.ToInt64(row["ID"].ToString());
                    item.Comment = row["Comment"].ToString();
                    res.Add(item);

                }
            }
            return res;
           
        }
        /// <summary>
        /// Collects everything about one employee for one month of the current fiscal year. Amount
        /// is gross: the hourly salary, plus assignment pay, plus every other payment. Reduce and
        /// Payment are summed separately, and the net is left for callers to derive.
        /// </summary>
        public static EmployeeMonthMaliClass GetEmployeeMonthMali(DBAccess db  , int MonthNo, long EmployeeId)
        {
            EmployeeMonthMaliClass res = new EmployeeMonthMaliClass();
            res.EmployeeId = EmployeeId;
            res.MonthNO = MonthNo;
            res.hours = GetEmployeeHours(db ,MonthNo, EmployeeId);
            res.OtherPayments = GetEmployeeOtherPayments(db , MonthNo, EmployeeId);
            res.OtherReduces = GetEmployeeOtherReduces(db, MonthNo, EmployeeId);
            res.Payments= GetEmployeePayments(db, MonthNo, EmployeeId); 
            // The ref arguments receive the summed assignment price per hour and the hours count.
            // Both stay 0 when the employee has no assignment hours that month.
            res.Eblagh = GetEmployeeEblagh(db , MonthNo,EmployeeId, ref res.EblaghPricePerHour ,ref res.HoursCount   );
            res.Maliat = GetEmployeeMaliat(db, MonthNo, EmployeeId);
            res.Insurance = GetEmployeeInsurance(db, MonthNo, EmployeeId);
            res.SchoolInsurance = GetEmployeeSchoolInsurance(db, MonthNo, EmployeeId);
            res.Amount = res.hours.Amount+res.Eblagh;
            res.Reduce = 0;
            res.Payment = 0;
            foreach (EmployeeOtherPaymentClass item in res.OtherPayments)
            {
                res.Amount = res.Amount + item.Amount;
            }
            foreach (EmployeeOtherReduceClass item in res.OtherReduces)
            {
                res.Reduce = res.Reduce + item.Amount;
            }
            foreach (EmployeeMonthPaymentedClass item in res.Payments)
            {
                res.Payment = res.Payment + item.Amount;
            }
            res.VamPaymented = GetEmployeeVamPaymented(db, MonthNo, EmployeeId); 
            res.GhestPaymented = GetEmployeeGhestPaymented(db, MonthNo, EmployeeId); 
            res.GhestAmount = GetEmployeeGhestAmount(db, MonthNo, EmployeeId); 

            db.OrderBy = "";
            db.Condition = "";
            string cond = "(FiscalYearId=" + STVariables.FiscalYearId + ") AND(MonthNo=" + MonthNo + ")";
            string sql = "SELECT * FROM EmployeeSalary WHERE " + cond;
            db.SelectSql = sql;
            DataTable dt = db.LoadRecords();
            // SetDate comes from the first salary record for the month. That record is not
            // filtered by employee, so it is the month's salary-setting date for everyone.
            if (!db.IsEmptyTable(dt))
            {
                res.SetDate = Convert.ToInt64(dt.Rows[0]["SetDate"].ToString());
            }

            cond = "(EmployeeId=" + EmployeeId + ") AND(FiscalYearId=" + STVariables.FiscalYearId + ") AND(MonthNo=" + MonthNo + ")";
            sql = "SELECT EmployeeSalaryPaymented.PayDate  " +
                "FROM EmployeeSalaryPaymented INNER JOIN EmployeeSalaryEmployees  " +
                "ON EmployeeSalaryPaymented.ID = EmployeeSalaryEmployees.EmployeeSalaryPaymentedId   " +
                "WHERE " + cond;
            db.SelectSql = sql;
            dt = db.LoadRecords();
            // The month counts as paid only if a salary payout row links this employee to the
            // month. PayDate is taken from the first such row.
            if (!db.IsEmptyTable(dt))
            {
                res.IsPaymented = true;
                res.PayDate =  Convert.ToInt64(dt.Rows[0]["PayDate"].ToString());
            }
            return res;
 
        }
        /// <summary>
        /// Adds up the twelve months of the current fiscal year, fetching each month independently.
        /// VamRemain covers all uncollected loans, not only this year's.
        /// </summary>
        public static EmployeeMaliClass GetEmployeeMaliDetail(DBAccess db, long EmployeeId)
        {
            EmployeeMaliClass res = new EmployeeMaliClass();
            res.Amount = 0;
            res.EmployeeId = EmployeeId;
            res.Insurance = 0;
            res.Maliat = 0;
            res.Payment = 0;
            res.Reduce = 0;
            res.detail = new List<EmployeeMonthMaliClass>();
            res.GhestPaymented = 0;
            res.VamRemain = GetEmployeeVamRemain(db, EmployeeId);
            for (int i = 1; i <= 12; i++)
            {
                
                EmployeeMonthMaliClass em = GetEmployeeMonthMali(db, i, EmployeeId);
                res.Amount = res.Amount + em.Amount;
                res.Insurance = res.Insurance + em.Insurance;
				res.Maliat = res.Maliat + em.Maliat;
                if(em.IsPaymented)
                {
                    res.Payment = res.Payment + em.Amount - em.Insurance - em.Maliat - em.Reduce - em.Payment;
                }
                else
                {
                    res.Payment = res.Payment + em.Payment;
                }
                res.Reduce = res.Reduce + em.Reduce;
                res.GhestPaymented = res.GhestPaymented + em.GhestPaymented ;
                res.detail.Add(em); 
            }
            return res;
        }

        /// <summary>
        /// Net effect on the account from this month's tax documents: debits minus credits. Empty
        /// sums count as 0.
        /// </summary>
        public static long GetEmployeeMaliatInDocs(DBAccess db , long AccountID, int MonthNo)
        {
            db.OrderBy = "";
            db.Condition = "";
            string sql = "SELECT Sum(DocRows.Creditor) AS SumOfCreditor, Sum(DocRows.Debtor) AS SumOfDebtor  " +
                    "FROM (Docs INNER JOIN DocRows ON Docs.docID = DocRows.DocID)  " +
                    "INNER JOIN EmployeeMaliatDocs ON Docs.docID = EmployeeMaliatDocs.docId  " +
                    "WHERE (EmployeeMaliatDocs.FiscalYearId=" + STVariables.FiscalYearId + ")  " +
                    "AND (EmployeeMaliatDocs.MonthNo=" + MonthNo + ")  " +
                    "AND (DocRows.AccountID=" + AccountID + ") ";
            db.SelectSql = sql;
            DataTable dt = db.LoadRecords();
            long res = 0;
            if (!db.IsEmptyTable(dt))
            {
                DataRow row = dt.Rows[0];
                if (row["SumOfDebtor"] != null)
                {
                    if (!row["SumOfDebtor"].ToString().Equals(""))
                    {
                        res = res + Convert.ToInt64(row["SumOfDebtor"].ToString());
                    }
                }
                if (row["SumOfCreditor"] != null)
                {
                    if (!row["SumOfCreditor"].ToString().Equals(""))
                    {
                        res = res - Convert.ToInt64(row["SumOfCreditor"].ToString());
                    }
                }
            }
            return res;
        }
        public static long GetEmployeeInsuranceInDocs(DBAccess db, long AccountID, int MonthNo)
        {
            db.OrderBy = "";
            db.Condition = "";
            string sql = "SELECT Sum(DocRows.Creditor) AS SumOfCreditor, Sum(DocRows.Debtor) AS SumOfDebtor  " +
                    "FROM (Docs INNER JOIN DocRows ON Docs.docID = DocRows.DocID)  " +
                    "INNER JOIN EmployeeInsuranceDocs ON Docs.docID = EmployeeInsuranceDocs.docId  " +
                    "WHERE (EmployeeInsuranceDocs.FiscalYearId=" + STVariables.FiscalYearId + ")  " +
                    "AND (EmployeeInsuranceDocs.MonthNo=" + MonthNo + ")  " +
                    "AND (DocRows.AccountID=" + AccountID + ") ";
            db.SelectSql = sql;
            DataTable dt = db.LoadRecords();
            long res = 0;
            if (!db.IsEmptyTable(dt))
            {
                DataRow row = dt.Rows[0];
                if (row["SumOfDebtor"] != null)
                {
                    if (!row["SumOfDebtor"].ToString().Equals(""))
                    {
                        res = res + Convert.ToInt64(row["SumOfDebtor"].ToString());
                    }
                }
                if (row["SumOfCreditor"] != null)
                {
                    if (!row["SumOfCreditor"].ToString().Equals(""))
                    {
                        res = res - Convert.ToInt64(row["SumOfCreditor"].ToString());
                    }
                }
            }
            return res;
        }
        public static long GetInsuranceSchool(DBAccess db, int MonthNo)
        {
            db.OrderBy = "";
            db.Condition = "";
            string sql = "SELECT SUM(InsurancePaymentedEmployees.SchoolAmount) AS SchoolAmount  " +
                    "FROM InsurancePaymented INNER JOIN InsurancePaymentedEmployees ON  " +
                    "InsurancePaymented.ID = InsurancePaymentedEmployees.InsurancePaymentedId  " +
                    "WHERE (InsurancePaymented.MonthNo=" + MonthNo + ")  " +
                    "AND (InsurancePaymented.FiscalYearId=" + STVariables.FiscalYearId + ") ";
            db.SelectSql = sql;
            DataTable dt = db.LoadRecords();
            long res = 0;
            if (!db.IsEmptyTable(dt))
            {
                DataRow row = dt.Rows[0];
                if (row["SchoolAmount"] != null)
                {
                    if (!row["SchoolAmount"].ToString().Equals(""))
                    {
                        res = res + Convert.ToInt64(row["SchoolAmount"].ToString());
                    }
                }
                
            }
            return res;
        }
        /// <summary>
        /// Only the debit total of the school insurance documents is returned. The credit sum is
        /// read but not used.
        /// </summary>
        public static long GetInsuranceSchoolInDocs(DBAccess db, int MonthNo)
        {
            db.OrderBy = "";
            db.Condition = "";
            string sql = "SELECT Sum(Docs.CreditorSum) AS SumOfCreditor, Sum(Docs.DebtorSum) AS SumOfDebtor  " +
                    "FROM Docs INNER JOIN InsuranceSchoolDocs ON Docs.docID = InsuranceSchoolDocs.docId  " +
                    "WHERE (InsuranceSchoolDocs.FiscalYearId=" + STVariables.FiscalYearId + ")  " +
                    "AND (InsuranceSchoolDocs.MonthNo=" + MonthNo + ") ";
            db.SelectSql = sql;
            DataTable dt = db.LoadRecords();
            long res = 0;
            if (!db.IsEmptyTable(dt))
            {
                DataRow row = dt.Rows[0];
                if (row["SumOfDebtor"] != null)
                {
                    if (!row["SumOfDebtor"].ToString().Equals(""))
                    {
                        res = res + Convert.ToInt64(row["SumOfDebtor"].ToString());
                    }
                }
            }
            return res;
        }
        /// <summary>
        /// Builds an account statement across the months that have a salary record in the current
        /// fiscal year, in month order. Credits are what the school owes the employee (hourly pay,
        /// other payments, assignments, loan instalments repaid). The running total named insurance
        /// actually collects every debit (insurance, tax, deductions, payments, loans, salary
        /// paid). Each row shows the running balance.
        /// </summary>
        public static DataTable GetEmployeeBill(DBAccess db, long EmployeeId)
        {
            db.OrderBy = "";
            db.Condition = "";
            DataTable t = new DataTable("Data");
            t.Columns.Add("EmployeeId", typeof(long));
            t.Columns.Add("DocNo", typeof(long));
            t.Columns.Add("IssueDate", typeof(long));
            t.Columns.Add("DocTitle");
            t.Columns.Add("Debtor", typeof(long));
            t.Columns.Add("Creditor", typeof(long));
            t.Columns.Add("Remain", typeof(long));
            t.Columns.Add("State");
            DataRow r;
            int count = 0;
            long insurance = 0;
            long Creditor = 0;

            long remain = 0;
            db.TableName = "EmployeeSalary";
            db.Condition = "FiscalYearId=" + STVariables.FiscalYearId;
            db.OrderBy = "MonthNo";
            DataTable dtms = db.LoadRecords();
            db.OrderBy = "";
            db.Condition = "";
            foreach (DataRow row in dtms.Rows)
            {
                int month = Convert.ToInt32(row["MonthNo"].ToString());
                string mTitle = GetMonthName(month);
                EmployeeMonthMaliClass info = GetEmployeeMonthMali( db,  month, EmployeeId);

                if (info.hours.Amount > 0)
                {
                    r = t.NewRow();
                    count++;
                    r["DocNo"] = count;
                    r["DocTitle"] = "حق الزحمه ساعتي " + mTitle + " ماه [" + info.hours.Count + "]ساعت";
                    r["Debtor"] = 0;
                    r["Creditor"] = info.hours.Amount;
                    Creditor = Creditor + info.hours.Amount;
                    // Balance = debits − credits. A positive balance is labelled as debtor, a
                    // negative one as creditor, and zero as settled. Remain always stores the
                    // absolute value, so the sign lives only in the State text.
                    remain = insurance - Creditor;
                    if (remain > 0)
                    {
                        r["State"] = "بدهکار";
                    }
                    else if (remain < 0)
                    {
                        remain = remain * -1;
                        r["State"] = "بستانکار";
                    }
                    else
                    {
                        r["State"] = "تسويه";
                    }
                    r["Remain"] = remain;
                    r["IssueDate"] = info.SetDate;
                    t.Rows.Add(r);
                }

                if (info.OtherPayments != null)
                {
                    foreach (EmployeeOtherPaymentClass item in info.OtherPayments)
                    {
                        if (item.Amount > 0)
                        {
                            r = t.NewRow();
                            count++;
                            r["DocNo"] = count;
                            r["DocTitle"] = item.Title + " " + mTitle + " ماه";
                            r["Debtor"] = 0;
                            r["Creditor"] = item.Amount;
                            Creditor = Creditor + item.Amount;
                            remain = insurance - Creditor;
                            if (remain > 0)
                            {
                                r["State"] = "بدهکار";
                            }
                            else if (remain < 0)
                            {
                                remain = remain * -1;
                                r["State"] = "بستانکار";
                            }
                            else
                            {
                                r["State"] = "تسويه";
                            }
                            r["Remain"] = remain;
                            r["IssueDate"] = info.SetDate;
                            t.Rows.Add(r);
                        }
                    }
                
				}
                if (info.Eblagh > 0)
                {
                    r = t.NewRow();
                    count++;
                    r["DocNo"] = count;
                    r["DocTitle"] = "ساير ابلاغ ها " + mTitle + " ماه [" + info.hours.Count + "]ساعت";
                    r["Debtor"] = 0;
                    r["Creditor"] = info.Eblagh;
                    Creditor = Creditor + info.Eblagh;
                    remain = insurance - Creditor;
                    if (remain > 0)
                    {
                        r["State"] = "بدهکار";
                    }
                    else if (remain < 0)
                    {
                        remain = remain * -1;
                        r["State"] = "بستانکار";
                    }
                    else
                    {
                        r["State"] = "تسويه";
                    }
                    r["Remain"] = remain;
                    r["IssueDate"] = info.SetDate;
                    t.Rows.Add(r);
                }

                if (info.Insurance > 0)
                {
                    r = t.NewRow();
                    count++;
                    r["DocNo"] = count;
                    r["DocTitle"] = "بيمه " + mTitle + " ماه";
                    r["Debtor"] = info.Insurance;
                    r["Creditor"] = 0;
                    insurance = insurance + info.Insurance;
                    remain = insurance - Creditor;
                    if (remain > 0)
                    {
                        r["State"] = "بدهکار";
                    }
                    else if (remain < 0)
                    {
                        remain = remain * -1;
                        r["State"] = "بستانکار";
                    }
                    else
                    {
                        r["State"] = "تسويه";
                    }
                    r["Remain"] = remain;
                    r["IssueDate"] = info.SetDate;
                    t.Rows.Add(r);
                }
                if (info.Maliat > 0)
                {
                    r = t.NewRow();
                    count++;
                    r["DocNo"] = count;
                    r["DocTitle"] = "ماليات " + mTitle + " ماه";
                    r["Debtor"] = info.Maliat;
                    r["Creditor"] = 0;
                    insurance = insurance + info.Maliat;
                    remain = insurance - Creditor;
                    if (remain > 0)
                    {
                        r["State"] = "بدهکار";
                    }
                    else if (remain < 0)
                    {
                        remain = remain * -1;
                        r["State"] = "بستانکار";
                    }
                    else
                    {
                        r["State"] = "تسويه";
                    }
                    r["Remain"] = remain;
                    r["IssueDate"] = info.SetDate;
                    t.Rows.Add(r);
                }

                if (info.OtherReduces != null)
                {
                    foreach (EmployeeOtherReduceClass item in info.OtherReduces)
                    {
                        if (item.Amount > 0)
                        {
                            r = t.NewRow();
                            count++;
                            r["DocNo"] = count;
                            r["DocTitle"] = item.Title + " " + mTitle + " ماه";
                            r["Debtor"] = item.Amount;
                            r["Creditor"] = 0;
                            insurance = insurance + item.Amount;
                            remain = insurance - Creditor;
                            if (remain > 0)
                            {
                                r["State"] = "بدهکار";
                            }
                            else if (remain < 0)
                            {
                                remain = remain * -1;
                                r["State"] = "بستانکار";
                            }
                            else
                            {
                                r["State"] = "تسويه";
                            }
                            r["Remain"] = remain;
                            r["IssueDate"] = info.SetDate;
                            t.Rows.Add(r);
                        }
                    }

                }
                if (info.Payments != null)
                {
                    foreach (EmployeeMonthPaymentedClass item in info.Payments)
                    {
                        r = t.NewRow();
                        count++;
                        r["DocNo"] = count;
                        if (item.PayType == PaymentTypes.Cheque)
                        {
                            r["DocTitle"] = "پرداخت با چک شماره " + item.ChequeSerial + "-" + item.Comment;
                        }
                        else if (item.PayType == PaymentTypes.NaghdiSandoogh)
                        {
                            r["DocTitle"] = "پرداخت نقدي -" + item.Comment;
                        }
                        else if (item.PayType == PaymentTypes.NaghdiTankhah)
                        {
                            r["DocTitle"] = "پرداخت نقدي -" + item.Comment;
                        }
                        if (!item.FishNo.Equals(""))
                        {
                            r["DocTitle"] = r["DocTitle"].ToString() + "-واريز به حساب";
                        }
                        r["Debtor"] = item.Amount;
                        r["Creditor"] = 0;
                        insurance = insurance + item.Amount;
                        remain = insurance - Creditor;
                        if (remain > 0)
                        {
                            r["State"] = "بدهکار";
                        }
                        else if (remain < 0)
                        {
                            remain = remain * -1;
                            r["State"] = "بستانکار";
                        }
                        else
                        {
                            r["State"] = "تسويه";
                        }
                        r["Remain"] = remain;
                        r["IssueDate"] = item.PayDate;
                        t.Rows.Add(r);

                    }

                }
                if (info.VamPaymented > 0)
                {
                    r = t.NewRow();
                    count++;
                    r["DocNo"] = count;
                    r["DocTitle"] = "دريافت وام";
                    r["Debtor"] = info.VamPaymented;
                    r["Creditor"] = 0;
                    insurance = insurance + info.VamPaymented;
                    remain = insurance - Creditor;
                    if (remain > 0)
                    {
                        r["State"] = "بدهکار";
                    }
                    else if (remain < 0)
                    {
                        remain = remain * -1;
                        r["State"] = "بستانکار";
                    }
                    else
                    {
                        r["State"] = "تسويه";
                    }
                    r["Remain"] = remain;
                    r["IssueDate"] = info.SetDate;
                    t.Rows.Add(r);
                }
                if (info.GhestPaymented > 0)
                {
                    r = t.NewRow();
                    count++;
                    r["DocNo"] = count;
                    r["DocTitle"] = "پرداخت قسط وام";
                    r["Debtor"] = 0;
                    r["Creditor"] = info.GhestPaymented;
                    Creditor = Creditor + info.GhestPaymented;
                    remain = insurance - Creditor;
                    if (remain > 0)
                    {
                        r["State"] = "بدهکار";
                    }
                    else if (remain < 0)
                    {
                        remain = remain * -1;
                        r["State"] = "بستانکار";
                    }
                    else
                    {
                        r["State"] = "تسويه";
                    }
                    r["Remain"] = remain;
                    r["IssueDate"] = info.SetDate;
                    t.Rows.Add(r);
                }
                if (info.IsPaymented)
                {
                    r = t.NewRow();
                    count++;
                    r["DocNo"] = count;
                    r["DocTitle"] = "پرداخت حقوق " + mTitle + " ماه";
                    // The salary payout row debits the net amount: gross minus insurance, tax,
                    // deductions and payments already made that month. This closes the month's
                    // credit.
                    r["Debtor"] = info.Amount - info.Insurance - info.Maliat - info.Reduce - info.Payment;
                    r["Creditor"] = 0;
                    insurance = insurance + info.Amount - info.Insurance - info.Maliat - info.Reduce - info.Payment;
                    remain = insurance - Creditor;
                    if (remain > 0)
                    {
                        r["State"] = "بدهکار";
                    }
                    else if (remain < 0)
                    {
                        remain = remain * -1;
                        r["State"] = "بستانکار";
                    }
                    else
                    {
                        r["State"] = "تسويه";
                    }
                    r["Remain"] = remain;
                    r["IssueDate"] = info.PayDate;
                    t.Rows.Add(r);
                }

            }



            // The grand-total row appears only when both the debit and credit totals are positive.
            // A statement with credits only, or debits only, gets no total row. DocNo 0 and
            // IssueDate 0 mark this row.
            if (insurance > 0 && Creditor > 0)
            {
                r = t.NewRow();
                r["DocNo"] = 0;
                r["DocTitle"] = "جمع کل : ";
                r["Debtor"] = insurance;
                r["Creditor"] = Creditor;
                remain = insurance - Creditor;
                if (remain > 0)
                {
                    r["State"] = "بدهکار";
                }
                else if (remain < 0)
                {
                    remain = remain * -1;
                    r["State"] = "بستانکار";
                }
                else
                {
                    r["State"] = "تسويه";
                }
                r["Remain"] = remain;
                r["IssueDate"] = 0;
                t.Rows.Add(r);
            }
            // EmployeeId is filled in last for every row, including the total row, so the table
            // can be merged with other employees' statements.
            foreach(DataRow row in t.Rows)
            {
                row["EmployeeId"] = EmployeeId;
            }
            return t;
            
        }


        public static bool IsSalarySet(long MonthNo)
        {
            DBAccess db = DBAccess.GetDB("EmployeeSalary");
            db.Condition = "(FiscalYearId=" + STVariables.FiscalYearId + ")AND(MonthNo=" + MonthNo + ")";
            bool res = db.GetCount() > 0;
            db.DisConnect();
            return res;
        }
        /// <summary>
        /// Next month to set salary for: one past the highest month already set, starting at 1.
        /// After month 12 it wraps back to 1.
        /// </summary>
        public static int GetLatestMonth()
        {
            DBAccess db = DBAccess.GetDB("EmployeeSalary");
            db.Condition = "FiscalYearId=" + STVariables.FiscalYearId;
            db.OrderBy = "MonthNo DESC";
            DataTable dt = db.LoadRecords();
            int res = 1;
            if (!db.IsEmptyTable(dt))
            {
                res = db.GetValueAsInt("MonthNo") + 1;
            }
            if (res == 13) res = 1;
            db.DisConnect();
            return res;
        }
        /// <summary>
        /// A fiscal year counts as closed once a closing document exists. The N prefix is used for
        /// Unicode literals on SQL Server and MySQL.
        /// </summary>
        public static bool isFiscalYearClosed(DBAccess db, long fiscalYearId)
        {
            string docType = "LastDoc";  
            db.ResetDB();
            db.TableName = "Docs";
            if (ConnectionSetting.CurrentDatabaseType == DatabaseType.SqlServer || ConnectionSetting.CurrentDatabaseType == DatabaseType.SQLExpress)
            {
                db.Condition = "(DocType=N'" + docType + "')and(fiscalYearId=" + fiscalYearId.ToString() + ")";
            }
            else
            {
                db.Condition = "(DocType='" + docType + "')and(fiscalYearId=" + fiscalYearId.ToString() + ")";
            }
            bool ret = db.GetCount() > 0;
            return ret;
        }
        public static int GetFiscalYearId(Commons.DBAccess db,long InDate)
        {
            return STYear.GetFiscalYearId(db, InDate);
        }
        public static int GetEduYearId( long InDate)
        {
            return STYear.GetEduYearId(InDate);
        }
        public static Int64 GetEduYearStartDate(Int64 EduYearId)
        {
            return STYear.GetEduYearStartDate(EduYearId);
        }
        public static Int64 GetEduYearEndDate(Int64 EduYearId)
        {
            return STYear.GetEduYearEndDate(EduYearId);
        }
        public static Int64 GetFiscalYearStartDate(Commons.DBAccess db,Int64 fiscalYearId)
        {
            return STYear.GetFiscalYearStartDate(db, fiscalYearId);
        }
        public static Int64 GetFiscalYearStartDate(Int64 fiscalYearId)
        {
            return STYear.GetFiscalYearStartDate(fiscalYearId);
        }
        public static Int64 GetFiscalYearEndDate(Int64 fiscalYearId)
        {
            return STYear.GetFiscalYearEndDate(fiscalYearId);
        }
        public static string GetFiscalYearTitle(Int64 fiscalYearId)
        {
            return STYear.GetFiscalYearTitle(fiscalYearId);
        }
        public static Int32 GetPreFiscalYearId(Int32 fiscalYearId)
        {
            return STYear.GetPreFiscalYearId(fiscalYearId);
        }
        public static Int32 GetNextFiscalYearId(Int32 fiscalYearId)
        {
            return STYear.GetNextFiscalYearId(fiscalYearId);
        }
        public static void CalcPreMonth(ref Int32 MonthNo, ref Int64 FiscalYearId)
        {
            STYear.CalcPreMonth(ref MonthNo, ref FiscalYearId);
        }

        byte[] EncryptTextToMemory(string data, byte[] key, byte[] iv)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            CryptoStream cs = new CryptoStream(ms,
               new DESCryptoServiceProvider().CreateEncryptor(key, iv),
               CryptoStreamMode.Write);

            // Convert the passed string to a byte array.
            Byte[] toEncrypt = new UnicodeEncoding().GetBytes(data);

            // Write the byte array to the crypto stream and flush it.
            cs.Write(toEncrypt, 0, toEncrypt.Length);
            cs.FlushFinalBlock();

            // Get an array of bytes from the 
            // MemoryStream that holds the 
            // encrypted data.
            byte[] ret = ms.ToArray();

            // Close the streams.
            cs.Close();
            ms.Close();

            return ret;
        }
        /// <summary>
        /// Returns null or empty input unchanged. privateKey must have at least 16 characters: the
        /// first 8 are the DES key and the next 8 the IV.
        /// </summary>
        public string Encrypt(string plainTxt, string privateKey)
        {
            if (string.IsNullOrEmpty(plainTxt))
            {
                return plainTxt;
            }

            DESCryptoServiceProvider dEsp = new DESCryptoServiceProvider();
            dEsp.Key = new ASCIIEncoding().GetBytes(privateKey.Substring(0, 8));
            dEsp.IV = new ASCIIEncoding().GetBytes(privateKey.Substring(8, 8));

            byte[] encStr = EncryptTextToMemory(plainTxt, dEsp.Key, dEsp.IV);

            // The Base64 text encodes the UTF-16 bytes of the input, so decryption has to decode
            // with the same encoding.
            string encrypt = Convert.ToBase64String(encStr);

            return encrypt;

        }
        public string Encrypt(string plainTxt)
        {
            return Encrypt(plainTxt, GetProtalPrivateKey());
        }
        public string GetProtalSchoolCode(long SchoolId)
        {
            return Encrypt(SchoolId.ToString());
        }
        public string GetProtalFrom()
        {
            return "PORTAL_APP_ID";

        }
        public string GetProtalPrivateKey()
        {
            return "PLACEHOLDERKEY16";

        }
        /// <summary>
        /// Uses the same year thresholds as GetMaliatAmount, and each value equals the first step
        /// of that year's table, which is taxed at 0%. Keep the two methods in step when a year is
        /// added.
        /// </summary>
        public static long GetMaximumnSalaryWithoutMaliat()
        {
            // The start date is re-read and re-parsed for each branch. Its first four characters
            // must be the year, so the stored date has to be in yyyymmdd form.
            if (Convert.ToInt64(GetFiscalYearStartDate(STVariables.FiscalYearId).ToString().Substring(0, 4)) <= 1390)
            {
                return 4833333;
            }
            else if (Convert.ToInt64(GetFiscalYearStartDate(STVariables.FiscalYearId).ToString().Substring(0, 4)) <= 1391)
            {
                return 5500000;
            }
            else if (Convert.ToInt64(GetFiscalYearStartDate(STVariables.FiscalYearId).ToString().Substring(0, 4)) <= 1392)
            {
                return 8333333;
            }
            else if (Convert.ToInt64(GetFiscalYearStartDate(STVariables.FiscalYearId).ToString().Substring(0, 4)) <= 1393)
            {
                return 10000000;
            }
            else if (Convert.ToInt64(GetFiscalYearStartDate(STVariables.FiscalYearId).ToString().Substring(0, 4)) <= 1394)
            {
                return 11500000;
            }
            else if (Convert.ToInt64(GetFiscalYearStartDate(STVariables.FiscalYearId).ToString().Substring(0, 4)) <= 1395)
            {
                return 13000000;
            }
            else if (Convert.ToInt64(GetFiscalYearStartDate(STVariables.FiscalYearId).ToString().Substring(0, 4)) <= 1396)
            {
                return 20000000;
            }
            else if (Convert.ToInt64(GetFiscalYearStartDate(STVariables.FiscalYearId).ToString().Substring(0, 4)) <= 1397)
            {
                return 23000000;
            }
            return 27500000   ;

        }

        /// <summary>
        /// Picks a bracket table by the four-digit year at the front of the current fiscal year's
        /// start date. The comparisons are ordered "&lt;=", so every year at or below a threshold
        /// uses that table, and any year after the last threshold falls through to the final table.
        /// </summary>
        public static long GetMaliatAmount(long Salary)
        {
            if (Convert.ToInt64(GetFiscalYearStartDate(STVariables.FiscalYearId).ToString().Substring(0, 4)) <= 1390)
            {
                return GetMaliatAmount1390(Salary);
            }
            else if (Convert.ToInt64(GetFiscalYearStartDate(STVariables.FiscalYearId).ToString().Substring(0, 4)) <= 1391)
            {
                return GetMaliatAmount1391(Salary);
            }
            else if (Convert.ToInt64(GetFiscalYearStartDate(STVariables.FiscalYearId).ToString().Substring(0, 4)) <= 1392)
            {
                return GetMaliatAmount1392(Salary);
            }
            else if (Convert.ToInt64(GetFiscalYearStartDate(STVariables.FiscalYearId).ToString().Substring(0, 4)) <= 1393)
            {
                return GetMaliatAmount1393(Salary);
            }
            else if (Convert.ToInt64(GetFiscalYearStartDate(STVariables.FiscalYearId).ToString().Substring(0, 4)) <= 1394)
            {
                return GetMaliatAmount1394(Salary);
            }
            else if (Convert.ToInt64(GetFiscalYearStartDate(STVariables.FiscalYearId).ToString().Substring(0, 4)) <= 1395)
            {
                return GetMaliatAmount1395(Salary);
            }
            else if (Convert.ToInt64(GetFiscalYearStartDate(STVariables.FiscalYearId).ToString().Substring(0, 4)) <= 1396)
            {
                return GetMaliatAmount1396(Salary);
            }
            else if (Convert.ToInt64(GetFiscalYearStartDate(STVariables.FiscalYearId).ToString().Substring(0, 4)) <= 1397)
            {
                return GetMaliatAmount1397(Salary);
            }
            return GetMaliatAmount1398(Salary);

        }

        public static long GetMaliatAmount1390(long Salary)
        {
            // Progressive brackets. Each entry in Steps is the upper bound of a band, and the
            // matching entry in Persents is the rate for that band. Persents has one more entry
            // than Steps; the extra last rate applies to everything above the top step.
            long[] Steps = new long [5] { 4833333, 8333333, 13166166, 25666666, 88166166 };
            int[] Persents = new int[]{ 0, 10, 20, 25, 30, 35};
            long res = 0;
            long preStep = 0;
            // Every full band below the salary adds (band width × rate / 100). The band that holds
            // the salary adds only the part above the previous step, and then the method returns.
            // Integer division truncates each band's tax separately, so the total can be a few
            // units lower than taxing the whole amount in one step.
            for (int i = 0; i < Steps.Length; i++) 
            {
                if (Salary <= Steps[i])
                {
                    long amount = Salary - preStep;
                    res = res + amount * Persents[i] / 100;
                    return res;
                }
                else
                {
                    long amount = Steps[i] - preStep;
                    res = res + amount * Persents[i] / 100; ;
                    preStep = Steps[i];
                }
            }
            // Reached only when Salary is above the last step. The remainder is taxed at the last
            // rate in Persents.
            long Amount = Salary - preStep;
            res = res + Amount * Persents[Persents.Length - 1] / 100;
            return res  ;

        }

        public static long GetMaliatAmount1391(long Salary)
        {
            long[] Steps = new long[5] { 5500000, 10000000, 14000000, 30000000, 90000000 };
            int[] Persents = new int[] { 0, 10, 20, 25, 30, 35 };
            long res = 0;
            long preStep = 0;
            for (int i = 0; i < Steps.Length; i++) 
            {
                if (Salary <= Steps[i])
                {
                    long amount = Salary - preStep;
                    res = res + amount * Persents[i] / 100;
                    return res;
                }
                else
                {
                    long amount = Steps[i] - preStep;
                    res = res + amount * Persents[i] / 100; ;
                    preStep = Steps[i];
                }
            }
            long Amount = Salary - preStep;
            res = res + Amount * Persents[Persents.Length - 1] / 100;
            return res;
        }

        public static long GetMaliatAmount1392(long Salary)
        {
            long[] Steps = new long[5] { 8333333, 11833333, 16666667, 29166667, 91666666 };
            int[] Persents = new int[] { 0, 10, 20, 25, 30, 35 };
            long res = 0;
            long preStep = 0;
            for (int i = 0; i < Steps.Length; i++) 
            {
                if (Salary <= Steps[i])
                {
                    long amount = Salary - preStep;
                    res = res + amount * Persents[i] / 100;
                    return res;
                }
                else
                {
                    long amount = Steps[i] - preStep;
                    res = res + amount * Persents[i] / 100; ;
                    preStep = Steps[i];
                }
            }
            long Amount = Salary - preStep;
            res = res + Amount * Persents[Persents.Length - 1] / 100;
            return res;
        }
        public static long GetMaliatAmount1393(long Salary)
        {
            // Only two steps and three rates here. For example, 80,000,000 gives 0 on the first
            // 10,000,000, then 6,000,000 on the next 60,000,000, then 2,000,000 on the last
            // 10,000,000, for a total of 8,000,000.
            long[] Steps = new long[2] { 10000000, 70000000 };
            int[] Persents = new int[] { 0, 10, 20 };
            long res = 0;
            long preStep = 0;
            for (int i = 0; i < Steps.Length; i++) 
            {
                if (Salary <= Steps[i])
                {
                    long amount = Salary - preStep;
                    res = res + amount * Persents[i] / 100;
                    return res;
                }
                else
                {
                    long amount = Steps[i] - preStep;
                    res = res + amount * Persents[i] / 100; ;
                    preStep = Steps[i];
                }
            }
            long Amount = Salary - preStep;
            res = res + Amount * Persents[Persents.Length - 1] / 100;
            return res;
        }
        public static long GetMaliatAmount1394(long Salary)
        {
            long[] Steps = new long[2] { 11500000, 80500000 };
            int[] Persents = new int[] { 0, 10, 20 };
            long res = 0;
            long preStep = 0;
            for (int i = 0; i < Steps.Length; i++) 
            {
                if (Salary <= Steps[i])
                {
                    long amount = Salary - preStep;
                    res = res + amount * Persents[i] / 100;
                    return res;
                }
                else
                {
                    long amount = Steps[i] - preStep;
                    res = res + amount * Persents[i] / 100; ;
                    preStep = Steps[i];
                }
            }
            long Amount = Salary - preStep;
            res = res + Amount * Persents[Persents.Length - 1] / 100;
            return res;
        }
        public static long GetMaliatAmount1395(long Salary)
        {
            long[] Steps = new long[2] { 13000000, 91000000 };
            int[] Persents = new int[] { 0, 10, 20 };
            long res = 0;
            long preStep = 0;
            for (int i = 0; i < Steps.Length; i++) 
            {
                if (Salary <= Steps[i])
                {
                    long amount = Salary - preStep;
                    res = res + amount * Persents[i] / 100;
                    return res;
                }
                else
                {
                    long amount = Steps[i] - preStep;
                    res = res + amount * Persents[i] / 100; ;
                    preStep = Steps[i];
                }
            }
            long Amount = Salary - preStep;
            res = res + Amount * Persents[Persents.Length - 1] / 100;
            return res;
        }
        public static long GetMaliatAmount1396(long Salary)
        {
            long[] Steps = new long[2] { 20000000, 100000000 };
            int[] Persents = new int[] { 0, 10, 20 };
            long res = 0;
            long preStep = 0;
            for (int i = 0; i < Steps.Length; i++) 
            {
                if (Salary <= Steps[i])
                {
                    long amount = Salary - preStep;
                    res = res + amount * Persents[i] / 100;
                    return res;
                }
                else
                {
                    long amount = Steps[i] - preStep;
                    res = res + amount * Persents[i] / 100; ;
                    preStep = Steps[i];
                }
            }
            long Amount = Salary - preStep;
            res = res + Amount * Persents[Persents.Length - 1] / 100;
            return res;
        }
        public static long GetMaliatAmount1397(long Salary)
        {
            long[] Steps = new long[4] { 23000000, 69000000, 92000000, 138000000 };
            int[] Persents = new int[] { 0, 10, 15, 25, 35 };
            long res = 0;
            long preStep = 0;
            for (int i = 0; i < Steps.Length; i++) 
            {
                if (Salary <= Steps[i])
                {
                    long amount = Salary - preStep;
                    res = res + amount * Persents[i] / 100;
                    return res;
                }
                else
                {
                    long amount = Steps[i] - preStep;
                    res = res + amount * Persents[i] / 100; ;
                    preStep = Steps[i];
                }
            }
            long Amount = Salary - preStep;
            res = res + Amount * Persents[Persents.Length - 1] / 100;
            return res;
        }
        public static long GetMaliatAmount1398(long Salary)
        {
            // Worked example with Salary = 70,000,000. The first band up to 27,500,000 is taxed at
            // 0%. The band from 27,500,000 to 68,750,000 gives 41,250,000 × 10% = 4,125,000. The
            // remaining 1,250,000 falls in the 15% band and gives 187,500. The result is
            // 4,312,500.
            long[] Steps = new long[5] { 27500000, 68750000, 96250000, 137500000, 192500000 };
            int[] Persents = new int[] { 0, 10, 15, 20 , 25 , 35 };
            long res = 0;
            long preStep = 0;
            for (int i = 0; i < Steps.Length; i++)
            {
                if (Salary <= Steps[i])
                {
                    long amount = Salary - preStep;
                    res = res + amount * Persents[i] / 100;
                    return res;
                }
                else
                {
                    long amount = Steps[i] - preStep;
                    res = res + amount * Persents[i] / 100; ;
                    preStep = Steps[i];
                }
            }
            long Amount = Salary - preStep;
            res = res + Amount * Persents[Persents.Length - 1] / 100;
            return res;
        }
       
        /// <summary>
        /// Taxable base for one month: other payments flagged HasMaliat, plus the hourly salary
        /// when the global setting says it is taxable, plus assignment hours from assignments
        /// flagged HasMaliat. MaliatAmount is always reset to 0 first, so callers get 0 on every
        /// false return.
        /// </summary>
        public static bool HasEmployeeMaliat(DBAccess db ,EmployeeClass emp, int monthNo , ref long MaliatAmount)
        {
            MaliatAmount = 0;
            if (!emp.HasMaliat) return false;
            db.OrderBy = "";
            db.Condition = "";
            db.SelectSql = "SELECT Sum(EmployeeOtherPayment.Amount) AS SumOfAmount  " +
                "FROM OtherPayment INNER JOIN EmployeeOtherPayment ON OtherPayment.ID = EmployeeOtherPayment.OtherPaymentId  " +
                "WHERE (EmployeeOtherPayment.EmployeeId=" + emp.ID + ")   " +
                "AND (OtherPayment.HasMaliat=1)   " +
                "AND (EmployeeOtherPayment.FiscalYearId=" + STVariables.FiscalYearId + ")   " +
                "AND (EmployeeOtherPayment.MonthNo=" + monthNo + ") ";
            DataTable dt = db.LoadRecords();
            long amount = 0;
            if (!db.IsEmptyTable(dt))
            {
                if (dt.Rows[0]["SumOfAmount"] != null)
                {
                    if (!dt.Rows[0]["SumOfAmount"].ToString().Equals(""))
                    {
                        amount = amount + Convert.ToInt64(dt.Rows[0]["SumOfAmount"].ToString());
                    }
                }
            }
            
            if (STVariables.HoursSalaryHasMaliat)
            {
                db.SelectSql = "SELECT EmployeeHoursSalary.HoursSalary  " +
                        "FROM EmployeeHoursSalary  " +
                        "WHERE (EmployeeHoursSalary.EmployeeId=" + emp.ID + ")   " +
                        "AND (EmployeeHoursSalary.FiscalYearId=" + STVariables.FiscalYearId + ")   " +
                        "AND (EmployeeHoursSalary.MonthNo=" + monthNo + ") ";
                dt = db.LoadRecords();
                if (!db.IsEmptyTable(dt))
                {
                    if (dt.Rows[0]["HoursSalary"] != null)
                    {
                        if (!dt.Rows[0]["HoursSalary"].ToString().Equals(""))
                        {
                            amount = amount + Convert.ToInt64(dt.Rows[0]["HoursSalary"].ToString());
                        }
                    }
                }
            }
            db.SelectSql = "SELECT Sum(EblaghHours.Amount) AS SumOfAmount  " +
                "FROM EblaghHours INNER JOIN Eblagh ON Eblagh.ID = EblaghHours.EblaghId  " +
                "WHERE (Eblagh.EmployeeId=" + emp.ID + ")   " +
                "AND (Eblagh.HasMaliat=1)   " +
                "AND (EblaghHours.FiscalYearId=" + STVariables.FiscalYearId + ")   " +
                "AND (EblaghHours.MonthNo=" + monthNo + ") ";
            dt = db.LoadRecords();
            if (!db.IsEmptyTable(dt))
            {
                if (dt.Rows[0]["SumOfAmount"] != null)
                {
                    if (!dt.Rows[0]["SumOfAmount"].ToString().Equals(""))
                    {
                        amount = amount + Convert.ToInt64(dt.Rows[0]["SumOfAmount"].ToString());
                    }
                }
            }

            // For this employee type the tax-free ceiling is added to the taxable sum before
            // brackets are applied. This pushes the employee's own amounts into the taxed bands
            // above the first step.
            if (emp.EmployeeType == EmployeeTypes.Rasmi ) amount = amount + GetMaximumnSalaryWithoutMaliat();
            MaliatAmount = GetMaliatAmount(amount);
            // A zero result counts as "no tax", even when the employee is marked HasMaliat.
            if (MaliatAmount == 0) return false; ;
            return true;

        }
        /// <summary>
        /// Works out the employee and school insurance shares for one month. amount is the
        /// insurable base. allAmount is everything the employee earns that month, and it caps how
        /// much of a minimum top-up can be taken from the employee.
        /// </summary>
        public static bool HasEmployeeInsurance(DBAccess db, EmployeeClass emp, int monthNo, ref long InsuranceAmount, ref long SchoolInsuranceAmount)
        {
            InsuranceAmount = 0;
            SchoolInsuranceAmount = 0;
            if (!emp.HasInsurance ) return false;
            db.OrderBy = "";
            db.Condition = "";
            db.SelectSql = "SELECT Sum(EmployeeOtherPayment.Amount) AS SumOfAmount  " +
                "FROM OtherPayment INNER JOIN EmployeeOtherPayment ON OtherPayment.ID = EmployeeOtherPayment.OtherPaymentId  " +
                "WHERE (EmployeeOtherPayment.EmployeeId=" + emp.ID + ")   " +
                "AND (OtherPayment.HasInsurance=1)   " +
                "AND (EmployeeOtherPayment.FiscalYearId=" + STVariables.FiscalYearId + ")   " +
                "AND (EmployeeOtherPayment.MonthNo=" + monthNo + ") ";
            DataTable dt = db.LoadRecords();
            long amount = 0;
            if (!db.IsEmptyTable(dt))
            {
                if (dt.Rows[0]["SumOfAmount"] != null)
                {
                    if (!dt.Rows[0]["SumOfAmount"].ToString().Equals(""))
                    {
                        amount = amount + Convert.ToInt64(dt.Rows[0]["SumOfAmount"].ToString());
                    }
                }
            }

            
            db.SelectSql = "SELECT Sum(EmployeeOtherPayment.Amount) AS SumOfAmount  " +
                "FROM OtherPayment INNER JOIN EmployeeOtherPayment ON OtherPayment.ID = EmployeeOtherPayment.OtherPaymentId  " +
                "WHERE (EmployeeOtherPayment.EmployeeId=" + emp.ID + ")   " +
                "AND (EmployeeOtherPayment.FiscalYearId=" + STVariables.FiscalYearId + ")   " +
                "AND (EmployeeOtherPayment.MonthNo=" + monthNo + ") ";
            dt = db.LoadRecords();
            long allAmount = 0;
            if (!db.IsEmptyTable(dt))
            {
                if (dt.Rows[0]["SumOfAmount"] != null)
                {
                    if (!dt.Rows[0]["SumOfAmount"].ToString().Equals(""))
                    {
                        allAmount = allAmount + Convert.ToInt64(dt.Rows[0]["SumOfAmount"].ToString());
                    }
                }
            }
            
            db.OrderBy = "";
            db.Condition = "";
            db.SelectSql = "SELECT Sum(EblaghHours.Amount) AS SumOfAmount  " +
                "FROM EblaghHours INNER JOIN Eblagh ON Eblagh.ID = EblaghHours.EblaghId  " +
                "WHERE (Eblagh.EmployeeId=" + emp.ID + ")   " +
                "AND (EblaghHours.FiscalYearId=" + STVariables.FiscalYearId + ")   " +
                "AND (EblaghHours.MonthNo=" + monthNo + ") ";
            dt = db.LoadRecords();
            if (!db.IsEmptyTable(dt))
            {
                if (dt.Rows[0]["SumOfAmount"] != null)
                {
                    if (!dt.Rows[0]["SumOfAmount"].ToString().Equals(""))
                    {
                        allAmount = allAmount + Convert.ToInt64(dt.Rows[0]["SumOfAmount"].ToString());
                    }
                }
            }
            // Hourly salary always counts toward allAmount. It counts toward the insurable base
            // only when HoursSalaryHasInsurance is set.
            long hoursSalary = 0;
            
                db.SelectSql = "SELECT EmployeeHoursSalary.HoursSalary  " +
                        "FROM EmployeeHoursSalary  " +
                        "WHERE (EmployeeHoursSalary.EmployeeId=" + emp.ID + ")   " +
                        "AND (EmployeeHoursSalary.FiscalYearId=" + STVariables.FiscalYearId + ")   " +
                        "AND (EmployeeHoursSalary.MonthNo=" + monthNo + ") ";
                dt = db.LoadRecords();
                if (!db.IsEmptyTable(dt))
                {
                    if (dt.Rows[0]["HoursSalary"] != null)
                    {
                        if (!dt.Rows[0]["HoursSalary"].ToString().Equals(""))
                        {
                            hoursSalary = hoursSalary + Convert.ToInt64(dt.Rows[0]["HoursSalary"].ToString());

                        }
                    }
                }
            

            allAmount = allAmount + hoursSalary;
            if (STVariables.HoursSalaryHasInsurance)
            {
                amount = amount + hoursSalary;
            }
            // With no insurable base, the method returns false before the minimum rule is applied,
            // so an employee earning only non-insurable items pays nothing.
            if (amount == 0) return false; ;
            // Both shares are integer percentages of the base, truncated. For example, a base of
            // 5,000,000 at 7% and 23% gives 350,000 and 1,150,000.
            InsuranceAmount = amount * STVariables.EmployeeInsurancePercent / 100;
            SchoolInsuranceAmount = amount * STVariables.SchoolInsurancePercent / 100;
            // When both shares together fall short of the configured minimum, the gap is filled.
            // Continuing the example with a minimum of 2,000,000, the gap is 500,000.
            if (InsuranceAmount + SchoolInsuranceAmount < STVariables.InsuranceMinimum)
            {
                // In this branch the school keeps its computed share and the employee pays the
                // rest: 2,000,000 − 1,150,000 = 850,000. The employee's share is limited to
                // allAmount, and any remainder moves back onto the school.
                if (STVariables.InsuranceDiffrenceReduseFromEmployee)
                {
                    if (STVariables.InsuranceMinimum - SchoolInsuranceAmount > allAmount)
                    {
                        InsuranceAmount = allAmount;
                        SchoolInsuranceAmount = STVariables.InsuranceMinimum - InsuranceAmount;
                    }
                    else
                    {
                        InsuranceAmount = STVariables.InsuranceMinimum - SchoolInsuranceAmount;
                    }
                }
                else
                {
                    // In this branch the employee keeps the percentage share and the school pays
                    // the whole gap.
                    SchoolInsuranceAmount = STVariables.InsuranceMinimum - InsuranceAmount;
                }
            }

            // A false return here can still leave non-zero or negative values in the ref outputs
            // only if the minimum is zero or negative. The normal case returns true with both
            // shares set.
            if (!(InsuranceAmount + SchoolInsuranceAmount > 0)) return false;
            return true;

        }

        /// <summary>
        /// Levels 2 to 5 map to indexes 0 to 3. Levels above 5 map from 90 upward starting at index
        /// 4, so 90 becomes 4 and 91 becomes 5.
        /// </summary>
        public static void SelectLevelCombo(ComboBox cmb, long level)
        {
            if (level > 5)
                cmb.SelectedIndex = (int)level - 90 + 4;
            else
                cmb.SelectedIndex = (int)level - 2;
        }
        public CF()
        {

        }

    }
}
