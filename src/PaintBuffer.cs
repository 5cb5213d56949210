using System.Drawing;
using System.Windows.Forms;

namespace Dratalin.HMI
{
	/// <summary>
	/// The off-screen buffer of a control's OnPaint: the control draws into Graphics, which paints
	/// on Bitmap, and Flush copies the bitmap onto the paint target in one step.
	/// </summary>
	internal class PaintBuffer
	{
		private Bitmap m_bitmap;
		private Graphics m_graphics;
		private Graphics m_target;

		public PaintBuffer(PaintEventArgs e, Rectangle rc)
		{
			Init(e.Graphics, rc);
		}

		public Bitmap Bitmap
		{
			get
			{
				return m_bitmap;
			}
		}

		public Graphics Graphics
		{
			get
			{
				return m_graphics;
			}
		}

		/// <summary>
		/// Starts a new bitmap of rc's size for painting onto g.
		/// </summary>
		public void Init(Graphics g, Rectangle rc)
		{
			Init(g, new Bitmap(rc.Width, rc.Height));
		}

		/// <summary>
		/// Draws again into the kept bitmap, whose old pixels stay for a partial repaint.
		/// </summary>
		public void Init(PaintEventArgs e, Rectangle rc, Bitmap bitmap)
		{
			Init(e.Graphics, bitmap);
		}

		private void Init(Graphics g, Bitmap bitmap)
		{
			if (m_graphics != null)
			{
				m_graphics.Dispose();
			}
			m_target = g;
			m_bitmap = bitmap;
			m_graphics = Graphics.FromImage(m_bitmap);
		}

		/// <summary>
		/// Copies the bitmap onto the paint target; with disposeBitmap the bitmap is freed after,
		/// else the caller keeps it for the next paint.
		/// </summary>
		public void Flush(bool disposeBitmap)
		{
			m_target.DrawImageUnscaled(m_bitmap, 0, 0);
			if (disposeBitmap)
			{
				m_bitmap.Dispose();
				m_bitmap = null;
			}
		}
	}
}
