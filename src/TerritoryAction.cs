/*
 * Holds a union's territory as a set of tile codes, where a code's column is code / 1000 + 1 and
 * its row is code % 1000 + 1. AddXy and RemoveXy mark the set as changed, and RefreshChange
 * redraws only then. A redraw destroys every child and places one border prefab per tile. The
 * prefab and its rotation depend on which neighbours are also territory or lie outside the range
 * check of WorldSceneLogic. The flag tile given to SetUnion always brings a 2x2 block with it.
 */
using UnityEngine;
using System.Collections.Generic;
using data;

public class TerritoryAction : MonoBehaviour {
	private int unionId = 0;
	private int unionXy;
	private HashSet<int> xys;		//保存领地所有的xy
	private bool isMine = false;	//是否本阵营
	private bool isChange = false;
	private WorldSceneLogic logic;

	public int UnionId{
		get{
			return unionId;
		}
	}

	void Awake(){
		xys = new HashSet<int>();
		logic = ObjectUtils.WorldSceneLogic ();
	}

	public void SetUnion(int _unionId, int xy = -1){
		unionId = _unionId;
		unionXy = xy;
		// Only a positive id equal to the player's own union counts as ours, which selects the
		// blue prefabs instead of the red ones.
		isMine = (_unionId > 0 && (_unionId == Data.Inst.Union.unionId));

		//增加unionXY
		_addUnionXy();
	}

	//占旗的时候才会用到
	private void _addUnionXy(){
		// Example: flag 12034 adds 12034, 12033, 11034 and 11033, the flag plus its lower row and
		// column neighbours.
		if(unionXy >= 0){
			xys.Add(unionXy);
			xys.Add(unionXy - 1);
			xys.Add(unionXy - 1000);
			xys.Add(unionXy - 1001);
		}
	}

	public bool RemoveXy(int xy){
		bool isOk = xys.Remove (xy);
		if (isOk) {
			isChange = true;
		}
		return isOk;
	}

	public void AddXy(int xy){
		if (xys.Add (xy)) {
			isChange = true;
		}
	}

	/// <summary>
	/// The flag block is restored, and isChange is not set, so nothing is redrawn until a later Add
	/// or Remove.
	/// </summary>
	public void Clear(){
		xys.Clear ();
		_addUnionXy ();
	}

	public bool ShouldClear(){
		// Because Clear and each redraw restore the flag block, this is true only when no flag
		// tile was set.
		return xys.Count == 0;
	}

	public void RefreshChange(int centerXy = 0){
		if (isChange) {
			isChange = false;
			_drawTerritory (centerXy);
		}
	}

	/**
	 * 重绘柱子
	 */ 
	private void _drawTerritory(int centerXy){
		// 先清理内部
		for(int i = transform.childCount - 1; i >= 0; i--){
			Destroy(transform.GetChild(i).gameObject);
		}

		_addUnionXy();
		foreach(int xy in xys){
			// 绘画单个区域的光柱
			// 圆柱体摆放ID
			int col = xy / 1000 + 1;
			int row = xy % 1000 + 1;
			bool up = false;
			bool right = false;
			bool down = false;
			bool left = false;
			Vector2 adjPos = GameUtils.DecodeLocation(xy);

			float rotate = 0;
			// Starts at 4 open sides and loses one for each side that is territory or out of
			// range. A side on the map edge (column or row 1 or 1000) is not checked and stays
			// open.
			int index = 4;

			// 上下左右没有坐标时，创建圆柱
			if (col > 1) {
				if (xys.Contains (xy - 1000) || !logic.InRange(col-1, row, centerXy)) {
					left = true;	//左边有领地，不画左边
					index --;
				}
			}
			if (row  > 1) {
				if (xys.Contains (xy - 1) || !logic.InRange(col, row-1, centerXy)) {
					up = true;		//上边有领地，不画上边
					index--;
				}
			}

			if (col < 1000) {
				if (xys.Contains (xy + 1000) || !logic.InRange(col+1, row, centerXy)) {
					right = true;	//右边有领地，不画右边
					index --;
				}
			}
			if (row < 1000) {
				if (xys.Contains (xy + 1) || !logic.InRange(col, row+1, centerXy)) {
					down = true;	//下边有领地，不画下边
					index--;
				}
			}

			// 当有1个方向有领地时
			if (index == 1) {
				if (!up)
					rotate = 90;
				else if (!right)
					rotate = 180;
				else if (!down)
					rotate = 270;
			}

			// 转角情况
			if (index == 2) {
				// Adjacent open sides use the corner piece, and open up and left keep 0. Opposite
				// open sides switch to straight piece 22, turned 90 degrees for up and down.
				if (!up && !right) {
					rotate = 90;
				}else if (!right && !down) {
					rotate = 180;
				}else if (!left && !down) {
					rotate = 270;
				}else if (!left && !right) {
					index = 22;
				}else if (!up && !down) {
					index = 22;
					rotate = 90;
				}
			}

			// 转弯情况
			if (index == 3) {
				// With one closed side, the rotation follows it; a closed down side keeps 0.
				if (left) {
					rotate = 90;
				}else if (up) {
					rotate = 180;
				}else if (right) {
					rotate = 270;
				}
			}

			if (index > 0) {
				// Example path: "Prefabs/Map/territory22_blue".
				GameObject emptyGo = (GameObject)Instantiate(Resources.Load(GameUtils.FormatStr("Prefabs/Map/territory{0}_{1}", index,(isMine? "blue":"red"))));
				emptyGo.transform.position = GameUtils.Location2Point (xy, false);
				emptyGo.transform.eulerAngles = new Vector3(0, rotate, 0);
				// Parenting to this object lets the next redraw destroy it with the other
				// children.
				emptyGo.transform.parent = transform;
			}
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
