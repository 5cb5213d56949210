namespace Dratalin.HMI
{
	/// <summary>
	/// The side of the bar on which a linear scale is drawn.
	/// </summary>
	public enum AxisPlacement
	{
		Left,
		Top,
	}
}
