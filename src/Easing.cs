using UnityEngine;

/// <summary>
/// Easing curves on 0..1: EaseIn starts slow (t^n), EaseOut ends slow (1 - (1 - t)^n).
/// </summary>
public static class Easing
{
	public static float EaseIn(float linearStep, EasingType type)
	{
		return Power(linearStep, type);
	}

	public static float EaseOut(float linearStep, EasingType type)
	{
		return 1f - Power(1f - linearStep, type);
	}

	private static float Power(float t, EasingType type)
	{
		switch (type)
		{
			case EasingType.Cubic:
				return t * t * t;

			case EasingType.Quartic:
				return t * t * t * t;

			default:
				return t * t;
		}
	}
}
