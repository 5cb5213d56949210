/*
 * A TextBox whose ReadOnlyText switch swallows key down, key press and key up events. It also
 * undoes any text change that follows a Delete pressed while read-only, restoring the text and
 * selection saved at key down.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Dratalin.HMI
{
	public class MwBaseTextBox : TextBox
	{		
		#region private fields
		protected bool m_ReadOnly = false;
		protected bool m_delete = false;
		protected int m_start = 0;
		protected int m_length = 0;
		protected string m_buffer = "";
		#endregion
		
		public MwBaseTextBox()
		{
		}

		[Description("Gets or sets a value indicating whether text in the text box is read-only")]
		[DefaultValue(false)]
		public bool ReadOnlyText
		{
			get 
			{ 
				return m_ReadOnly; 
			}
			set 
			{ 
				m_ReadOnly = value; 
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Text and selection are saved on every key down, read-only or not, so OnTextChanged
			// has something to restore.
			m_buffer = Text;
			m_start = SelectionStart;
			m_length = SelectionLength;

			if (m_ReadOnly && e.KeyCode == Keys.Delete)
			{
				m_delete = true;
			}

			if (m_ReadOnly)
			{
				e.Handled = true;
			}

			base.OnKeyDown(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			// A Delete that removed nothing left no text change to clear the flag, so it ends with
			// the key.
			m_delete = false;

			if (m_ReadOnly)
			{
				e.Handled = true;
			}

			base.OnKeyUp(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (m_ReadOnly)
			{
				e.Handled = true;
			}

			base.OnKeyPress(e);
		}


		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged (e);
			if (m_delete)
			{
				Text = m_buffer;
				SelectionStart = m_start;
				SelectionLength = m_length;
				// Cleared after the restore so that later edits are left alone.
				m_delete = false;
			}
		}
	}
}
