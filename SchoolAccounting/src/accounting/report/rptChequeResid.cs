/*
 * Prints cheque receipts, one per student, from a table whose rows carry StudentId, Amount and
 * cheque details. The header, content and footer overrides share the fields printRowIndex,
 * CurrentStudentId, rowInd and PaySum, which persist across pages, and the content expects the
 * header to have set Y first. A zero CurrentStudentId means a new student group begins. The header
 * then loads that student and totals the consecutive rows with that id, the content prints rows
 * until the id changes, and the footer prints the total. A student's rows must be adjacent, or
 * that student is split into several receipts.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;

using common;
using Commons;

using StudentTeacherManagment;

using Commons.Print;

namespace accounting.report
{
	public class rptChequeResid : PrintManager
	{
		/// <summary>
		/// Space kept free at the page bottom; printContent stops adding rows once Y reaches
		/// paperHeight - F_Y - 100.
		/// </summary>
		private const int FOOTER_HEIGHT = 100;

		private DataTable data;

		private int X, Y;
		private int W, H;

		/// <summary>
		/// Index of the next data row to print; it carries over between pages and drives
		/// hasNextPage.
		/// </summary>
		private int printRowIndex;
		/// <summary>
		/// The one-based row number inside the current student's receipt; it keeps counting when a
		/// receipt runs onto another page.
		/// </summary>
		private int rowInd = 1;

		/// <summary>
		/// The total of the current student's Amount values, summed once in printHeader when the
		/// group starts.
		/// </summary>
		private long PaySum = 0;
		StudentClass student = null;
		/// <summary>
		/// Zero means no student group is open, so the next header starts a new receipt.
		/// </summary>
		long CurrentStudentId = 0;

		string schoolName = "";

		public rptChequeResid(PrintPageEventArgs doc, string schoolName , DataTable data, PaperTypeClass paperType)
			: base(doc, paperType)
		{
			this.data = data;
			this.schoolName = schoolName;

			printRowIndex = 0;
			createPrintFields();
		}

		private void createPrintFields()
		{
			// The seven percentages sum to 100, so the columns fill the paper width left to right
			// in array order; a width of 800 gives Amount 176 and rowIndex 48.
			currentPrintFields = new printFields[7];

			printFields pr = new printFields();
			pr.fieldName = "Amount";
			pr.fieldPercent = 22;
			pr.isDateField = false;
			pr.colOrder = 0;
			pr.title = "مبلغ";
			currentPrintFields[0] = pr;

			pr = new printFields();
			pr.fieldName = "BankAccountNo";
			pr.fieldPercent = 16;
			pr.isDateField = false;
			pr.colOrder = 1;
			pr.title = "شماره حساب";
			currentPrintFields[1] = pr;

			pr = new printFields();
			pr.fieldName = "AccountOwner";
			pr.fieldPercent = 18;
			pr.isDateField = false;
			pr.colOrder = 2;
			pr.title = "صاحب حساب";
			currentPrintFields[2] = pr;

			pr = new printFields();
			pr.fieldName = "BankName";
			pr.fieldPercent = 11;
			pr.isDateField = false;
			pr.colOrder = 2;
			pr.title = "بانک";
			currentPrintFields[3] = pr;

			pr = new printFields();
			pr.fieldName = "SerialNo";
			pr.fieldPercent = 15;
			pr.isDateField = false;
			pr.colOrder = 2;
			pr.title = "شماره سريال";
			currentPrintFields[4] = pr;

			pr = new printFields();
			pr.fieldName = "ChequeDate";
			pr.fieldPercent = 12;
			pr.isDateField = false;
			pr.colOrder = 3;
			pr.title = "تاريخ";
			currentPrintFields[5] = pr;

			pr = new printFields();
			pr.fieldName = "rowIndex";
			pr.fieldPercent = 6;
			pr.isDateField = false;
			pr.colOrder = 4;
			pr.title = "رديف";
			currentPrintFields[6] = pr;

			for (int i = 0; i < currentPrintFields.Length; i++)
			{
				currentPrintFields[i].titleFont = PrintFontClass.fontListTitle;
				currentPrintFields[i].dataFont = PrintFontClass.fontListText;
			}
			// Amount and AccountOwner cells use the price font instead of the list text font.
			currentPrintFields[0].dataFont = PrintFontClass.fontPrice;
			currentPrintFields[2].dataFont = PrintFontClass.fontPrice;
		}

		public override void printHeader()
		{
			Y = F_Y;

			if (MyVariables.HeaderImage != null)
			{
				W = 160;
				// Centres a 160-wide, 80-high image; Y goes from F_Y - 30 to F_Y + 50.
				X = F_X + (paperType.Width / 2 - W / 2);
				Y = F_Y - 30;

				doc.Graphics.DrawImage(MyVariables.HeaderImage, new Rectangle(X, Y, W, W / 2));
				Y += 80;
			}

			// At least one unprinted row must remain, or Rows[printRowIndex] throws. The scan
			// stops at the first different id: ids 5, 5, 7 with amounts 100, 200, 50 give PaySum
			// 300 for student 5. On a continuation page this block is skipped, so the total and
			// numbering carry on.
			if (CurrentStudentId == 0)
			{
				rowInd = 1;
				PaySum = 0;
				CurrentStudentId = Convert.ToInt64(data.Rows[printRowIndex]["StudentId"].ToString());
				student = StudentTeacherManagment.CF.GetStudentSimple(CurrentStudentId);
				for (int i = printRowIndex; i < data.Rows.Count; i++)
				{
					if (CurrentStudentId == Convert.ToInt64(data.Rows[i]["StudentId"].ToString()))
					{
						PaySum += Convert.ToInt64(data.Rows[i]["Amount"].ToString());
					}
					else
						break;
				}
			}

			H = PrintManagment.GetTextHeight(PrintFontClass.fontMainTitle, " ");
			W = paperType.Width;
			X = F_X;
			printCenter("رسيد چـــک", PrintFontClass.fontMainTitle, X, Y, W, H, false);
			Y += H;
			printLeft("تاريخ چاپ رسيد : " + Functions.GetFarsiText(DateTimeManager.ChangeDate(DateTimeManager.GetNowDateLong())), PrintFontClass.fontAllText, X, Y, W, H, false);
			printCenter(schoolName, PrintFontClass.fontMainTitle, X, Y, W, H, false);

			Y += H;

			X = F_X;

			printLeft("جمع کل چکها:" + Functions.GetFarsiText(Functions.SeparateNumber(PaySum)), PrintFontClass.fontAllText, X, Y, W, H, false);
			printCenter("نام و نام خانوادگي:" + student.FirstName + " " + student.LastName, PrintFontClass.fontAllText, X, Y, W, H, false);
			printRight("شماره دانش آموزي :" + Functions.GetFarsiText(student.ID.ToString()), PrintFontClass.fontAllText, X, Y, W, H, false);

			Y += H;

			Y += H;
			printRight("ليست چــــکها ", PrintFontClass.fontAllText, X, Y, W, H, false);

			Y += H;

			H = PrintManagment.GetTextHeight(PrintFontClass.fontListTitle, " ");
			// The title row is twice the list-title text height.
			H *= 2;
			foreach (printFields pr in currentPrintFields)
			{
				// Integer division truncates, so the columns can total a few pixels less than the
				// paper width.
				W = pr.fieldPercent * paperType.Width / 100;
				doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));

				printCenter(Functions.GetFarsiText(pr.title), pr.titleFont, X, Y, W, H, true);
				X += W;
			}
			Y += H;
		}

		public override void printContent()
		{
			X = F_X;

			H = Commons.Print.PrintManagment.GetTextHeight(Commons.Print.PrintFontClass.fontListText, " ");

			int c = 0;
			while (printRowIndex < data.Rows.Count)
			{
				DataRow dr = data.Rows[printRowIndex];

				X = F_X;
				W = currentPrintFields[0].fieldPercent * this.paperType.Width / 100;

				string price2 = dr["Amount"].ToString();
				// A zero amount is shown as an empty cell.
				if (price2.Equals("0"))
					price2 = "";
				else
					price2 = Functions.GetFarsiText(Functions.SeparateNumber(Convert.ToInt64(price2)));

				printRight(price2, currentPrintFields[0].dataFont, X, Y, W, H, true);
				X += W;

				W = currentPrintFields[1].fieldPercent * this.paperType.Width / 100;
				printRight(Functions.GetFarsiText(dr["BankAccountNo"].ToString()), currentPrintFields[1].dataFont, X, Y, W, H, true);
				X += W;

				W = currentPrintFields[2].fieldPercent * this.paperType.Width / 100;
				printRight(Functions.GetFarsiText(dr["AccountOwner"].ToString()), currentPrintFields[2].dataFont, X, Y, W, H, true);
				X += W;

				W = currentPrintFields[3].fieldPercent * this.paperType.Width / 100;
				printRight(Functions.GetFarsiText(dr["BankName"].ToString()), currentPrintFields[3].dataFont, X, Y, W, H, true);
				X += W;

				W = currentPrintFields[4].fieldPercent * this.paperType.Width / 100;
				printRight(Functions.GetFarsiText(dr["SerialNo"].ToString()), currentPrintFields[4].dataFont, X, Y, W, H, true);
				X += W;

				W = currentPrintFields[5].fieldPercent * this.paperType.Width / 100;
				printRight(Functions.GetFarsiText(DateTimeManager.ChangeDate(Convert.ToInt64(dr["ChequeDate"].ToString()))), currentPrintFields[5].dataFont, X, Y, W, H, true);
				X += W;

				W = currentPrintFields[6].fieldPercent * this.paperType.Width / 100;
				printRight(Functions.GetFarsiText(rowInd.ToString()), currentPrintFields[6].dataFont, X, Y, W, H, true);
				X += W;

				Y += H;

				c++;
				rowInd++;
				printRowIndex++;

				// Resetting CurrentStudentId when the next row has another id, or the table ends,
				// lets the footer print the total and the next header start fresh. The break also
				// makes each student begin on a new page.
				if (printRowIndex < data.Rows.Count)
				{
					if (CurrentStudentId != Convert.ToInt64(data.Rows[printRowIndex]["StudentId"].ToString()))
					{
						CurrentStudentId = 0;
						break;
					}
				}
				else
					CurrentStudentId = 0;


				// A page holds at most 15 rows of one student, and fewer if the footer space is
				// reached first.
				if (c == 15)
					break;

				if (Y >= paperHeight - F_Y - FOOTER_HEIGHT)
					break;
			}
		}

		public override void printFooter()
		{
			H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
			// The total row appears only on the page where the student's group closed; other pages
			// get no total.
			if (CurrentStudentId == 0)
			{
				X = F_X;
				W = currentPrintFields[0].fieldPercent * this.paperType.Width / 100;
				H *= 2;
				doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
				printRight(Functions.GetFarsiText(Functions.SeparateNumber(PaySum)), PrintFontClass.fontPrice, X, Y, W, H, true);
				X += W;
				W = currentPrintFields[1].fieldPercent * this.paperType.Width / 100;
				doc.Graphics.FillRectangle(fillBrush, new Rectangle(X, Y, W, H));
				printRight("جمع کل", PrintFontClass.fontPrice, X, Y, W, H, true);

				Y += H;

				Y += H;
			}
			X = F_X;
			W = this.paperType.Width;

		}

		/// <summary>
		/// Another page is requested while unprinted rows remain.
		/// </summary>
		public override bool hasNextPage()
		{
			if (printRowIndex < data.Rows.Count)
				return true;

			return false;
		}
	}

}
