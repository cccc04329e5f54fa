/*
 * Moves an object straight at speed 18 toward a point given by Send, held at height 2.5, and
 * destroys it once its squared distance is at most 10.
 */
using UnityEngine;

public class MarchingProjectorAction : MonoBehaviour {

	private Vector3 velocity;
	private Vector3 targetPosition;
	private float speed = 18;
	public void Send(Vector3 _targetPosition){
		
		targetPosition = new Vector3 (_targetPosition.x, 2.5f, _targetPosition.z);
	}

	Vector3 Seek(){
		Vector3 toTarget = targetPosition - transform.position;
		Vector3 desired = toTarget.normalized * speed;
		// Adding this to velocity sets velocity to the desired vector exactly, so there is no
		// easing.
		return desired - velocity;
	}
	// Update is called once per frame
	void Update () {
		Vector3 distanceVec = transform.position - targetPosition;
		float distance = distanceVec.sqrMagnitude;
		if (distance > 10) {
			transform.LookAt (targetPosition);
			velocity += Seek ();
			transform.position = transform.position + velocity * Time.deltaTime;
		} else {
			Destroy (this.gameObject);
		}
	}
}
