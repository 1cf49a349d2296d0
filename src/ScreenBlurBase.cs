using System.Collections;
using UnityEngine;

/// <summary>
/// Blurs what a camera shows into a texture, once each time it is enabled: at the end of the
/// frame the source camera (chosen by InitCamera) renders at a fraction of the screen size, the
/// picture is read back and blurred, the camera is put back (UnsetCamera) and DoAtEnd shows the
/// result on this object's UITexture and sends "endblur" up the hierarchy.
/// </summary>
public class ScreenBlurBase : MonoBehaviour
{
	protected Camera sourceCamera;

	// The view is read at a quarter of the screen size, then box-blurred a few times.
	private const int DownSample = 4;
	private const int BlurRadius = 2;
	private const int BlurIterations = 3;

	private Texture2D blurredTexture;

	protected virtual void OnEnable()
	{
		StartCoroutine(Blur());
	}

	private IEnumerator Blur()
	{
		// The frame must be complete before the camera renders it again.
		yield return new WaitForEndOfFrame();

		InitCamera();

		int width = Mathf.Max(1, Screen.width / DownSample);
		int height = Mathf.Max(1, Screen.height / DownSample);

		RenderTexture renderTexture = RenderTexture.GetTemporary(width, height, 16);
		RenderTexture previousTarget = sourceCamera.targetTexture;
		sourceCamera.targetTexture = renderTexture;
		sourceCamera.Render();
		sourceCamera.targetTexture = previousTarget;

		RenderTexture previousActive = RenderTexture.active;
		RenderTexture.active = renderTexture;
		blurredTexture = new Texture2D(width, height, TextureFormat.RGB24, false);
		blurredTexture.name = "Blur";
		blurredTexture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		RenderTexture.active = previousActive;
		RenderTexture.ReleaseTemporary(renderTexture);

		UnsetCamera();

		Color[] pixels = blurredTexture.GetPixels();
		for (int i = 0; i < BlurIterations; i++)
		{
			pixels = BoxBlur(pixels, width, height, 1, 0);
			pixels = BoxBlur(pixels, width, height, 0, 1);
		}
		blurredTexture.SetPixels(pixels);
		blurredTexture.Apply();

		DoAtEnd();
	}

	/// <summary>
	/// One pass of the blur along a direction (1,0 across, 0,1 down): each pixel becomes the mean
	/// of the pixels within BlurRadius of it, the edge pixels standing in for those beyond.
	/// </summary>
	private static Color[] BoxBlur(Color[] source, int width, int height, int stepX, int stepY)
	{
		Color[] result = new Color[source.Length];
		for (int y = 0; y < height; y++)
		{
			for (int x = 0; x < width; x++)
			{
				Color sum = Color.clear;
				for (int k = -BlurRadius; k <= BlurRadius; k++)
				{
					int sx = Mathf.Clamp(x + k * stepX, 0, width - 1);
					int sy = Mathf.Clamp(y + k * stepY, 0, height - 1);
					sum += source[sy * width + sx];
				}
				result[y * width + x] = sum / (BlurRadius * 2 + 1);
			}
		}
		return result;
	}

	/// <summary>
	/// Chooses sourceCamera and readies it for the blur.
	/// </summary>
	protected virtual void InitCamera()
	{
	}

	/// <summary>
	/// Puts back what InitCamera changed on the camera.
	/// </summary>
	protected virtual void UnsetCamera()
	{
	}

	/// <summary>
	/// Shows the blurred picture on this object's texture, tells the objects above ("endblur")
	/// and stops until enabled again.
	/// </summary>
	protected virtual void DoAtEnd()
	{
		UITexture texture = GetComponent<UITexture>();
		if (texture != null)
		{
			texture.mainTexture = blurredTexture;
		}
		SendMessageUpwards("endblur", null, SendMessageOptions.DontRequireReceiver);
		enabled = false;
	}

	public Texture GetBlurredTexture()
	{
		return blurredTexture;
	}
}
