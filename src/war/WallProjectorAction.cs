/*
 * Flies one wall cannon shell on a gravity arc to a point leading the target group, then explodes,
 * hits nearby members and hands itself back. Send aims and sets the velocities; Update steps the
 * flight and triggers the landing.
 */
namespace war {
using UnityEngine;
using FairyGUI;

public class WallProjectorAction : MonoBehaviour {
	private const float g = 20f;
	private Vector3 targetPosition;
	private Vector3 velocity;
	private Vector3 downVelocity;
	private WallAction sender;
	private GroupAction target;
	private float timeLast;
	private bool attackDone;
	private GameObject explode;
	private GameObject cannonAttack;

	/// <summary>
	/// The explosion effect is made once per shell, stopped, and replayed on each landing.
	/// </summary>
	void Awake() {
		explode = Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/Soldiers/Projectors/shitou_baozha"));
		_playParticle(explode, false);
	} 

	/// <summary>
	/// Flight time t = sqrt(2h / g) from launch height h; h = 10 gives 1 s. The aim point leads the
	/// group by its velocity times t, and speed covers the distance from the shell's ground point
	/// in t, e.g. 30 units at 30 per second.
	/// </summary>
	public void Send(WallAction _sender, GroupAction _target) {
		sender = _sender;
		target = _target;
		if (target != null) {
			if (cannonAttack == null) {
				cannonAttack = Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/Soldiers/Projectors/paoche_atk"));
				cannonAttack.transform.position = transform.position;
				cannonAttack.transform.forward = transform.forward;
			} else {
				cannonAttack.transform.position = transform.position;
				cannonAttack.transform.forward = transform.forward;
				_playParticle(cannonAttack, true);
			}
			attackDone = false;
			timeLast = Mathf.Sqrt(2 * transform.position.y / g);
			targetPosition = target.AnyPosition() + target.AnyVelocity() * timeLast;
			transform.LookAt(targetPosition);
			velocity = Vector3.zero;
			downVelocity = Vector3.zero;
			Vector3 distanceVector = targetPosition - new Vector3(transform.position.x, 0, transform.position.z); 
			float distance = distanceVector.magnitude;
			float speed = distance / timeLast;
			velocity = distanceVector.normalized * speed;
		}
	}

	//投射路线为抛物线
	void Update () {
		if (!attackDone) {
			timeLast -= Time.deltaTime;
			//弹头飞行在地面
			if (timeLast < 0 || transform.position.y < 0) {
				// Returning the shell comes last, since it hands the object back to the pool or
				// destroys it.
				attackDone = true;
				_explode();
				_attack();
				_hideProjector();
			} else {
				// Gravity builds up in downVelocity, added to the constant launch velocity.
				downVelocity -= new Vector3(0, g, 0) * Time.deltaTime;
				transform.position +=  (velocity + downVelocity) * Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// Hits each living member within 8 units (squared 64) of the ground-level impact point.
	/// </summary>
	private void _attack() {
		if (target != null) {
			for (int i = 0; i < target.members.Length; i++) {
				SoldierAction member = target.members[i];
				Vector3 current = new Vector3(transform.position.x, 0, transform.position.z);
				if (!member.isDie) {
					if ((member.transform.position - current).sqrMagnitude <= 64) {
						member.BeAttack();
					}
				}
			}
		}
	}

	/// <summary>
	/// Without a sender the shell destroys itself.
	/// </summary>
	private void _hideProjector() {
		if (sender != null) {
			sender.HideProjector(gameObject);
		} else {
			GameObject.Destroy(gameObject);
		}
	}

	void OnDestroy() {
		if (explode != null) {
			GameObject.DestroyImmediate (explode);
		}
	}

	private void _explode() {
		if (explode != null) {
			// Keeps the effect at least 0.1 above ground.
			explode.transform.position = new Vector3(transform.position.x, Mathf.Max(0.1f, transform.position.y), transform.position.z);
			_playParticle(explode, true);
		}
	}

	private void _playParticle(GameObject go, bool isPlay) {
		if (go != null) {
			ParticleSystem[] particles = go.GetComponentsInChildren<ParticleSystem>();
			foreach (ParticleSystem particle in particles) {
				if (isPlay) {
					particle.Play();
				} else {
					particle.Stop();
				}
			}
		}
	}
}
}
