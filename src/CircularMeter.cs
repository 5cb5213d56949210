using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

/// @cond

namespace Dratalin.HMI
{
	[DefaultProperty("Value")]
	[ToolboxBitmap(typeof(CircularMeter))]
	public class CircularMeter : Control
	{

		#region " Designer generated code "

	//Control overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing)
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
			base.Dispose(disposing);
		}

	    private System.ComponentModel.Container components;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion

		#region " Overrides "


		protected override void OnResize(EventArgs e)
		{
			// Any size other than 200 by 200 marks the size as set, so OnPaint will not reset it
			// to 150 by 150.
			if ((this.Height != 200) || this.Width != 200)
			{
				m_sizeInit = true;
			}

			base.OnResize (e);

			// Both sides are held at 20 pixels or more; the border and the inset of 5 pixels on
			// each side need room to fit.
			this.Height = Math.Max(this.Height, 20);
			this.Width = Math.Max(this.Width, 20);

			this.Refresh();
		}

		/// <summary>
		/// The background is left unpainted here because OnPaint fills the whole client area
		/// itself, which avoids a flicker on each paint.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// If no size was ever set, the first paint sets 150 by 150.
			if (!m_sizeInit)
			{
				this.Size = new Size(150,150);
				m_sizeInit = true;
			}

			Rectangle rc = this.ClientRectangle;

			// On a full repaint the cached bitmap is dropped so that Init below builds a fresh one
			// at the current client size.
			if (m_repaint)
			{
				if (this.m_bitmap != null)
				{
					this.m_bitmap.Dispose();
				}

				this.m_bitmap = null;
			}

			if (this.m_paintBuffer == null)
			{
				this.m_paintBuffer = new PaintBuffer(e, this.ClientRectangle);
				m_bitmap = this.m_paintBuffer.Bitmap;
			}


			// When m_bitmap is still held, the buffer is reinitialised over that same bitmap,
			// which keeps the frame drawn last time for the needle-only path to work on.
			if (m_bitmap == null)
			{
				this.m_paintBuffer.Init(e.Graphics, ClientRectangle);
				m_bitmap = this.m_paintBuffer.Bitmap;
			}
			else
			{
				m_paintBuffer.Init(e, this.ClientRectangle, m_bitmap);
			}

			Graphics g = this.m_paintBuffer.Graphics;

			SolidBrush brush = new SolidBrush(this.BackColor);

			try
			{
				Rectangle r = rc;
				r.Inflate(-this.m_BorderSize, -this.m_BorderSize);

				// The background, border and caption are drawn again only on a full repaint; when
				// the Value setter clears m_repaint, the buffered bitmap is reused as it is and
				// m_MeterRectangle and m_centerPoint keep their last values.
				if (m_repaint || !this.m_init)
				{
					GradientHelper.FillGradientRectangle(g, rc, BackColor, this.m_BackgroundGradientColor, this.m_BackgroundGradient, this.Site);

					if (this.m_BackgroundImage != null)
					{
						g.DrawImage(m_BackgroundImage, rc, new Rectangle(0, 0, this.m_BackgroundImage.Width, this.m_BackgroundImage.Height), GraphicsUnit.Pixel);
					}

					if (this.m_BorderStyle != BorderStyle.None)
					{
						brush.Dispose();
						brush = new SolidBrush(this.m_BorderColor);
						g.FillRectangle(brush, rc.Left, rc.Top, rc.Width, m_BorderSize);
						g.FillRectangle(brush, rc.Left, rc.Top, m_BorderSize, rc.Height);
						if (BorderStyle == BorderStyle.Fixed3D)
						{
							brush.Dispose();
							brush = new SolidBrush(this.m_BorderShadowColor);
						}
						g.FillRectangle(brush, rc.Left, rc.Bottom - m_BorderSize, rc.Width, m_BorderSize);
						g.FillRectangle(brush, rc.Right - m_BorderSize, rc.Top + m_BorderSize, m_BorderSize, rc.Height - m_BorderSize);
					}

					// The meter area is the client area less the border, and less the caption
					// height when the caption is shown.
					m_MeterRectangle = r;

					if (this.m_caption.Visible)
					{
						// Calculate Caption rectange
						this.m_caption.Rectangle = this.CalculateCaptionRectangle(g, r);

						this.m_caption.Draw(g, m_caption.Rectangle);

						// The meter area loses the caption height.
						m_MeterRectangle.Height -= m_caption.Rectangle.Height;

						// When the caption is on top, the meter moves down by the caption height;
						// at the bottom only its height is cut.
						if (this.m_caption.Placement == CaptionPlacement.Top)
						{
							m_MeterRectangle.Offset(0, m_caption.Rectangle.Height);
						}
					}

					m_centerPoint.X = m_MeterRectangle.X + m_MeterRectangle.Width/2;
					m_centerPoint.Y = m_MeterRectangle.Y + m_MeterRectangle.Height/2;
				}

				DrawMeter(g, m_MeterRectangle);

				if (this.m_displayValue.Visible)
				{
					DrawDisplayValue(g, r);
				}
			}
			catch
			{
				brush.Dispose();
				brush = new SolidBrush(this.BackColor);
				g.FillRectangle(brush, this.ClientRectangle);
			}

			brush.Dispose();

			m_paintBuffer.Flush(false);

			m_init = true;
			// Every paint leaves m_repaint set, so only the next paint after a Value change can
			// take the needle-only path; a resize or a property Refresh in between gets a full
			// redraw.
			m_repaint = true;
		}


		#endregion

		private AlarmedCircularScale m_scale;

		private Color m_pointerColor;
		private Point m_centerPoint;
		private int m_horizontalOffset = 0;
		private int m_verticalOffset = 0;
		private int m_scaleStretch = 0;
		private DisplayAlignment m_displayValueAlign;

		protected double m_value;
		protected double m_internalValue;
		protected BorderStyle m_BorderStyle = BorderStyle.Fixed3D;
		protected Color m_BorderColor = Color.Black;
		protected Color m_BorderShadowColor = Color.LightGray;
		protected Caption m_caption;
		protected Region m_updateRgn;
		protected short m_BorderSize = 1;
		protected Rectangle m_MeterRectangle = Rectangle.Empty;
		protected ReadOnlyDisplay m_displayValue;
		protected Rectangle m_PointerCenterRectangle;
		protected Gradient m_BackgroundGradient;
		protected Color m_BackgroundGradientColor = Color.White;
		internal PaintBuffer m_paintBuffer;
		protected Bitmap m_bitmap;
		protected bool m_init;
		protected double m_oldValue;
		protected bool m_repaint = true;
		protected bool m_sizeInit;
		protected Image m_BackgroundImage;

		public CircularMeter()
		{
			InitializeComponent();

			this.Size = new System.Drawing.Size(150, 150);

			// Create our meter scale
			m_scale = new AlarmedCircularScale();
			m_scale.StartPosition = Position.EightOClock;
			m_scale.StopPosition = Position.FourOClock;
			m_scale.MajorTickCount = 9;
			m_scale.MinorTickCount = 4;
			m_scale.LabelFont = new Font("Arial", 8, FontStyle.Regular);
			m_scale.LabelPrecision = 0;

			m_pointerColor = Color.DarkRed;

			m_centerPoint = new Point(0, 0);

			m_horizontalOffset = 0;
			m_verticalOffset = 0;
			m_scaleStretch = 0;
			m_displayValueAlign = DisplayAlignment.BottomCenter;

			// Create the displayValue
			m_displayValue = new ReadOnlyDisplay();
			m_displayValue.Precision = 0;
			m_displayValue.Visible = true;

			m_caption = new Caption();
			m_caption.Visible = false;
			m_caption.Placement = CaptionPlacement.Top;
			m_caption.Text = "Meter 1";

			m_value = m_internalValue = (double)m_scale.MinValue;

			m_oldValue = m_value;


			Message.Show();
		}

		/// <summary>
		/// Gets or sets the value currently represented by the control.
		/// </summary>
		[DefaultValue(0.0d)]
		[Description("The control's value")]
		[TypeConverter(typeof(SimpleObjectConverter))]
		public object Value
		{
			get
			{
				return m_value;
			}
			set
			{
				// A null value is ignored; the control keeps its current value and does not
				// repaint.
				if (value != null)
				{
					// A one-dimensional array is shown as the mean of its elements. For example
					// {2, 4, 9} gives 5.
					if (value.GetType().IsArray)
					{
						Array array = value as Array;
						if (array.Rank == 1 && array.Length > 0)
						{
							int length = array.Length;
							double sum = 0.0;
							for (int i = 0 ; i < length ; i++)
							{
								try
								{
									sum += (double)Convert.ChangeType(array.GetValue(i), TypeCode.Double, null);
								}
								catch
								{
									// An element that cannot be converted leaves the value and
									// the display as they were. For example {4, "x", 8} is ignored.
									return;
								}
							}
							// The array mean is clamped to MinValue and MaxValue, like a single
							// value.
							m_value = Math.Min(Math.Max(sum/length, (double)m_scale.MinValue), (double)m_scale.MaxValue);
						}
					}
					else
					{	
						// A single value that cannot be converted is dropped and the previous
						// m_value stays, but the repaint below still runs.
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
						catch
						{
						}
					}

					m_internalValue = m_value;
					// With no gradient only the needle and the value text are redrawn on the next
					// paint; a gradient behind the needle cannot be restored by painting over with
					// BackColor, so a full repaint is requested then.
					m_repaint = (this.BackgroundGradient != Gradient.None);
					// Only the meter area and the value text are invalidated, so a value change
					// does not repaint the border or the caption.
					this.Invalidate(this.m_MeterRectangle);

					if (this.m_displayValue.Visible)
					{
						if (m_displayValue.Rectangle != Rectangle.Empty)
						{
							this.Invalidate(m_displayValue.Rectangle);
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the background color used by the control.
		/// </summary>
		[Description("The color used for the control's background"), DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override Color BackColor
		{
			get{return base.BackColor;}
			set
			{
				base.BackColor = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the second color of the gradient that is drawn as the control's background.
		/// </summary>
		[Category("Appearance")]
		[Description("The gradient background color of the control")]
		public Color BackgroundGradientColor
		{
			get{return this.m_BackgroundGradientColor;}
			set
			{
				this.m_BackgroundGradientColor = value;
				this.Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the type of gradient used to draw the background color.
		/// </summary>
		[Description("Determines the type, if any, of gradient to be used in painting the background")]
		[Category("Appearance")]
		public Gradient BackgroundGradient
		{
			get{return this.m_BackgroundGradient;}
			set
			{
				this.m_BackgroundGradient = value;
				this.Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the image used as the background of the control.
		/// </summary>
		[Description("The background image displayed in the control.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Appearance")]
		[Browsable(true)]
		public Image BackgroundImage
		{
			get{return m_BackgroundImage;}
			set
			{
				m_BackgroundImage = value;
				this.Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the image used as the background of the meter face.
		/// </summary>
		[Description("The background image displayed in the meter face."), Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Appearance")]
		public Image MeterFaceImage
		{
			get{return m_scale.MeterFaceImage;}
			set
			{
				m_scale.MeterFaceImage = value;
				this.Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the color used for transparency in the MeterFaceImage.
		/// </summary>
		[Description("The transparency color of the MeterFaceImage."), Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Appearance")]
		public Color MeterFaceTransparentColor
		{
			get{return m_scale.MeterFaceTransparentColor;}
			set
			{
				m_scale.MeterFaceTransparentColor = value;
				this.Refresh();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to use the background color or the background image to paint the circular meter face.
		/// </summary>
		[DefaultValue(true)]
		[Description("If true, the circular meter face will be painted with the BackColor rather than using the BackgroundImage."), Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Appearance")]
		public bool UseBackColorOnMeterFace
		{
			get{return m_scale.UseBackColorOnMeterFace;}
			set
			{
				m_scale.UseBackColorOnMeterFace = value;
				this.Refresh();
			}
		}
		[DefaultValue(MeterFaceBorder.Line)]
		[Description("The type of border to be drawn around the circular meter face."), Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Appearance")]
		public MeterFaceBorder MeterFaceBorder
		{
			get{return m_scale.MeterFaceBorder;}
			set
			{
				m_scale.MeterFaceBorder = value;
				this.Refresh();
			}
		}

		/// <summary>
		/// Gets or set the style of border drawn around the control's edge.
		/// </summary>
		/// <remarks>
		/// Gets or sets the style of border drawn around the control's edge. May be one of the following values: 
		/// BorderStyle.None
		/// BorderStyle.FixedSingle
		/// BorderStyle.Fixed3D
		/// </remarks>
		[Description("The control's border style"), DefaultValue(BorderStyle.Fixed3D)]
		public BorderStyle BorderStyle
		{
			get{return this.m_BorderStyle;}
			set
			{
				this.m_BorderStyle = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the color drawn in the control's border.
		/// </summary>
		[Description("The color of the control's border, if any")]
		public Color BorderColor
		{
			get{return this.m_BorderColor;}
			set
			{
				this.m_BorderColor = value;
				this.Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the shadow color drawn in the control's border if the border style is 3D.
		/// </summary>
		[Description("The color of the control's border shadow, if border style is 3D")]
		public Color BorderShadowColor
		{
			get{return this.m_BorderShadowColor;}
			set
			{
				this.m_BorderShadowColor = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the thickness of the control's border.
		/// </summary>
		[Description("The control's border width"), DefaultValue(1)]
		public short BorderSize
		{
			get{return this.m_BorderSize;}
			set
			{
				this.m_BorderSize = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the color used to draw the caption.
		/// </summary>
		/// <remarks>
		/// Gets or sets the color used to draw the caption.
		/// </remarks>
		[Description("The control caption's color")]
		public Color CaptionColor
		{
			get{return m_caption.Color;}
			set 
			{
				m_caption.Color = value; 
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the font used when drawing the caption.
		/// </summary>
		[Description("The control caption's font")]
		public Font CaptionFont
		{
			get{return m_caption.Font;}
			set 
			{
				m_caption.Font = value; 
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the placement of the caption relative to the meter.
		/// </summary>
		[Description("The control caption's placement"), DefaultValue(CaptionPlacement.Top)]
		public CaptionPlacement CaptionPlacement
		{
			get{return m_caption.Placement;}
			set 
			{
				m_caption.Placement = value; 
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the text displayed by caption.
		/// </summary>
		[Description("The control caption's text"), DefaultValue("")]
		public string CaptionText
		{
			get{return m_caption.Text;}
			set 
			{
				m_caption.Text = value; 
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the visibility of the caption.
		/// </summary>
		[Description("The control caption's visibility"), DefaultValue(false)]
		public bool CaptionVisible
		{
			get{return m_caption.Visible;}
			set 
			{
				m_caption.Visible = value; 
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the color used to display the control's value.
		/// </summary>
		[Description("The color of the control's display of its current value")]
		public Color DisplayValueColor
		{
			get{return m_displayValue.Color;}
			set
			{
				m_displayValue.Color = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the font used to display the control's value.
		/// </summary>
		[Description("The font used for the control's display of its current value")]
		public Font DisplayValueFont
		{
			get{return m_displayValue.Font;}
			set
			{
				m_displayValue.Font = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the precision (number of decimal places) used to display the control's value.
		/// </summary>
		[Description("The precision to be used for the control's display of its current value"), DefaultValue(0)]
		public int DisplayValuePrecision
		{
			get{return m_displayValue.Precision;}
			set
			{
				m_displayValue.Precision = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the visibility of the control's value.
		/// </summary>
		[Description("The visibility of the control's display of its current value"), DefaultValue(true)]
		public bool DisplayValueVisible
		{
			get{return m_displayValue.Visible;}
			set
			{
				m_displayValue.Visible = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the position in the meter where the scale starts.
		/// </summary>
		[Description("The position on the meter for the minimum value"), DefaultValue(Position.EightOClock)]
		public Position StartPosition
		{
			get{return m_scale.StartPosition;}
			set
			{
				m_scale.StartPosition = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the position in the meter where the scale ends.
		/// </summary>
		[Description("The position on the meter for the maximum value"), DefaultValue(Position.FourOClock)]
		public Position StopPosition
		{
			get{return m_scale.StopPosition;}
			set
			{
				m_scale.StopPosition = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the maximum value of the control.
		/// </summary>
		[Description("The control's maximum value"), DefaultValue(10.0d)]
		public decimal MaxValue
		{
			get{return m_scale.MaxValue;}
			set
			{
				m_scale.MaxValue = value;
				// Setting MaxValue or MinValue clamps the current value into the new range at
				// once.
				if (this.m_value > (double)m_scale.MaxValue)
				{
					m_value = this.m_internalValue = (double)m_scale.MaxValue;
				}
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the minimum value of the control.
		/// </summary>
		[Description("The control's minimum value"), DefaultValue(0.0d)]
		public decimal MinValue
		{
			get{return m_scale.MinValue;}
			set
			{
				m_scale.MinValue = value;
				if (this.m_value < (double)m_scale.MinValue)
				{
					m_value = this.m_internalValue = (double)m_scale.MinValue;
				}
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the font used for the tick labels.
		/// </summary>
		[Description("The font used for tick labels")]
		public Font LabelFont
		{
			get{return m_scale.LabelFont;}
			set
			{
				m_scale.LabelFont = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the number of decimal places to use when drawing the tick labels.
		/// </summary>
		[Description("The number of decimal places displayed by the tick labels"), DefaultValue(0)]
		public int LabelPrecision
		{
			get{return m_scale.LabelPrecision;}
			set
			{
				m_scale.LabelPrecision = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the number of major ticks to display between the meter's endpoints.
		/// </summary>
		[Description("The number of major ticks between the two end points"), DefaultValue(9)]
		public int MajorTickCount
		{
			get{return m_scale.MajorTickCount;}
			set
			{
				m_scale.MajorTickCount = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the number of minor ticks to display between each major tick.
		/// </summary>
		[Description("The number of minor ticks between each major tick"), DefaultValue(4)]
		public int MinorTickCount
		{
			get{return m_scale.MinorTickCount;}
			set
			{
				m_scale.MinorTickCount = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the visibility of the major tick lines.
		/// </summary>
		[Description("If true, major tick lines will be drawn."), DefaultValue(true)]
		public bool MajorTicksVisible
		{
			get{return m_scale.MajorTicksVisible;}
			set
			{
				m_scale.MajorTicksVisible = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the color used to draw the tick labels.
		/// </summary>
		[Description("The color used for tick labels")]
		public Color TickLabelColor
		{
			get{return m_scale.TickLabelColor;}
			set
			{
				m_scale.TickLabelColor = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the color used to draw the major ticks.
		/// </summary>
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

		/// <summary>
		/// Gets or sets the color used to draw the minor ticks.
		/// </summary>
		[Description("The color used for minor ticks")]
		public Color MinorTickColor
		{
			get{return m_scale.MinorTickColor;}
			set
			{
				m_scale.MinorTickColor = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the color used to draw the meter pointer.
		/// </summary>
		[Description("The color used for the meter's pointer")]
		public Color PointerColor
		{
			get{return m_pointerColor;}
			set
			{
				m_pointerColor = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the scale's horizontal offset.
		/// </summary>
		[Description("Offsets the scale and pointer horizontally as a percentage of the control's width"), DefaultValue(0)]
		public int HorizontalOffset
		{
			get{return m_horizontalOffset;}
			set
			{
				m_horizontalOffset = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the scale's vertical offset.
		/// </summary>
		[Description("Offsets the scale and pointer vertically as a percentage of the control's height"), DefaultValue(0)]
		public int VerticalOffset
		{
			get{return m_verticalOffset;}
			set
			{
				m_verticalOffset = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the scale's radius stretch percentage.
		/// </summary>
		[Description("Increases or decreases the radius of the scale and pointer as a percentage of the scale size"), DefaultValue(0)]
		public int ScaleStretch
		{
			get{return m_scaleStretch;}
			set
			{
				m_scaleStretch = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets where and how the control value is displayed.
		/// </summary>
		[Description("Position of display value"), DefaultValue(DisplayAlignment.BottomCenter)]
		public DisplayAlignment DisplayValueAlignment
		{
			get{return (this.m_displayValueAlign);}
			set
			{
				m_displayValueAlign = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the visibility of the low alarm.
		/// </summary>
		[Description("Enables or disables the low alarm display"), DefaultValue(false)]
		public bool LowAlarmEnable
		{
			get{return m_scale.LowAlarmEnable;}
			set
			{
				m_scale.LowAlarmEnable = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the visibility of the high alarm.
		/// </summary>
		[Description("Enables or disables the high alarm display"), DefaultValue(false)]
		public bool HighAlarmEnable
		{
			get{return m_scale.HighAlarmEnable;}
			set
			{
				m_scale.HighAlarmEnable = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the low alarm value.
		/// </summary>
		[Description("The value used for the low alarm"), DefaultValue(2.5)]
		public double LowAlarmValue
		{
			get{return m_scale.LowAlarmValue;}
			set
			{
				m_scale.LowAlarmValue = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the high alarm value.
		/// </summary>
		[Description("The value used for the high alarm"), DefaultValue(7.5)]
		public double HighAlarmValue
		{
			get{return m_scale.HighAlarmValue;}
			set
			{
				m_scale.HighAlarmValue = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the color used for the low alarm.
		/// </summary>
		[Description("The color used for the low alarm")]
		public Color LowAlarmColor
		{
			get{return m_scale.LowAlarmColor;}
			set
			{
				m_scale.LowAlarmColor = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the color used for the high alarm.
		/// </summary>
		[Description("The color used for the high alarm")]
		public Color HighAlarmColor
		{
			get{return m_scale.HighAlarmColor;}
			set
			{
				m_scale.HighAlarmColor = value;
				Refresh();
			}
		}

	#region " Private Helpers "

		internal AlarmedCircularScale CircularScale
		{
			get{return this.m_scale;}
			set{m_scale = value;}
		}

		/// <summary>
		/// Gets the size of the label in pixels. Used when drawing the caption.
		/// </summary>
		protected SizeF GetLabelSize(Graphics g, string label, Font font)
		{
			return g.MeasureString(label, font);
		}

		protected Rectangle CalculateCaptionRectangle(Graphics g, Rectangle clientRectangle)
		{
			SizeF size = GetLabelSize(g, m_caption.Text, m_caption.Font);
			// Two pixels of padding are added to the measured text height.
			int height = (int)size.Height + 2;

			Rectangle rc = Rectangle.Empty;
			rc.X = clientRectangle.X;
			rc.Y = clientRectangle.Y;
			rc.Width = clientRectangle.Width;

			if (m_caption.Placement == CaptionPlacement.Top)
			{
				rc.Offset(0, 1);
			}
			else 
			{
				// A bottom caption sits on the lower edge of the area, raised by one pixel; a top
				// caption is lowered by one.
				rc.Y = clientRectangle.Bottom - height;
				rc.Offset(0, -1);
			}

			rc.Height = height;

			return rc;
		}

		protected string GetDisplayValue(double value)
		{
			// This builds a format such as "{0:f2}" for a precision of 2, so 3.14159 shows as
			// "3.14".
			string pattern = string.Format("0:f{0}", m_displayValue.Precision);
			string format = "{" + pattern + "}";
			return string.Format(format, value);
		}

		protected void DrawMeter(Graphics g, Rectangle meterRectangle)
		{
			Rectangle rc = meterRectangle;

			// A full draw happens on the first paint, after any caller left m_repaint set, or
			// whenever a face image is used; otherwise only the needle is erased and redrawn.
			if (this.m_repaint || !this.m_init || (m_scale.MeterFaceImage != null))
			{
				// The face is kept 5 pixels inside the meter area and made square on its shorter
				// side.
				rc.Inflate(-5, -5);
				if (rc.Width > rc.Height)
				{
					rc.Width = rc.Height;
				}
				else if (rc.Height > rc.Width)
				{
					rc.Height = rc.Width;
				}

				// Odd sizes are rounded up to even so that Width/2 gives a whole radius and a
				// centre that holds still.
				if ((rc.Width % 2) != 0)
				{
					rc.Width += 1;
				}
				if ((rc.Height % 2) != 0)
				{
					rc.Height += 1;
				}

				// The face is centred in the width of the meter area.
				rc.X = meterRectangle.X + (meterRectangle.Width - rc.Width)/2;

				// The offsets are percentages of the meter area. For example HorizontalOffset 10
				// on a 200 pixel width moves the face 20 pixels.
				int hOffset = (int)(this.m_horizontalOffset/100f*meterRectangle.Width);
				int vOffset = (int)(this.m_verticalOffset/100f*meterRectangle.Height);
				rc.Offset(hOffset, vOffset);

				// The stretch is a percentage of the face width. For example 20 on a 140 pixel
				// face grows it by 28 pixels, 14 on each side.
				int rStretch = (int)(this.m_scaleStretch/100f*rc.Width);
				rc.Inflate(rStretch/2, rStretch/2);

				int radius = rc.Width/2;


				// Draw the circular scale
				this.m_scale.Draw(g, radius, rc, Color.Black , this.BackColor);

				// The value drawn now is stored so that the next needle-only paint can erase it.
				this.m_oldValue = this.m_internalValue;

				// Draw the pointer
				float radians = CalculatePointerAngle(m_internalValue);
				Point pointerPoint = this.CalculatePointOnMeter(this.m_scale.Radius, this.m_scale.RadiansToDegrees(radians));

				// Draw a little shadow
				Point lineStart = this.m_scale.CenterPoint;
				Point lineEnd = pointerPoint;
				// The shadow sits one pixel down and to the left of the needle, or down and to the
				// right when the needle points between 225 and 45 degrees.
				if ((radians >= this.m_scale.DegreesToRadians(225f)) || (radians <= this.m_scale.DegreesToRadians(45f)))
				{
					lineStart.Offset(1, 1);
					lineEnd.Offset(1 , 1);
				}
				else
				{
					lineStart.Offset(-1, 1);
					lineEnd.Offset(- 1 ,1);
				}

				Pen pen = new Pen(Color.Gray);
				g.DrawLine(pen, lineStart.X, lineStart.Y, lineEnd.X, lineEnd.Y);
				pen.Dispose();

				// Draw the pointer
				pen = new Pen(this.m_pointerColor);
				g.DrawLine(pen, this.m_scale.CenterPoint.X, this.m_scale.CenterPoint.Y, pointerPoint.X, pointerPoint.Y);
				pen.Dispose();

				// Create the pointer center rectangle
				this.m_PointerCenterRectangle = new Rectangle(rc.X + (rc.Width/2) - 5, rc.Y + (rc.Height/2) - 5, 10, 10);

				// Draw the pointer center rectangle
				SolidBrush brush = new SolidBrush(this.ForeColor);
				g.FillEllipse(brush, this.m_PointerCenterRectangle);
				brush.Dispose();
			}
			else
			{
				// Erase the old pointer
				float oldRadians = CalculatePointerAngle(m_oldValue);
				Point oldPointerPoint = this.CalculatePointOnMeter(this.m_scale.Radius, this.m_scale.RadiansToDegrees(oldRadians));

				Point oldLineStart = this.m_scale.CenterPoint;
				Point oldLineEnd = oldPointerPoint;
				if ((oldRadians >= this.m_scale.DegreesToRadians(225f)) || (oldRadians <= this.m_scale.DegreesToRadians(45f)))
				{
					oldLineStart.Offset(1, 1);
					oldLineEnd.Offset(1 , 1);
				}
				else
				{
					oldLineStart.Offset(-1, 1);
					oldLineEnd.Offset(- 1 ,1);
				}

				// The old needle and its shadow are painted over with BackColor, so the fast path
				// only gives a clean result on a plain face; the Value setter forces a full
				// repaint whenever a background gradient is set.
				Pen pen = new Pen(this.BackColor);
				g.DrawLine(pen, oldLineStart.X, oldLineStart.Y, oldLineEnd.X, oldLineEnd.Y);
				g.DrawLine(pen, this.m_scale.CenterPoint.X, this.m_scale.CenterPoint.Y, oldPointerPoint.X, oldPointerPoint.Y);
				pen.Dispose();

				// Record our new value as the old value next go around....
				this.m_oldValue = this.m_internalValue;

				// Draw the pointer
				float radians = CalculatePointerAngle(m_internalValue);
				Point pointerPoint = this.CalculatePointOnMeter(this.m_scale.Radius, this.m_scale.RadiansToDegrees(radians));

				// Draw a little shadow
				Point lineStart = this.m_scale.CenterPoint;
				Point lineEnd = pointerPoint;
				if ((radians >= this.m_scale.DegreesToRadians(225f)) || (radians <= this.m_scale.DegreesToRadians(45f)))
				{
					lineStart.Offset(1, 1);
					lineEnd.Offset(1 , 1);
				}
				else
				{
					lineStart.Offset(-1, 1);
					lineEnd.Offset(- 1 ,1);
				}

				Pen shadowPen = new Pen(Color.Gray);
				g.DrawLine(shadowPen, lineStart.X, lineStart.Y, lineEnd.X, lineEnd.Y);
				shadowPen.Dispose();

				// Draw the pointer
				pen = new Pen(this.m_pointerColor);
				g.DrawLine(pen, this.m_scale.CenterPoint.X, this.m_scale.CenterPoint.Y, pointerPoint.X, pointerPoint.Y);
				pen.Dispose();

				// Redraw the pointer center rectangle - otherwise it will get overwritten!
				SolidBrush brush = new SolidBrush(this.ForeColor);
				g.FillEllipse(brush, this.m_PointerCenterRectangle);
				brush.Dispose();
			}
		}

		protected void DrawDisplayValue(Graphics g, Rectangle rc)
		{
			SolidBrush brush = new SolidBrush(this.BackColor);
			// The old value text is erased at its last position before the new size is measured,
			// so text that shrank leaves no trace.
			g.FillRectangle(brush, this.m_displayValue.Rectangle);
			brush.Dispose();

			string displayValue = this.GetDisplayValue(m_internalValue);
			SizeF labelSize = GraphicsHelper.GetLabelSize(g, displayValue, this.m_displayValue.Font);

			m_displayValue.Rectangle.Height = (int)labelSize.Height;
			m_displayValue.Rectangle.Width = (int)labelSize.Width;

			// The offsets move the value text only for centred alignments, and for middle or
			// bottom rows; TopLeft, TopRight and the left and right columns ignore the horizontal
			// offset.
			int hOffset = (int)(this.m_horizontalOffset/100f*rc.Width);
			int vOffset = (int)(this.m_verticalOffset/100f*rc.Height);

			switch (this.m_displayValueAlign)
			{
				// top placement
				case DisplayAlignment.TopLeft:
					m_displayValue.Rectangle.X = rc.Left;
					m_displayValue.Rectangle.Y = rc.Top;
					break;

				case DisplayAlignment.TopCenter:
					m_displayValue.Rectangle.X = rc.Left + (rc.Width - m_displayValue.Rectangle.Width)/2 + hOffset;
					m_displayValue.Rectangle.Y = rc.Top;
					break;

				case DisplayAlignment.TopRight:
					m_displayValue.Rectangle.X = rc.Right - m_displayValue.Rectangle.Width;
					m_displayValue.Rectangle.Y = rc.Top;
					break;

				// middle placement
				case DisplayAlignment.MiddleLeft:
					m_displayValue.Rectangle.X = rc.Left;
					// Middle rows start one third down the area and bottom rows two thirds down.
					// For example on 150 pixels they are at 50 and 100.
					m_displayValue.Rectangle.Y = rc.Top + rc.Height/3 + vOffset;
					break;

				case DisplayAlignment.MiddleCenter:
					m_displayValue.Rectangle.X = rc.Left + (rc.Width - m_displayValue.Rectangle.Width)/2 + hOffset;
					m_displayValue.Rectangle.Y = rc.Top + rc.Height/3 + vOffset;
					break;

				case DisplayAlignment.MiddleRight:
					m_displayValue.Rectangle.X = rc.Right - m_displayValue.Rectangle.Width;
					m_displayValue.Rectangle.Y = rc.Top + rc.Height/3 + vOffset;
					break;

				// bottom placement
				case DisplayAlignment.BottomLeft:
					m_displayValue.Rectangle.X = rc.Left;
					m_displayValue.Rectangle.Y = rc.Top + (2 * (rc.Height/3)) + vOffset;
					break;

				case DisplayAlignment.BottomRight:
						m_displayValue.Rectangle.X = rc.Right - m_displayValue.Rectangle.Width;
					m_displayValue.Rectangle.Y = rc.Top + (2 * (rc.Height/3)) + vOffset;
					break;

				default:
					m_displayValue.Rectangle.X = rc.Left + (rc.Width - m_displayValue.Rectangle.Width)/2 + hOffset;
					m_displayValue.Rectangle.Y = rc.Top + (2 * (rc.Height/3)) + vOffset;
					break;
			}

			this.m_displayValue.Draw(g, this.m_displayValue.Rectangle, displayValue);
		}

		protected float CalculatePointerAngle(double value)
		{
			// The value is mapped to a fraction of the span from MinValue to MaxValue and then to
			// an angle past MinAngle. For example, with range 0 to 10 a value of 2.5 gives 0.25 of
			// Range.
			double fraction = (value - (double)this.m_scale.minValue)/(double)(this.m_scale.maxValue - this.m_scale.minValue);
			float angle = ((float)fraction*this.m_scale.Range) + this.m_scale.MinAngle;
			return this.m_scale.DegreesToRadians(angle);
		}

		protected Point CalculatePointOnMeter(int radius, float angle)
		{
			Point point = Point.Empty;
			// Only one turn is taken off, so an angle between 360 and 720 wraps back into a single
			// turn.
			if (angle > 360)
			{
				angle -= 360;
			}
			float radians = this.m_scale.DegreesToRadians(angle);
			float cos = (float)Math.Cos(radians);
			float sin = (float)Math.Sin(radians);

			// Screen Y grows downward, so a positive sine puts the point below the centre.
			point.X = this.m_scale.CenterPoint.X + (int)(radius*cos);
			point.Y = this.m_scale.CenterPoint.Y + (int)(radius*sin);

			return point;
		}

		#endregion
	}
}
