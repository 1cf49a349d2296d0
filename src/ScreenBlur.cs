/*
 * Stores the blurred image of the active level's camera in Master.blurTexture when the blur
 * finishes.
 */
using UnityEngine;

public class ScreenBlur : ScreenBlurBase
{
	protected override void InitCamera()
	{
		this.sourceCamera = Level.ActiveLevel.getActiveCamera();
	}

	protected override void DoAtEnd()
	{
		// The blurred texture is stored before the base class's end step runs.
		Master.blurTexture = this.GetBlurredTexture();
		base.DoAtEnd();
	}
}
