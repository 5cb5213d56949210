/*
 * Draws a meter control that shows a numeric value as a bar against a linear scale, with an
 * optional caption, a numeric readout, a border and low and high alarm bands. Setting Value
 * converts and clamps the input, then invalidates only the bar and readout area. OnPaint compares
 * its clip rectangle with that same area to choose between a full repaint and a partial one that
 * keeps the border, caption and scale already in the buffer. Painting goes into a PaintBuffer
 * bitmap, which OnResize discards. OnPaint lays out border, caption, readout and bar in that
 * order, each step shrinking the remaining rectangle, and the bar methods then map values to
 * pixels through CalculateBarPosition using the scale and bar rectangles the layout step just
 * stored.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dratalin.HMI
{
	/// <summary>
	/// Summary description for BarMeter.
	/// </summary>
	[ToolboxBitmap(typeof(BarMeter))]
	[DefaultProperty("Value")]
	public class BarMeter : System.Windows.Forms.Control
	{
		/// <summary>
		/// Chosen in OnResize from the control's shape and read by both OnPaint and
		/// CalculateBarPosition, so the layout and the value-to-pixel mapping agree on the bar's
		/// direction.
		/// </summary>
		protected enum Orientation
		{
			Horizontal      = 0,
			Vertical        = 1,
		}

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Sets up the caption, the readout and a left-placed scale with its alarm colors, and
		/// starts both stored values at the scale's minimum so the bar begins at its low end.
		/// </summary>
		public BarMeter()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.Size = new System.Drawing.Size(60, 200);
			m_caption = new Caption();
			m_displayValue = new ReadOnlyDisplay();
			m_displayValue.Visible = true;
			m_scale = new AlarmedLinearScale(AxisPlacement.Left);
			m_scale.LabelsVisible = true;
			m_scale.LabelPrecision = 0;
			m_scale.LabelFont = new Font("Arial", 8, FontStyle.Regular);
			m_scale.LowAlarmColor = Color.Lime;
			m_scale.HighAlarmColor = Color.Red;
			m_orientation = Orientation.Vertical;
			// m_value and m_internalValue start equal; the Value, MinValue and MaxValue setters
			// keep them equal afterwards.
			m_value = m_internalValue = (double)m_scale.MinValue;

            Message.Show();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only on explicit disposal are the cached paint bitmap and the designer container
			// released; the base call runs in both cases.
			if( disposing )
			{
				if (m_bitmap != null)
				{
					m_bitmap.Dispose();
				}
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		#region Field Declarations
		/// <summary>
		/// Clamped value that positions the bar; each of the four bar-drawing calls is passed this
		/// field.
		/// </summary>
		protected double m_value;
		/// <summary>
		/// Value shown as text by the readout; OnPaint formats it through GetDisplayValue, while
		/// the bar uses m_value.
		/// </summary>
		protected double m_internalValue;
		protected Color m_barColor                      = Color.Aqua;
		protected Color m_barGradientColor              = Color.DarkTurquoise;
		protected Color m_barBackColor                  = Color.Silver;
		protected Color m_barBackGradientColor          = Color.White;
		protected Color m_lowAlarmGradientColor         = Color.Green;
		protected Color m_highAlarmGradientColor        = Color.DarkRed;
		protected BorderStyle m_BorderStyle             = BorderStyle.Fixed3D;
		protected Color m_BorderColor                   = Color.Black;
		protected Color m_BorderShadowColor             = Color.LightGray;
		/// <summary>
		/// Thickness in pixels of each border edge, and also how far OnPaint shrinks the layout
		/// area on every side when a border is shown.
		/// </summary>
		protected short m_BorderSize                    = 1;
		protected Color m_BackgroundGradientColor       = Color.White;

		protected Caption m_caption;
		protected Region m_updateRgn;
		protected ReadOnlyDisplay m_displayValue;
		protected AlarmedLinearScale m_scale;
		protected Rectangle m_scaleRectangle;
		protected Rectangle m_barRectangle;
		protected Orientation m_orientation;
		protected Point m_barPosition;
		protected int m_barWidth;
		protected Gradient m_barGradient;
		protected Gradient m_barBackgroundGradient;
		protected Gradient m_lowAlarmGradient;
		protected Gradient m_highAlarmGradient;
		/// <summary>
		/// When true, solid gradient fills (DrawQuickBarV/H) replace the striped bar drawn by
		/// DrawBarV/H.
		/// </summary>
		protected bool m_QuickDrawMode;
		protected bool m_sizeInit;
		protected Gradient m_BackgroundGradient;
		/// <summary>
		/// True means OnPaint draws everything; false means only the bar area and readout are
		/// redrawn. OnPaint sets it at the start of each paint and restores true at the end.
		/// </summary>
		protected bool m_repaint                        = true;
		/// <summary>
		/// Union of the bar and readout rectangles from the last layout; the Value setter
		/// invalidates exactly this area so OnPaint can recognise a value-only repaint.
		/// </summary>
		protected Rectangle m_rcInvalidate              = Rectangle.Empty;
		/// <summary>
		/// Backing bitmap of the paint buffer; set to null on resize so the next paint builds one
		/// that matches the new client size.
		/// </summary>
		protected Bitmap m_bitmap;
		#endregion

        /// <summary>
        /// Created on the first paint and reused afterwards; each paint draws into its Graphics and
        /// ends with Flush.
        /// </summary>
        internal PaintBuffer m_paintBuffer;

		#region Control-Specific Overrides
		/// <summary>
		/// Enforces a 20-pixel minimum in each direction and picks vertical only when strictly
		/// taller than wide. Examples: 40x100 is Vertical, while 100x40 and 40x40 are both
		/// Horizontal. The cached bitmap is then dropped and the control repainted.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			Height = Math.Max(Height, 20);
			Width = Math.Max(Width, 20);
			if (Height > Width)
			{
				m_orientation = Orientation.Vertical;
			}
			else
			{
				m_orientation = Orientation.Horizontal;
			}
			if ((Height != 200) || (Width != 200)) m_sizeInit = true;
			if (m_bitmap != null) m_bitmap.Dispose();
			m_bitmap = null;
            Refresh();
		}

		/// <summary>
		/// Left empty so the default background erase does not run; OnPaint fills the whole
		/// background itself inside the buffered bitmap.
		/// </summary>
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
		{
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			if (!m_sizeInit) // this is done so that control has correct size in toolbox
			{
				this.Size = new System.Drawing.Size(60, 200);
				m_sizeInit = true;
			}
			Rectangle rcAll = ClientRectangle;
			// Rebuilds, from the previous paint's layout, the same rectangle the Value setter
			// invalidates, so the comparison below can detect a value-only update.
			m_rcInvalidate = m_barRectangle;
			if (m_displayValue.Visible && m_displayValue.Rectangle != Rectangle.Empty)
			{
				m_rcInvalidate = Rectangle.Union(m_barRectangle, m_displayValue.Rectangle);
			}
			// A clip exactly equal to that area is treated as a value-only update, keeping the
			// border, caption and scale already in the bitmap. Any other clip, such as the
			// whole-control clip a Refresh produces, forces a complete redraw.
			m_repaint = (e.ClipRectangle != m_rcInvalidate);
            // First paint: the buffer is created together with a bitmap for the current client
            // area.
            if (m_paintBuffer == null)
            {
                m_paintBuffer = new PaintBuffer(e, ClientRectangle);
                m_bitmap = m_paintBuffer.Bitmap;
            }
            // After OnResize has cleared m_bitmap, the buffer is reinitialised with a fresh
            // bitmap. Otherwise the previous bitmap is reused, which is what lets a partial
            // repaint keep its unchanged parts.
            if (m_bitmap == null)
            {
                m_paintBuffer.Init(e.Graphics, ClientRectangle);
                m_bitmap = m_paintBuffer.Bitmap;
            }
            else
            {
                m_paintBuffer.Init(e, ClientRectangle, m_bitmap);
            }
            Graphics g = m_paintBuffer.Graphics;

			// paint canvas
			SolidBrush brush = new SolidBrush(this.BackColor); 
			try
			{
				Region oldReg;
				// On a partial repaint only the readout area gets its background back, under a
				// temporary clip that is restored afterwards, so the old digits are erased while
				// the rest of the bitmap stays.
				if (m_repaint)
				{
					GradientHelper.FillGradientRectangle(g, rcAll, BackColor, m_BackgroundGradientColor, m_BackgroundGradient, this.Site);
				}
				else
				{
					if (m_displayValue.Visible && m_displayValue.Rectangle != Rectangle.Empty)
					{
						oldReg = g.Clip; 
						g.Clip = new Region(m_displayValue.Rectangle);
						GradientHelper.FillGradientRectangle(g, rcAll, BackColor, m_BackgroundGradientColor, m_BackgroundGradient, this.Site);
						g.Clip = oldReg;
					}
				}

				// paint border
				Rectangle drawingRectangle = rcAll;
				// Top and left edges use the border color. With Fixed3D the bottom and right edges
				// switch to the shadow color; otherwise all four edges use the border color.
				if (m_BorderStyle != BorderStyle.None)
				{
					if (m_repaint)
					{
						brush.Dispose();
						brush = new SolidBrush(m_BorderColor);
						g.FillRectangle(brush, rcAll.Left, rcAll.Top, rcAll.Width, m_BorderSize);
						g.FillRectangle(brush, rcAll.Left, rcAll.Top, m_BorderSize, rcAll.Height);
						if (m_BorderStyle == BorderStyle.Fixed3D)
						{
							brush.Dispose();
							brush = new SolidBrush(m_BorderShadowColor);
						}
						g.FillRectangle(brush, rcAll.Left, rcAll.Bottom - m_BorderSize, rcAll.Width, m_BorderSize);
						g.FillRectangle(brush, rcAll.Right - m_BorderSize, rcAll.Top + m_BorderSize, m_BorderSize, rcAll.Height - m_BorderSize);
					}
					// The inset is applied on every paint, even a partial one, so the layout below
					// lands on the same pixels as the last full paint.
					drawingRectangle.Inflate(-m_BorderSize, -m_BorderSize);
				}

				// caption
				if (m_caption.Visible)
				{
					// The caption's height is removed from the layout even on a partial repaint,
					// and a top caption also pushes the area down. Example: a 200-pixel area with
					// a 15-pixel caption leaves 185 pixels, starting 15 lower for Top.
					m_caption.Rectangle = CalculateCaptionRectangle(g, drawingRectangle);
					if (m_repaint)
					{
						m_caption.Draw(g, m_caption.Rectangle);
					}
					drawingRectangle.Height = drawingRectangle.Height - m_caption.Rectangle.Height;
					if (m_caption.Placement == CaptionPlacement.Top)
					{
						drawingRectangle.Offset(0, m_caption.Rectangle.Height);
					}
				}

				// display value
				string valueString = GetDisplayValue(m_internalValue);
				// The readout takes a strip at the bottom of what is left, and its height is
				// removed before the bar is laid out.
				if (m_displayValue.Visible)
				{
					m_displayValue.Rectangle = CalculateValueRectangle(g, drawingRectangle, m_caption.Rectangle, valueString);
					m_displayValue.Rectangle.Offset(0, -2);
					drawingRectangle.Height = drawingRectangle.Height - m_displayValue.Rectangle.Height;
				}

				// bar
				if (m_orientation == Orientation.Vertical)
				{
					// Margins around the bar area: 6 pixels on every side when vertical; 12 left
					// and right and 6 top and bottom when horizontal.
					drawingRectangle.Inflate(-6, -6);
				}
				else
				{
					drawingRectangle.Inflate(-12, -6);
				}
				// Bar direction follows m_orientation, as CalculateBarPosition does.
				if (m_orientation == Orientation.Vertical)
				{
					DrawVerticalBar(g, drawingRectangle);
				}
				else
				{
					DrawHorizontalBar(g, drawingRectangle);
				}
				// The readout is drawn after the bar, over the background restored for it above.
				if (m_displayValue.Visible && m_displayValue.Rectangle != Rectangle.Empty)
				{
					m_displayValue.Draw(g, m_displayValue.Rectangle, valueString);
				}
			}
			catch
			{
				// Any exception during drawing leaves a blank control: the whole client area is
				// filled with the back color, and that is flushed like a normal paint.
				brush.Dispose();
				brush = new SolidBrush(this.BackColor);
				g.FillRectangle(brush, ClientRectangle);
			}

			brush.Dispose();
            m_paintBuffer.Flush(false);
			// Reset so the next paint is full unless its clip again equals the value area;
			// m_rcInvalidate stays empty until the next Value set or paint recomputes it.
			m_repaint = true;
			m_rcInvalidate = Rectangle.Empty;

		}

		#endregion

		#region Direct Public Properties
		/// <summary>
		/// Accepts any object. Scalars are converted with Convert.ChangeType and clamped to
		/// MinValue..MaxValue, while null is ignored entirely, with no invalidation. Example with
		/// range 0..10: "12" becomes 10 and -3 becomes 0. The getter returns the stored double
		/// boxed, not the object that was set.
		/// </summary>
		[DefaultValue(0.0), Description("The control's value"), 
			 TypeConverter(typeof(Dratalin.HMI.SimpleObjectConverter))]
		public object Value
		{
			get
			{
				return m_value;
			}
			set
			{
				if (value != null)
				{
					// A one-dimensional array is shown as its average, clamped like a single
					// value. An empty array, or one with an element that cannot become a double,
					// is ignored.
					if (value.GetType().IsArray)
					{
						Array array = value as Array;
						// A multi-dimensional or empty array leaves m_value unchanged but still
						// falls through to the invalidation below. Example with range 0..10: {2,
						// 4, 9} sums to 15 and averages 5; {20, 30} averages 25 and is clamped to
						// 10.
						if (array.Rank == 1 && array.Length > 0)
						{
							int length = array.Length;
							double sum = 0.0;
							for (int i=0; i < length; i++)
							{
								try
								{
									sum += (double)Convert.ChangeType(array.GetValue(i), TypeCode.Double, null);
								}
								catch 
								{
									// One element that cannot be converted aborts the whole set:
									// nothing is stored and nothing is invalidated.
									return;
								}
							}
							m_value = Math.Min(Math.Max(sum / length, (double)m_scale.MinValue), (double)m_scale.MaxValue);
						}
					}
					else
					{
						// If conversion throws, m_value keeps its previous value, and the readout
						// and bar are still redrawn from it.
						try
						{
							m_value = (double)Convert.ChangeType(value, TypeCode.Double, null);
							if (m_value < (double)m_scale.MinValue)
							{
								m_value = (double)m_scale.MinValue;
							}
							if (m_value > (double)m_scale.MaxValue)
							{
								m_value = (double)m_scale.MaxValue;
							}
						}
						catch{}
					}
					// do not cause status alarm if setting value programmatically during runtime
					m_internalValue = m_value;
					// invalidation
					m_rcInvalidate = m_barRectangle;
					if (m_displayValue.Visible && m_displayValue.Rectangle != Rectangle.Empty)
					{
						m_rcInvalidate = Rectangle.Union(m_barRectangle, m_displayValue.Rectangle);
					}
					// Only this area is invalidated, rather than calling Refresh as the other
					// setters do, which is what lets OnPaint take its cheaper partial path.
					Invalidate(m_rcInvalidate);
				}
			}
		}
		/// <summary>
		/// This and the appearance setters below store the new setting and call Refresh, so the
		/// clip covers the whole control and OnPaint does a full redraw.
		/// </summary>
		[Description("The color used for the control's background")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(null)]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
                Refresh();
			}
		}
		[DefaultValue(BorderStyle.Fixed3D), Description("The control's border style")]
		public BorderStyle BorderStyle
		{
			get
			{
				return m_BorderStyle;
			}
			set
			{
				m_BorderStyle = value;
                Refresh();
			}
		}
		[Description("The color of the control's border, if any")]
		public Color BorderColor
		{
			get
			{
				return m_BorderColor;
			}
			set
			{
				m_BorderColor = value;
                Refresh();
			}
		}
		[Description("The color of the control's border shadow, if border style is 3D")]
		public Color BorderShadowColor
		{
			get
			{
				return m_BorderShadowColor;
			}
			set
			{
				m_BorderShadowColor = value;
                Refresh();
			}
		}
		/// <summary>
		/// Pixel thickness of each border edge; OnPaint also shrinks the layout area by this amount
		/// on every side.
		/// </summary>
		[DefaultValue(1), Description("The control's border width")]
		public short BorderSize
		{
			get
			{
				return m_BorderSize;
			}
			set
			{
				m_BorderSize = value;
                Refresh();
			}
		}
		[Description("The control caption's color")]
		public Color CaptionColor
		{
			get
			{
				return m_caption.Color;
			}
			set
			{
				m_caption.Color = value;
                Refresh();
			}
		}
		[Description("The control caption's font")]
		public Font CaptionFont
		{
			get
			{
				return m_caption.Font;
			}
			set
			{
				m_caption.Font = value;
                Refresh();
			}
		}
		/// <summary>
		/// Top moves the layout area down, while Bottom makes CalculateValueRectangle place the
		/// readout directly above the caption.
		/// </summary>
		[DefaultValue(CaptionPlacement.Top), Description("The control caption's placement")]
		public CaptionPlacement CaptionPlacement
		{
			get
			{
				return m_caption.Placement;
			}
			set
			{
				m_caption.Placement = value;
                Refresh();
			}
		}
		[DefaultValue(""), Description("The control caption's text")]
		public string CaptionText
		{
			get
			{
				return m_caption.Text;
			}
			set
			{
				m_caption.Text = value;
                Refresh();
			}
		}
		[DefaultValue(false), Description("The control caption's visibility")]
		public bool CaptionVisible
		{
			get
			{
				return m_caption.Visible;
			}
			set
			{
				m_caption.Visible = value;
                Refresh();
			}
		}
		[Description("The color of the control's display of its current value")]
		public Color DisplayValueColor
		{
			get
			{
				return m_displayValue.Color;
			}
			set
			{
				m_displayValue.Color = value;
                Refresh();
			}
		}
		[Description("The font used for the control's display of its current value")]
		public Font DisplayValueFont
		{
			get
			{
				return m_displayValue.Font;
			}
			set
			{
				m_displayValue.Font = value;
                Refresh();
			}
		}
		/// <summary>
		/// Number of decimals in the readout, inserted into the "f" format by GetDisplayValue.
		/// </summary>
		[DefaultValue(0), Description("The precision to be used for the control's display of its current value")]
		public int DisplayValuePrecision
		{
			get
			{
				return m_displayValue.Precision;
			}
			set
			{
				m_displayValue.Precision = value;
                Refresh();
			}
		}
		[DefaultValue(true), 
		Description("The visibility of the control's display of its current value")]
		public bool DisplayValueVisible
		{
			get
			{
				return m_displayValue.Visible;
			}
			set
			{
				m_displayValue.Visible = value;
                Refresh();
			}
		}
		/// <summary>
		/// Pulls the current value down only when it now exceeds the new maximum; the new maximum
		/// is not checked against MinValue. Example: with a value of 8, setting MaxValue to 5 makes
		/// both the bar and the readout show 5.
		/// </summary>
		[DefaultValue(10.0), Description("The control's maximum value")]
		public decimal MaxValue
		{
			get
			{
				return m_scale.MaxValue;
			}
			set
			{
				m_scale.MaxValue = value;
				if (m_value > (double)m_scale.MaxValue)
				{
					m_value = m_internalValue = (double)m_scale.MaxValue;
				}
                Refresh();
			}
		}
		/// <summary>
		/// Mirror of MaxValue: a value below the new minimum is raised to it. Example: with a value
		/// of 1, setting MinValue to 2 gives 2.
		/// </summary>
		[DefaultValue(0.0), Description("The control's minimum value")]
		public decimal MinValue
		{
			get
			{
				return m_scale.MinValue;
			}
			set
			{
				m_scale.MinValue = value;
				if (m_value < (double)m_scale.MinValue)
				{
					m_value = m_internalValue = (double)m_scale.MinValue;
				}
                Refresh();
			}
		}
		[Description("If true, the control will use a simplified graphics approach to increase drawing speed"),
		DefaultValue(false)]
		public bool QuickDrawMode
		{
			get
			{
				return m_QuickDrawMode;
			}
			set
			{
				m_QuickDrawMode = value;
                Refresh();
			}
		}
		[Description("The font used for tick labels")]
		public Font LabelFont
		{
			get
			{
				return m_scale.LabelFont;
			}
			set
			{
				m_scale.LabelFont = value;
                Refresh();
			}
		}
		[DefaultValue(0), Description("The number of decimal places displayed by the tick labels")]
		public int LabelPrecision
		{
			get
			{
				return m_scale.LabelPrecision;
			}
			set
			{
				m_scale.LabelPrecision = value;
                Refresh();
			}
		}
		[Description("The color to be used for the tick labels")]
		public Color TickLabelColor
		{
			get
			{
				return m_scale.TickLabelColor;
			}
			set
			{
				m_scale.TickLabelColor = value;
                Refresh();
			}
		}
		[DefaultValue(4), Description("The number of major ticks between the two end points")]
		public int MajorTickCount
		{
			get
			{
				return m_scale.MajorTickCount;
			}
			set
			{
				m_scale.MajorTickCount = value;
                Refresh();
			}
		}
		[DefaultValue(4), Description("The number of minor ticks between each major tick")]
		public int MinorTickCount
		{
			get
			{
				return m_scale.MinorTickCount;
			}
			set
			{
				m_scale.MinorTickCount = value;
                Refresh();
			}
		}
		[Description("The color used for major ticks")]
		public Color MajorTickColor
		{
			get
			{
				return m_scale.MajorTickColor;
			}
			set
			{
				m_scale.MajorTickColor = value;
                Refresh();
			}
		}
		[Description("The color used for minor ticks")]
		public Color MinorTickColor
		{
			get
			{
				return m_scale.MinorTickColor;
			}
			set
			{
				m_scale.MinorTickColor = value;
                Refresh();
			}
		}
		[Description("The gradient background color of the control")]
		[Category("Appearance")]
		public Color BackgroundGradientColor
		{
			get
			{
				return m_BackgroundGradientColor;
			}
			set
			{
				m_BackgroundGradientColor = value;
                Refresh();
			}
		}
		[Description("Determines the type, if any, of gradient to be used in painting the background")]
		[Category("Appearance")]
		public Gradient BackgroundGradient
		{
			get
			{
				return m_BackgroundGradient;
			}
			set
			{
				m_BackgroundGradient = value;
                Refresh();
			}
		}
		/// <summary>
		/// For a horizontal meter this sets the bar's height, because DrawHorizontalBar applies it
		/// along the vertical axis.
		/// </summary>
		[Description("The width of the meter's bar. If zero, the bar will be autosized.")]
		public int BarWidth
		{
			get
			{
				return m_barWidth;
			}
			set
			{
				m_barWidth = value;
                Refresh();
			}
		}
		[Description("The color used for the meter's bar")]
		public Color BarColor
		{
			get
			{
				return m_barColor;
			}
			set
			{
				m_barColor = value;
                Refresh();
			}
		}
		/// <summary>
		/// Like the other bar and alarm gradient settings, this is used only in QuickDrawMode; the
		/// striped bar draws single-color lines with BarColor alone.
		/// </summary>
		[Description("The color used for the meter's bar gradient")]
		public Color BarGradientColor
		{
			get
			{
				return m_barGradientColor;
			}
			set
			{
				m_barGradientColor = value;
                Refresh();
			}
		}
		[Description("Determines the type, if any, of gradient to be used in painting the bar")]
		public Gradient BarGradient
		{
			get
			{
				return m_barGradient;
			}
			set
			{
				m_barGradient = value;
                Refresh();
			}
		}
		[Description("The color used for the meter's bar background")]
		public Color BarBackColor
		{
			get
			{
				return m_barBackColor;
			}
			set
			{
				m_barBackColor = value;
                Refresh();
			}
		}
		[Description("The color used for the meter's bar background gradient")]
		public Color BarBackGradientColor
		{
			get
			{
				return m_barBackGradientColor;
			}
			set
			{
				m_barBackGradientColor = value;
                Refresh();
			}
		}
		[Description("Determines the type, if any, of gradient to be used in painting the bar background")]
		public Gradient BarBackgroundGradient
		{
			get
			{
				return m_barBackgroundGradient;
			}
			set
			{
				m_barBackgroundGradient = value;
                Refresh();
			}
		}
		[DefaultValue(false)]
		[Description("Enables or disables the low alarm display")]
		public bool LowAlarmEnable
		{
			get
			{
				return m_scale.LowAlarmEnable;
			}
			set
			{
				m_scale.LowAlarmEnable = value;
                Refresh();
			}
		}
		[DefaultValue(false), Description("Enables or disables the high alarm display")]
		public bool HighAlarmEnable
		{
			get
			{
				return m_scale.HighAlarmEnable;
			}
			set
			{
				m_scale.HighAlarmEnable = value;
                Refresh();
			}
		}
		/// <summary>
		/// In scale units and not clamped to the range. A low alarm below MinValue maps past the
		/// bar's start, and its marker line is then not drawn.
		/// </summary>
		[DefaultValue(2.5), Description("The value used for the low alarm")]
		public double LowAlarmValue
		{
			get
			{
				return m_scale.LowAlarmValue;
			}
			set
			{
				m_scale.LowAlarmValue = value;
                Refresh();
			}
		}
		/// <summary>
		/// A high alarm above MaxValue maps past the bar's far end, and its marker line is then not
		/// drawn.
		/// </summary>
		[DefaultValue(7.5), Description("The value used for the high alarm")]
		public double HighAlarmValue
		{
			get
			{
				return m_scale.HighAlarmValue;
			}
			set
			{
				m_scale.HighAlarmValue = value;
                Refresh();
			}
		}
		[Description("The color used for the low alarm")]
		public Color LowAlarmColor
		{
			get
			{
				return m_scale.LowAlarmColor;
			}
			set
			{
				m_scale.LowAlarmColor = value;
                Refresh();
			}
		}
		/// <summary>
		/// Second color of the low-alarm band, used only by the quick-draw fills.
		/// </summary>
		[Description("The color used for the meter's low alarm bar gradient")]
		public Color LowAlarmGradientColor
		{
			get
			{
				return m_lowAlarmGradientColor;
			}
			set
			{
				m_lowAlarmGradientColor = value;
                Refresh();
			}
		}
		[Description("Determines the type, if any, of gradient to be used in painting the bar low alarm")]
		public Gradient LowAlarmGradient
		{
			get
			{
				return m_lowAlarmGradient;
			}
			set
			{
				m_lowAlarmGradient = value;
                Refresh();
			}
		}
		[Description("The color used for the high alarm")]
		public Color HighAlarmColor
		{
			get
			{
				return m_scale.HighAlarmColor;
			}
			set
			{
				m_scale.HighAlarmColor = value;
                Refresh();
			}
		}
		[Description("The color used for the meter's high alarm bar gradient")]
		public Color HighAlarmGradientColor
		{
			get
			{
				return m_highAlarmGradientColor;
			}
			set
			{
				m_highAlarmGradientColor = value;
                Refresh();
			}
		}
		[Description("Determines the type, if any, of gradient to be used in painting the bar high alarm")]
		public Gradient HighAlarmGradient
		{
			get
			{
				return m_highAlarmGradient;
			}
			set
			{
				m_highAlarmGradient = value;
                Refresh();
			}
		}
		/// <summary>
		/// Lets other code in the assembly read or swap the scale object; unlike the public
		/// setters, it does not repaint.
		/// </summary>
		internal AlarmedLinearScale LinearScale
		{
			get
			{
				return m_scale;
			}
			set
			{
				m_scale = value;
			}
		}
		#endregion

		#region Support Methods
		protected SizeF GetLabelSize(Graphics g, string label, Font font)
		{
			return g.MeasureString(label, font);
		}
		/// <summary>
		/// Height is the measured text height, truncated, plus 2, across the full width. A Top
		/// caption sits one pixel below the area's top and a Bottom caption ends one pixel above
		/// its bottom. Example: a measured height of 13.6 on an area spanning 2..198 gives height
		/// 15, at Y 3 for Top or 182 for Bottom.
		/// </summary>
		protected Rectangle CalculateCaptionRectangle(Graphics g, Rectangle clientRectangle)
		{
			SizeF captionSize = GetLabelSize(g, m_caption.Text, m_caption.Font);
			int sizeY = (int)captionSize.Height + 2;
			Rectangle result = Rectangle.Empty;
			result.X = clientRectangle.X;
			result.Y = clientRectangle.Y;
			result.Width = clientRectangle.Width;
			if (m_caption.Placement == CaptionPlacement.Top)
			{
				result.Offset(0, 1);
			}
			else
			{
				result.Y = clientRectangle.Bottom - sizeY;
				result.Offset(0, -1);
			}
			result.Height = sizeY;
			return result;
		}
		/// <summary>
		/// Builds the format string at run time from the precision. Example: precision 2 gives
		/// "{0:f2}", so 3.14159 shows as 3.14, and precision 0 shows 7.6 as 8. Formatting follows
		/// the current culture's decimal separator.
		/// </summary>
		protected string GetDisplayValue(double value)
		{
			string pattern = string.Format("0:f{0}", m_displayValue.Precision);
			string format = "{" + pattern + "}";
			return String.Format(format, value);
		}
		/// <summary>
		/// Splits the area into a scale strip on the left and the bar to its right, storing both
		/// rectangles for CalculateBarPosition. It then paints the scale (on full repaints only),
		/// the bar background, a two-tone frame and the bar itself.
		/// </summary>
		protected void DrawVerticalBar(Graphics g, Rectangle drawingRectangle)
		{
			m_scale.Placement = AxisPlacement.Left;
			m_scaleRectangle = drawingRectangle;
			float labelWidth;
			SizeF maxSize = m_scale.GetMaxLabelSizeF(g);
			if (m_scale.LabelsVisible)
			{
				labelWidth = 1.1F * maxSize.Width;
			}
			else
			{
				labelWidth = 2.0F;
			}
			// Scale width is 1.1 times the widest label, or 2 pixels without labels, plus half a
			// label height. Example: labels 20 wide and 12 high give 22 + 6 = 28 pixels.
			m_scaleRectangle.Width = (int)(labelWidth + 0.5 * maxSize.Height);
			// The scale is inset 7 pixels top and bottom. The bar is inset 5 below and 2 more in
			// DrawBarV or DrawQuickBarV, so its ends line up with the scale's ends, where MinValue
			// and MaxValue map.
			m_scaleRectangle.Inflate(0, -7);
			m_barRectangle = drawingRectangle;
			// A BarWidth of zero or less fills the width the scale leaves; a positive width
			// right-aligns the bar and moves the scale next to it.
			if (m_barWidth <= 0)
			{
				m_barRectangle.X = m_scaleRectangle.Right + 2;
				m_barRectangle.Width = drawingRectangle.Width - m_scaleRectangle.Width - 2;
			}
			else
			{
				// Example: an area with right edge 100 and BarWidth 20 puts the bar at 80..100
				// and, with a 28-pixel scale, the scale at 50..78.
				m_barRectangle.X = drawingRectangle.Right - m_barWidth;
				m_barRectangle.Width = m_barWidth;
				m_scaleRectangle.X = m_barRectangle.Left - 2 - m_scaleRectangle.Width; 	
			}
			m_barRectangle.Inflate(0, -5);
			// On a value-only update the scale's previous pixels stay in the buffer instead of
			// being redrawn.
			if (m_repaint)
			{
				m_scale.Draw(g, m_scaleRectangle);
			}
			// The bar background is refilled on every paint, which erases the old bar before the
			// new one is drawn.
			GradientHelper.FillGradientRectangle(g, m_barRectangle, m_barBackColor, m_barBackGradientColor, m_barBackgroundGradient, this.Site);
			// The bar frame has its top and left edges in the border color and its bottom and
			// right edges in the shadow color.
			Pen pen = new Pen(m_BorderColor);
			g.DrawLine(pen, m_barRectangle.Left, m_barRectangle.Top, m_barRectangle.Right, m_barRectangle.Top);
			g.DrawLine(pen, m_barRectangle.Left, m_barRectangle.Top, m_barRectangle.Left, m_barRectangle.Bottom);
			pen.Dispose();
			pen = new Pen(m_BorderShadowColor);
			g.DrawLine(pen, m_barRectangle.Left, m_barRectangle.Bottom, m_barRectangle.Right, m_barRectangle.Bottom);
			g.DrawLine(pen, m_barRectangle.Right, m_barRectangle.Top, m_barRectangle.Right, m_barRectangle.Bottom);
			if (m_QuickDrawMode)
			{
				DrawQuickBarV(g, m_barRectangle, m_value);
			}
			else
			{
				DrawBarV(g, m_barRectangle, m_value, m_scale.LowAlarmColor, m_scale.HighAlarmColor, m_barColor);
			}
			pen.Dispose();
		}
		/// <summary>
		/// Draws the bar as horizontal stripes upward from the bottom: one colored line, one black
		/// line above it, then a one-pixel gap, so the pattern repeats every 3 pixels. Each
		/// stripe's color comes from where it sits: at or below the low alarm line it is
		/// low-colored, at or above the high alarm line high-colored (low wins if both apply),
		/// otherwise normal.
		/// </summary>
		protected void DrawBarV(Graphics g, Rectangle barRectangle, double value, Color lowColor, Color highColor, Color normalColor)
		{
			barRectangle.Inflate(0, -2);
			m_barPosition = CalculateBarPosition(value); 
			// Alarm values go through the same value-to-pixel mapping as the bar, so an alarm
			// outside MinValue..MaxValue lands outside the scale.
			int lowAlarmPosition = CalculateBarPosition(m_scale.LowAlarmValue).Y;
			int highAlarmPosition = CalculateBarPosition(m_scale.HighAlarmValue).Y;
			Point pt1 = Point.Empty;
			Point pt2 = Point.Empty;
			pt1.X = barRectangle.Left + 2;
			pt1.Y = barRectangle.Bottom;
			pt2.X = barRectangle.Right - 2;
			pt2.Y = pt1.Y;
			Pen blackPen = new Pen(Color.Black);
			Pen onPen = new Pen(normalColor);
			Pen lowPen = new Pen(lowColor);
			Pen highPen = new Pen(highColor);
			// Marker lines are drawn first and may then be covered by stripes. The low marker is
			// skipped when it falls at or below the bar's bottom, and the high marker when it
			// falls at or above its top.
			if (m_scale.LowAlarmEnable && (lowAlarmPosition < pt1.Y))
			{
				g.DrawLine(lowPen, pt1.X, lowAlarmPosition, pt2.X, lowAlarmPosition);
			}
			if (m_scale.HighAlarmEnable && (highAlarmPosition > barRectangle.Top))
			{
				g.DrawLine(highPen, pt1.X, highAlarmPosition, pt2.X, highAlarmPosition);
			}

			// draw the bar
			while (pt1.Y >= m_barPosition.Y)
			{
				if (m_scale.LowAlarmEnable && pt1.Y >= lowAlarmPosition)
				{
					g.DrawLine(lowPen, pt1.X, pt1.Y, pt2.X, pt2.Y);
					pt1.Y -= 1;
					pt2.Y -= 1;
					g.DrawLine(blackPen, pt1.X, pt1.Y, pt2.X, pt2.Y);
					pt1.Y -= 2;
					pt2.Y -= 2;
				}
				else if (m_scale.HighAlarmEnable && pt1.Y <= highAlarmPosition)
				{
					g.DrawLine(highPen, pt1.X, pt1.Y, pt2.X, pt2.Y);
					pt1.Y -= 1;
					pt2.Y -= 1;
					g.DrawLine(blackPen, pt1.X, pt1.Y, pt2.X, pt2.Y);
					pt1.Y -= 2;
					pt2.Y -= 2;
				}
				else
				{
					g.DrawLine(onPen, pt1.X, pt1.Y, pt2.X, pt2.Y);
					pt1.Y -= 1;
					pt2.Y -= 1;
					g.DrawLine(blackPen, pt1.X, pt1.Y, pt2.X, pt2.Y);
					pt1.Y -= 2;
					pt2.Y -= 2;
				}
			}
			blackPen.Dispose();
			onPen.Dispose();
			lowPen.Dispose();
			highPen.Dispose();
		}
		/// <summary>
		/// Solid version of DrawBarV: it fills up to three gradient rectangles split at the alarm
		/// positions, then draws the alarm marker lines over them. The bands are chosen by
		/// comparing the value with the alarm values, not pixel positions.
		/// </summary>
		protected void DrawQuickBarV(Graphics g, Rectangle barRectangle, double value)
		{
			barRectangle.Inflate(0, -2);
			m_barPosition = CalculateBarPosition(value); 
			int pos = m_barPosition.Y;
			int lowAlarmPosition = CalculateBarPosition(m_scale.LowAlarmValue).Y;
			int highAlarmPosition = CalculateBarPosition(m_scale.HighAlarmValue).Y;
			int left = barRectangle.Left + 2;
			int width = barRectangle.Right - left;
			int bottom = barRectangle.Bottom;
			Color barColor = m_barColor;
			Color lowAlarmColor = m_scale.LowAlarmColor;
			Color highAlarmColor = m_scale.HighAlarmColor;
			if (!m_scale.LowAlarmEnable && !m_scale.HighAlarmEnable)
			{
				// With no alarms there is a single fill from the tip down to the bottom.
				Rectangle gradientBar = new Rectangle(left, pos, width, bottom - pos);
				GradientHelper.FillGradientRectangle(g, gradientBar, barColor, m_barGradientColor, m_barGradient, this.Site);
			}
			else
			{
				if (m_scale.LowAlarmEnable)
				{
					// At or above the low alarm, the low band runs from the low line to the bottom
					// and normal color runs above it. If the high alarm is enabled and exceeded,
					// the high color covers the high line to the tip. Example with range 0..10,
					// alarms 2.5 and 7.5 and value 9: low 0..2.5, normal 2.5..7.5, high 7.5..9.
					if (value >= m_scale.LowAlarmValue)
					{
						Rectangle gradientBar = new Rectangle(left, lowAlarmPosition, width, bottom - lowAlarmPosition);
						GradientHelper.FillGradientRectangle(g, gradientBar, lowAlarmColor, m_lowAlarmGradientColor, m_lowAlarmGradient, this.Site);
						if (value > m_scale.HighAlarmValue)
						{
							if (m_scale.HighAlarmEnable)
							{
								gradientBar = new Rectangle(left, highAlarmPosition, width, lowAlarmPosition - highAlarmPosition);
								GradientHelper.FillGradientRectangle(g, gradientBar, barColor, m_barGradientColor, m_barGradient, this.Site);
								gradientBar = new Rectangle(left, pos, width, highAlarmPosition - pos);
								GradientHelper.FillGradientRectangle(g, gradientBar, highAlarmColor, m_highAlarmGradientColor, m_highAlarmGradient, this.Site);
							}
							else
							{
								// The high alarm is disabled but the value is above it, so there
								// is no high band and normal color runs from the low line up to
								// the tip.
								gradientBar = new Rectangle(left, pos, width, lowAlarmPosition - pos);
								GradientHelper.FillGradientRectangle(g, gradientBar, barColor, m_barGradientColor, m_barGradient, this.Site);
							}
						}
						else
						{
							gradientBar = new Rectangle(left, pos, width, lowAlarmPosition - pos);
							GradientHelper.FillGradientRectangle(g, gradientBar, barColor, m_barGradientColor, m_barGradient, this.Site);
						}
					}
					else
					{
						// Below the low alarm the whole bar takes the low color.
						Rectangle gradientBar = new Rectangle(left, pos, width, bottom - pos);
						GradientHelper.FillGradientRectangle(g, gradientBar, lowAlarmColor, m_lowAlarmGradientColor, m_lowAlarmGradient, this.Site);
					}
				}
				else
				{
					// Only the high alarm is enabled: normal color runs up to the high line, with
					// high color above it when the value exceeds the alarm.
					if (value > m_scale.HighAlarmValue)
					{
						Rectangle gradientBar = new Rectangle(left, highAlarmPosition, width, bottom - highAlarmPosition);
						GradientHelper.FillGradientRectangle(g, gradientBar, barColor, m_barGradientColor, m_barGradient, this.Site);
						gradientBar = new Rectangle(left, pos, width, highAlarmPosition - pos);
						GradientHelper.FillGradientRectangle(g, gradientBar, highAlarmColor, m_highAlarmGradientColor, m_highAlarmGradient, this.Site);
					}
					else
					{
						Rectangle gradientBar = new Rectangle(left, pos, width, bottom - pos);
						GradientHelper.FillGradientRectangle(g, gradientBar, barColor, m_barGradientColor, m_barGradient, this.Site);
					}
				}
			}
			// Markers are drawn after the fills here, so they stay visible over the bar, unlike in
			// the striped version.
			if (m_scale.LowAlarmEnable && (lowAlarmPosition < bottom))
			{
				Pen alarmPen = new Pen(lowAlarmColor);
				g.DrawLine(alarmPen, left, lowAlarmPosition, barRectangle.Right - 2, lowAlarmPosition);
				alarmPen.Dispose();
			}
			if (m_scale.HighAlarmEnable && (highAlarmPosition > barRectangle.Top))
			{
				Pen alarmPen = new Pen(highAlarmColor);
				g.DrawLine(alarmPen, left, highAlarmPosition, barRectangle.Right - 2, highAlarmPosition);
				alarmPen.Dispose();
			}
		}
		/// <summary>
		/// Horizontal counterpart of DrawVerticalBar: the scale strip sits above the bar, and
		/// values grow to the right.
		/// </summary>
		protected void DrawHorizontalBar(Graphics g, Rectangle drawingRectangle)
		{
			m_scale.Placement = AxisPlacement.Top;
			m_scaleRectangle = drawingRectangle;
			SizeF maxLabelSize = m_scale.GetMaxLabelSizeF(g);
			int labelsSize;
			if (m_scale.LabelsVisible)
			{
				// Scale height is 1.5 label heights with labels and 0.5 without. Example: 12-pixel
				// labels give 18 or 6 pixels. The scale is then inset 7 pixels left and right,
				// matching the bar's 5 plus DrawBarH's 2.
				labelsSize = (int)(1.5 * maxLabelSize.Height);
			}
			else
			{
				labelsSize = (int)(0.5 * maxLabelSize.Height);
			}
			m_scaleRectangle.Height = labelsSize;
			m_scaleRectangle.Inflate(-7, 0);
			m_barRectangle = drawingRectangle;
			if (m_barWidth <= 0)
			{
				m_barRectangle.Y = m_scaleRectangle.Bottom + 2;
				m_barRectangle.Height = drawingRectangle.Height - m_scaleRectangle.Height - 2;
			}
			else
			{
				// A positive BarWidth fixes the bar's height and pins it to the area's bottom, and
				// the scale moves to sit 2 pixels above it.
				m_barRectangle.Y = drawingRectangle.Bottom - m_barWidth;
				m_barRectangle.Height = m_barWidth;
				m_scaleRectangle.Y = m_barRectangle.Top - 2 - m_scaleRectangle.Height; 	
			}
			m_barRectangle.Inflate(-5, 0);
			if (m_repaint)
			{
				m_scale.Draw(g, m_scaleRectangle);
			}
			GradientHelper.FillGradientRectangle(g, m_barRectangle, m_barBackColor, m_barBackGradientColor, m_barBackgroundGradient, this.Site);
			Pen pen = new Pen(m_BorderColor);
			g.DrawLine(pen, m_barRectangle.Left, m_barRectangle.Top, m_barRectangle.Right, m_barRectangle.Top);
			g.DrawLine(pen, m_barRectangle.Left, m_barRectangle.Top, m_barRectangle.Left, m_barRectangle.Bottom);
			pen.Dispose();
			pen = new Pen(m_BorderShadowColor);
			g.DrawLine(pen, m_barRectangle.Left, m_barRectangle.Bottom, m_barRectangle.Right, m_barRectangle.Bottom);
			g.DrawLine(pen, m_barRectangle.Right, m_barRectangle.Top, m_barRectangle.Right, m_barRectangle.Bottom);
			if (m_QuickDrawMode)
			{
				DrawQuickBarH(g, m_barRectangle, m_value);

			}
			else
			{
				DrawBarH(g, m_barRectangle, m_value, m_scale.LowAlarmColor, m_scale.HighAlarmColor, m_barColor);
			}
			pen.Dispose();
		}
		/// <summary>
		/// Uses the same 3-pixel stripe pattern as DrawBarV, turned into vertical lines advancing
		/// rightward from the left edge. Stripes are low-colored at or left of the low alarm and
		/// high-colored at or right of the high alarm, with low winning when both apply.
		/// </summary>
		protected void DrawBarH(Graphics g, Rectangle barRectangle, double value, Color lowColor, Color highColor, Color normalColor)
		{
			barRectangle.Inflate(-2, 0);
			m_barPosition = CalculateBarPosition(value); 
			int lowAlarmPosition = CalculateBarPosition(m_scale.LowAlarmValue).X;
			int highAlarmPosition = CalculateBarPosition(m_scale.HighAlarmValue).X;
			Point pt1 = Point.Empty;
			Point pt2 = Point.Empty;
			pt1.X = barRectangle.Left;
			pt1.Y = barRectangle.Top + 2;
			pt2.X = pt1.X;
			pt2.Y = barRectangle.Bottom - 2;
			Pen blackPen = new Pen(Color.Black);
			Pen onPen = new Pen(normalColor);
			Pen lowPen = new Pen(lowColor);
			Pen highPen = new Pen(highColor);
			if (m_scale.LowAlarmEnable && (lowAlarmPosition > pt1.X))
			{
				g.DrawLine(lowPen, lowAlarmPosition, pt1.Y, lowAlarmPosition, pt2.Y);
			}
			if (m_scale.HighAlarmEnable && (highAlarmPosition < barRectangle.Right))
			{
				g.DrawLine(highPen, highAlarmPosition, pt1.Y, highAlarmPosition, pt2.Y);
			}

			// draw the bar
			while (pt1.X <= m_barPosition.X)
			{
				if (m_scale.LowAlarmEnable && (pt1.X <= lowAlarmPosition))
				{
					g.DrawLine(lowPen, pt1.X, pt1.Y, pt2.X, pt2.Y);
					pt1.X += 1;
					pt2.X += 1;
					g.DrawLine(blackPen, pt1.X, pt1.Y, pt2.X, pt2.Y);
					pt1.X += 2;
					pt2.X += 2;
				}
				else if (m_scale.HighAlarmEnable && (pt1.X >= highAlarmPosition))
				{
					g.DrawLine(highPen, pt1.X, pt1.Y, pt2.X, pt2.Y);
					pt1.X += 1;
					pt2.X += 1;
					g.DrawLine(blackPen, pt1.X, pt1.Y, pt2.X, pt2.Y);
					pt1.X += 2;
					pt2.X += 2;
				}
				else
				{
					g.DrawLine(onPen, pt1.X, pt1.Y, pt2.X, pt2.Y);
					pt1.X += 1;
					pt2.X += 1;
					g.DrawLine(blackPen, pt1.X, pt1.Y, pt2.X, pt2.Y);
					pt1.X += 2;
					pt2.X += 2;
				}
			}
			blackPen.Dispose();
			onPen.Dispose();
			lowPen.Dispose();
			highPen.Dispose();
		}
		protected void DrawQuickBarH(Graphics g, Rectangle barRectangle, double value)
		{
			barRectangle.Inflate(-2, 0);
			m_barPosition = CalculateBarPosition(value); 
			int pos = m_barPosition.X;
			int lowAlarmPosition = CalculateBarPosition(m_scale.LowAlarmValue).X;
			int highAlarmPosition = CalculateBarPosition(m_scale.HighAlarmValue).X;
			int left = barRectangle.Left;
			int top = barRectangle.Top + 2;
			int height = barRectangle.Bottom - top;
			Color barColor = m_barColor;
			Color lowAlarmColor = m_scale.LowAlarmColor;
			Color highAlarmColor = m_scale.HighAlarmColor;
			if (!m_scale.LowAlarmEnable && !m_scale.HighAlarmEnable)
			{
				Rectangle gradientBar = new Rectangle(left, top, pos - left, height);
				GradientHelper.FillGradientRectangle(g, gradientBar, barColor, m_barGradientColor, m_barGradient, this.Site);
			}
			else
			{
				if (m_scale.LowAlarmEnable)
				{
					if (value >= m_scale.LowAlarmValue)
					{
						Rectangle gradientBar = new Rectangle(left, top, lowAlarmPosition - left, height);
						GradientHelper.FillGradientRectangle(g, gradientBar, lowAlarmColor, m_lowAlarmGradientColor, m_lowAlarmGradient, this.Site);
						if (value > m_scale.HighAlarmValue)
						{
							if (m_scale.HighAlarmEnable)
							{
								gradientBar = new Rectangle(lowAlarmPosition, top, highAlarmPosition - lowAlarmPosition, height);
								GradientHelper.FillGradientRectangle(g, gradientBar, barColor, m_barGradientColor, m_barGradient, this.Site);
								gradientBar = new Rectangle(highAlarmPosition, top, pos - highAlarmPosition, height);
								GradientHelper.FillGradientRectangle(g, gradientBar, highAlarmColor, m_highAlarmGradientColor, m_highAlarmGradient, this.Site);
							}
							else
							{
								gradientBar = new Rectangle(lowAlarmPosition, top, pos - lowAlarmPosition, height);
								GradientHelper.FillGradientRectangle(g, gradientBar, barColor, m_barGradientColor, m_barGradient, this.Site);
							}
						}
						else
						{
							gradientBar = new Rectangle(lowAlarmPosition, top, pos - lowAlarmPosition, height);
							GradientHelper.FillGradientRectangle(g, gradientBar, barColor, m_barGradientColor, m_barGradient, this.Site);
						}
					}
					else
					{
						Rectangle gradientBar = new Rectangle(left, top, pos - left, height);
						GradientHelper.FillGradientRectangle(g, gradientBar, lowAlarmColor, m_lowAlarmGradientColor, m_lowAlarmGradient, this.Site);
					}
				}
				else
				{
					if (value > m_scale.HighAlarmValue)
					{
						Rectangle gradientBar = new Rectangle(left, top, highAlarmPosition - left, height);
						GradientHelper.FillGradientRectangle(g, gradientBar, barColor, m_barGradientColor, m_barGradient, this.Site);
						gradientBar = new Rectangle(highAlarmPosition, top, pos - highAlarmPosition, height);
						GradientHelper.FillGradientRectangle(g, gradientBar, highAlarmColor, m_highAlarmGradientColor, m_highAlarmGradient, this.Site);
					}
					else
					{
						Rectangle gradientBar = new Rectangle(left, top, pos - left, height);
						GradientHelper.FillGradientRectangle(g, gradientBar, barColor, m_barGradientColor, m_barGradient, this.Site);
					}
				}
			}
			if (m_scale.LowAlarmEnable && (lowAlarmPosition > left))
			{
				Pen alarmPen = new Pen(lowAlarmColor);
				g.DrawLine(alarmPen, lowAlarmPosition, top, lowAlarmPosition, barRectangle.Bottom - 2);
				alarmPen.Dispose();
			}
			if (m_scale.HighAlarmEnable && (highAlarmPosition < barRectangle.Right))
			{
				Pen alarmPen = new Pen(highAlarmColor);
				g.DrawLine(alarmPen, highAlarmPosition, top, highAlarmPosition, barRectangle.Bottom - 2);
				alarmPen.Dispose();
			}
		}
		/// <summary>
		/// Places a strip as tall as the measured text plus 2 at the bottom of the area, across its
		/// full width. Example: a text height of 14.2 gives 16 pixels. When a visible caption sits
		/// at the bottom, the strip is moved to end where the caption starts, directly above it.
		/// </summary>
		protected Rectangle CalculateValueRectangle(Graphics g, Rectangle clientRectangle, Rectangle captionRectangle, string value)
		{
			Rectangle result = Rectangle.Empty;
			SizeF valueSize = GetLabelSize(g, value, m_displayValue.Font);
			int sizeY = (int)valueSize.Height + 2;
			result.X = clientRectangle.X;
			result.Y = clientRectangle.Bottom - sizeY;
			result.Width = clientRectangle.Width;
			result.Height = sizeY;

			if (m_caption.Visible && (captionRectangle != Rectangle.Empty) 
				&& (m_caption.Placement == CaptionPlacement.Bottom))
			{
				result.Y = captionRectangle.Top - sizeY;
			}
			return result;
		}
		/// <summary>
		/// Maps a value linearly onto the scale rectangle stored by the last DrawVerticalBar or
		/// DrawHorizontalBar, so it must run after that layout. The fraction is not clamped, and a
		/// zero-width range maps every value to MinValue's end. Example, vertical: with scale
		/// 20..180, range 0..10 and value 2.5, the fraction is 0.25 and y = 180 - 0.25*160 = 140.
		/// Horizontal: with scale 10..110, value 7.5 gives x = 85. The other coordinate is the
		/// bar's center line, and the result is truncated to int.
		/// </summary>
		protected Point CalculateBarPosition(double barValue)
		{
			double minValue = (double)m_scale.MinValue;
			double maxValue = (double)m_scale.MaxValue;
			double fraction;
			if (maxValue - minValue != 0.0)
			{
				fraction = (barValue - minValue) / (maxValue - minValue);
			}
			else
			{
				fraction = 0.0;
			}
			// The axis follows m_orientation set in OnResize, as does the bar layout OnPaint
			// chooses.
			if (m_orientation == Orientation.Vertical)
			{
				double y = m_scaleRectangle.Bottom - fraction * (m_scaleRectangle.Bottom - m_scaleRectangle.Top);
				Point result = Point.Empty;
				result.X = (m_barRectangle.Left + m_barRectangle.Right) / 2;
				result.Y = (int)y;
				return result;
			}
			else
			{
				double x = m_scaleRectangle.Left + fraction * (m_scaleRectangle.Right - m_scaleRectangle.Left);
				Point result = Point.Empty;
				result.Y = (m_barRectangle.Top + m_barRectangle.Bottom) / 2;
				result.X = (int)x;
				return result;
			}
		}
		#endregion
	}
}
