using System;
using System.ComponentModel;
using System.Globalization;

namespace Dratalin.HMI
{
	/// <summary>
	/// Lets a meter's object Value be typed as text in a property grid: the text becomes a double,
	/// and the value shows back as text.
	/// </summary>
	public class SimpleObjectConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string text = value as string;
			if (text != null)
			{
				return double.Parse(text, culture);
			}
			return base.ConvertFrom(context, culture, value);
		}
	}
}
