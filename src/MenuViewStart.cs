/*
 * Start menu view. InitView shows the background texture stored in Master.LoadingTexture if one
 * exists, or else turns on the in-game screen blur. StartLevel begins the mission a single time.
 */
using UnityEngine;

public class MenuViewStart : MenuView
{
	
	private void Start()
	{
	}

	public override void InitView()
	{
		base.InitView();
		if (Master.LoadingTexture != null)
		{
			this.Background.mainTexture = Master.LoadingTexture;
		}
		else
		{
			this.Background.GetComponent<ScreenBlurInGame>().enabled = true;
		}
	}

	
	/// <summary>
	/// Stores the current background so that a later InitView reuses it instead of blurring again.
	/// </summary>
	private void endblur()
	{
		Master.LoadingTexture = this.Background.mainTexture;
	}

	
	public void StartLevel()
	{
		// Started once: a second press does not start the mission again.
		if (!this.started)
		{
			this.started = true;
			InputManager.ActiveInputManager.SetCalibration();
			Level.ActiveLevel.StartMission();
			InputManager.ActiveInputManager.SetResumed();
		}
	}

	public UITexture Background;

	public GameObject Settings;

	public UISlider SldControls;

	public UISlider SldMode;

	public UILabel LblDescription;

	public UILabel LblText;

	public UILabel LblText1;

	public UILabel LblText2;

	public UISprite SprMeteo;

	private bool started;
}
