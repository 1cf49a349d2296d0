/*
 * Caches the CharacterShadow component of its parent transform when Start runs, so a parent must
 * exist.
 */
using UnityEngine;

[AddComponentMenu("")]
public class CharacterShadowHelper : MonoBehaviour
{
	private CharacterShadow shadow;

	private void Start()
	{
		shadow = (CharacterShadow)transform.parent.GetComponent(typeof(CharacterShadow));
	}

	private void OnPreCull()
	{
	}

	private void OnPostRender()
	{
	}
}
