using System.Drawing;

namespace Dratalin.HMI
{
	/// <summary>
	/// Text helpers shared by the controls and their parts.
	/// </summary>
	internal class GraphicsHelper
	{
		public static SizeF GetLabelSize(Graphics g, string label, Font font)
		{
			return g.MeasureString(label, font);
		}

		/// <summary>
		/// Draws text in font and color centred in rc.
		/// </summary>
		public static void DrawCenteredString(Graphics g, string text, Font font, Color color, Rectangle rc)
		{
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			SolidBrush brush = new SolidBrush(color);
			g.DrawString(text, font, brush, rc, format);
			brush.Dispose();
			format.Dispose();
		}
	}
}
