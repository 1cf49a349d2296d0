/// <summary>
/// Unit conversions to the metric units the flight model uses.
/// </summary>
public static class M
{
	/// <summary>
	/// Knots to metres per second.
	/// </summary>
	public static float kts_ms(float knots)
	{
		return knots * 0.514444f;
	}

	/// <summary>
	/// Feet to metres.
	/// </summary>
	public static float Ft_m(float feet)
	{
		return feet * 0.3048f;
	}
}
