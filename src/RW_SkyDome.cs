using UnityEngine;

/// <summary>
/// The dome of the sky around the world. Its camera renders the sky into the skybox cube that the
/// water and the aircraft reflect; that is done again only when the world or the sky changes,
/// rendering it every frame would cost too much.
/// </summary>
public class RW_SkyDome : MonoBehaviour
{
	public static RW_SkyDome instance;

	/// <summary>
	/// Renders the sky for the skybox cube, from the centre of the dome; it is off between
	/// refreshes.
	/// </summary>
	public Camera CubeCamera;

	private const int CubeSize = 128;

	private RenderTexture skyboxCube;

	private void Awake()
	{
		instance = this;
		CubeCamera.enabled = false;
	}

	private void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	public void refreshSkyboxCube()
	{
		if (skyboxCube == null)
		{
			skyboxCube = new RenderTexture(CubeSize, CubeSize, 16);
			skyboxCube.name = "SkyboxCube";
		}

		CubeCamera.transform.position = transform.position;
		CubeCamera.targetTexture = skyboxCube;
		CubeCamera.Render();
		CubeCamera.targetTexture = null;

		Shader.SetGlobalTexture("_SkyboxCube", skyboxCube);
	}
}
