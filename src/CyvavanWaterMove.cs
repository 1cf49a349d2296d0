/*
 * Scrolls the water material's two wave layers and its large-scale water map so the water follows
 * the active aircraft. In live play, FixedUpdate works out the aircraft's velocity from how far it
 * moved in each physics step. During replay FixedUpdate does nothing, and ReplayUpdate gets the
 * velocity and step time from its caller. Both paths run the same math on the shared offset4
 * accumulator, so scrolling carries on without a jump when switching between them. Each step
 * writes the wrapped wave offsets, two wave matrices and the water map scale and offset to the
 * material.
 */
using UnityEngine;
 
[ExecuteInEditMode]
public class CyvavanWaterMove : MonoBehaviour
{
    /// <summary>
    /// This is the renderer's sharedMaterial, so every value set here changes the material for all
    /// renderers that use it, not just this one.
    /// </summary>
    Material mat;
    float waveScale;
    /// <summary>
    /// Base scroll rate for each offset component: x = 4 with a 0.02 s step subtracts 4 * 0.02 /
    /// 500 = 0.00016 per step.
    /// </summary>
    Vector4 waveSpeed = new Vector4(4, 2, -4, 3);
    /// <summary>
    /// Unwrapped running offset that keeps growing. It is wrapped to [0,1) only when written, and
    /// both update paths add to it.
    /// </summary>
    Vector4 offset4;
    Vector3 lastPosition = Vector3.zero;
 
    /// <summary>
    /// World distance covered by one repeat of _WaterMap; SetWaterMapSize replaces it.
    /// </summary>
    float waterMapSize = 27000;
 
    void Start()
    {
        mat = GetComponent<Renderer>().sharedMaterial;
        mat.SetVector("WaveSpeed", waveSpeed);
        // Read once here and also used by ReplayUpdate. It must be nonzero, because the wave
        // matrices use its inverse.
        waveScale = mat.GetFloat("_WaveScale");
    }
 
    public void SetWaterMapSize(float newsize)
    {
        // Fetches the material again so the setter works even if it runs before Start.
        mat = GetComponent<Renderer>().sharedMaterial;
        waterMapSize = newsize;
    }
    void FixedUpdate()
    {
		// During replay this step is skipped and ReplayUpdate drives the material.
		if (Master.Replay == false)
		{
			// Inside FixedUpdate, Time.deltaTime returns the fixed step, so this is displacement
			// per second.
			Vector3 velocita = (Level.ActiveLevel.ActiveAircraft.transform.position - lastPosition) / Time.deltaTime;
			lastPosition = Level.ActiveLevel.ActiveAircraft.transform.position;
			float alfaX = 100;
			float alfaZ = 0;
			// Projection magnitudes lose the sign, and the cross products below restore it.
			// Cross(v, back).y equals v.x and Cross(v, right).y equals v.z, so alfaZ ends up as
			// v.x and alfaX as v.z. For example, v = (3, 0, -4) gives alfaZ 3 and alfaX -4.
			alfaX = Vector3.Project(velocita, Vector3.back).magnitude;
			alfaZ = Vector3.Project(velocita, Vector3.right).magnitude;

			Vector3 prod1 = Vector3.Cross(velocita, Vector3.back);
			Vector3 prod2 = Vector3.Cross(velocita, Vector3.right);

			if (prod2.y < 0)
			{
				alfaX = -alfaX;
			}
			if (prod1.y < 0)
			{
				alfaZ = -alfaZ;
			}

			float NuovaVelocita = Time.deltaTime / 500;

			offset4 -= waveSpeed * NuovaVelocita;
			  // Subtracts the aircraft's horizontal velocity, so the waves slide against its
			  // motion: x and z take alfaZ, y and w take alfaX.
			  offset4 -= new Vector4(alfaZ, alfaX, alfaZ, alfaX) * NuovaVelocita;

			  // Mathf.Repeat wraps each component into [0,1), for example -0.3 becomes 0.7.
			  Vector4 offset = new Vector4(Mathf.Repeat(offset4.x, 1), Mathf.Repeat(offset4.y, 1),
								 Mathf.Repeat(offset4.z, 1), Mathf.Repeat(offset4.w, 1));
			  mat.SetVector("_WaveOffset", offset);

			// With the default size, 60000 / 27000 ≈ 2.22 texture repeats.
			float scale = 60000 / waterMapSize;
			//calculate the offset so that texture is centered around origin, and scroll it according to player movement
			
				mat.SetTextureScale("_WaterMap", new Vector2(scale, scale));
				// (1 - scale) / 2 centres the scaled map on the world origin (-0.61 for 2.22).
				// Adding position / waterMapSize then scrolls it, so x = 2700 adds 0.1.
				mat.SetTextureOffset("_WaterMap", new Vector2((1 - scale) / 2 + Level.ActiveLevel.ActiveAircraft.transform.position.x / (waterMapSize), (1 - scale) / 2 + Level.ActiveLevel.ActiveAircraft.transform.position.z / (waterMapSize)));
				Vector3 waveScaleVec = new Vector3(1 / (waveScale), 1 / (waveScale), 1);
				// The first layer moves by offset.xy at 1/waveScale; the second uses offset.zw and
				// 0.45 of that scale.
				Matrix4x4 waveMatrix = Matrix4x4.TRS(new Vector3(offset.x, offset.y, 0), Quaternion.identity, waveScaleVec);
				mat.SetMatrix("_WaveMatrix", waveMatrix);

				waveMatrix = Matrix4x4.TRS(new Vector3(offset.z, offset.w, 0), Quaternion.identity, waveScaleVec * .45f);
				mat.SetMatrix("_WaveMatrix2", waveMatrix);
		}
	}
	/// <summary>
	/// Same math as FixedUpdate, but the velocity and step time come from the replay instead of
	/// being measured.
	/// </summary>
	public void ReplayUpdate(Vector3 velocita, float localDeltaTime)
	{
		mat = GetComponent<Renderer>().sharedMaterial;

		float alfaX = 100;
		float alfaZ = 0;
		alfaX = Vector3.Project(velocita, Vector3.back).magnitude;
		alfaZ = Vector3.Project(velocita, Vector3.right).magnitude;

		Vector3 prod1 = Vector3.Cross(velocita, Vector3.back);
		Vector3 prod2 = Vector3.Cross(velocita, Vector3.right);

		if (prod2.y < 0)
		{
			alfaX = -alfaX;
		}
		if (prod1.y < 0)
		{
			alfaZ = -alfaZ;
		}

		float NuovaVelocita = localDeltaTime / 500;

		offset4 -= waveSpeed * NuovaVelocita;
		offset4 -= new Vector4(alfaZ, alfaX, alfaZ, alfaX) * NuovaVelocita;

		Vector4 offset = new Vector4(Mathf.Repeat(offset4.x, 1), Mathf.Repeat(offset4.y, 1),
						   Mathf.Repeat(offset4.z, 1), Mathf.Repeat(offset4.w, 1));
		mat.SetVector("_WaveOffset", offset);

		float scale = 60000 / waterMapSize;
		//calculate the offset so that texture is centered around origin, and scroll it according to player movement

		mat.SetTextureScale("_WaterMap", new Vector2(scale, scale));
		mat.SetTextureOffset("_WaterMap", new Vector2((1 - scale) / 2 + Level.ActiveLevel.ActiveAircraft.transform.position.x / (waterMapSize), (1 - scale) / 2 + Level.ActiveLevel.ActiveAircraft.transform.position.z / (waterMapSize)));
		Vector3 waveScaleVec = new Vector3(1 / (waveScale), 1 / (waveScale), 1);
		Matrix4x4 waveMatrix = Matrix4x4.TRS(new Vector3(offset.x, offset.y, 0), Quaternion.identity, waveScaleVec);
		mat.SetMatrix("_WaveMatrix", waveMatrix);

		waveMatrix = Matrix4x4.TRS(new Vector3(offset.z, offset.w, 0), Quaternion.identity, waveScaleVec * .45f);
		mat.SetMatrix("_WaveMatrix2", waveMatrix);
	}
}
