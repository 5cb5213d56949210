namespace Dratalin.HMI
{
	/// <summary>
	/// Where a caption strip sits in its control.
	/// </summary>
	public enum CaptionPlacement
	{
		Top,
		Bottom,
	}
}
