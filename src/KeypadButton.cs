using System.Drawing;

namespace Dratalin.HMI
{
	/// <summary>
	/// One button of a Keypad: a raised border around its Text, drawn sunken while Value is
	/// true (pressed).
	/// </summary>
	public class KeypadButton
	{
		private string m_text;
		private bool m_value;
		private Rectangle m_rectangle = Rectangle.Empty;
		private Color m_borderColor;
		private Color m_borderShadowColor;
		private short m_borderSize;
		private Font m_font = new Font("Arial", 8, FontStyle.Regular);

		public KeypadButton(string text, Color borderColor, Color borderShadowColor, short borderSize)
		{
			m_text = text;
			m_borderColor = borderColor;
			m_borderShadowColor = borderShadowColor;
			m_borderSize = borderSize;
		}

		#region Properties
		public string Text
		{
			get
			{
				return m_text;
			}
			set
			{
				m_text = value;
			}
		}

		/// <summary>
		/// True while the button is pressed.
		/// </summary>
		public bool Value
		{
			get
			{
				return m_value;
			}
			set
			{
				m_value = value;
			}
		}

		/// <summary>
		/// The button's cell in its Keypad.
		/// </summary>
		public Rectangle Rectangle
		{
			get
			{
				return m_rectangle;
			}
		}
		#endregion

		public void Resize(Rectangle rc)
		{
			m_rectangle = rc;
		}

		public void Draw(Graphics g)
		{
			Rectangle r = m_rectangle;
			Color light = m_borderColor;
			Color dark = m_borderShadowColor;
			// A pressed button swaps the colours, so its border looks sunken.
			if (m_value)
			{
				light = m_borderShadowColor;
				dark = m_borderColor;
			}
			SolidBrush brush = new SolidBrush(light);
			g.FillRectangle(brush, r.Left, r.Top, r.Width, m_borderSize);
			g.FillRectangle(brush, r.Left, r.Top, m_borderSize, r.Height);
			brush.Dispose();
			brush = new SolidBrush(dark);
			g.FillRectangle(brush, r.Left, r.Bottom - m_borderSize, r.Width, m_borderSize);
			g.FillRectangle(brush, r.Right - m_borderSize, r.Top + m_borderSize, m_borderSize, r.Height - m_borderSize);
			brush.Dispose();
			GraphicsHelper.DrawCenteredString(g, m_text, m_font, Color.Black, r);
		}
	}
}
