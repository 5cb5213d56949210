using System.Drawing;
using Xunit;

namespace Dratalin.HMI.Tests
{
	public class BarMeterTests
	{
		/// <summary>
		/// A BarMeter that shows where it laid out its scale and bar, and its paint buffer.
		/// </summary>
		internal class ProbeBarMeter : BarMeter
		{
			public Rectangle ScaleRectangle { get { return m_scaleRectangle; } }
			public Rectangle BarRectangle { get { return m_barRectangle; } }
			public Bitmap Buffer { get { return m_bitmap; } }
		}

		// The colour the bar shows at value v: the first pixel in a 3-pixel window along the bar's
		// middle that is neither a black stripe nor the bar background.
		internal static Color ColorAt(Bitmap bitmap, Rectangle scale, Rectangle bar, double v, double min, double max, bool vertical)
		{
			double f = (v - min) / (max - min);
			for (int d = 0; d < 3; d++)
			{
				Color c = vertical
					? bitmap.GetPixel((bar.Left + bar.Right) / 2, (int)(scale.Bottom - f * scale.Height) + d)
					: bitmap.GetPixel((int)(scale.Left + f * scale.Width) - d, (bar.Top + bar.Bottom) / 2);
				if (c.ToArgb() != Color.Black.ToArgb() && c.ToArgb() != Color.Silver.ToArgb())
				{
					return c;
				}
			}
			return Color.Silver;
		}

		// Whether a label is drawn across the scale at value v, left of (or above) the ticks.
		private static bool LabelAt(Bitmap bitmap, Rectangle scale, double v, bool vertical)
		{
			double f = v / 10;
			for (int i = 0; i < (vertical ? scale.Width : scale.Height) - 8; i++)
			{
				Color c = vertical
					? bitmap.GetPixel(scale.Left + i, (int)(scale.Bottom - f * scale.Height))
					: bitmap.GetPixel((int)(scale.Left + f * scale.Width), scale.Top + i);
				if (c.R + c.G + c.B < 600)
				{
					return true;
				}
			}
			return false;
		}

		[Theory]
		[InlineData(60, 200)]
		[InlineData(200, 60)]
		// Taller than wide, though the area left below the readout is wider than tall.
		[InlineData(100, 110)]
		public void BarFillsItsScaleUpToTheValue(int width, int height)
		{
			ProbeBarMeter meter = new ProbeBarMeter();
			meter.Size = new Size(width, height);
			meter.Value = 6;
			Bitmap bitmap = TestForm.Render(meter);
			bool vertical = height > width;

			Assert.Equal(Color.Aqua.ToArgb(), ColorAt(bitmap, meter.ScaleRectangle, meter.BarRectangle, 5.5, 0, 10, vertical).ToArgb());
			Assert.Equal(Color.Silver.ToArgb(), ColorAt(bitmap, meter.ScaleRectangle, meter.BarRectangle, 6.5, 0, 10, vertical).ToArgb());
			// The labels run 0, 2, ... 10 along the same mapping as the bar.
			Assert.True(LabelAt(bitmap, meter.ScaleRectangle, 6, vertical));
			Assert.False(LabelAt(bitmap, meter.ScaleRectangle, 5, vertical));
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void AlarmZonesColourTheBar(bool quickDrawMode)
		{
			ProbeBarMeter meter = new ProbeBarMeter();
			meter.Size = new Size(60, 200);
			meter.QuickDrawMode = quickDrawMode;
			meter.LowAlarmEnable = true;
			meter.HighAlarmEnable = true;
			meter.Value = 9;
			Bitmap bitmap = TestForm.Render(meter);

			Assert.Equal(Color.Lime.ToArgb(), ColorAt(bitmap, meter.ScaleRectangle, meter.BarRectangle, 1, 0, 10, true).ToArgb());
			Assert.Equal(Color.Aqua.ToArgb(), ColorAt(bitmap, meter.ScaleRectangle, meter.BarRectangle, 5, 0, 10, true).ToArgb());
			Assert.Equal(Color.Red.ToArgb(), ColorAt(bitmap, meter.ScaleRectangle, meter.BarRectangle, 8.5, 0, 10, true).ToArgb());
		}

		[Fact]
		public void ValueIsClampedAveragedOrIgnored()
		{
			BarMeter meter = new BarMeter();
			meter.Value = 50;
			Assert.Equal(10.0, meter.Value);
			meter.Value = -5;
			Assert.Equal(0.0, meter.Value);
			meter.Value = new double[] { 2, 4, 9 };
			Assert.Equal(5.0, meter.Value);
			meter.Value = null;
			Assert.Equal(5.0, meter.Value);
			meter.Value = "abc";
			Assert.Equal(5.0, meter.Value);
			meter.Value = new double[0];
			Assert.Equal(5.0, meter.Value);
			// An average outside the scale is clamped like a single value.
			meter.Value = new double[] { 50, 70 };
			Assert.Equal(10.0, meter.Value);
		}

		[Fact]
		public void ValueChangeRepaintsOnlyTheBarAndReadout()
		{
			ProbeBarMeter meter = new ProbeBarMeter();
			meter.Size = new Size(60, 200);
			meter.CaptionVisible = true;
			meter.CaptionText = "Pump 1";
			using (TestForm form = new TestForm(meter))
			{
				meter.Value = 2;
				TestForm.Pump();
				// A mark in the caption strip stays only if the next paint leaves the caption alone.
				meter.Buffer.SetPixel(2, 6, Color.Magenta);
				meter.Value = 8;
				TestForm.Pump();

				Assert.Equal(Color.Magenta.ToArgb(), meter.Buffer.GetPixel(2, 6).ToArgb());
				Assert.Equal(Color.Aqua.ToArgb(), ColorAt(meter.Buffer, meter.ScaleRectangle, meter.BarRectangle, 7.5, 0, 10, true).ToArgb());
			}
		}
	}
}
