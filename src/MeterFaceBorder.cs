namespace Dratalin.HMI
{
	/// <summary>
	/// The border drawn around a circular meter face: None draws no border, Line a thin circle.
	/// </summary>
	public enum MeterFaceBorder
	{
		None,
		Line,
	}
}
