/*
 * Checks what LedDisplay shows for a value. Shown rebuilds the text from each LedSegment's
 * character and decimal point, and IsLit checks which bits of the segment masks each digit lights.
 * The theory covers how Resolution and Precision together pick the digits. That includes the
 * overflow text, leading blanks and decimal places cut to fit.
 */
using System.Text;
using Xunit;

namespace Dratalin.HMI.Tests
{
	public class LedDisplayTests
	{
		// The digits as the segments hold them, a '.' after a digit whose decimal point is lit.
		private static string Shown(LedDisplay display)
		{
			StringBuilder shown = new StringBuilder();
			foreach (LedSegment segment in display.m_Segments)
			{
				shown.Append(segment.Value);
				if (segment.DecimalPoint)
				{
					shown.Append('.');
				}
			}
			return shown.ToString();
		}

		[Fact]
		public void ValueLightsTheSegmentsOfItsDigits()
		{
			LedDisplay display = new LedDisplay();
			display.Value = 12.5;

			// The decimal point is not a digit of its own: it rides on the '2', so "12.50" takes
			// four segments.
			Assert.Equal("12.50", Shown(display));
			// a..g are bits 0..6: '1' lights b and c, '2' lights a, b, d, e and g.
			bool[] one = new bool[7], two = new bool[7];
			for (int i = 0; i < 7; i++)
			{
				one[i] = display.m_Segments[0].IsLit(i);
				two[i] = display.m_Segments[1].IsLit(i);
			}
			// The mask for '1' is 0x06, so only bits 1 and 2 (b and c) are set.
			Assert.Equal(new[] { false, true, true, false, false, false, false }, one);
			Assert.Equal(new[] { true, true, false, true, true, false, true }, two);

			// The lit segments are painted in the on colour.
			System.Drawing.Bitmap bitmap = TestForm.Render(display);
			int lit = 0;
			for (int x = 0; x < bitmap.Width; x++)
			{
				for (int y = 0; y < bitmap.Height; y++)
				{
					if (bitmap.GetPixel(x, y).ToArgb() == System.Drawing.Color.LimeGreen.ToArgb())
					{
						lit++;
					}
				}
			}
			// More than 100 lime-green pixels shows the lit segments were painted, without
			// depending on their exact geometry.
			Assert.True(lit > 100);
		}

		[Theory]
		[InlineData(Resolution.ThreeAndHalf, 7, 1000.0, " OL ")]
		[InlineData(Resolution.ThreeAndHalf, 1, 999.9, "999.9")]
		[InlineData(Resolution.FiveAndHalf, 7, 1234.5, "1234.50")]
		[InlineData(Resolution.ThreeAndHalf, 7, -3.25, "-3.25")]
		[InlineData(Resolution.ThreeAndHalf, 0, 5.0, "   5")]
		public void ValueStringFollowsResolutionAndPrecision(Resolution resolution, int precision, double value, string expected)
		{
			LedDisplay display = new LedDisplay();
			display.Resolution = resolution;
			display.Precision = precision;
			// For 1000 at ThreeAndHalf the three figures are too few, so " OL " is expected. For 5
			// with no decimals the figure sits at the right behind blanks.
			display.Value = value;
			Assert.Equal(expected, Shown(display));
		}

		[Fact]
		public void PrecisionChangeShowsTheValueAtTheNewPrecision()
		{
			LedDisplay display = new LedDisplay();
			display.Precision = 1;
			display.Value = 3.14159;
			Assert.Equal("  3.1", Shown(display));

			// Only Precision changes here, yet the display must show the value again: 3.14159 at
			// three places rounds to 3.142.
			display.Precision = 3;
			Assert.Equal("3.142", Shown(display));
		}
	}
}
