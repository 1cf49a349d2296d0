/*
 * Shows an intro banner whose image and click target can come from the Remote_Banner preference,
 * which RemoteConfig's parser sets whenever the config file has that key. Awake sizes the stretch
 * to the bundled texture. It then either starts loadImage for the remote image or picks a
 * per-market default target. loadImage caches the downloaded image as a PNG under persistent data
 * and reuses it on later runs. View and Choose analytics events carry the name of the texture
 * showing at that moment.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Collections;
using System.Timers;
using UnityEngine;

[RequireComponent(typeof(UITexture), typeof(UIStretch))]
public class RemoteIntroAds : MonoBehaviour
{
	public string DefaultUrlTarget_GOOGLE;
	public string DefaultUrlTarget_IOS;
	public string DefaultUrlTarget_MAC;
	public string DefaultUrlTarget_WINDOWS_STORE;
	public string DefaultUrlTarget_STEAM;
	public string DefaultUrlTarget_DEFAULT;
	
	protected string urlTarget = String.Empty;

	void Awake()
	{
		// Uses the bundled texture's size until a remote image replaces it.
		gameObject.GetComponent<UIStretch>().initialSize = new Vector2(gameObject.GetComponent<UITexture>().mainTexture.width,gameObject.GetComponent<UITexture>().mainTexture.height);

		// url salvato precedentemente
		string urlPrevious = PlayerPrefs.GetString("Remote_Banner",string.Empty);
		
		Debug.Log(urlPrevious);
		
		if (!string.IsNullOrEmpty(urlPrevious))
		{
			try
			{
				// The expected form is target;imageUrl, so "a;b" gives target a and image b. A
				// value without ';' throws on data[1] and falls back to the default target.
				string[] data = urlPrevious.Split(';');

				urlTarget = data[0];
				
				StartCoroutine(loadImage(data[1]));
			}
			catch (Exception e)
			{
				SetDefaultUrlTarget();
				
				Debug.Log(e);
				RAnalytics.DesignEvents("BANNERONE","View",gameObject.GetComponent<UITexture>().mainTexture.name,null,null);
			}
		}
		else
		{
			SetDefaultUrlTarget();
			RAnalytics.DesignEvents("BANNERONE","View",gameObject.GetComponent<UITexture>().mainTexture.name,null,null);
		}
	}
	
	void SetDefaultUrlTarget()
	{
		switch (Master.Market)
		{
			case eMarket.APPLE: urlTarget = DefaultUrlTarget_IOS; break;
			case eMarket.MAC: urlTarget = DefaultUrlTarget_MAC; break;
			case eMarket.WIN: urlTarget = DefaultUrlTarget_WINDOWS_STORE; break;
			default: urlTarget = DefaultUrlTarget_GOOGLE; break;
		}
		
		// Markets not listed above use the Google field. An empty choice falls back to the default
		// field.
		if (string.IsNullOrEmpty(urlTarget)) urlTarget = DefaultUrlTarget_DEFAULT;
	}

	public void OpenUrl()
	{
		Debug.Log("Open URL:" + urlTarget);
		
		enabled = false;
		
		Application.OpenURL(urlTarget);
		RAnalytics.DesignEvents("BANNERONE","Choose",gameObject.GetComponent<UITexture>().mainTexture.name,null,null);
	}

	IEnumerator loadImage(string imageUrl)
	{
		// Takes the text from the last '/' onward, so image URLs with the same final segment share
		// one cache file.
		string filetitle = imageUrl.Substring(imageUrl.LastIndexOf("/"));
		
		Debug.Log(filetitle);
		
		if ( !string.IsNullOrEmpty(filetitle) )
		{
			string filename = string.Format("{0}/{1}.png",Application.persistentDataPath,filetitle);
			
			// The first run downloads, shows and caches the image. Later runs read the cached PNG
			// through a file URL instead of the network.
			if( !IOAccess.FileExists(filename) )
			{
				Debug.Log("save");
				
				WWW www = new WWW(imageUrl);
				yield return www;
				
				if( string.IsNullOrEmpty(www.error) )
				{
					Texture2D tex = www.texture;
					
					gameObject.GetComponent<UITexture>().mainTexture = tex;
					gameObject.GetComponent<UIStretch>().initialSize = new Vector2(tex.width,tex.height);
					var bytes = tex.EncodeToPNG();
					
					IOAccess.WriteAllBytes(filename,bytes);
				}
			}
			else
			{
				Debug.Log("load");
				
				WWW www = new WWW("file:///"+filename);
				
				yield return www;
				
				if( string.IsNullOrEmpty(www.error) )
				{
					Texture2D tex = www.texture;
					Debug.LogFormat("Load Texture w:{0} h:{1}",tex.width,tex.height);
					gameObject.GetComponent<UITexture>().mainTexture = tex;
					gameObject.GetComponent<UIStretch>().initialSize = new Vector2(tex.width,tex.height);
				}
			}
			
		}
		// Logged after either path, with whichever texture is showing: the bundled one if loading
		// failed.
		RAnalytics.DesignEvents("BANNERONE","View",gameObject.GetComponent<UITexture>().mainTexture.name,null,null);
	}
    
}
