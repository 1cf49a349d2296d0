/*
 * Each physics step, keeps only the parent's heading, levelling pitch and roll to zero.
 */
using UnityEngine;

public class ArtificialHorizontF18 : MonoBehaviour {

	private void FixedUpdate() {
		transform.eulerAngles = new Vector3(0f, transform.parent.eulerAngles.y, 0f);
	}	
}
