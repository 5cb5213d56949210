using System.Drawing;

namespace Dratalin.HMI
{
	/// <summary>
	/// The readout of a meter's current value, drawn as text centred in its rectangle.
	/// </summary>
	public class ReadOnlyDisplay
	{
		private bool m_visible;
		private Color m_color = Color.Black;
		private Font m_font = new Font("Arial", 8, FontStyle.Regular);
		private int m_precision;

		/// <summary>
		/// Where the readout is drawn, set by its control's layout.
		/// </summary>
		public Rectangle Rectangle = Rectangle.Empty;

		public ReadOnlyDisplay()
		{
		}

		#region Properties
		public bool Visible
		{
			get
			{
				return m_visible;
			}
			set
			{
				m_visible = value;
			}
		}

		public Color Color
		{
			get
			{
				return m_color;
			}
			set
			{
				m_color = value;
			}
		}

		public Font Font
		{
			get
			{
				return m_font;
			}
			set
			{
				m_font = value;
			}
		}

		/// <summary>
		/// The number of decimal places the control formats its value with.
		/// </summary>
		public int Precision
		{
			get
			{
				return m_precision;
			}
			set
			{
				m_precision = value;
			}
		}
		#endregion

		public void Draw(Graphics g, Rectangle rc, string text)
		{
			GraphicsHelper.DrawCenteredString(g, text, m_font, m_color, rc);
		}
	}
}
