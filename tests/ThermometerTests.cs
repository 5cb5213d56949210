/*
 * Renders a thermometer through a subclass that exposes its scale and bar rectangles, and samples
 * pixels to check the filled tube and the bulb.
 */
using System.Drawing;
using Xunit;

namespace Dratalin.HMI.Tests
{
	public class ThermometerTests
	{
		private class ProbeThermometer : Thermometer
		{
			public Rectangle ScaleRectangle { get { return m_scaleRectangle; } }
			public Rectangle BarRectangle { get { return m_barRectangle; } }
		}

		[Fact]
		public void TubeFillsUpToTheValueAboveItsBulb()
		{
			ProbeThermometer thermometer = new ProbeThermometer();
			thermometer.Size = new Size(60, 200);
			thermometer.Value = 55;
			Bitmap bitmap = TestForm.Render(thermometer);
			Rectangle bar = thermometer.BarRectangle;

			// With 55 on a 0 to 100 scale, the point for 50 lies inside the fill and the point for
			// 60 lies above it.
			Assert.Equal(Color.Aqua.ToArgb(), BarMeterTests.ColorAt(bitmap, thermometer.ScaleRectangle, bar, 50, 0, 100, true).ToArgb());
			Assert.Equal(Color.Silver.ToArgb(), BarMeterTests.ColorAt(bitmap, thermometer.ScaleRectangle, bar, 60, 0, 100, true).ToArgb());
			// The bulb is a filled circle as wide as the tube's cell, below the tube.
			Assert.Equal(Color.Aqua.ToArgb(), bitmap.GetPixel((bar.Left + bar.Right) / 2, bar.Bottom + 4).ToArgb());
		}

		[Fact]
		public void EmptyArrayIsIgnored()
		{
			Thermometer thermometer = new Thermometer();
			thermometer.Value = 55;
			// The empty array is dropped, so the earlier 55 stays.
			thermometer.Value = new double[0];
			Assert.Equal(55.0, thermometer.Value);
		}
	}
}
