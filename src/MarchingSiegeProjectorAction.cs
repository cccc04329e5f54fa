/*
 * Throws an object on a ballistic arc to a ground point. Send fixes a horizontal speed of 20 and
 * the flight time; Update then applies gravity of 10 and spawns a shitou_baozha effect when time
 * runs out or the object drops below ground.
 */
using UnityEngine;

public class MarchingSiegeProjectorAction : MonoBehaviour {

	private const float speed = 20;
	private const float g = 10;
	private Vector3 targetPosition;
	private Vector3 upVelocity;
	private Vector3 velocity;

	private float timeLast;

	public void Send(Vector3 _targetPosition){

		targetPosition = new Vector3 (_targetPosition.x, 0, _targetPosition.z);
		Vector3 layVec = targetPosition - new Vector3 (transform.position.x, 0, transform.position.z);
		velocity = layVec.normalized * speed;
		timeLast = layVec.magnitude / velocity.magnitude;

		//匀加速下g为负数
		float up = g * timeLast / 2 - transform.position.y / timeLast;
		LogUtils.D (timeLast);
		LogUtils.D (up);
		upVelocity = new Vector3 (0, up, 0);
	}


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		timeLast -= Time.deltaTime;
		if (timeLast < 0 || transform.position.y < 0) {
			_explode ();
			Destroy (this.gameObject);
			return;
		}
		upVelocity -= new Vector3 (0, g, 0) * Time.deltaTime;
		Vector3 t = velocity + upVelocity;
		transform.forward = t;
		transform.position = transform.position + t * Time.deltaTime;
	}


	void _explode(){
		GameObject boom = GameObject.Instantiate (Resources.Load<GameObject> ("Prefabs/Soldiers/Projectors/shitou_baozha"));
		boom.transform.position = new Vector3 (transform.position.x, 0.1f, transform.position.z);
		Destroy (boom, 3);
	}
}
