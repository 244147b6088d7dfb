// A small stand-in for the commercial Janus GridEX grid, built on DataGridView; only the members
// this program calls. This file: format styles and saved layouts.
using System.Collections.Generic;
using System.Drawing;

namespace Janus.Windows.GridEX
{
    /// <summary>
    /// Row styling. Only BackColor of GridEX.AlternatingRowFormatStyle is drawn; the rest is kept
    /// so the designer code compiles.
    /// </summary>
    public class GridEXFormatStyle
    {
        public Color BackColor { get; set; }
        public Color BackColorGradient { get; set; }
        public BackgroundGradientMode BackgroundGradientMode { get; set; }
        public Appearance Appearance { get; set; }
        public float FontSize { get; set; }
        public TextAlignment LineAlignment { get; set; }
        public TextAlignment TextAlignment { get; set; }
    }

    /// <summary>A saved Janus layout. Stored only; its LayoutString is not applied.</summary>
    public class GridEXLayout
    {
        public bool IsCurrentLayout { get; set; }
        public string Key { get; set; }
        public string LayoutString { get; set; }
    }

    public class GridEXLayoutCollection
    {
        readonly List<GridEXLayout> list = new List<GridEXLayout>();

        public void AddRange(GridEXLayout[] layouts) { list.AddRange(layouts); }
    }
}
