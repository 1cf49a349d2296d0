using UnityEngine;

/// <summary>
/// The engines of an aircraft, from left to right, and the thrust they give together.
/// </summary>
public class EnginesManager : MonoBehaviour
{
	/// <summary>
	/// The engines' thrust of one step: overall and per side (0..1 of the full power), the right
	/// minus the left (which yaws the aircraft toward the weaker side), how many are running, and
	/// the sound they make together.
	/// </summary>
	public class EnginePowerResult
	{
		public float powerFactor;
		public float powerLeft;
		public float powerRight;
		public float powerBalance;
		public int numberOfEnginesWorking;
		public Engine.EngineNoiseData noiseData;
	}

	public Engine[] engines;

	private float averagePowerRequested = 0f;

	public Engine this[int index]
	{
		get { return engines[index]; }
	}

	/// <summary>
	/// sx and dx are the outer engines, m1 to m4 the engines by number.
	/// </summary>
	public Engine this[EngineType type]
	{
		get
		{
			switch (type)
			{
				case EngineType.sx:
					return engines[0];

				case EngineType.dx:
					return engines[engines.Length - 1];

				default:
					return engines[(int)type - (int)EngineType.m1];
			}
		}
	}

	private void Awake()
	{
		// Without engines of its own the aircraft has four.
		if (engines == null || engines.Length == 0)
		{
			engines = new Engine[4];

			for (int i = 0; i < engines.Length; i++)
			{
				GameObject go = new GameObject("Engine" + (i + 1));
				go.transform.parent = transform;
				go.transform.localPosition = Vector3.zero;
				engines[i] = go.AddComponent<Engine>();
			}
		}
	}

	public EnginePowerResult getPowerFactor()
	{
		EnginePowerResult result = new EnginePowerResult();

		int left = 0;
		int right = 0;
		float volume = 0f;

		foreach (Engine engine in engines)
		{
			float output = engine.Output;
			Engine.EngineNoiseData noise = engine.Noise;

			result.powerFactor += output;

			if (engine.isLeft())
			{
				result.powerLeft += output;
				left++;
			}
			else
			{
				result.powerRight += output;
				right++;
			}

			if (engine.Working)
				result.numberOfEnginesWorking++;

			// The loudest engine sets the pitch; the sound leans toward the louder side.
			result.noiseData.pitch = Mathf.Max(result.noiseData.pitch, noise.pitch);
			result.noiseData.pan += noise.pan * noise.volume;
			volume += noise.volume;
		}

		result.powerFactor /= Mathf.Max(1, engines.Length);
		result.powerLeft /= Mathf.Max(1, left);
		result.powerRight /= Mathf.Max(1, right);
		result.powerBalance = result.powerRight - result.powerLeft;

		result.noiseData.volume = Mathf.Clamp01(volume / Mathf.Max(1, engines.Length));
		result.noiseData.pan = volume > 0f ? result.noiseData.pan / volume : 0f;

		return result;
	}

	/// <summary>
	/// The sound in the replay, from the recorded power.
	/// </summary>
	public Engine.EngineNoiseData getReplayNoiseData()
	{
		Engine.EngineNoiseData noise = new Engine.EngineNoiseData();
		noise.pitch = 0.25f + 0.75f * averagePowerRequested;
		noise.volume = Mathf.Clamp01(0.45f + averagePowerRequested);
		noise.pan = 0f;
		return noise;
	}

	public void setAveragePowerRequested(float power)
	{
		averagePowerRequested = power;
	}
}
