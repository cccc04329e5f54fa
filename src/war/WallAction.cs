/*
 * Runs a wall with up to three cannons that shell opposing groups each turn, and shows its health
 * in hundredths of a percent, 10000 being 100%. Init maps opposing team ids to groups; StartTurn
 * takes the listed groups, orders them by x and fires one shell per living group, cycling the
 * cannons. Each shell returns through HideProjector, and when none are pending and a target group
 * is still dying, another volley fires. EndTurn applies the turn's survive value and sinks the
 * wall at zero, and Reset makes survive the next turn's baseline.
 */
namespace war {
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using FairyGUI;
using nornera.proto;

public class WallAction : MonoBehaviour {
	/// <summary>
	/// Number of cannon slots; the tween array is sized by it.
	/// </summary>
	private const int cannonNum = 3;

	private bool _isDie;
	public bool IsDie {
		get { return _isDie; }
	}

	private bool _isEnemy;
	public bool IsEnemy {
		get { return _isEnemy; }
	}

	private GameObjectPool projectorPool;
	private GameObject[] cannons;

	private int originalSurvive;
	private int survive;
	private int beTargetNumber;
	public int projectNum;

	/// <summary>
	/// Filled by StartTurn and cleared only by Reset.
	/// </summary>
	private List<GroupAction> targets;
	private Dictionary<BattleTeamId, GroupAction> targetDict;
	private GameObject projectors;
	private UI.main.UIWarWallBlood wallBlood;
	private WarSceneLogic logic;

	/// <summary>
	/// An enemy wall targets the self set, any other wall the enemy set.
	/// </summary>
	public void Init(WarSceneLogic _logic, bool isEnemy, float posZ) {
		logic = _logic;
		originalSurvive = 10000;
		_isEnemy = isEnemy;
		transform.position = new Vector3(0, 0, posZ);
		GroupAction[] otherGroups = IsEnemy ? logic.selfSet : logic.enemySet;
		projectors = logic.projectors;
		targetDict = new Dictionary<BattleTeamId, GroupAction>();
		foreach (GroupAction group in otherGroups) {
			targetDict[group.teamId] = group;
		}
	}

	/// <summary>
	/// Creates the pool, cannon slots and target list before Init or StartTurn can use them.
	/// </summary>
	void Awake() {
		projectorPool = new GameObjectPool(6, "Prefabs/Soldiers/Projectors/wallpaodan");
		cannons = new GameObject[cannonNum];
		targets = new List<GroupAction>();
	}

	void Start() {
		_initCanon();
		GameObject wallBloodPanel = GameObject.Find("wallBlood");
		if (wallBloodPanel != null) {
			UIPanel progessBar = wallBloodPanel.GetComponent<UIPanel>();
			if (progessBar != null) {
				wallBlood = (UI.main.UIWarWallBlood)(object)progessBar.ui;
				if (wallBlood != null) {
					wallBlood.side.selectedPage = _isEnemy ? "enemy" : "self";
					wallBlood.max = 10000;
				}
				_setBlood(10000);
			}
		}
	}

	/// <summary>
	/// percent is in hundredths: 7550 shows as 75.5%.
	/// </summary>
	private void _setBlood(int percent) {
		if (wallBlood != null) {
			wallBlood.value = percent;
			wallBlood.GetChild("title").text = percent * 1.0f / 100 + "%";
		}
	}

	void Update() {
		if (wallBlood != null) {
			Vector3 cameraAngle = Camera.main.transform.localEulerAngles;
			wallBlood.rotationX = cameraAngle.x;
			wallBlood.rotationY = cameraAngle.y;
		}
	}

	/// <summary>
	/// Mounts a cannon on each child paotai0 to paotai2 that exists; a missing mount leaves its
	/// slot null.
	/// </summary>
	void _initCanon() {
		for (int i = 0; i < 3; i++) {
			Transform paotai = transform.Find("paotai" + i);
			if (paotai != null && i < cannons.Length) {
				GameObject cannon = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Soldiers/cannon"));
				cannon.transform.parent = paotai;
				cannon.transform.localPosition = new Vector3(0.03f, 3.25f, -1.52f);
				cannon.transform.localEulerAngles = Vector3.zero;
				cannons[i] = cannon;
			}
		}
	}

	/// <summary>
	/// Ids without a mapped group are skipped; sorting by x lets consecutive cannons take
	/// neighbouring groups.
	/// </summary>
	public void StartTurn(List<BattleTeamId> targetIds, int _survive) {
		if (!_isDie) {
			survive = _survive;
			foreach (BattleTeamId teamId in targetIds) {
				GroupAction target;
				if (targetDict.TryGetValue(teamId, out target)) {
					target.beTargeted = true;
					targets.Add(target);
				}
			}
			targets.Sort((t1, t2) => t1.transform.position.x.CompareTo(t2.transform.position.x));
			BeginAttack();
		}
	}

	/// <summary>
	/// Cannon i % 3 fires at the i-th living group; five targets use cannons 0, 1, 2, 0, 1.
	/// </summary>
	void BeginAttack() {
		for (int i = 0; i < targets.Count; i++) {
			GroupAction target = targets[i];
			if (!target.AllDie) {
				CreateProjector(i % 3, target);
			}
		}
	}

	/// <summary>
	/// BeAttack divides damage by this count, so it must be above zero before a hit.
	/// </summary>
	public void AsTarget(int number) {
		beTargetNumber += number;
	}

	//T1：弹头造成的伤害为（己方士兵总血量初始值-己方士兵总血量剩余值）/总攻击士兵数量
	//T1：若Y>己方士兵总血量剩余值，则则防御塔总血量为己方士兵总血量剩余值，否则为Y
	public void BeAttack() {
		// Example: 10000 at turn start, 6000 surviving and 20 attackers give 200 per hit; a bar at
		// 6100 drops to 5900 and is held at 6000.
		int damagePower = (originalSurvive - survive) / beTargetNumber;
		int wallBlood2 = (int)wallBlood.value - damagePower;
		_setBlood(Mathf.Max(wallBlood2, survive));
	}

	/// <summary>
	/// Also true for an empty list.
	/// </summary>
	private bool _targetDieComplete() {
		for (int i = 0; i < targets.Count; i++) {
			GroupAction target = targets[i];
			if (!target.SoldierDieComplete()) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// The next turn's damage then covers only that turn's loss.
	/// </summary>
	public void Reset() {
		if (!_isDie) {
			projectNum = 0;
			targets.Clear();
			beTargetNumber = 0;
			originalSurvive = survive;
		}
	}

	public bool AttackDone() {
		return _isDie || !(projectNum > 0);
	}

	/// <summary>
	/// Sets the bar to the exact survive value; at zero or below the wall dies and sinks 20 units
	/// in 1 s before wall and effect are destroyed.
	/// </summary>
	public void EndTurn() {
		_setBlood(survive);
		if (survive <= 0) {
			_isDie = true;
			WallDie();
		}
	}

	void OnDestroy() {
		projectorPool.Clear();	
	}

	private void WallDie() {
		GameObject effect = Instantiate(Resources.Load<GameObject>("Effects/wall_destroy"));
		effect.transform.position = transform.position;
		transform.DOMoveY(-20f, 1f).OnComplete(() => {
			Destroy(gameObject);
			Destroy(effect);
		});
	}

	/// <summary>
	/// The shell counts as pending before it exists, so AttackDone stays false while the cannon
	/// turns.
	/// </summary>
	private void CreateProjector(int index, GroupAction target) {
		if (index < cannons.Length) {
			projectNum ++;
			GameObject cannon = cannons[index];
			Vector3 targetPoint = target.AnyPosition();
			TweenCallback callback = () => {
				logic.soundControl.PlayWallCannonSound();
				GameObject projector = projectorPool.New;
				WallProjectorAction action = projector.GetComponent<WallProjectorAction>();
				if (action == null) {
					action = projector.AddComponent<WallProjectorAction>();
				}
				projector.transform.parent = cannon.transform;
				projector.transform.localPosition = new Vector3(0, 0, 6f);
				projector.transform.localEulerAngles = Vector3.zero;
				// Changing parent keeps the world pose, so the shell stays 6 units ahead of the
				// muzzle.
				projector.transform.parent = projectors.transform;
				action.Send(this, target);
			};
			// One look-at tween per cannon is kept alive and restarted. Within one volley a further
			// target's callback is added to the pending one, but the stored look-at point is the
			// first target's.
			if (_lookAtTweeners[index] == null) {
				_lookAtTweeners[index] = cannon.transform.DOLookAt(new Vector3(targetPoint.x, cannon.transform.position.y, targetPoint.z), 0.5f).SetAutoKill(false);
				_lookAtTweeners[index].OnComplete(callback);
			} else if (_lookAtTweeners[index].IsPlaying()) {
				_lookAtTweeners[index].OnComplete(_lookAtTweeners[index].onComplete + callback);
			} else {
				// OnComplete replaces the old callback, so only this shell fires when the
				// restarted turn ends.
				_lookAtTweeners[index].OnComplete(callback).Restart();
			}
		}
	}

	/// <summary>
	/// When the last pending shell lands and a target is still dying, the counter is reset and a
	/// new volley fires.
	/// </summary>
	public void HideProjector(GameObject go) {
		projectNum --;
		projectorPool.Return(go, true);
		if (projectNum <= 0 && !_targetDieComplete()) {
			projectNum = 0;
			BeginAttack();
		}
	}

	#region tween
	Tweener[] _lookAtTweeners = new Tweener[cannonNum];
	#endregion
}
}
