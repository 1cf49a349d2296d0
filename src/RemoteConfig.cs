/*
 * Runs the launch scene's startup chain. It may download a per-market text config and copy its
 * key=value lines into PlayerPrefs. Next it shows a privacy notice if a newer version must be
 * accepted, then an update popup if the required version is newer, and finally loads the intro
 * scene. Start either downloads or skips. DownloadRemoteConfig ends by calling CheckPrivacyUpdate.
 * The notice waits for AcceptPrivacy, and the update popup waits for UpdateNow or Close.
 * CodicePrivacy carries the shown notice version from CheckPrivacyUpdate to AcceptPrivacy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RemoteConfig : MonoBehaviour
{
	/// <summary>
	/// Hours between config downloads. A value of 0 forces a download on every start.
	/// </summary>
	public float CheckHoursInterval = 24;

	public GameObject goAcceptButton;
	public GameObject goPrivacyText;
	public GameObject goLogo;
	public GameObject goLinkButton;

	public UILabel titleLabel;
	public UILabel linkLabel;
	public UILabel acceptLabel;
	
	public bool ResetPrivacyPlaypref = false;

	public GameObject UpdatePopup;
	public GameObject UpdateLaterButton;

	/// <summary>
	/// Seconds the download may take, measured as summed frame times.
	/// </summary>
	const float timeout = 5f;

	string CodicePrivacy = String.Empty;

	public string ConfigUrlPrefix = "https://config.example/el";

	// Use this for initialization
	void Start()
	{
		if (goPrivacyText != null) goPrivacyText.SetActive(false);
		if (goAcceptButton != null) goAcceptButton.SetActive(false);
		if (goLogo != null) goLogo.SetActive(true);
		if (goLinkButton != null) goLinkButton.SetActive(false);
		
		// Clearing the accepted version makes any notice flagged YES show again.
		if (ResetPrivacyPlaypref) PlayerPrefs.SetString("PRIVACY_VER",String.Empty);

		// codice versione privacy precedentemente accettata
		CodicePrivacy = PlayerPrefs.GetString("PRIVACY_VER",String.Empty);

        // The stored tick count defaults to 0, which is year 1, so a first run always downloads.
        // After that, with 24 hours, the config is fetched again only once 24 hours have passed
        // since the last attempt. A download also needs some network reachability.
        Debug.LogFormat("RC Application.internetReachability: {0}",Application.internetReachability);
		
		// Leggo data ultimo download
		bool checkPrefixTime = CheckHoursInterval == 0 ? true: ( DateTime.Now > new DateTime(long.Parse(PlayerPrefs.GetString("LastDownloadConfig","0"))).AddHours((double)CheckHoursInterval) );
		// Tento il download del file di config
        if ((Application.internetReachability != NetworkReachability.NotReachable) && checkPrefixTime)
			StartCoroutine(DownloadRemoteConfig());
		else
			CheckPrivacyUpdate();
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}

	IEnumerator DownloadRemoteConfig()
	{
		Debug.LogFormat("RC _________________________________");
		Debug.LogFormat("RC start at {0}",Time.time);

		// Stamped before the request, so a failed or timed-out attempt also waits out the
		// interval.
		PlayerPrefs.SetString("LastDownloadConfig",DateTime.Now.Ticks.ToString());

		string cfg_url = string.Empty;

		if (Master.LiteVersion)
		{
			// Example: market APPLE gives prefix/cfg_apple.txt for lite and
			// prefix/cfg_pro_apple.txt for pro.
			cfg_url = string.Format("{0}/cfg_{1}.txt",ConfigUrlPrefix,Master.Market.ToString().ToLower());
		}
		else
		{
			cfg_url = string.Format("{0}/cfg_pro_{1}.txt",ConfigUrlPrefix,Master.Market.ToString().ToLower());
		}
		
		Debug.Log(cfg_url);

		WWW w = new WWW(cfg_url);
		
		// Aspetto il download per timeout secondi
		float duration = 0;
		// Polls once per frame until the download is done, an error arrives, or 5 seconds of frame
		// time pass.
		while(!w.isDone && duration < timeout && w.error==null) {
			duration += Time.deltaTime;
			yield return 0;
		}
		
		Debug.LogFormat("RC w.isDone {0}",w.isDone);
		Debug.LogFormat("RC duration {0}",duration);
		Debug.LogFormat("RC w.error {0}",w.error);

		// download riuscito
		if (duration<timeout)
		{
			if( string.IsNullOrEmpty(w.error) )
			{
				string configFile = w.text;
				
				Debug.Log("REMOTE CONFIG: " + w.text);
				
				if (!string.IsNullOrEmpty(configFile))
				{
					try
					{
						// parserizzo il file
						string[] lines = configFile.Split('\n', '\r');
						
						foreach (string item in lines)
						{
							if (item.Contains("="))
							{
								// The key is the text before the first '=' and the value is
								// everything after it, so "A=b=c" stores key A with value b=c. Any
								// key is accepted, so the file can set any preference read below.
								PlayerPrefs.SetString(item.Split('=')[0],item.Substring(item.IndexOf('=')+1));
								Debug.LogFormat("RC line {0}",item);

							}
						}

						Debug.Log("RC updated");
						RAnalytics.DesignEvents("REMOTECONFIG","Updated",null,null,null);
					}
					catch (Exception ex)
					{
						Debug.Log("RC parsing error " + ex);
						RAnalytics.DesignEvents("REMOTECONFIG","ParsingError",null,null,null);							
					}
				}
				else
				{
					Debug.Log("RC empty");
					RAnalytics.DesignEvents("REMOTECONFIG","Empty",null,null,null);
				}
			}
			else
			{
				Debug.Log("RC download error " + w.error);
				RAnalytics.DesignEvents("REMOTECONFIG","DownloadError",null,null,null);
			}
		}
		else
		{
			Debug.Log("RC timout");
			RAnalytics.DesignEvents("REMOTECONFIG","Timeout",null,null,null);
		}
		
		Debug.LogFormat("RC end at {0}",Time.time);
		Debug.LogFormat("RC _________________________________");

		// Runs after every outcome, so a failed download falls back to the previously stored
		// values.
		CheckPrivacyUpdate();
	}

	void CheckPrivacyUpdate()
	{
		// letto eventuale nuova config privacy dal file
		string privacykey = PlayerPrefs.GetString("PRIVACY_SHOW","NO");
		// Only the exact string YES shows the notice. A missing key reads as NO.
		bool showNew = privacykey.Equals("YES");
		
		// letto codice versione privacy
		string privacyVer = PlayerPrefs.GetString("PRIVACY_REMOTE_VER",string.Empty);

		// The notice is shown only when it is flagged and the accepted version is empty or
		// different. Accepted 2 with remote 3 shows it; accepted 3 with remote 3 does not.
		if (!showNew || (CodicePrivacy!=string.Empty && CodicePrivacy == privacyVer) )
		{
			// non devo mostrare oppure ho già accettato quella versione -> CONTINUA
			CheckAppUpdate();
		}
		else
		{
			// m'han detto di mostrare e non ho ancora accettato quella versione -> MOSTRO POPUP
			CodicePrivacy = privacyVer;

			// CodicePrivacy now holds the remote version, so AcceptPrivacy stores what was shown.
			UILabel txtLabel = goPrivacyText.GetComponent<UILabel>();
			
			string lang = "EN";

			// Maps the game language to the suffix of the remote text keys; for example, italian
			// reads PRIVACY_TITLE_IT. Any unlisted language uses EN.
			switch(Master.CurrentLanguage)
			{
			case "english":
				lang = "EN";
				break;
			case "italian":
				lang = "IT";
				break;
			case "french":
				lang = "FR";
				break;
			case "german":
				lang = "DE";
				break;
			case "spanish":
				lang = "ES";
				break;
			case "chinese":
				lang = "ZH";
				break;
			case "russian":
				lang = "RU";
				break;
			case "japanese":
				lang = "JP";
				break;
			case "korean":
				lang = "KR";
				break;
			case "portuguese":
				lang = "PT";
				break;
			default:
				lang = "EN";
				break;
			}

			// Missing keys leave the labels empty.
			titleLabel.text = PlayerPrefs.GetString("PRIVACY_TITLE_"+lang,string.Empty);
			txtLabel.text = PlayerPrefs.GetString("PRIVACY_TEXT_"+lang,string.Empty);
			linkLabel.text = PlayerPrefs.GetString("PRIVACY_LINK_LABEL_"+lang,string.Empty);
			acceptLabel.text = PlayerPrefs.GetString("PRIVACY_ACCEPT_LABEL_"+lang,string.Empty);
			
			if (goPrivacyText != null) goPrivacyText.SetActive(true);
			if (goAcceptButton != null) goAcceptButton.SetActive(true);
			if (goLogo != null) goLogo.SetActive(false);
			if (goLinkButton != null) goLinkButton.SetActive(true);
		}
	}

	void CheckAppUpdate()
	{
		// Defaults to the running version, so without a REQUIRED_VERSION key the popup cannot
		// appear.
		string requiredVersion = PlayerPrefs.GetString("REQUIRED_VERSION",DynamicBuildCode.VersionCode);
		string mandatoryUpdate = PlayerPrefs.GetString("REQUIRED_VERSION_MANDATORY","NO");
		bool mandatoryUpdateBool = mandatoryUpdate.Equals("YES");

		int mustHaveVersion  = DynamicBuildCode.VersionToNumber(requiredVersion);
		int currentVersion  = DynamicBuildCode.VersionToNumber(DynamicBuildCode.VersionCode);

		Debug.LogFormat("VERSION STATE, Current={0}({1}) Required={2}({3}) Mandatory={4}",DynamicBuildCode.VersionCode,currentVersion,requiredVersion,mustHaveVersion,mandatoryUpdate);

		// Only a strictly higher required number shows the popup. An equal or lower number goes
		// straight to the intro.
		if (mustHaveVersion > currentVersion) 
		{
			ShowAppUpdatePopup(mandatoryUpdateBool);
		}
		else
		{
			LoadIntroScene();
		}
	}

	void ShowAppUpdatePopup(bool mandatoryUpdate)
	{
		RAnalytics.DesignEvents("POPUPUPDATE","View",null,null,null);

		UpdatePopup.SetActive(true);
		// A mandatory update hides the Later button, leaving only UpdateNow.
		UpdateLaterButton.SetActive(!mandatoryUpdate);
	}
	
	void LoadIntroScene()
	{
		if (QualitySet.forceMemoryRelease) Resources.UnloadUnusedAssets();

		SceneManager.LoadScene("intro");
	}

	public void GoToPrivacyLink()
	{
		string targetUrl = PlayerPrefs.GetString("PRIVACY_LINK","http://privacy.example/PRIVACY/");
		
		if(!string.IsNullOrEmpty(targetUrl))
			Application.OpenURL(targetUrl);
	}

	/// <summary>
	/// Persists the shown version so the same notice stays hidden on later starts, then continues
	/// to the update check.
	/// </summary>
	public void AcceptPrivacy()
	{
		PlayerPrefs.SetString("PRIVACY_VER",CodicePrivacy);
		CheckAppUpdate();
	}

	public void UpdateNow()
	{
		RAnalytics.DesignEvents("POPUPUPDATE","Ok",null,null,null);

		// Only opens the store page; the popup and this scene stay as they are.
		Application.OpenURL(Master.MarketUrl);
	}

	/// <summary>
	/// Later button: skips the optional update and loads the intro.
	/// </summary>
	public void Close()
	{
		RAnalytics.DesignEvents("POPUPUPDATE","Later",null,null,null);

		LoadIntroScene();
	}
}
