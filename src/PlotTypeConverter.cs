using System.ComponentModel;

namespace Dratalin.HMI
{
	/// <summary>
	/// Expands a Plot property into its members in a property grid; the summary text is the
	/// Plot's own, which is empty.
	/// </summary>
	public class PlotTypeConverter : ExpandableObjectConverter
	{
	}
}
