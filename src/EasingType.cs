/// <summary>
/// Power of the easing curve: t², t³ or t⁴.
/// </summary>
public enum EasingType
{
	Quadratic,
	Cubic,
	Quartic
}
