/*
 * Shares one route line among several marching troops keyed by troop id, shaped by the first troop
 * added, and gives each visible troop its own model. AddTroops records troops in troopsInfoDict
 * and builds their models into troopsDict. RemoveTroops drops a troop and, once none remain,
 * returns this object to the pool supplied by Init, which must run first. footTypes holds the
 * distinct colour kinds present. Update cycles the material through them every 5 seconds, scrolls
 * the line texture, and creates or destroys models as each troop's estimated position enters or
 * leaves the camera box.
 */
using UnityEngine;
using System.Collections.Generic;
using nornera.proto;
using data;

public class FootPrint1 : MonoBehaviour {

	public enum FootType
	{
		SELF, UNION, ENEMY, OTHER
	}
		

	private const string TROOPS_TAG = "MarchingTroops";

	private const int MAX_POS = 1000;

	//看到的格子范围
	private const int RANGE = 10;

	private LineRenderer render; 
	private float offsetX;
	/// <summary>
	/// Distinct kinds in first-seen order; changeIndex points at the one currently shown.
	/// </summary>
	private List<FootType> footTypes;
	/// <summary>
	/// A troop can be in troopsInfoDict with no entry here while it is off screen.
	/// </summary>
	private Dictionary<int, MarchingTroopsAction> troopsDict;
	private Dictionary<int,  MarchingTroops> troopsInfoDict;
	private Dictionary<int, object> infoDict;
	private GameObjectPool pool;
	/// <summary>
	/// Texture scroll applied per frame, kept within 0.01..0.1 by _changeSpeed.
	/// </summary>
	private float speed = 0.01f;

	private Vector3 sourceLocation;
	private Vector3 targetLocation;

	private float totalDistance;


	private int changeIndex;
	/// <summary>
	/// Seconds of frame time since the last colour switch.
	/// </summary>
	private float timeLast;

	private void Awake(){
		troopsDict = new Dictionary<int, MarchingTroopsAction> ();
		troopsInfoDict = new Dictionary<int, MarchingTroops> ();
		footTypes = new List<FootType> ();
		render = this.GetComponent<LineRenderer> ();
	}

	// Use this for initialization
	void Start () {

	}

	//======================================公共方法============================
	public void Init(GameObjectPool _pool,Dictionary<int, object> _infoDict){
		// RemoveTroops hands this object back to this pool when it empties the line.
		pool = _pool;
		infoDict = _infoDict;
	}

	public GameObject AddTroops(MarchingTroops troops,bool anyway = false){
		GameObject troopsObject = null;
		// Only a troop added to an empty line sets the end points, distance and shape. Later
		// troops share them, so their position estimates use that first route.
		if (troopsInfoDict.Count == 0) {
			sourceLocation = GameUtils.Location2Point (troops.xy, troops.source4Grid);
			targetLocation = GameUtils.Location2Point (troops.targetXy, troops.target4Grid);
			Vector2 sourceGrid = GameUtils.DecodeLocation (troops.xy);
			Vector2 targetGrid = GameUtils.DecodeLocation (troops.targetXy);
			if (troops.source4Grid)
				sourceGrid -= new Vector2 (0.5f, 0.5f);
			if (troops.target4Grid)
				targetGrid -= new Vector2 (0.5f, 0.5f);

			totalDistance = Vector2.Distance (sourceGrid, targetGrid);
			// The offset angle is random for each line, between 10 and 60 degrees.
			float angle = Random.Range (10f, 60f);
			sourceLocation -= _adjustVector(troops.source4Grid? 4 : 1, angle);
			targetLocation += _adjustVector(troops.target4Grid?4 : 1, -angle);

			Vector3[] vecs = new Vector3[]{ sourceLocation+Vector3.up, targetLocation+Vector3.up};
			render.SetPositions (vecs);
		}
		// A known id is skipped unless forced; forcing re-records it and returns any existing
		// model.
		if (anyway || !troopsInfoDict.ContainsKey (troops.id)) {
			troopsInfoDict [troops.id] = troops;
			if (anyway || _troopsInVision (troops)) {
				troopsObject = this.LocateMarchingTroops (troops);
			}

			FootType _footType = _checkFootType (troops);
			if (!footTypes.Contains (_footType)) {
				footTypes.Add (_footType);
			}
			// The material is applied only when the first kind appears; further kinds are shown
			// later by the cycle in Update.
			if (footTypes.Count == 1) {
				this._changeMaterial (_footType);
			}
		}
		return troopsObject;
	}

	public GameObject GetOrAddTroops(MarchingTroops troops){
		MarchingTroopsAction troopsAction;
		if (troopsDict.TryGetValue (troops.id, out troopsAction)) {
			return troopsAction.gameObject;
		} else {
			return AddTroops (troops, true);
		}
	}

	public bool RemoveTroops(int troopsId, ref GameObject selectedTroopsObject){
		bool empty = false;
		// Unknown ids change nothing and return false. True is returned only when the last troop
		// left and this object went back to the pool.
		if (troopsInfoDict.Remove (troopsId)) {
			MarchingTroopsAction troopsAction;
			if (troopsDict.TryGetValue (troopsId, out troopsAction)) {
				GameObject troopsObject = troopsAction.gameObject;
				if (selectedTroopsObject != null && selectedTroopsObject == troopsObject)
					selectedTroopsObject = null;
				Destroy (troopsObject);			
			}
			troopsDict.Remove (troopsId);

			if(troopsInfoDict.Count == 0){
				footTypes.Clear ();
				troopsDict.Clear ();
				pool.Return (this.gameObject, true);
				empty = true;
			}else{
				// Kinds are rebuilt from the remaining troops, with the cycle reset so that the
				// first kind found sets the material.
				footTypes.Clear ();
				changeIndex = 0;
				foreach (MarchingTroops troops in troopsInfoDict.Values) {
					FootType _footType = _checkFootType (troops);
					if (!footTypes.Contains (_footType)) {
						footTypes.Add (_footType);
					}
					if (footTypes.Count == 1) {
						this._changeMaterial (_footType);
					}
				}
			}
		}
		return empty;
	}
		
	public void _changeMaterial(FootType footType){
		switch (footType) {
		case FootType.SELF:
			render.material = Resources.Load<UnityEngine.Material> ("Materials/fp");
			break;
		case FootType.UNION:
			render.material = Resources.Load<UnityEngine.Material> ("Materials/fp_green");
			break;
		case FootType.ENEMY:
			render.material = Resources.Load<UnityEngine.Material> ("Materials/fp_red");
			break;
		case FootType.OTHER:
			render.material = Resources.Load<UnityEngine.Material> ("Materials/fp_orange");
			break;
		}
		// _changeSpeed indexes footTypes with changeIndex, so changeIndex must be valid whenever a
		// material is applied.
		_changeSpeed ();
	}

	private void _changeSpeed(){
		float max = 0;
		foreach (MarchingTroops troops in troopsInfoDict.Values) {
			if (_checkFootType (troops) == footTypes[changeIndex]) {
				max = Mathf.Max (troops.speed, max);
			}
		}
		// Uses the fastest speed among troops of the shown kind divided by 10. For example, speeds
		// 0.5 and 2 give 0.2, clamped to 0.1; a lone speed of 0.05 gives 0.005, raised to 0.01.
		speed = Mathf.Clamp (max / 10, 0.01f, 0.1f);
	}

	// Update is called once per frame
	void Update () {
		//颜色轮动逻辑
		if (footTypes.Count > 1) {
			timeLast += Time.deltaTime;
			if (timeLast > 5) {
				timeLast = 0;
				// With three kinds the index runs 0, 1, 2, 0, switching every 5 s.
				changeIndex ++;
				if (changeIndex >= footTypes.Count)
					changeIndex = 0;
				_changeMaterial (footTypes [changeIndex]);
			}
		}

		if (render != null) {
			// The offset moves by speed every frame, not per second.
			render.material.mainTextureOffset -= new Vector2 (speed, 0);
		}

		// Only troopsDict changes inside this loop, never the dictionary being iterated.
		foreach (KeyValuePair<int, MarchingTroops> pair in troopsInfoDict) {
			MarchingTroopsAction troopsAction;
			if (troopsDict.TryGetValue (pair.Key, out troopsAction)) {
				if (!_troopsInVision (pair.Value)) {
					Destroy (troopsAction.gameObject);
					troopsDict.Remove (pair.Key);
				}
			} else {
				if (_troopsInVision (pair.Value)) {
					this.LocateMarchingTroops (pair.Value);
				}
			}
		}
	}

	private bool _troopsInVision(MarchingTroops troops){
		//结束时间(ms)
		long endTimeMills = troops.endTime * 1000 - GameUtils.NowMillUTC();
		if (endTimeMills >= 0) {
			// In the last 8000 ms a troop counts as visible while its target point is on screen,
			// whatever its estimated position.
			if (endTimeMills < 8000 && _posInVision (GameUtils.Location2Point(troops.targetXy, troops.target4Grid))) {
				return true;
			}
			//行军队伍的坐标
			float distanceRemain = troops.speed * endTimeMills / 1000.0f;
			// The estimate uses totalDistance and end points from the first troop added. For
			// example, 6 units left of 12 puts the troop at the midpoint.
			float percent = distanceRemain / totalDistance;
			Vector3 pos = Vector3.Lerp (targetLocation, sourceLocation,percent);
			return _posInVision (pos);
		}
		return false;
	}

	private FootType _checkFootType(MarchingTroops troops){
		// Priority runs own troops, then union (a unionId of 0 never matches), then the enemy
		// flag, then marches touching the user's city or union castle as enemy, and all others as
		// OTHER.
		if (troops.uid == Data.Inst.User.uid)
			return FootType.SELF;
		else if (Data.Inst.Union.unionId > 0 && Data.Inst.Union.unionId == troops.unionId)
			return FootType.UNION;
		else if (troops.isEnemy)
			return FootType.ENEMY;
		else if (troops.targetXy == Data.Inst.City.xy || troops.targetXy == Data.Inst.UnionCastle.xy
			|| troops.xy == Data.Inst.City.xy || troops.xy == Data.Inst.UnionCastle.xy)
			return FootType.ENEMY;
		else if (troops.targetXy == Data.Inst.City.xy || troops.targetXy == Data.Inst.UnionCastle.xy
			|| troops.xy == Data.Inst.City.xy || troops.xy == Data.Inst.UnionCastle.xy)
			return FootType.ENEMY;
		else
			return FootType.OTHER;
	}

	//给一个夹角，得出一个该直线的起始结束坐标，因为起始结束是同一个斜率，所以用一个角度得出应该做的偏移
	private Vector3 _adjustVector(int length, float angle){
		// Returns the target-to-source direction times length, rotated by angle degrees about Y.
		Vector3 v = (sourceLocation - targetLocation).normalized * length;
		Quaternion q2 = Quaternion.Euler (0, angle, 0);
		return q2 * v;
	}

	//创建和显示一条行军路
	private GameObject LocateMarchingTroops(MarchingTroops troops){
		long endTime = troops.endTime - GameUtils.NowUTC ();
		if (endTime > 0) {
			MarchingTroopsAction troopsAction;
			// A new model is registered under the troop id; an id already present returns its
			// model. Models built here get no shadow child.
			if (!troopsDict.TryGetValue (troops.id, out troopsAction)) {
				GameObject mapTroops;
				if (troops.task == MarchingTroops.TroopTask.TASK_SCOUT) {
					mapTroops = GameObject.Instantiate (Resources.Load<GameObject> ("Prefabs/MapBuildings/scout_troops"));
				} else if (troops.task == MarchingTroops.TroopTask.TASK_TRANSPORT){
					mapTroops = GameObject.Instantiate (Resources.Load<GameObject> ("Prefabs/MapBuildings/yunshumache"));
				} else if (troops.task == MarchingTroops.TroopTask.TASK_CAPTURE_RETURN) {
					mapTroops = GameObject.Instantiate (Resources.Load<GameObject> ("Prefabs/MapBuildings/fulu"));
				} else {
					mapTroops = GameObject.Instantiate (Resources.Load<GameObject> ("Prefabs/MapBuildings/MarchingTroops"));
				}
				if (mapTroops != null) {
					mapTroops.tag = TROOPS_TAG;
					troopsAction = mapTroops.AddComponent<MarchingTroopsAction> ();
					if (troopsAction != null) {
						troopsAction.InitMarchingTroops (troops,sourceLocation,targetLocation);
						troopsDict [troops.id] = troopsAction;
					}
				}
				return mapTroops;
			} else {
				return troopsAction.gameObject;
			}
		} 
		return null;
	}



	//检查是否要隐藏
	//不在视野的队伍
	public HashSet<int> CheckRemoveTroops(int centerXy){
		HashSet<int> list = new HashSet<int> ();
		// Only collects ids of troops whose segment misses the grid box; nothing is removed here.
		foreach (MarchingTroops troops in troopsInfoDict.Values) {
			if (!_troopsInVision (troops, centerXy))
				list.Add (troops.id);
		}
		return list;
	}

	private Vector2 CenterPos(){
		Vector3 p = Camera.main.transform.position;
		return new Vector2 (p.x + 65.6f, p.z - 113.5f);
	}

	private bool _posInVision(Vector3 pos){
		Vector2 center = CenterPos ();
		float maxX = center.x + 100f + 5f;
		float minX = center.x - 100f - 5f;
		float maxY = center.y + 100f + 5f;
		float minY = center.y - 100f - 5f;
		// A strict box of the shifted camera centre ±105 on x and z.
		return pos.x > minX && pos.x < maxX && pos.z > minY && pos.z < maxY;
	}

	//在View上的时候，需要显示一个目的地也在视线内的队伍
	//区域内某非空方格的坐标
	private bool _troopsInVision(MarchingTroops troops,int centerXY)
	{
		Vector2 mapPos = GameUtils.DecodeLocation (centerXY);
		//不相信服务器的算法，保证至少有15*15格
		//任意取整数格的情况下，至少有15*15
		float maxPosX = Mathf.Min (mapPos.x + (float)RANGE + 0.5f, MAX_POS);
		float minPosX = Mathf.Max (mapPos.x - (float)RANGE - 0.5f, 0f);
		float maxPosY = Mathf.Min (mapPos.y + (float)RANGE + 0.5f, MAX_POS);
		float minPosY = Mathf.Max (mapPos.y - (float)RANGE - 0.5f, 0f);
		return _troopsInVision(troops, minPosX, minPosY, maxPosX, maxPosY);
	}

	//部队终点和起点是否在矩形内
	private bool _troopsInVision(MarchingTroops troops,float rectMinX,float rectMinY,float rectMaxX,float rectMaxY){
		int sourceXy = troops.xy;
		int targetXy = troops.targetXy;
		Vector2 source = GameUtils.DecodeLocation (sourceXy);
		Vector2 target = GameUtils.DecodeLocation (targetXy);
		// An end inside the box is an immediate hit; both ends beyond one side is an immediate
		// miss.
		if (source.x >= rectMinX && source.x <= rectMaxX && source.y >= rectMinY && source.y <= rectMaxY)
			return true;
		if (target.x >= rectMinX && target.x <= rectMaxX && target.y >= rectMinY && target.y <= rectMaxY)
			return true;

		//直线和区域完全无交点
		if (source.x < rectMinX && target.x < rectMinX)
			return false;
		if (source.x > rectMaxX && target.x > rectMaxX)
			return false;
		if (source.y < rectMinY && target.y < rectMinY)
			return false;
		if (source.y > rectMaxY && target.y > rectMaxY)
			return false;

		//几种有端点交点的情况
		if (Mathf.Abs (source.x - target.x) < Mathf.Epsilon) {
			//竖线
			if (source.x >= rectMinX && source.x <= rectMaxX)
				return true;
			else
				return false;
		}

		// Axis-aligned segments avoid the slope division. After the side checks, they hit when
		// their fixed coordinate lies in range.
		if (Mathf.Abs (source.y - target.y) < Mathf.Epsilon) {
			//横线
			if (source.y >= rectMinY && source.y <= rectMaxY)
				return true;
			else
				return false;
		}

		//直线为k，matrix为方阵，source, target直线段分割方阵为上下两个矩形
		//还有个区域minX,maxY,maxX,maxY,求直线是否和区域4边中一边有交点
		float k = 1.0f * (source.y - target.y) / (source.x - target.x);
		//rectMinY在直线段的y值时，x值
		float time = (rectMinY - source.y) / k + source.x;
		// Each edge is tested against the line through the ends. For example, (0,0) to (4,8)
		// against x 3..5, y 2..4 gives k = 2, with crossings at x 1 and 2 and y 6 and 10, so every
		// test misses and the result is false.
		if (time >= rectMinX && time <= rectMaxX) {
			return true;
		}

		//rectMax在直线上的y值，x值
		time = (rectMaxY - source.y) / k + source.x;
		if (time >= rectMinX && time <= rectMaxX) {
			return true;
		}

		//rectMinX在直线上y值
		time = (rectMinX - source.x) * k + source.y;
		if (time >= rectMinY && time <= rectMaxY) {
			return true;
		}

		//rectMaxX在直线上的y值
		time = (rectMaxX - source.x) * k + source.y;
		if (time >= rectMinY && time <= rectMaxY) {
			return true;
		}

		return false;
	}
}
