/*
 * A monster wanders around its spawn point and reacts to battles against a marching troop. It
 * idles for a random time, tweens to face one of five points around where Init found it, then
 * walks until it is within 1 unit. StartBattle stores a start time and the troop; while
 * GameUtils.NowUTC is no more than 8 past that time, Update puts it in ATTACK, and afterwards back
 * in IDLE. Health readings from StartBattle and CheckBattle are queued, and during ATTACK the gap
 * between the two oldest is shown as a floating percentage of total health.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using FairyGUI;

public class MonsterWalk : MonoBehaviour {
	private const float speed = 10;
	private List<Vector3> positions;
	private Animator animator;
	private float timeLast;
	private int currentPosIndex;
	private State state;
	private Transform levelInfo;
	private Vector3 levelPosition;
	private float idleTime;

	/// <summary>
	/// Zero means no battle has started; the attack window is open while NowUTC minus this value is
	/// at most 8.
	/// </summary>
	private int battleStartTime;
	private MarchingTroopsAction mta;
	/// <summary>
	/// Health readings in arrival order. Update needs at least two to show a loss and consumes the
	/// oldest each time.
	/// </summary>
	private List<float> loseHealthHistory;

	private UI.world.UIMonsterLostHpFly flyHp;
	private readonly Dictionary<string, Vector2> flyHpPosYDict = new Dictionary<string, Vector2>(){
		{"Treebread",       new Vector2(-170, -200)},
		{"GoblinSpearmen",  new Vector2(-130, -150)},
		{"GoblinRider",     new Vector2(-150, -180)},
		{"Cyclops",         new Vector2(-150, -180)},
		{"BuriedSnake",     new Vector2(-140, -170)},
	};
	private Vector2 flyHpPosY;
	/// <summary>
	/// Divisor for the lost-health percentage; Init replaces it with the configured Health for this
	/// monster and level.
	/// </summary>
	private float orignalTotalHp = 1;

	// 使用枚举
	private enum State{
		IDLE,
		WALK,
		LOOKAT,
		ATTACK,
	}

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator> ();
		levelInfo = transform.Find ("levelInfo");
		loseHealthHistory = new List<float>();
	}

	/**
	 * @_battleStartTime: 攻击开始时间
	 */
	public void StartBattle(int _battleStartTime, MarchingTroopsAction _mta, float loseHealth){
		state = State.IDLE;
		battleStartTime = _battleStartTime;
		mta = _mta;
		// The list is created in Start, so StartBattle must come after Start has run.
		loseHealthHistory.Add(loseHealth);
	}

	/**
	 * @mid:	怪物名称
	 * @level:	怪物等级
	 */ 	
	public void Init(string mid, int level){
		// 随机移动5个位置
		positions = new List<Vector3>{
			transform.position + new Vector3(  0, 0,  0),
			transform.position + new Vector3(  5, 0,  5),
			transform.position + new Vector3( -5, 0,  5),
			transform.position + new Vector3(  5, 0, -5),
			transform.position + new Vector3( -5, 0, -5),
		};

		state = State.IDLE;
		timeLast = 0;
		idleTime = Random.Range (1f, 5);

		// 受损提示图标配置
		orignalTotalHp = config.Config.Inst.WorldMonsterHashList[mid][level-1].Health;
		// Fallback label offsets when the prefab name is not in the dictionary: x is the label's
		// starting y and y is the y it tweens to.
		if(!flyHpPosYDict.TryGetValue(config.PrefabConf.Inst[mid], out flyHpPosY)){
			flyHpPosY = new Vector2(-130, -160);
		}
	}

	public void CheckBattle(float loseHealth){
		if (state == State.ATTACK) {
			loseHealthHistory.Add(loseHealth);
		}
	}

	void Update(){
		// 进入战斗状态
		if (state != State.ATTACK && battleStartTime> 0 && GameUtils.NowUTC() - battleStartTime <= 8 && mta != null && mta.transform != null) {
			_beginAttack ();
		}

		// 结束战斗状态
		if (state == State.ATTACK && GameUtils.NowUTC () - battleStartTime > 8) {
			state = State.IDLE;
			// Clearing means the next battle must supply two fresh readings before any loss is
			// shown.
			loseHealthHistory.Clear ();
		}

		if (state == State.IDLE) {
			timeLast += Time.deltaTime;
			// 达到idle的时间后
			if (timeLast > idleTime) {
				// 重置计时器
				idleTime = Random.Range (2, 5);
				timeLast = 0;

				// 随机路线
				currentPosIndex = _randomIndex ();

				// 开始转身
				state = State.LOOKAT;
				animator.SetBool ("isWalk", true);
				_lookAt (positions [currentPosIndex], () => {
					// 转身结束，进入行走
					state = State.WALK;
				});
			}
		}else  if (state == State.WALK) {
			Vector3 diffPos = positions [currentPosIndex] - transform.position;

			// 如果距离小于1
			if (diffPos.sqrMagnitude < 1) {
				animator.SetBool ("isWalk", false);
				state = State.IDLE;
			} else {
				Vector3 Direction = diffPos.normalized * speed;// 正规化，获取执行的方向
				transform.position = transform.position + Direction * Time.deltaTime;
			}
		}

		// 战斗状态时，显示怪物被攻击提示
		if (state == State.ATTACK && battleStartTime > 0 && GameUtils.NowUTC () - battleStartTime <= 8) {
			// 不是第一次则飘字
			if (loseHealthHistory.Count > 1) {
				// Example: readings 1000 then 800 give 200; dropping the oldest leaves 800 to pair
				// with the next reading.
				float _showLoseHealth = Mathf.Abs(loseHealthHistory[0] - loseHealthHistory[1]);
				loseHealthHistory.RemoveAt(0);

				UIPanel _pan = levelInfo.GetComponent<UIPanel>();
				UI.world.UILevelInfo _ui = (UI.world.UILevelInfo)_pan.ui;
				// Only one label exists at a time; a gap computed while one is still flying has
				// already been removed from the list and is not shown.
				if(_ui != null && flyHp == null){
					flyHp = UI.world.UIMonsterLostHpFly.CreateInstance();
					_ui.AddChild(flyHp);
					flyHp.y = flyHpPosY.x;

					float per = _showLoseHealth * 100.0f / orignalTotalHp;
					// Truncates to two decimals with a floor of 0.01: losing 37 of 3000 gives
					// 1.2333, shown as "-1.23%".
					float num = Mathf.Max(0.01f, Mathf.Floor(per * 100.0f)/100.0f);
					flyHp.lostHpTxt.text = "-" + num.ToString("##0.##") + "%";
					// 界面被销毁时立即停止动画
					flyHp.onRemovedFromStage.Add(() => {
						DOTween.Kill(flyHp);
					});
					// Disposing and nulling after the 1 second rise lets the next loss create a
					// new label.
					flyHp.DoTweenMoveY(flyHpPosY.y, 1f).OnComplete( () => {
						if(flyHp != null){
							flyHp.Dispose();
							flyHp = null;
						}
					});
				}
			}
		}
	}

	/**
	 * 开始攻击
	 */ 
	private void _beginAttack(){
		if (animator != null) {
			animator.SetBool ("isWalk", true);
			state = State.ATTACK;
			// After facing the troop, the monster slides back to its spawn point (positions[0])
			// over 0.5 seconds and then triggers the attack animation.
			_lookAt (mta.transform.position, () => {
				transform.DOMove(positions[0], 0.5f, false).OnComplete(()=> {
					animator.SetTrigger ("attack");
				});
			});
		}
	}

	/**
	 * 往目标转身
	 */ 
	private void _lookAt(Vector3 pos, TweenCallback callback) {
		if (levelInfo != null) {
			// The label's world position is captured before the turn and restored on each tween
			// update, and its rotation is undone, so it stays still while the monster turns.
			levelPosition = levelInfo.position;
		}
		transform.DOLookAt (pos, 0.5f)
			.OnUpdate (() => {
				// 掩盖怪物跳变
				if (levelInfo != null) {
					levelInfo.localEulerAngles = -transform.localEulerAngles;
					levelInfo.position = levelPosition;
				}
			})
			.OnComplete (callback);
	}

	/**
	 * 随机获取一个坐标的下标
	 */
	private int _randomIndex(){
		int old = currentPosIndex;
		int num = currentPosIndex;
		int loop = 0;
		// Draws from 0 to 4 until the index differs from the current one; after 20 draws it gives
		// up and may return the same index.
		while (num == old) {
			num = Random.Range (0, 5);
			loop++;
			// 防止随机结果一直相同陷入死循环
			if (loop >= 20)
				break;
		}
		return num;
	}
}
