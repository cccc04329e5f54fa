/*
 * Draws one marching route as a two-point line and keeps a single troop model for it in step with
 * the camera. AddTroops, reached through AddTroopsIfNull or GetOrAddTroops, stores the troop
 * record and computes the world end points and grid distance. It then sets the line and its colour
 * material, and builds the model when the troop is on screen or when creation is forced. Every
 * frame, Update compares the troop's estimated current position with the camera box and destroys
 * or rebuilds the model from the state AddTroops left behind. CheckActive and RemoveTroops are
 * called from outside to show the line again and to drop the model.
 */
using UnityEngine;
using nornera.proto;
using data;

public class FootPrint : MonoBehaviour {

	public enum FootType
	{
		SELF, UNION, ENEMY, OTHER
	}


	private const string TROOPS_TAG = "MarchingTroops";

	/// <summary>
	/// Upper clamp for grid coordinates in the centerXy rectangle check; the lower clamp is 0.
	/// </summary>
	private const int MAX_POS = 1000;

	//看到的格子范围
	private const int RANGE = 10;

	private LineRenderer render; 
	private float offsetX;
	/// <summary>
	/// Component on the spawned model. It is null until LocateMarchingTroops builds one, and once
	/// Unity has destroyed that model it compares equal to null, which is what lets Update rebuild
	/// it.
	/// </summary>
	private MarchingTroopsAction troopsAction;
	private MarchingTroops troopsInfo;

	/// <summary>
	/// World end points after _adjustVector has pulled them in; the line, the troop model and the
	/// Lerp in _troopsInVision all use them.
	/// </summary>
	private Vector3 sourceLocation;
	private Vector3 targetLocation;

	/// <summary>
	/// Distance in grid units between the end cells, used as the denominator when turning the
	/// remaining travel into a fraction.
	/// </summary>
	private float totalDistance;


	private void Awake(){
		// The LineRenderer must be on this GameObject before AddTroops runs, since render is used
		// without a check.
		render = this.GetComponent<LineRenderer> ();
	}

	// Use this for initialization
	void Start () {

	}

	//======================================公共方法============================

	private GameObject AddTroops(MarchingTroops troops, bool anyway = false){
		// The record is kept so that Update and CheckActive can re-evaluate it later; anyway
		// forces the model to be built even when off screen.
		troopsInfo = troops;
		GameObject troopsObject = null;
		sourceLocation = GameUtils.Location2Point (troops.xy, troops.source4Grid);
		targetLocation = GameUtils.Location2Point (troops.targetXy,troops.target4Grid);
		Vector2 sourceGrid = GameUtils.DecodeLocation (troops.xy);
		Vector2 targetGrid = GameUtils.DecodeLocation (troops.targetXy);
		// Ends flagged as 4-grid are moved back half a cell before measuring. For example, 4-grid
		// (10,10) to (13,14) gives (9.5,9.5) to (13,14), a distance of about 5.7.
		if (troops.source4Grid)
			sourceGrid -= new Vector2 (0.5f, 0.5f);
		if (troops.target4Grid)
			targetGrid -= new Vector2 (0.5f, 0.5f);

		totalDistance = Vector2.Distance (sourceGrid, targetGrid);
		float angle = 20;
		// Each end moves toward the other by 4 units for a 4-grid end or 1 otherwise, rotated 20
		// degrees in opposite senses. The source moves first, so the target's offset direction is
		// taken from the already-moved source.
		sourceLocation -= _adjustVector(troops.source4Grid? 4 : 1, angle);
		targetLocation += _adjustVector(troops.target4Grid?4 : 1, -angle);

		Vector3[] vecs = new Vector3[]{ sourceLocation+Vector3.up, targetLocation+Vector3.up};
		render.SetPositions (vecs);
		// Otherwise no model is built here, and Update builds it once the troop comes on screen.
		if (anyway || _troopsInVision (troops))
			troopsObject = this.LocateMarchingTroops (troops);


		this._changeMaterial (this._checkFootType (troops));
		//战斗刚开始的时候，隐藏
		if(troops.battleStartTime>0 && GameUtils.NowUTC() - troops.battleStartTime<= 8){
			this.gameObject.SetActive(false);
		}
		return troopsObject;
	}

	public void AddTroopsIfNull(MarchingTroops troops){
		// Skipped while a model exists. Otherwise the record and line are refreshed, and a model
		// is built only if the troop is visible.
		if(troopsAction == null){
			AddTroops(troops);
		}
	}

	public GameObject GetOrAddTroops(MarchingTroops troops){
		// Returns the existing model, or forces one to be created; returns null when the march's
		// endTime has passed.
		if (troopsAction != null)
			return troopsAction.gameObject;
		else
			return AddTroops (troops, true);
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
	}
		
	// Update is called once per frame
	void Update () {
		// The model is destroyed when its estimated position leaves the camera box. Because the
		// destroyed component then reads as null, later frames take the rebuild branch.
		if (troopsInfo != null) {             
			if (troopsAction != null) {
				if (!_troopsInVision (troopsInfo)) {
					Destroy(troopsAction.gameObject);
				}
			} else {
				if (_troopsInVision (troopsInfo)) {
					LocateMarchingTroops (troopsInfo);
				}
			}
		} 
	}

	//隐藏足迹
	public void CheckActive(){
		// With a battleStartTime of 0 the difference equals the current time, so the line is shown
		// at once.
		if (troopsInfo != null && !this.gameObject.activeSelf && GameUtils.NowUTC() - troopsInfo.battleStartTime > 8) {
			this.gameObject.SetActive (true);
		}
	}

	private bool _troopsInVision(MarchingTroops troops){
		//结束时间(ms)
		long endTimeMills = troops.endTime * 1000L - GameUtils.NowMillUTC();
		long battleTime = GameUtils.NowUTC() - troops.battleStartTime;
		if (endTimeMills >= 0 && battleTime>8) {
			//行军队伍的坐标
			float distanceRemain = troops.speed * endTimeMills / 1000.0f;
			float percent = distanceRemain / totalDistance;
			Vector3 pos = Vector3.Lerp (targetLocation, sourceLocation,percent);
			return _posInVision (pos);
		}
		return false;
	}

	private FootType _checkFootType(MarchingTroops troops){
		// Checks run in priority order: the user's own troops, then the user's union (a unionId of
		// 0 never matches), then the enemy flag, then marches touching the user's city or union
		// castle, which are coloured as enemy.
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
		// Takes the unit direction from target to source, scales it by length and rotates it about
		// Y. For example, (1,0,0) with length 4 and angle 20 gives about (3.76,0,-1.37).
		Vector3 v = (sourceLocation - targetLocation).normalized * length;
		Quaternion q2 = Quaternion.Euler (0, angle, 0);
		return q2 * v;
	}

	//创建和显示一条行军路
	private GameObject LocateMarchingTroops(MarchingTroops troops){
		// Compared in whole seconds. At most one model exists: an existing one is returned as it
		// is.
		long endTime = troops.endTime - GameUtils.NowUTC ();
		if (endTime > 0) {
			if (troopsAction == null) {
				GameObject mapTroops;
				// The scout, transport and capture-return prefabs each get a Soldiers_shadow child
				// scaled and offset for that model; the default prefab gets none.
				if (troops.task == MarchingTroops.TroopTask.TASK_SCOUT) {
					mapTroops = GameObject.Instantiate (Resources.Load<GameObject> ("Prefabs/MapBuildings/scout_troops"));
					//加上军队的阴影
					GameObject shadow = GameObject.Instantiate (Resources.Load<GameObject> ("Prefabs/Soldiers/Soldiers_shadow"));
					shadow.transform.parent = mapTroops.transform;
					shadow.transform.localScale = new Vector3 (0.04f, 1, 0.1f);
					shadow.transform.localPosition = new Vector3 (0, 0.01f, 0);
				} else if (troops.task == MarchingTroops.TroopTask.TASK_TRANSPORT){
                    if(string.IsNullOrEmpty(troops.resource)){
                        //通过外部检查，但是不符合自身的状态，故做此处理
                        mapTroops = GameObject.Instantiate (Resources.Load<GameObject> ("Prefabs/MapBuildings/yunshumache_kong"));

                    }
                    else{
					mapTroops = GameObject.Instantiate (Resources.Load<GameObject> ("Prefabs/MapBuildings/yunshumache"));
					}

					GameObject shadow = GameObject.Instantiate (Resources.Load<GameObject> ("Prefabs/Soldiers/Soldiers_shadow"));
					shadow.transform.parent = mapTroops.transform;
					shadow.transform.localScale = new Vector3 (0.11f, 1, 0.23f);
					shadow.transform.localPosition = new Vector3 (0, 0.01f, -0.6f);
				} else if (troops.task == MarchingTroops.TroopTask.TASK_CAPTURE_RETURN) {
					mapTroops = GameObject.Instantiate (Resources.Load<GameObject> ("Prefabs/MapBuildings/fulu"));
					GameObject shadow = GameObject.Instantiate (Resources.Load<GameObject> ("Prefabs/Soldiers/Soldiers_shadow"));
					shadow.transform.parent = mapTroops.transform;
					shadow.transform.localScale = new Vector3 (0.05f, 1, 0.05f);
					shadow.transform.localPosition = new Vector3 (0, 0.01f, 0);
				} else {
					mapTroops = GameObject.Instantiate (Resources.Load<GameObject> ("Prefabs/MapBuildings/MarchingTroops"));
				}
				if (mapTroops != null) {
					// The model receives the adjusted end points, so it follows the same shortened
					// path as the line.
					mapTroops.tag = TROOPS_TAG;
					troopsAction = mapTroops.AddComponent<MarchingTroopsAction> ();
					if (troopsAction != null) {
						troopsAction.InitMarchingTroops (troops,sourceLocation,targetLocation);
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
	//移动到视野之外
	public bool CheckRemoveTroops(int centerXy){
		// Uses grid coordinates and ignores time, unlike the camera test in Update.
		return troopsInfo!=null && !_troopsInVision (troopsInfo,centerXy);
	}

	private Vector2 CenterPos(){
		Vector3 p = Camera.main.transform.position;
		// The camera's x and z, shifted by fixed offsets, give the centre of the box that
		// _posInVision tests.
		return new Vector2 (p.x + 65.6f, p.z - 113.5f);
	}

	private bool _posInVision(Vector3 pos){
		Vector2 center = CenterPos ();
		float maxX = center.x + 100f + 5f;
		float minX = center.x - 100f - 5f;
		float maxY = center.y + 100f + 5f;
		float minY = center.y - 100f - 5f;
		// A strict test against the centre ±105 on x and z; y is ignored.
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
		// Either end inside the box is a hit at once; both ends beyond the same side is a miss at
		// once.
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
		// Each box edge is intersected with the line through the ends. For example, source (0,0)
		// and target (10,5) with a box of x 4..6, y 0..2 give k = 0.5; at y=0, x is 0 and misses,
		// and at y=2, x is 4 and hits.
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

	public void RemoveTroops(ref GameObject selectedTroopsObject){
		// troopsInfo is kept, so Update rebuilds the model when it is visible again. The caller's
		// selection is cleared if it pointed at this model.
		if (troopsAction != null) {
			if (troopsAction.gameObject == selectedTroopsObject)
				selectedTroopsObject = null;
			Destroy(troopsAction.gameObject);
			troopsAction = null;
		}
	}
}
