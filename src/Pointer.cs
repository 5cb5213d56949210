/*
 * Describes a scale marker: its style, visibility, size, fill color and line look, with each
 * setter storing the value and then calling the inherited NotifyControl. Draw renders the marker
 * in a given rectangle as a line across the centre, plus one arrow for Arrow or two facing arrows
 * for DualArrow. The vertical flag chooses whether the line runs left to right or top to bottom,
 * and nothing is drawn while Visible is false.
 */
using System.ComponentModel;
using System.Drawing;

namespace Dratalin.HMI
{
	[TypeConverter(typeof(PointerConverter))]
	public class Pointer : ViComponent
	{
		#region constructors / destructor

		public Pointer() : base()
		{

		}

		/// <summary>
		/// Sets the fields directly, so no NotifyControl call is made here.
		/// </summary>
		public Pointer(PointerStyle pointerStyle, bool visible, int size, Color color, int lineWidth, Color lineColor) : base()
		{
			m_pointerStyle = pointerStyle;
			m_visible = visible;
			m_size = size;
			m_color = color;
			m_lineWidth = lineWidth;
			m_lineColor = lineColor;
		}

		#endregion

		#region Pointer properties

		protected PointerStyle m_pointerStyle = PointerStyle.DualArrow;
		[DefaultValue(PointerStyle.DualArrow)]
		[Description("The style of the pointer. The choices are Arrow, DualArrow, and Line.")]
		public PointerStyle PointerStyle
		{
			get
			{
				return m_pointerStyle;
			}
			set
			{
				m_pointerStyle = value;
				NotifyControl();
			}
		}

		protected bool m_visible = true;
		[DefaultValue(true)]
		[Description("Determines whether the pointer is visible or hidden")]
		public bool Visible
		{
			get
			{
				return m_visible;
			}
			set
			{
				m_visible = value;
				NotifyControl();
			}

		}

		/// <summary>
		/// Size is both the arrow length along the line and its base width across it.
		/// </summary>
		protected int m_size = 8;
		[Description("The size (length) of the pointer in pixels")]
		[DefaultValue(8)]
		public int Size
		{
			get
			{
				return m_size;
			}
			set
			{
				m_size = value;
				NotifyControl();
			}
		}

        protected Color m_color = Color.Black;
		[Description("The pointer color")]
		public Color Color
		{
			get 
			{
				return m_color; 
			}
			set 
			{
				m_color = value; 
				NotifyControl();
			}
		}


		protected int m_lineWidth = 1;
		[Description("The width of the pointer line in pixels")]
		[DefaultValue(1)]
		public int LineWidth
		{
			get
			{
				return m_lineWidth;
			}
			set
			{
				m_lineWidth = value;
				NotifyControl();
			}
		}

		protected Color m_lineColor = Color.Black;
		[Description("The pointer line color")]
		public Color LineColor
		{
			get 
			{
				return m_lineColor; 
			}
			set 
			{
				m_lineColor = value; 
				NotifyControl();
			}
		}

		#endregion
				
		internal virtual void Draw(Graphics g, Rectangle rectangle, bool vertical)
		{
			if (m_visible)
			{
				SolidBrush brush = new SolidBrush(m_color);
				Pen pen = new Pen(m_lineColor);

				if (vertical)
				{
					// Example: Top 10 and Height 20 give a midline at y 20; with Size 8 the left
					// arrow's tip is at Left + 8, and its base runs from y 24 to y 16 on the left
					// edge.
					int midPoint = rectangle.Top + rectangle.Height / 2;
					g.DrawLine(pen, rectangle.Left, midPoint, rectangle.Right, midPoint);

					if (m_pointerStyle != PointerStyle.Line)
					{
						Point[] points = new Point[3];
						//left arrow
						points[0] = new Point(rectangle.Left + Size, midPoint);
						points[1] = new Point(rectangle.Left, midPoint + Size / 2);
						// Size / 2 is integer division, so a Size of 9 gives a base of 4 pixels on
						// each side.
						points[2] = new Point(rectangle.Left, midPoint - Size / 2);
						g.FillPolygon(brush, points);
						//right arrow
						if (m_pointerStyle == PointerStyle.DualArrow)
						{
							points[0] = new Point(rectangle.Right - Size, midPoint);
							// The right arrow's base sits at Right + 1, one pixel beyond the
							// rectangle's Right.
							points[1] = new Point(rectangle.Right + 1, midPoint + Size / 2);
							points[2] = new Point(rectangle.Right + 1, midPoint - Size / 2);
							g.FillPolygon(brush, points);
						}
					}
				}
				else
				{
					// On a horizontal scale the pointer mirrors that: the line runs top to bottom at
					// the horizontal centre and the arrows point inward from the top and bottom edges.
					int midPoint = rectangle.Left + rectangle.Width / 2;
					g.DrawLine(pen, midPoint, rectangle.Top, midPoint, rectangle.Bottom);

					if (m_pointerStyle != PointerStyle.Line)
					{
						Point[] points = new Point[3];
						//top arrow
						points[0] = new Point(midPoint, rectangle.Top + Size);
						points[1] = new Point(midPoint + Size / 2, rectangle.Top);
						points[2] = new Point(midPoint - Size / 2, rectangle.Top);
						g.FillPolygon(brush, points);
						if (m_pointerStyle == PointerStyle.DualArrow)
						{
							//bottom arrow
							points[0] = new Point(midPoint, rectangle.Bottom - Size - 1);
							// The bottom arrow's tip is at Bottom - Size - 1 and its base at
							// Bottom + 1, so it spans Size + 2 pixels, while the top arrow spans
							// Size.
							points[1] = new Point(midPoint + Size / 2, rectangle.Bottom + 1);
							points[2] = new Point(midPoint - Size / 2, rectangle.Bottom + 1);
							g.FillPolygon(brush, points);
						}
					}
				}

				pen.Dispose();
				brush.Dispose();
			}
		}
	}
}
