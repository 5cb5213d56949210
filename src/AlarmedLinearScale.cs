using System;
using System.ComponentModel;
using System.Drawing;

namespace Dratalin.HMI
{
	/// <summary>
	/// A straight scale with major and minor ticks, tick labels and optional low and high alarm
	/// zones, drawn beside the bar of a BarMeter or Thermometer.
	/// </summary>
	public class AlarmedLinearScale
	{
		#region Field Declarations
		/// <summary>
		/// Width in pixels of the coloured alarm strip along the axis line.
		/// </summary>
		private const int AlarmStripWidth = 3;

		private AxisPlacement m_placement;
		private decimal m_minValue = 0.0m;
		private decimal m_maxValue = 10.0m;
		private int m_majorTickCount = 4;
		private int m_minorTickCount = 4;
		private Color m_majorTickColor = Color.Black;
		private Color m_minorTickColor = Color.Black;
		private bool m_labelsVisible = true;
		private Font m_labelFont = new Font("Arial", 8, FontStyle.Regular);
		private int m_labelPrecision = 0;
		private Color m_tickLabelColor = Color.Black;
		private bool m_lowAlarmEnable = false;
		private bool m_highAlarmEnable = false;
		private double m_lowAlarmValue = 2.5;
		private double m_highAlarmValue = 7.5;
		private Color m_lowAlarmColor = Color.Lime;
		private Color m_highAlarmColor = Color.Red;
		#endregion

		#region Constructors
		public AlarmedLinearScale(AxisPlacement placement)
		{
			m_placement = placement;
		}
		#endregion

		#region Properties
		[Description("The side of the bar on which the scale is drawn")]
		public AxisPlacement Placement
		{
			get
			{
				return m_placement;
			}
			set
			{
				m_placement = value;
			}
		}
		[DefaultValue(typeof(decimal), "0"), Description("The value at the start of the scale")]
		public decimal MinValue
		{
			get
			{
				return m_minValue;
			}
			set
			{
				m_minValue = value;
			}
		}
		[DefaultValue(typeof(decimal), "10"), Description("The value at the end of the scale")]
		public decimal MaxValue
		{
			get
			{
				return m_maxValue;
			}
			set
			{
				m_maxValue = value;
			}
		}
		[DefaultValue(4), Description("The number of major ticks between the two end points")]
		public int MajorTickCount
		{
			get
			{
				return m_majorTickCount;
			}
			set
			{
				m_majorTickCount = value;
			}
		}
		[DefaultValue(4), Description("The number of minor ticks between each major tick")]
		public int MinorTickCount
		{
			get
			{
				return m_minorTickCount;
			}
			set
			{
				m_minorTickCount = value;
			}
		}
		[DefaultValue(typeof(Color), "Black"), Description("The color used for major ticks and the axis line")]
		public Color MajorTickColor
		{
			get
			{
				return m_majorTickColor;
			}
			set
			{
				m_majorTickColor = value;
			}
		}
		[DefaultValue(typeof(Color), "Black"), Description("The color used for minor ticks")]
		public Color MinorTickColor
		{
			get
			{
				return m_minorTickColor;
			}
			set
			{
				m_minorTickColor = value;
			}
		}
		[DefaultValue(true), Description("Shows or hides the tick labels")]
		public bool LabelsVisible
		{
			get
			{
				return m_labelsVisible;
			}
			set
			{
				m_labelsVisible = value;
			}
		}
		[Description("The font used for tick labels")]
		public Font LabelFont
		{
			get
			{
				return m_labelFont;
			}
			set
			{
				m_labelFont = value;
			}
		}
		[DefaultValue(0), Description("The number of decimal places displayed by the tick labels")]
		public int LabelPrecision
		{
			get
			{
				return m_labelPrecision;
			}
			set
			{
				m_labelPrecision = value;
			}
		}
		[DefaultValue(typeof(Color), "Black"), Description("The color to be used for the tick labels")]
		public Color TickLabelColor
		{
			get
			{
				return m_tickLabelColor;
			}
			set
			{
				m_tickLabelColor = value;
			}
		}
		[DefaultValue(false), Description("Enables or disables the low alarm display")]
		public bool LowAlarmEnable
		{
			get
			{
				return m_lowAlarmEnable;
			}
			set
			{
				m_lowAlarmEnable = value;
			}
		}
		[DefaultValue(false), Description("Enables or disables the high alarm display")]
		public bool HighAlarmEnable
		{
			get
			{
				return m_highAlarmEnable;
			}
			set
			{
				m_highAlarmEnable = value;
			}
		}
		[DefaultValue(2.5), Description("The value used for the low alarm")]
		public double LowAlarmValue
		{
			get
			{
				return m_lowAlarmValue;
			}
			set
			{
				m_lowAlarmValue = value;
			}
		}
		[DefaultValue(7.5), Description("The value used for the high alarm")]
		public double HighAlarmValue
		{
			get
			{
				return m_highAlarmValue;
			}
			set
			{
				m_highAlarmValue = value;
			}
		}
		[DefaultValue(typeof(Color), "Lime"), Description("The color used for the low alarm")]
		public Color LowAlarmColor
		{
			get
			{
				return m_lowAlarmColor;
			}
			set
			{
				m_lowAlarmColor = value;
			}
		}
		[DefaultValue(typeof(Color), "Red"), Description("The color used for the high alarm")]
		public Color HighAlarmColor
		{
			get
			{
				return m_highAlarmColor;
			}
			set
			{
				m_highAlarmColor = value;
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Returns the width of the widest and the height of the tallest tick label, as measured by
		/// g. The size is measured even when the labels are hidden.
		/// </summary>
		public SizeF GetMaxLabelSizeF(Graphics g)
		{
			SizeF result = SizeF.Empty;
			int intervals = this.MajorIntervals;
			for (int i = 0; i <= intervals; i++)
			{
				SizeF size = g.MeasureString(this.GetLabel(i), m_labelFont);
				result.Width = Math.Max(result.Width, size.Width);
				result.Height = Math.Max(result.Height, size.Height);
			}
			return result;
		}
		/// <summary>
		/// Draws the scale in rc. A Left scale has its axis on the right edge of rc with ticks and
		/// labels to the left of it; a Top scale has its axis on the bottom edge with ticks and
		/// labels above it. Values map onto rc the same way the controls place their bar: MinValue
		/// at rc.Bottom (or rc.Left) and MaxValue at rc.Top (or rc.Right).
		/// </summary>
		public void Draw(Graphics g, Rectangle rc)
		{
			bool vertical = (m_placement == AxisPlacement.Left);
			SizeF maxLabelSize = this.GetMaxLabelSizeF(g);
			// Major ticks are half a label height less one pixel long, which fits in the half label
			// height the controls leave beside the labels. Minor ticks are half as long.
			int majorLength = Math.Max(2, (int)(0.5 * maxLabelSize.Height) - 1);
			int minorLength = Math.Max(1, majorLength / 2);
			// The axis line is the last row or column of rc, next to the bar.
			int axis = vertical ? rc.Right - 1 : rc.Bottom - 1;

			this.DrawAlarmZones(g, rc, vertical, axis);

			int intervals = this.MajorIntervals;
			Pen majorPen = new Pen(m_majorTickColor);
			Pen minorPen = new Pen(m_minorTickColor);
			if (vertical)
			{
				g.DrawLine(majorPen, axis, this.ValueToPosition(rc, vertical, (double)m_maxValue), axis, this.ValueToPosition(rc, vertical, (double)m_minValue));
			}
			else
			{
				g.DrawLine(majorPen, this.ValueToPosition(rc, vertical, (double)m_minValue), axis, this.ValueToPosition(rc, vertical, (double)m_maxValue), axis);
			}
			for (int i = 0; i <= intervals; i++)
			{
				int position = this.ValueToPosition(rc, vertical, (double)this.GetMajorValue(i));
				this.DrawTick(g, majorPen, vertical, axis, position, majorLength);
				if (i == intervals)
				{
					break;
				}
				// Minor ticks split the step to the next major tick into MinorTickCount + 1 equal
				// parts.
				double start = (double)this.GetMajorValue(i);
				double step = ((double)this.GetMajorValue(i + 1) - start) / (m_minorTickCount + 1);
				for (int j = 1; j <= m_minorTickCount; j++)
				{
					position = this.ValueToPosition(rc, vertical, start + j * step);
					this.DrawTick(g, minorPen, vertical, axis, position, minorLength);
				}
			}
			majorPen.Dispose();
			minorPen.Dispose();

			if (m_labelsVisible)
			{
				SolidBrush labelBrush = new SolidBrush(m_tickLabelColor);
				for (int i = 0; i <= intervals; i++)
				{
					string label = this.GetLabel(i);
					SizeF size = g.MeasureString(label, m_labelFont);
					int position = this.ValueToPosition(rc, vertical, (double)this.GetMajorValue(i));
					PointF origin;
					if (vertical)
					{
						// Right-aligned one pixel left of the major ticks, centred on the tick.
						origin = new PointF(axis - majorLength - 1 - size.Width, position - size.Height / 2);
					}
					else
					{
						// Bottom-aligned one pixel above the major ticks, centred on the tick.
						origin = new PointF(position - size.Width / 2, axis - majorLength - 1 - size.Height);
					}
					g.DrawString(label, m_labelFont, labelBrush, origin);
				}
				labelBrush.Dispose();
			}
		}
		#endregion

		#region Support Methods
		/// <summary>
		/// The number of steps between major ticks; the end points are major ticks too, so there
		/// is one more step than there are major ticks between them. At least one step is used.
		/// </summary>
		private int MajorIntervals
		{
			get
			{
				return Math.Max(1, m_majorTickCount + 1);
			}
		}
		/// <summary>
		/// The value of major tick index, 0 being MinValue and MajorIntervals being MaxValue.
		/// </summary>
		private decimal GetMajorValue(int index)
		{
			return m_minValue + (m_maxValue - m_minValue) * index / this.MajorIntervals;
		}
		/// <summary>
		/// The label text of major tick index, e.g. "2.50" for 2.5 with LabelPrecision 2.
		/// </summary>
		private string GetLabel(int index)
		{
			return this.GetMajorValue(index).ToString("F" + m_labelPrecision);
		}
		/// <summary>
		/// Maps a value to a y (vertical) or x (horizontal) pixel in rc, using the same formula as
		/// the controls' CalculateBarPosition so that ticks and bar meet. A zero span places every
		/// value at the MinValue end.
		/// </summary>
		private int ValueToPosition(Rectangle rc, bool vertical, double value)
		{
			double min = (double)m_minValue;
			double max = (double)m_maxValue;
			double fraction = 0.0;
			if (max - min != 0.0)
			{
				fraction = (value - min) / (max - min);
			}
			if (vertical)
			{
				return (int)(rc.Bottom - fraction * rc.Height);
			}
			return (int)(rc.Left + fraction * rc.Width);
		}
		/// <summary>
		/// Draws one tick of the given length from the axis line away from the bar.
		/// </summary>
		private void DrawTick(Graphics g, Pen pen, bool vertical, int axis, int position, int length)
		{
			if (vertical)
			{
				g.DrawLine(pen, axis - length, position, axis, position);
			}
			else
			{
				g.DrawLine(pen, position, axis - length, position, axis);
			}
		}
		/// <summary>
		/// Fills a thin strip beside the axis line in the alarm colour over each enabled alarm zone:
		/// MinValue up to LowAlarmValue and HighAlarmValue up to MaxValue, clipped to the scale.
		/// </summary>
		private void DrawAlarmZones(Graphics g, Rectangle rc, bool vertical, int axis)
		{
			double min = (double)m_minValue;
			double max = (double)m_maxValue;
			// The low zone is drawn last so that, as in the bar, it wins where the zones overlap.
			if (m_highAlarmEnable && m_highAlarmValue < max)
			{
				this.FillAlarmStrip(g, rc, vertical, axis, Math.Max(m_highAlarmValue, min), max, m_highAlarmColor);
			}
			if (m_lowAlarmEnable && m_lowAlarmValue > min)
			{
				this.FillAlarmStrip(g, rc, vertical, axis, min, Math.Min(m_lowAlarmValue, max), m_lowAlarmColor);
			}
		}
		private void FillAlarmStrip(Graphics g, Rectangle rc, bool vertical, int axis, double from, double to, Color color)
		{
			int start = this.ValueToPosition(rc, vertical, from);
			int end = this.ValueToPosition(rc, vertical, to);
			Rectangle strip;
			if (vertical)
			{
				// Larger values are higher up, so the zone runs from end (top) down to start.
				strip = new Rectangle(axis - AlarmStripWidth, end, AlarmStripWidth, start - end);
			}
			else
			{
				strip = new Rectangle(start, axis - AlarmStripWidth, end - start, AlarmStripWidth);
			}
			if (strip.Width <= 0 || strip.Height <= 0)
			{
				return;
			}
			SolidBrush brush = new SolidBrush(color);
			g.FillRectangle(brush, strip);
			brush.Dispose();
		}
		#endregion
	}
}
