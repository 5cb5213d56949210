/*
 * Checks behavior the meter controls share: a value typed as text and set through the type
 * converter, Pointer and Plot entries that expand in a property grid, and painting of an empty
 * quick-draw bar.
 */
using System.ComponentModel;
using System.Drawing;
using Xunit;

namespace Dratalin.HMI.Tests
{
	public class SharedPartsTests
	{
		[Fact]
		public void ValueTypedAsTextReachesTheMeter()
		{
			BarMeter meter = new BarMeter();
			PropertyDescriptor value = TypeDescriptor.GetProperties(meter)["Value"];
			// The text is parsed by the descriptor's converter, as a property grid would do,
			// before the setter sees it.
			value.SetValue(meter, value.Converter.ConvertFromString("7.5"));
			Assert.Equal(7.5, meter.Value);
			Assert.Equal("7.5", value.Converter.ConvertToString(meter.Value));
		}

		[Fact]
		public void PointerAndPlotExpandInAPropertyGrid()
		{
			Assert.True(TypeDescriptor.GetConverter(typeof(Pointer)).GetPropertiesSupported());
			TypeConverter plot = TypeDescriptor.GetConverter(typeof(Plot));
			Assert.True(plot.GetPropertiesSupported());
			// A Plot built from 10 must still convert to empty text.
			Assert.Equal("", plot.ConvertToString(new Plot(10)));
		}

		[Fact]
		public void EmptyQuickBarAtMinimumStillPaintsTheMeter()
		{
			BarMeterTests.ProbeBarMeter meter = new BarMeterTests.ProbeBarMeter();
			meter.Size = new Size(200, 60);
			meter.QuickDrawMode = true;
			meter.BarGradient = Gradient.Horizontal;
			// The bar is at its lowest value here, so none of it is filled.
			meter.Value = 0;
			Bitmap bitmap = TestForm.Render(meter);

			// The border's top edge and the bar's background are drawn, not a blank control.
			Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(100, 0).ToArgb());
			Rectangle bar = meter.BarRectangle;
			Assert.Equal(Color.Silver.ToArgb(), bitmap.GetPixel((bar.Left + bar.Right) / 2, (bar.Top + bar.Bottom) / 2).ToArgb());
		}
	}
}
