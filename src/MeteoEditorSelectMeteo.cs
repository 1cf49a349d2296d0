/*
 * When clicked, asks the assigned meteo editor to select the weather at meteoIndex.
 */
using UnityEngine;

public class MeteoEditorSelectMeteo : MonoBehaviour 
{
	public InGameMeteoEditor MeteoEditor;
	public int meteoIndex;


	public void OnClick()
	{
		MeteoEditor.SelectMeteoIndex(meteoIndex);
	}
}
