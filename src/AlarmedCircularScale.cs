using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Dratalin.HMI
{
	/// <summary>
	/// A circular scale drawn on a round meter face: labels in the outer ring, ticks and the
	/// optional low and high alarm zones inside them, and room for a needle within the ticks.
	/// </summary>
	/// <remarks>
	/// Angles are in degrees with 0 at three o'clock, growing clockwise (screen Y points down), so
	/// four o'clock is 30, eight o'clock 150 and twelve o'clock 270.
	/// </remarks>
	public class AlarmedCircularScale
	{
		#region Field Declarations

		// CircularMeter reads these two directly.
		internal decimal minValue = 0m;
		internal decimal maxValue = 10m;

		private Position m_startPosition = Position.EightOClock;
		private Position m_stopPosition = Position.FourOClock;
		private int m_majorTickCount = 9;
		private int m_minorTickCount = 4;
		private bool m_majorTicksVisible = true;
		private Color m_majorTickColor = Color.Black;
		private Color m_minorTickColor = Color.Black;
		private Color m_tickLabelColor = Color.Black;
		private Font m_labelFont = new Font("Arial", 8, FontStyle.Regular);
		private int m_labelPrecision = 0;
		private bool m_lowAlarmEnable = false;
		private bool m_highAlarmEnable = false;
		private double m_lowAlarmValue = 2.5;
		private double m_highAlarmValue = 7.5;
		private Color m_lowAlarmColor = Color.Lime;
		private Color m_highAlarmColor = Color.Red;
		private Image m_meterFaceImage;
		private Color m_meterFaceTransparentColor = Color.Empty;
		private bool m_useBackColorOnMeterFace = true;
		private MeterFaceBorder m_meterFaceBorder = MeterFaceBorder.Line;
		private Point m_centerPoint = Point.Empty;
		private int m_radius = 0;

		#endregion

		#region Scale Properties

		/// <summary>
		/// Gets or sets the clock position of the scale's minimum value.
		/// </summary>
		[Description("The position on the meter for the minimum value"), DefaultValue(Position.EightOClock)]
		public Position StartPosition
		{
			get{return m_startPosition;}
			set{m_startPosition = value;}
		}

		/// <summary>
		/// Gets or sets the clock position of the scale's maximum value.
		/// </summary>
		[Description("The position on the meter for the maximum value"), DefaultValue(Position.FourOClock)]
		public Position StopPosition
		{
			get{return m_stopPosition;}
			set{m_stopPosition = value;}
		}

		/// <summary>
		/// Gets or sets the value at the start of the scale.
		/// </summary>
		[Description("The scale's minimum value"), DefaultValue(typeof(decimal), "0")]
		public decimal MinValue
		{
			get{return this.minValue;}
			set{this.minValue = value;}
		}

		/// <summary>
		/// Gets or sets the value at the end of the scale.
		/// </summary>
		[Description("The scale's maximum value"), DefaultValue(typeof(decimal), "10")]
		public decimal MaxValue
		{
			get{return this.maxValue;}
			set{this.maxValue = value;}
		}

		/// <summary>
		/// Gets or sets the number of major ticks between the two end points; 9 on 0 to 10 gives a
		/// labelled tick at each whole number.
		/// </summary>
		[Description("The number of major ticks between the two end points"), DefaultValue(9)]
		public int MajorTickCount
		{
			get{return m_majorTickCount;}
			set{m_majorTickCount = value;}
		}

		/// <summary>
		/// Gets or sets the number of minor ticks between each two major ticks.
		/// </summary>
		[Description("The number of minor ticks between each major tick"), DefaultValue(4)]
		public int MinorTickCount
		{
			get{return m_minorTickCount;}
			set{m_minorTickCount = value;}
		}

		/// <summary>
		/// Gets or sets whether the major tick lines are drawn; the labels are drawn either way.
		/// </summary>
		[Description("If true, major tick lines will be drawn."), DefaultValue(true)]
		public bool MajorTicksVisible
		{
			get{return m_majorTicksVisible;}
			set{m_majorTicksVisible = value;}
		}

		/// <summary>
		/// Gets or sets the color of the major ticks.
		/// </summary>
		[Description("The color used for major ticks")]
		public Color MajorTickColor
		{
			get{return m_majorTickColor;}
			set{m_majorTickColor = value;}
		}

		/// <summary>
		/// Gets or sets the color of the minor ticks.
		/// </summary>
		[Description("The color used for minor ticks")]
		public Color MinorTickColor
		{
			get{return m_minorTickColor;}
			set{m_minorTickColor = value;}
		}

		/// <summary>
		/// Gets or sets the color of the tick labels.
		/// </summary>
		[Description("The color used for tick labels")]
		public Color TickLabelColor
		{
			get{return m_tickLabelColor;}
			set{m_tickLabelColor = value;}
		}

		/// <summary>
		/// Gets or sets the font of the tick labels.
		/// </summary>
		[Description("The font used for tick labels")]
		public Font LabelFont
		{
			get{return m_labelFont;}
			set{m_labelFont = value;}
		}

		/// <summary>
		/// Gets or sets the number of decimal places shown by the tick labels.
		/// </summary>
		[Description("The number of decimal places displayed by the tick labels"), DefaultValue(0)]
		public int LabelPrecision
		{
			get{return m_labelPrecision;}
			set{m_labelPrecision = value;}
		}

		#endregion

		#region Alarm Properties

		/// <summary>
		/// Gets or sets whether the low alarm zone, from MinValue to LowAlarmValue, is drawn.
		/// </summary>
		[Description("Enables or disables the low alarm display"), DefaultValue(false)]
		public bool LowAlarmEnable
		{
			get{return m_lowAlarmEnable;}
			set{m_lowAlarmEnable = value;}
		}

		/// <summary>
		/// Gets or sets whether the high alarm zone, from HighAlarmValue to MaxValue, is drawn.
		/// </summary>
		[Description("Enables or disables the high alarm display"), DefaultValue(false)]
		public bool HighAlarmEnable
		{
			get{return m_highAlarmEnable;}
			set{m_highAlarmEnable = value;}
		}

		/// <summary>
		/// Gets or sets the value where the low alarm zone ends.
		/// </summary>
		[Description("The value used for the low alarm"), DefaultValue(2.5)]
		public double LowAlarmValue
		{
			get{return m_lowAlarmValue;}
			set{m_lowAlarmValue = value;}
		}

		/// <summary>
		/// Gets or sets the value where the high alarm zone starts.
		/// </summary>
		[Description("The value used for the high alarm"), DefaultValue(7.5)]
		public double HighAlarmValue
		{
			get{return m_highAlarmValue;}
			set{m_highAlarmValue = value;}
		}

		/// <summary>
		/// Gets or sets the color of the low alarm zone.
		/// </summary>
		[Description("The color used for the low alarm")]
		public Color LowAlarmColor
		{
			get{return m_lowAlarmColor;}
			set{m_lowAlarmColor = value;}
		}

		/// <summary>
		/// Gets or sets the color of the high alarm zone.
		/// </summary>
		[Description("The color used for the high alarm")]
		public Color HighAlarmColor
		{
			get{return m_highAlarmColor;}
			set{m_highAlarmColor = value;}
		}

		#endregion

		#region Face Properties

		/// <summary>
		/// Gets or sets the image stretched over the meter face, or null for none.
		/// </summary>
		[Description("The background image displayed in the meter face.")]
		public Image MeterFaceImage
		{
			get{return m_meterFaceImage;}
			set{m_meterFaceImage = value;}
		}

		/// <summary>
		/// Gets or sets the color of MeterFaceImage that is drawn transparent; Color.Empty keeps
		/// every color.
		/// </summary>
		[Description("The transparency color of the MeterFaceImage.")]
		public Color MeterFaceTransparentColor
		{
			get{return m_meterFaceTransparentColor;}
			set{m_meterFaceTransparentColor = value;}
		}

		/// <summary>
		/// Gets or sets whether the face circle is filled with the face color; when false the
		/// background behind the face shows through.
		/// </summary>
		[Description("If true, the circular meter face will be painted with the BackColor."), DefaultValue(true)]
		public bool UseBackColorOnMeterFace
		{
			get{return m_useBackColorOnMeterFace;}
			set{m_useBackColorOnMeterFace = value;}
		}

		/// <summary>
		/// Gets or sets the border drawn around the meter face.
		/// </summary>
		[Description("The type of border to be drawn around the circular meter face."), DefaultValue(MeterFaceBorder.Line)]
		public MeterFaceBorder MeterFaceBorder
		{
			get{return m_meterFaceBorder;}
			set{m_meterFaceBorder = value;}
		}

		#endregion

		#region Geometry

		/// <summary>
		/// Gets the angle of the start position in degrees, from 0 up to 360.
		/// </summary>
		public float MinAngle
		{
			get{return PositionToAngle(m_startPosition);}
		}

		/// <summary>
		/// Gets the clockwise sweep in degrees from the start to the stop position; a full 360
		/// when the two are the same.
		/// </summary>
		public float Range
		{
			get
			{
				float range = PositionToAngle(m_stopPosition) - PositionToAngle(m_startPosition);
				if (range <= 0f)
				{
					range += 360f;
				}
				return range;
			}
		}

		/// <summary>
		/// Gets the centre of the face set by the last Draw.
		/// </summary>
		public Point CenterPoint
		{
			get{return m_centerPoint;}
		}

		/// <summary>
		/// Gets the needle length set by the last Draw; a needle of this length from CenterPoint
		/// stays clear of the ticks, labels and alarm zones.
		/// </summary>
		public int Radius
		{
			get{return m_radius;}
		}

		/// <summary>
		/// Converts degrees to radians.
		/// </summary>
		public float DegreesToRadians(float degrees)
		{
			return (float)(degrees*Math.PI/180.0);
		}

		/// <summary>
		/// Converts radians to degrees.
		/// </summary>
		public float RadiansToDegrees(float radians)
		{
			return (float)(radians*180.0/Math.PI);
		}

		#endregion

		#region Drawing

		/// <summary>
		/// Draws the face, its border, the alarm zones, the ticks and the labels in the square rc,
		/// and sets CenterPoint and Radius for the needle.
		/// </summary>
		public void Draw(Graphics g, int radius, Rectangle rc, Color color, Color faceColor)
		{
			m_centerPoint = new Point(rc.X + rc.Width/2, rc.Y + rc.Height/2);
			m_radius = 0;

			if (radius <= 0)
			{
				return;
			}

			SmoothingMode oldSmoothingMode = g.SmoothingMode;
			g.SmoothingMode = SmoothingMode.AntiAlias;

			try
			{
				DrawFace(g, rc, color, faceColor);

				float minAngle = this.MinAngle;
				float range = this.Range;

				// Major marks split the scale into MajorTickCount + 1 steps. On a full circle the
				// last mark would fall on the first, so it is left out.
				int steps = Math.Max(m_majorTickCount, 0) + 1;
				int marks = (range >= 360f) ? steps : steps + 1;

				StringFormat format = new StringFormat(StringFormat.GenericTypographic);
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;

				// Every label fits in a circle of labelHalfDiagonal around its centre.
				string[] labels = new string[marks];
				float labelHalfDiagonal = 0f;
				for (int i = 0; i < marks; i++)
				{
					decimal value = this.minValue + (this.maxValue - this.minValue)*i/steps;
					labels[i] = string.Format("{0:f" + m_labelPrecision + "}", value);
					SizeF size = g.MeasureString(labels[i], m_labelFont, PointF.Empty, format);
					labelHalfDiagonal = Math.Max(labelHalfDiagonal, (float)Math.Sqrt(size.Width*size.Width + size.Height*size.Height)/2f);
				}

				// From the rim inwards: a gap, the labels, a gap, the ticks (and alarm zones), a
				// gap, then the needle.
				const float gap = 2f;
				float majorLength = Math.Max(radius/10f, 3f);
				float minorLength = majorLength/2f;
				float labelRadius = Math.Max(radius - gap - labelHalfDiagonal, 0f);
				float tickOuter = Math.Max(labelRadius - labelHalfDiagonal - gap, 0f);
				float tickInner = Math.Max(tickOuter - majorLength, 0f);
				float minorInner = Math.Max(tickOuter - minorLength, 0f);
				m_radius = Math.Max((int)(tickInner - 3f), 0);

				// Alarm zones fill the tick band behind the ticks.
				float zoneRadius = (tickOuter + tickInner)/2f;
				float zoneWidth = tickOuter - tickInner;
				if (m_lowAlarmEnable)
				{
					DrawZone(g, m_lowAlarmColor, 0f, ValueToFraction(m_lowAlarmValue), zoneRadius, zoneWidth);
				}
				if (m_highAlarmEnable)
				{
					DrawZone(g, m_highAlarmColor, ValueToFraction(m_highAlarmValue), 1f, zoneRadius, zoneWidth);
				}

				Pen minorPen = new Pen(m_minorTickColor);
				for (int i = 0; i < steps; i++)
				{
					for (int j = 1; j <= m_minorTickCount; j++)
					{
						float fraction = (i + (float)j/(m_minorTickCount + 1))/steps;
						float angle = minAngle + fraction*range;
						g.DrawLine(minorPen, PointOnScale(minorInner, angle), PointOnScale(tickOuter, angle));
					}
				}
				minorPen.Dispose();

				Pen majorPen = new Pen(m_majorTickColor, 2f);
				SolidBrush labelBrush = new SolidBrush(m_tickLabelColor);
				for (int i = 0; i < marks; i++)
				{
					float angle = minAngle + (float)i/steps*range;
					if (m_majorTicksVisible)
					{
						g.DrawLine(majorPen, PointOnScale(tickInner, angle), PointOnScale(tickOuter, angle));
					}
					g.DrawString(labels[i], m_labelFont, labelBrush, PointOnScale(labelRadius, angle), format);
				}
				labelBrush.Dispose();
				majorPen.Dispose();
				format.Dispose();
			}
			finally
			{
				g.SmoothingMode = oldSmoothingMode;
			}
		}

		/// <summary>
		/// Fills the face, lays the face image over it and draws the border.
		/// </summary>
		private void DrawFace(Graphics g, Rectangle rc, Color color, Color faceColor)
		{
			if (m_useBackColorOnMeterFace)
			{
				SolidBrush brush = new SolidBrush(faceColor);
				g.FillEllipse(brush, rc);
				brush.Dispose();
			}

			if (m_meterFaceImage != null)
			{
				ImageAttributes attributes = new ImageAttributes();
				if (!m_meterFaceTransparentColor.IsEmpty)
				{
					attributes.SetColorKey(m_meterFaceTransparentColor, m_meterFaceTransparentColor);
				}
				g.DrawImage(m_meterFaceImage, rc, 0, 0, m_meterFaceImage.Width, m_meterFaceImage.Height, GraphicsUnit.Pixel, attributes);
				attributes.Dispose();
			}

			if (m_meterFaceBorder == MeterFaceBorder.Line)
			{
				Pen pen = new Pen(color);
				g.DrawEllipse(pen, rc);
				pen.Dispose();
			}
		}

		/// <summary>
		/// Draws an alarm zone as a thick arc between two fractions of the scale.
		/// </summary>
		private void DrawZone(Graphics g, Color color, float from, float to, float zoneRadius, float zoneWidth)
		{
			float sweep = (to - from)*this.Range;
			if ((sweep <= 0f) || (zoneRadius < 1f) || (zoneWidth <= 0f))
			{
				return;
			}

			RectangleF rect = new RectangleF(m_centerPoint.X - zoneRadius, m_centerPoint.Y - zoneRadius, 2f*zoneRadius, 2f*zoneRadius);
			Pen pen = new Pen(color, zoneWidth);
			g.DrawArc(pen, rect, this.MinAngle + from*this.Range, sweep);
			pen.Dispose();
		}

		/// <summary>
		/// Gets the fraction of the scale, held to 0 to 1, at which a value lies. When MinValue
		/// equals MaxValue a value above them is at 1 and any other at 0.
		/// </summary>
		private float ValueToFraction(double value)
		{
			double span = (double)(this.maxValue - this.minValue);
			if (span == 0.0)
			{
				return (value > (double)this.minValue) ? 1f : 0f;
			}
			double fraction = (value - (double)this.minValue)/span;
			return (float)Math.Min(Math.Max(fraction, 0.0), 1.0);
		}

		/// <summary>
		/// Gets the point at a distance and angle (degrees) from the centre.
		/// </summary>
		private PointF PointOnScale(float distance, float angle)
		{
			double radians = DegreesToRadians(angle);
			return new PointF(m_centerPoint.X + distance*(float)Math.Cos(radians), m_centerPoint.Y + distance*(float)Math.Sin(radians));
		}

		/// <summary>
		/// Gets the angle of a clock position: three o'clock is 0, four o'clock 30, twelve o'clock
		/// 270.
		/// </summary>
		private float PositionToAngle(Position position)
		{
			int hour = (int)position + 1;
			return (hour*30 + 270)%360;
		}

		#endregion
	}
}
