namespace Dratalin.HMI
{
	/// <summary>
	/// The type, if any, of gradient used to paint an area: None fills it with its colour alone,
	/// the others blend from the colour to the gradient colour in their direction.
	/// </summary>
	public enum Gradient
	{
		None,
		Horizontal,
		Vertical,
		ForwardDiagonal,
		BackwardDiagonal,
	}
}
