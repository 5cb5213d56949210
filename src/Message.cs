using System.Diagnostics;

namespace Dratalin
{
	/// <summary>
	/// The library's notice, which every control's constructor shows. It is written once per
	/// process to the trace listeners, so it neither blocks a program nor a test.
	/// </summary>
	public static class Message
	{
		private static bool m_shown;

		public static void Show()
		{
			if (!m_shown)
			{
				m_shown = true;
				Trace.WriteLine("Dratalin.HMI operator panel controls");
			}
		}
	}
}
