using System.ComponentModel;
using System.Windows.Forms;

namespace Dratalin.HMI
{
	/// <summary>
	/// A part drawn by the control that owns it, such as a Pointer. A property change calls
	/// NotifyControl, which repaints the owning control.
	/// </summary>
	public class ViComponent
	{
		private Control m_control;

		public ViComponent()
		{
		}

		/// <summary>
		/// The control that owns and draws this component, or null while none does.
		/// </summary>
		[Browsable(false)]
		public Control Control
		{
			get
			{
				return m_control;
			}
			set
			{
				m_control = value;
			}
		}

		protected void NotifyControl()
		{
			if (m_control != null)
			{
				m_control.Refresh();
			}
		}
	}
}
