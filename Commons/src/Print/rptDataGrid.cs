/*
 * Prints the rows of a DataGridView as a right-to-left table across as many pages as needed, using
 * the columns and titles in a PrintedOption. Each page is laid out by printHeader, printContent
 * and printFooter in that order, and all three share the running X/Y cursor. printRowIndex carries
 * the next row to print from page to page. printContent stops once the cursor passes the footer
 * reserve, and hasNextPage compares printRowIndex with the row count. Column totals accumulate in
 * DataSum across pages and print on the last page only.
 */
using System;
using System.Xml.Xsl;
using System.Net.Mail;
using System.Drawing;
using System.Web.Services;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Windows.Forms;


namespace Commons.Print
{
	class rptDataGrid : PrintManager
	{
		#region Variables
		private int X;
		private int Y;
		private int W;
		private int H;
		int printRowIndex = 0;
		/// <summary>
		/// Vertical space reserved at the bottom of each page, set by calcFooterHeight.
		/// </summary>
		int FOOTER_HEIGHT = 40;
		/// <summary>
		/// Total of the configured column widths; each printed column gets its share of
		/// paperType.Width in proportion to this.
		/// </summary>
		int dgvWidth = 800;

		System.Windows.Forms.DataGridView dgv1 = null;
		PrintedOption option = null;
		/// <summary>
		/// Running totals indexed like option.listOptions, kept across pages.
		/// </summary>
		long[] DataSum = null;

		#endregion

		/// <summary>
		/// Footer height and total width are computed before any page is drawn, and DataSum is
		/// sized to the column list.
		/// </summary>
		public rptDataGrid(System.Drawing.Printing.PrintPageEventArgs doc, System.Windows.Forms.DataGridView dgv1,PrintedOption option,PaperTypeClass paperType): base(doc,paperType)
		{
			this.F_X = paperType.MarginLeft;
			this.F_Y = paperType.MarginTop;

			this.dgv1 = dgv1;
			this.option = option;
			printRowIndex = 0;
			calcFooterHeight();
			calcDataGridViewWidth();
			DataSum = new long[option.listOptions.Length];
			for(int j=0;j<DataSum.Length;j++)DataSum[j] = 0;
		}

		/// <summary>
		/// A zero total would make the width scaling in the header, rows and totals row divide by
		/// zero.
		/// </summary>
		private void calcDataGridViewWidth()
		{
			int dgvWidth = 0;
			for (int i = 0; i < option.listOptions.Length; i++)
			{
				dgvWidth += option.listOptions[i].width;
			}
			this.dgvWidth = dgvWidth;
		}

		/// <summary>
		/// Reserves 40 when both footers are empty; otherwise one line per wrapped footer line plus
		/// 20, e.g. line height 15 with 2 report-footer lines and 1 page-footer line gives 65.
		/// </summary>
		private void calcFooterHeight()
		{
			if(option.reportFooter.Equals("") && option.pageFooter.Equals(""))
			{
				FOOTER_HEIGHT = 40;
			}
			else
			{
				string[] st1 = PrintManagment.SpliteText(PrintFontClass.fontAllText, option.reportFooter, paperType.Width);
				string[] st2 = PrintManagment.SpliteText(PrintFontClass.fontAllText, option.pageFooter, paperType.Width);
				int h = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
				FOOTER_HEIGHT = h * (st1.Length + st2.Length) + 20;
			}
		}


		public override void printHeader()
		{
			X = F_X;
			Y = F_Y;
			W = paperType.Width;
			H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");
			// The report title prints only while no row has been printed, i.e. on the first page;
			// the page title prints on every page.
			if(printRowIndex == 0 && !option.reprotTitle.Equals(""))
			{
				string[] st = PrintManagment.SpliteText(PrintFontClass.fontAllText, option.reprotTitle, paperType.Width);
				printCenter(option.reprotTitle, PrintFontClass.fontAllText, X, Y, W, H*st.Length, false);
				Y += H * st.Length;
			}
			if(!option.pageTitle.Equals(""))
			{
				string[] st = PrintManagment.SpliteText(PrintFontClass.fontAllText, option.pageTitle, paperType.Width);
				printCenter(option.pageTitle, PrintFontClass.fontAllText, X, Y, W, H * st.Length, false);
				Y += H * st.Length;
			}
			// The column header row is two title-font lines tall.
			H = PrintManagment.GetTextHeight(PrintFontClass.fontListTitle, " ");
			H *= 2;
			// Columns run from last to first, left to right, so the first column sits at the right
			// edge; e.g. widths 100 and 300 (dgvWidth 400) on a 700-wide area give 525 then 175,
			// and integer division can leave the row slightly short.
			for(int i=option.listOptions.Length-1;i>=0;i--)
			{
				W = (option.listOptions[i].width*paperType.Width)/dgvWidth;
				
				doc.Graphics.FillRectangle(fillBrush, new System.Drawing.Rectangle(X, Y, W, H));
				printCenter(PrintManagment.GetFarsiText(option.listOptions[i].title), PrintFontClass.fontListTitle, X, Y, W, H, true);

				X += W;
			}
			Y  += H;
		}

		public override void printContent()
		{
			X = F_X;
			// Resumes at printRowIndex, starting from the Y where the header stopped.
			for(int i=printRowIndex;i<dgv1.Rows.Count;i++)
			{
				H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");
				// The row is counted before drawing, so the row that crosses the limit below is
				// still drawn and counted as printed.
				printRowIndex++;
				DataGridViewRow row = dgv1.Rows[i];
				X = F_X;
				for(int j=option.listOptions.Length-1;j>=0;j--)
				{
					W = (option.listOptions[j].width * paperType.Width) / dgvWidth;
					string strData;
					strData = "";
					// Odd grid indices are shaded, so the pattern follows the grid and continues
					// across pages.
					if(i%2 == 1)
					{
						doc.Graphics.FillRectangle(fillBrush, new System.Drawing.Rectangle(X , Y, W, H));
					}
					if(row.Cells[option.listOptions[j].colIndex].Value != null)
					{
						strData = row.Cells[option.listOptions[j].colIndex].Value.ToString();
					}
					// Summed columns have Latin and Arabic commas removed before parsing; values
					// that still fail to parse as long, such as decimals or text, add nothing.
					if(option.listOptions[j].HasSum)
					{
						long temp = 0;
						string st = strData.Replace(",", "");
						st = st.Replace("،", "");
						if(long.TryParse(st, out temp))
						{
							DataSum[j] += temp;
						}
					}
					// Boolean cell text, trimmed and compared case-insensitively, is replaced by
					// fixed Persian words.
					if(strData.Trim().ToLower().Equals("false")) 
					{
						strData = "خير";
						printRight((strData), PrintFontClass.fontListText, X, Y, W, H, true); 
					}
					else if(strData.Trim().ToLower().Equals("true")) 
					{
						strData = "بله";
						printRight((strData), PrintFontClass.fontListText, X, Y, W, H, true);
					}
					else
					{
						strData = PrintManagment.GetFarsiText(strData);
						printRight((strData), PrintFontClass.fontListText, X, Y, W, H, true);
					}
					X += W;
				}
				
				Y += H;
				// The page ends once the cursor reaches paperHeight minus the top margin and the
				// footer reserve; the check comes after the row is drawn.
				if (Y >= paperHeight - F_Y - FOOTER_HEIGHT)
					break;
			}
		}

		public override void printFooter()
		{

			X = F_X;
			W = paperType.Width;
			H = PrintManagment.GetTextHeight(PrintFontClass.fontAllText, " ");

			#region printSum
			// After printContent has run, no remaining rows means this is the last page, so the
			// totals row appears only there.
			if(!hasNextPage())
			{
				bool isSumExist = false;
				foreach(PrintedListOption option1 in option.listOptions)
				{
					if (option1.HasSum)
					{
						isSumExist = true;
						break;
					}
				}
				if(isSumExist)
				{
					H = PrintManagment.GetTextHeight(PrintFontClass.fontListText, " ");
					H *= 2;
					X = F_X;
					int titlePosition = FindSumTitlePosition(); 
					for(int i=option.listOptions.Length-1;i>=0;i--)
					{
						W = ((option.listOptions[i].width*paperType.Width) /dgvWidth);
						string strData = "";
						if(i== titlePosition)
						{
							strData = "جمع کل:";
						}
						doc.Graphics.FillRectangle(fillBrush, new System.Drawing.Rectangle(X, Y, W, H));
						if(option.listOptions[i].HasSum)
						{
							strData = DataSum[i].ToString();
						}
						
						strData = PrintManagment.GetFarsiText(strData);
						printRight((strData), PrintFontClass.fontListText, X, Y, W, H, true);
						X += W;
					}
					Y += H;
					// Restores a single list-text line height for the spacing below.
					H /= 2;
					X = F_X;
					W = paperType.Width;
				}
			}
			#endregion
			

			// Leaves one line of space between the table and the footers.
			Y += H;
			if(!option.pageFooter.Equals(""))
			{
				string[] st = PrintManagment.SpliteText(PrintFontClass.fontAllText, option.pageFooter, paperType.Width);
				printRight(option.pageFooter, PrintFontClass.fontAllText, X, Y, W, H * st.Length, false);
				Y += H * st.Length;
			}

			// The report footer prints only on the last page, even though calcFooterHeight
			// reserves room for it on every page.
			if(!hasNextPage() && !option.reportFooter.Equals(""))
			{
				string[] st = PrintManagment.SpliteText(PrintFontClass.fontAllText, option.reportFooter, paperType.Width);
				printRight(option.reportFooter, PrintFontClass.fontAllText, X, Y, W, H * st.Length, false);
				Y += H * st.Length;
			}
			int count = 0;
			if(dgv1 != null)
			{
				count = dgv1.Rows.Count;
			}
			// When rows remain, adds a continuation note, right-aligned in a fixed 400-wide box at
			// the left margin.
			if(count > printRowIndex)
			{
				W = 400;
				printRight("ادامه در صفحه بعد", PrintFontClass.fontAllText, X, Y, W, H, false);
				Y += H;
			}
		}

		/// <summary>
		/// Picks the column for the totals label: the widest column before the first summed one,
		/// with ties going to the later index. E.g. widths 80, 120, 120 with the first sum at index
		/// 3 give 2. If the first column is summed, it returns -1 and no label prints.
		/// </summary>
		private int FindSumTitlePosition()
		{
			int fixedPosition = -1;
			int sumPosition = -1;
			for(int i=0; i<option.listOptions.Length; i++)
			{
				if(option.listOptions[i].HasSum)
				{
					sumPosition = i;
					break;
				}
			}
			fixedPosition = sumPosition-1;
			for(int i=sumPosition-2;i>=0;i--)
			{
				if(option.listOptions[i].width > option.listOptions[fixedPosition].width)
				{
					fixedPosition = i;
				}
			}
			
			return fixedPosition;
		}

		/// <summary>
		/// True while the grid has rows beyond printRowIndex; a null grid counts as empty.
		/// </summary>
		public override bool hasNextPage()
		{
			int count = 0;
			if(dgv1 != null)
			{
				count = dgv1.Rows.Count;
			}
			return count  > printRowIndex;
		}
	}
}
