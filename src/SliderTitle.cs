using UnityEngine;

public class SliderTitle : MonoBehaviour {
	private float factor;
	UIAnchor anchor;

	// Use this for initialization
	void Start () {
		anchor = GetComponent<UIAnchor> ();
		// Aspect ratio is captured once and is not refreshed if the screen resizes.
		factor = (float)Screen.width / (float)Screen.height;
	}
	
	// Update is called once per frame
	void Update () {
		// With factor 1.5, parent x = 0 gives an offset of 500.
		anchor.relativePixelOffset = new Vector2 (Mathf.Clamp((transform.parent.position.x+factor)/(factor*2)*1000f,-1000f,1000f),anchor.relativePixelOffset.y);
	}
}
