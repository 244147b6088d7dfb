/*
 * Provides an abstract base for drawing one printed page at a time onto the Graphics of a
 * PrintPageEventArgs. Derived report classes supply the page content through hasNextPage,
 * printHeader, printContent and printFooter. The constructor reduces the supplied paper size by
 * its margins and swaps width and height for landscape. Subclasses draw into these reduced
 * dimensions, starting from the margin origin held in F_X and F_Y. Every text helper draws with
 * right-to-left StringFormat settings and a copy of the caller's font that FindBestFitFont shrinks
 * until the text fits its box. setDocument points the same manager at the next page's event
 * arguments.
 */
using System;
using System.Linq;
using System.Xml.Xsl;
using System.Net.Mail;
using System.Drawing;
using System.Web.Services;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace Commons.Print
{
	public abstract class PrintManager
	{
		/// <summary>
		/// All drawing goes to doc.Graphics, so each new page's event arguments are swapped in
		/// through setDocument.
		/// </summary>
		protected System.Drawing.Printing.PrintPageEventArgs doc = null;
		/// <summary>
		/// This object is shared with the caller and changed in place by the constructor, so
		/// afterwards Width and Height hold the printable area rather than the full sheet.
		/// </summary>
		protected PaperTypeClass paperType = null;		


		#region Variables
		/// <summary>
		/// Fixed page height that derived classes use for page breaking; it is not derived from
		/// paperType.
		/// </summary>
		protected int paperHeight = 1069;
		/// <summary>
		/// Origin of the printable area; the constructor overwrites these defaults with the paper's
		/// left and top margins.
		/// </summary>
		protected int F_X = 50;
		protected int F_Y = 60;
		protected int marginW = 4;
		protected int marginH = 4;
		protected int marginTop = 50;
		protected int word_space = 5;
		#endregion

		protected printFields[] currentPrintFields = null;
		protected Pen pen;
		protected Brush brush, brush2;
		/// <summary>
		/// Light gray fill for shaded cells; unlike the stock pen and brushes, it is a new object
		/// created per instance.
		/// </summary>
		protected SolidBrush fillBrush = null;

		public PrintManager(System.Drawing.Printing.PrintPageEventArgs doc, PaperTypeClass paperType)
		{
			this.doc = doc;
			this.paperType = paperType;

			// Margins are subtracted on the caller's object, so passing the same PaperTypeClass to
			// a second manager subtracts them again; e.g. an 850 x 1100 sheet with margins of 50
			// on every side becomes 750 x 1000.
			this.paperType.Width -= (this.paperType.MarginLeft + this.paperType.MarginRight);
			this.paperType.Height -= (this.paperType.MarginTop + this.paperType.MarginBottom);

			// The swap comes after margin subtraction, so in landscape the printable width is the
			// original height minus the top and bottom margins.
			if(this.paperType.IsLandscape)
			{
				int t = this.paperType.Width;
				this.paperType.Width = this.paperType.Height;
				this.paperType.Height = t;
			}

			F_X = this.paperType.MarginLeft;
			F_Y = this.paperType.MarginTop;
			pen = System.Drawing.Pens.Black;
			brush = System.Drawing.Brushes.Black;
			brush2 = System.Drawing.Brushes.Silver;
			fillBrush = new SolidBrush(Color.FromArgb(234, 234, 234));
		}

		/// <summary>
		/// Retargets drawing to a new page while keeping the paper settings and any paging state
		/// held by the subclass.
		/// </summary>
		public void setDocument(System.Drawing.Printing.PrintPageEventArgs doc)
		{
			this.doc = doc;
		}
		/// <summary>
		/// Returns the first font, shrinking by 10% per step, whose measured or estimated wrapped
		/// size fits proposedSize; the font passed in is disposed once a smaller one is made, so
		/// callers pass a fresh copy.
		/// </summary>
		private Font FindBestFitFont(Graphics g, String text, Font font, Size proposedSize)
		{
			while (true)
			{
				SizeF size = g.MeasureString(text, font);

				// It fits, back out
				if (size.Height <= proposedSize.Height &&
					size.Width <= proposedSize.Width) { return font; }
				// Estimates wrapping: line_num is how many lines of the measured height fit the
				// box (at least one), and the one-line width is spread over them. E.g. a 100x40
				// box and text measuring 250x15 gives 2 lines, width 125, too wide; at 90%
				// measuring 225x13.5 it is still 2 lines of 112; at 202.5x12.15 it is 3 lines of
				// 67, height 36, which fits.
				int line_num = (int)(proposedSize.Height / size.Height);
				if (line_num == 0) line_num = 1;
				int rect_width = (int)(size.Width / line_num);
				int rect_height = (int)(size.Height * line_num);
				if (rect_width <= proposedSize.Width && rect_height <= proposedSize.Height)
					return font;
				// Try a smaller font (90% of old size)
				Font oldFont = font;
				font = new Font(font.Name, (float)(font.Size * .9), font.Style);
				// The old font is disposed only after the smaller one has been built from its name
				// and style.
				oldFont.Dispose();
			} // While
		}

		/// <summary>
		/// Draws the border if asked, then the image file stretched to a fixed width of 20 and the
		/// box's inner height, centred horizontally; e.g. x=100 and w=60 place it at x=120.
		/// </summary>
		protected void printPicture(string picName,int x, int y, int w, int h, bool hasBorder)
		{	
			if(hasBorder)
			{
				doc.Graphics.DrawRectangle(pen,x, y, w, h);
			}
			int new_w = 20;
			int new_x = x+(w-new_w)/2;
			Rectangle myRectangle = new System.Drawing.Rectangle(x+1,y+1,w-1,h-1);
			Image image = System.Drawing.Image.FromFile(picName);
			doc.Graphics.DrawImage(image,new_x, y+1, new_w, h-1);

		}
		/// <summary>
		/// Draws the selected border sides, then st fitted to the w x h box with the given
		/// alignment.
		/// </summary>
		protected void PrintText(string st, Font font, int x, int y, int w, int h, 
			PrintTextBorders border ,PrintTextAlign align)
		{
			// All draws the full rectangle; other values draw only the sides listed below, and a
			// value not listed, such as None, draws no lines.
			if(border == PrintTextBorders.All)
			{
				doc.Graphics.DrawRectangle(pen,x,y,w,h);
			}
			else
			{
				bool hasUp = false, hasLeft = false, hasRight = false, hasDown = false;
				switch(border)
				{
					case PrintTextBorders.Bottom:
						hasDown = true;
						break;
					case PrintTextBorders.BottomLeft:
						hasDown = true;
						hasLeft = true;
						break;
					case PrintTextBorders.BottomRight:
						hasDown = true;
						hasRight = true;
						break;
					case PrintTextBorders.Left:
						hasLeft = true;
						break;
					case PrintTextBorders.LeftRight:
						hasLeft = true;
						hasRight = true;
						break;
					case PrintTextBorders.Right:
						hasRight = true;
						break;
					case PrintTextBorders.Top:
						hasUp = true;
						break;
					case PrintTextBorders.TopBottom:
						hasUp = true;
						hasDown = true;
						break;
					case PrintTextBorders.TopLeft:
						hasUp = true;
						hasLeft = true;
						break;
					case PrintTextBorders.TopRight:
						hasUp = true;
						hasRight = true;
						break;
				}
				if(hasUp)
					doc.Graphics.DrawLine(pen,x,y,x+w,y);
				if(hasLeft)
					doc.Graphics.DrawLine(pen,x,y,x,y+h);
				if(hasRight)
					doc.Graphics.DrawLine(pen,x+w,y,x+w,y+h);
				if(hasDown)
					doc.Graphics.DrawLine(pen,x,y+h,x+w,y+h);
			}

			// Because DirectionRightToLeft is set below, Near is the right edge and Far the left,
			// so the Left* cases use Far and the Right* cases use Near.
			StringFormat format = new StringFormat();
			switch(align)
			{
				case PrintTextAlign.CenterBottom:
					format.Alignment = StringAlignment.Center;
					format.LineAlignment = StringAlignment.Far;
					break;
				case PrintTextAlign.CenterMiddle:
					format.Alignment = StringAlignment.Center;
					format.LineAlignment = StringAlignment.Center;
					break;
				case PrintTextAlign.CenterTop:
					format.Alignment = StringAlignment.Center;
					format.LineAlignment = StringAlignment.Near;
					break;
				case PrintTextAlign.LeftBottom:
					format.Alignment = StringAlignment.Far;
					format.LineAlignment = StringAlignment.Far;
					break;
				case PrintTextAlign.LeftMiddle:
					format.Alignment = StringAlignment.Far;
					format.LineAlignment = StringAlignment.Center;
					break;
				case PrintTextAlign.LeftTop:
					format.Alignment = StringAlignment.Far;
					format.LineAlignment = StringAlignment.Near;
					break;
				case PrintTextAlign.RightBottom:
					format.Alignment = StringAlignment.Near;
					format.LineAlignment = StringAlignment.Far;
					break;
				case PrintTextAlign.RightMiddle:
					format.Alignment = StringAlignment.Near;
					format.LineAlignment = StringAlignment.Center;
					break;
				case PrintTextAlign.RightTop:
					format.Alignment = StringAlignment.Near;
					format.LineAlignment = StringAlignment.Near;
					break;
			}
			// LineLimit shows only whole lines, and NoClip lets glyphs extend past the box.
			format.FormatFlags = StringFormatFlags.DirectionRightToLeft | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;

			// A copy is passed because FindBestFitFont may dispose the font it receives.
			Font txtFont = new Font(font.FontFamily.Name, font.Size, font.Style);
			txtFont = FindBestFitFont(doc.Graphics,st, txtFont,new Size(w, h));

			RectangleF rectF = new RectangleF(x, y, w, h);
			doc.Graphics.DrawString(st, txtFont, brush, rectF, format);

		}

		/// <summary>
		/// A full border by default; with hasBorder false, the text is centred with no lines.
		/// </summary>
		protected void printCenter(string st, Font font, int x, int y, int w, int h, bool hasBorder = true)	
		{
			PrintTextBorders border = PrintTextBorders.None;
			PrintTextAlign align = PrintTextAlign.CenterMiddle;
			if(hasBorder)
			{
				border = PrintTextBorders.All;
			}
			PrintText(st, font, x, y, w, h, border, align);
		}

		/// <summary>
		/// Draws only the left and right edges, leaving the top and bottom open.
		/// </summary>
		protected void printCenter2(string st, Font font, int x, int y, int w, int h, bool hasBorder)
		{
			PrintTextBorders border = PrintTextBorders.LeftRight;
			PrintTextAlign align = PrintTextAlign.CenterMiddle;
			PrintText(st, font, x, y, w, h, border, align);
		}

		/// <summary>
		/// Writes st vertically; the fit check measures the text horizontally against w and h, not
		/// in its vertical layout.
		/// </summary>
		protected void printRightVretically(string st, Font font, int x, int y, int w, int h, bool hasBorder)
		{
			if(hasBorder)
			{
				doc.Graphics.DrawRectangle(pen,x,y,w,h);
			}
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Near;
			format.LineAlignment = StringAlignment.Center;
			format.FormatFlags = StringFormatFlags.DirectionVertical;
			Font txtFont = new Font(font.FontFamily.Name, font.Size, font.Style);
			txtFont = FindBestFitFont(doc.Graphics,st, txtFont,new Size(w, h));
			RectangleF rectF = new RectangleF(x, y, w, h);	
			doc.Graphics.DrawString(st, txtFont, brush, rectF, format);
		}
		protected void printCenterVretically(string st, Font font, int x, int y, int w, int h, bool hasBorder)
		{
			if(hasBorder)
			{
				doc.Graphics.DrawRectangle(pen,x,y,w,h);
			}
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			format.FormatFlags = StringFormatFlags.DirectionVertical | StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
			Font txtFont = new Font(font.FontFamily.Name, font.Size, font.Style);
			txtFont = FindBestFitFont(doc.Graphics,st, txtFont,new Size(w, h));
			RectangleF rectF = new RectangleF(x, y, w, h);	
			doc.Graphics.DrawString(st, txtFont, brush, rectF, format);
		}
		/// <summary>
		/// Joins the lines with newlines (an empty array gives an empty string) and draws them as
		/// one vertical block.
		/// </summary>
		protected void printCenterVretically(string[] st, Font font, int x, int y, int w, int h, bool hasBorder)
		{
			if(hasBorder)
			{
				doc.Graphics.DrawRectangle(pen,x,y,w,h);
			}
			string s = "";
			if(st.Length>0)
			{
				s = st[0];
				for(int i=1;i<st.Length;i++)
					s+="\n" + st[i];
			}
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			format.FormatFlags = StringFormatFlags.DirectionVertical | StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
			RectangleF rectF = new RectangleF(x, y, w, h);
			Font txtFont = new Font(font.FontFamily.Name, font.Size, font.Style);
			txtFont = FindBestFitFont(doc.Graphics,s, txtFont,new Size(w, h));
			doc.Graphics.DrawString(s, txtFont, brush, rectF, format);
		}
		/// <summary>
		/// Maps the bool border flag onto PrintText with top-left alignment.
		/// </summary>
		protected void printLeft(string st, Font font, int x, int y, int w, int h, bool hasBorder)
		{
			PrintTextBorders border = PrintTextBorders.None;
			PrintTextAlign align = PrintTextAlign.LeftTop;
			if(hasBorder)
			{
				border = PrintTextBorders.All;
			}
			PrintText(st, font, x, y, w, h, border, align);
		}

		protected void printLeft2(string st, Font font, int x, int y, int w, int h, bool hasBorder)
		{
			PrintTextBorders border = PrintTextBorders.LeftRight;
			PrintTextAlign align = PrintTextAlign.LeftTop;

			PrintText(st, font, x, y, w, h, border, align);

		}

		protected void printRight(string st, Font font, int x, int y, int w, int h, bool hasBorder = true)
		{
			PrintTextBorders border = PrintTextBorders.None;
			PrintTextAlign align = PrintTextAlign.RightTop;
			if(hasBorder)
			{
				border = PrintTextBorders.All;
			}
			PrintText(st, font, x, y, w, h, border, align);

		}
		protected void printRight2(string st, Font font, int x, int y, int w, int h, bool hasBorder)
		{
			PrintTextBorders border = PrintTextBorders.LeftRight;
			PrintTextAlign align = PrintTextAlign.RightTop;

			PrintText(st, font, x, y, w, h, border, align);
		}
		/// <summary>
		/// The array overloads join st with newlines and draw it directly instead of through
		/// PrintText, with only DirectionRightToLeft set, so lines wrap and clip normally and the
		/// block is centred vertically.
		/// </summary>
		protected void printLeft(string[] st, Font font, int x, int y, int w, int h, bool hasBorder)
		{
			if(hasBorder)
			{
				doc.Graphics.DrawRectangle(pen,x,y,w,h);
			}
			string s = "";
			if(st.Length>0)
			{
				s = st[0];
				for(int i=1;i<st.Length;i++)
					s+="\n" + st[i];
			}

			StringFormat format = new StringFormat();
			// Far is the left edge under the right-to-left flag.
			format.Alignment = StringAlignment.Far;
			format.LineAlignment = StringAlignment.Center;
			format.FormatFlags = StringFormatFlags.DirectionRightToLeft;
			RectangleF rectF = new RectangleF(x, y, w, h);
			Font txtFont = new Font(font.FontFamily.Name, font.Size, font.Style);
			txtFont = FindBestFitFont(doc.Graphics,s, txtFont,new Size(w, h));
			doc.Graphics.DrawString(s, txtFont, brush, rectF, format);
		}
		/// <summary>
		/// With hasBorder, only the two vertical edges are drawn.
		/// </summary>
		protected void printLeft2(string[] st, Font font, int x, int y, int w, int h, bool hasBorder)
		{
			if(hasBorder)
			{	
				doc.Graphics.DrawLine(pen, x, y,x, y+h);
				doc.Graphics.DrawLine(pen, x+w, y, x+w, y+h);
			}
			string s = "";
			if(st.Length>0)
			{
				s = st[0];
				for(int i=1;i<st.Length;i++)
					s+="\n" + st[i];
			}

			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Far;
			format.LineAlignment = StringAlignment.Center;
			format.FormatFlags = StringFormatFlags.DirectionRightToLeft;
			RectangleF rectF = new RectangleF(x, y, w, h);
			Font txtFont = new Font(font.FontFamily.Name, font.Size, font.Style);
			txtFont = FindBestFitFont(doc.Graphics,s, txtFont,new Size(w, h));
			doc.Graphics.DrawString(s, txtFont, brush, rectF, format);
		}
		protected void printRight(string[] st, Font font, int x, int y, int w, int h, bool hasBorder)
		{
			if(hasBorder)
			{
				doc.Graphics.DrawRectangle(pen,x,y,w,h);
			}
			string s = "";
			if(st.Length>0)
			{
				s = st[0];
				for(int i=1;i<st.Length;i++)
					s+="\n" + st[i];
			}

			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Near;
			format.LineAlignment = StringAlignment.Center;
			format.FormatFlags = StringFormatFlags.DirectionRightToLeft;
			RectangleF rectF = new RectangleF(x, y, w, h);
			Font txtFont = new Font(font.FontFamily.Name, font.Size, font.Style);
			txtFont = FindBestFitFont(doc.Graphics,s, txtFont,new Size(w, h));
			doc.Graphics.DrawString(s, txtFont, brush, rectF, format);
		}

		protected void printCenter(string[] st, Font font, int x, int y, int w, int h, bool hasBorder)
		{
			if(hasBorder)
			{
				doc.Graphics.DrawRectangle(pen,x,y,w,h);
			}
			string s = "";
			if(st.Length>0)
			{
				s = st[0];
				for(int i=1;i<st.Length;i++)
					s+="\n" + st[i];
			}

			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			format.FormatFlags = StringFormatFlags.DirectionRightToLeft;
			RectangleF rectF = new RectangleF(x, y, w, h);
			Font txtFont = new Font(font.FontFamily.Name, font.Size, font.Style);
			txtFont = FindBestFitFont(doc.Graphics,s, txtFont,new Size(w, h));
			doc.Graphics.DrawString(s, txtFont, brush, rectF, format);
		}

		/// <summary>
		/// Subclasses implement paging: hasNextPage reports whether content remains, and the three
		/// print steps lay out the current page.
		/// </summary>
		public abstract bool hasNextPage();
		public abstract void printHeader();
		public abstract void printContent();
		public abstract void printFooter();
	}

	/// <summary>
	/// Per-column settings of the kind held in currentPrintFields; the class has no behaviour of
	/// its own.
	/// </summary>
	public class printFields
	{
		public int colOrder;
		public string fieldName;
		public int fieldPercent;
		public int sortCode;
		public bool isDateField;
		public bool isVertical;
		public bool isMainField;
		public bool isPrimitiveSortCode;
		public string title;
		public Font titleFont;
		public Font dataFont;
	}

}
