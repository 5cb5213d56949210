/*
 * A Windows Forms control that shows a number on a row of LED digit segments, one segment per
 * digit of the chosen Resolution. Setting Value formats the number into m_ValueString, spreads its
 * characters over the segments in SetSegmentValues, and refreshes. Layout properties call
 * SizeSegments, which gives each segment its rectangle from the client area after the border and
 * the caption and units strips are taken out. OnPaint draws the background, border, captions and
 * segments into an off-screen bitmap held by a PaintBuffer and then flushes it to the screen. The
 * m_repaint flag decides whether OnPaint discards the cached bitmap, and it is also passed to each
 * segment's Draw.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using Dratalin;

namespace Dratalin.HMI
{
	[DefaultProperty("Value"), ToolboxBitmap(typeof(LedDisplay))]
	public class LedDisplay : System.Windows.Forms.Control
	{
		#region Private Members
    /// <summary>
    /// Indexed by the resolution's integer value minus one, so it covers resolutions from 1 through
    /// 8; with a resolution of 4 the limit is 1000, and any |Value| of 1000 or more shows " OL".
    /// </summary>
    private static readonly double[] TenToThePowerOf = { 1, 10, 100, 1000, 10000, 100000, 1000000, 10000000 };
		private System.ComponentModel.Container components;

    /// <summary>
    /// Holds one segment per digit position, so its length equals (int)m_Resolution; CreateSegments
    /// replaces the whole array.
    /// </summary>
    internal LedSegment[] m_Segments;

    protected Color m_OnColor = Color.LimeGreen;
    protected Color m_OffColor = Color.FromArgb(0, 64, 64);
		
    protected Resolution m_Resolution = Resolution.ThreeAndHalf;
    protected double m_Value;

    /// <summary>
    /// The number of digits after the decimal point, used in the "f" format built in the Value
    /// setter.
    /// </summary>
    protected int m_Precision = 7;
    protected string m_ValueString = " 0.00000";

    protected bool m_init;
    /// <summary>
    /// True makes OnPaint drop the cached bitmap and tells each segment to draw in full; Value,
    /// OnColor and OffColor clear it before refreshing, and OnPaint sets it again after every
    /// paint.
    /// </summary>
    protected bool m_repaint = true;

    protected Bitmap m_bitmap;
    /// <summary>
    /// Until set, the first OnPaint resets the size to 160x60; OnResize sets it for any size other
    /// than exactly 200x200.
    /// </summary>
    protected bool m_sizeInit;

    protected BorderStyle m_BorderStyle = BorderStyle.Fixed3D;
    protected Color m_BorderColor = Color.White;
    protected Color m_BorderShadowColor = Color.DarkGray;
    protected short m_BorderSize = 2;

    protected Gradient m_BackgroundGradient;

    /// <summary>
    /// The caption and units strips start hidden; SizeSegments stores each visible strip's
    /// rectangle, and OnPaint draws it there.
    /// </summary>
    protected Caption m_caption = new Caption(false, CaptionPlacement.Top, "", new Font("Arial", 8, FontStyle.Regular), Color.LimeGreen);
    protected Caption m_units = new Caption(false, CaptionPlacement.Bottom, "", new Font("Arial", 8, FontStyle.Regular), Color.LimeGreen);

    protected Rectangle m_MeterRectangle = Rectangle.Empty;

    protected Color m_BackgroundGradientColor = Color.White;


    /// <summary>
    /// Created on the first paint and then reused, with only its bitmap being replaced.
    /// </summary>
    internal PaintBuffer m_paintBuffer = null;

		#endregion

		#region Constructors and Destructor
		public LedDisplay()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			Size = new Size(160,60);

			BackColor = Color.Black;

			// CreateSegments must come first because SizeSegments only resizes segments that
			// already exist.
			CreateSegments();	
			SizeSegments(ClientRectangle);

			Message.Show();
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
					// The bitmap is disposed here because it is the control's off-screen copy and
					// is held between paints.
					if (m_bitmap != null) m_bitmap.Dispose();
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		#region Overridden Methods
		/// <summary>
		/// Assigns a new size to this Control.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			// A size of exactly 200x200 leaves the flag unset, so the first paint will still force
			// 160x60.
			if(Height != 200 || Width != 200) m_sizeInit = true;

			// The cached bitmap no longer matches the new client size, so it is dropped and
			// OnPaint builds a new one through the paint buffer's Init.
			if (m_bitmap != null) m_bitmap.Dispose();

			m_bitmap = null;

			base.OnResize(e);

			// The segment rectangles are recomputed before the refresh so the paint uses the new
			// layout.
			SizeSegments(ClientRectangle);		

			m_repaint = true;

			Refresh();
		}

		/// <summary>
		/// Skipped so the background is not painted straight to the screen; OnPaint fills the whole
		/// rectangle into the buffer itself.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// do nothing - we're going to be double buffering in OnPaint
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			if(!m_sizeInit)
			{
				Size = new Size(160,60);
				m_sizeInit = true;
			}

			Rectangle rc = ClientRectangle;

			// A full repaint throws away the cached bitmap so that the branch below creates a
			// fresh one.
			if (m_repaint)
			{
				if (m_bitmap != null) m_bitmap.Dispose();

				m_bitmap = null;
			}
		
			// Create a bitmap and initialize in the OnPaint override.
			if (m_paintBuffer == null)
			{
				// There are three cases: on the first paint the buffer is built, when the bitmap
				// was dropped the buffer is re-initialised to make a new one, and otherwise the
				// existing bitmap is reused.
				m_paintBuffer = new PaintBuffer(e, ClientRectangle);
				m_bitmap = m_paintBuffer.Bitmap;
			}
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

			SolidBrush brush = new SolidBrush(BackColor);

			try
			{
				m_init = true;

				// first paint the background
				GradientHelper.FillGradientRectangle(g, rc, BackColor, m_BackgroundGradientColor, m_BackgroundGradient, Site);

				// Next Paint the border if specified
				if (m_BorderStyle != BorderStyle.None )
				{
					brush.Dispose();
					brush = new SolidBrush(m_BorderColor);

					// The top and left edges use the border colour; with BorderSize 2 on a 160x60
					// control they are a 160x2 strip at y=0 and a 2x60 strip at x=0.
					g.FillRectangle(brush, rc.Left, rc.Top, rc.Width, m_BorderSize);
					g.FillRectangle(brush, rc.Left, rc.Top, m_BorderSize, rc.Height);
					
					// Only Fixed3D switches to the shadow colour for the bottom and right edges;
					// any other style draws all four edges in the border colour.
					if (this.m_BorderStyle == BorderStyle.Fixed3D)
					{
						brush.Dispose();
						brush = new SolidBrush(m_BorderShadowColor);
					}

					g.FillRectangle(brush, rc.Left, rc.Bottom - m_BorderSize, rc.Width, m_BorderSize);
					// The right edge starts below the top strip; on 160x60 with size 2 it is drawn
					// at x=158 from y=2 with height 58.
					g.FillRectangle(brush, rc.Right - m_BorderSize, rc.Top + m_BorderSize, m_BorderSize, rc.Height - m_BorderSize);
				}

				// Next the Captions and units 
				if (m_caption.Visible) m_caption.Draw(g, m_caption.Rectangle);
				if (m_units.Visible) m_units.Draw(g, m_units.Rectangle);

				// The segments are drawn last so they sit on top of the background and border.
				DrawSegments(g);
			}
			catch
			{
				// If any drawing step throws, the whole client area is filled with the back
				// colour, so the flush below shows a blank control rather than a partial one.
				brush.Dispose();
				brush = new SolidBrush(this.BackColor);
				g.FillRectangle(brush, ClientRectangle);
			}

			brush.Dispose();
		
			// Copy the bitmap in the buffer region to the control.
			m_paintBuffer.Flush(false);

			// Leave repaint on by default, so only a Value or colour change paints with it off.
			m_repaint = true;
		}

		#endregion

		#region Control properties
		[
			Description("The control's value"),
			Category("Value"),
			DefaultValue(0d)
		]
		public double Value
		{
			get{ return m_Value;}
			set
			{
				m_Value = value;

				// The overload check runs before formatting, so a value at or above the limit for
				// the resolution never reaches the digit format.
				if(Math.Abs(m_Value) >= TenToThePowerOf[(int)m_Resolution-1])
				{
					m_ValueString = " OL      ";
				}
				else
				{
					// For Precision 3 this builds "{0:f3}".
					string format = "{0:f" + m_Precision.ToString() + "}";

					if (m_Value >= 0)
					{
						// The leading space holds the place where a minus sign would go. For
						// example, with 1.5, Precision 3 and a resolution of 4, the string is "
						// 1.500"; that is 5 characters without the separator, which is more than
						// 4, so the space is removed to give "1.500".
						m_ValueString = String.Format(" " + format, m_Value );

						int count = m_ValueString.Length;

						if (m_ValueString.Contains(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)) count--;

						if (count > (int)m_Resolution)
						{	
							// remove one to handle sign space, to which we added one above
							m_ValueString = m_ValueString.Remove(0, 1);
						}
					}
					else
					{
						// A negative number's own minus sign takes the sign position, so no space
						// is added.
						m_ValueString = String.Format(format, m_Value);
					}
				}

				this.SetSegmentValues(m_ValueString);

				// Clearing the flag keeps the cached bitmap for this refresh, and the segments
				// draw with repaint false.
				m_repaint = false;

				Refresh();
			}
		}

		[
			Description("Resolution of the LEDDisplay control. The control will display the number of digits and a sign (negative or blank)"),
			Category("Appearance"),
			DefaultValue(Resolution.ThreeAndHalf)
		]
		public Resolution Resolution
		{
			get
			{
				return m_Resolution;
			}
			set
			{
				if(m_Resolution != value)
				{
					m_Resolution = value;
					// The segment array is rebuilt for the new digit count and laid out again, and
					// re-setting Value spreads the formatted string over the new segments.
					// m_repaint is set afterwards because the Value setter clears it.
					CreateSegments();
					SizeSegments(this.ClientRectangle);
					this.Value = m_Value;
					m_repaint = true;
					this.Refresh();
				}
			}
		}


		[
			Description("The precision to be used for the control's display of its current value"),
			DefaultValue(7)
		]
		public int Precision
		{
			get
			{
				return m_Precision;
			}
			set
			{
				// A new precision sets the value again so its string is rebuilt at that precision.
				m_Precision = value;
				// Re-setting Value rebuilds the string at the new precision and pushes it to the
				// segments.
				this.Value = m_Value;
				
				this.Refresh();
			}
		}

		[
			Description("The color used for the control's background"),
			DefaultValue(null),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				if(value != base.BackColor)
				{
					base.BackColor = value;

					// Existing segments get the new colour. When there are none yet, they are
					// created, and each one takes the current colours on creation.
					if(m_Segments != null)
					{
						//set the back color
						for(int c = 0; c < m_Segments.Length; ++c)
						{
							m_Segments[c].BackColor = this.BackColor;
						}
					}
					else
					{
						CreateSegments();
					}

					m_repaint = true;
					Refresh();
				}
			}
		}

		[
			Description("The gradient background color of the control"),
			Category("Appearance")
		]
		public Color BackgroundGradientColor
		{
			get{return m_BackgroundGradientColor;}
			set
			{
				if(value != m_BackgroundGradientColor)
				{
					m_BackgroundGradientColor = value;
					if(m_Segments != null)
					{
						//set the gradient color
						for(int c = 0; c < m_Segments.Length; ++c)
						{
							m_Segments[c].BackgroundGradientColor = m_BackgroundGradientColor;
						}
					}
					else
					{
						CreateSegments();
					}

					m_repaint = true;
					Refresh();
				}
			}
		}

		[
			Description("Determines the type, if any, of gradient to be used in painting the background"),
			Category("Appearance")
		]
		public Gradient BackgroundGradient
		{
			get{return m_BackgroundGradient;}
			set
			{
				if(value != m_BackgroundGradient)
				{
					m_BackgroundGradient = value;
					if(m_Segments != null)
					{
						//set the gradient
						for(int c = 0; c < m_Segments.Length; ++c)
						{
							m_Segments[c].BackgroundGradient = m_BackgroundGradient;
						}
					}
					else
					{
						CreateSegments();
					}

					m_repaint = true;
					Refresh();
				}
			}
		}

		[
			Category("Appearance"),
			Description("Color of LED segments that are on")
		]
		public Color OnColor
		{
			get
			{
				return m_OnColor;
			}
			set
			{
				if(value != m_OnColor)
				{
					m_OnColor = value;
					if(m_Segments != null)
					{
						//set the on color
						for(int c = 0; c < m_Segments.Length; ++c)
						{
							m_Segments[c].OnColor = m_OnColor;
						}
					}
					else
					{
						CreateSegments();
					}

					// This is only a segment colour change, so the flag is cleared and the cached
					// background bitmap is kept.
					m_repaint = false;
					Refresh();
				}
			}
		}

		[
			Category("Appearance"),
			Description("Color of LED segments that are off")
		]
		public Color OffColor
		{
			get
			{
				return m_OffColor;
			}
			set
			{
				if(value != m_OffColor)
				{
					m_OffColor = value;
					if(m_Segments != null)
					{
						//set the off color
						for(int c = 0; c < m_Segments.Length; ++c)
						{
							m_Segments[c].OffColor = m_OffColor;
						}
					}
					else
					{
						CreateSegments();
					}

					m_repaint = false;
					Refresh();
				}
			}
		}

		[
			Description("The control's border style"),
			Category("Appearance"),
			DefaultValue(BorderStyle.Fixed3D),
		]
		public BorderStyle BorderStyle
		{
			get
			{
				return(this.m_BorderStyle);
			}
			set
			{
				// A border change needs a full repaint because the border is drawn into the
				// bitmap.
				this.m_BorderStyle = value;
				m_repaint = true;
				this.Refresh();
			}
		}

		[
		Description("The color of the control's border, if any"),
		Category("Appearance")
		]
		public Color BorderColor
		{
			get
			{
				return(this.m_BorderColor);
			}
			set
			{
				this.m_BorderColor = value;
				m_repaint = true;
				
				this.Refresh();
			}
		}

		[
		Description("The color of the control's border shadow, if border style is 3D"),
		Category("Appearance")
		]
		public Color BorderShadowColor
		{
			get
			{
				return(this.m_BorderShadowColor);
			}
			set
			{
				this.m_BorderShadowColor = value;
				m_repaint = true;
				this.Refresh();
			}
		}

		[
		Description("The control's border width"),
		Category("Appearance"),
		DefaultValue(2)
		]
		public short BorderSize
		{
			get{return m_BorderSize;}
			set
			{
				m_BorderSize = value;
				m_repaint = true;
				this.Refresh();
			}
		}

		[
			Description("The control caption's color"),
			Category("Appearance - Caption")
		]
		public Color CaptionColor
		{
			get
			{
				return(m_caption.Color);
			}
			set
			{
				// Only the colour changes, so no relayout is needed.
				m_caption.Color = value;
				m_repaint = true;
				this.Refresh();
			}
		}

		[
			Description("The control caption's font"),
			Category("Appearance - Caption")
		]
		public Font CaptionFont
		{
			get
			{
				return(m_caption.Font);
			}
			set
			{
				m_caption.Font = value;
		
				// The font changes the measured height of the caption strip, so the segments are
				// laid out again. The same holds for the caption's placement, text and visibility
				// below, and for the units properties.
				SizeSegments(ClientRectangle);
				m_repaint = true;
				this.Refresh();
			}
		}
	
		[
			Description("The control caption's placement"),
			Category("Appearance - Caption"),
			DefaultValue(Dratalin.HMI.CaptionPlacement.Top)
		]
		public Dratalin.HMI.CaptionPlacement CaptionPlacement
		{
			get
			{
				return(m_caption.Placement);
			}
			set
			{
				m_caption.Placement = value;

				SizeSegments(ClientRectangle);
				m_repaint = true;
				Refresh();
			}
		}
	
		[
			Description("The control caption's text"),
			Category("Appearance - Caption"),
			DefaultValue("")
		]
		public string CaptionText
		{
			get
			{
				return(m_caption.Text);
			}
			set
			{
				m_caption.Text = value;
				SizeSegments(ClientRectangle);
				m_repaint = true;
				Refresh();
			}
		}

		[
			Description("The control caption's visibility"),
			Category("Appearance - Caption"),
			DefaultValue(false)
		]
		public bool CaptionVisible
		{
			get
			{
				return(m_caption.Visible);
			}
			set
			{
				m_caption.Visible = value;
				
				SizeSegments(ClientRectangle);
				m_repaint = true;
				this.Refresh();
			}
		}

		[
			Description("The control unit display's color"),
			Category("Appearance - Units")
		]
		public Color UnitsColor
		{
			get
			{
				return(m_units.Color);
			}
			set
			{
				m_units.Color = value;
				m_repaint = true;
				this.Refresh();
			}
		}

		[
			Description("The control unit display's font"),
			Category("Appearance - Units")
		]
		public Font UnitsFont
		{
			get
			{
				return(m_units.Font);
			}
			set
			{
				m_units.Font = value;
				
				SizeSegments(ClientRectangle);
				m_repaint = true;
				this.Refresh();
			}
		}

		[
		Description("The control unit display's placement"),
		Category("Appearance - Units"),
		DefaultValue(Dratalin.HMI.CaptionPlacement.Bottom)
		]
		public Dratalin.HMI.CaptionPlacement UnitsPlacement
		{
			get
			{
				return(m_units.Placement);
			}
			set
			{
				m_units.Placement = value;

				SizeSegments(ClientRectangle);
				m_repaint = true;
				Refresh();
			}
		}
	
		[
		Description("The control unit display's text"),
		Category("Appearance - Units"),
		DefaultValue("")
		]
		public string UnitsText
		{
			get
			{
				return(m_units.Text);
			}
			set
			{
				m_units.Text = value;
				SizeSegments(ClientRectangle);
				m_repaint = true;
				Refresh();
			}
		}

		[
		Description("The control unit display's visibility"),
		Category("Appearance - Units"),
		DefaultValue(false)
		]
		public bool UnitsVisible
		{
			get
			{
				return(m_units.Visible);
			}
			set
			{
				m_units.Visible = value;
				
				SizeSegments(ClientRectangle);
				m_repaint = true;
				this.Refresh();
			}
		}
		#endregion

		#region Helper Methods
		protected SizeF GetLabelSize(Graphics g, string label, Font font)
		{
			return g.MeasureString(label, font);
		}

		/// <summary>
		/// The strip spans the full width of clientRectangle and is the measured text height plus
		/// 2, moved down 1 pixel. For example, a text height of 13 gives a height of 15; at the
		/// bottom of a rectangle ending at 58 this gives Y = 43, which becomes 44 after the offset.
		/// </summary>
		protected Rectangle CalculateCaptionRectangle(System.Drawing.Graphics g, System.Drawing.Rectangle clientRectangle, Caption caption)
		{
			SizeF size = this.GetLabelSize(g, caption.Text, caption.Font);

			int height = (int)size.Height + 2;

			Rectangle rect = Rectangle.Empty;
			rect.X = clientRectangle.X;
			rect.Y = clientRectangle.Y;
			rect.Width = clientRectangle.Width;

			if(caption.Placement == CaptionPlacement.Top)
			{
				rect.Offset(0,1);
			}
			else
			{
				rect.Y = clientRectangle.Bottom - height;
				rect.Offset(0,1);
			}

			rect.Height =  height;
		
			return(rect);
		}

		protected void CreateSegments()
		{
			m_Segments = new LedSegment[(int)m_Resolution];

			bool designMode = false;
			// Whether the control sits on a design surface is passed on to every segment.
			if(this.Site != null && this.Site.DesignMode) designMode = true;

			for (int i=0; i<(int)m_Resolution; i++)
			{
                m_Segments[i] = new LedSegment("8", false, this.m_OnColor, this.m_OffColor, this.BackColor, m_BackgroundGradientColor,
					this.m_BackgroundGradient,designMode);
			}
		}

		protected void SizeSegments(Rectangle rc)
		{
			// this adjusts the rectangle to be used for calcualtions if the border is enabled so that 
			// the adjusted rectangle is inset by the border size
			if(this.m_BorderStyle != BorderStyle.None)
				rc.Inflate(-m_BorderSize,-m_BorderSize); 

			// A Graphics is only created when a strip is visible, because measuring text needs
			// one.
			if(m_units.Visible || m_caption.Visible)
			{
				using (Graphics g = CreateGraphics())
				{
					if(m_caption.Visible)
					{
						// The caption is cut from the rectangle first and the units from what is
						// left, so with both at the top the units strip sits below the caption.
						m_caption.Rectangle = CalculateCaptionRectangle(g, rc, m_caption);
						rc.Height -= m_caption.Rectangle.Height;
				
						if(m_caption.Placement == CaptionPlacement.Top)
							rc.Offset(0, m_caption.Rectangle.Height);
					}

					if(m_units.Visible)
					{
						m_units.Rectangle = CalculateCaptionRectangle(g, rc, m_units);
						rc.Height -= m_units.Rectangle.Height;
				
						if(m_units.Placement == CaptionPlacement.Top)
							rc.Offset(0, m_units.Rectangle.Height);
					}
				}
			}

			// Each digit gets an equal share of the width.
			int width = rc.Width / (int)m_Resolution;

			Rectangle r = new Rectangle(rc.Left, rc.Top, width, rc.Height);

			if (m_Segments == null) CreateSegments();

			// cycle through and calculate coordinates for each digit
			for (int i=0; i<m_Segments.Length; i++)
			{
				m_Segments[i].Resize(r);
				r.X += width;
			}
		}

		/// <summary>
		/// Segments are built and laid out here if a paint comes before any have been created.
		/// </summary>
		protected void DrawSegments(Graphics g)
		{
			if (m_Segments == null)
			{
				this.CreateSegments();
				this.SizeSegments(this.ClientRectangle);
			}

			// And draw them
			for (int i=0; i<m_Segments.Length; i++)
			{
				m_Segments[i].Draw(g, m_repaint);
			}
		}

		protected void SetSegmentValues(string values)
		{
			if(m_Segments == null) CreateSegments();

			// Count only the characters that take a segment; a decimal separator does not take one
			// and lights the point of the digit before it.
			int count = values.Length;

			if (values.Contains(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)) count --;

			int sourcePosition = 0;
			int targetPosition = 0;

			char separator;

			// fill with blanks if there are more segments than the value string requires
			if(count < m_Segments.Length)
			{
				// Shorter strings are right-aligned. With "-1.5" on 4 segments the count is 3, so
				// segment 0 is blank, followed by '-', then '1' with its point lit, then '5'.
				targetPosition = m_Segments.Length - count;
				for(int i = 0; i < targetPosition; i++)
					m_Segments[i].Value = " ";
			}

			// cycle through the string and set element values
			for (int i=targetPosition; i<m_Segments.Length; i++)
			{
				// Characters are read left to right, so when the string is longer than the
				// segments allow, the trailing characters are dropped.
				m_Segments[i].Value = values[sourcePosition].ToString();

				// Only the first character of the culture's decimal separator is matched.
				separator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0];
				
				// test for decimal point one past the current character
				if ((sourcePosition+1<values.Length) && (values[sourcePosition+1] == separator))
				{
					m_Segments[i].DecimalPoint = true;
					// The separator character is skipped so the next segment reads the digit after
					// it.
					sourcePosition++;
				}
				else
				{
					m_Segments[i].DecimalPoint = false;
				}
				sourcePosition++;
			}
		}
		#endregion
	}
}
