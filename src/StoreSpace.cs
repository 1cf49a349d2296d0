/*
 * Sets a localized title and a tab tint. The index must fall within colors, which holds three
 * entries by default.
 */
using UnityEngine;


public class StoreSpace : MonoBehaviour
{
	
	public void LoadItem(string ID, int index)
	{
		LblTitle.text = Localization.Get(ID);
		tab.color = colors[index];
	}

	public UILabel LblTitle;

	public UIWidget tab;

	public Color[] colors = { Color.yellow, Color.white, Color.green };
}
