namespace Dratalin.HMI
{
	/// <summary>
	/// An hour on a clock face, used to place the start and the stop of a circular scale.
	/// </summary>
	public enum Position
	{
		OneOClock,
		TwoOClock,
		ThreeOClock,
		FourOClock,
		FiveOClock,
		SixOClock,
		SevenOClock,
		EightOClock,
		NineOClock,
		TenOClock,
		ElevenOClock,
		TwelveOClock,
	}
}
