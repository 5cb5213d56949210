using System;
using System.Collections;

namespace Dratalin.HMI
{
	/// <summary>
	/// The buttons of a Keypad. Changed is raised when buttons are added, removed or cleared, so
	/// the Keypad lays them out again.
	/// </summary>
	public class KeypadButtonCollection : CollectionBase
	{
		public event EventHandler Changed;

		public KeypadButton this[int index]
		{
			get
			{
				return (KeypadButton)List[index];
			}
		}

		public int Add(KeypadButton button)
		{
			return List.Add(button);
		}

		protected override void OnInsertComplete(int index, object value)
		{
			OnChanged();
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			OnChanged();
		}

		protected override void OnClearComplete()
		{
			OnChanged();
		}

		private void OnChanged()
		{
			if (Changed != null)
			{
				Changed(this, EventArgs.Empty);
			}
		}
	}
}
