namespace Dratalin.HMI
{
	/// <summary>
	/// Where a value display sits in its control: a row (top, middle, bottom) and a column
	/// (left, center, right).
	/// </summary>
	public enum DisplayAlignment
	{
		TopLeft,
		TopCenter,
		TopRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		BottomLeft,
		BottomCenter,
		BottomRight,
	}
}
