/*
 * Draws a grid of keypad buttons and records the text of whichever button the mouse presses.
 * SizeButtons lays the buttons out in rows of Columns inside the border and spacing, and runs on
 * resize, on collection changes and when a layout property changes. OnPaint fills the background
 * and border into an off-screen PaintBuffer, has each button draw itself, then flushes the buffer.
 * On first paint an empty collection is filled with twelve phone-style buttons. Mouse down marks
 * the hit button pressed and stores its text in Value, and mouse up releases it; each repaints
 * only that button's rectangle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dratalin.HMI
{
	[ToolboxBitmap(typeof(Keypad))]
	[DefaultProperty("Buttons")]
	[DefaultEvent("Click")]
	public class Keypad : Control
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Button under the last mouse-down, held so mouse-up can release it; null when no button
		/// is pressed.
		/// </summary>
		protected KeypadButton m_DownButton;
		protected KeypadButtonCollection m_Buttons = new KeypadButtonCollection();
		/// <summary>
		/// Text of the most recently pressed button; it keeps that text after release and is empty
		/// until the first press.
		/// </summary>
		protected string m_Value = "";
		protected int m_Columns = 3;
		protected int m_Spacing = 2;
		/// <summary>
		/// Set on first paint so the default twelve buttons are added at most once.
		/// </summary>
		protected bool m_Init = false;
		/// <summary>
		/// Button count at the last layout; OnPaint compares it with the collection and lays the
		/// buttons out again if they differ.
		/// </summary>
		protected int m_ButtonCount = 0;
		/// <summary>
		/// False until a resize to anything other than 200 by 200, or until the first paint; while
		/// false, OnPaint forces the 150 by 200 default size.
		/// </summary>
		protected bool m_sizeInit = false;
		protected System.Windows.Forms.BorderStyle m_BorderStyle = BorderStyle.FixedSingle;
		protected System.Drawing.Color m_BorderColor = Color.Black;
		protected System.Drawing.Color m_BorderShadowColor = Color.DarkGray;
		protected short m_BorderSize = 1;
		protected System.Windows.Forms.BorderStyle m_ButtonBorderStyle = BorderStyle.Fixed3D;
		protected System.Drawing.Color m_ButtonBorderColor = Color.White;
		protected System.Drawing.Color m_ButtonBorderShadowColor = SystemColors.ControlDarkDark;
		protected short m_ButtonBorderSize = 2;
		protected Rectangle m_MeterRectangle = System.Drawing.Rectangle.Empty;
		internal PaintBuffer m_paintBuffer = null;
		/// <summary>
		/// Back buffer taken from the PaintBuffer; set to null on resize so the next paint gets one
		/// at the new size.
		/// </summary>
		protected Bitmap m_bitmap = null;


		public Keypad()
		{
			InitializeComponent();

			this.Size = new Size(150, 200);
			// Any Changed event from the collection lays the buttons out again and repaints.
			m_Buttons.Changed += new System.EventHandler(m_Buttons_Changed);
			Message.Show();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		protected override void OnResize(EventArgs e)
		{
			if (Height != 200 || Width != 200)
			{
				m_sizeInit = true;
			}

			if (m_bitmap != null)
			{
				// The old bitmap matches the old client size; OnPaint sees null and asks the
				// PaintBuffer for a new one.
				m_bitmap.Dispose();
			}
			m_bitmap = null;

			base.OnResize (e);

			SizeButtons(ClientRectangle);

			Refresh();
		}

		//we want a custom processing of the background paint
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}


		protected override void OnPaint(PaintEventArgs e)
		{
			if (!m_sizeInit)
			{
				Size = new Size(150, 200);
				m_sizeInit = true;
			}

			Rectangle rc = ClientRectangle;

			if (!m_Init)
			{
				m_Init = true;

				// Only an empty collection gets defaults, so buttons added before the first paint
				// are kept.
				if (m_Buttons.Count < 1)
				{
					for (int i = 0; i < 12; i++)
					{
						// Buttons are numbered 1 to 12, then the last three are relabelled for a
						// 1-9, *, 0, # layout; the button border color, shadow color and size are
						// passed in only here.
						m_Buttons.Add(new KeypadButton((i + 1).ToString(), m_ButtonBorderColor, m_ButtonBorderShadowColor, m_ButtonBorderSize));
					}

					m_Buttons[9].Text = "*";
					m_Buttons[10].Text = "0";
					m_Buttons[11].Text = "#";
				}
			}

			// Catches a count change that has not yet been laid out.
			if (m_ButtonCount != m_Buttons.Count)
			{
				SizeButtons(ClientRectangle);
			}

			if (m_paintBuffer == null)
			{
				m_paintBuffer = new PaintBuffer(e, ClientRectangle);
				m_bitmap = m_paintBuffer.Bitmap;
			}
			// A null bitmap means the first paint after a resize, so the Graphics overload of Init
			// is used and its new Bitmap kept; otherwise the existing bitmap is reused.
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

			// we want a Parent background color if background color is not specified
			if (BackColor == Color.Empty)
			{
				// Color.Empty means no color was set, so the parent's color is adopted.
				BackColor = Parent.BackColor;
			}

			//Main Background     
			SolidBrush brush = new SolidBrush(BackColor);

			try
			{
				g.FillRectangle(brush, rc);

				// Top and left strips always use BorderColor; bottom and right switch to
				// BorderShadowColor only for Fixed3D.
				if (m_BorderStyle != BorderStyle.None)
				{
					brush.Dispose();
					brush = new SolidBrush(m_BorderColor);
					g.FillRectangle(brush, rc.Left, rc.Top, rc.Width, m_BorderSize);
					g.FillRectangle(brush, rc.Left, rc.Top, m_BorderSize, rc.Height);

					if (m_BorderStyle == BorderStyle.Fixed3D)
					{
						brush.Dispose();
						brush = new SolidBrush(m_BorderShadowColor);
					}

					g.FillRectangle(brush, rc.Left, rc.Bottom - m_BorderSize, rc.Width, m_BorderSize);
					// The right strip starts at Top + BorderSize, below the top strip, so the two
					// do not overlap.
					g.FillRectangle(brush, rc.Right - m_BorderSize, rc.Top + m_BorderSize, m_BorderSize, rc.Height - m_BorderSize);
				}
				DrawButtons(g);
			}
			catch
			{
				// Any drawing exception leaves a plain background instead of a partial image, and
				// the buffer is still flushed below.
				brush.Dispose();
				brush = new SolidBrush(BackColor);
				g.FillRectangle(brush, ClientRectangle);
			}

			brush.Dispose();

			m_paintBuffer.Flush(false);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (m_Buttons != null && m_Buttons.Count > 0)
			{
				// The loop does not stop at the first hit, so with overlapping rectangles the last
				// matching button wins.
				foreach (KeypadButton button in m_Buttons)
				{
					if (button.Rectangle.Contains(e.X, e.Y))
					{
						m_DownButton = button;
						m_Value = button.Text;
						button.Value = true;
                        Invalidate(button.Rectangle);
					}
				}
			}
			base.OnMouseDown (e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Mouse-up releases the pressed button wherever the pointer now is, so dragging off a
			// button still releases it.
			if (m_DownButton != null)
			{
				m_DownButton.Value = false;
                Invalidate(m_DownButton.Rectangle);
				m_DownButton = null;
			}
			base.OnMouseUp (e);
		}
		
		#region Auto-Generated Properties
		[Browsable(false), Description("Gets the Text of the button clicked.")]
		public string Value
		{
			get{ return m_Value;}
		}

		[Category("Appearance")]
		[Description("The Keypad's collection of buttons.")]
		[TypeConverter(typeof(System.ComponentModel.CollectionConverter))]
		[Browsable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		NotifyParentProperty(true)]
		public KeypadButtonCollection Buttons
		{
			get{ return m_Buttons;}
			// Unhook the old collection before the swap so its changes no longer reach this
			// control, then hook the new one.
			set{ m_Buttons.Changed -= new System.EventHandler(m_Buttons_Changed);
				m_Buttons = value;
				m_Buttons.Changed += new System.EventHandler(m_Buttons_Changed);
				SizeButtons(ClientRectangle);
				Refresh();
			}
		}
		[DefaultValue(3)]
		[Description("The number of columns to arrange the buttons in.")]
		[Category("Appearance")]
		public int Columns
		{
			get{ return m_Columns;}
			// Columns must be positive, since SizeButtons divides by it.
			set{ m_Columns = value;
				SizeButtons(ClientRectangle);
				Refresh();
			}
		}
		[DefaultValue(2)]
		[Description("The distance, in pixels, between buttons.")]
		[Category("Appearance")]
		public int Spacing
		{
			get{ return m_Spacing;}
			set{ m_Spacing = value;
				SizeButtons(ClientRectangle);
				Refresh();
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		Category("Appearance"), Description("The color used for the control's background"),
		DefaultValue(null)]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				if (value != base.BackColor)
				{
					base.BackColor = value;
					Refresh();
				}
			}
		}


		[Category("Appearance"), Description("The control's border style"),
		DefaultValue(BorderStyle.FixedSingle)]
		public System.Windows.Forms.BorderStyle BorderStyle
		{
			get { return m_BorderStyle; }
			// Border style and size change the inset that SizeButtons uses, so they relayout; the
			// color setters only repaint.
			set { m_BorderStyle = value; SizeButtons(ClientRectangle); Refresh();}
		}
		[Category("Appearance"), Description("The color of the control's border, if any")]
		public System.Drawing.Color BorderColor
		{
			get { return m_BorderColor; }
			set { m_BorderColor = value; Refresh();}
		}
		[Category("Appearance"), Description("The color of the control's border shadow, if border style is 3D")]
		public System.Drawing.Color BorderShadowColor
		{
			get { return m_BorderShadowColor; }
			set { m_BorderShadowColor = value; Refresh();}
		}
		[Category("Appearance"), Description("The control's border width"), DefaultValue(2)]
		public short BorderSize
		{
			get { return m_BorderSize; }
			set { m_BorderSize = value; SizeButtons(ClientRectangle); Refresh();}
		}
		[Category("Appearance"), Description("Each button's border style"), DefaultValue(BorderStyle.Fixed3D)]
		public System.Windows.Forms.BorderStyle ButtonBorderStyle
		{
			get { return m_ButtonBorderStyle; }
			set { m_ButtonBorderStyle = value; Refresh();}
		}
		[Category("Appearance"), Description("The color of each button's border, if any")]
		public System.Drawing.Color ButtonBorderColor
		{
			get { return m_ButtonBorderColor; }
			set { m_ButtonBorderColor = value; Refresh();}
		}
		[Category("Appearance"), Description("The color of each button's border shadow, if border style is 3D")]
		public System.Drawing.Color ButtonBorderShadowColor
		{
			get { return m_ButtonBorderShadowColor; }
			set { m_ButtonBorderShadowColor = value; Refresh();}
		}
		[Category("Appearance"), Description("Each button's border width"), DefaultValue(2)]
		public short ButtonBorderSize
		{
			get { return m_ButtonBorderSize; }
			set { m_ButtonBorderSize = value; Refresh();}
		}

		#endregion Auto-Generated Properties

		private void m_Buttons_Changed(object sender, EventArgs e)
		{
			SizeButtons(ClientRectangle);
			Refresh();
		}

		/// <summary>
		/// Splits the area left after the border inset into equal cells. Example: 12 buttons, 3
		/// columns, a 150 by 200 area, border 1, spacing 2: rows is 4, the inset area is 148 by 198
		/// at (1,1), width is (146 / 3) - 2 = 46, height is (196 / 4) - 2 = 47, and the first
		/// button sits at (3,3). Integer division leaves spare pixels at the right and bottom.
		/// </summary>
		protected void SizeButtons(Rectangle rc)
		{
			if (m_Buttons != null && m_Buttons.Count > 0)
			{
				// Rows round up, so a partial last row still gets a full row's height; 10 buttons
				// in 3 columns give 4 rows.
				int rows = (int) System.Math.Ceiling(m_Buttons.Count / (double)m_Columns);
				Rectangle rcContainer = rc;
				if (m_BorderStyle != BorderStyle.None)
				{
					rcContainer.Inflate(-m_BorderSize, -m_BorderSize);
				}
				
				int width = ((rcContainer.Width - m_Spacing) / m_Columns) - m_Spacing;
				int height = ((rcContainer.Height - m_Spacing) / rows) - m_Spacing;
				int x = rcContainer.X + m_Spacing;
				int y = rcContainer.Y + m_Spacing;

				Rectangle rcButton = new Rectangle(x, y, width, height);

				int colCount = 0;
				foreach(KeypadButton button in m_Buttons)
				{
					button.Resize(rcButton);
					colCount++;
					// After Columns buttons the position wraps to the left edge of the next row.
					if (colCount == m_Columns)
					{
						colCount = 0;

						rcButton.X = rcContainer.X + m_Spacing;
						rcButton.Y += height + m_Spacing;
					}
					else
					{
						rcButton.X += width + m_Spacing;
					}
				}
				m_ButtonCount = m_Buttons.Count;
			}
		}

		protected void DrawButtons(Graphics g)
		{
			if (m_Buttons != null && m_Buttons.Count > 0)
			{
				foreach(KeypadButton button in m_Buttons)
				{
					// Each button draws itself with the buffer's Graphics.
					button.Draw(g);
				}
			}
		}
	}
}
