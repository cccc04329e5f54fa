/*
 * Runs the world map scene in Unity. It keeps a 21-by-21 cell window of map elements around the
 * camera: cells that enter the window are fetched from the server, and cells that leave it are
 * cleared, their scene objects pooled or destroyed. Server records go into infoDict and their
 * scene objects into elementDict, both keyed by encoded cell xy, and MapElementChange applies
 * later pushes to the same dictionaries. Taps become cell clicks that open the world menu, follow
 * a marching troop, or drive a placement mode for moving the player castle or deploying union
 * buildings. The static worldParams carries entry options in, and its fields are cleared as
 * InitPosition and _processElementResp act on them.
 */
using UnityEngine;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Collections;
using FairyGUI;

using nornera;
using config;
using data;
using manager;
using UI;
using UI.world;
using UI.components;
using UI.role;
using UI.mass;
using nornera.proto;


/// <summary>
/// Runs as a scene component and relies on Camera.main and on a GameObject named Plane, whose
/// collider gives map taps their cell. Unity calls Awake before Start, so the pools and
/// dictionaries are ready before Start begins loading.
/// </summary>
public class WorldSceneLogic : MonoBehaviour {

    /// <summary>
    /// Tags are set on scene objects in _afterLocateGameObject and LocateMonster. Tap handling and
    /// _setLevelInfo read them back to tell element kinds apart, so each must also be defined in
    /// the project's tag list, or Unity rejects the assignment.
    /// </summary>
    private const string TROOPS_TAG = "MarchingTroops";
    private const string MONSTER_TAG = "WorldMonster";
    private const string CASTLE_TAG = "WorldCastle";
    private const string RESOURCE_TAG = "WorldResource";
    private const string TREASURE_TAG = "WorldTreasure";
    private const string BABARIAN_TAG = "WorldBabarian";
    private const string UNION_CASTLE_TAG = "WorldUnionCastle";
    private const string UNION_VORTEX_TAG = "WorldVortex";
    /// <summary>
    /// Child object name used to find, replace or remove the sign over a castle.
    /// </summary>
    private const string CASTLE_SIGN_NAME = "castle_sign";
	/// <summary>
	/// Set before the scene loads. InitPosition uses xy and kingdom and then nulls the object when
	/// xy is 0 or more; _processElementResp clears transferDone and the deploy flags after acting
	/// on them.
	/// </summary>
	public static WorldSceneLogic.WorldParams worldParams;
    private NetworkManager networkManager;
    private UIManager UIManager;
    private WorldMenuView menuView;
    private GameObject selectedGrid;
    private GameObject selectedCircle;
    private GameObject myPointer;
    /// <summary>
    /// Cell xy to the scene object placed there. A 2x2 element has one entry only, and
    /// _getElementXy maps its other three cells to that key.
    /// </summary>
    private Dictionary<int, GameObject> elementDict;
    /// <summary>
    /// Cell xy to the latest server record for that cell. The runtime type of the value decides how
    /// clicks, labels, expiry and placement treat the cell; temple records sit here with no
    /// matching entry in elementDict.
    /// </summary>
    private Dictionary<int, object> infoDict;
    /// <summary>
    /// Marching troop id to the pooled footprint object that draws its route.
    /// </summary>
    private Dictionary<int, FootPrint> troopsFootDict;
    /// <summary>
    /// Battle id to its battle animation, so a repeated WorldBattle with the same id is not
    /// animated twice.
    /// </summary>
    private Dictionary<int, MarchingTroopsAction> battleTroopsDict;
    /// <summary>
    /// Filled from union castle records so a territory created later can be given its castle cell;
    /// -1 is passed when the union has none loaded.
    /// </summary>
    private Dictionary<int, int> unionCastleXyDict; // UnionId -> xy
    private Dictionary<int, TerritoryAction> territoryDict; // UnionId -> TerritoryAction

    /// <summary>
    /// Member names become the first underscore-separated part of pooled object names and are
    /// parsed back with Enum.Parse in RemoveObject, so renaming a member changes which pool an
    /// object is returned to.
    /// </summary>
    private enum WorldType
    {
        Caslte,
        WoodMine,
        RockMine,
        IronMine,
        FoodMine,
        Treasure,
        Babarian,
        TroopsOccupy,
        TroopsMarching,
        UnionCastle,

        FootPrint,
        Vortex
    };
    /// <summary>
    /// One pool per entry in modelNameDict; castles are not in it and use castlePools by tier
    /// instead.
    /// </summary>
    private Dictionary<WorldType, GameObjectPool> poolDict;
    /// <summary>
    /// Camera x and z offset from a target point when centring on it. CenterPosX and CenterPosY add
    /// roughly the opposite amounts to get back the map point under the view centre.
    /// </summary>
    private Vector2 focusPositionOffset = new Vector2(-64f, 112f);
    /// <summary>
    /// Keyed by prefab name from PrefabConf, so monster ids that share a prefab share a pool.
    /// </summary>
    private Dictionary<string, GameObjectPool> monsterPoolDict;
    /// <summary>
    /// Index tier - 1 holds the pool for castle tiers 1 to 5.
    /// </summary>
    private GameObjectPool[] castlePools;
    /// <summary>
    /// Minimum castle level for each tier: levels 0 to 6 are tier 1, 7 to 12 tier 2, 13 to 18 tier
    /// 3, 19 to 24 tier 4, and 25 up tier 5.
    /// </summary>
    private int[] castleChangeLevels = { 0, 7, 13, 19, 25 };
    /// <summary>
    /// Starting size of every pool, and also the number of castle tier pools.
    /// </summary>
    private const int POOL_SIZE = 5;
    /// <summary>
    /// Cells per map side; cell coordinates run from 1 to MAX_POS.
    /// </summary>
    private const int MAX_POS = 1000;
    /// <summary>
    /// Half-width in cells of the loaded window, so a window is 21 by 21 cells. Also the
    /// tree-hiding radius around 2x2 buildings and the camera x drift that makes Update build more
    /// land.
    /// </summary>
    private const int RANGE = 10;
    private Dictionary<WorldType, string> modelNameDict;
    ////////////
    // 放置城堡
    private GameObject placeObject;
    /// <summary>
    /// NONE outside placement. TRANSFER, UNION_CASTLE or UNION_VORTEX while a placement is in
    /// progress, which changes tap handling and the rules in _isXyAvailable.
    /// </summary>
    public PlaceMode placeMode;
    /// <summary>
    /// Highlight under the placement object. Its name, PlaceGrid4 or PlaceGrid, is how taps and
    /// MovePlacement tell a 2x2 placement from a single-cell one.
    /// </summary>
    private GameObject placeGrid;
    /// <summary>
    /// True from a tap that begins on the placement grid until that tap ends; MovePlacement only
    /// moves the object while it is set.
    /// </summary>
    private bool placementSelected;
    ////////////
    // 建筑偏移量
    private Dictionary<WorldType, Vector3> levelOffsetDict;
    /// <summary>
    /// Level label offset per castle tier, used for castles instead of levelOffsetDict.
    /// </summary>
    private Dictionary<int, Vector3> castleLevleOffsetDict;
    /// <summary>
    /// Level label offset per monster prefab name; other prefabs get a fixed default in
    /// LocateMonster.
    /// </summary>
    private Dictionary<string, Vector3> monsterOffsetDict;
    // 城堡保护效果缩放
    private Dictionary<int, Vector3> protectEffectScaleDict;
    /// <summary>
    /// Local offset of the player pointer, and of signs on other players' castles, per castle tier.
    /// </summary>
    private Dictionary<int, Vector3> myPointerOffsetDict;
    /// <summary>
    /// Local position of the collecting marker per mine type; other types that reach the default
    /// branch fall back to a fixed position.
    /// </summary>
    private Dictionary<WorldType, Vector3> collectingPosDict;
    /// <summary>
    /// Kingdom currently shown. It is sent with every element request and menu, and compared with
    /// the player's own kingdom for cross-kingdom rules.
    /// </summary>
    public string kingdom;
    /// <summary>
    /// Centre cell of the previous loaded window. The far-off start value makes the first pass
    /// request the whole window and clear nothing.
    /// </summary>
    private Vector2 lastPos = new Vector2(-1000, -1000);
    /// <summary>
    /// Seconds since the last expiry sweep in Update.
    /// </summary>
    private float timeElapse;
    /// <summary>
    /// Camera position cached by CenterPos and SetCenterPos; Update compares the live camera with
    /// it to decide when to build more land.
    /// </summary>
    private Vector3 cameraPos;
    /// <summary>
    /// Troop object the camera follows each frame in Update; null when nothing is followed.
    /// </summary>
    private GameObject selectedTroopsObject;
    /// <summary>
    /// Set by Position2Troops so Update reopens the troop menu once when it finds the menu hidden.
    /// </summary>
    private bool jumpToTroopsMenuShow = false;
    /// <summary>
    /// Building whose level label was hidden while its menu is open; the next tap shows the label
    /// again.
    /// </summary>
    private GameObject selectedMapBuilding;
    /// <summary>
    /// Cells the server marked as closed to placement; entries are dropped when their cell leaves
    /// the window.
    /// </summary>
    private HashSet<int> forbidXys;

    /// <summary>
    /// Builds the prefab paths, castle pools and position tables. It must run before
    /// _initObjectPool, which makes one pool per modelNameDict entry.
    /// </summary>
    private void _initModelName() 
    {
        modelNameDict = new Dictionary<WorldType, string>() 
        {
            {WorldType.WoodMine, "Prefabs/MapBuildings/M_famuchang"},
			{WorldType.RockMine, "Prefabs/MapBuildings/M_caishichang"},
			{WorldType.IronMine, "Prefabs/MapBuildings/M_tiekuangchang"},
			{WorldType.FoodMine, "Prefabs/MapBuildings/M_nongchang"},
			{WorldType.Treasure, "Prefabs/MapBuildings/baozang"},
			{WorldType.Babarian, "Prefabs/MapBuildings/heianchaoxue"},
			{WorldType.UnionCastle, "Prefabs/MapBuildings/lianmengchengchi"},
			{WorldType.TroopsOccupy, "Prefabs/MapBuildings/zhuzhazhangpeng"},

            {WorldType.FootPrint, "Prefabs/Map/footprint"},
            { WorldType.Vortex, "Prefabs/MapBuildings/lianmengxuanwo"},
        };
        castlePools = new GameObjectPool[POOL_SIZE];
        // i runs 1 to POOL_SIZE, so tier i is stored at index i - 1 and loads the path ending in
        // digit i.
        for (var i = 1; i <= POOL_SIZE; i++) 
        {
            castlePools[i - 1] = new GameObjectPool(POOL_SIZE, "Prefabs/MapBuildings/M_wanjiachengchi0" + i);
        }

		// Local offsets of the level label per building type, applied once when the label is first
		// created in _afterLocateGameObject.
		levelOffsetDict = new Dictionary<WorldType, Vector3>()
		{
			{WorldType.Caslte, new Vector3(1.32f, 1.21f, 4.00f)},
			{WorldType.WoodMine, new Vector3(3.66f, -0.39f, 1.32f)},
			{WorldType.RockMine, new Vector3(2.20f, -3.32f, 1.26f)},
			{WorldType.IronMine, new Vector3(2.77f, -3.16f, 1.29f)},
			{WorldType.FoodMine, new Vector3(2.00f, -1.46f, 1.18f)},
			{WorldType.Babarian, new Vector3(2.69f, 1.84f, 4.91f)},
			{WorldType.UnionCastle, new Vector3(2.9f, 3.15f, 2.24f)},
			{WorldType.Vortex, new Vector3(2.54f, 3.02f, 4.33f)},
			{WorldType.Treasure, new Vector3(1.87f, 3.47f, 5.14f)}
        };
        castleLevleOffsetDict = new Dictionary<int, Vector3>()
		{
            { 1, new Vector3(1.32f, 2.11f, 4.69f)  },
			{ 2, new Vector3(1.32f, 2.11f, 4.6f)},
			{ 3, new Vector3(1.32f, 2.11f, 4.6f)},
			{ 4, new Vector3(1.32f, 2.11f, 4.6f)},
			{ 5, new Vector3(1.37f, 2.11f, 6.6f)  }
        };
        monsterOffsetDict = new Dictionary<string, Vector3>()
        {
            {"Treebread", new Vector3(0.05f, 0.19f,0.46f)},
            {"GoblinSpearmen", new Vector3(0.11f, 0.19f,0.40f)},
            {"GoblinRider", new Vector3(0.05f, 0.19f,0.50f)},
            {"Orc", new Vector3(0.07f, 0.19f,0.50f)},
            {"Cyclops", new Vector3(0.05f, 0.21f,0.53f)},
            {"Ghost", new Vector3(0.00f, 0.19f,0.30f)},
            {"BlackWidow", new Vector3(0.14f, 0.22f,0.57f)},
            {"BuriedSnake", new Vector3(0.13f, 0.19f,0.57f)}
        };
        // Scale of the protection effect per castle tier; _createProtect uses unit scale for any
        // other index.
        protectEffectScaleDict = new Dictionary<int, Vector3>() 
        {
            {1, new Vector3(0.7f, 0.7f,0.7f)},
            {2,  new Vector3(0.7f, 0.7f,0.7f)},
            {3,  new Vector3(0.75f, 0.75f,0.75f)},
            {4, new Vector3(0.90f, 0.90f,0.90f)},
            {5,  new Vector3(1.00f, 1.00f,1.00f)}
        };
        myPointerOffsetDict = new Dictionary<int, Vector3>()
        {
            { 1 , new Vector3(2.38f, 6f, -3.67f) },
			{ 2 , new Vector3(2.38f, 6f, -3.67f) },
			{ 3 , new Vector3(2.38f, 7f, -3.67f) },
			{ 4 , new Vector3(2.38f, 7f, -3.67f) },
			{ 5 , new Vector3(2.38f, 7.5f, -3.67f) }
        };
        // Only mines have entries; Treasure and UnionCastle markers are placed by their own
        // branches in _collectingObject.
        collectingPosDict = new Dictionary<WorldType, Vector3>()
        {
             { WorldType.FoodMine , new Vector3(-1.26f, -1.77f, 0) },
			{ WorldType.WoodMine , new Vector3(-2.08f, -2.61f, 0) },
			{ WorldType.IronMine , new Vector3(-2.08f, -2.61f, 0) },
			{ WorldType.RockMine , new Vector3(-2.08f, -3.54f, 0) }
        };
    }

    /// <summary>
    /// Compares the shown kingdom with the player's city kingdom; the vortex click path uses it to
    /// refuse rallies in another kingdom.
    /// </summary>
    public bool InMyKingdom() 
    {
        return kingdom == data.Data.Inst.City.kingdom;
    }

    /// <summary>
    /// Each pool starts with POOL_SIZE instances. Monster pools are keyed by prefab name, so a
    /// later monster id with the same prefab replaces the entry with a new pool of that same
    /// prefab.
    /// </summary>
    private void _initObjectPool() 
    {
        poolDict = new Dictionary<WorldType, GameObjectPool>();
        foreach (var key in modelNameDict.Keys) 
        {
            poolDict.Add(key, new GameObjectPool(POOL_SIZE, modelNameDict[key]));
        }

        monsterPoolDict = new Dictionary<string, GameObjectPool>();
        foreach (string mid in Config.Inst.MonsterHash.Keys())
        {
            string value = PrefabConf.Inst[mid];
            monsterPoolDict[value] = new GameObjectPool(POOL_SIZE, GameUtils.FormatStr("Prefabs/Monsters/Monsters_H/{0}/{0}_H", value));
        }
    }

    #region 调试城堡跨区占领逻辑    
    /// <summary>
    /// Debug helper in this region: places a red-tinted grid marker on a cell and, if the marker
    /// has no levelInfo child, adds a label showing the cell's decoded x and y.
    /// </summary>
    private void _addForbitXyTest(int xy)
    {
        Vector2 xy2D = GameUtils.DecodeLocation(xy);
        GameObject grid = Resources.Load<GameObject>("Prefabs/Map/placegrid_2");
        if (grid != null)
        {
            GameObject newGrid = Instantiate(grid) as GameObject;
            Vector3 oldP = GameUtils.Location2Point(xy, false);
            // Height 0.2 lifts the marker just above the ground, as the placement grid does in
            // _enterPlaceMode.
            newGrid.transform.position = new Vector3(oldP.x, 0.2f, oldP.z);

            if(newGrid != null)
            {
                Renderer r = newGrid.GetComponent<Renderer>();
                r.material.color = Color.red;
            }
            
            Transform t = newGrid.transform.Find("levelInfo");
            if(t == null)
            {
                GameObject levelInfo = Instantiate(Resources.Load<GameObject>("Prefabs/MapBuildings/levelInfo")) as GameObject;
                levelInfo.name = "TlevelInfo";
                levelInfo.transform.parent = newGrid.transform;
                levelInfo.transform.localPosition = new Vector3(0.25f, 0.01f, -3.02f);
                levelInfo.layer = 0;
                UIPanel info = levelInfo.GetComponent<UIPanel>();
                UILevelInfo panel = (UILevelInfo)info.ui;
                panel.nameTxtWithBlood.text = "(" + xy2D.x + "," + xy2D.y + ")";
                panel.bloodState.SetSelectedPage("show");
            }
        }
    }
    #endregion

    /// <summary>
    /// Gets the managers, builds tables and pools, then creates the dictionaries. GetMapElements is
    /// registered for PAN_GESTURE_DONE so every finished pan reloads the window; OnDestroy removes
    /// it.
    /// </summary>
    void Awake()
    {
        this.networkManager = GameSystem.Inst.GetManager<NetworkManager>();
        this.UIManager = GameSystem.Inst.GetManager<UIManager>();

        this._initModelName();
        this._initObjectPool();

        elementDict = new Dictionary<int, GameObject>();
        infoDict = new Dictionary<int, object>();
        troopsFootDict = new Dictionary<int, FootPrint>();
        battleTroopsDict = new Dictionary<int, MarchingTroopsAction>();
        unionCastleXyDict = new Dictionary<int, int>();
        territoryDict = new Dictionary<int, TerritoryAction>();

        GameNotification.Inst.AddObserver(NotificationType.PAN_GESTURE_DONE, GetMapElements);
        forbidXys = new HashSet<int>();
    }

    /// <summary>
    /// Order matters: MapData is reset before InitPosition moves the camera and starts the first
    /// load, and initLater opens the cloud transition at the end of the frame. A saved field of
    /// view is applied and followed by ScaleGestureDone so the cache and shadows match the restored
    /// zoom.
    /// </summary>
    void Start()
    {
		LogUtils.D(worldParams);
        GameNotification.Inst.AddObserver(NotificationType.SCALE_GESTURE_DONE, ScaleGestureDone);
        this.InitGesture();

        
        data.MapData.Inst.Reset();
        // Caches the current camera position in cameraPos for the land check in Update.
        Vector2 center = CenterPos();
        this.StartCoroutine(InitPosition());

        this.StartCoroutine(initLater());

        // 相机区域视野设置
        if (LocalCache.Inst.WorldFieldOfView > 0)
        {
            ObjectUtils.CameraControl().SetFieldOfView(LocalCache.Inst.WorldFieldOfView);
            // 这句是为了同步UI位置
            UIManager.ResetWorldUIPosition();
            ScaleGestureDone();
        }

        manager.UIManager.Inst.RestoreAllUI();

        GameTips.EnableTip();
    }

    /// <summary>
    /// Waits until the end of the frame, then opens the cloud transition with temple setup as its
    /// completion callback and broadcasts the centre cell.
    /// </summary>
    private IEnumerator initLater()
    {
        yield return new WaitForEndOfFrame();

        UICloudSpineLoad.Inst.Open(InitWorldDataAfterCloud);

        this.SetCenterPos();
    }

    /// <summary>
    /// Runs when the cloud transition calls back, so temple models are built after it opens.
    /// </summary>
    private void InitWorldDataAfterCloud()
    {
        this._initTemples();
    }

    /// <summary>
    /// Saves the field of view so Start can restore it next time, then asks for a shadow refresh.
    /// </summary>
    private void ScaleGestureDone(Params _params = null)
    {
        LocalCache.Inst.WorldFieldOfView = Camera.main.fieldOfView;
        this._refreshStaticShadow();
    }

    /// <summary>
    /// Places a base and a model for each configured temple at its cell; the capital temple gets
    /// the larger base and a model raised 3 instead of 1.5. These objects are not stored in
    /// elementDict, and clicks find temples through _getTemple and infoDict instead.
    /// </summary>
    private void _initTemples() 
    {
        foreach (config.Temple t in Config.Inst.TempleHash.Values())
        {
            Vector3 position = GameUtils.Location2Point(t.X, t.Y);
            float levelOffsetZ;

            GameObject prefab;
            if (Config.Inst.TempleIds.CapitalTempleId == t.Id)
            {
                // 主神
                prefab = Resources.Load<GameObject>("Prefabs/MapBuildings/jianzhudizuo_4X4");
                levelOffsetZ = 3f;
            }
            else
            {
                // 其他神
                prefab = Resources.Load<GameObject>("Prefabs/MapBuildings/jianzhudizuo_3X3");
                levelOffsetZ = 1.5f;

            }
            if (prefab != null)
            {
                GameObject clone = Instantiate(prefab) as GameObject;
                clone.transform.position = position;
            }
            // 抬高神祇的模型
            position.y = levelOffsetZ;

            GameObject templePrefab = Resources.Load<GameObject>(GameUtils.FormatStr("Prefabs/MapBuildings/{0}", t.Prefab));
            if (templePrefab != null)
            {
                GameObject cloneTemple = Instantiate(templePrefab) as GameObject;
                cloneTemple.transform.position = position;
            }

        }
    }

    /// <summary>
    /// Scans all temples for one whose X and Y equal the decoded cell and returns its key, or null.
    /// Only the exact temple cell matches, not the area around it.
    /// </summary>
    private string _getTemple(int xy) 
    {
        foreach (KeyValuePair<string, config.Temple> _data in config.Config.Inst.TempleHash.Dict) {
            string id = _data.Key;
            config.Temple temple = _data.Value;
            Vector2 tXy = GameUtils.DecodeLocation(xy);
            if (temple.X == (int)tXy.x && temple.Y == (int)tXy.y) {
                return id;
            }
        }
        return null;
    }

    /// <summary>
    /// Unregisters both notification handlers and the gesture callbacks so the singletons stop
    /// calling into this destroyed object. An exception from DestroyAllUI is logged and not
    /// rethrown.
    /// </summary>
    void OnDestroy()
    {
        GameNotification.Inst.RemoveObserver(GetMapElements);
        GameNotification.Inst.RemoveObserver(ScaleGestureDone);
        GestureManager inst = GestureManager.Inst; 
        if (inst != null)
            inst.RemoveCallbacks();

        if (menuView != null)
            menuView.Dispose();
        try
        {
            manager.UIManager.Inst.DestroyAllUI();
        }
        catch (Exception e)
        {
            Debug.Log("DestroyAllUI error:" + e.Message);
        }
        
    }

    /// <summary>
    /// Moves the camera to the first cell to show and starts the first load. When the city has no
    /// kingdom, no cell or a destroyed wall, it first waits for PositionUser to have the server
    /// place the city. PositionUser leaves worldParams with xy -1, so the else branch then uses the
    /// city xy while worldParams stays set with transferDone for _processElementResp.
    /// </summary>
    private IEnumerator InitPosition()
    {
            if (data.Data.Inst.City.kingdom == string.Empty || data.Data.Inst.City.xy == 0 || data.Data.Inst.WallState.state == nornera.proto.WallState.StateType.STATE_DESTROYED)
            {
                Vector2 centerPos = CenterPos();
                int centerX = GetLocation(centerPos.x, true);
                int centerY = GetLocation(centerPos.y, false);
                // Yielding an IEnumerator runs it as a nested coroutine, and this one resumes once
                // PositionUser ends.
                yield return PositionUser();
            }
            int xy = -1;
            // An xy of 0 or more means the caller asked for a specific cell; an empty kingdom in
            // that request means the player's own kingdom.
            if (worldParams != null && worldParams.xy >= 0)
            {
                xy = worldParams.xy;
                if (string.IsNullOrEmpty(worldParams.kingdom))
                {
                    this.kingdom = data.Data.Inst.City.kingdom;
                }
                else
                {
                    this.kingdom = worldParams.kingdom;
                }
                // Cleared so the requested target applies only to this entry.
                worldParams = null;
            }
            else
            {
                xy = data.Data.Inst.City.xy;
                this.kingdom = data.Data.Inst.City.kingdom;
            }
            Vector3 position = this.Location2Point(xy);
            // Camera height is kept; only x and z move, offset so the target sits at the view
            // centre.
            Camera.main.transform.position = new Vector3(position.x + focusPositionOffset.x, Camera.main.transform.position.y, position.z + focusPositionOffset.y);
            UIManager.ResetWorldUIPosition();
            this.GetMapElements();
       
    }

    /// <summary>
    /// Public way to centre on a cell. Pass clearSelectedTroops true to stop Update from pulling
    /// the camera back to a followed troop.
    /// </summary>
    public void CameraPosition(int xy, bool clearSelectedTroops = false)
    {
        
        if (clearSelectedTroops)
            this.selectedTroopsObject = null;
        Vector3 position = Location2Point(xy);
        this.CameraPosition(position);
    }

    /// <summary>
    /// Every camera jump re-anchors world UI and starts a load pass for the new window.
    /// </summary>
    private void CameraPosition(Vector3 position)
    {
        Camera.main.transform.position = new Vector3(position.x + focusPositionOffset.x, Camera.main.transform.position.y, position.z + focusPositionOffset.y);
        UIManager.ResetWorldUIPosition();
        this.GetMapElements();
    }

    ///// 被围城，新手状态下等被摧毁， 改变xy， 
    private IEnumerator PositionUser()
    {
        // Closes all UI, sets worldParams so the player's castle plays the move effect when it
        // next loads, then sends the position request and waits frame by frame until the callback
        // sets networkReturn. With a destroyed wall and no tip shown yet, the request goes out
        // only after the player confirms the tip.
        bool networkReturn = false;
        manager.UIManager.Inst.CloseAll();
        // xy -1 makes InitPosition fall back to the city xy, and transferDone makes
        // _processElementResp play the effect on the player's castle.
        worldParams = new WorldParams()
        {
            xy = -1,
            kingdom = data.Data.Inst.City.kingdom,
            transferDone = true
        };
        if (!RoleCommon.Inst.ShowedBeatedUITip && data.Data.Inst.WallState.state == nornera.proto.WallState.StateType.STATE_DESTROYED)
        {
            manager.UIManager.Inst.ConfirmTip(Locale.Text(LocaleKey.World_beatedToFly), () =>
            {
                var req = new nornera.proto.PositionUserReq();
                networkManager.HandleProcess((short)MsgId.ID_POSITION_USER, ProtoUtils.ToArray<nornera.proto.PositionUserReq>(req), 
                    (byte[] pbByteArray) =>
                    {
                        networkReturn = true;
                    }
                 );
            }, true);
        }
        else
        {
            var req = new nornera.proto.PositionUserReq();
            networkManager.HandleProcess((short)MsgId.ID_POSITION_USER, ProtoUtils.ToArray<nornera.proto.PositionUserReq>(req),
                (byte[] pbByteArray) =>
                {
                    networkReturn = true;
                    RoleCommon.Inst.ShowedBeatedUITip = false;
                }
             );
        }

        // The coroutine does not finish until a response arrives.
        while (networkReturn == false)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Each frame: builds land when the camera has drifted, keeps the camera and menu on a followed
    /// troop, runs the expiry sweep once per second, and lets each footprint update its active
    /// state.
    /// </summary>
    void Update()
    {
        Vector3 currentCameraPos = Camera.main.transform.position;
        // Land is built when camera x moves more than RANGE units or camera height moves more than
        // 1 from cameraPos. cameraPos changes only in CenterPos and SetCenterPos, so this repeats
        // each frame until one of them runs.
        if (Mathf.Abs(currentCameraPos.x - cameraPos.x) > RANGE || Mathf.Abs(currentCameraPos.y - cameraPos.y) > 1)
        {
            data.MapData.Inst.CreateLand((short)CenterPosX(currentCameraPos.x),(short)CenterPosY(currentCameraPos.z), false);
        }

        // While following a troop, CameraPosition moves the camera and starts a load pass every
        // frame, and the menu is re-anchored to the troop's current position.
        if (this.selectedTroopsObject != null)
        {
            if (menuView != null && menuView.Show == false && jumpToTroopsMenuShow == true)
            {
                _showTroopsMenu(this.selectedTroopsObject.transform.position);
                jumpToTroopsMenuShow = false;
            }
            if (menuView != null)
                menuView.ResetXy(this.selectedTroopsObject.transform.position, -1);
            this.CameraPosition(this.selectedTroopsObject.transform.position);
        }
        else if (menuView != null && menuView.IsTroops)
        {
            // Nothing is followed but a troop menu is still open, so it is closed.
            this._hideMenu();
        }

        timeElapse += Time.deltaTime;
        // The sweep runs at most once per second; any time past one second is dropped when the
        // counter resets.
        if (timeElapse > 1)
        {
            _checkWorldObjectVisible();
            timeElapse = 0;
        }

        // Each footprint decides its own visibility in CheckActive.
        Dictionary<int, FootPrint>.Enumerator troopsFootDictEnumerator = this.troopsFootDict.GetEnumerator();
        while (troopsFootDictEnumerator.MoveNext())
        {
            troopsFootDictEnumerator.Current.Value.CheckActive();
        }

    }

    /// <summary>
    /// Registers one tap handler with GestureManager; taps on FairyGUI UI are ignored. In placement
    /// mode, a tap beginning on the placement grid starts a drag, and a tap ending elsewhere leaves
    /// the mode. Otherwise only tap ends are handled, by raycast to a troop or to a ground cell.
    /// </summary>
    private void InitGesture() 
    {
        GestureManager.Inst.TapCallback((TapGesture gesture) => {
            if (Stage.isTouchOnUI) 
            {
                return;
            }

            if (placeMode != PlaceMode.NONE) 
            {
                // placementSelected keeps a second began event from restarting a drag already
                // under way.
                if (gesture.State == GestureState.BEGAN && placementSelected == false) 
                {
                    RaycastHit hit;
                    Ray ray = Camera.main.ScreenPointToRay(new Vector3(gesture.Position.x, gesture.Position.y, 0));
                    if (Physics.Raycast(ray, out hit)) 
                    {
                        // _enterPlaceMode names the grid PlaceGrid or PlaceGrid4, so both sizes
                        // are accepted.
                        if (hit.collider.name == "PlaceGrid" || hit.collider.name == "PlaceGrid4") 
                        {
                            this._startMovePlacement();
                        }
                    }
                } 
                else if (gesture.State == GestureState.ENDED) 
                {
                    // The drag ends here whatever was hit.
                    placementSelected = false;
                    RaycastHit hit;
                    Ray ray = Camera.main.ScreenPointToRay(new Vector3(gesture.Position.x, gesture.Position.y, 0));
                    if (Physics.Raycast(ray, out hit)) 
                    {
                        // A tap ending off the grid cancels placement; one ending on it shows the
                        // confirm menu again. A tap that hits nothing leaves placement as it is.
                        if (hit.collider.name != "PlaceGrid" && hit.collider.name != "PlaceGrid4") 
                        {
                            this.ExitPlaceMode();
                        } 
                        else if (menuView != null) 
                        {
                            menuView.Show = true;
                        }
                    }
                }
            } 
            else if (gesture.State == GestureState.ENDED) 
            {
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(new Vector3(gesture.Position.x, gesture.Position.y, 0));
                if (Physics.Raycast(ray, out hit)) 
                {
                    // Clears the previous highlight and restores the label hidden for the previous
                    // menu before the new hit is handled.
                    MusicUtils.PlayDefaultSound();
                    if (this.selectedGrid != null) 
                    {
                        this.selectedGrid.SetActive(false);
                    }
                    if (this.selectedCircle != null) 
                    {
                        this.selectedCircle.SetActive(false);
                    }
                    if (this.selectedMapBuilding != null) 
                    {
                        this._levelInfoVisible(selectedMapBuilding, true);
                    }

                    // Troop objects carry TROOPS_TAG; selecting one makes Update follow it.
                    if (hit.collider.tag == TROOPS_TAG) 
                    {
                        this.selectedTroopsObject = hit.collider.gameObject;
                        this.jumpToTroopsMenuShow = false;
                        MarchingTroopsAction marchingAction = this.selectedTroopsObject.GetComponent<MarchingTroopsAction>();
                        if (marchingAction != null) 
                        {
                            Vector3 position = this.selectedTroopsObject.transform.position;
                            this.CameraPosition(position);

                            Params _params = new Params();
                            _params["kingdom"] = this.kingdom;
                            // The menu for a troop is keyed on the troop's target cell, not on
                            // where it is now.
                            _params["xy"] = marchingAction.troopsData.targetXy;
                            _params["elementInfo"] = marchingAction.troopsData;
                            this._showMenu(position, _params);
                        }
                    } 
                    else 
                    {
                        this.selectedTroopsObject = null;
                        int xy = -1;
                        // Only hits on the ground plane give a cell from the hit point; hits on
                        // any other collider pass -1.
                        if (hit.collider.name == "Plane") {
                            xy = this.Point2Location(hit.point.x, hit.point.z);
                        }
                        this._clickOnElement(xy);
                    }
                } 
                else 
                {
                    if (menuView != null && menuView.Show) 
                    {
                        this._hideMenu();
                    }
                }
            }
        });
    }

    /// <summary>
    /// Converts a world coordinate to a 1-based cell index. Cells are 10 units wide over -5000 to
    /// 5000; x cells count up as world x falls, and y cells count up as world z rises. Point 0
    /// gives 5000 / 10 + 1 = 501, x 4995 gives cell 1, and x -5000 gives 1001, which is clamped to
    /// MAX_POS.
    /// </summary>
    private int GetLocation(float point, bool isX)
    {
        float distance = isX ? 5000f - point : 5000f + point;
        return Mathf.Clamp((int)(distance / 10f) + 1, 1, MAX_POS);
    }

    /// <summary>
    /// World x and z to an encoded cell; callers pass z as y.
    /// </summary>
    private int Point2Location(float x, float y)
    {
        return GameUtils.EncodeLocation(GetLocation(x, true), GetLocation(y, false));
    }

    /// <summary>
    /// Single-cell position of a cell; Location2CastlePoint passes true for the 2x2 anchor used by
    /// castles, union castles and monsters.
    /// </summary>
    private Vector3 Location2Point(int xy)
    {
        return GameUtils.Location2Point(xy, false);
    }

    private Vector3 Location2CastlePoint(int xy)
    {
        return GameUtils.Location2Point(xy, true);
    }

    /// <summary>
    /// Handles a tap on a cell. The cell is first mapped to the key of any 2x2 element covering it.
    /// Empty cells get the grid highlight, unless they are a temple cell or inside a temple's
    /// forbidden area, which return early. Monsters open their info view, vortexes go to the rally
    /// flow, and everything else opens the world menu, after a short gray flash when a scene object
    /// sits there.
    /// </summary>
    private void _clickOnElement(int xy) 
    {
        object elementInfo = null;
        xy = this._getElementXy(xy);
        this.infoDict.TryGetValue(xy, out elementInfo);
        // Tapping empty ground while a menu is open only closes the menu.
        if (elementInfo == null && menuView != null && menuView.Show) 
        {
            this._hideMenu();
            return;
        }
        Params _params = new Params();
        _params["xy"] = xy;
        _params["kingdom"] = kingdom;
        if (elementInfo != null)
        {
            _params["elementInfo"] = elementInfo;
        }
        else 
        {
            // A temple cell with no temple record is found from config, and the click then ends
            // after logging.
            string templeId = _getTemple(xy);
			if (templeId != null) {
				_params ["templeId"] = templeId;
                LogUtils.D("点击了神祇：" + templeId);
				return;
			}

            if (_isTempleForbid(xy))
            {
                LogUtils.D("神祇禁入地");
                return;
            }


            // The highlight is created once and reused by later clicks.
            if (selectedGrid == null)
            {
                selectedGrid = Instantiate(Resources.Load<GameObject>("Prefabs/Map/grid")) as GameObject;
            }
            selectedGrid.SetActive(true);
            Vector3 position = Location2Point(xy);
            position.y = 0.1f;
            selectedGrid.transform.position = position;
        }

        // 如果是野怪，直接打开详情界面
        if (elementInfo is nornera.proto.WorldMonster) 
        {
            if (menuView != null && menuView.Show) 
            {
                menuView.Show = false;
            }
            this.UIManager.OpenFull<MonsterInfoView>(_params);
            return;
        }

        // 如果点击了泉眼
        if (elementInfo is WorldVortex) 
        {
            WorldVortex vortex = elementInfo as WorldVortex;
            if (menuView != null && menuView.Show) 
            {
                this._hideMenu();
            }
            if (!InMyKingdom()) 
            {
                UIManager.ReportNetError(RetCode.TROOPS_TARGET_KINGDOM_DIFF);
                return;
            }
            // When CheckTroopsValid refuses a rally on this cell, nothing more happens here.
            if (TroopsCommon.Inst.CheckTroopsValid(nornera.proto.Troops.TroopTask.TASK_RALLY, xy)) 
            {
                // 本联盟的泉眼才能去集结
                if (vortex.unionId == data.Data.Inst.User.unionId) 
                {
                    // 集结符合条件，去选择出发时间
                    this.UIManager.OpenWindow<RallyTimeChooseView>(new Params() {
                        {"kingdom", this.kingdom},
                        {"targetXy", xy},
                        {"targetMapType", MAP_TYPE.VORTEX}
                    });
                }
                else
                {
                    this.UIManager.Tips(MessageKey.WorldScene_uniqueVortex, GameTips.TIPSICON.ALERT);
                }
            }
            return;
        }

        // 2x2 elements anchor their menu and selection circle at the castle point.
        UnityEngine.Vector3 menuLocation = this.Location2Point(xy);
        if (this._is4GridInfo(elementInfo)) 
        {
            menuLocation = Location2CastlePoint(xy); 
        }
        if (elementInfo != null) 
        {
            if (selectedCircle == null) 
            {
                selectedCircle = Instantiate(Resources.Load<GameObject>("Prefabs/Map/selected")) as GameObject;
            }
            selectedCircle.SetActive(true);
            Vector3 position = menuLocation;
            position.y = 0.1f;
            selectedCircle.transform.position = position;
        }

        // TryGetValue also stores the building in selectedMapBuilding so the next tap can restore
        // its label; when there is none, the field is set to null.
        if (this.elementDict.TryGetValue(xy, out selectedMapBuilding)) 
        {
            // The menu opens from the completion callback of the gray tween, after the label is
            // hidden, and the building is then faded back to white.
            this.SetBuildingGray(this.selectedMapBuilding, true, () => 
            {
                this._levelInfoVisible(this.selectedMapBuilding, false);
                this._showMenu(menuLocation, _params);
                this.SetBuildingGray(this.selectedMapBuilding, false);
            });
        } 
        else 
        {
            this._showMenu(menuLocation, _params);
        }
    }

    /// <summary>
    /// Every caller in this class checks menuView for null before calling.
    /// </summary>
    private void _hideMenu() 
    {   
        this.menuView.Show = false;
        if (this.selectedGrid != null) 
        {
            this.selectedGrid.SetActive(false);
        }
        if (this.selectedCircle != null) 
        {
            this.selectedCircle.SetActive(false);
        }
    }

    /// <summary>
    /// Creates the world menu on first use and re-initialises it later. The anchor is projected to
    /// the screen, y is flipped from Unity's bottom-left screen origin to FairyGUI's top-left one,
    /// and a box 338 wide, reaching 288 above and 50 below the anchor, is handed to the camera
    /// control to keep on screen.
    /// </summary>
    private void _showMenu(Vector3 menuLocation, Params _params) 
    {
        if (this.menuView == null) 
        {
            this.menuView = this.UIManager.CreateWorldUI<WorldMenuView>(menuLocation, _params);
        } 
        else 
        {
            this.menuView.Show = true;
            this.menuView.Init(menuLocation, _params);
        }
        Vector3 screenPos = Camera.main.WorldToScreenPoint(menuLocation);
        screenPos.y = Screen.height - screenPos.y;
        Vector2 localPos = GRoot.inst.GlobalToLocal(screenPos);
        Vector2 menuMin = new Vector2(localPos.x - 169f, localPos.y - 288f);
        Vector2 menuMax = new Vector2(localPos.x + 169f, localPos.y + 50f);
        ObjectUtils.CameraControl().AdjustCameraPosition(menuMin, menuMax);
    }

    /// <summary>
    /// Reverses the projection in _showMenu: a FairyGUI local point goes to the screen, y is
    /// flipped back, and the result becomes a world point 250 units in front of the camera.
    /// </summary>
    private Vector3 _local2world(Vector2 pos) 
    {
        Vector3 globalPos = GRoot.inst.LocalToGlobal(pos);
        globalPos.z = 250;
        globalPos.y = Screen.height - globalPos.y;
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(globalPos);
        return worldPos;
    }

    /// <summary>
    /// Checks whether a FairyGUI point lies within a 150-unit border, scaled by contentScaleFactor.
    /// If it does, the camera slides over 0.5 s so the point moves inward by that gap plus 80
    /// horizontally or 250 vertically. With scale factor 1 and x 100, needX is 150 - 100 + 80 =
    /// 130.
    /// </summary>
    private void _adjustCameraAvoidCloseEdge(Vector2 menuLocation) 
    {
        
        float border = 150 / GRoot.contentScaleFactor;
        float borderY = 150 / GRoot.contentScaleFactor;
        float needX = 0;
        float needY = 0;
        var f1 = 80 / GRoot.contentScaleFactor ;//宽度左右需要的额外距离
        var f2   = 250 / GRoot.contentScaleFactor ;//高度需要的额外距离
        if (menuLocation.x < border)
        {
            needX = border - menuLocation.x  + f1;
        }
        else if (menuLocation.x > GRoot.inst.width - border)
        {
            needX = -(menuLocation.x - (GRoot.inst.width - border)  + f1);
        }
        if (menuLocation.y < borderY)
        {
            needY = borderY - menuLocation.y + f2;
        }
        else if (menuLocation.y > GRoot.inst.height - borderY)
        {
            needY = -(menuLocation.y - (GRoot.inst.height - borderY) + f2 );
        }

        // Nothing moves when both shifts are zero.
        if (Math.Abs(needX) > float.Epsilon || Math.Abs(needY) > float.Epsilon)
        {
            Vector3 currentCameraPos = Camera.main.transform.position;
            Vector3 worldPosA = this._local2world(menuLocation);
            Vector3 worldPosB = this._local2world(menuLocation + new Vector2(needX,needY));
            // The camera moves by the world distance between the point and its shifted copy, so
            // the world point at A ends up where the shifted screen position is.
            Vector3 newPosition = new Vector3(currentCameraPos.x + worldPosA.x - worldPosB.x,
                                currentCameraPos.y, currentCameraPos.z + worldPosA.z - worldPosB.z);
            LogUtils.D("========>worldPosA=" + worldPosA + ", worldPosB=" + worldPosB);

            // On completion PAN_GESTURE_DONE is sent, which Awake routed to GetMapElements, so the
            // window reloads after the slide.
            Tweener tweener = Camera.main.transform.DOMove(newPosition, 0.5f).OnComplete(() =>{
                GameNotification.Inst.SendNotifiaction(NotificationType.PAN_GESTURE_DONE);  
            });
            // World UI is re-anchored on every tween step while the camera moves.
            tweener.OnUpdate(() =>
            {
                if (UIManager)
                {
                    this.UIManager.ResetWorldUIPosition();
                }
            });
        }
    }

    /// <summary>
    /// Tweens every renderer whose material has a _Color property to gray or white over 0.15 s. The
    /// callback is attached to the first such tween only, so it runs once; with no such renderer it
    /// runs at once.
    /// </summary>
    private void SetBuildingGray(GameObject building, bool isGray, TweenCallback action = null) 
    {
        Renderer[] rendererList = building.GetComponentsInChildren<Renderer>();
        bool executed = false;
        foreach (Renderer r in rendererList) 
        {
            if (r.material != null && r.material.HasProperty("_Color")) 
            {
                Color c = isGray ? Color.gray : Color.white;
                var tweener = r.material.DOColor(c, 0.15f);
                if (action != null && executed == false) 
                {
                    tweener.OnComplete(action);
                    executed = true;
                }
            }
        }

        if (action != null && executed == false) 
        {
            action();
            executed = true;
        }
    }

    /// <summary>
    /// True when the cell is inside the 21-by-21 square centred on the given cell, borders
    /// included.
    /// </summary>
    private bool _inRange(int x, int y, int centerX, int centerY)
    {
        if (x <= centerX + RANGE && x >= centerX - RANGE && y <= centerY + RANGE && y >= centerY - RANGE)
        {
            return true;
        }
        return false;
    }

    /// 计算是否需要取更新数据
    public bool InRange(int x, int y, int centerXy)
    {
        // Uses the decoded centerXy when it is positive, else the centre of the last loaded
        // window; the half-width is a literal 10, equal to RANGE.
        Vector2 compare = this.lastPos;
        if (centerXy > 0)
        {
            compare = GameUtils.DecodeLocation(centerXy);
        }
        float compareX = compare.x;
        float compareY = compare.y;
        if (x <= compareX + 10 && x >= compareX - 10 && y <= compareY + 10 && y >= compareY - 10)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Caches the camera position and returns the map point under the view centre, as x and z.
    /// </summary>
    private Vector2 CenterPos()
    {
        cameraPos = Camera.main.transform.position;
        return new Vector2(CenterPosX(cameraPos.x), CenterPosY(cameraPos.z));
    }

    private float CenterPosX(float cameraPosX) 
    {
        return cameraPosX + 65.6f;
    }

    private float CenterPosY(float cameraPosZ)
    {
        return cameraPosZ - 113.5f;
    }

    /// <summary>
    /// Bounds match the span that GetLocation maps onto cells.
    /// </summary>
    private bool InMap(Vector2 pos)
    {
        return pos.x >= -5000 && pos.x <= 5000 && pos.y >= -5000 && pos.y <= 5000;
    }

	/// <summary>
	/// Caches the camera position and broadcasts the centre cell through MAP_CENTER_XY_CHANGE
	/// without loading any elements.
	/// </summary>
	public void SetCenterPos() 
    {
        this.cameraPos = Camera.main.transform.position;
        int centerX = this.GetLocation(this.CenterPosX(this.cameraPos.x), true);
        int centerY = this.GetLocation(this.CenterPosY(this.cameraPos.z), false);
        int centerXy = GameUtils.EncodeLocation(centerX, centerY);
		//通知用的
		GameNotification.Inst.SendNotifiaction(NotificationType.MAP_CENTER_XY_CHANGE, new Params()
            {
                {"xy", centerXy}
            });
	}

 	/// <summary>
 	/// Drops every element and footprint, then reloads the window from scratch. Keys are copied to
 	/// arrays first because RemoveObject and RemoveTroops remove entries from the dictionaries
 	/// being walked. With lastPos x at -1000, _inRange is false for every real cell, so the whole
 	/// window is requested, and the old-window loop in _getMapElements does nothing since its x
 	/// range runs from 1 to -990.
 	/// </summary>
 	public void RefreshMap()
    {
        int[] array = new int[this.infoDict.Count];
        this.infoDict.Keys.CopyTo(array, 0);
        for (int i = 0; i < array.Length; i++)
        {
            // RemoveObject only acts on cells in elementDict, so records with no scene object,
            // such as temple records, stay in infoDict.
            this.RemoveObject(array[i]);
        }
        int[] array2 = new int[this.troopsFootDict.Count];

        this.troopsFootDict.Keys.CopyTo(array2, 0);
        for (int j = 0; j < array2.Length; j++)
        {
            this.RemoveTroops(array2[j]);
        }

		this.lastPos = new Vector2(-1000, 1000);
        this.GetMapElements();
    }

    /// <summary>
    /// Entry point for notifications and camera moves; the load runs as a coroutine so it can wait
    /// for the server.
    /// </summary>
    public void GetMapElements(Params _params = null)
    {
        StartCoroutine(_getMapElements());
    }

    /// <summary>
    /// Loads the window around the current centre cell. Cells in the new window but not the old one
    /// are requested. Cells in the old window but not the new one are cleared, along with their
    /// forbidden marks, territory cells and union castle index entries. lastPos is updated before
    /// the request goes out, and the coroutine waits for the response, whose handling runs as its
    /// own coroutine. Moving from (500,500) to (503,500) requests x 511 to 513 for y 490 to 510, 63
    /// cells, and clears x 490 to 492.
    /// </summary>
    public IEnumerator _getMapElements()
    {
        Vector2 centerPos = CenterPos();
        int centerX = GetLocation(centerPos.x, true);
        int centerY = GetLocation(centerPos.y, false);

        int centerXy = GameUtils.EncodeLocation(centerX, centerY);
        GameNotification.Inst.SendNotifiaction(NotificationType.MAP_CENTER_XY_CHANGE, new Params() { { "xy", centerXy } });

        // Land and trees use the raw centre point, not the cell index.
        data.MapData.Inst.CreateLand((short)centerPos.x, (short)centerPos.y);
        data.MapData.Inst.CreateTree((short)centerPos.x, (short)centerPos.y);

        // Lets each footprint decide whether it still belongs to the new window before new data
        // arrives.
        this.CheckRemoveTroops(centerXy);

        GetMapElementsReq req = new GetMapElementsReq();
        req.kingdom = this.kingdom;
        req.centerXy = centerXy;

		//范围限制在 [1, MAX_POS] 内
        int maxX = Mathf.Min(centerX + RANGE,MAX_POS );
        int minX = Mathf.Max(centerX - RANGE, 1);
        int maxY = Mathf.Min(centerY + RANGE, MAX_POS);
        int minY = Mathf.Max(centerY - RANGE, 1);
        

        for (int x = minX; x <= maxX; x++)
        {
            for (int y = minY; y <= maxY; y++)
            {
				//只请求上一次范围之外的地块
                if (!_inRange(x, y, (int)this.lastPos.x, (int)this.lastPos.y))
                {
                    req.xys.Add(GameUtils.EncodeLocation(x, y));
                }
            }
        }

        // Old window bounds, clamped the same way; while lastPos holds the far-off start value,
        // the x range is empty.
        int maxXR = Mathf.Min((int)this.lastPos.x + RANGE, MAX_POS); 
        int minXR = Mathf.Max((int)this.lastPos.x - RANGE ,1); 
        int maxYR = Mathf.Min((int)this.lastPos.y + RANGE, MAX_POS);
        int minYR = Mathf.Max((int)this.lastPos.y - RANGE, 1);
        for (int x = minXR; x <= maxXR; x++)
        {
            for (int y = minYR; y <= maxYR; y++)
            {
                if (!_inRange(x, y, centerX, centerY))
                {
                    //移出范围的旧地块需要清除
                    int xy = GameUtils.EncodeLocation(x, y);

                    object ele;
                    if( infoDict.TryGetValue( xy, out ele ))
                    {
                        // The union castle index entry is dropped before RemoveObject clears the
                        // record it is read from.
                        if( ele is nornera.proto.WorldUnionCastle ){
                            unionCastleXyDict.Remove( (ele as nornera.proto.WorldUnionCastle).unionId );
                        }
                    }

                    RemoveObject(xy);
                    forbidXys.Remove(xy);
                    foreach( var territory in territoryDict.Values){
                        territory.RemoveXy( xy );
                    }
                }
            }
        }

        // Set before the response arrives, so a load pass started meanwhile compares against this
        // window.
        this.lastPos = new Vector2(centerX, centerY);
        // Nothing is sent when no new cells entered the window.
        if (req.xys.Count > 0)
        {
            bool respDone = false;
            this.networkManager.HandleProcess((short)MsgId.ID_GET_MAP_ELEMENTS, ProtoUtils.ToArray<GetMapElementsReq>(req), 
                (byte[] pbByteArray) =>
                {
                    // The flag is set before parsing, so the waiting loop ends on its next frame
                    // while placement continues in _processElementResp.
                    respDone = true;

                    GetMapElementsResp resp = ProtoUtils.ParseFrom<nornera.proto.GetMapElementsResp>(pbByteArray);
                    
                    StartCoroutine(this._processElementResp(resp));
                }
            );

            while (respDone == false)
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Applies a load response one category at a time, yielding a frame between categories to
    /// spread object creation. Union castles are indexed before territories so new territories can
    /// be given their castle cell. Territories that should be cleared are destroyed, and the rest
    /// are refreshed with the response centre. Deploy flags in worldParams are acted on only after
    /// all elements are placed, so the placement search sees occupied cells.
    /// </summary>
    IEnumerator _processElementResp(GetMapElementsResp resp)
    {
        if (resp.forbidXys != null && resp.forbidXys.Count > 0)
        {
            this.forbidXys.UnionWith(resp.forbidXys);
        }

        if (resp.worldCastles != null && resp.worldCastles.Count > 0)
        {
            foreach (nornera.proto.WorldCastle worldCastle in resp.worldCastles)
            {
                // A player castle seen while worldParams.transferDone is set counts as newly added
                // once, which plays the move effect in LocateCastle.
                bool newAdded = worldParams != null && worldParams.transferDone && worldCastle.uid == data.Data.Inst.User.uid;
                if (newAdded)
                {
                    worldParams.transferDone = false;
                }

                GameObject castlerObject = this.LocateCastle(worldCastle.xy, worldCastle.level,
                    worldCastle.protectEndTime, worldCastle.resourceProtectEndTime, worldCastle.fireEndTime, newAdded);
                this.infoDict[worldCastle.xy] = worldCastle;
                if (worldCastle.uid == data.Data.Inst.User.uid) 
                {
                    // During a move the player's old castle stays hidden; otherwise the shared
                    // pointer is attached to it.
                    if (placeMode == PlaceMode.TRANSFER) 
                    {
                        castlerObject.SetActive(false);
                    } else {
                        _createMyPointer(castlerObject);
                    }
                }
                // The sign id is the first vassal title, or "prisoner" when there is none but a
                // prisoner is held; an empty id removes any sign.
                string templeId = string.Empty;
                if (worldCastle.vassalTitleIds.Count > 0) {
                    templeId = worldCastle.vassalTitleIds[0];
                } else if (worldCastle.hasPrisoner) {
                    templeId = "prisoner";
                }
                this._createCastleTopSign(castlerObject, templeId, worldCastle.uid == data.Data.Inst.User.uid);

                // The player's own castle and castles of the player's union get the mySide label
                // style.
                bool isMySide = false
                                || worldCastle.uid == data.Data.Inst.User.uid
                                || this._checkSameUnion(worldCastle.unionId)
                                ;
                this._setLevelInfo(castlerObject, worldCastle.level, isMySide, worldCastle);
            }
        }

        yield return null;

        if (resp.worldMines != null && resp.worldMines.Count > 0)
        {
            foreach (nornera.proto.WorldMine worldMine in resp.worldMines)
            {
                // A mine shows a collecting marker while any user is collecting it.
                GameObject mine = this.LocateMine(worldMine.xy, worldMine.resourceId,(worldMine.collectingUid > 0) );
                this.infoDict[worldMine.xy] = worldMine;

                bool isMySide = false
                                || worldMine.collectingUid == data.Data.Inst.User.uid
                                || this._checkSameUnion(worldMine.unionId)
                                ;
                this._setLevelInfo(mine, worldMine.level, isMySide, worldMine);
            }
        }

        yield return null;

        if (resp.worldMonsters != null && resp.worldMonsters.Count > 0)
        {
            foreach (nornera.proto.WorldMonster worldMonster in resp.worldMonsters)
            {
                GameObject monster = this.LocateMonster(worldMonster.xy, worldMonster.mid, worldMonster.level, worldMonster.loseHealth);
                this.infoDict[worldMonster.xy] = worldMonster;

                // Monsters, and barbarians below, are labelled with isMySide false.
                this._setLevelInfo(monster, worldMonster.level, false, worldMonster);
            }
        }

        yield return null;

        if (resp.worldBarbarians != null && resp.worldBarbarians.Count > 0)
        {
            foreach (nornera.proto.WorldBarbarian worldBarbarian in resp.worldBarbarians)
            {
                GameObject barbarian = this.LocateGameObject(worldBarbarian.xy, WorldType.Babarian);
                this.infoDict[worldBarbarian.xy] = worldBarbarian;

                this._setLevelInfo(barbarian, worldBarbarian.level, false, worldBarbarian);
            }
        }

        yield return null;

        if (resp.worldTreasures != null && resp.worldTreasures.Count > 0)
        {
            foreach (nornera.proto.WorldTreasure worldTreasure in resp.worldTreasures)
            {
                GameObject obj = this.LocateGameObject(worldTreasure.xy, WorldType.Treasure);
                this._collectingObject(obj, WorldType.Treasure, worldTreasure.diggingUid > 0);
                this.infoDict[worldTreasure.xy] = worldTreasure;

                // Treasure level comes from config by tid; the label counts as mine when the
                // treasure's uid is the player's.
                this._setLevelInfo(obj, Config.Inst.TreasureHash[worldTreasure.tid].Level, worldTreasure.uid == data.Data.Inst.User.uid, worldTreasure);
            }
        }

        yield return null;

        if (resp.worldUnionCastles != null && resp.worldUnionCastles.Count > 0) 
        {
            foreach (nornera.proto.WorldUnionCastle worldUnionCastle in resp.worldUnionCastles) 
            {
                // Indexed before territories are handled later in this response, since they look
                // it up.
                this.unionCastleXyDict[worldUnionCastle.unionId] = worldUnionCastle.xy;
                GameObject prefab = this.LocateGameObject(worldUnionCastle.xy, WorldType.UnionCastle);
                // Union castles show a marker in any state other than normal, and the destroying
                // variant while destroying.
                this._collectingObject(
                    prefab, 
                    WorldType.UnionCastle, 
                    !(worldUnionCastle.unionCastleState == nornera.proto.WorldUnionCastle.UnionCastleState.STATE_NORMAL),
                    worldUnionCastle.unionCastleState == nornera.proto.WorldUnionCastle.UnionCastleState.STATE_DESTROYING
                );
                this.infoDict[worldUnionCastle.xy] = worldUnionCastle;

                bool isMySide = this._checkSameUnion(worldUnionCastle.unionId);
                this._setLevelInfo(prefab, (int)worldUnionCastle.level, isMySide, worldUnionCastle);
            }
        }

        yield return null;

        if (resp.worldOccupyTroops != null && resp.worldOccupyTroops.Count > 0) 
        {
            foreach (nornera.proto.WorldOccupyTroop worldOccupyTroop in resp.worldOccupyTroops) 
            {
                // Occupying troops get a scene object and a record but no level label.
                this.LocateGameObject(worldOccupyTroop.xy, WorldType.TroopsOccupy);
                this.infoDict[worldOccupyTroop.xy] = worldOccupyTroop;
            }
        }

        yield return null;

        if (resp.marchingTroopss != null && resp.marchingTroopss.Count > 0) 
        {
            foreach (nornera.proto.MarchingTroops troops in resp.marchingTroopss) 
            {
                this.LocateMarchingTroops(troops);
            }
        }

        yield return null;

        if (resp.worldBattles != null && resp.worldBattles.Count > 0) 
        {
            foreach (nornera.proto.WorldBattle worldBattle in resp.worldBattles) 
            {
                this.LocateBattleTroops(worldBattle); 
            }
        }

        yield return null;

        if (resp.worldVortexs != null && resp.worldVortexs.Count > 0) 
        {
            foreach (WorldVortex vortex in resp.worldVortexs) 
            {
                GameObject obj = this.LocateGameObject(vortex.xy, WorldType.Vortex);
                this.infoDict[vortex.xy] = vortex;
                // The player's own union vortex is hidden during a castle move.
                if (vortex.unionId == data.Data.Inst.User.unionId && placeMode == PlaceMode.TRANSFER) {
                    obj.SetActive(false);
                }
                // Vortex labels hide the level group, so 0 is passed as the level.
                this._setLevelInfo(obj, 0, (vortex.unionId == data.Data.Inst.User.unionId), vortex);
            }
        }
        yield return null;

        if (resp.worldTemples != null && resp.worldTemples.Count > 0) 
        {
            // Temple records are keyed by the temple's configured cell and get no scene object.
            foreach (WorldTemple _template in resp.worldTemples) {
                config.Temple template = config.Config.Inst.TempleHash[_template.tid];
                int xy = GameUtils.EncodeLocation(template.X, template.Y);
                this.infoDict[xy] = _template;
            }
        }

        yield return null;

        if (resp.worldUnionTerritorys != null && resp.worldUnionTerritorys.Count > 0) {
            foreach (nornera.proto.WorldUnionTerritory territory in resp.worldUnionTerritorys) {
                int unionId = territory.unionId;
                TerritoryAction action;
                if (!territoryDict.TryGetValue(unionId, out action))
                {
                    // 没有领土，需要根据XY初始化
                    GameObject actionDict = new GameObject();
                    actionDict.name = "Territory_" + unionId;
                    action = actionDict.AddComponent<TerritoryAction>();
                    // -1 is passed when the union castle is not among the loaded records.
                    int xy;
                    if (!unionCastleXyDict.TryGetValue(unionId, out xy)) {
                        xy = -1;
                    }
                    action.SetUnion(unionId, xy);
                    territoryDict[unionId] = action;
                }
                action.AddXy(territory.xy);
            }
        }

        //清除已经不存在的领土
        HashSet<int> removedterritoryIds = new HashSet<int>();
        // Removals are collected and applied after the loop because territoryDict cannot change
        // while it is enumerated.
        foreach (var checkTerritoryAction in territoryDict.Values)
        {
            if (checkTerritoryAction.ShouldClear()) {
                GameObject.Destroy(checkTerritoryAction.gameObject);
                removedterritoryIds.Add(checkTerritoryAction.UnionId);
            } else {
                checkTerritoryAction.RefreshChange((int)resp.centerXy);
            }
        }

        foreach (int removeId in removedterritoryIds)
        {
            territoryDict.Remove(removeId);
        }

        // Union castle or vortex placement waits until here so the centre search sees the elements
        // just loaded; each flag is cleared after one use.
        if (worldParams != null && worldParams.deployUnionCaslte) 
        {
            this.DeployUnionCastle();
            worldParams.deployUnionCaslte = false;
        }

        if (worldParams != null && worldParams.deployUnionVortex) 
        {
            this.DeployUnionVortex();
            worldParams.deployUnionVortex = false;
        }   

        this._refreshStaticShadow();
    }

    /// <summary>
    /// Attaches the single shared pointer to the given object, creating it on first use. For
    /// castle-tagged objects the tier is read from the third underscore-separated part of the name
    /// and looked up in myPointerOffsetDict; other objects get (0, 6, 1). If that lookup runs and
    /// fails, TryGetValue leaves the offset at zero.
    /// </summary>
    public void _createMyPointer(GameObject go) 
    {
        if (myPointer == null) 
        {
            myPointer = Instantiate(Resources.Load<GameObject>("Prefabs/MapBuildings/mypointer")) as GameObject;
            myPointer.name = "mypointer";
            myPointer.layer = 0;
        }
        // Reparenting moves the pointer off whichever castle held it before.
        myPointer.transform.parent = go.transform;
        Vector3 offest = new Vector3(0, 6f, 1);
        int level;
        if (go.tag == CASTLE_TAG && int.TryParse(go.name.Split(new char[] { '_' })[2], out level) && myPointerOffsetDict.TryGetValue(level, out offest))
        {
            myPointer.transform.localPosition = offest;
        }
        else
        {    
            myPointer.transform.localPosition = offest;
        }
    }

    /// <summary>
    /// Keeps at most one sign child, named castle_sign, on a castle. The sign is destroyed when the
    /// id is empty; otherwise it is created once and its icon path is built from the id. The
    /// player's own castle uses a fixed local position, other castles the tier offset from
    /// myPointerOffsetDict, which is zero if the lookup fails, and objects not tagged as castles
    /// (0, 6, 1).
    /// </summary>
    public void _createCastleTopSign(GameObject go, string singId, bool isMyself) 
    {
        /// 没有标记时需要移除标志
        Transform signTransfrom = go.transform.Find(CASTLE_SIGN_NAME);
        if ((signTransfrom != null) && string.IsNullOrEmpty(singId))
        {
            Destroy(signTransfrom.gameObject);
            return;
        }

        /// 正常情况，不为空
        if (string.IsNullOrEmpty(singId) == false)
        {
            GameObject signGo;
            if (signTransfrom == null) 
            {
                signGo = Instantiate(Resources.Load<GameObject>("Prefabs/MapBuildings/prisonersign")) as GameObject;
                signGo.name = CASTLE_SIGN_NAME;
                signGo.layer = 0;
                signGo.transform.parent = go.transform;
            }
            else
            {
                signGo = signTransfrom.gameObject;
            }
            // 设置图标
            UIPanel signPanel = signGo.GetComponent<UIPanel>();
            if (signPanel != null)
            {
                var castleTopSign = (UICastleTopSign)signPanel.ui;
                castleTopSign.signIcon.url = UIUitls.IconPath("Vassals", singId);

            }


            // 设置位置
            Vector3 offest = new Vector3(0, 6f, 1);
            int level;
            if (go.tag == CASTLE_TAG && int.TryParse(go.name.Split(new char[] { '_' })[2], out level))
            {
                myPointerOffsetDict.TryGetValue(level, out offest);
            }
            if (isMyself == true)
            {
                signGo.transform.localPosition = new Vector3( 1.29f, 6.4f, -0.7f); 
            }else{
                signGo.transform.localPosition = offest;
            }
        }
    }

    /// <summary>
    /// Applies a pushed change. Removals come first, then each category of records is handled as in
    /// _processElementResp but without yielding, and territories come last. Removing a union castle
    /// also destroys its territory and drops its index entry.
    /// </summary>
    public void MapElementChange(nornera.proto.MapElementNotify notify)
    {
        HashSet<int> changedEnemyCastleXy = new HashSet<int>();
        if (notify.removeXys != null && notify.removeXys.Count > 0)
        {
            foreach (int xy in notify.removeXys)
            {
                object elementInfo;
                if (infoDict.TryGetValue(xy, out elementInfo)) {
                    if (elementInfo is nornera.proto.WorldCastle) {
                        changedEnemyCastleXy.Add(xy);
                    }
                }
                // 处理联盟城堡
                if (elementInfo is nornera.proto.WorldUnionCastle)
                {
                    int unionId = (elementInfo as nornera.proto.WorldUnionCastle).unionId;
                    unionCastleXyDict.Remove(unionId);

                    TerritoryAction action;
                    if(territoryDict.TryGetValue(unionId, out action))
                    {
                        GameObject.Destroy(action.gameObject);
                        territoryDict.Remove(unionId);
                    }
                }

                RemoveObject(xy);
            }
        }

        if (notify.removeTroopsIds != null && notify.removeTroopsIds.Count > 0)
        {
            foreach (int troopsId in notify.removeTroopsIds)
            {
                this.RemoveTroops(troopsId);
            }
        }

        bool refreshShadow = false;
        if (notify.worldCastles != null && notify.worldCastles.Count > 0)
        {
            foreach (nornera.proto.WorldCastle worldCastle in notify.worldCastles)
            {
                // refreshShadow is true when this castle is new to infoDict. It is passed as
                // newAdded so the move effect plays, and that effect's tween refreshes shadows
                // when it ends. The variable keeps only the last castle's value.
                refreshShadow = !this.infoDict.ContainsKey(worldCastle.xy);
                this.infoDict[worldCastle.xy] = worldCastle;
                GameObject castleObject = this.LocateCastle(worldCastle.xy, worldCastle.level,
                    worldCastle.protectEndTime, worldCastle.resourceProtectEndTime, worldCastle.fireEndTime, refreshShadow);
                if (worldCastle.uid == data.Data.Inst.User.uid) 
                {
                    if (placeMode == PlaceMode.TRANSFER) 
                    {
                        castleObject.SetActive(false);
                    } 
                    else 
                    {
                        _createMyPointer(castleObject);
                    }
                }
                string templeId = string.Empty;
                if (worldCastle.vassalTitleIds.Count > 0) {
                    templeId = worldCastle.vassalTitleIds[0];
                } else if (worldCastle.hasPrisoner) {
                    templeId = "prisoner";
                }
                this._createCastleTopSign(castleObject, templeId, worldCastle.uid == data.Data.Inst.User.uid);

                bool isMySide = false
                                || worldCastle.uid == data.Data.Inst.User.uid
                                || this._checkSameUnion(worldCastle.unionId)
                                ;
                this._setLevelInfo(castleObject, worldCastle.level, isMySide, worldCastle);
            }
        }

        if (notify.worldMines != null && notify.worldMines.Count > 0)
        {
            foreach (nornera.proto.WorldMine worldMine in notify.worldMines)
            {
                this.infoDict[worldMine.xy] = worldMine;
                GameObject mine = this.LocateMine(worldMine.xy, worldMine.resourceId,(worldMine.collectingUid > 0 ));

                bool isMySide = false
                                || worldMine.collectingUid == data.Data.Inst.User.uid
                                || this._checkSameUnion(worldMine.unionId)
                                ;
                
                this._setLevelInfo(mine, worldMine.level, isMySide, worldMine);
            }
        }

        if (notify.worldMonsters != null && notify.worldMonsters.Count > 0)
        {
            foreach (nornera.proto.WorldMonster worldMonster in notify.worldMonsters)
            {
                this.infoDict[worldMonster.xy] = worldMonster;
                GameObject monster = this.LocateMonster(worldMonster.xy, worldMonster.mid, worldMonster.level, worldMonster.loseHealth);
                this._setLevelInfo(monster, worldMonster.level, false, worldMonster);
            }
        }

        if (notify.worldBarbarians != null && notify.worldBarbarians.Count > 0)
        {
            foreach (nornera.proto.WorldBarbarian worldBarbarian in notify.worldBarbarians)
            {
                this.infoDict[worldBarbarian.xy] = worldBarbarian;
                GameObject barbarian = this.LocateGameObject(worldBarbarian.xy, WorldType.Babarian);
                this._setLevelInfo(barbarian, worldBarbarian.level, false, worldBarbarian);
            }
        }

        if (notify.worldOccupyTroops != null && notify.worldOccupyTroops.Count > 0) 
        {
            foreach (nornera.proto.WorldOccupyTroop worldOccupyTroop in notify.worldOccupyTroops) 
            {
                this.infoDict[worldOccupyTroop.xy] = worldOccupyTroop;
                this.LocateGameObject(worldOccupyTroop.xy, WorldType.TroopsOccupy);
            }
        }

        if (notify.marchingTroopss != null && notify.marchingTroopss.Count > 0) 
        {
            foreach (nornera.proto.MarchingTroops troops in notify.marchingTroopss) 
            {
                this.LocateMarchingTroops(troops);
            }
        }

        if (notify.worldBattles != null && notify.worldBattles.Count > 0) 
        {
            foreach (nornera.proto.WorldBattle worldBattle in notify.worldBattles) 
            {
                this.LocateBattleTroops(worldBattle);
            }
        }

        if (notify.worldTreasures != null && notify.worldTreasures.Count > 0)
        {
            foreach (nornera.proto.WorldTreasure worldTreasure in notify.worldTreasures) 
            {
                this.infoDict[worldTreasure.xy] = worldTreasure;
                GameObject obj = this.LocateGameObject(worldTreasure.xy, WorldType.Treasure);
                this._collectingObject(obj, WorldType.Treasure, (worldTreasure.diggingUid > 0));
                // The level is the numeric tid minus a fixed base, or 1 when tid is not numeric.
                int level = 1;
                try
                {
                    level = int.Parse(worldTreasure.tid) - 14000000;
                }
                catch (Exception)
                {
                    level = 1;
                }
				this._setLevelInfo(obj, level, worldTreasure.uid == data.Data.Inst.User.uid, worldTreasure);
            }
        }

        if (notify.worldUnionCastles != null && notify.worldUnionCastles.Count > 0) 
        {
            foreach (nornera.proto.WorldUnionCastle worldUnionCastle in notify.worldUnionCastles) 
            {
                this.unionCastleXyDict[worldUnionCastle.unionId] = worldUnionCastle.xy;
                // When a union castle that is not in the normal state changes state, its old
                // marker is destroyed at once. Find then returns null and _collectingObject builds
                // the marker for the new state, which it would not do while the old marker is
                // still found; a deferred Destroy would still leave it findable this frame.
                bool updateCollectingMark = false;
                if (worldUnionCastle.unionCastleState != nornera.proto.WorldUnionCastle.UnionCastleState.STATE_NORMAL) 
                {
                    object oldinfo;
                    if (this.infoDict.TryGetValue(worldUnionCastle.xy, out oldinfo)) 
                    {
                        nornera.proto.WorldUnionCastle old = oldinfo as nornera.proto.WorldUnionCastle;
                        if (old.unionCastleState != worldUnionCastle.unionCastleState) 
                        {
                            updateCollectingMark = true;

                        }
                    }
                }

                this.infoDict[worldUnionCastle.xy] = worldUnionCastle;
                GameObject prefab = this.LocateGameObject(worldUnionCastle.xy, WorldType.UnionCastle);
                if (updateCollectingMark) 
                {
                    Transform collectingTransform = prefab.transform.Find("collecting");
                    if (collectingTransform != null) 
                    {
                        UnityEngine.Object.DestroyImmediate(collectingTransform.gameObject);
                    }
                }
                this._collectingObject(
                    prefab, 
                    WorldType.UnionCastle, 
                    !(worldUnionCastle.unionCastleState == nornera.proto.WorldUnionCastle.UnionCastleState.STATE_NORMAL),
                    worldUnionCastle.unionCastleState == nornera.proto.WorldUnionCastle.UnionCastleState.STATE_DESTROYING
                );
                bool isMySide = this._checkSameUnion(worldUnionCastle.unionId);
                this._setLevelInfo(prefab, (int)worldUnionCastle.level, isMySide, worldUnionCastle);
            }
        }

        if (notify.worldVortexs != null && notify.worldVortexs.Count > 0) 
        {
            foreach (WorldVortex vortex in notify.worldVortexs) 
            {
                this.infoDict[vortex.xy] = vortex;
                GameObject obj = this.LocateGameObject(vortex.xy, WorldType.Vortex);
                if (vortex.unionId == data.Data.Inst.User.unionId && placeMode == PlaceMode.TRANSFER) {
                    obj.SetActive(false);
                }
            }
        }

        if (notify.worldTemples != null && notify.worldTemples.Count > 0)
        {
            foreach (WorldTemple _template in notify.worldTemples)
            {
                config.Temple template = config.Config.Inst.TempleHash[_template.tid];
                int xy = GameUtils.EncodeLocation(template.X, template.Y);
                this.infoDict[xy] = _template;
            }
        }

        if (notify.worldUnionTerritorys != null && notify.worldUnionTerritorys.Count > 0)
        {
            // 领土处理放到最后，否则有时候找不到联盟城堡XY
            List<nornera.proto.WorldUnionTerritory>.Enumerator enumerator = notify.worldUnionTerritorys.GetEnumerator();
            // Tracks which territories this notify has touched, so each is cleared once before its
            // first cell and refreshed once at the end.
            HashSet<TerritoryAction> actions = new HashSet<TerritoryAction>();
            while (enumerator.MoveNext())
            {
                nornera.proto.WorldUnionTerritory territory = enumerator.Current;
                int unionId = territory.unionId;
                TerritoryAction action;

                if (territoryDict.TryGetValue(unionId, out action) )
                {
                    if (actions.Contains(action) == false)
                    {
                        // 同一个notify中首次处理该领土时，先清除旧领土
                        action.Clear();
                    }
                }
                else
                {
                    // 没有领土，需要根据XY初始化
                    GameObject actionDict = new GameObject();
                    actionDict.name = "Territory_" + unionId;
                    action = actionDict.AddComponent<TerritoryAction>();
                    int xy;
                    if (!unionCastleXyDict.TryGetValue(unionId, out xy))
                    {
                        xy = -1;
                    }
                    action.SetUnion(unionId, xy);
                    territoryDict[unionId] = action;
                }
                action.AddXy(territory.xy);
                actions.Add(action);
            }

            HashSet<TerritoryAction>.Enumerator actionEnum = actions.GetEnumerator();
            while (actionEnum.MoveNext())
            {
                actionEnum.Current.RefreshChange(0);
            }
        }
        // Shadows are refreshed here only when the last castle was not new; a new castle's move
        // effect refreshes them when its tween ends.
        if (refreshShadow == false) {
            this._refreshStaticShadow();
        }
    }

    /// <summary>
    /// Places a monster from the pool for its prefab at the 2x2 anchor of its cell, hides trees
    /// within RANGE, and adds a level label once. If a monster already sits at the cell, only its
    /// battle state is updated from loseHealth. Returns null when no pool exists for the prefab.
    /// </summary>
    private GameObject LocateMonster(int xy, string mid, int level, float loseHealth) 
    {
        GameObject monster;
        if (!this.elementDict.TryGetValue(xy, out monster)) 
        {
            GameObjectPool pool;
            string prefabName = PrefabConf.Inst[mid];
            if (monsterPoolDict.TryGetValue(prefabName, out pool)) 
            {
                monster = pool.New;
                Vector3 position = Location2CastlePoint(xy);
                data.MapData.Inst.TreeVisible(position, RANGE, false);
                monster.transform.position = position;
                // LocateBattleTroops finds monsters by this name. The Monster_ prefix is not a
                // WorldType name, so Enum.Parse in RemoveObject throws for monsters and its catch
                // block destroys them.
                monster.name = "Monster_" + xy;
                this.elementDict[xy] = monster;
                MonsterWalk walk = monster.GetComponent<MonsterWalk>();
                if (walk == null) 
                {
                    walk = monster.AddComponent<MonsterWalk>();
                }
                walk.Init(mid, level);
                Transform levelInfo = monster.transform.Find("levelInfo");
                if (levelInfo == null) 
                {
                    GameObject prefab = Instantiate(Resources.Load<GameObject>("Prefabs/MapBuildings/levelInfo")) as GameObject;
                    prefab.name = "levelInfo";
                    prefab.transform.parent = monster.transform;
                    Vector3 offset;
                    if (this.monsterOffsetDict.TryGetValue(prefabName, out offset)) 
                    {
                        prefab.transform.localPosition = offset;
                    } else {
                        prefab.transform.localPosition = new Vector3(0.25f, 0.19f, 0.4f);
                    }
                    prefab.layer = 0;
                }
                monster.tag = MONSTER_TAG;
            }
        } 
        else 
        {
            MonsterWalk walk = monster.GetComponent<MonsterWalk>();
            if (walk != null) 
            {
                walk.CheckBattle(loseHealth);
            }
        }
        return monster;
    }

    /// <summary>
    /// Picks a castle tier from castleChangeLevels by scanning from the highest threshold down;
    /// level 15 stops at 13, index 2, tier 3. The object is named Caslte_xy_tier, and an existing
    /// object with another name, which means a tier change, is removed and rebuilt with newAdded
    /// set so the move effect plays. Protection is then refreshed, and a fire effect is added while
    /// fireEndTime is in the future.
    /// </summary>
    private GameObject LocateCastle(int xy, int level, int protectEndTime, int resourceProtectEndTime, int fireEndTime, bool newAdded = false) 
    {
        int levelType = 0;
        for (int i = castleChangeLevels.Length - 1;i >= 0;i--) 
        {
            // i < castlePools.Length keeps the tier within the pools that exist.
            if (level >= castleChangeLevels[i] && i < castlePools.Length) 
            {
                levelType = i + 1;
                break;
            }
        }
        string name = WorldType.Caslte.ToString() + "_" + xy + "_" + levelType;
        GameObject prefab;
        if (this.elementDict.TryGetValue(xy, out prefab) && prefab.name != name) 
        {
            this.RemoveObject(xy);
            newAdded = true;
            prefab = null;
        }
        if (prefab == null) 
        {
            prefab = castlePools[levelType - 1].New;
            prefab.name = name;
            this._afterLocateGameObject(prefab, xy, WorldType.Caslte);
        }
        if (prefab != null) 
        {
            this._createProtect(prefab, levelType, protectEndTime, resourceProtectEndTime);
            // Fire is only added here; the once-a-second sweep removes it after fireEndTime.
            if (fireEndTime > GameUtils.NowUTC()) 
            {
                if (prefab.transform.Find("fire") == null) 
                {
                    GameObject effect = Instantiate(Resources.Load<GameObject>("Effects/M_wanjiachengchi_huo")) as GameObject;
                    effect.transform.parent = prefab.transform;
                    effect.transform.localPosition = Vector3.zero;
                    effect.name = "fire";
                }
            }
        }
        if (newAdded) 
        {
            this._transferEffect(prefab);
        }
        return prefab;
    }

    /// <summary>
    /// Removes both protection effects with DestroyImmediate so later Find calls see the change in
    /// the same frame. It then adds full protection if that is still active, else resource
    /// protection if that is active. Scale comes from the tier in protectEffectScaleDict, with unit
    /// scale for unknown tiers.
    /// </summary>
    private void _createProtect(GameObject parent, int index, int protectEndTime, int resourceProtectEndTime) 
    {
        Transform resourceProtectTransform = parent.transform.Find("protect_resource");
        if (resourceProtectTransform != null) 
        {
            UnityEngine.Object.DestroyImmediate(resourceProtectTransform.gameObject);
        }
        Transform protectTransfrom = parent.transform.Find("protect");
        if (protectTransfrom != null) 
        {
            UnityEngine.Object.DestroyImmediate(protectTransfrom.gameObject);
        }
        GameObject effect = null;
        if (protectEndTime > GameUtils.NowUTC()) 
        {
            effect = Instantiate(Resources.Load<GameObject>("Effects/M_baohuzhao")) as GameObject;
            effect.name = "protect";
        } 
        else if (resourceProtectEndTime > GameUtils.NowUTC()) 
        {
            effect = Instantiate(Resources.Load<GameObject>("Effects/M_baohuzhao_ziyuan")) as GameObject;
            effect.name = "protect_resource";
        }

        if (effect != null) 
        {
            effect.transform.parent = parent.transform;
            effect.transform.localPosition = new Vector3(-0.35f, 1f, 1f);
            effect.transform.localScale = (this.protectEffectScaleDict.ContainsKey(index)) ? this.protectEffectScaleDict[index] : new Vector3(1, 1, 1);
        }
    }

    /// <summary>
    /// Returns whatever object already sits at the cell, whatever its type, or else takes one from
    /// the type's pool and names it type_xy_0. The third part is 0 because only castles carry a
    /// tier there.
    /// </summary>
    private GameObject LocateGameObject(int xy, WorldType worldType) 
    {
        GameObject prefab;
        if (!this.elementDict.TryGetValue(xy, out prefab)) 
        {
            prefab = poolDict[worldType].New;
            prefab.name = GameUtils.FormatStr("{0}_{1}_0", new object[] {
                worldType.ToString(), xy
            });
            this._afterLocateGameObject(prefab, xy, worldType);
        }
        return prefab;
    }

    /// <summary>
    /// Positions a new object at its cell and registers it in elementDict. Castles and union
    /// castles use the 2x2 anchor and hide trees within RANGE; other types use radius 5. The level
    /// label child is added once, placed by castle tier read from the name, so LocateCastle must
    /// name the object first, or by type. Types without a tag keep the tag of their pool prefab.
    /// </summary>
    private void _afterLocateGameObject(GameObject go, int xy, WorldType worldType) 
    {   

        Vector3 position = Location2Point(xy);
        int range = 5;
        if (this._is4GridObject(worldType)) 
        {
            position = Location2CastlePoint(xy);
            range = RANGE;
        }
        go.transform.position = position;
        data.MapData.Inst.TreeVisible(position, range, false);
        this.elementDict[xy] = go;


        Vector3 offset = new Vector3(0, 0, 0);
        bool hasOffset = false;
        if (worldType == WorldType.Caslte) {
            int castleLevel;
            if (int.TryParse(go.name.Split(new char[] { '_' })[2], out castleLevel)) {
                hasOffset = this.castleLevleOffsetDict.TryGetValue(castleLevel, out offset);
            }
        } else  {
            hasOffset = this.levelOffsetDict.TryGetValue(worldType, out offset);
        }

        Transform levelInfo = go.transform.Find("levelInfo");
        if (levelInfo == null) 
        {
            GameObject prefab = Instantiate(Resources.Load<GameObject>("Prefabs/MapBuildings/levelInfo")) as GameObject;
            prefab.name = "levelInfo";
            prefab.transform.parent = go.transform;
            if (hasOffset) 
            {
                prefab.transform.localPosition = offset;
            }
            prefab.layer = 0;
        }
        string tag = this._worldType2Tag(worldType);
        if (tag != null) 
        {
            go.tag = tag;
        }
    }

    /// <summary>
    /// Shows or hides the level label child; objects without one are ignored.
    /// </summary>
    private void _levelInfoVisible(GameObject go, bool visible) 
    {
        Transform levelInfoTransform = go.transform.Find("levelInfo");
        if (levelInfoTransform != null) 
        {
            levelInfoTransform.gameObject.SetActive(visible);
        }
    }

    /// <summary>
    /// TroopsOccupy and FootPrint map to null, so their objects keep their prefab tag.
    /// </summary>
    private string _worldType2Tag(WorldType type) 
    {
        switch (type) 
        {
            case WorldType.Caslte:
                return CASTLE_TAG;
            case WorldType.WoodMine:
            case WorldType.RockMine:
            case WorldType.IronMine:
            case WorldType.FoodMine:
                return RESOURCE_TAG;
            case WorldType.Treasure:
                return TREASURE_TAG;
            case WorldType.Babarian:
                return BABARIAN_TAG;
            case WorldType.UnionCastle:
                return UNION_CASTLE_TAG;
            case WorldType.Vortex:
                return UNION_VORTEX_TAG;
        }
        return null;
    }

    /// 根据类型设置建筑物级别信息
    private void _setLevelInfo(GameObject go, int level, bool isMySide, object info) 
    {
        // Fills the label according to the object's tag. Monsters show name and health percent:
        // Health 1000 with loseHealth 250 gives 750 * 100 / 1000 = 75. The monster config is
        // indexed at level - 1, so monster levels start at 1. Castles show the union tag with the
        // owner name or the localised own-city text, vortexes hide the level and wrap enemy tags
        // in FairyGUI color markup, and treasures show only their end time.
        Transform levelInfo = go.transform.Find("levelInfo");
        if (levelInfo != null) 
        {
            UIPanel panel = levelInfo.GetComponent<UIPanel>();
            if (panel != null) 
            {
                UILevelInfo elementLevelInfo = (UILevelInfo)panel.ui;
                elementLevelInfo.level.text = level.ToString();
                elementLevelInfo.side.selectedPage = isMySide ? "mySide" : "otherSide";
                if (go.CompareTag(MONSTER_TAG)) 
                {
                    elementLevelInfo.bloodState.SetSelectedPage("show");
                    string key = ((nornera.proto.WorldMonster)info).mid;
                    config.WorldMonster monster = Config.Inst.WorldMonsterHashList[key][level - 1];
                    float subtractValue = monster.Health - ((nornera.proto.WorldMonster)info).loseHealth;
                    float hpPercent = subtractValue * 100f / monster.Health;
                    // Floors to hundredths and keeps at least 0.01, so 99.999 shows as 99.99 and a
                    // nearly dead monster still shows a value.
                    float health = Mathf.Max(0.01f, Mathf.Floor(hpPercent * 100f ) / 100);
                    elementLevelInfo.SetName(Config.Inst.MonsterHash[key].Name);
                    elementLevelInfo.SetBlood(health);
                    elementLevelInfo.EndTime = ((nornera.proto.WorldMonster)info).endTime;
                } 
                else if (go.CompareTag(CASTLE_TAG)) 
                {
                    elementLevelInfo.bloodState.SetSelectedPage("hide");
                    nornera.proto.WorldCastle castleInfo = (nornera.proto.WorldCastle)info;
                    if (castleInfo.uid == data.Data.Inst.User.uid) 
                    {
                        elementLevelInfo.SetName(GameUtils.FormatTagAndName(castleInfo.tag, Locale.Text(LocaleKey.World_myCity)));
                    }  else {
                        elementLevelInfo.SetName(GameUtils.FormatTagAndName(castleInfo.tag, castleInfo.name));
                    }
                } 
				else if (go.CompareTag(BABARIAN_TAG)) 
				{
					elementLevelInfo.bloodState.SetSelectedPage("hide");
					elementLevelInfo.SetName(Locale.Text(LocaleKey.World_barbarian));
				} 
				else if (go.CompareTag(UNION_CASTLE_TAG)) 
                {
					WorldUnionCastle union = (WorldUnionCastle)info;
					elementLevelInfo.SetName(string.Concat("[", union.unionTag, "]"));
                } 
                else if (go.tag == UNION_VORTEX_TAG) 
                {
                    elementLevelInfo.levelGroup.visible = false;
                    WorldVortex vortex = (WorldVortex)info;
                    string vTag = vortex.unionTag;
                    if (isMySide) 
                    {
                        elementLevelInfo.SetName(string.Concat("[", vTag, "]"));
                    } 
                    else 
                    {
                        elementLevelInfo.SetName(string.Concat("[color=#F4606C]", "[", vTag, "]", "[/color]"));
                    }
                } 
                else if (go.tag == TREASURE_TAG) 
                {
                    elementLevelInfo.bloodState.SetSelectedPage("hide");
                    WorldTreasure treasure = (WorldTreasure)info;
                    elementLevelInfo.OnlyEndTime = treasure.endTime;
                }
            }
        }
    }

    /// <summary>
    /// Runs once per second from Update. Expired monsters and barbarians are collected and removed
    /// after the loop, since RemoveObject changes infoDict. For castles, expired full protection is
    /// removed and, if resource protection is still active, replaced by it using the tier from the
    /// object name; expired resource protection and fire are removed.
    /// </summary>
    private void _checkWorldObjectVisible() 
    {
        Dictionary<int, object>.Enumerator infoDictEnumerator = this.infoDict.GetEnumerator();
        List<int> removeKeys = new List<int>();
        int nowTS = GameUtils.NowUTC();
        while (infoDictEnumerator.MoveNext()) 
        {
            var element = infoDictEnumerator.Current;
            int xy = element.Key;
            var info = element.Value;
            if (info is nornera.proto.WorldMonster) 
            {
                if (((nornera.proto.WorldMonster)info).endTime < nowTS) 
                {
                    removeKeys.Add(xy);
                }
            } 
            else if (info is nornera.proto.WorldBarbarian) 
            {
                if (((nornera.proto.WorldBarbarian)info).endTime < nowTS) 
                {
                    removeKeys.Add(xy);
                }
            }
            else if (info is nornera.proto.WorldCastle) 
            {
                var _info = ((nornera.proto.WorldCastle)info);

                GameObject go;
                if (_info.protectEndTime < nowTS && this.elementDict.TryGetValue(_info.xy, out go)) 
                {
                    Transform protectTransform = go.transform.Find("protect");
                    if (protectTransform != null) 
                    {
                        UnityEngine.Object.DestroyImmediate(protectTransform.gameObject);

                        int resourceProtectEndTime = _info.resourceProtectEndTime;
                        int level;
                        if (resourceProtectEndTime > nowTS &&
                            int.TryParse(go.name.Split(new char[] { '_' })[2], out level))
                        {
                            this._createProtect(go, level, 0, resourceProtectEndTime );
                        }
                    }
                }

                if (_info.resourceProtectEndTime < nowTS && this.elementDict.TryGetValue(_info.xy, out go)) 
                {
                    Transform protectTransform = go.transform.Find("protect_resource");
                    if (protectTransform != null) 
                    {
                        UnityEngine.Object.DestroyImmediate(protectTransform.gameObject);
                    }
                }
                if (_info.fireEndTime < nowTS && this.elementDict.TryGetValue(_info.xy, out go)) 
                {
                    Transform fireTransform = go.transform.Find("fire");
                    if (fireTransform != null) 
                    {
                        UnityEngine.Object.DestroyImmediate(fireTransform.gameObject);
                    }
                }
            }
        }
        for (int i = 0; i < removeKeys.Count; i++) 
        {
            this.RemoveObject(removeKeys[i]);
        }
        removeKeys.Clear();
    }

    /// <summary>
    /// Maps the resource id to a mine type, places the mine and sets its collecting marker. Returns
    /// null for a resource id that matches none of the four configured ids.
    /// </summary>
    private GameObject LocateMine(int xy, string resourceId,bool isCollecting ) 
    {
        GameObject prefab = null;
        WorldType worldType = WorldType.WoodMine;
        if (resourceId == Config.Inst.ResourceIds.WoodId) 
        {
            prefab = this.LocateGameObject(xy, WorldType.WoodMine);
            worldType = WorldType.WoodMine;
        } 
        else if (resourceId == Config.Inst.ResourceIds.RockId) 
        {
            prefab = this.LocateGameObject(xy, WorldType.RockMine);
            worldType = WorldType.RockMine;
        } 
        else if (resourceId == Config.Inst.ResourceIds.IronId) 
        {
            prefab = this.LocateGameObject(xy, WorldType.IronMine);
            worldType = WorldType.IronMine;
        } 
        else if (resourceId == Config.Inst.ResourceIds.FoodId) 
        {
            prefab = this.LocateGameObject(xy, WorldType.FoodMine);
            worldType = WorldType.FoodMine;
        }
        if (prefab != null) 
        {
			this._collectingObject(prefab, worldType, isCollecting );
        }
        return prefab;
    }

    /// <summary>
    /// Keeps one child named collecting in step with isCollecting: it is removed when not
    /// collecting and created when collecting and missing. An existing marker is left as it is,
    /// even if another kind is needed, which is why MapElementChange destroys it first when a union
    /// castle's state changes. Treasures and mines each load their own prefab, and union castles
    /// pick one of two prefabs by isDestroyState.
    /// </summary>
    private void _collectingObject(GameObject go, WorldType worldType, bool isCollecting, bool isDestroyState = false) 
    {
        Transform collectingTransform = go.transform.Find("collecting");
        if (collectingTransform != null && !isCollecting) 
        {
            Destroy(collectingTransform.gameObject);
        }
        if (collectingTransform == null && isCollecting) 
        {
            bool is4Grid = this._is4GridObject(worldType);
            GameObject prefab = null;
            if (worldType == WorldType.Treasure) 
            {
                prefab = Instantiate(Resources.Load<GameObject>("Prefabs/MapBuildings/wabaogaozi")) as GameObject;
                prefab.transform.parent = go.transform;
                prefab.transform.localPosition = new Vector3(-5.26f, 9.13f, 0.59f);
            }
            else if (worldType == WorldType.UnionCastle) 
            {
                if (isDestroyState)
                {
                    prefab = Instantiate(Resources.Load<GameObject>("Effects/taloushihuo")) as GameObject;
                    prefab.transform.parent = go.transform;
                    prefab.transform.localPosition = new Vector3(-5.51f, 11.4f, 8.87f);
                    prefab.transform.localScale = 0.01f * Vector3.one;
                }
                else
                {
                    prefab = Instantiate(Resources.Load<GameObject>("Prefabs/Buildings/upgrading")) as GameObject;
                    prefab.transform.parent = go.transform;
                    prefab.transform.localPosition = new Vector3(-10f, 16f, 8.87f);
                }
            }
            else 
            {
                prefab = Instantiate(Resources.Load<GameObject>("Prefabs/MapBuildings/zhanqi_map")) as GameObject;
                prefab.transform.parent = go.transform;
                if (this.collectingPosDict.ContainsKey(worldType)) 
                {
                    prefab.transform.localPosition = this.collectingPosDict[worldType];
                } 
                else 
                {
                    prefab.transform.localPosition = new Vector3(0.29f, -2.89f, 9.07f);
                }
            }

            prefab.name = "collecting";
            prefab.layer = 0;
        }
    }

    /// <summary>
    /// One pooled footprint per troop id, created on first sight and reused for later records of
    /// the same troop.
    /// </summary>
    private FootPrint _locateFootPrint(nornera.proto.MarchingTroops troops) 
    {
        FootPrint footprint;
        if (!this.troopsFootDict.TryGetValue(troops.id, out footprint)) 
        {
            GameObjectPool pool = poolDict[WorldType.FootPrint];
            GameObject prefab = pool.New;
            footprint = prefab.GetComponent<FootPrint>();
            this.troopsFootDict[troops.id] = footprint;
        }
        return footprint;
    }

    /// <summary>
    /// Animates each battle id once, and only if the battle started 8 seconds ago or less, so older
    /// records are skipped. Battle objects are instantiated, not pooled. If the target cell holds a
    /// monster, its MonsterWalk is told the battle started, with the animation and the current
    /// loseHealth.
    /// </summary>
    private void LocateBattleTroops(nornera.proto.WorldBattle worldBattle) {
        if (!this.battleTroopsDict.ContainsKey(worldBattle.id)) {
            long timePassed = GameUtils.NowUTC() - worldBattle.battleStartTime;
            if (timePassed <= 8) {
                GameObject prefab = Instantiate(Resources.Load<GameObject>("Prefabs/MapBuildings/MarchingTroops")) as GameObject;
                MarchingTroopsAction action = prefab.AddComponent<MarchingTroopsAction>();
                if (action != null) {
                    action.InitBattleTroops(worldBattle);
                    this.battleTroopsDict.Add(worldBattle.id, action);

                    object info;
                    if (this.infoDict.TryGetValue(worldBattle.targetXy, out info) && info is nornera.proto.WorldMonster) {
                        nornera.proto.WorldMonster monster = info as nornera.proto.WorldMonster;
                        // Found by the name LocateMonster gave it.
                        GameObject monsterGo = GameObject.Find("Monster_" + monster.xy);
                        if (monsterGo != null) {
                            MonsterWalk walk = monsterGo.GetComponent<MonsterWalk>();
                            if (walk != null) {
                                walk.StartBattle(worldBattle.battleStartTime, action, monster.loseHealth);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only forgets the id; the battle object itself is not touched here.
    /// </summary>
    public void RemoveBattleTroops(int id)
    {
        this.battleTroopsDict.Remove(id);
    }

    /// <summary>
    /// Troops whose end time has passed are not drawn.
    /// </summary>
    private void LocateMarchingTroops(nornera.proto.MarchingTroops troops) 
    {
        long ttl = troops.endTime - GameUtils.NowUTC();
        if (ttl > 0) 
        {
            FootPrint footprint = this._locateFootPrint(troops);
            footprint.AddTroopsIfNull(troops);
        }
    }

    /// <summary>
    /// Centres the camera on a troop: on its target while staying, on its source while returning
    /// within 8 seconds of a battle, and otherwise on its moving object, which Update then follows.
    /// menuTrigger opens the troop menu now and lets Update reopen it once if the menu is later
    /// hidden.
    /// </summary>
    public void Position2Troops(nornera.proto.MarchingTroops troops, bool menuTrigger = false) 
    {
        if (troops.state == nornera.proto.MarchingTroops.TroopState.STATE_STAY) 
        {
            Vector3 position = GameUtils.Location2Point(troops.targetXy, troops.target4Grid);
            this.CameraPosition(position);
        } 
        else if (troops.state == nornera.proto.MarchingTroops.TroopState.STATE_RETURN && 
                  troops.battleStartTime > 0 && 
                  GameUtils.NowUTC() - troops.battleStartTime <= 8) 
        {// 返回时有战斗，定位到出发地
            Vector3 position = GameUtils.Location2Point(troops.xy, troops.source4Grid);
            this.CameraPosition(position);
        }
        else 
        {
            GameObject troopsObject;
            FootPrint footprint = this._locateFootPrint(troops);
            troopsObject = footprint.GetOrAddTroops(troops);
            if (troopsObject != null) 
            {
                this.selectedTroopsObject = troopsObject;
                this.jumpToTroopsMenuShow = menuTrigger; // 是否显示该部队菜单的标志
                Vector3 position = this.selectedTroopsObject.transform.position;
                this.CameraPosition(position);
                if (menuTrigger) 
                {
                    this._showTroopsMenu(position);
                }
            }
        }
    }

    /// <summary>
    /// Clears cell highlights and restores a hidden label, then opens the menu for the followed
    /// troop, keyed on its target cell; no menu opens if the object has no MarchingTroopsAction.
    /// </summary>
    private void _showTroopsMenu(Vector3 position) 
    {
        if (this.selectedGrid != null) 
        {
            this.selectedGrid.SetActive(false);
        }
        if (this.selectedCircle != null) 
        {
            this.selectedCircle.SetActive(false);
        }
        if (this.selectedMapBuilding != null) 
        {
            this._levelInfoVisible(this.selectedMapBuilding, true);
        }
        MarchingTroopsAction marchingAction = this.selectedTroopsObject.GetComponent<MarchingTroopsAction>();
        if (marchingAction != null) 
        {
            Params _params = new Params();
            _params["kingdom"] = this.kingdom;
            _params["xy"] = marchingAction.troopsData.targetXy;
            _params["elementInfo"] = marchingAction.troopsData;
            this._showMenu(position, _params);
        }
    }

    /// <summary>
    /// Removes a cell's scene object and record, shows trees again within the radius used at
    /// placement, and returns the object to its pool. The pool is found by parsing the type from
    /// the name prefix and, for castles, the tier from the third part. A name that does not parse,
    /// or a missing pool, leads to DestroyImmediate. Castle extras and collecting markers are
    /// stripped first so a reused pooled object starts bare. Cells without a scene object are left
    /// untouched.
    /// </summary>
    private void RemoveObject(int xy, bool fade = false) 
    {
        GameObject go;
        if (elementDict.TryGetValue(xy, out go)) 
        {
            this.elementDict.Remove(xy);
            this.infoDict.Remove(xy);
            try 
            {
                WorldType worldType = (WorldType)System.Enum.Parse(typeof(WorldType), go.name.Split(new char[] { '_' })[0]);

                int range = 5;
                Vector3 position = Location2Point(xy);
                if (this._is4GridObject(worldType)) 
                {
                    range = RANGE;
                    position = Location2CastlePoint(xy);
                }
                data.MapData.Inst.TreeVisible(position, range, true);
                GameObjectPool pool = null;
                if (worldType == WorldType.Caslte) 
                {
                    int idx = int.Parse(go.name.Split(new char[] { '_' })[2]);
                    if (idx <= this.castlePools.Length && idx > 0) 
                    {
                        pool = this.castlePools[idx - 1];
                    }
                } 
                else 
                {
                    this.poolDict.TryGetValue(worldType, out pool);
                }
                if (pool != null) 
                {
                    switch (worldType) 
                    {
                        case WorldType.Caslte:
                        {
                                // The pointer is destroyed with the castle and myPointer reset, so
                                // _createMyPointer builds a new one next time.
                                if (go.transform.Find("mypointer") != null) 
                                {
                                    UnityEngine.Object.DestroyImmediate(this.myPointer);
                                    myPointer = null;
                                }

                                Transform castleSignTransfrom = go.transform.Find(CASTLE_SIGN_NAME);
                                if (castleSignTransfrom != null)
                                {
                                    UnityEngine.Object.DestroyImmediate(castleSignTransfrom.gameObject);
                                }
                                Transform protectTransfrom = go.transform.Find("protect");
                                if (protectTransfrom != null) 
                                {
                                    UnityEngine.Object.DestroyImmediate(protectTransfrom.gameObject);
                                }
                                Transform resourceProtectTransfrom = go.transform.Find("protect_resource");
                                if (resourceProtectTransfrom != null) 
                                {
                                    UnityEngine.Object.DestroyImmediate(resourceProtectTransfrom.gameObject);
                                }
                                Transform fireTransfrom = go.transform.Find("fire");
                                if (fireTransfrom != null) 
                                {
                                    UnityEngine.Object.DestroyImmediate(fireTransfrom.gameObject);
                                }
                            break;
                        }
                        case WorldType.WoodMine:
                        case WorldType.RockMine:
                        case WorldType.IronMine:
                        case WorldType.FoodMine:
                        case WorldType.Treasure:
                        case WorldType.UnionCastle:
                        {
                            Transform collectingTransfrom = go.transform.Find("collecting");
							if (collectingTransfrom != null) 
                            {
                                UnityEngine.Object.DestroyImmediate(collectingTransfrom.gameObject);
                            }
                            break;
                        }
                    }
                    pool.Return(go, true);
                } 
                else 
                {
                    UnityEngine.Object.DestroyImmediate(go);
                }
            } 
            catch 
            {
                UnityEngine.Object.DestroyImmediate(go);
            }
        }
    }

    /// <summary>
    /// Restores the label of the object at the cell and hides both highlights; the menu itself
    /// stays as it is.
    /// </summary>
    public void HideMenuOnXy(int xy) 
    {
        GameObject go;
        if (elementDict.TryGetValue(xy, out go)) 
        {
            this._levelInfoVisible(go, true);
        }

         if (this.selectedGrid != null) 
        {
            this.selectedGrid.SetActive(false);
        }
        if (this.selectedCircle != null) 
        {
            this.selectedCircle.SetActive(false);
        }
    }

    /// <summary>
    /// selectedTroopsObject is passed by reference so the footprint can change it when removing
    /// troops. The id is removed from the dictionary even when no footprint existed.
    /// </summary>
    private void RemoveTroops(int troopsId) 
    {
        FootPrint footprint;
        if (this.troopsFootDict.TryGetValue(troopsId, out footprint)) 
        {
            footprint.RemoveTroops(ref selectedTroopsObject);
            GameObjectPool pool = poolDict[WorldType.FootPrint];
            pool.Return(footprint.gameObject, true);
        }
        this.troopsFootDict.Remove(troopsId);
    }

    /// <summary>
    /// Ids are collected first and removed afterwards, since RemoveTroops changes troopsFootDict.
    /// </summary>
    private void CheckRemoveTroops(int centerXy) 
    {
        HashSet<int> removeTroopsIds = new HashSet<int>();
        foreach (KeyValuePair<int, FootPrint> element in troopsFootDict)
        {
            if (element.Value.CheckRemoveTroops(centerXy))
            {
                removeTroopsIds.Add(element.Key);
            }
        }
        foreach (int troopsId in removeTroopsIds) 
        {
            this.RemoveTroops(troopsId);
        }
    }

    /// <summary>
    /// Scene entry options: target kingdom and cell, one-shot deploy requests for a union castle
    /// and a vortex, and transferDone, which makes the player's castle play the move effect when it
    /// next appears.
    /// </summary>
    public class WorldParams
    {
        public string kingdom;
        public int xy;
        public bool deployUnionCaslte;
        public bool deployUnionVortex;
        public bool transferDone;
    };

    /// <summary>
    /// Checks local rules before a castle move and reports the first failure. A move fails if any
    /// troop is away or on a rally, if a castle below NoviceCastleLevel targets the danger area,
    /// and, for another kingdom, if any troops exist at all or a fury buff is active.
    /// </summary>
    private bool _canTransferCastle( int xy ) {
        List<nornera.proto.Troops>.Enumerator troopsEnumerator = data.Data.Inst.Troopss.GetEnumerator();
        while (troopsEnumerator.MoveNext())
        {
            nornera.proto.Troops troops = troopsEnumerator.Current;
            if (troops.state != nornera.proto.Troops.TroopState.STATE_STAY || troops.task == nornera.proto.Troops.TroopTask.TASK_RALLY)
            {
                manager.UIManager.Inst.ReportNetError(RetCode.TRANSFER_TROOPS_NOT);
                return false;
            }
        }

        // 新手时无法迁城到危险区域
        int castleLevel = BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.CastleId);

        if( castleLevel < Config.Inst.Constants.NoviceCastleLevel &&
            _isDangerArea( xy ) ){
            this.UIManager.Alert(MessageKey.WorldScene_noviceTransferTip, null, Config.Inst.Constants.NoviceCastleLevel);
            return false;
        }

        // 跨王国迁城
        if( this.kingdom != data.Data.Inst.City.kingdom ){
            if( data.Data.Inst.Troopss.Count > 0 ){
                manager.UIManager.Inst.ReportNetError(RetCode.TRANSFER_TROOPS_NOT);
                return false;
            }

            List<nornera.proto.UserBuffTemporary> buffs = data.Data.Inst.UserBuffTemporaryListByBuffId( Config.Inst.BuffIds.ArmyATKRateId );

            foreach( var  buff in buffs){
                if( buff.buffType == nornera.proto.UserBuffTemporary.BuffType.BUFF_TYPE_FURY && buff.endTime > GameUtils.NowUTC() ){
                    manager.UIManager.Inst.Tips(MessageKey.WorldScene_transferInFury, GameTips.TIPSICON.ALERT);
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Chooses the teleport item: the novice item when it may be used and one is held, else the
    /// advanced item, or the kingdom item when another kingdom is shown. gid is set even when none
    /// is held, so the buy path can price it.
    /// </summary>
    private bool _hasGoodsTransferCastle(ref string gid)
    {
        gid = null;
        if (RoleCommon.Inst.CanUseNoviceTeleport())
        {
            nornera.proto.Goods noviceTeleportGoods = data.Data.Inst.GoodsByGid(Config.Inst.GoodsIds.NoviceTeleportId);
            if (noviceTeleportGoods != null && noviceTeleportGoods.number > 0)
            {
                gid = Config.Inst.GoodsIds.NoviceTeleportId;
            }
        }
        if (string.IsNullOrEmpty(gid))
        {
            gid = Config.Inst.GoodsIds.AdvanceTeleportId;
            if (this.kingdom != data.Data.Inst.City.kingdom)
            {
                gid = Config.Inst.GoodsIds.KingdomTeleportId;
            }
        }

        nornera.proto.Goods goods = data.Data.Inst.GoodsByGid(gid);
        if (goods != null && goods.number > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// False only when a shop entry for gid exists and costs more than the player's diamonds; with
    /// no shop entry it returns true.
    /// </summary>
    private bool _hasMoneyTransferCastle(string gid)
    {// 钻石不足
        Shop config = BagCommon.Inst.GetAnyShopItemByGid(gid);
        if (config != null && config.Price > data.Data.Inst.User.diamond)
        {
            manager.UIManager.Inst.ReportNetError(RetCode.DIAMOND_SHORTAGE);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Called with the chosen cell. A move asks for confirmation, using a held item or buying one
    /// with diamonds, and leaves placement on cancel or when diamonds are short. The confirm text
    /// switches to Transfer_invalidProtection when the target lies in a temple's special area and
    /// the city's protection is still running. Union castle and vortex placements send their
    /// commands without a dialog here.
    /// </summary>
    public void ConfirmPlacement(int xy, string kingdom)
    {
        if (placeMode == PlaceMode.TRANSFER) 
        {
            string gid = null;
            bool goodsEnough = this._hasGoodsTransferCastle(ref gid);
            MessageKey confirmMessage = MessageKey.Transfer_troopsTip;

			if (WorldCommon.Inst.IsTempleSpecialAllIn4Grid (xy) && data.Data.Inst.City.protectEndTime > GameUtils.NowUTC ()) {
				confirmMessage = MessageKey.Transfer_invalidProtection;
			}

            if (goodsEnough)
            {
                manager.UIManager.Inst.Confirm(confirmMessage,() =>
                {
                    this._confirmTransfer(gid, xy, kingdom, false);
                }, () =>
                {
                    this.ExitPlaceMode();
                });
            }
            else
            {

                // 需要弹窗消费 
                bool moneyEnough = this._hasMoneyTransferCastle(gid);
                if (moneyEnough)
                {
                    manager.UIManager.Inst.Confirm(confirmMessage, () =>
                    {
                        this._confirmTransfer(gid, xy, kingdom, true);
                    }, () =>
                    {

                        this.ExitPlaceMode();
                    });
                }
                else
                {

                    this.ExitPlaceMode();
                }
            }
        }
        else if (placeMode == PlaceMode.UNION_CASTLE)
        {
            _confirmDeploy(xy, kingdom);
        }
        else if (placeMode == PlaceMode.UNION_VORTEX)
        {
            _confirmDeployVortex(xy, kingdom);
        }
    }

    /// <summary>
    /// Starts castle-move placement at xy. After the local checks pass, it hides the grid highlight
    /// and the current castle, takes a castle of the current tier from its pool as the placement
    /// object, attaches the pointer and enters 2x2 placement.
    /// </summary>
    public void Transfer(int xy)
    {
        if (!_canTransferCastle( xy ))
        {
            return;
        }
        
        if (this.selectedGrid != null) 
        {
            this.selectedGrid.SetActive(false);
        }

        GameObject myphone;
        if (elementDict.TryGetValue(data.Data.Inst.City.xy, out myphone)) {
            myphone.SetActive(false);
            _refreshStaticShadow();
        }

        placeMode = PlaceMode.TRANSFER;

        // The tier comes from the first castle building's level, using the same thresholds as
        // LocateCastle.
        int castleLevel = data.Data.Inst.GetBuildingsByBid(Config.Inst.BuildingIds.CastleId)[0].level;
        for (int i = castleChangeLevels.Length - 1; i >= 0; i--)
        {
            if (castleLevel >= castleChangeLevels[i] && i < castlePools.Length)
            {
                placeObject = castlePools[i].New;
                placeObject.layer = LayerMask.GetMask("default");
                break;
            }
        }
        if (placeObject != null)
        {
            _createMyPointer(placeObject);
        }

        _enterPlaceMode(xy, true);
    }

    /// <summary>
    /// Enters union castle placement at the nearest free 2x2 spot around the view centre and
    /// centres the camera there.
    /// </summary>
    public void DeployUnionCastle()
    {
        int xy = _findXyForDeploySthInCenter();
        placeMode = PlaceMode.UNION_CASTLE;
        placeObject = poolDict[WorldType.UnionCastle].New;
        placeObject.layer = LayerMask.GetMask("default");
        this._enterPlaceMode(xy, true);
        CameraPosition(xy, false);
    }

    /// 这个是为了放联盟城堡、联盟泉眼
    private int _findXyForDeploySthInCenter()
    {
        // Breadth-first search outward from the centre cell, through each cell's 3x3
        // neighbourhood, for the first cell where a 2x2 element fits. It gives up after 120
        // searched cells and falls back to the cell two steps along x from the centre. The 2x2
        // test is used for vortexes as well.
        Vector2 center = this.CenterPos();
        int centerX = this.GetLocation(center.x, true);
        int centerY = this.GetLocation(center.y, false);
        int centerXy = GameUtils.EncodeLocation(centerX, centerY);

        // 从中心向外广度优先搜索可放置的位置
        Dictionary<int, bool> searchedXys = new Dictionary<int, bool>();
        Queue<int> willCheckXys = new Queue<int>();
        willCheckXys.Enqueue(centerXy);
        while (willCheckXys.Count > 0 && searchedXys.Count < 120)
        {
            int xy = willCheckXys.Dequeue();
            if (_isXyAvailable4Grid(xy))
            {
                return xy;
            }
            if (!searchedXys.ContainsKey(xy))
            {
                searchedXys.Add(xy, true);
            }
            List<int> neighbors = _getValid9GridXy(xy);
            foreach (int neighborXy in neighbors)
            {
                if (!searchedXys.ContainsKey(neighborXy))
                {
                    willCheckXys.Enqueue(neighborXy);
                }
            }
        }
        Vector2 xy2D = GameUtils.DecodeLocation(centerXy);
        return GameUtils.EncodeLocation((int)xy2D.x + 2, (int)xy2D.y);
    }
    /// 地图范围内的9宫格
    private List<int> _getValid9GridXy(int xy)
    {
        // Includes the cell itself and drops neighbours outside 1 to MAX_POS.
        List<int> valids = new List<int>();
        Vector2 xy2D = GameUtils.DecodeLocation(xy);
        int x = (int)xy2D.x;
        int y = (int)xy2D.y;

        for (int i = x - 1; i <= x + 1; i++)
        {
            for (int j = y - 1; j <= y + 1; j++)
            {
                if (i >= 1 && i <= MAX_POS && j >= 1 && j <= MAX_POS)
                {
                    valids.Add(GameUtils.EncodeLocation(i, j));
                }
            }
        }
        return valids;
    }

    /// <summary>
    /// Same as DeployUnionCastle but with single-cell placement and grid.
    /// </summary>
    public void DeployUnionVortex()
    {
        int xy = _findXyForDeploySthInCenter();
        placeMode = PlaceMode.UNION_VORTEX;
        placeObject = poolDict[WorldType.Vortex].New;
        placeObject.layer = LayerMask.GetMask("default");
        this._enterPlaceMode(xy, false);
        CameraPosition(xy, false);
    }

    /// <summary>
    /// buyAndUse is true when no teleport item is held and diamonds are to be spent.
    /// </summary>
    private void _confirmTransfer(string gid, int xy, string kingdom, bool useMoney )
    {
        Params _params = new Params();
        _params["gid"] = gid;
        _params["targetXy"] = xy;
        _params["kingdom"] = kingdom;
        _params["buyAndUse"] = useMoney;
        ControllerManager.Inst.SendCommand(CommandType.TRANSFER, _params);
    }

    private void _confirmDeploy(int xy, string kingdom)
    {
        Params _params = new Params();
        _params["xy"] = xy;
        _params["kingdom"] = kingdom;
        ControllerManager.Inst.SendCommand(CommandType.DEPLOY_UNION_CASTLE, _params);
    }

    private void _confirmDeployVortex(int xy, string kingdom)
    {
        Params _params = new Params();
        _params["xy"] = xy;
        _params["kingdom"] = kingdom;
        ControllerManager.Inst.SendCommand(CommandType.SUMMON_VERTEX, _params);
    }

    /// <summary>
    /// Leaves any placement. After a move it shows the current castle again with its pointer; it
    /// then resets placeMode, hides the ground plane renderer that _enterPlaceMode showed, and
    /// destroys the placement object and grid.
    /// </summary>
    public void ExitPlaceMode()
    {
        if (placeMode == PlaceMode.TRANSFER)
        {
            GameObject portObject;
            if (elementDict.TryGetValue(data.Data.Inst.City.xy, out portObject)) {
                portObject.SetActive(true);
                _createMyPointer(portObject);

                _refreshStaticShadow();
            }
        }
        placeMode = PlaceMode.NONE;

		GameObject plane = GameObject.Find("Plane");
		MeshRenderer renderer = plane.GetComponent<MeshRenderer>();
		renderer.enabled = false;

		Destroy(placeObject);
		placeObject = null;
		Destroy(placeGrid);
		placeGrid = null;
        if (menuView != null) 
        {
            this.menuView.Show = false;
        }
    }

    ///迁城特效
    private void _transferEffect(GameObject go) 
    {
         GameObject effect = Instantiate(Resources.Load<GameObject>("Effects/qiancheng")) as GameObject;
         Vector3 newPosition = go.transform.position;
         effect.transform.position = newPosition;
         go.transform.position = new Vector3(newPosition.x, -10f, newPosition.z);
         go.transform.DOMoveY(newPosition.y, 1).OnComplete(_refreshStaticShadow);
         Destroy(effect, 5f);     
    }

    /// <summary>
    /// Does nothing without a placement object. Otherwise it shows the ground plane, puts the
    /// object and a grid scaled 19 for 2x2 or 9 for one cell at the cell, colours the grid by
    /// validity and opens the menu at the end of the frame.
    /// </summary>
    private void _enterPlaceMode(int xy, bool is4Grid)
    {
        this.placementSelected = false;
        if (placeObject != null)
        {
			GameObject plane = GameObject.Find("Plane");
			MeshRenderer renderer = plane.GetComponent<MeshRenderer>();   
			renderer.enabled = true;

            Vector3 oldPosition = is4Grid ? Location2CastlePoint(xy) : Location2Point(xy);
            placeObject.transform.position = oldPosition; 
            if (placeGrid == null)
            {
                placeGrid = Instantiate(Resources.Load<GameObject>("Prefabs/Map/placegrid")) as GameObject;
            }
            placeGrid.SetActive(true);
            placeGrid.name = is4Grid ? "PlaceGrid4" : "PlaceGrid";
            placeGrid.transform.position = new Vector3(oldPosition.x, 0.2f, oldPosition.z);
            placeGrid.transform.localScale = is4Grid ? new Vector3(19, 19, 1) : new Vector3(9, 9, 1);
            this._checkPlaceValid(xy, is4Grid);
            Params _params = new Params();
            _params["xy"] = xy;
            _params["kingdom"] = kingdom;
            StartCoroutine(_showMenuWhenCloseUI(oldPosition,_params));
        }
    }

    private IEnumerator _showMenuWhenCloseUI(Vector3 position,Params _params)
    {
        yield return new WaitForEndOfFrame();
        this._showMenu(position, _params);
    }

    /// <summary>
    /// Called when a tap begins on the placement grid; the menu is hidden while dragging.
    /// </summary>
    public void _startMovePlacement() 
    {
        if (menuView != null)
        {
            this.menuView.Show = false;
        }
        this.placementSelected = true;
    }

    /// <summary>
    /// While dragging, moves the object with the pointer and snaps the grid to the cell below it;
    /// returns false when no drag is active. For 2x2, the point is shifted 5 units, half a 10-unit
    /// cell, toward higher x and y cell indices before conversion, matching the corner cell that
    /// 2x2 elements are keyed by.
    /// </summary>
    public bool MovePlacement(Vector3 position) 
    {
        if (this.placementSelected) 
        {
            if (this.placeObject != null) 
            {
                this.placeObject.transform.position = position;
            }
            if (placeGrid != null) 
            {
                bool is4Grid = this.placeGrid.name == "PlaceGrid4";
                int xy = is4Grid ? this.Point2Location(position.x - 5, position.z + 5) : this.Point2Location(position.x, position.z);
                Vector3 pos = is4Grid ? this.Location2CastlePoint(xy) : this.Location2Point(xy);
                placeGrid.transform.position = new Vector3(pos.x, 0.2f, pos.z);
                this._checkPlaceValid(xy, is4Grid);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Ends a drag: shows the menu, snaps the object onto the grid and points the menu at the
    /// grid's cell.
    /// </summary>
    public void EndMovePlacement() 
    {
         if (menuView != null)
        {
            this.menuView.Show = true;
        }
        this.placementSelected = false;
        if (this.placeObject != null && this.placeGrid != null) 
        {
            Vector3 position = this.placeGrid.transform.position;
            this.placeObject.transform.position = position;

            if (menuView != null) 
            {
                menuView.ResetXy(position, this.Point2Location(position.x, position.z));
            }
        }
    }

    /// <summary>
    /// Green when the cell fits and red otherwise; _placeGridColor sets the alpha.
    /// </summary>
    private void _checkPlaceValid(int xy, bool is4Grid) 
    {
        if (this.placeGrid != null) 
        {
            bool isAvailable = is4Grid ? this._isXyAvailable4Grid(xy) : this._isXyAvailable(xy);
            if (isAvailable)
            {
                this._placeGridColor(Color.green);
            }
            else 
            {
                this._placeGridColor(Color.red);
            }
        }
    }

    /// 三种城堡：我的城堡，联盟中非皇上的城堡， 别人的普通城堡
    /// 非空地块
    private bool _isXyAvailable(int xy) 
    {
        // Maps the cell to the key of any 2x2 element covering it, so a covered cell is judged by
        // that element. Cells in forbidXys or in a temple's forbidden area fail, and union castles
        // also avoid temple special areas. A move may use empty cells or the player's own castle
        // cells; other modes need an empty cell.
        xy = _getElementXy(xy);
        //禁止迁入的地块
        if (this.forbidXys.Contains(xy)) {
            return false;
        }
        if (this._isTempleForbid(xy))
        {
            return false;
        }

        if (placeMode == PlaceMode.UNION_CASTLE && this._isTempleSpecial(xy)) 
        {
            return false;
        }
        if (placeMode == PlaceMode.TRANSFER)
        {
            object elementInfo;
            if (this.infoDict.TryGetValue(xy, out elementInfo))
            {
                if (elementInfo is nornera.proto.WorldCastle)
                {
                    nornera.proto.WorldCastle castleInfo = elementInfo as nornera.proto.WorldCastle;
                    if (castleInfo.uid == data.Data.Inst.User.uid)
                    {// 自己，可以移动
                        return true;
                    }
                    else
                    {//别人,不行
                        return false;
                    }
                }
                else
                {
                    // 其他资源地块
                    return false;
                }
            }
            else
            {
                return true;
            }
        }
        else 
        {
            return !this.infoDict.ContainsKey(xy);
        }
    }

    /// <summary>
    /// True inside a square centred on cell (500,500) with half side ceil(OuterBorderLength / 2),
    /// taken from the resource distribution entry at DangerAreaMinLevel - 1. A length of 101 gives
    /// half side 51, so x and y from 449 to 551; a length of zero or less means there is no danger
    /// area.
    /// </summary>
    private bool _isDangerArea(int xy)
    {
        int outerBoarderLength = Config.Inst.ResourceDistributionList[Config.Inst.Constants.DangerAreaMinLevel - 1].OuterBorderLength;
        if(outerBoarderLength > 0){
            Vector2 pos = GameUtils.DecodeLocation(xy);
            Vector2 target = new Vector2(500, 500);
            int halfLenth = Mathf.CeilToInt(outerBoarderLength / 2f);
            // 以地图中心为中心的区域
            if ( pos.x >=  target.x -  halfLenth && pos.x <=  target.x + halfLenth &&
                pos.y >= target.y - halfLenth && pos.y <= target.y + halfLenth ){
                     return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Inclusive square of half side ceil(ForbidArea / 2) around each temple; ForbidArea 4 gives X
    /// - 2 to X + 2, five cells across.
    /// </summary>
    private bool _isTempleForbid(int xy) 
    {
        Vector2 pos = GameUtils.DecodeLocation(xy);
        foreach (config.Temple t in Config.Inst.TempleHash.Values()) {
            int halfLength = (int)Math.Ceiling(t.ForbidArea / 2F);
            if (pos.x >= t.X - halfLength && pos.x <= t.X + halfLength &&
                pos.y >= t.Y - halfLength && pos.y <= t.Y + halfLength) {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Like _isTempleForbid, but the lower bounds are exclusive: SpecialArea 4 gives half side 2
    /// and x from X - 1 to X + 2, four cells across.
    /// </summary>
    private bool _isTempleSpecial(int xy) 
    {
        Vector2 pos = GameUtils.DecodeLocation(xy);
        foreach (config.Temple t in Config.Inst.TempleHash.Values()) {
            int halfLength = (int)Math.Ceiling(t.SpecialArea / 2F);
            int minX = t.X - halfLength;
            int maxX = t.X + halfLength;
            int minY = t.Y - halfLength;
            int maxY = t.Y + halfLength;
            if (pos.x > minX && pos.x <= maxX &&
                pos.y > minY && pos.y <= maxY) {
                return true;
            }
        }
        return false;
    }

    /// 可放置4格城堡的xy
    private bool _isXyAvailable4Grid(int xy) 
    {
        // Reads xy as (x - 1) * MAX_POS + (y - 1), so 5007 gives x 6 and y 8. The element is keyed
        // by its corner with the larger x and y, so the other three cells are xy - 1, xy - MAX_POS
        // and xy - 1001. An x or y of 1 is refused because those cells would lie off the map.
        int x = xy / MAX_POS + 1;
        int y = xy % MAX_POS + 1;
        //到边缘的处理
        if (x == 1|| y == 1) {
            return false;
        }
        return _isXyAvailable(xy) && _isXyAvailable(xy - 1) && _isXyAvailable(xy - MAX_POS ) && _isXyAvailable(xy - 1001);
    }

    /// <summary>
    /// A union id of 0 or less means no union and is not a match, even against another unaffiliated
    /// player.
    /// </summary>
    private bool _checkSameUnion(int otherUnionId)
    {
        if (data.Data.Inst.Union.unionId > 0 && data.Data.Inst.Union.unionId == otherUnionId)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks a single cell for occupation: forbidden, temple-forbidden and temple-special cells
    /// fail, and so does any cell with a record. Unlike _isXyAvailable, the cell is not first
    /// mapped to a 2x2 key.
    /// </summary>
    public bool OccupyGridIsAvailable(int targetXy )
    {
        if (forbidXys.Contains(targetXy))
            return false;
        if (_isTempleForbid(targetXy))
            return false;
        if (_isTempleSpecial(targetXy))
            return false;

        return !infoDict.ContainsKey(targetXy);
    }

    /// <summary>
    /// The refresh itself is done by whoever listens for REFRESH_STATIC_SHADOW.
    /// </summary>
    private void _refreshStaticShadow() 
    {
        GameNotification.Inst.SendNotifiaction(NotificationType.REFRESH_STATIC_SHADOW);
    }

    #region 4格地块代码
    /// <summary>
    /// Finds the key of a 2x2 element covering a cell. If the cell has no record, the cells at
    /// +MAX_POS, +1 and +1001 are checked in that order, since 2x2 elements are keyed by their
    /// corner with the larger x and y. The first one holding a 2x2 record wins; otherwise the cell
    /// itself is returned.
    /// </summary>
    private int _getElementXy(int xy)
    {
        if (this.infoDict.ContainsKey(xy))
        {
            return xy;
        }
        Vector2 xy2D = GameUtils.DecodeLocation(xy);
        object info = null;
        if( xy2D.x < 1000 ){
            infoDict.TryGetValue( xy + MAX_POS, out info );
        }
        if (this._is4GridInfo(info))
        {
            return xy + MAX_POS;
        }
        if ( xy2D.y < 1000 ){
            infoDict.TryGetValue( xy + 1, out info );
        }

        if (this._is4GridInfo(info))
        {
            return xy + 1;
        }
        if ( xy2D.x < 1000 && xy2D.y < 1000 ){
            infoDict.TryGetValue( xy + 1001, out info );
        }

        if (this._is4GridInfo(info))
        {
            return xy + 1001;
        }
        return xy;
    }

    /// <summary>
    /// These types are placed at the 2x2 anchor with the wider tree radius; monsters also use the
    /// anchor, but LocateMonster places them itself.
    /// </summary>
    private bool _is4GridObject(WorldType type)
    {
        return type == WorldType.Caslte || type == WorldType.UnionCastle;
    }

    /// <summary>
    /// Record types that cover 2x2 cells for clicks and placement; temple records count even though
    /// temples have no scene object in elementDict.
    /// </summary>
    private bool _is4GridInfo(object element)
    {
        if (element == null)
        {
            return false;
        }
        else
        {
            return element is nornera.proto.WorldCastle || element is nornera.proto.WorldMonster || element is nornera.proto.WorldUnionCastle || element is nornera.proto.WorldTemple;
        }
    }

    /// <summary>
    /// Alpha is forced to 0.5 before the grid material is tinted.
    /// </summary>
    private void _placeGridColor(Color color) 
    {
        color.a = 0.5f;
        if (this.placeGrid != null) 
        {
            Renderer r = placeGrid.GetComponent<Renderer>();
            r.material.color = color;
        }
    }
    #endregion
}
