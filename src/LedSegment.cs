using System;
using System.Collections.Generic;
using System.Drawing;

namespace Dratalin.HMI
{
	/// <summary>
	/// One seven segment digit of a LedDisplay, with its decimal point.
	/// </summary>
	internal class LedSegment
	{
		#region Private Members
		/// <summary>
		/// The lit segments of each character the digit can show, one bit a segment: bit 0 = a (top),
		/// bit 1 = b (upper right), bit 2 = c (lower right), bit 3 = d (bottom), bit 4 = e (lower left),
		/// bit 5 = f (upper left), bit 6 = g (middle). Any character not listed shows all off.
		/// </summary>
		internal static readonly Dictionary<char, int> SegmentMasks = new Dictionary<char, int>
		{
			{ '0', 0x3F },
			{ '1', 0x06 },
			{ '2', 0x5B },
			{ '3', 0x4F },
			{ '4', 0x66 },
			{ '5', 0x6D },
			{ '6', 0x7D },
			{ '7', 0x07 },
			{ '8', 0x7F },
			{ '9', 0x6F },
			{ '-', 0x40 },
			{ ' ', 0x00 },
			{ 'O', 0x3F },
			{ 'L', 0x38 },
		};

		private string m_Value;
		private bool m_DecimalPoint;

		private Color m_OnColor;
		private Color m_OffColor;
		private Color m_BackColor;
		private Color m_BackgroundGradientColor;
		private Gradient m_BackgroundGradient;

		/// <summary>
		/// The seven segment polygons, in the bit order of SegmentMasks, worked out by Resize.
		/// Null until the digit is first given its cell.
		/// </summary>
		private PointF[][] m_SegmentPolygons;
		private RectangleF m_PointRectangle;
		#endregion

		#region Constructors
		public LedSegment(string value, bool decimalPoint, Color onColor, Color offColor, Color backColor,
			Color backgroundGradientColor, Gradient backgroundGradient, bool designMode)
		{
			this.m_Value = value;
			this.m_DecimalPoint = decimalPoint;
			this.m_OnColor = onColor;
			this.m_OffColor = offColor;
			this.m_BackColor = backColor;
			this.m_BackgroundGradientColor = backgroundGradientColor;
			this.m_BackgroundGradient = backgroundGradient;
		}
		#endregion

		#region Properties
		/// <summary>
		/// The character shown, as a one character string.
		/// </summary>
		public string Value
		{
			get{ return m_Value; }
			set{ m_Value = value; }
		}

		/// <summary>
		/// Whether the decimal point after the character is lit.
		/// </summary>
		public bool DecimalPoint
		{
			get{ return m_DecimalPoint; }
			set{ m_DecimalPoint = value; }
		}

		public Color OnColor
		{
			get{ return m_OnColor; }
			set{ m_OnColor = value; }
		}

		public Color OffColor
		{
			get{ return m_OffColor; }
			set{ m_OffColor = value; }
		}

		public Color BackColor
		{
			get{ return m_BackColor; }
			set{ m_BackColor = value; }
		}

		public Color BackgroundGradientColor
		{
			get{ return m_BackgroundGradientColor; }
			set{ m_BackgroundGradientColor = value; }
		}

		public Gradient BackgroundGradient
		{
			get{ return m_BackgroundGradient; }
			set{ m_BackgroundGradient = value; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Whether segment (0 = a ... 6 = g) is lit for the current character.
		/// </summary>
		internal bool IsLit(int segment)
		{
			int mask;
			if (!SegmentMasks.TryGetValue(m_Value[0], out mask)) return false;

			return (mask & (1 << segment)) != 0;
		}

		/// <summary>
		/// Lays the segments and the decimal point out in the digit's cell rc.
		/// </summary>
		public void Resize(Rectangle rc)
		{
			// A small margin all round, and room at the right of the figure for the decimal point.
			float marginX = rc.Width * 0.1f;
			float marginY = rc.Height * 0.1f;
			float pointRoom = rc.Width * 0.15f;

			float left = rc.Left + marginX;
			float right = rc.Right - marginX - pointRoom;
			float top = rc.Top + marginY;
			float bottom = rc.Bottom - marginY;

			// The bar thickness follows the smaller of the figure's width and half its height.
			float thickness = Math.Min(right - left, (bottom - top) / 2) * 0.2f;
			float half = thickness / 2;
			float gap = thickness / 8;

			// The centre lines of the bars, so the bars' outer edges meet the figure's edges.
			float x0 = left + half;
			float x1 = right - half;
			float y0 = top + half;
			float y2 = bottom - half;
			float y1 = (y0 + y2) / 2;

			m_SegmentPolygons = new PointF[7][];
			m_SegmentPolygons[0] = this.HorizontalBar(x0, x1, y0, half, gap);
			m_SegmentPolygons[1] = this.VerticalBar(x1, y0, y1, half, gap);
			m_SegmentPolygons[2] = this.VerticalBar(x1, y1, y2, half, gap);
			m_SegmentPolygons[3] = this.HorizontalBar(x0, x1, y2, half, gap);
			m_SegmentPolygons[4] = this.VerticalBar(x0, y1, y2, half, gap);
			m_SegmentPolygons[5] = this.VerticalBar(x0, y0, y1, half, gap);
			m_SegmentPolygons[6] = this.HorizontalBar(x0, x1, y1, half, gap);

			// The decimal point is a square of the bar thickness, centred in its room and level
			// with the bottom of the figure.
			float pointX = right + (pointRoom - thickness) / 2;
			m_PointRectangle = new RectangleF(pointX, bottom - thickness, thickness, thickness);
		}

		/// <summary>
		/// Draws the seven segments and the decimal point, lit ones in OnColor and the rest in
		/// OffColor. The background is left to the caller.
		/// </summary>
		public void Draw(Graphics g, bool repaint)
		{
			// The digit has no cell before its first Resize.
			if (m_SegmentPolygons == null) return;

			SolidBrush onBrush = new SolidBrush(m_OnColor);
			SolidBrush offBrush = new SolidBrush(m_OffColor);

			for (int i = 0; i < m_SegmentPolygons.Length; i++)
			{
				g.FillPolygon(this.IsLit(i) ? onBrush : offBrush, m_SegmentPolygons[i]);
			}

			g.FillRectangle(m_DecimalPoint ? onBrush : offBrush, m_PointRectangle);

			onBrush.Dispose();
			offBrush.Dispose();
		}

		/// <summary>
		/// A hexagonal bar at height y from x0 to x1, half its thickness either side, pointed at both
		/// ends and shortened by gap so it does not touch its neighbours.
		/// </summary>
		private PointF[] HorizontalBar(float x0, float x1, float y, float half, float gap)
		{
			return new PointF[]
			{
				new PointF(x0 + gap, y),
				new PointF(x0 + gap + half, y - half),
				new PointF(x1 - gap - half, y - half),
				new PointF(x1 - gap, y),
				new PointF(x1 - gap - half, y + half),
				new PointF(x0 + gap + half, y + half),
			};
		}

		/// <summary>
		/// A hexagonal bar at x from y0 to y1, as HorizontalBar turned upright.
		/// </summary>
		private PointF[] VerticalBar(float x, float y0, float y1, float half, float gap)
		{
			return new PointF[]
			{
				new PointF(x, y0 + gap),
				new PointF(x + half, y0 + gap + half),
				new PointF(x + half, y1 - gap - half),
				new PointF(x, y1 - gap),
				new PointF(x - half, y1 - gap - half),
				new PointF(x - half, y0 + gap + half),
			};
		}
		#endregion
	}
}
