using System.Drawing;

namespace Dratalin.HMI
{
	/// <summary>
	/// A line of text drawn centred in a strip of its control, such as a caption or units.
	/// </summary>
	public class Caption
	{
		private bool m_visible;
		private CaptionPlacement m_placement = CaptionPlacement.Top;
		private string m_text = "";
		private Font m_font = new Font("Arial", 8, FontStyle.Regular);
		private Color m_color = Color.Black;

		/// <summary>
		/// The strip the caption is drawn in, set by its control's layout.
		/// </summary>
		public Rectangle Rectangle = Rectangle.Empty;

		public Caption()
		{
		}

		public Caption(bool visible, CaptionPlacement placement, string text, Font font, Color color)
		{
			m_visible = visible;
			m_placement = placement;
			m_text = text;
			m_font = font;
			m_color = color;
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

		public CaptionPlacement Placement
		{
			get
			{
				return m_placement;
			}
			set
			{
				m_placement = value;
			}
		}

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
		#endregion

		/// <summary>
		/// Draws Text in Font and Color centred in rc.
		/// </summary>
		public void Draw(Graphics g, Rectangle rc)
		{
			GraphicsHelper.DrawCenteredString(g, m_text, m_font, m_color, rc);
		}
	}
}
