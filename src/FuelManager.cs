using UnityEngine;

/// <summary>
/// The two wing tanks, each from 0 (empty) to 1 (full). The engines of each wing burn their own
/// tank with their thrust; a damaged tank leaks; fuel can be moved across or dumped overboard.
/// Tanks differing by more than 0.05 are out of balance.
/// </summary>
public class FuelManager : MonoBehaviour
{
	public enum TankPosition
	{
		Left,
		Right
	}

	public float leftQuantity = 1f;
	public float rightQuantity = 1f;

	public DefuelEffect leftDefuel;
	public DefuelEffect rightDefuel;

	public AudioSource fuelMoveAudio;

	// Per second: a full tank lasts an hour at full power; a leak empties it in ten minutes; a
	// transfer moves and a dump empties a full tank in a minute.
	private const float consumption = 1f / 3600f;
	private const float leak = 1f / 600f;
	private const float moveRate = 1f / 60f;
	private const float defuelRate = 1f / 60f;

	private AircraftBase aircraft;

	private void Awake()
	{
		aircraft = GetComponentInParent<AircraftBase>();
	}

	public bool isAsyState
	{
		get { return Mathf.Abs(leftQuantity - rightQuantity) > 0.05f; }
	}

	/// <summary>
	/// Burns the fuel of one step and loses what leaks.
	/// </summary>
	public void Consume(EnginesManager.EnginePowerResult power)
	{
		leftQuantity -= consumption * power.powerLeft * Time.deltaTime;
		rightQuantity -= consumption * power.powerRight * Time.deltaTime;

		if (aircraft.damageManager.leftTank.isCurrentyDamaged)
			leftQuantity -= leak * Time.deltaTime;

		if (aircraft.damageManager.rightTank.isCurrentyDamaged)
			rightQuantity -= leak * Time.deltaTime;

		leftQuantity = Mathf.Max(0f, leftQuantity);
		rightQuantity = Mathf.Max(0f, rightQuantity);
	}

	/// <summary>
	/// Moves fuel across: positive from left to right, negative back; the pump sounds while it
	/// moves.
	/// </summary>
	public void FuelMove(float value)
	{
		float amount = Mathf.Clamp(value, -1f, 1f) * moveRate * Time.deltaTime;

		if (amount > 0f)
			amount = Mathf.Min(amount, leftQuantity, 1f - rightQuantity);
		else
			amount = -Mathf.Min(-amount, rightQuantity, 1f - leftQuantity);

		leftQuantity -= amount;
		rightQuantity += amount;

		bool moving = amount != 0f;

		if (moving && !fuelMoveAudio.isPlaying)
			fuelMoveAudio.Play();

		if (!moving && fuelMoveAudio.isPlaying)
			fuelMoveAudio.Stop();
	}

	/// <summary>
	/// Dumps fuel from the tanks asked, as fast as the dump has opened.
	/// </summary>
	public void Defuel(bool left, bool right)
	{
		if (left && leftQuantity > 0f)
			leftQuantity = Mathf.Max(0f, leftQuantity - defuelRate * leftDefuel.Defuel() * Time.deltaTime);

		if (right && rightQuantity > 0f)
			rightQuantity = Mathf.Max(0f, rightQuantity - defuelRate * rightDefuel.Defuel() * Time.deltaTime);
	}

	/// <summary>
	/// Both tanks together, 0..1.
	/// </summary>
	public float getTankRatio()
	{
		return (leftQuantity + rightQuantity) / 2f;
	}

	public float getTankRatio(TankPosition tankPosition)
	{
		return tankPosition == TankPosition.Left ? leftQuantity : rightQuantity;
	}
}
