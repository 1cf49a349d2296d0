using System.Collections;
using UnityEngine;

/// <summary>
/// Writes a text into its UILabel, at once or typed a character at a time.
/// </summary>
[RequireComponent(typeof(UILabel))]
public class UILabelWriter : MonoBehaviour {

	public float charDelay = 0.03f;

	public void setText(string text, bool animated) {
		UILabel label = GetComponent<UILabel>();
		StopAllCoroutines();
		if (animated && gameObject.activeInHierarchy) StartCoroutine(Write(label, text ?? string.Empty));
		else label.text = text;
	}

	IEnumerator Write(UILabel label, string text) {
		for (int i = 1; i <= text.Length; i++) {
			label.text = text.Substring(0, i);
			yield return new WaitForSeconds(charDelay);
		}
	}
}
