/*
 * Saves each direct child's local position and rotation on Awake so Reset can reassemble the
 * broken pieces, clear and stop their particle effects and hand the Rigidbodies back to physics.
 * OffRigidBody makes those bodies kinematic and non-colliding. Reset needs Awake to have run and
 * expects the same child count.
 */
using UnityEngine;

public class AircraftBrokeManager : MonoBehaviour {

	Vector3[] positions;
	Vector3[] rotations;
	Rigidbody[] rigids;
	bool awaked = false;
		
	void Awake () {
		awaked = true;
		positions = new Vector3[transform.childCount];
		rotations = new Vector3[transform.childCount];
		// Also picks up a Rigidbody on this object itself, not only those on its children.
		rigids = transform.GetComponentsInChildren<Rigidbody>();
		for (int ii =0; ii< transform.childCount; ii++){
			Transform child = transform.GetChild(ii);
			positions[ii] = child.localPosition;
			rotations[ii] = child.localEulerAngles;
		}

	}

	public void OffRigidBody(){
		if (rigids==null) return;
		foreach (Rigidbody body in rigids){
			body.isKinematic=true;
			body.detectCollisions = false;
		}
	}

	public void Reset(){
		if (!awaked) return;
		for (int ii =0; ii< transform.childCount; ii++){
			Transform child = transform.GetChild(ii);
			child.localPosition = positions[ii];
			child.localEulerAngles = rotations[ii];

			Transform emitter = child.Find("emitter");
			if (emitter!=null){
				emitter.GetComponent<ParticleSystem>().Clear(true);
				emitter.GetComponent<ParticleSystem>().Stop();
			}
			if (child.GetComponent<ParticleSystem>()){
				child.GetComponent<ParticleSystem>().Clear(true);
				child.GetComponent<ParticleSystem>().Stop();
			}

		}
		foreach (Rigidbody body in rigids){
			body.isKinematic=false;
			body.detectCollisions = true;
		}
	}
}
