/*
 * Draws a vertical thermometer gauge: a scale on the left, a tube with a round bulb at its foot,
 * an optional caption and a text readout of the value, all painted into an off-screen PaintBuffer
 * and flushed at the end of OnPaint. OnPaint lays out the client area from the outside in (border,
 * then caption, then readout) and hands what is left to DrawVerticalBar, which positions the scale
 * and tube and picks DrawBarV or DrawQuickBarV. Both bar painters turn values into pixels through
 * CalculateBarPosition, which reads the m_scaleRectangle set by the latest DrawVerticalBar, so
 * positions only hold after a layout pass. Setting Value invalidates just the bar and readout
 * area, and OnPaint recognises that clip to skip redrawing the background, border, caption and
 * scale; the other property setters call Refresh for a full redraw.
 */
namespace Dratalin.HMI
{
    using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Message = Dratalin.Message;

	/// <summary>
	/// Vertical thermometer-style meter with a scale and optional alarm zones.
	/// </summary>
	[
		DefaultProperty("Value"),
		ToolboxBitmap(typeof (Thermometer))
	]
	public class Thermometer : Control
	{
		/// <summary>
		/// Area a value change invalidates: the bar rectangle, joined with the readout rectangle
		/// when the readout is visible and laid out. OnPaint compares the paint clip against it and
		/// clears it to Empty when done.
		/// </summary>
		protected System.Drawing.Rectangle m_rcInvalidate = Rectangle.Empty;

		/// <summary>
		/// BarColor fills the bulb and the normal bar zone; its gradient partner is read only by
		/// DrawQuickBarV, since DrawBarV draws plain lines.
		/// </summary>
		protected Color m_barColor=Color.Aqua, m_barGradientColor=Color.DarkTurquoise;
		protected Color m_barBackColor=Color.Silver, m_barBackGradientColor=Color.White;
		/// <summary>
		/// Second colours for the gradient fills of the low and high alarm zones, read only by
		/// DrawQuickBarV.
		/// </summary>
		protected Color m_lowAlarmGradientColor=Color.Green, m_highAlarmGradientColor=Color.DarkRed;

		protected BorderStyle m_BorderStyle = BorderStyle.Fixed3D;
		protected Color m_BorderColor = Color.Black;
		protected Color m_BorderShadowColor = Color.LightGray;
		/// <summary>
		/// Border thickness in pixels; whenever a border style other than None is set, OnPaint also
		/// shrinks the layout area by this much on every side.
		/// </summary>
		protected short m_BorderSize = 1;

		protected Color m_BackgroundGradientColor = Color.White;
		/// <summary>
		/// True when OnPaint must redraw everything; false only during a paint whose clip is
		/// exactly m_rcInvalidate. DrawVerticalBar reads it to skip the scale, and OnPaint resets
		/// it to true at the end of every paint.
		/// </summary>
		protected bool m_repaint=true;

		private System.ComponentModel.Container components = null;
		protected double m_value;
		/// <summary>
		/// Value the readout formats; every assignment in this class keeps it equal to m_value.
		/// </summary>
		protected double m_internalValue;
		protected Caption m_caption;
		protected Region m_updateRgn;
		protected ReadOnlyDisplay m_displayValue;
		protected AlarmedLinearScale m_scale;
		protected Rectangle m_scaleRectangle; //	ClientRect for Scale
		protected Rectangle m_barRectangle; //	Rectangle for bar
		protected System.Drawing.Point m_barPosition; //	Position of bar
		protected Gradient m_barGradient;
		protected Gradient m_barBackgroundGradient;
		protected Gradient m_lowAlarmGradient;
		protected Gradient m_highAlarmGradient;
		/// <summary>
		/// Selects DrawQuickBarV (filled rectangles with optional gradients) instead of the striped
		/// DrawBarV.
		/// </summary>
		protected bool m_QuickDrawMode;
		/// <summary>
		/// Once set, OnPaint stops forcing the 60x200 size. OnResize sets it for any size other
		/// than 200x200, and the first OnPaint sets it in any case.
		/// </summary>
		protected bool m_sizeInit;
		protected Gradient m_BackgroundGradient;
		protected enum Orientation{Horizontal, Vertical};
		/// <summary>
		/// Bitmap behind m_paintBuffer; OnResize disposes it and sets it to null so the next
		/// OnPaint asks the buffer for one at the new size.
		/// </summary>
		protected Bitmap m_bitmap;
		/// <summary>
		/// Created on the first OnPaint and kept for the life of the control.
		/// </summary>
		internal PaintBuffer m_paintBuffer;

		public Thermometer()
		{
			InitializeComponent();

			// Start at the default 60x200 size.
			this.Size = new System.Drawing.Size(60, 200);

			// Initialize Caption
			m_caption = new Caption();

			// Initialize Display
			m_displayValue = new ReadOnlyDisplay();
			m_displayValue.Visible = true;

			// Set up scale
			m_scale = new AlarmedLinearScale(AxisPlacement.Left);
			m_scale.MajorTickCount = 9;
			m_scale.MinorTickCount = 4;
			m_scale.LabelsVisible = true;
			m_scale.LabelPrecision = 0;
			m_scale.LabelFont = new Font("Arial", 8, FontStyle.Regular);
			m_scale.LowAlarmColor = Color.Lime;
			m_scale.HighAlarmColor = Color.Red;
			// MaxValue is set before the value is initialised below, and the value is taken from
			// MinValue, so the bar starts empty at the bottom of the scale.
			m_scale.MaxValue = 100.0m;
			m_scale.LowAlarmValue = 30;
			m_scale.HighAlarmValue = 70;

			// Set up bar
			m_barColor = Color.Aqua;

			// Initialize value
			m_value = m_internalValue = (double) m_scale.MinValue;

            Message.Show();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The bitmap and container are disposed only on an explicit Dispose; the finaliser
			// path goes straight to the base class.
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

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// Discards the buffered bitmap so the next paint builds one at the new size, keeps the
		/// control at least 20 pixels each way, and repaints at once.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			// Any size other than 200x200 counts as a real size, so OnPaint will not force 60x200
			// afterwards.
			if (Height!=200 || Width!=200)
			{
				m_sizeInit=true;
			}
			base.OnResize (e);
			if(m_bitmap!=null)
			{
				m_bitmap.Dispose();
			}
			m_bitmap=null;
			// Assigning Height or Width here raises another resize when the value changes, which
			// runs this method again with the clamped size.
			Height=Math.Max(Height, 20);
			Width=Math.Max(Width, 20);
			Refresh();
		}
		/// <summary>
		/// Left empty so the framework does not erase the control before OnPaint; OnPaint fills the
		/// background into its buffer itself, and on partial repaints keeps the buffered pixels
		/// outside the readout as they were.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		/// <summary>
		/// Each stage takes its area out of rcAll, so border, caption and readout are removed
		/// before what remains, shrunk by a further 6 pixels per side, goes to DrawVerticalBar.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (!m_sizeInit)
			{
				this.Size = new System.Drawing.Size(60, 200);
				m_sizeInit=true;
			}
			Rectangle clientRectangle=ClientRectangle;
			// The invalidation area is rebuilt from the last layout so that a clip equal to the
			// area a Value change invalidated can be told apart from a full repaint.
			m_rcInvalidate=m_barRectangle;
			if (m_displayValue.Visible && m_displayValue.Rectangle!=Rectangle.Empty)
			{
				m_rcInvalidate=Rectangle.Union(m_barRectangle, m_displayValue.Rectangle);
			}
			// Refresh and exposure repaints bring a clip of the whole client area or some other
			// area, which leaves m_repaint true; only a paint for exactly the bar and readout area
			// sets it false.
			m_repaint=e.ClipRectangle!=m_rcInvalidate ;
			if(m_paintBuffer==null)
			{
				m_paintBuffer=new PaintBuffer(e, this.ClientRectangle);
				m_bitmap=m_paintBuffer.Bitmap;
			}
			// With no bitmap (first use or after a resize) the buffer is initialised from the
			// Graphics and the bitmap it then exposes is kept; otherwise the kept bitmap is handed
			// back to it.
			if (m_bitmap==null)
			{
				m_paintBuffer.Init(e.Graphics, this.ClientRectangle);
				m_bitmap=m_paintBuffer.Bitmap;
			}
			else
			{
				m_paintBuffer.Init(e, this.ClientRectangle, m_bitmap);
			}
			Graphics g=m_paintBuffer.Graphics;

			SolidBrush brush=new SolidBrush(BackColor);
			try
			{
				// A full repaint fills the whole client area with the background colour or its
				// gradient.
				if (m_repaint)
				{
					GradientHelper.FillGradientRectangle(g, 
						clientRectangle, 
						BackColor, 
						m_BackgroundGradientColor, 
						m_BackgroundGradient, 
						this.Site);
				}
				else if (m_displayValue.Visible && m_displayValue.Rectangle!=Rectangle.Empty)
				{
					// On a partial repaint only the readout area is refilled, under a temporary
					// clip, so the old text is erased while the buffered scale, border and caption
					// stay.
					Region oldClip=g.Clip;
					g.Clip=new Region(m_displayValue.Rectangle);
					GradientHelper.FillGradientRectangle(g,
						clientRectangle,
						BackColor,
						m_BackgroundGradientColor, 
						m_BackgroundGradient, 
						this.Site);
					g.Clip=oldClip;
				}

				Rectangle rcAll=clientRectangle;

				// Top and left edges use BorderColor; bottom and right switch to the shadow colour
				// only for Fixed3D, so any other non-None style draws all four edges in
				// BorderColor.
				if (m_BorderStyle!=BorderStyle.None)
				{
					if (m_repaint)
					{
						brush.Dispose();
						brush=new SolidBrush(m_BorderColor);
						g.FillRectangle(brush, clientRectangle.Left, clientRectangle.Top, clientRectangle.Width, m_BorderSize);
						g.FillRectangle(brush, clientRectangle.Left, clientRectangle.Top, m_BorderSize, clientRectangle.Height);

						if (m_BorderStyle==BorderStyle.Fixed3D)
						{
							brush.Dispose();
							brush=new SolidBrush(m_BorderShadowColor);
						}
						g.FillRectangle(brush, clientRectangle.Left, clientRectangle.Bottom - m_BorderSize, clientRectangle.Width, m_BorderSize);
						g.FillRectangle(brush, clientRectangle.Right - m_BorderSize, clientRectangle.Top + m_BorderSize, m_BorderSize, clientRectangle.Height - m_BorderSize);
					}
					// The layout shrinks by BorderSize even on partial repaints, so positions
					// match those of the full repaint.
					rcAll.Inflate(-m_BorderSize, -m_BorderSize);
				}

				// Draw Caption
				if (m_caption.Visible)
				{
					// The caption rectangle is recomputed on every paint, even when the caption is
					// not redrawn, because the layout below depends on its height.
					m_caption.Rectangle=CalculateCaptionRectangle(g, rcAll);
					if (m_repaint)
					{
						m_caption.Draw(g, m_caption.Rectangle);
					}
					// Removing the caption height, then moving down for a top caption, leaves
					// rcAll as the part the caption does not cover.
					rcAll.Height-=m_caption.Rectangle.Height;
					if (m_caption.Placement==CaptionPlacement.Top)
						rcAll.Offset(0, m_caption.Rectangle.Height);
				}
			
				// Draw Display
				string valueString = GetDisplayValue(m_internalValue);
				if (m_displayValue.Visible)
				{
					// The readout sits at the bottom of the remaining area, so taking its height
					// off rcAll keeps the bar above it.
					m_displayValue.Rectangle=CalculateValueRectangle(g, rcAll, m_caption.Rectangle, valueString);
					m_displayValue.Rectangle.Offset(0, -2);
					rcAll.Height-=m_displayValue.Rectangle.Height;
				}

				// Render value bar
				rcAll.Inflate(-6, -6);
				DrawVerticalBar(g, rcAll);
				if (m_displayValue.Visible && m_displayValue.Rectangle!=Rectangle.Empty)
				{
					m_displayValue.Draw(g, m_displayValue.Rectangle, valueString);
				}
			}
			catch
			{
				// Any exception while drawing leaves the buffer filled with plain BackColor, which
				// is still flushed, so the control shows empty rather than half drawn.
				brush.Dispose();
				brush=new SolidBrush(BackColor);
				g.FillRectangle( brush, ClientRectangle );
			}
			brush.Dispose();
			m_paintBuffer.Flush(false);
			// Restores the defaults so that a paint not caused by a Value change redraws
			// everything.
			m_repaint=true;
			m_rcInvalidate=Rectangle.Empty;
		}

		/// <summary>
		/// Accepts any object: null is ignored outright, a one-dimensional array is averaged,
		/// anything else is converted to double and clamped to the scale range. A failed conversion
		/// keeps the old value, but the bar and readout area are still invalidated.
		/// </summary>
		[ DefaultValue( 0.0 ),
		Description( "The control's value" ),
		TypeConverter( typeof( SimpleObjectConverter ) ) ]
		public object Value
		{
			get { return m_value; }
			set 
			{ 
				if (value!=null)
				{
					// A one-dimensional array is shown as its mean. For example, {10, 20, 30}
					// gives 20. Empty arrays and arrays of other ranks are ignored.
					if (value.GetType().IsArray)
					{
						Array array=value as Array;
						if (array.Rank==1 && array.Length>0)
						{
							int length=array.Length;
							double sum=0;
							for (int i=0;i<length;i++)
							{
								try
								{
									sum+=(double)System.Convert.ChangeType(array.GetValue(i), TypeCode.Double);
								}
								catch
								{
									// An element that cannot be converted leaves the value as it
									// was. So {10, "x", 30} is ignored.
									return;
								}
							}
							// The average is clamped to MinValue..MaxValue, like a single value.
							m_value=System.Math.Min(System.Math.Max(sum/length, (double) m_scale.MinValue), (double) m_scale.MaxValue);
						}
					}
					else
					{
						try
						{
							// Convert.ChangeType handles numbers, numeric strings and other
							// IConvertible values; anything it rejects throws and is caught below.
							// Example with a 0..100 scale: 150 becomes 100 and -5 becomes 0.
							m_value = (double)System.Convert.ChangeType(value, TypeCode.Double);
							if (m_value < (double) m_scale.MinValue)
							{
								m_value = (double) m_scale.MinValue;
							}
							if (m_value > (double) m_scale.MaxValue)
							{
								m_value = (double) m_scale.MaxValue;
							}
						}
						catch
						{
						}
					}
					m_internalValue=m_value;
					m_rcInvalidate=m_barRectangle;
					if (m_displayValue.Visible && m_displayValue.Rectangle!=Rectangle.Empty)
					{
						m_rcInvalidate=Rectangle.Union(m_barRectangle, m_displayValue.Rectangle);
					}
					// Invalidating only this area is what lets OnPaint recognise a value update
					// and skip the scale, border and caption.
					this.Invalidate(m_rcInvalidate);
				}
			}
		}

		[
		DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ),
		DefaultValue( null ),
		Description( "The color used for the control's background" )
		]
		public override Color BackColor
		{
			get { return base.BackColor; }
			set
			{
				base.BackColor = value;
				// Refresh repaints the whole client area at once, so the next OnPaint runs with
				// m_repaint true; the other setters rely on the same effect.
				this.Refresh();
			}
		}

		[
		Description( "The control's border style" ),
		DefaultValue( BorderStyle.Fixed3D )
		]
		public BorderStyle BorderStyle
		{
			get
			{
				return m_BorderStyle;
			}
			set
			{
				m_BorderStyle=value;
				// None removes both the border lines and the inset they make in the layout.
				this.Refresh();
			}
		}

		[
		Description( "The color of the control's border, if any" )
		]
		public Color BorderColor
		{
			get
			{
				return m_BorderColor;
			}
			set
			{
				m_BorderColor=value;
				this.Refresh();
			}
		}

		[
		Description( "The color of the control's border shadow, if border style is 3D" )
		]
		public Color BorderShadowColor
		{
			get
			{
				return m_BorderShadowColor;
			}
			set
			{
				m_BorderShadowColor=value;
				this.Refresh();
			}
		}

		[
		DefaultValue( 1 ),
		Description( "The control's border width" )
		]
		public short BorderSize
		{
			get
			{
				return m_BorderSize;
			}
			set
			{
				// With any style but None, a new size also moves every inner element, since
				// OnPaint insets the layout by it.
				m_BorderSize=value;
				this.Refresh();
			}
		}

		[
		Description( "The control caption's color" )
		]
		public Color CaptionColor
		{
			get
			{
				return m_caption.Color;
			}
			set
			{
				m_caption.Color=value;
				this.Refresh();
			}
		}

		[
		Description( "The control caption's font" )
		]
		public Font CaptionFont
		{
			get
			{
				return m_caption.Font;
			}
			set
			{
				m_caption.Font=value;
				this.Refresh();
			}
		}

		[
		DefaultValue( CaptionPlacement.Top ),
		Description( "The control caption's placement" )
		]
		public CaptionPlacement CaptionPlacement
		{
			get
			{
				return m_caption.Placement;
			}
			set
			{
				// Top moves the rest of the layout down; Bottom also lifts the readout so it sits
				// above the caption.
				m_caption.Placement=value;
				this.Refresh();
			}
		}

		[
		DefaultValue( "" ),
		Description( "The control caption's text" )
		]
		public string CaptionText
		{
			get
			{
				return m_caption.Text;
			}
			set
			{
				m_caption.Text=value;
				this.Refresh();
			}
		}

		[
		DefaultValue( false ),
		Description( "The control caption's visibility" )
		]
		public bool CaptionVisible
		{
			get
			{
				return m_caption.Visible;
			}
			set
			{
				// A hidden caption takes no space and its rectangle is not recomputed.
				m_caption.Visible=value;
				this.Refresh();
			}
		}

		[
		Description( "The color of the control's display of its current value" )
		]
		public Color DisplayValueColor
		{
			get
			{
				return m_displayValue.Color;
			}
			set
			{
				m_displayValue.Color=value;
				this.Refresh();
			}
		}

		[
		Description( "The font used for the control's display of its current value" )
		]
		public Font DisplayValueFont
		{
			get
			{
				return m_displayValue.Font;
			}
			set
			{
				m_displayValue.Font=value;
				this.Refresh();
			}
		}

		[
		DefaultValue( 0 ),
		Description( "The precision to be used for the control's display of its current value" )
		]
		public int DisplayValuePrecision
		{
			get
			{
				return m_displayValue.Precision;
			}
			set
			{
				// Number of decimals GetDisplayValue uses for the readout.
				m_displayValue.Precision=value;
				this.Refresh();
			}
		}

		[
		DefaultValue( true ),
		Description( "The visibility of the control's display of its current value" )
		]
		public bool DisplayValueVisible
		{
			get
			{
				return m_displayValue.Visible;
			}
			set
			{
				m_displayValue.Visible=value;
				this.Refresh();
			}
		}
        
		[
		DefaultValue( 100.0 ),
		Description( "The control's maximum value" )
		]
		public decimal MaxValue
		{
			get
			{
				return m_scale.MaxValue;
			}
			set
			{
				// Lowering the maximum below the current value pulls the value down to it; raising
				// it leaves the value as it is, so the bar gets shorter in proportion.
				m_scale.MaxValue=value;
				if (m_value > (double) m_scale.MaxValue) 
				{
					m_value = m_internalValue = (double) m_scale.MaxValue;
				}
				this.Refresh();
			}
		}

		[
		DefaultValue( 0.0 ),
		Description( "The control's minimum value" )
		]
		public decimal MinValue
		{
			get
			{
				return m_scale.MinValue;
			}
			set
			{
				// Raising the minimum above the current value lifts the value to it.
				m_scale.MinValue=value;
				if (m_value < (double) m_scale.MinValue) 
				{
					m_value=m_internalValue = (double) m_scale.MinValue;
				}
				this.Refresh();
			}
		}

		[
		DefaultValue( false ),
		Description( "If true, the control will use a simplified graphics approach to increase drawing speed" )
		]
		public bool QuickDrawMode 
		{
			get 
			{
				return m_QuickDrawMode;
			}
			set 
			{
				m_QuickDrawMode=value;
				this.Refresh();
			}
		}

		[
		Description( "The font used for tick labels" )
		]
		public Font LabelFont 
		{
			get 
			{
				return m_scale.LabelFont;
			}
			set
			{
				m_scale.LabelFont=value;
				this.Refresh();
			}
		}

		[
		Description( "The number of decimal places displayed by the tick labels" ),
		DefaultValue( 0 )
		]
		public int LabelPrecision 
		{
			get 
			{
				return m_scale.LabelPrecision;
			}
			set 
			{
				m_scale.LabelPrecision=value;
				this.Refresh();
			}
		}

		[
		Description( "The color to be used for the tick labels" )
		]
		public Color TickLabelColor 
		{
			get 
			{
				return m_scale.TickLabelColor;
			}
			set 
			{
				m_scale.TickLabelColor=value;
				this.Refresh();
			}
		}

		[
		Description( "The number of major ticks between the two end points" ),
		DefaultValue( 9 )
		]
		public int MajorTickCount 
		{
			get 
			{
				return m_scale.MajorTickCount;
			}
			set 
			{
				m_scale.MajorTickCount=value;
				this.Refresh();
			}
		}

		[
		DefaultValue( 4 ),
		Description( "The number of minor ticks between each major tick" )
		]
		public int MinorTickCount 
		{
			get
			{
				return m_scale.MinorTickCount;
			}
			set 
			{
				m_scale.MinorTickCount=value;
				this.Refresh();
			}
		}

		[
		Description( "The color used for major ticks" )
		]
		public Color MajorTickColor 
		{
			get
			{
				return m_scale.MajorTickColor;
			}
			set 
			{
				m_scale.MajorTickColor=value;
				this.Refresh();
			}
		}

		[
		Description( "The color used for minor ticks" )
		]
		public Color MinorTickColor 
		{
			get
			{
				return m_scale.MinorTickColor;
			}
			set 
			{
				m_scale.MinorTickColor=value;
				this.Refresh();
			}
		}

		[
		Category( "Appearance" ),
		Description( "The gradient background color of the control" )
		]
		public Color BackgroundGradientColor 
		{
			get 
			{
				return m_BackgroundGradientColor;
			}
			set
			{
				m_BackgroundGradientColor=value;
				this.Refresh();
			}
		}

		[
		Category( "Appearance" ),
		Description( "Determines the type, if any, of gradient to be used in painting the background" ),
		]
		public Gradient BackgroundGradient
		{
			get
			{
				return m_BackgroundGradient;
			}
			set
			{
				m_BackgroundGradient=value;
				this.Refresh();
			}
		}

		[
		Description( "The color used for the meter's bar" )
		]
		public Color BarColor 
		{
			get 
			{
				return m_barColor;
			}
			set 
			{
				m_barColor=value;
				this.Refresh();
			}
		}

		[
		Description( "The color used for the meter's bar gradient" )
		]
		public Color BarGradientColor
		{
			get 
			{
				return m_barGradientColor;
			}
			set
			{
				m_barGradientColor=value;
				this.Refresh();
			}
		}

		[
		Description( "Determines the type, if any, of gradient to be used in painting the bar" ),
		]
		public Gradient BarGradient
		{
			get
			{
				return m_barGradient;
			}
			set
			{
				m_barGradient=value;
				this.Refresh();
			}
		}

		[
		Description( "The color used for the meter's bar background" )
		]
		public Color BarBackColor
		{
			get 
			{
				return m_barBackColor;
			}
			set 
			{
				m_barBackColor=value;
				this.Refresh();
			}
		}

		[
		Description( "The color used for the meter's bar background gradient" )
		]
		public Color BarBackGradientColor
		{
			get 
			{
				return m_barBackGradientColor;
			}
			set 
			{
				m_barBackGradientColor=value;
				this.Refresh();
			}
		}

		[
		Description( "Determines the type, if any, of gradient to be used in painting the bar background" ),
		]
		public Gradient BarBackgroundGradient
		{
			get
			{
				return m_barBackgroundGradient;
			}
			set
			{
				m_barBackgroundGradient=value;
				this.Refresh();
			}
		}

		[
		DefaultValue( false ),
		Description( "Enables or disables the low alarm display" )
		]
		public bool LowAlarmEnable 
		{
			get
			{
				return m_scale.LowAlarmEnable;
			}
			set 
			{
				// Besides the bar zones, this decides whether the bulb is painted in
				// LowAlarmColor.
				m_scale.LowAlarmEnable=value;
				this.Refresh();
			}
		}

		[
		DefaultValue( false ),
		Description( "Enables or disables the high alarm display" )
		]
		public bool HighAlarmEnable 
		{
			get
			{
				return m_scale.HighAlarmEnable;
			}
			set 
			{
				m_scale.HighAlarmEnable=value;
				this.Refresh();
			}
		}

		[
		DefaultValue( 30 ),
		Description( "The value used for the low alarm" )
		]
		public double LowAlarmValue 
		{
			get 
			{
				return m_scale.LowAlarmValue;
			}
			set 
			{
				// Not clamped to the scale range nor checked against the high alarm; a level
				// outside MinValue..MaxValue maps beyond the scale in CalculateBarPosition.
				m_scale.LowAlarmValue=value;
				this.Refresh();
			}
		}

		[
		DefaultValue( 70 ),
		Description( "The value used for the high alarm" )
		]
		public double HighAlarmValue 
		{
			get 
			{
				return m_scale.HighAlarmValue;
			}
			set 
			{
				m_scale.HighAlarmValue=value;
				this.Refresh();
			}
		}

		[
		Description( "The color used for the low alarm" )
		]
		public Color LowAlarmColor 
		{
			get 
			{
				return m_scale.LowAlarmColor;
			}
			set 
			{
				m_scale.LowAlarmColor=value;
				this.Refresh();
			}
		}

		[
		Description( "The color used for the meter's low alarm bar gradient" )
		]
		public Color LowAlarmGradientColor
		{
			get 
			{
				return m_lowAlarmGradientColor;
			}
			set
			{
				// Only DrawQuickBarV reads this; the striped bar ignores gradients.
				m_lowAlarmGradientColor=value;
				this.Refresh();
			}
		}

		[
		Description( "Determines the type, if any, of gradient to be used in painting the bar low alarm" ),
		]
		public Gradient LowAlarmGradient
		{
			get
			{
				return m_lowAlarmGradient;
			}
			set
			{
				m_lowAlarmGradient=value;
				this.Refresh();
			}
		}

		[
		Description( "The color used for the high alarm" )
		]
		public Color HighAlarmColor 
		{
			get 
			{ 
				return m_scale.HighAlarmColor;
			}
			set 
			{ 
				m_scale.HighAlarmColor=value;
				this.Refresh();
			}
		}

		[
		Description( "The color used for the meter's high alarm bar gradient" )
		]
		public Color HighAlarmGradientColor
		{
			get 
			{
				return m_highAlarmGradientColor;
			}
			set
			{
				m_highAlarmGradientColor=value;
				this.Refresh();
			}
		}

		[
		Description( "Determines the type, if any, of gradient to be used in painting the bar high alarm" ),
		]
		public Gradient HighAlarmGradient
		{
			get
			{
				return m_highAlarmGradient;
			}
			set
			{
				m_highAlarmGradient=value;
				this.Refresh();
			}
		}

		/// <summary>
		/// Replacing the scale does not refresh; the new scale is used from the next paint.
		/// </summary>
		internal AlarmedLinearScale LinearScale
		{
			get 
			{
				return m_scale;
			}
			set 
			{
				m_scale=value;
			}
		}

		protected SizeF GetLabelSize(Graphics g, string label, Font font)
		{
			return g.MeasureString(label, font);
		}

		/// <summary>
		/// Caption height is the measured text height plus 2. A top caption starts one pixel below
		/// the area top; a bottom caption ends one pixel above the area bottom. Example: text 13.6
		/// high gives 15, so a bottom caption in an area ending at 200 spans 184 to 199.
		/// </summary>
		protected Rectangle CalculateCaptionRectangle(Graphics g, 
			Rectangle clientRectangle)
		{
			SizeF textSize=GetLabelSize(g, m_caption.Text, m_caption.Font);
			int captionHeight=(int)textSize.Height+2; 
			Rectangle rc=Rectangle.Empty;
			rc.X=clientRectangle.X;
			rc.Y=clientRectangle.Y;
			rc.Width=clientRectangle.Width;
			if (m_caption.Placement==CaptionPlacement.Top)
			{
				rc.Offset(0,1);
			}
			else
			{
				rc.Y=clientRectangle.Bottom-captionHeight;
				rc.Offset(0,-1);
			}
			rc.Height=captionHeight;
			return rc;
		}

		/// <summary>
		/// Builds a composite format from the precision: precision 2 gives "{0:f2}", so 3.14159
		/// shows as 3.14. The current culture supplies the decimal separator.
		/// </summary>
		protected string GetDisplayValue(double value)
		{
			string precString=string.Format("0:f{0}", this.m_displayValue.Precision);
			string formatSpec="{" + precString + "}";
			return string.Format(formatSpec, value);
		}

		/// <summary>
		/// Splits the area into a scale column on the left and a tube to its right, draws the tube
		/// frame and bulb, then fills the tube. Example: area 40 wide, labels 20 by 12: label width
		/// 22, scale width (int)(22+6)=28, bulbDiameter 40-28-2=10, so scale and tube both lose
		/// (3*10)/4=7 pixels of height and the tube ends up 10-2*2=6 wide.
		/// </summary>
		protected void DrawVerticalBar(Graphics g, Rectangle drawingRectangle)
		{
			Pen pen;
			SolidBrush brush;
			// Placement is forced to Left on each call, whatever was set on the scale before.
			m_scale.Placement=AxisPlacement.Left;
			m_scaleRectangle=drawingRectangle; // The scale starts from the whole drawing area

			float labelWidth;
			SizeF maxLabelDim=m_scale.GetMaxLabelSizeF(g);
			if (m_scale.LabelsVisible)
			{
				labelWidth=1.1f*maxLabelDim.Width; 
			}
			else
			{
				// Without labels the scale column is 2 pixels plus half a label height.
				labelWidth=2f;
			}
			m_scaleRectangle.Width=(int)(labelWidth + (0.5 * maxLabelDim.Height));
			m_scaleRectangle.Inflate(0, -7);

			// bulbDiameter is the width left for the bar after the scale and a 2-pixel gap. The
			// scale and bar are both shortened by three quarters of it, leaving room for the bulb at
			// the bottom.
			int bulbDiameter=drawingRectangle.Width -m_scaleRectangle.Width-2;
			m_scaleRectangle.Offset(bulbDiameter/4, 0);
			m_scaleRectangle.Height-=(3*bulbDiameter)/4;
			// The scale is redrawn only on full repaints; on a value update its buffered copy
			// stays.
			if (m_repaint)
			{
				m_scale.Draw(g, m_scaleRectangle);
			}
			//Bar Creation Part
		
			m_barRectangle=drawingRectangle;
			m_barRectangle.X=m_scaleRectangle.Right+2;
			m_barRectangle.Width=bulbDiameter;
			// The tube is trimmed 5 pixels at each end against the scale's 7, so it reaches 2
			// pixels past the scale at both ends; the bar painters trim those 2 pixels again,
			// lining the bar bottom up with the scale bottom.
			m_barRectangle.Inflate(0, -5);
			m_barRectangle.Height-=(3*bulbDiameter)/4;
			m_barRectangle.Inflate(-bulbDiameter/4, 0);
			// X is set again because the Inflate call above moved the left edge in by
			// bulbDiameter/4.
			m_barRectangle.X=m_scaleRectangle.Right+2;

			// The tube background is refilled on every paint, which erases the previous bar height
			// before the new one is drawn.
			pen=new Pen(m_BorderColor);
			GradientHelper.FillGradientRectangle(g, m_barRectangle, m_barBackColor, m_barBackGradientColor, m_barBackgroundGradient, this.Site);

			//Draw Line
			g.DrawLine(pen, m_barRectangle.Left, m_barRectangle.Top, m_barRectangle.Right, m_barRectangle.Top);
			g.DrawLine(pen, m_barRectangle.Left, m_barRectangle.Top, m_barRectangle.Left, m_barRectangle.Bottom);
			pen.Dispose();
			// The tube frame matches the control border: BorderColor on the top and left, shadow
			// colour on the bottom and right.
			pen=new Pen(m_BorderShadowColor);
			g.DrawLine(pen, m_barRectangle.Left, m_barRectangle.Bottom, m_barRectangle.Right, m_barRectangle.Bottom);
			g.DrawLine(pen, m_barRectangle.Right, m_barRectangle.Top, m_barRectangle.Right, m_barRectangle.Bottom);

			// The bulb is a circle bulbDiameter across, starting a quarter of the bar width above
			// the bar bottom so it overlaps the tube.
			Rectangle rectEllipse=new Rectangle(drawingRectangle.X+m_scaleRectangle.Width+2, m_barRectangle.Bottom -(m_barRectangle.Width/4), bulbDiameter, bulbDiameter);
			// The bulb takes the low alarm colour only when the low alarm is on and the scale
			// minimum lies below the low alarm level, so the bottom of the scale reads as alarmed.
			if (m_scale.LowAlarmEnable && (double)m_scale.MinValue<m_scale.LowAlarmValue)
			{
				brush=new SolidBrush(m_scale.LowAlarmColor);
			}
			else
			{
				brush=new SolidBrush(m_barColor);
			}	
			g.FillEllipse(brush,rectEllipse);
			pen.Dispose();
			pen=new Pen(m_BorderColor);
			g.DrawEllipse(pen, rectEllipse);

			if (m_QuickDrawMode)
			{
				DrawQuickBarV(g, m_barRectangle, m_value);
			}
			else
			{
				DrawBarV(g, m_barRectangle, m_value, m_scale.LowAlarmColor, m_scale.HighAlarmColor, m_barColor);
			}
			pen.Dispose();
			brush.Dispose();
		}

		/// <summary>
		/// Draws the bar as horizontal stripes, with lines inset 2 pixels from each side and no
		/// gradients. barRectangle is a copy, so trimming it here leaves m_barRectangle as laid
		/// out. Example: bottom 180 and value position 170 give stripes at 180, 177, 174 and 171,
		/// and the loop stops at 168.
		/// </summary>
		protected void DrawBarV(Graphics g, Rectangle barRectangle, double value, Color lowColor, Color highColor, Color normalColor)
		{
			//Set Thermometer Rectangle
			barRectangle.Inflate(0,-2);
			// Stores the value position in m_barPosition, which the loop below compares against.
			m_barPosition=CalculateBarPosition(value);
			int lowAlarmPosition, highAlarmPosition;
			System.Drawing.Point pt1, pt2;
			Pen blackPen, onPen, lowPen, highPen;

			// Only Y is used here; the centre of m_barRectangle that CalculateBarPosition puts in
			// X is not used.
			lowAlarmPosition=CalculateBarPosition(m_scale.LowAlarmValue).Y;

			highAlarmPosition=CalculateBarPosition(m_scale.HighAlarmValue).Y;
			pt1=new System.Drawing.Point();
			pt2=new System.Drawing.Point();

			pt1.X=barRectangle.Left+2;
			pt1.Y=barRectangle.Bottom;
			pt2.X=barRectangle.Right-2;
			pt2.Y=pt1.Y;

			blackPen=new Pen(Color.Black);
			onPen=new Pen(normalColor);
			lowPen=new Pen(lowColor);
			highPen=new Pen(highColor);

			// Draws one stripe per iteration from the bar bottom up to the value position: a
			// coloured line, a black line one pixel above, then a one-pixel gap, so each step
			// climbs three pixels. Smaller Y is higher on screen, so the loop stops once the
			// stripe passes m_barPosition.Y.
			while(pt1.Y>=m_barPosition.Y)
			{
				// The low zone covers rows at or below the low alarm position (Y >=
				// lowAlarmPosition). This test comes first, so if the low and high alarm values
				// overlap, the low colour wins.
				if (m_scale.LowAlarmEnable && pt1.Y>=lowAlarmPosition)
				{
					g.DrawLine(lowPen, pt1.X, pt1.Y, pt2.X, pt2.Y);
					pt1.Y-=1; 
					pt2.Y-=1;
					g.DrawLine(blackPen, pt1.X, pt1.Y, pt2.X, pt2.Y);
					pt1.Y-=2;
					pt2.Y-=2;
				}
				else if (m_scale.HighAlarmEnable && pt1.Y<=highAlarmPosition)
				{
					g.DrawLine(highPen, pt1.X, pt1.Y, pt2.X, pt2.Y);
					pt1.Y-=1; 
					pt2.Y-=1;
					g.DrawLine(blackPen, pt1.X, pt1.Y, pt2.X, pt2.Y);
					pt1.Y-=2;
					pt2.Y-=2;
				}
				else
				{
					g.DrawLine(onPen, pt1.X, pt1.Y, pt2.X, pt2.Y);
					pt1.Y-=1; 
					pt2.Y-=1;
					g.DrawLine(blackPen, pt1.X, pt1.Y, pt2.X, pt2.Y);
					pt1.Y-=2;
					pt2.Y-=2;
				}
			}
			blackPen.Dispose();
			onPen.Dispose();
			lowPen.Dispose();
			highPen.Dispose();
		}

		/// <summary>
		/// Fills each colour zone as one rectangle using that zone's gradient settings. Heights of
		/// bottom-y+2 reach back down over the 2 pixels trimmed here to the tube's laid-out bottom,
		/// and each fill runs from 2 pixels inside the left edge to the right edge.
		/// </summary>
		protected void DrawQuickBarV(Graphics g, Rectangle barRectangle, double value)
		{
			barRectangle.Inflate(0,-2);

			m_barPosition=CalculateBarPosition(value);
			int pos=m_barPosition.Y;

			int lowAlarmPosition=CalculateBarPosition(m_scale.LowAlarmValue).Y;

			int highAlarmPosition=CalculateBarPosition(m_scale.HighAlarmValue).Y;

			int left=barRectangle.Left+2;
			int width=barRectangle.Right-left;
			int bottom=barRectangle.Bottom;

			Color normalColor=m_barColor;
			Color lowColor=m_scale.LowAlarmColor;
			Color highColor=m_scale.HighAlarmColor;

			Rectangle brushRect;

			// Filled rectangles run from each zone boundary's Y down to the boundary below it;
			// heights such as lowAlarmPosition-highAlarmPosition rely on a higher value giving a
			// smaller Y.
			if(!m_scale.LowAlarmEnable && !m_scale.HighAlarmEnable)
			{
				brushRect=new Rectangle(left, pos, width, bottom-pos+2);
				GradientHelper.FillGradientRectangle(g, brushRect, normalColor, m_barGradientColor, m_barGradient, this.Site);
			}
			else if (m_scale.LowAlarmEnable)
			{
				// When the value has reached the low alarm level, the low colour fills only from
				// the low boundary down, and the part above it is filled with the normal colour,
				// topped by the high colour when the value is above an enabled high alarm.
				if(value>=m_scale.LowAlarmValue)
				{
					// Fill in low alarm part
					brushRect=new Rectangle(left, lowAlarmPosition, width, bottom-lowAlarmPosition+2);
					GradientHelper.FillGradientRectangle(g, brushRect, lowColor, m_lowAlarmGradientColor, m_lowAlarmGradient, this.Site);

					// Fill in rest of bar
					if (value>m_scale.HighAlarmValue)
					{
						if(m_scale.HighAlarmEnable)
						{
							// Fill in normal color part
							brushRect=new Rectangle(left, highAlarmPosition, width, lowAlarmPosition-highAlarmPosition);
							GradientHelper.FillGradientRectangle(g, brushRect, normalColor, m_barGradientColor, m_barGradient, this.Site);

							// Fill in high alarm part
							brushRect=new Rectangle(left, pos, width, highAlarmPosition-pos);
							GradientHelper.FillGradientRectangle(g, brushRect, highColor, m_highAlarmGradientColor, m_highAlarmGradient, this.Site);
						}
						else
						{
							brushRect=new Rectangle(left, pos, width, lowAlarmPosition-pos);
							GradientHelper.FillGradientRectangle(g, brushRect, normalColor, m_barGradientColor, m_barGradient, this.Site);
						}
					}
					else
					{
						brushRect=new Rectangle(left, pos, width, lowAlarmPosition-pos);
						GradientHelper.FillGradientRectangle(g, brushRect, normalColor, m_barGradientColor, m_barGradient, this.Site);
					}
				}
				else
				{
					// Fill in low alarm part
					brushRect=new Rectangle(left, pos, width, bottom-pos+2);
					// Below the low level the whole bar is the low colour, whatever the high alarm
					// setting.
					GradientHelper.FillGradientRectangle(g, brushRect, lowColor, m_lowAlarmGradientColor, m_lowAlarmGradient, this.Site);
				}

			}
			else
			{
				// Example: high alarm at Y 60, value at Y 30, bottom 180: the normal colour fills
				// 60 to 180 and the high colour fills 30 to 60.
				if (value>m_scale.HighAlarmValue)
				{
					// Fill in normal part
					brushRect=new Rectangle(left, highAlarmPosition, width, bottom-highAlarmPosition);
					GradientHelper.FillGradientRectangle(g, brushRect, normalColor, m_barGradientColor, m_barGradient, this.Site);

					// Fill in high alarm part
					brushRect=new Rectangle(left, pos, width, highAlarmPosition-pos);
					GradientHelper.FillGradientRectangle(g, brushRect, highColor, m_highAlarmGradientColor, m_highAlarmGradient, this.Site);
				}
				else
				{
					// Fill in normal part
					brushRect=new Rectangle(left, pos, width, bottom-pos+2);
					GradientHelper.FillGradientRectangle(g, brushRect, normalColor, m_barGradientColor, m_barGradient, this.Site);
				}
			}
		}

		protected void DrawDisplayValue(Graphics g, Rectangle rc)
		{
		}

		/// <summary>
		/// Readout height is the measured value text plus 2, across the full area width, at the
		/// area bottom, or just above the caption when a visible caption sits at the bottom.
		/// Example: text 16.4 high in an area ending at 200 gives Y 182 and height 18.
		/// </summary>
		protected Rectangle CalculateValueRectangle(Graphics g, 
			Rectangle clientRectangle, 
			Rectangle captionRectangle, 
			string value)
		{
			Rectangle rc=Rectangle.Empty;
			SizeF textSize=GetLabelSize(g, value, m_displayValue.Font);
			int displayHeight=(int)textSize.Height+2;
			rc.X=clientRectangle.X;
			rc.Y=clientRectangle.Bottom-displayHeight;
			rc.Width=clientRectangle.Width;
			rc.Height=displayHeight;
			if (m_caption.Visible && captionRectangle!=Rectangle.Empty && m_caption.Placement==CaptionPlacement.Bottom)
			{
				rc.Y=captionRectangle.Top-displayHeight;
			}
			return rc;
		}

		/// <summary>
		/// Maps a value linearly onto m_scaleRectangle, MinValue at its Bottom and MaxValue at its
		/// Top, and returns the tube's horizontal centre as X. Example: 0..100 on a scale from Y 20
		/// to 180: 25 gives 180-0.25*160=140. Values are not clamped, so one outside the range
		/// lands outside the scale; when MinValue equals MaxValue every value maps to the bottom.
		/// </summary>
		protected Point CalculateBarPosition(double barValue)
		{
			double min=(double)m_scale.MinValue;
			double max=(double)m_scale.MaxValue;

			double fraction;
			if (max-min!=0)
			{
				fraction=(barValue-min)/(max-min);
			}
			else
			{
				fraction=0;
			}

			double py=m_scaleRectangle.Bottom-fraction*(m_scaleRectangle.Bottom-m_scaleRectangle.Top);
			Point pt=Point.Empty;
			pt.X=(m_barRectangle.Left+m_barRectangle.Right)/2;
			// The cast truncates the fractional pixel toward zero.
			pt.Y=(int)py;
			return pt;
		}
	}
}
