using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Dratalin.HMI
{
	/// <summary>
	/// Fills the areas of the controls with a plain colour or a linear gradient.
	/// </summary>
	internal class GradientHelper
	{
		/// <summary>
		/// Fills rc with color when gradient is None, else blends from color to gradientColor in
		/// the gradient's direction. An empty or negative rectangle fills nothing.
		/// </summary>
		public static void FillGradientRectangle(Graphics g, Rectangle rc, Color color, Color gradientColor, Gradient gradient, ISite site)
		{
			if (rc.Width <= 0 || rc.Height <= 0)
			{
				return;
			}
			Brush brush;
			if (gradient == Gradient.None)
			{
				brush = new SolidBrush(color);
			}
			else
			{
				brush = new LinearGradientBrush(rc, color, gradientColor, (LinearGradientMode)(gradient - 1));
			}
			g.FillRectangle(brush, rc);
			brush.Dispose();
		}
	}
}
