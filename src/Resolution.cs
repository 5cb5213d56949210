namespace Dratalin.HMI
{
	/// <summary>
	/// The number of digits of a LedDisplay. Cast to int, each value is the digit count with the
	/// sign digit included, so ThreeAndHalf has four digits: a sign or blank and three figures.
	/// </summary>
	public enum Resolution
	{
		ThreeAndHalf = 4,
		FourAndHalf = 5,
		FiveAndHalf = 6,
		SixAndHalf = 7,
		SevenAndHalf = 8,
	}
}
