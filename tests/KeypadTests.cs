/*
 * Drives a Keypad with real mouse window messages and checks three things: which button a click
 * selects, how buttons are laid out in columns and rows, and whether the designer saves
 * BorderStyle. ClickableKeypad passes a button-down and a button-up message through WndProc. The
 * keypad then handles them as it would a user's click.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Dratalin.HMI.Tests
{
	public class KeypadTests
	{
		/// <summary>
		/// A Keypad that takes a left click as the window messages of a real mouse.
		/// </summary>
		private class ClickableKeypad : Keypad
		{
			public void ClickAt(Point p)
			{
				// The message's lParam holds y in the high 16 bits and x in the low 16 bits, so
				// (30, 40) packs to 40 * 65536 + 30.
				IntPtr position = (IntPtr)((p.Y << 16) | p.X);
				// 0x0201 is WM_LBUTTONDOWN with wParam 1 (the left-button flag), and 0x0202 is
				// WM_LBUTTONUP with no buttons held.
				System.Windows.Forms.Message down = System.Windows.Forms.Message.Create(Handle, 0x0201, (IntPtr)1, position);
				System.Windows.Forms.Message up = System.Windows.Forms.Message.Create(Handle, 0x0202, IntPtr.Zero, position);
				// Down must come before up, as with a real click.
				WndProc(ref down);
				WndProc(ref up);
			}
		}

		private static Point Centre(Rectangle rc)
		{
			return new Point(rc.Left + rc.Width / 2, rc.Top + rc.Height / 2);
		}

		[Fact]
		public void PressingAButtonSetsValueAndRaisesClick()
		{
			ClickableKeypad keypad = new ClickableKeypad();
			using (TestForm form = new TestForm(keypad))
			{
				string clicked = null;
				keypad.Click += delegate { clicked = keypad.Value; };
				// The default layout has twelve buttons with '#' last, so index 4 holds "5" in a
				// telephone-style grid.
				Assert.Equal(12, keypad.Buttons.Count);
				Assert.Equal("#", keypad.Buttons[11].Text);

				keypad.ClickAt(Centre(keypad.Buttons[4].Rectangle));

				Assert.Equal("5", keypad.Value);
				Assert.Equal("5", clicked);
			}
		}

		[Fact]
		public void ButtonsFillColumnsAndRowsRoundUp()
		{
			Keypad keypad = new Keypad();
			for (int i = 0; i < 5; i++)
			{
				keypad.Buttons.Add(new KeypadButton(i.ToString(), Color.White, Color.Gray, 2));
			}
			// With two columns the buttons go row by row: 0 and 1 share a row, 2 starts the next
			// row under 0.
			keypad.Columns = 2;
			using (TestForm form = new TestForm(keypad))
			{
				// A caller's buttons stand: no telephone layout is added to them.
				Assert.Equal(5, keypad.Buttons.Count);
				Rectangle first = keypad.Buttons[0].Rectangle;
				Assert.Equal(first.Top, keypad.Buttons[1].Rectangle.Top);
				Assert.Equal(first.Left, keypad.Buttons[2].Rectangle.Left);
				Assert.True(keypad.Buttons[2].Rectangle.Top > first.Bottom);
				// Five buttons in two columns need three rows, the last one holding a single button.
				Assert.Equal(first.Left, keypad.Buttons[4].Rectangle.Left);
				Assert.True(keypad.Buttons[4].Rectangle.Bottom <= keypad.ClientRectangle.Bottom);
				Assert.True(keypad.Buttons[4].Rectangle.Top > keypad.Buttons[2].Rectangle.Bottom);
			}
		}

		[Fact]
		public void BorderStyleSetInTheDesignerIsSaved()
		{
			Keypad keypad = new Keypad();
			PropertyDescriptor borderStyle = TypeDescriptor.GetProperties(keypad)["BorderStyle"];
			// ShouldSerializeValue is false while BorderStyle has its default value and true once
			// it is changed, and only then does the designer write it into the form's code.
			Assert.False(borderStyle.ShouldSerializeValue(keypad));
			keypad.BorderStyle = BorderStyle.Fixed3D;
			Assert.True(borderStyle.ShouldSerializeValue(keypad));
		}
	}
}
