/*
 * Collects static helpers for the forms. They cover month names and fiscal-year month dates built
 * as yyyymmdd numbers, keyboard handling that turns Enter into Tab, and row and cell helpers for
 * Janus GridEX and DataGridView grids. They also compute screen points for placing popups, build
 * preset search settings for lookup tables, and convert between XML, images and bytes. The three
 * month-date methods share one rule: the year comes from the current fiscal year's start date and
 * moves up by one for months earlier than that start month. MoveToRow, SetGridCheckValue and
 * gotoCell return silently on an out-of-range row index.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing;
using Janus.Windows.GridEX;
using AccountingEngin;
using ZalroNex.Properties;
using StudentTeacherManagment;

namespace common
{
    public class CF
    {
        #region public

        /// <summary>
        /// Maps month numbers 1 to 12 to fixed name strings; any other value, such as 0 or 13,
        /// gives an empty string.
        /// </summary>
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
        /// Builds the first day of a month as a yyyymmdd long: the switch supplies "mm01" and the
        /// fiscal-year start date supplies the year. For a month outside 1 to 12, mDate stays empty
        /// and the result is only the four-digit year.
        /// </summary>
        public static long GetMonthStartDate(int month)
        {
            string mDate = "";
            switch (month)
            {
                case 1:
                    mDate = "0101";
                    break;
                case 2:
                    mDate = "0201";
                    break;
                case 3:
                    mDate = "0301";
                    break;
                case 4:
                    mDate = "0401";
                    break;
                case 5:
                    mDate = "0501";
                    break;
                case 6:
                    mDate = "0601";
                    break;
                case 7:
                    mDate = "0701";
                    break;
                case 8:
                    mDate = "0801";
                    break;
                case 9:
                    mDate = "0901";
                    break;
                case 10:
                    mDate = "1001";
                    break;
                case 11:
                    mDate = "1101";
                    break;
                case 12:
                    mDate = "1201";
                    break;
            }

            // The start date is read as a number whose first four digits are the year and next two
            // the month, so it needs at least six digits or Substring throws.
            long startDate = FiscalYears.getFiscalYearStartDate(Settings.Default.currentFiscalYearId);
            int mYear = Convert.ToInt32(startDate.ToString().Substring(0, 4));
            // Months before the fiscal year's start month fall in the next calendar year: for a
            // fiscal year starting in year Y, month 07, month 3 gives (Y+1)0301 while month 9
            // gives Y0901.
            if (month < Convert.ToInt32(startDate.ToString().Substring(4, 2)))
            {
                mYear++;
            }
            // The string concatenation relies on mDate being exactly four characters, so the year
            // lands in the leading digits.
            return Convert.ToInt64(mYear.ToString() + mDate);
        }

        /// <summary>
        /// Uses the same year rule as GetMonthStartDate, ending on day 31 for months 1 to 6, day 30
        /// for months 7 to 11 and day 29 for month 12; the end day is fixed and does not change
        /// from year to year.
        /// </summary>
        public static long GetMonthEndDate(int month)
        {
            string mDate = "";
            switch (month)
            {
                case 1:
                    mDate = "0131";
                    break;
                case 2:
                    mDate = "0231";
                    break;
                case 3:
                    mDate = "0331";
                    break;
                case 4:
                    mDate = "0431";
                    break;
                case 5:
                    mDate = "0531";
                    break;
                case 6:
                    mDate = "0631";
                    break;
                case 7:
                    mDate = "0730";
                    break;
                case 8:
                    mDate = "0830";
                    break;
                case 9:
                    mDate = "0930";
                    break;
                case 10:
                    mDate = "1030";
                    break;
                case 11:
                    mDate = "1130";
                    break;
                case 12:
                    mDate = "1229";
                    break;
            }

            long startDate = FiscalYears.getFiscalYearStartDate(Settings.Default.currentFiscalYearId);
            int mYear = Convert.ToInt32(startDate.ToString().Substring(0, 4));
            if (month < Convert.ToInt32(startDate.ToString().Substring(4, 2)))
            {
                mYear++;
            }
            return Convert.ToInt64(mYear.ToString() + mDate);
        }
       
        /// <summary>
        /// Uses the same year rule again, always on day 15, which gives a date inside the month
        /// whatever its length.
        /// </summary>
        public static long GetMonthMiddleDate(int month)
        {
            string mDate = "";
            switch (month)
            {
                case 1:
                    mDate = "0115";
                    break;
                case 2:
                    mDate = "0215";
                    break;
                case 3:
                    mDate = "0315";
                    break;
                case 4:
                    mDate = "0415";
                    break;
                case 5:
                    mDate = "0515";
                    break;
                case 6:
                    mDate = "0615";
                    break;
                case 7:
                    mDate = "0715";
                    break;
                case 8:
                    mDate = "0815";
                    break;
                case 9:
                    mDate = "0915";
                    break;
                case 10:
                    mDate = "1015";
                    break;
                case 11:
                    mDate = "1115";
                    break;
                case 12:
                    mDate = "1215";
                    break;
            }

            long startDate = FiscalYears.getFiscalYearStartDate(Settings.Default.currentFiscalYearId);
            int mYear = Convert.ToInt32(startDate.ToString().Substring(0, 4));
            if (month < Convert.ToInt32(startDate.ToString().Substring(4, 2)))
            {
                mYear++;
            }
            return Convert.ToInt64(mYear.ToString() + mDate);
        }

        /// <summary>
        /// Moves the grid's current row to index; an index below 0 or at or past RowCount is
        /// ignored, and any exception from MoveTo is swallowed, so callers never see a failure.
        /// </summary>
        public static void MoveToRow(Janus.Windows.GridEX.GridEX dgv, int index)
        {
            if (index < 0)
                return;
            if (index >= dgv.RowCount)
                return;
            try
            {
                dgv.MoveTo(index);
            }
            catch { }
        }

        #region HandleKeyDown

        /// <summary>
        /// Opens the help form built from the form's Name; if creating or showing it throws, a
        /// fixed message box is shown through FarsiMSG instead.
        /// </summary>
        public static void ShowHelp(Form frm, object sender)
        {
            try
            {
                Commons.Controls.frmHelp hf = new Commons.Controls.frmHelp(frm.Name);
                hf.Show();
            }
            catch
            {
                Commons.FarsiMSG.Show("فايل هاي راهنما نصب نشده اند");
            }
        }

        public static void HandleKeyDown(Form frm, object sender, KeyEventArgs e)
        {
            string keyCode = e.KeyCode.ToString().ToUpper();

            // F1 is tested first, so Shift+F1 still opens help and never reaches the Shift branch.
            if (keyCode.Equals("F1"))
            {
                CF.ShowHelp(frm,sender);
            }
            else if (e.Shift == true)
            {
                // KeyValue 13 is Enter; with Shift held it sends Shift+Tab, so focus moves to the
                // previous control.
                if (e.KeyValue == 13)
                {
                    SendKeys.Send("+{Tab}");
                }
            }
            else
            {
                if (e.KeyValue == 13)
                {
                    // The cast works as a type test: for a Button sender, or a null one since
                    // casting null succeeds, nothing is sent; any other sender throws
                    // InvalidCastException and Enter becomes Tab.
                    try
                    {
                        Button temp = (Button)sender;
                    }
                    catch
                    {
                        SendKeys.Send("{Tab}");
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Writes a boolean into column col of the given row between BeginEdit and EndEdit, so the
        /// value passes through the row's edit cycle; out-of-range indexes are ignored, but an
        /// unknown column name is not caught.
        /// </summary>
        public static void SetGridCheckValue(Janus.Windows.GridEX.GridEX dgv, int index, string col, bool value)
        {
           if (index < 0)
                return;
            if (index >= dgv.RowCount)
                return; 
            dgv.GetRow(index).BeginEdit();
            dgv.GetRow(index).Cells[col].Value = value;
            dgv.GetRow(index).EndEdit();
        }

        /// <summary>
        /// Makes the named cell current and focuses the grid; out-of-range rows return early, and
        /// any exception, such as one from an unknown column name, is swallowed.
        /// </summary>
        public static void gotoCell(System.Windows.Forms.DataGridView dgv, int rowInd, string cellName)
        {
            if (rowInd < 0)
                return;
            if (rowInd > (dgv.Rows.Count - 1))
                return;

            try{
            dgv.CurrentCell = dgv.Rows[rowInd].Cells[cellName];
            dgv.Focus();
            }catch{}
        }

        /// <summary>
        /// Returns the screen point at the lower-left corner of a DataGridView cell, measuring
        /// columns leftward from the grid's right edge as in a right-to-left layout. Example: a
        /// grid at screen x 100 with width 500 and row headers 40 starts at 560; with displayed
        /// columns 0 and 1 of widths 100 and 80, col 1 gives x 380.
        /// </summary>
        public static Point GetCellPoint(DataGridView dgv, int row, int col)
        {
            Screen p = Screen.PrimaryScreen;
            Point retPoint = new Point(0, 0);
            retPoint = dgv.PointToScreen(retPoint);

            int x = retPoint.X + dgv.Width - dgv.RowHeadersWidth;
            for (int i = 0; i <= col; i++)
            {
                if (dgv.Columns[i].Displayed)
                    x -= dgv.Columns[i].Width;
            }
            retPoint.X = x;

            // Rows are summed downward from below the column headers, including row itself, so y
            // lands on that row's bottom edge; with the grid at screen y 200, header 25 and rows 0
            // to 2 each 22 high, row 2 gives y 291. Rows or columns that are not displayed add
            // nothing.
            int y = retPoint.Y + dgv.ColumnHeadersHeight;
            for (int i = 0; i <= row; i++)
            {
                if (dgv.Rows[i].Displayed)
                    y += dgv.Rows[i].Height;
            }
            retPoint.Y = y;

            return retPoint;
        }

        /// <summary>
        /// Returns a point one control-height below the control's top-left corner in screen
        /// coordinates; negative coordinates are first clamped to 1, so a control at (-20, 300)
        /// with height 24 gives (1, 324).
        /// </summary>
        public static Point GetControlPoint(Control ctrl)
        {
            Screen p = Screen.PrimaryScreen;
            Point retPoint = new Point(0, 0);
            retPoint = ctrl.PointToScreen(retPoint);
            if (retPoint.X < 0)
                retPoint.X = 1;
            if (retPoint.Y < 0)
                retPoint.Y = 1;

            retPoint.Y = retPoint.Y + ctrl.Height;
            return retPoint;
        }

        /// <summary>
        /// Copies cell values in cell-index order into a new array, the same shape that AddItem
        /// takes back in DeleteRow.
        /// </summary>
        public static object[] GetGrixEXRowValues(GridEXRow gr)
        {
            object[] value = new object[gr.Cells.Count];
            for (int i = 0; i < gr.Cells.Count; i++)
                value[i] = gr.Cells[i].Value;

            return value;
        }

        /// <summary>
        /// Deletes a row by rebuilding the grid: every row except index ind is copied out, the
        /// items are cleared, and the copies are re-added in their old order. If no row has index
        /// ind, all rows come back unchanged.
        /// </summary>
        public static void DeleteRow(GridEX dgv, int ind)
        {
            List<object[]> vals = new List<object[]>();
            foreach (GridEXRow row in dgv.GetRows())
            {
                if (row.RowIndex == ind) continue;
                vals.Add(GetGrixEXRowValues(row));
            }

            dgv.ClearItems();
            foreach (object[] val in vals)
            {
                dgv.AddItem(val);
            }
            // The cursor stays at the same index, which now holds the following row; deleting the
            // last row leaves ind equal to RowCount, so it steps back one. Example: with 5 rows,
            // deleting index 4 leaves 4 rows and moves to 3. An emptied grid skips the move.
            if (dgv.RowCount > 0)
            {
                if (dgv.RowCount == ind)
                    ind--;
                try
                {
                    dgv.MoveTo(ind);
                }
                catch { }
            }
        }
       
        /// <summary>
        /// Builds the lookup search setting for the PropertyTypes table with an ID field and a
        /// Title field; Fields[1] is the Title field, added second and widened to 150. The methods
        /// below repeat this shape for other tables with their own captions.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetAllPropertyTypeSearchSetting()
        {
            Commons.Controls.SearchSettingClass setting = new Commons.Controls.SearchSettingClass();
            setting.BaseCondition = "";
            setting.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد کالا", true, true, true));
            setting.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "نام کالا", false, true, true));
            setting.table = "PropertyTypes";
            setting.PK = "ID";
            setting.PK = "accountId";
            setting.Fields[1].ColWidth = 150;

            return setting;
        }

        /// <summary>
        /// Uses the same two-field shape for the EstateFunctionalTypes table.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetEstateFunctionalTypesSearchSetting()
        {
            Commons.Controls.SearchSettingClass setting = new Commons.Controls.SearchSettingClass();
            setting.BaseCondition = "";
            setting.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد نوع کاربری", true, true, true));
            setting.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "نوع کاربری", false, true, true));
            setting.table = "EstateFunctionalTypes";
            setting.PK = "ID";
            setting.PK = "accountId";
            setting.Fields[1].ColWidth = 150;

            return setting;
        }

        public static Commons.Controls.SearchSettingClass GetEstateLicenceStatesSearchSetting()
        {
            Commons.Controls.SearchSettingClass setting = new Commons.Controls.SearchSettingClass();
            setting.BaseCondition = "";
            setting.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد وضعيت سند", true, true, true));
            setting.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "وضعيت سند", false, true, true));
            setting.table = "EstateLicenceStates";
            setting.PK = "ID";
            setting.PK = "accountId";
            setting.Fields[1].ColWidth = 150;

            return setting;
        }

        /// <summary>
        /// Uses the same two-field shape for the EstateLicenceTypes table.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetEstateLicenceTypesSearchSetting()
        {
            Commons.Controls.SearchSettingClass setting = new Commons.Controls.SearchSettingClass();
            setting.BaseCondition = "";
            setting.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد نوع مدرک", true, true, true));
            setting.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "نوع مدرک", false, true, true));
            setting.table = "EstateLicenceTypes";
            setting.PK = "ID";
            setting.PK = "accountId";
            setting.Fields[1].ColWidth = 150;

            return setting;
        }

        public static Commons.Controls.SearchSettingClass GetEstateLordTypesSearchSetting()
        {
            Commons.Controls.SearchSettingClass setting = new Commons.Controls.SearchSettingClass();
            setting.BaseCondition = "";
            setting.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد نوع مالکيت", true, true, true));
            setting.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "نوع مالکيت", false, true, true));
            setting.table = "EstateLordTypes";
            setting.PK = "ID";
            setting.PK = "accountId";
            setting.Fields[1].ColWidth = 150;

            return setting;
        }

        public static Commons.Controls.SearchSettingClass GetEstatePositionsSearchSetting()
        {
            Commons.Controls.SearchSettingClass setting = new Commons.Controls.SearchSettingClass();
            setting.BaseCondition = "";
            setting.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد نوع موقعيت", true, true, true));
            setting.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "نوع موقعيت", false, true, true));
            setting.table = "EstatePositions";
            setting.PK = "ID";
            setting.PK = "accountId";
            setting.Fields[1].ColWidth = 150;

            return setting;
        }

        /// <summary>
        /// Uses the same two-field shape for the PipeSizes table.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetPipeSizesSearchSetting()
        {
            Commons.Controls.SearchSettingClass setting = new Commons.Controls.SearchSettingClass();
            setting.BaseCondition = "";
            setting.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد قطر انشعاب", true, true, true));
            setting.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "قطر انشعاب", false, true, true));
            setting.table = "PipeSizes";
            setting.PK = "ID";
            setting.PK = "accountId";
            setting.Fields[1].ColWidth = 150;

            return setting;
        }

        public static Commons.Controls.SearchSettingClass GetTariffTypesSearchSetting()
        {
            Commons.Controls.SearchSettingClass setting = new Commons.Controls.SearchSettingClass();
            setting.BaseCondition = "";
            setting.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد نوع تعرفه", true, true, true));
            setting.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "نوع تعرفه", false, true, true));
            setting.table = "TariffTypes";
            setting.PK = "ID";
            setting.PK = "accountId";
            setting.Fields[1].ColWidth = 150;

            return setting;
        }

        /// <summary>
        /// Uses the same two-field shape for SubSchools; here PK stays "ID" and the Title column is
        /// wider, at 200.
        /// </summary>
        public static Commons.Controls.SearchSettingClass GetSubSchoolsSearchSetting()
        {
            Commons.Controls.SearchSettingClass setting = new Commons.Controls.SearchSettingClass();
            setting.BaseCondition = "";
            setting.Fields.Add(new Commons.Controls.SearchFieldClass("ID", "کد مدرسه", true, true, true));
            setting.Fields.Add(new Commons.Controls.SearchFieldClass("Title", "نام مدرسه", false, true, true));
            setting.table = "SubSchools";
            setting.PK = "ID";
            setting.Fields[1].ColWidth = 200;

            return setting;
        }
        /// <summary>
        /// Rounds a float to the nearest whole number as a long; Math.Round sends midpoints to the
        /// even neighbour, so 2.5 gives 2 and 3.5 gives 4.
        /// </summary>
        public static long GetLongValue(float val)
        {
            long res = (long)Math.Round(val,0);
            string resStr = res.ToString();

            if (!resStr.IndexOf(".").Equals(-1))
            {
                resStr = resStr.Substring(0, resStr.IndexOf("."));
            }
            if (resStr.Equals("")) resStr = "0";

            return Convert.ToInt64(resStr);
        }
        /// <summary>
        /// Returns the later of today's date, as a number from DateTimeManager, and the greatest
        /// issueDate in docs, so the result is never earlier than either.
        /// </summary>
        public static long GetMaxRegisterdDate()
        {
            long maxDate = Commons.DateTimeManager.GetNowDateLong();

            Commons.DBAccess DB = Commons.DBAccess.GetDB("docs");
            DB.SelectSql = "SELECT MAX(issueDate) AS maxDate FROM docs";
            DataTable DT = DB.LoadRecords();
            // The connection is closed as soon as the rows are loaded; the DataTable is read
            // afterwards without it.
            DB.DisConnect();
            // MAX over an empty docs table yields one row holding a database null, whose ToString
            // is empty, so the empty-string test keeps Convert.ToInt64 from failing.
            if (!DB.IsEmptyTable(DT))
                if (DT.Rows[0]["maxDate"] != null)
                    if (!DT.Rows[0]["maxDate"].ToString().Equals(""))
                    {
                        if (Convert.ToInt64(DT.Rows[0]["maxDate"].ToString()) > maxDate)
                        {
                            maxDate = Convert.ToInt64(DT.Rows[0]["maxDate"].ToString());
                        }
                    }

            return maxDate;
        }

        /// <summary>
        /// Parses XML text into a new DataSet; any failure returns null instead of throwing, and
        /// the finally block closes the reader even after the return inside try.
        /// </summary>
        public static System.Data.DataSet ConvertXMLToDataSet(string xmlData)
        {
            System.IO.StringReader stream = null;
            System.Xml.XmlTextReader reader = null;
            try
            {
                System.Data.DataSet xmlDS = new System.Data.DataSet();
                stream = new System.IO.StringReader(xmlData);
                // Load the XmlTextReader from the stream
                reader = new System.Xml.XmlTextReader(stream);
                // A null XmlResolver stops the reader from loading external resources, such as a
                // DTD or entities, that the XML refers to.
                reader.XmlResolver = null;
                xmlDS.ReadXml(reader);

                return xmlDS;
            }
            catch
            {
                return null;
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }
        /// <summary>
        /// Decodes image bytes into an Image; the MemoryStream is not disposed, and
        /// Image.FromStream needs its stream kept open while the image is in use. Null or
        /// undecodable bytes return null.
        /// </summary>
        public static Image GetImage(byte[] bytes)
        {
            try
            {
                MemoryStream streamB = new MemoryStream(bytes);
                return Image.FromStream(streamB);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Encodes the image as JPEG, which recompresses it lossily whatever its source format; a
        /// null image or a failed save returns null.
        /// </summary>
        public static byte[] GetImageBytes(Image img)
        {
            try
            {
                MemoryStream streamB = new MemoryStream();
                img.Save(streamB, ImageFormat.Jpeg);
                return streamB.ToArray();
            }
            catch
            {
                return null;
            }
        }
        #endregion
    }
}
