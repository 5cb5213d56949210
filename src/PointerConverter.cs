using System.ComponentModel;

namespace Dratalin.HMI
{
	/// <summary>
	/// Expands a Pointer property into its members in a property grid.
	/// </summary>
	public class PointerConverter : ExpandableObjectConverter
	{
	}
}
