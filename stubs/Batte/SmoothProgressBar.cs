// Stand-in for Batte.Utilities.Controls.SmoothProgressBar (an outside progress bar control the updater
// uses): a painted bar with the properties the updater sets.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Batte.Utilities.Controls
{
	public class SmoothProgressBar : Control
	{
		private int ii_minimum = 0;
		private int ii_maximum = 100;
		private int ii_value = 0;
		private int ii_step = 1;
		private Color ic_barColor = Color.Blue;
		private BorderStyle ie_border = BorderStyle.FixedSingle;

		public SmoothProgressBar()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		public int Minimum { get { return ii_minimum; } set { ii_minimum = value; Invalidate(); } }
		public int Maximum { get { return ii_maximum; } set { ii_maximum = value; Invalidate(); } }
		public int Step { get { return ii_step; } set { ii_step = value; } }
		public Color BarColor { get { return ic_barColor; } set { ic_barColor = value; Invalidate(); } }
		public BorderStyle Border { get { return ie_border; } set { ie_border = value; Invalidate(); } }

		public int Value
		{
			get { return ii_value; }
			set { ii_value = Math.Max(ii_minimum, Math.Min(ii_maximum, value)); Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			int li_range = ii_maximum - ii_minimum;
			int li_width = li_range > 0 ? (int)((long)ClientSize.Width * (ii_value - ii_minimum) / li_range) : 0;

			using(Brush brush = new SolidBrush(ic_barColor))
				e.Graphics.FillRectangle(brush, 0, 0, li_width, ClientSize.Height);
			if(ie_border == BorderStyle.FixedSingle)
				ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
			else if(ie_border == BorderStyle.Fixed3D)
				ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.Sunken);
		}
	}
}
