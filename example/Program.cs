/*
 * Builds one window of six controls at fixed positions. Each keypad click copies the keypad's
 * Value into the text box. When that value is a single digit, the click also sends it to the bar
 * meter, thermometer, circular meter and LED display.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dratalin.HMI;

namespace Dratalin.HMI.Example
{
	/// <summary>
	/// One operator panel: a digit pressed on the keypad becomes the value of the meters and of the
	/// LED display, and the key shows in the read-only text box.
	/// </summary>
	public class PanelForm : Form
	{
		private BarMeter m_barMeter = new BarMeter();
		private Thermometer m_thermometer = new Thermometer();
		private CircularMeter m_circularMeter = new CircularMeter();
		private LedDisplay m_ledDisplay = new LedDisplay();
		private Keypad m_keypad = new Keypad();
		private MwBaseTextBox m_textBox = new MwBaseTextBox();

		public PanelForm()
		{
			Text = "Dratalin.HMI example";
			ClientSize = new Size(560, 300);
			m_barMeter.Location = new Point(10, 10);
			m_thermometer.Location = new Point(80, 10);
			// The click handler never sends more than 9, so a maximum of 10 covers every keypad
			// value.
			m_thermometer.MaxValue = 10;
			m_circularMeter.Location = new Point(150, 10);
			m_ledDisplay.Location = new Point(150, 170);
			m_ledDisplay.Precision = 1;
			m_keypad.Location = new Point(320, 10);
			m_textBox.Location = new Point(320, 220);
			m_textBox.ReadOnlyText = true;
			m_keypad.Click += new EventHandler(m_keypad_Click);
			Controls.AddRange(new Control[] { m_barMeter, m_thermometer, m_circularMeter, m_ledDisplay, m_keypad, m_textBox });
		}

		private void m_keypad_Click(object sender, EventArgs e)
		{
			string key = m_keypad.Value;
			m_textBox.Text = key;
			// Only a one-character digit key reaches the meters; a longer or non-digit key only
			// shows in the text box.
			if (key.Length == 1 && char.IsDigit(key[0]))
			{
				// Subtracting the character '0' gives the digit's number: '7' minus '0' is 7.
				double digit = key[0] - '0';
				m_barMeter.Value = digit;
				m_thermometer.Value = digit;
				m_circularMeter.Value = digit;
				m_ledDisplay.Value = digit;
			}
		}

		[STAThread]
		public static void Main()
		{
			Application.Run(new PanelForm());
		}
	}
}
