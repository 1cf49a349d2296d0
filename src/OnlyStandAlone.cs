/*
 * Destroys its own GameObject on Awake unless Master.InputKeyboard is set.
 */
using UnityEngine;

public class OnlyStandAlone : MonoBehaviour {
	private void Awake () {

		if (!Master.InputKeyboard) Destroy (gameObject);
	}
	
}
