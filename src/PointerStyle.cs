namespace Dratalin.HMI
{
	/// <summary>
	/// How a Pointer is drawn: one arrow, an arrow at each end, or its line alone.
	/// </summary>
	public enum PointerStyle
	{
		Arrow,
		DualArrow,
		Line,
	}
}
