/*
 * Drives one soldier in battle. It picks an enemy soldier, steers toward it by
 * seek-plus-separation flocking, and feeds the Animator's hasTarget and distance parameters, which
 * switch it between running and attacking. Init sets the ranges and SetParent attaches it to a
 * GroupAction, which supplies siblings, candidate targets and the shared battle logic; StartTurn
 * and Reset bracket each turn. SoldierUpdate runs the per-tick movement and Attack resolves a hit:
 * melee units hit directly, while master and siege units ask the logic for a projectile. Each
 * soldier counts how many others target it, so target choice spreads attackers, and StartTurn,
 * Idle and Die decrement that count when letting go.
 */
namespace war {
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using FairyGUI;
using nornera.proto;
	
public class SoldierAction : MonoBehaviour {
	/// <summary>
	/// Scale for a center soldier's model, shadow and beRange, and for the range of center infantry
	/// and cavalry.
	/// </summary>
	private const float CENTER_MONSTER_SCALE = 1.5f;
	/// <summary>
	/// Margin, in squared-distance units, that a soldier already attacking must reach before it
	/// moves again.
	/// </summary>
	private const float ATTACK_DISTANCE = 3f;

	/// <summary>
	/// Turn of the last resolved attack, or -1 after Reset; AttackDone compares it with the logic's
	/// currentTurn.
	/// </summary>
	public int attackedTurn = -1;
	public SoldierAction target;
	private bool isEnemy;
	private GroupAction group;
	public string sid;
	public string stype;
	private float speed;
	/// <summary>
	/// Squared stop distance: (range + target.beRange)² after a target is found, or (range + 5)² in
	/// wall turns.
	/// </summary>
	private float rangeSqr;
	private float range;
	/// <summary>
	/// Radius this soldier adds to an attacker's range when it is the target.
	/// </summary>
	public float beRange;
	private Vector3 localPosition;
	public bool isDie;
	private int adjustState = 0;
	public bool isAttackWall = false;
	private Animator animator;
	/// <summary>
	/// Zero means standing still, which Attack and Separation use to tell stationary soldiers from
	/// moving ones.
	/// </summary>
	public Vector3 velocity;
	private List<Vector3> smootherDirections;
	private bool attendAction = false;
	/// <summary>
	/// Separation weight; Flocking lowers it by the frame step and applies at least 0.2.
	/// </summary>
	private float sperationFactor = 0f;
	private Vector3 adjustPosition;
	/// <summary>
	/// Number of soldiers currently holding this one as target; _findTarget prefers the lowest.
	/// </summary>
	private int beTargetedNum = 0;
	private bool isCenter = false;

	/// <summary>
	/// Star thresholds are read from config SoldierHash, so sid must be present there. Example:
	/// star-3 infantry with range 2 and beRange 1 ends with 4 and 2, or 6 and 3 as a center
	/// soldier. Siege at star 5 or more doubles only beRange. Must run before SetParent, which uses
	/// localPosition and isCenter.
	/// </summary>
	public void Init(string sid, Vector3 localPosition, string stype, float range, float beRange, float speed, bool isCenter = false) {
		this.localPosition = localPosition;
		this.range = range;
		this.beRange = beRange;
		if (stype == "infantry" || stype == "cavalry") {
			if (config.Config.Inst.SoldierHash[sid].Star >= 3) {
				this.range *= 2;
				this.beRange *= 2;
			}
		}
		//只有能够打击城墙的兵种才有此逻辑
		if (stype == "siege") {
			if (config.Config.Inst.SoldierHash[sid].Star >= 5) {
				this.beRange *= 2;
			}
		}
		this.speed = speed;
		this.sid = sid;
		this.stype = stype;
		this.isCenter = isCenter;
		if (isCenter) {
			this.beRange *= CENTER_MONSTER_SCALE;
			if (stype == "infantry" || stype == "cavalry") {
				this.range *= CENTER_MONSTER_SCALE;
			}
		}
	}

	/// <summary>
	/// animator and smootherDirections are created only here, so the methods that use them need
	/// Start to have run first.
	/// </summary>
	void Start() {
		animator = GetComponent<Animator>();
		velocity = Vector3.zero;
		_forceRunAnimator();
		smootherDirections = new List<Vector3>();
		smootherDirections.Capacity = 100;
	}

	/// <summary>
	/// Clears the per-turn flags of a living soldier and sets the no-target, far-away animator
	/// values; the current target is kept.
	/// </summary>
	public void Reset() {
		if (!isDie) {
			attackedTurn = -1;
			isAttackWall = false;
			attendAction = false;
			animator.SetFloat("distance", 1000);
			animator.SetBool("hasTarget", false);
		}
	}

	/// <summary>
	/// Wall turns widen the stop distance, e.g. range 4 gives 81. changeTarget releases the old
	/// target and its count; a soldier not attacking the wall and left without a target then
	/// searches.
	/// </summary>
	public void StartTurn(bool _isAttackWall, bool changeTarget, bool _attendAction) {
		isAttackWall = _isAttackWall;
		attendAction = _attendAction;
		if (isAttackWall) {
			rangeSqr = (range + 5) * (range + 5);
			adjustState = 2;
		}
		if (changeTarget) {
			if (target != null) {
				target.beTargetedNum--;
			}
			target = null;
		}
		if (!isAttackWall && target == null) {
			_findTarget();
		}
	}

	/// <summary>
	/// The group comes from the parent's children, registers this soldier and gives it its side.
	/// Center soldiers grow by 1.5 and fetch the monsterBlood bar that the blood helpers keep
	/// upright.
	/// </summary>
	public void SetParent(Transform parent, bool isMonster) {
		transform.parent = parent;
		transform.localPosition = localPosition;
		if (isCenter) {
			transform.localScale *= CENTER_MONSTER_SCALE;
			monsterBlood = transform.Find("monsterBlood");
			Transform shadow = transform.Find("shadow");
			if (shadow != null) {
				shadow.transform.localScale *= CENTER_MONSTER_SCALE;
			}
		}
		group = parent.GetComponentInChildren<GroupAction>();
		if (group != null) {
			group.AddMember(this, isMonster);
			isEnemy = group.isEnemy;
		}
	}

	/// <summary>
	/// True when nothing is left to do this turn: dead, not taking part, already attacked in the
	/// current turn, or without a target outside a wall attack.
	/// </summary>
	public bool AttackDone() {
		return isDie || !attendAction || attackedTurn == group.logic.currentTurn || 
			(!isAttackWall && target == null);
	}

	/// <summary>
	/// Acts only while the logic runs; the soldier snaps to face its target only when both stand
	/// still, keeping the bar's world pose.
	/// </summary>
	public void Attack() {
		if (group.logic.IsRun) {
			if ((target != null) && velocity == Vector3.zero && target.velocity == Vector3.zero) {
				_presetBloodPosition();
			 	transform.LookAt(new Vector3(target.transform.position.x, transform.position.y, target.transform.position.z));
			 	_adjustBloodAngle();
			}
			// Ranged units leave attackedTurn unchanged here; EndProjectorTurn sets it for them.
			if (stype == "master" || stype == "siege") {
				group.logic.CreateProjector(this);
				if (stype == "master") {
					group.logic.soundControl.PlayMAudio();
				} else {
					// Siege sound by star: 1–2 the first, 3–4 the second, any other value the
					// third.
					int star = config.Config.Inst.SoldierHash[sid].Star;
					if (star == 1 || star == 2) {
						group.logic.soundControl.PlayS1Sound();
					} else if (star == 3 || star == 4) {
						group.logic.soundControl.PlayS2Sound();
					} else {						
						group.logic.soundControl.PlayS3Sound();
					}
				}
			} else {
				// Melee hits land at once on the wall, when attacking it, and on the target.
				group.logic.soundControl.PlayICAudio();
				if (isAttackWall && group.logic.wallAction != null) {
					group.logic.wallAction.BeAttack();
				} 
				attackedTurn = group.logic.currentTurn;
				if (target != null) {
					target.BeAttack();
				}
			}
		}
	}

	private Vector3 bloodPosition;
	/// <summary>
	/// Stores the bar's world position before the soldier turns.
	/// </summary>
	private void _presetBloodPosition() {
		if (monsterBlood != null) {
			bloodPosition = monsterBlood.position;
		}
	}

	/// <summary>
	/// Counter-rotates the bar by the negated local angles and restores its position, so turning
	/// the soldier does not swing it.
	/// </summary>
	private void _adjustBloodAngle() {
		if (monsterBlood != null) {
			monsterBlood.localEulerAngles = -transform.localEulerAngles;
			monsterBlood.position = bloodPosition;
		}
	}

	/// <summary>
	/// Turns the bar to the camera's x and y rotation.
	/// </summary>
	private void _adjustBloodCamera() {
		if (monsterBlood != null) {
			UIPanel progessBar = monsterBlood.GetComponent<UIPanel>();
			if (progessBar != null) {
				Vector3 cameraAngle = Camera.main.transform.localEulerAngles;
				progessBar.ui.rotationX = cameraAngle.x;
				progessBar.ui.rotationY = cameraAngle.y;
			}
		}	
	}

	/// <summary>
	/// A center soldier reacts only as the group's last one standing; the group's ShouldDie decides
	/// the death.
	/// </summary>
	public void BeAttack() {
		if (!isCenter || group.RestNumber <= 1) {
			if (group.ShouldDie) {
				Die();
			}
		}
	}

	//任务到达后进入等待状态
	public void Idle() {
		// Releases the target and its count and leaves the action; dead soldiers stay as they are.
		if (!isDie) {
			if (target != null) {
				target.beTargetedNum--;
			}
			target = null;
			attendAction = false;
		}
	} 

	Transform monsterBlood;

	/// <summary>
	/// The isDie guard lets the count decrement and MemberDie run once. The body is thrown 3 to 7
	/// units on x and z (integer Random.Range excludes 8), mirrored for the enemy side, in one
	/// 5-high jump over 1.2 s.
	/// </summary>
	public void Die() {
		if (!isDie) {
			if (target != null) {
				target.beTargetedNum--;
			}
			isDie = true;
			animator.SetTrigger("die");
			manager.UIManager.Inst.WarMainView.Die(isEnemy, stype);
			group.MemberDie();
			Vector3 jumpPosition = new Vector3(Random.Range(3, 8), 0, Random.Range(3, 8));
			if (group.isEnemy) {
				jumpPosition = -jumpPosition;
			}
			transform.DOJump(transform.position + jumpPosition, 5, 1, 1.2f);
			StartCoroutine(_disapear());
		}
	}

	/// <summary>
	/// After 2 s the body sinks to y = -3 over 2 s.
	/// </summary>
	private IEnumerator _disapear() {
		yield return new WaitForSeconds(2f);
		transform.DOMoveY(-3, 2f).OnComplete(() => {});
	}

	/// <summary>
	/// Infantry and cavalry first run at double speed to a random point within 12 units of the
	/// group; e.g. 12 units at speed 3 takes 2 s. Other types cheer in place.
	/// </summary>
	public void Victory(float centerZ) {
		if (!isDie) {
			_forceRunAnimator();
			if (stype == "infantry" || stype == "cavalry") {
				Vector3 current = group.transform.position;
				Vector3 vector = new Vector3(UnityEngine.Random.Range(-12f, 12f), 0, UnityEngine.Random.Range(-12f, 12f));
				Vector3 targetPosition = current + vector; 
				_presetBloodPosition();
				transform.LookAt(targetPosition);
				_adjustBloodAngle();
				float distance = Vector3.Distance(targetPosition, transform.position);
				transform.DOMove(targetPosition, distance / (speed * 2)).OnComplete(() => {
					animator.SetTrigger("victory");
				});
			} else {
				animator.SetTrigger("victory");
			}
		}
	}

	/// <summary>
	/// Stops running tweens on the transform, turns in 0.3 s keeping the bar level, then moves 280
	/// units along z over 20 s, toward negative z for the enemy side.
	/// </summary>
	public void Flee() {
		if (!isDie) {
			_forceRunAnimator();
			float distanceZ = 280;
			if (group.isEnemy) {
				distanceZ = -distanceZ;
			}
			Vector3 gotoPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z + distanceZ);
			_presetBloodPosition();
			transform.DOKill(false);
			transform.DOLookAt(gotoPosition, 0.3f).OnUpdate(() => {
				_adjustBloodAngle();
			}).OnComplete(() => {
				transform.DOMove(gotoPosition, 20);
			});
		}
	}

	/// <summary>
	/// Sets the animator values of a moving soldier: a target and a positive distance.
	/// </summary>
	private void _forceRunAnimator() {
		animator.SetBool("hasTarget", true);
		animator.SetFloat("distance", 100);
	}

	public bool IsAttackAnimation() {
		return animator.GetCurrentAnimatorStateInfo(0).IsName("attack");
	}
	
	/// <summary>
	/// The soldier counts as engaged when attacking the wall or holding a live target; otherwise it
	/// searches. The animator distance is squared distance minus rangeSqr, so a negative value
	/// means in range, with 1000 as the default.
	/// </summary>
	public void SoldierUpdate() {
		_adjustBloodCamera();
		if (group.logic.IsRun && !isDie) {
			WallAction wallAction = group.logic.wallAction;
			bool findTarget = isAttackWall || (target != null && !target.isDie);
			if (!findTarget) {
				findTarget = _findTarget();
			}
			float distance = 1000;;
			// With a live wall of the same IsEnemy value and a target, ranged units get -1, which
			// puts them in range at once, and melee units report no target.
			if (wallAction != null && !wallAction.IsDie && wallAction.IsEnemy == isEnemy && findTarget) {
				if (stype == "master" || stype == "siege") {
					distance = -1;
				} else {
					findTarget = false;
				}
			} else if (findTarget) {
				// Without wall or target the aim point is the soldier's own x and y at z = 0;
				// targets are aimed at level with the soldier.
				Vector3 targetPosition = new Vector3(transform.position.x, transform.position.y, 0);
				if (isAttackWall && wallAction != null) {
					targetPosition = new Vector3(transform.position.x, transform.position.y, wallAction.transform.position.z);
				} else if (target != null) {
					targetPosition = new Vector3(target.transform.position.x, transform.position.y, target.transform.position.z);
				}
				Vector3 vectorToTarget = transform.position - targetPosition;
				float distanceToTarget = vectorToTarget.sqrMagnitude;
				// A master uses the group center's squared distance when it is smaller and within
				// 500 of its own. Example: own 900 and center 600 differ by 300, so 600 is used.
				if (stype == "master") {
					float distanceToCenter = (group.transform.position - targetPosition).sqrMagnitude;
					if (distanceToCenter < distanceToTarget && distanceToTarget - distanceToCenter < 500f) {
						distanceToTarget = distanceToCenter;
					}
				}
				distance = distanceToTarget - rangeSqr;
				float adjustDistance = 0;
				// A soldier already attacking stays put until distance reaches 3. Example:
				// rangeSqr 36 and squared distance 38 give 2, so it keeps attacking.
				if (animator.GetFloat("distance") < 0) {
					adjustDistance = ATTACK_DISTANCE; //调至疯狂状态
				}
				if (distance >= adjustDistance) {
					// Steps by fixedDeltaTime whatever the caller's frame time; facing follows the
					// averaged velocity.
					velocity = Flocking(targetPosition, Time.fixedDeltaTime);
					_presetBloodPosition();
					transform.forward = _getSmootherDirection(velocity);
					_adjustBloodAngle();
					transform.position += velocity * Time.fixedDeltaTime;
				} else {
					// Stopping here is what lets Attack turn the soldier toward its target.
					velocity = Vector3.zero;
					adjustState = 2;
				}
			}
			animator.SetBool("hasTarget", findTarget);
			animator.SetFloat("distance", distance);
		}
	}

	private IEnumerator SetDistance(float distance) {
		float seconds = Random.Range(0f, 2.5f);
		yield return new WaitForSeconds(seconds);
		animator.SetFloat("distance", distance);
	}

	/// <summary>
	/// Average of the last 100 velocities; (1,0,0) and (0,0,1) give (0.5,0,0.5).
	/// </summary>
	private Vector3 _getSmootherDirection(Vector3 v) {
		smootherDirections.Add(v);
		if (smootherDirections.Count > 100) {
			smootherDirections.RemoveAt(0);
		}
		Vector3 sum = Vector3.zero;
		for (int i = 0; i < smootherDirections.Count; i++) {
			sum += smootherDirections[i];
		}
		return sum / smootherDirections.Count;
	}

	/// <summary>
	/// Picks the live soldier with the fewest attackers. Ties go to the nearest for master, siege
	/// and anyone facing a monster group, to the largest z gap when the candidate is master or
	/// siege, and otherwise to the smallest z gap, each compared with the current pick.
	/// </summary>
	private bool _findTarget() {
		bool hasTarget = false;
		if (!isDie) {
			SoldierAction target = null;
			float minDistanceSqr = 0;
			float minZDistance = 100;
			float maxZDistance = 0; 
			int minBeTargetNum = 0;
			SoldierAction[] set = group.SoldierTargetSet;
			for (int i = 0; i < set.Length; i++) {
				SoldierAction soldier = set[i];
				if (soldier != null && !soldier.isDie) {
					Vector3 vector = transform.position - soldier.transform.position;
					float zDistance = Mathf.Abs(transform.position.z - soldier.transform.position.z);
					float distanceSqr = vector.sqrMagnitude;
					bool isMinBeTargetNum = soldier.beTargetedNum < minBeTargetNum;
					bool isSameTargetNum = soldier.beTargetedNum == minBeTargetNum;
					bool isMinDistance = distanceSqr < minDistanceSqr;
					bool isMinZDistance = zDistance < minZDistance;
					bool isMaxZDistance = zDistance > maxZDistance;
					bool adjustTarget;
					if (stype == "master" || stype == "siege" || soldier.group.IsMonster) {
						adjustTarget = target == null || isMinBeTargetNum || (isSameTargetNum && isMinDistance);
					} else if (soldier.stype == "master" || soldier.stype == "siege") {
						adjustTarget = target == null || isMinBeTargetNum || (isSameTargetNum && isMaxZDistance);
					} else {
						adjustTarget = target == null || isMinBeTargetNum || (isSameTargetNum && isMinZDistance);
					}
					if (adjustTarget) {
						target = soldier;
						minDistanceSqr = distanceSqr;
						minBeTargetNum = target.beTargetedNum;
						minZDistance = zDistance;
						maxZDistance = zDistance;
					}
				}
			}
			this.target = target;
			hasTarget = this.target != null && !this.target.isDie;
			if (hasTarget) {
				target.beTargetedNum++;
				// Example: range 4 and target beRange 2 give 36.
				rangeSqr = (range + target.beRange) *  (range + target.beRange);
				// Squared distance 10 gives 0.5; 20 or more gives 1.
				sperationFactor = Mathf.Clamp(minDistanceSqr / 20f, 0, 1f);
				adjustState = 0;
				// A far target clears the facing history, so the soldier turns toward it without
				// lag.
				if (minDistanceSqr > 10) {
					smootherDirections.Clear();
				}
			}
		}
		return hasTarget;
	}

	/// <summary>
	/// Removes separation's part along the seek direction, so neighbours push only sideways.
	/// Separation is off when |x| &gt; 20. The sum is normalized, so a non-zero result always has
	/// length speed.
	/// </summary>
	private Vector3 Flocking(Vector3 targetPosition, float deltaTime) {
		sperationFactor -= deltaTime;
		Vector3 seek = Seek(targetPosition);
		float sperationRate = Mathf.Abs(transform.position.x) > 20 ? 0 : Mathf.Max(0.2f, sperationFactor);
		Vector3 sperationVector = Separation() * sperationRate;
		float sperationMagnitude = sperationVector.magnitude;
		Vector3 normalized = seek.normalized;
		Vector3 vector = sperationVector - normalized * (sperationMagnitude * Vector3.Dot(normalized, sperationVector.normalized));
		return (seek + vector).normalized * speed;
	}

	/// <summary>
	/// Pushes away from each moving, living sibling within 15 units, weighted by 1/distance, at
	/// full speed; zero when none qualify.
	/// </summary>
	private Vector3 Separation() {
		Vector3 returnVector = Vector3.zero;
		SoldierAction[] siblings = group.members;
		for (int i = 0; i < siblings.Length; i++) {
			SoldierAction soldier = siblings[i];
			//跳过自己，死亡不存在，停止不存在
			if (soldier != this && !soldier.isDie && soldier.velocity != Vector3.zero) {
				Vector3 vDis = transform.position - soldier.transform.position;
				float distance = vDis.magnitude;
				if (distance < 15) {
					returnVector += vDis.normalized / distance;
				}
			}
		}
		return returnVector.normalized * speed;
	}

	/// <summary>
	/// Seeks the mean of moving siblings, only when more than one other sibling moves; otherwise
	/// zero.
	/// </summary>
	private Vector3 Cohesion() {
		Vector3 avg = Vector3.zero;
		Vector3 cohesionVector = Vector3.zero;
		int number = 0;
		SoldierAction[] siblings = group.members;
		for (int i = 0; i < siblings.Length; i++) {
			SoldierAction soldier = siblings[i];
			if (soldier != this && !soldier.isDie && soldier.velocity != Vector3.zero) {
				avg += soldier.transform.position;
				number += 1;
			}
		}
		if (number > 1) {
			avg = avg / (1f * number);
			cohesionVector = Seek(avg);
		}
		return cohesionVector;
	}

	private Vector3 Seek(Vector3 targetPosition) {
		Vector3 vector = (targetPosition - transform.position);
		Vector3 velocity = vector.normalized * speed;
		return velocity;
	}

	public void EndProjectorTurn(int turn) {
		attackedTurn = turn;
	}

	public SoldierAction[] Siblings() {
		return group.members;
	}

	/// <summary>
	/// Wall position when attacking it, else the target's; zero when neither exists.
	/// </summary>
	public Vector3 TargetPosition {
		get {
			if (isAttackWall) {
				WallAction wallAction = group.logic.wallAction;
				if (wallAction != null) {
					return wallAction.transform.position;
				} else {
					return Vector3.zero;
				}
			} else if (target != null) {
				return target.transform.position;
			} else {
				return Vector3.zero;
			}
		}
	}

	#region tweener
	Tweener _lookAtTweener = null;
	#endregion
}
}
