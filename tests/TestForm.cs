using System.Drawing;
using System.Windows.Forms;

namespace Dratalin.HMI.Tests
{
	/// <summary>
	/// Shows controls on a form, as a program does, and reads back what they painted.
	/// </summary>
	internal class TestForm : Form
	{
		public TestForm(params Control[] controls)
		{
			ClientSize = new Size(400, 300);
			Controls.AddRange(controls);
			Show();
			Application.DoEvents();
		}

		/// <summary>
		/// Lets queued paints run, as the message loop of a program would.
		/// </summary>
		public static void Pump()
		{
			Application.DoEvents();
		}

		/// <summary>
		/// Paints the control into a bitmap of its size.
		/// </summary>
		public static Bitmap Render(Control control)
		{
			Bitmap bitmap = new Bitmap(control.Width, control.Height);
			control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
			return bitmap;
		}
	}
}
