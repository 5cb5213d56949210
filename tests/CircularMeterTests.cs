/*
 * Checks the circular meter by reading pixels from its paint buffer: where the needle points for a
 * value, how start and stop clock positions set the scale's angles, and how the value is clamped.
 * NeedleAt turns an angle into the point half way along the needle, using the scale's centre and
 * radius. It then looks for the needle colour in the 3x3 block around that point, so a one-pixel
 * rounding difference still matches.
 */
using System;
using System.Drawing;
using Xunit;

namespace Dratalin.HMI.Tests
{
	public class CircularMeterTests
	{
		private class ProbeCircularMeter : CircularMeter
		{
			public Bitmap Buffer { get { return m_bitmap; } }
		}

		// Whether the needle colour is within a pixel of the point half way along the needle at
		// the given angle (degrees, clockwise from three o'clock).
		private static bool NeedleAt(CircularMeter meter, Bitmap bitmap, double degrees)
		{
			Point c = meter.CircularScale.CenterPoint;
			double r = meter.CircularScale.Radius / 2.0;
			// Screen y grows downward, so the angle runs clockwise: 0 degrees is three o'clock and
			// 270 is twelve o'clock, where the point comes out straight above the centre.
			int x = c.X + (int)(r * Math.Cos(degrees * Math.PI / 180));
			int y = c.Y + (int)(r * Math.Sin(degrees * Math.PI / 180));
			for (int dx = -1; dx <= 1; dx++)
			{
				for (int dy = -1; dy <= 1; dy++)
				{
					if (bitmap.GetPixel(x + dx, y + dy).ToArgb() == Color.DarkRed.ToArgb())
					{
						return true;
					}
				}
			}
			return false;
		}

		[Fact]
		public void NeedlePointsAtTheValueAndMovesWithoutATrace()
		{
			ProbeCircularMeter meter = new ProbeCircularMeter();
			meter.Size = new Size(150, 150);
			using (TestForm form = new TestForm(meter))
			{
				// With the default 0 to 10 scale, 5 maps to 150 + 5/10 * 240 = 270 degrees,
				// straight up.
				meter.Value = 5;
				TestForm.Pump();
				Assert.True(NeedleAt(meter, meter.Buffer, 270));

				// Ten is at four o'clock: 150 + 240 = 390 degrees, which wraps to 30.
				meter.Value = 10;
				TestForm.Pump();
				Assert.True(NeedleAt(meter, meter.Buffer, 30));
				// The old position must be clear again, which shows the repaint erased the needle
				// drawn at 5.
				Assert.False(NeedleAt(meter, meter.Buffer, 270));
			}
		}

		[Fact]
		public void ClockPositionsGiveTheStartAngleAndClockwiseSweep()
		{
			CircularMeter meter = new CircularMeter();
			Assert.Equal(150f, meter.CircularScale.MinAngle);
			Assert.Equal(240f, meter.CircularScale.Range);
			// Nine o'clock is 180 degrees; sweeping clockwise from there to three o'clock covers
			// 180 degrees.
			meter.StartPosition = Position.NineOClock;
			meter.StopPosition = Position.ThreeOClock;
			Assert.Equal(180f, meter.CircularScale.MinAngle);
			Assert.Equal(180f, meter.CircularScale.Range);
		}

		[Fact]
		public void ValueIsClampedToTheScale()
		{
			CircularMeter meter = new CircularMeter();
			meter.Value = 50;
			Assert.Equal(10.0, meter.Value);
			meter.Value = -1;
			Assert.Equal(0.0, meter.Value);
		}
	}
}
