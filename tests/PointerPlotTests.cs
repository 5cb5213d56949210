/*
 * Checks Pointer drawing, the repaint a Pointer asks of its owning control, and Plot's sample
 * buffer. DrawEnds draws a pointer on white and samples three pixels along its line: one near each
 * end and one in the middle. The arrow colour (red) at an end shows an arrow there, and the line
 * colour (blue) shows bare line.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Dratalin.HMI.Tests
{
	public class PointerPlotTests
	{
		// Draws the pointer into a 41x21 (or 21x41) white bitmap and reads the pixels one in from
		// each end of its line: the arrow colour there means an arrow was drawn.
		private static Color[] DrawEnds(Pointer pointer, bool vertical)
		{
			// The bitmap is one pixel larger than rc so that pixels on rc's right and bottom edges
			// can be drawn and read.
			Rectangle rc = vertical ? new Rectangle(0, 0, 40, 20) : new Rectangle(0, 0, 20, 40);
			Bitmap bitmap = new Bitmap(rc.Width + 1, rc.Height + 1);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.White);
				pointer.Draw(g, rc, vertical);
			}
			if (vertical)
			{
				// For vertical the line runs across at y = 10, sampled at x = 1, 20 and 39.
				return new Color[] { bitmap.GetPixel(1, 10), bitmap.GetPixel(20, 10), bitmap.GetPixel(39, 10) };
			}
			return new Color[] { bitmap.GetPixel(10, 1), bitmap.GetPixel(10, 20), bitmap.GetPixel(10, 39) };
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void PointerDrawsItsLineAndTheArrowsOfItsStyle(bool vertical)
		{
			Pointer pointer = new Pointer(PointerStyle.Arrow, true, 8, Color.Red, 1, Color.Blue);
			int red = Color.Red.ToArgb(), blue = Color.Blue.ToArgb();

			Color[] ends = DrawEnds(pointer, vertical);
			// Arrow puts the arrow only at the first end. DualArrow puts one at both ends, and
			// Line leaves all three pixels in the line colour.
			Assert.Equal(new[] { red, blue, blue }, new[] { ends[0].ToArgb(), ends[1].ToArgb(), ends[2].ToArgb() });

			pointer.PointerStyle = PointerStyle.DualArrow;
			ends = DrawEnds(pointer, vertical);
			Assert.Equal(new[] { red, blue, red }, new[] { ends[0].ToArgb(), ends[1].ToArgb(), ends[2].ToArgb() });

			pointer.PointerStyle = PointerStyle.Line;
			ends = DrawEnds(pointer, vertical);
			Assert.Equal(new[] { blue, blue, blue }, new[] { ends[0].ToArgb(), ends[1].ToArgb(), ends[2].ToArgb() });
		}

		[Fact]
		public void HiddenPointerDrawsNothing()
		{
			Pointer pointer = new Pointer(PointerStyle.DualArrow, false, 8, Color.Red, 1, Color.Blue);
			Color[] ends = DrawEnds(pointer, true);
			foreach (Color c in ends)
			{
				Assert.Equal(Color.White.ToArgb(), c.ToArgb());
			}
		}

		[Fact]
		public void PointerChangeRepaintsTheOwningControl()
		{
			Control owner = new Control();
			// CreateControl gives the owner a window handle, so a repaint request raises
			// Invalidated.
			owner.CreateControl();
			int invalidated = 0;
			owner.Invalidated += delegate { invalidated++; };
			Pointer pointer = new Pointer();
			pointer.Color = Color.Green;
			// A pointer that has no Control yet changes without repainting anything.
			Assert.Equal(0, invalidated);
			pointer.Control = owner;
			pointer.Size = 12;
			Assert.True(invalidated > 0);
		}

		[Fact]
		public void PlotHoldsItsSamplesAndSizeMakesANewBuffer()
		{
			Plot plot = new Plot(100);
			Assert.Equal(100, plot.Size);
			plot[5] = 2.5;
			Assert.Equal(2.5, plot.Data[5]);
			plot.Size = 10;
			Assert.Equal(10, plot.Size);
			// Setting Size replaces the buffer: the 2.5 stored at index 5 is gone and reads as 0.
			Assert.Equal(0.0, plot[5]);
		}
	}
}
