/*
 * Scrolls a shared water bump map: Awake publishes the texture to all shaders, and Update
 * recomputes four wave offsets each frame and publishes them as one global shader vector.
 */
using System;
using UnityEngine;
public class RW_WaterMove : MonoBehaviour
{
	public Texture WaterBumpMap;
	protected float t;

	public Vector4 waveSpeed = new Vector4(19f, 9f, -16f, -7f);
	public float waveScale = 0.001f;

	private void Awake()
	{
		Shader.SetGlobalTexture("_WaterBumpMap", this.WaterBumpMap);
	}
	
	private void Update()
	{
		this.t += Time.deltaTime;
		Vector4 scales = new Vector4(waveScale, waveScale, waveScale * 0.4f, waveScale * 0.45f);
		// Each offset is speed times scale times elapsed time, wrapped by IEEERemainder into
		// -0.5..0.5; for example, 19 * 0.001 * 10 s gives 0.19.
		Vector4 offset = new Vector4((float)Math.IEEERemainder(this.waveSpeed.x * scales.x * this.t, 1.0), (float)Math.IEEERemainder(this.waveSpeed.y * scales.y * this.t, 1.0), (float)Math.IEEERemainder(this.waveSpeed.z * scales.z * this.t, 1.0), (float)Math.IEEERemainder(this.waveSpeed.w * scales.w * this.t, 1.0));
		Shader.SetGlobalVector("_WaveOffset", offset);
	}
}
