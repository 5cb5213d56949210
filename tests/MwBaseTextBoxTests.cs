/*
 * Checks that ReadOnlyText blocks editing by Delete and by typing while the text can still be
 * selected. TypingTextBox passes keyboard window messages through WndProc, so the box's own key
 * handling runs.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace Dratalin.HMI.Tests
{
	public class MwBaseTextBoxTests
	{
		/// <summary>
		/// A text box that takes keys as the window messages of a real keyboard.
		/// </summary>
		private class TypingTextBox : MwBaseTextBox
		{
			public void Press(Keys key, char typed)
			{
				// 0x0100 is WM_KEYDOWN, 0x0102 is WM_CHAR and 0x0101 is WM_KEYUP. They are sent in
				// a real keyboard's order, and WM_CHAR only for keys that type a character.
				Send(0x0100, (int)key);
				if (typed != '\0')
				{
					Send(0x0102, typed);
				}
				Send(0x0101, (int)key);
			}

			private void Send(int msg, int wParam)
			{
				System.Windows.Forms.Message m = System.Windows.Forms.Message.Create(Handle, msg, (IntPtr)wParam, IntPtr.Zero);
				WndProc(ref m);
			}
		}

		[Theory]
		[InlineData(true, "12345")]
		[InlineData(false, "1x5")]
		public void ReadOnlyTextBlocksTypingAndDelete(bool readOnlyText, string expected)
		{
			TypingTextBox textBox = new TypingTextBox();
			textBox.Text = "12345";
			textBox.ReadOnlyText = readOnlyText;
			using (TestForm form = new TestForm(textBox))
			{
				// The selection is "234". When editable, Delete removes it and 'x' goes in its
				// place, giving "1x5". When read-only, "12345" must stay.
				textBox.Select(1, 3);
				textBox.Press(Keys.Delete, '\0');
				textBox.Press(Keys.X, 'x');

				Assert.Equal(expected, textBox.Text);
				// The text stays selectable.
				textBox.SelectAll();
				Assert.Equal(textBox.Text, textBox.SelectedText);
			}
		}

		[Fact]
		public void DeleteThatRemovesNothingDoesNotUndoTheNextText()
		{
			TypingTextBox textBox = new TypingTextBox();
			textBox.Text = "12345";
			textBox.ReadOnlyText = true;
			using (TestForm form = new TestForm(textBox))
			{
				// With the caret after the last character, Delete has nothing to remove. Text set
				// afterwards must then stand as given.
				textBox.Select(5, 0);
				textBox.Press(Keys.Delete, '\0');
				textBox.Text = "abc";

				Assert.Equal("abc", textBox.Text);
			}
		}
	}
}
