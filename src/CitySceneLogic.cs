/*
 * Builds the player's city scene and keeps it in step with game data. Start registers gesture and
 * data observers, turns the hand-placed static objects into tappable buildings, places the dragon,
 * and lays out one object per configured land, either the player's building model or an empty
 * plot. When the cloud transition exists, land creation runs as coroutines and the later checks
 * (land locks, upgradable markers, idle states, shadow refresh) wait until `beforeInitDone` is
 * set; otherwise everything runs in one pass. `landObjectDict` (by land id),
 * `buildingInfoViewDict` (by building id) and `staticBuildingInfoViewDict` (by bid) are the shared
 * maps that tap handling, upgrade model swaps and menu placement all read and update. Scene object
 * names carry ids behind fixed prefixes that the tap handlers parse back, so the naming and
 * parsing helpers must stay in step.
 */
using DG.Tweening;
using Firebase.Analytics;
using FairyGUI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UI;
using UI.building;
using UI.components;
using UI.main;
using UI.quest;
using UnityEngine;
using UnityEngine.SceneManagement;
using bundleload;

/// <summary>
/// 玩家主城场景
/// </summary>
public class CitySceneLogic : MonoBehaviour
{
    /// <summary>
    /// 在原地图上固定摆放的建筑的tag
    /// </summary>
    private const string STATIC_BUILDING_TAG = "StaticBuilding";
    /// <summary>
    /// 系统指派在指定land上的建筑的tag
    /// </summary>
    private const string BUILDING_TAG = "Building";
    /// <summary>
    /// 可预约的土地的tag
    /// </summary>
    private const string LAND_TAG = "Land";

    /// <summary>
    /// Tag of placeholder objects in the scene; `_removeDefaultBuildings` destroys every object
    /// carrying it before the real land objects are created.
    /// </summary>
    private const string DEFAULT_BUILDING = "DefaultBuilding";
    /// <summary>
    /// Fallback info-panel height for any bid missing from `buildingHeightDict`; for example a
    /// crystal resource building, which has no entry there, gets 70.
    /// </summary>
    private const float DEFAULT_BUILDING_HEIGHT = 70f;

    /// <summary>
    /// 因美术资源的模型，挂点，材质与建筑不相符的情况，需要进行单独处理的建筑
    /// model:模型名称
    /// levelTextOffset:级别文字框偏移
    /// levelTextOffsetArray:各个级别文字框偏移
    /// upgradingOffset:正在升级标志Offset
    /// </summary>
    private class LocalBuildingConfig
    {
        /// <summary>
        /// Single-offset form: `LevelTextOffsetArray` stays null, and `AddBuildingObject` passes
        /// that array straight to `BuildingControl.Init`, so a config built this way reaches Init
        /// with a null array.
        /// </summary>
        public LocalBuildingConfig(string _modalName, Vector3 _levelTextOffset, Vector3 _upgradingOffset)
        {
            ModalName = _modalName;
            LevelTextOffset = _levelTextOffset;
            UpgradingOffset = _upgradingOffset;
        }

        /// <summary>
        /// Array form: the whole offset array goes to `BuildingControl.Init`, so a building whose
        /// model changes across tiers (barracks has three entries here) can carry one offset per
        /// entry.
        /// </summary>
        public LocalBuildingConfig(string _modalName, Vector3[] _levelTextOffsetArray, Vector3 _upgradingOffset)
        {
            ModalName = _modalName;
            LevelTextOffsetArray = _levelTextOffsetArray;
            UpgradingOffset = _upgradingOffset;
        }

        public string ModalName { get; private set; }
        public Vector3 LevelTextOffset { get; private set; }
        public Vector3 UpgradingOffset { get; private set; }
        public Vector3[] LevelTextOffsetArray { get; private set; }
    }
    /// <summary>
    /// Keyed by bid. `ModalName` becomes the prefab path in `BuildingPrefabName`, and the offsets
    /// feed `BuildingControl.Init`; a bid with no entry gets an empty prefab path and a logged
    /// error, so no model loads for it.
    /// </summary>
    private Dictionary<string, LocalBuildingConfig> localBuildingConfigDict;

    //以下静态建筑 不是配置的建筑，仅用于显示的静态物体
    private Dictionary<string, string> staticBuildingObjects;

	/// <summary>
    /// 空闲土地模型
    /// </summary>
    public GameObject landObject;
    /// <summary>
    /// 资源3d格土地模型
    /// </summary>
    public GameObject resLandObject;
    /// <summary>
    /// 寄托建筑挂载点
    /// </summary>
    public GameObject[] staticBuildings;

    /// <summary>
    /// 线上奖励的下载点坐标
    /// </summary>
    private Vector3 onlineRewardPosition;

    /// <summary>
    /// 界面管理器
    /// </summary>
    private manager.UIManager UIManager;

    /// <summary>
    /// key = 建筑id
    /// </summary>
    private Dictionary<int, BuildingInfoWorldView> buildingInfoViewDict;

    /// <summary>
    /// key = 表格bid
    /// </summary>
    private Dictionary<string, BuildingInfoWorldView> staticBuildingInfoViewDict;

    /// <summary>
    /// 建筑到名字高度表
    /// </summary>
    private Dictionary<string, float> buildingHeightDict;
    // 正在施工建筑的临时对象
    private GameObject temporaryBuilding;

    /// <summary>
    /// Created on the first `CreateMenuView` call and afterwards only shown, hidden and
    /// re-initialised; its `GOName` tells the tap handlers which building the open menu belongs to.
    /// </summary>
    private MenuView menuView;

    /// <summary>
    /// Land id to the scene object currently standing on that land: either an empty plot tagged
    /// Land or a building tagged Building. Entries are overwritten when a building replaces a plot
    /// or a model tier changes.
    /// </summary>
    private Dictionary<string, GameObject> landObjectDict;

    /// <summary>
    /// Captured once in Start from the main camera, before any saved field of view is applied.
    /// </summary>
    private float defaultFov;   // 初始镜头大小
    /// <summary>
    /// Created lazily by `_pointToPosition` and afterwards only hidden and re-shown, never
    /// destroyed here.
    /// </summary>
    private FingerView finger;
    /// <summary>
    /// Kept between `GotoBuild` and the next tap on a land or building. It is emptied through
    /// `Clear` rather than set to null, so later checks test `bid` for emptiness.
    /// </summary>
    private FingerClick fingerClick;    // 用于存放首页通缉令带来的参数

    /// <summary>
    /// 逻辑初始化完成了吗？
    /// </summary>
    private bool beforeInitDone = false;

    // 记录龙停放的位置
    private string currentDragonId;

    /// <summary>
    /// While true, `TapGestureCallback` and `TapOnInfoWorld` ignore taps. It is raised during the
    /// rise animation of a new building and during the grey-out tween of a tapped land.
    /// </summary>
    public bool ClickInterval { get; set; }

    /// <summary>
    /// Returns the live dictionary itself, so callers see later additions and the Clear in
    /// OnDestroy.
    /// </summary>
    public Dictionary<int, BuildingInfoWorldView> BuildingInfoViewDict
    {
        get { return buildingInfoViewDict; }
    }

    /// <summary>
    /// 场景第一次加载
    /// </summary>
    public static bool isFirstEnter = true;

    /// <summary>
    /// Fills the lookup tables that Start depends on: `_initStaticBuildings` reads
    /// `staticBuildingObjects` and `buildingHeightDict`, and Unity runs Awake before Start.
    /// </summary>
    void Awake()
    {
        ClickInterval = false;
        UIManager = manager.UIManager.Inst;
        buildingInfoViewDict = new Dictionary<int, BuildingInfoWorldView>();
        staticBuildingInfoViewDict = new Dictionary<string, BuildingInfoWorldView>();
        landObjectDict = new Dictionary<string, GameObject>();
        // Keys come from configured building ids. Because the collection initializer calls
        // `Dictionary.Add`, two ids with the same value would throw an `ArgumentException` here
        // and abort Awake.
        localBuildingConfigDict = new Dictionary<string, LocalBuildingConfig> {
            { config.Config.Inst.BuildingIds.CastleId, new LocalBuildingConfig("zhucheng", new Vector3[]{new Vector3 (-0.255f, 3.64f, 10.051f)}, new Vector3 (-7.7f, 12.7f, 5.4f)) },
            { config.Config.Inst.BuildingIds.AcademyId, new LocalBuildingConfig("xueyuan", new Vector3[]{new Vector3 (0.77375f, 0.24f, 6.53f )}, new Vector3 (-6f, 8.3f, 2.9f ))},
            { config.Config.Inst.BuildingIds.BarracksId, new LocalBuildingConfig("bingying",new Vector3 [] {
                new Vector3 (0.06f, 0.25f, 5.95f),
                new Vector3 (0.33f, 0.25f, 5.95f),
                new Vector3 (0.33f, 0.25f, 5.95f)}, new Vector3 (-6.7f, 8.1f, 3.5f)) },
            { config.Config.Inst.BuildingIds.ResourceFoodId, new LocalBuildingConfig("nongchang",      new Vector3[]{ new Vector3 (-2.5f,  0.2f , 2)   },             new Vector3 (-9,    12,     6.6f   ))},
            { config.Config.Inst.BuildingIds.ResourceWoodId, new LocalBuildingConfig("famuchang", new Vector3[]  { new Vector3 (-3.16f,0.2f ,0.3f ),
                new Vector3 (-3.25f, 0.2f, 0.08f),
                new Vector3 (-3.57f, 0.2f, 0.67f)}, new Vector3 (-8f, 8.1f, 1.1f))},
            { config.Config.Inst.BuildingIds.ResourceRockId, new LocalBuildingConfig("caishichang", new Vector3[] { new Vector3 (-3.05f,1.94f ,2.69f ),
                new Vector3 (-2.95f, 1.97f, 2.55f),
                new Vector3 (-3f, 1.96f, 2.58f) }, new Vector3 (-9.1f, 13.5f, 8.1f))},
            { config.Config.Inst.BuildingIds.ResourceIronId, new LocalBuildingConfig("tiekuangchang", new Vector3 []{new Vector3 (-5.4f, 0.3f, 3f )}, new Vector3 (-7.2f, 8.1f, 2.4f) )},
            { config.Config.Inst.BuildingIds.ResourceCrystalId, new LocalBuildingConfig("shuijingkuang", new Vector3 []{new Vector3 (-3.1f, 0.2f, 3.3f ),
                new Vector3 (-3.5f, 0.2f, 3.7f),
                new Vector3(-3.5f, 0.2f, 3.7f)}, new Vector3 (-6f, 8.1f, 2.4f))},
            { config.Config.Inst.BuildingIds.HospitalId, new LocalBuildingConfig("yiyuan", new Vector3[] { new Vector3 (0.94f, 0.25f, 5.95f )
                ,new Vector3(0.8f, 0.25f, 5.95f),
                new Vector3(0.42f, 0.25f, 5.95f)}, new Vector3 (-10f, 15f , 9.3f))},
            { config.Config.Inst.BuildingIds.BlacksmithId, new LocalBuildingConfig("tiejiangpu", new Vector3 []{new Vector3 (-0.13f, 0.24f, 6.2f )}, new Vector3 (-12, 15, 8.3f) )},
            { config.Config.Inst.BuildingIds.WallId, new LocalBuildingConfig("chengmen", new Vector3 []{new Vector3 (0.31f, -8.34f, 3.5f) }, new Vector3 (-9.1f, 9.8f, 6)) },
            { config.Config.Inst.BuildingIds.BatteryId, new LocalBuildingConfig("paotai", new Vector3 []{new Vector3 (4.81f, 0.1f, -9f )}, new Vector3 (-6.8f, 7.5f, 2)) },
            { config.Config.Inst.BuildingIds.WatchTowerId, new LocalBuildingConfig("liaowangta", new Vector3 []{new Vector3 (-5.8f, -5.15f, 6f) }, new Vector3 (-10.7f, 11.1f, 5.4f)) },
            { config.Config.Inst.BuildingIds.WarehouseId, new LocalBuildingConfig("cangku", new Vector3 []{new Vector3 (0.61f, 0.24f, 6f)}, new Vector3 (-10.5f, 15, 9.7f)) },
            { config.Config.Inst.BuildingIds.MassId, new LocalBuildingConfig("jijie", new Vector3 []{new Vector3 (0.09f, -0.98f, 11.68f )}, new Vector3 (-12.4f, 20, 13.6f)) },
            { config.Config.Inst.BuildingIds.EmbassyId, new LocalBuildingConfig("dashiguan", new Vector3 []{new Vector3 (-0.07625f, 0.24f, 6.5334f )}, new Vector3 (-6.8f, 8.6f, 5.7f)) },
            { config.Config.Inst.BuildingIds.PrisonId, new LocalBuildingConfig("jianyu", new Vector3 []{new Vector3 (0.65f, 0.24f, 5.87f )}, new Vector3 (-8.9f, 12.8f, 8.1f)) },
            { config.Config.Inst.BuildingIds.AltarId, new LocalBuildingConfig("jitan", new Vector3[] { new Vector3 (0, 0.24f, 6.35f) }, new Vector3 (-6.7f, 8.1f, 3.4f)) }
        };

        // Key is the GameObject name as placed in the scene, value the bid it stands for.
        // `_initStaticBuildings` renames each matched object afterwards, so this name lookup only
        // works the first time.
        staticBuildingObjects = new Dictionary<string, string> {
            { "huodongzhongxin" , config.Config.Inst.BuildingIds.ActivityCenterId },
            { "jianglizhongxin" , config.Config.Inst.BuildingIds.GovernCenterId },
            { "mota" , config.Config.Inst.BuildingIds.EvilCaveId },
            { "shixiang" , config.Config.Inst.BuildingIds.SummonId },
            { "shichang" , config.Config.Inst.BuildingIds.MarketId },
            { "longtai" , config.Config.Inst.BuildingIds.DragonCaveId },
            { "manzushangdian" , config.Config.Inst.BuildingIds.RelicId },
            { "gonggaolan" , config.Config.Inst.BuildingIds.OnlineRewardId }
        };

        // 建筑名字显示高度
        buildingHeightDict = new Dictionary<string, float>
        {
            { config.Config.Inst.BuildingIds.CastleId, 200f },
            { config.Config.Inst.BuildingIds.DragonCaveId, 250f },
            { config.Config.Inst.BuildingIds.EvilCaveId, 250f },
            { config.Config.Inst.BuildingIds.MarketId, 90f },
            { config.Config.Inst.BuildingIds.SummonId, 150f },
            { config.Config.Inst.BuildingIds.WarehouseId, 90f },
            { config.Config.Inst.BuildingIds.BlacksmithId, 90f },
            { config.Config.Inst.BuildingIds.AcademyId, 95f },
            { config.Config.Inst.BuildingIds.GovernCenterId, 90f },
            { config.Config.Inst.BuildingIds.EmbassyId, 85f },
            { config.Config.Inst.BuildingIds.WatchTowerId, 190f },
            { config.Config.Inst.BuildingIds.WallId, 90f },
            { config.Config.Inst.BuildingIds.RelicId, 95f },
            { config.Config.Inst.BuildingIds.ResourceIronId, 90f },
            { config.Config.Inst.BuildingIds.ResourceRockId, 80f },
            { config.Config.Inst.BuildingIds.ResourceFoodId, 90f },
            { config.Config.Inst.BuildingIds.ResourceWoodId, 80f },
            { config.Config.Inst.BuildingIds.MassId, 125f},
        };

        // Icon setup runs here in Awake, before Start creates any world UI.
        IconManager.inst.DoInit();
    }

    void Start()
    {
        // 如果是第一次进入游戏场景，加载指引
        if (isFirstEnter)
        {
            UI.Guide.Inst.InitGuide();
            // 完成缓存记录，之后都不再进入引导
            isFirstEnter = false;
        }

        // Both gesture observers persist camera state into `LocalCache`; the matching removals are
        // in OnDestroy.
        GameNotification.Inst.AddObserver(NotificationType.PAN_GESTURE_DONE, PanGestureDone);
        GameNotification.Inst.AddObserver(NotificationType.SCALE_GESTURE_DONE, ScaleGestureDone);
        // All these data types go to the single `DataChange` handler, which picks the narrow check
        // that each type affects.
        data.DataNotification.Inst.AddObservers(new DataType[] {
            DataType.CITY,
            DataType.GOODSS,
            DataType.WALL_STATE,
            DataType.DRAGONS,
            DataType.SOLDIER_RECRUITS,
            DataType.SOLDIERS,
            DataType.SOLDIER_HEALS,
            DataType.ARMORS,
            DataType.TECHNOLOGYS,
            DataType.USER_BUFF_TEMPORARYS,
            DataType.MARKETS,
            DataType.ADVANCE_MARKETS,
            DataType.BUILDINGS }, DataChange);
        // Registers only the tap callback; pan and scale are received through the notifications
        // above.
        InitGesture();
        // 记录初始屏幕大小
        defaultFov = Camera.main.fieldOfView;
        // 初始化获取缓存数据
        if (!data.LocalCache.Inst.LazyLoginDataComplete)
        {
            // The lazy-login request is only sent. Start does not wait for it and goes on building
            // the scene from whatever data is already present.
            GameSystem.Inst.GetManager<manager.ControllerManager>().SendCommand(CommandType.LAZY_LOGIN_DATA);
        }

        // Must come before the camera branch below, because it sets `onlineRewardPosition` and
        // places the dragon.
        _initStaticBuildings();

        // 初始化city数据
        if (UI.components.UICloudSpineLoad.Exist)
        {
            // Split path: `InitCityData` removes placeholders and builds lands, then sets
            // `beforeInitDone`.
            StartCoroutine(InitCityData());
            // `initLater` opens the cloud a frame later, and its callback waits on
            // `beforeInitDone` before running the remaining checks.
            StartCoroutine(initLater());
        }
        else
        {
            // loading界面是独立场景，处理这些数据时运行更快
            InitCityDataFromLoading();
        }

        // 如果上次有线上奖励，镜头显示领取线上奖励
        if (data.Data.Inst.UserPersonalData.onlineReceiveTime > 0)
        {
            // Remaining time until the stored receive time. For example, a receive time of 1000
            // with now at 1200 gives -200, so the camera jumps to the reward board; a positive
            // value leaves the camera as it is.
            var receiveTime = data.Data.Inst.UserPersonalData.onlineReceiveTime - GameUtils.NowUTC();
            if (receiveTime <= 0)
            {
                var cc = ObjectUtils.CameraControl();
                if (cc != null)
                {
                    cc.GotoPosition(onlineRewardPosition);
                }
            }
        }
        else if (data.LocalCache.Inst.CityCameraPosition != Vector3.zero)   // 相机位置
        {
            // Reached only when no online receive time is set; `Vector3.zero` serves as the marker
            // for "no saved position".
            var cc = ObjectUtils.CameraControl();
            if (cc != null)
            {
                cc.GotoPosition(data.LocalCache.Inst.CityCameraPosition);
            }
        }

        // A saved field of view of zero or less means none was stored, and the camera keeps the
        // one captured in `defaultFov`.
        if (data.LocalCache.Inst.CityFieldOfView > 0)
        {
            ObjectUtils.CameraControl().SetFieldOfView(data.LocalCache.Inst.CityFieldOfView);
            // After the field of view changes, world UI is re-placed and `ScaleGestureDone` is
            // called directly to store the value again and rescale every info panel.
            UIManager.ResetWorldUIPosition();
            ScaleGestureDone();
        }

        // UI restoration comes after the scene objects and camera are set up.
        manager.UIManager.Inst.RestoreAllUI();
        
        // Stops the Loom helper once the scene setup above has run.
        Loom.Current.StopLoom();

        // Tips are enabled only at the end of Start, after scene setup.
        GameTips.EnableTip();
    }

    /// <summary>
    /// Waits to the end of the current frame so the labels appear before the cloud opens.
    /// </summary>
    private IEnumerator initLater()
    {
        // 这里等着显示labels先加载后再加载cloud
        yield return new WaitForEndOfFrame();
        // `InitCityDataAfterCloud` is the cloud's completion callback.
        UICloudSpineLoad.Inst.Open(InitCityDataAfterCloud);
    }

    /// <summary>
    /// 不使用协程
    /// </summary>
    private void InitCityDataFromLoading()
    {
        // Same steps as the coroutine path in one call. `_initLand(true)` never yields, because
        // its only yield is in the non-loading branch, so StartCoroutine runs it to the end at
        // once and the checks below see a fully filled `landObjectDict`.
        _removeDefaultBuildings();
        StartCoroutine(_initLand(true));
        _checkLandLock();
        CheckAllBuildingUpdatable();
        _checkBuildingState();
        _refreshStaticShadow();
    }

    private IEnumerator InitCityData()
    {
        // Placeholders go first so the real lands are not mixed with them.
        _removeDefaultBuildings();

        // Gives one frame before land creation starts.
        yield return null;
        // Yielding the nested iterator makes this coroutine wait until every land is processed,
        // including the one-frame pauses per building.
        yield return _initLand(false);

        // 通知做完了
        beforeInitDone = true;
    }

    /// <summary>
    /// Cloud completion callback; it only starts the coroutine that waits for land creation.
    /// </summary>
    private void InitCityDataAfterCloud()
    {
        StartCoroutine(_initCityDataAfterCloud());
    }

    /// <summary>
    /// Polls once per frame until `InitCityData` has finished the land pass, then runs the same
    /// checks as the loading path.
    /// </summary>
    private IEnumerator _initCityDataAfterCloud()
    {
        // 等待
        while (!beforeInitDone)
        {
            yield return null;
        }

        // Land locks need `landObjectDict` filled, which is why these checks wait for the flag.
        _checkLandLock();
        CheckAllBuildingUpdatable();
        _checkBuildingState();
        _refreshStaticShadow();
    }

    /// <summary>
    /// Undoes Start's registrations so the singletons stop calling into a destroyed scene object.
    /// </summary>
    void OnDestroy()
    {
        GameNotification.Inst.RemoveObserver(PanGestureDone);
        GameNotification.Inst.RemoveObserver(ScaleGestureDone);
        data.DataNotification.Inst.RemoveObserver(DataChange);
        // Only the maps are cleared here; the world UI views themselves are destroyed through
        // `DestroyAllUI` below.
        buildingInfoViewDict.Clear();
        staticBuildingInfoViewDict.Clear();

        manager.GestureManager gestureManager = manager.GestureManager.Inst;
        if (gestureManager != null)
        {
            gestureManager.RemoveCallbacks();
        }

        // An exception from `DestroyAllUI` is logged with its message only, so OnDestroy still
        // completes.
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
    /// Taps reach `TapGestureCallback`, which raycasts into the scene and dispatches by tag.
    /// </summary>
    private void InitGesture()
    {
        manager.GestureManager.Inst.TapCallback(TapGestureCallback);
    }

    /// <summary>
    /// Places one object on every configured land. `fromLoading` false pauses one frame after each
    /// building to spread instantiation; true never yields, so the whole pass runs in one call.
    /// </summary>
    private IEnumerator _initLand(bool fromLoading)
    {
        // 先整理这个玩家都有什么建筑
        Dictionary<string, nornera.proto.Building> buildingDict = new Dictionary<string, nornera.proto.Building>();
        // Map from land id to the building on it; buildings with no land are skipped, and if two
        // buildings name the same land the later one wins.
        foreach (var building in data.Data.Inst.Buildings)
        {
            if (building.land != null)
            {
                buildingDict[building.land] = building;
            }
        }

        List<GameObject> gos = new List<GameObject>();
        List<GameObject> gosSkinned = new List<GameObject>();
        // Each configured land gets either a building or an empty plot, never both.
        foreach (var landId in config.Config.Inst.LandHash.Keys())
        {
            var land = config.Config.Inst.LandHash[landId];

            nornera.proto.Building building;

            // 如果buildDict里有，说明这个land有一块地，添加建筑物
            if (buildingDict.TryGetValue(landId, out building))
            {
                // `AddBuildingObject` registers the land itself. If the prefab is missing it
                // returns null and the land gets no object at all, not even a plot.
                GameObject buildingGo = AddBuildingObject(building);

                // 如果是非loading直接加载的，等上一帧
                if (!fromLoading)
                {
                    // One-frame pause per building, only on the cloud path.
                    yield return null;
                }
            }
            else    // 显示空地
            {
                // Whole-string comparison: a land whose `AllowBuildings` lists several bids joined
                // by commas matches none of the resource ids and gets the ordinary plot.
                string landType = land.AllowBuildings;
                GameObject landGo = null;
                if (landType == config.Config.Inst.BuildingIds.ResourceFoodId
                    || landType == config.Config.Inst.BuildingIds.ResourceIronId
                    || landType == config.Config.Inst.BuildingIds.ResourceRockId
                    || landType == config.Config.Inst.BuildingIds.ResourceWoodId
                    || landType == config.Config.Inst.BuildingIds.ResourceCrystalId)
                {
                    // The rotation comes from `landObject` even for the resource plot, so both
                    // plot types face the same way.
                    landGo = Instantiate(resLandObject, new Vector3(land.X, land.Y, land.Z), landObject.transform.rotation);
                }
                else
                {
                    landGo = Instantiate(landObject, new Vector3(land.X, land.Y, land.Z), landObject.transform.rotation);
                }
                landGo.isStatic = true;
                landObjectDict[landId] = landGo;
                // Name `land_<id>`, which `LandId` later cuts back to the id when the plot is
                // tapped.
                landGo.name = LandName(landId);
                landGo.tag = LAND_TAG;
            }
        }

        // 当土地区域创建完之前隐藏，等加载完成再将土地区域显示
        GameNotification.Inst.SendNotifiaction(NotificationType.CHECK_FORCE_GUIDE, new Params { { "sceneName", SceneManager.GetActiveScene().name } });
    }

    /// <summary>
    /// 如果把蒙皮物体也合并，在移动端会出问题（clone不出来）
    /// 所以此处根据情况对骨骼物体单独处理
    /// </summary>
    private void ApplyBuildingMesh()
    {
    }

    /// <summary>
    /// 初始化各静态建筑
    /// </summary>
    private void _initStaticBuildings()
    {
        // Null entries in `staticBuildings` and objects whose name has no entry in
        // `staticBuildingObjects` are logged and skipped.
        foreach (var staticBuilding in staticBuildings)
        {
            if (staticBuilding != null)
            {
                // The component is added before the name lookup, so an unmatched object also gets
                // a `BuildingControl`, but no Init call.
                var buildingControl = staticBuilding.AddComponent<BuildingControl>();
                string bid;
                if (staticBuildingObjects.TryGetValue(staticBuilding.name, out bid))
                {
                    // Static buildings use zero offsets for both the level text and the upgrading
                    // marker.
                    buildingControl.Init(bid, Vector3.zero, Vector3.zero);

                    // Renamed to `staticbuilding_<bid>`; `Bid` strips this 15-character prefix,
                    // and `GotoStaticBuild` finds objects by the same name.
                    staticBuilding.name = StaticBuildingName(bid);
                    staticBuilding.tag = STATIC_BUILDING_TAG;

                    Params _param = new Params { { "bid", bid } };
                    // Info view keyed by bid; `Add` below throws if two scene objects map to the
                    // same bid.
                    BuildingInfoWorldView buildingInfoWorldView = UIManager.CreateWorldUI<BuildingInfoWorldView>(staticBuilding.transform.position, _param);
                    // Names start hidden; `CreateMenuView` shows only the tapped building's name.
                    buildingInfoWorldView.NameVisible = false;
                    buildingInfoWorldView.BuildingObject = staticBuilding;
                    float height;
                    buildingInfoWorldView.BuildingHeight = buildingHeightDict.TryGetValue(bid, out height) ? height : DEFAULT_BUILDING_HEIGHT;
                    staticBuildingInfoViewDict.Add(bid, buildingInfoWorldView);

                    // Stored for Start, which moves the camera here when the online reward time
                    // has passed.
                    if (bid == config.Config.Inst.BuildingIds.OnlineRewardId)
                    {
                        onlineRewardPosition = staticBuilding.transform.position;
                    }
                }
                else
                {
                    LogUtils.E("no bid for static building!" + staticBuilding.name);
                }
            }
            else
            {
                LogUtils.E("Static Building Object is Null!");
            }
        }

        // 放置龙
        _placeDragon(true);
    }

    /// <summary>
    /// Shows the first dragon in `POSITION_MILITARY` at a fixed spot, or a placeholder model when
    /// there is none.
    /// </summary>
    private void _placeDragon(bool initial = false)
    {
        string gid = null;
        foreach (var dragon in data.Data.Inst.Dragons)
        {
            if (dragon.position == nornera.proto.Dragon.DragonPosition.POSITION_MILITARY)
            {
                gid = dragon.gid;
                break;
            }
        }

        // Rebuilds only on the initial call or when the chosen dragon changes, so a DRAGONS update
        // that keeps the same gid leaves the scene untouched.
        if (initial || gid != currentDragonId)
        {
            currentDragonId = gid;
            // The previous model is found by the name set at the end of this method.
            var go = GameObject.Find("dragon");
            if (go != null)
            {
                Destroy(go);
            }
            if (gid != null)
            {
                // Folder and file are both named after the gid, for example gid X loads
                // `Prefabs/Dragons/X/X`.
                go = Instantiate(UnityEngine.Resources.Load<GameObject>(GameUtils.FormatStr("Prefabs/Dragons/{0}/{0}", gid)));
                // Same spot that `stroyLineFlyDragon` flies to.
                go.transform.position = new Vector3(3.99f, 38.29f, -239.78f);
                go.AddComponent<ModelShow>();

                if (gid == "70000001")//西瓜龙比例太小，这里进行单独处理
                {
                    go.transform.localScale = new Vector3(9, 9, 9);
                }
            }
            else    // 没龙也要占位置
            {
                // Placeholder keeps the spot filled when no dragon is stationed there.
                go = Instantiate(UnityEngine.Resources.Load<GameObject>("Prefabs/Buildings/Longdan"));
                go.transform.position = new Vector3(3.99f, 38.29f, -239.78f);
            }
            // Named so the next call can find and destroy it.
            go.name = "dragon";
        }
    }

    /// <summary>
    /// 把原来的假建筑删掉
    /// </summary>
    private void _removeDefaultBuildings()
    {
        // `DestroyImmediate` removes the placeholders within this frame, before land objects are
        // placed at the same positions.
        var gos = GameObject.FindGameObjectsWithTag(DEFAULT_BUILDING);
        for (int i = 0; i < gos.Length; i++)
        {
            DestroyImmediate(gos[i]);
        }
    }

    /// <summary>
    /// Runs every idle-state check plus the wall, market and evil-cave checks; used after init, on
    /// BUILDINGS data changes and after a new building replaces a plot.
    /// </summary>
    private void _checkBuildingState()
    {
        _checkWallState();
        _checkBarracksState();
        _checkAcademyState();
        _checkHospitalState();
        _checkBlackSmithState();
        _checkAltarState();
        _checkMarketExchangable();
        _checkEvilCaveState();
    }

    /// <summary>
    /// Looks the building up through its info view; a building with no view (for example one whose
    /// prefab failed to load) is silently skipped. The `IdleChecker` is added on first use and then
    /// reused.
    /// </summary>
    private void _setIdleState(int buildingId, bool idle)
    {
        BuildingInfoWorldView buildingInfoWorld;
        if (buildingInfoViewDict.TryGetValue(buildingId, out buildingInfoWorld))
        {
            var go = buildingInfoWorld.BuildingObject;
            if (go != null)
            {
                var checker = go.GetComponent<IdleChecker>();
                if (checker == null)
                {
                    checker = go.AddComponent<IdleChecker>();
                }
                checker.Idle(idle);
            }
        }
    }

    /// <summary>
    /// Same as `_setIdleState`, but keyed by the static building's bid in
    /// `staticBuildingInfoViewDict`.
    /// </summary>
    private void _setStaticIdleState(string bid, bool idle)
    {
        BuildingInfoWorldView buildingInfoWorld;
        if (staticBuildingInfoViewDict.TryGetValue(bid, out buildingInfoWorld))
        {
            var go = buildingInfoWorld.BuildingObject;
            if (go != null)
            {
                var checker = go.GetComponent<IdleChecker>();
                if (checker == null)
                {
                    checker = go.AddComponent<IdleChecker>();
                }
                checker.Idle(idle);
            }
        }
    }

    private void _checkBarracksState()
    {
        var buildings = data.Data.Inst.GetBuildingsByBid(config.Config.Inst.BuildingIds.BarracksId);
        foreach (var building in buildings)
        {
            // Each barracks is judged on its own: idle only when it has no recruit running and is
            // in normal state, so an upgrading barracks passes false.
            if (data.Data.Inst.SoldierRecruitByBuildingId(building.id) == null && building.state == nornera.proto.Building.BuildingState.STATE_NORMAL)
            {
                _setIdleState(building.id, true);
            }
            else
            {
                _setIdleState(building.id, false);
            }
        }
    }

    private void _checkHospitalState()
    {
        bool idle = false;
        foreach (var solider in data.Data.Inst.Soldiers)
        {
            // One wounded soldier anywhere is enough; the result is then cancelled if a heal queue
            // exists, and the same value goes to every hospital.
            if (solider.woundedCount > 0)
            {
                idle = true;
                break;
            }
        }

        // 如果已有治疗队列，不待机
        idle = idle && (data.Data.Inst.SoldierHeals.Count <= 0);
        var hospitals = data.Data.Inst.GetBuildingsByBid(config.Config.Inst.BuildingIds.HospitalId);
        foreach (var building in hospitals)
        {
            _setIdleState(building.id, idle);
        }
    }

    private void _checkBlackSmithState()
    {
        bool idle = true;
        foreach (var armor in data.Data.Inst.Armors)
        {
            // `idle` here means no armor is forging. The value sent is negated, so the checker
            // gets true exactly while at least one armor is in STATE_FORGING.
            if (armor.state == nornera.proto.Armor.ArmorState.STATE_FORGING)
            {
                idle = false;
                break;
            }
        }
        var blackSmiths = data.Data.Inst.GetBuildingsByBid(config.Config.Inst.BuildingIds.BlacksmithId);
        foreach (var building in blackSmiths)
        {
            _setIdleState(building.id, !idle);
        }
    }

    private void _checkAcademyState()
    {
        bool idle = true;
        foreach (var technology in data.Data.Inst.Technologys)
        {
            if (technology.state == nornera.proto.Technology.TechnologyState.STATE_UPGRADING)
            {
                idle = false;
                break;
            }
        }

        // Only the first academy returned is updated; with none, the method stops before touching
        // any view.
        var academies = data.Data.Inst.GetBuildingsByBid(config.Config.Inst.BuildingIds.AcademyId);
        if (academies.Count <= 0)
        {
            return;
        }

        var academy = academies[0];

        // 升级中需要待机
        if (academy.state != nornera.proto.Building.BuildingState.STATE_NORMAL)
        {
            // An academy that is not in normal state never gets true, even when no technology is
            // upgrading.
            idle = false;
        }

        _setIdleState(academy.id, idle);
    }

    private void _checkAltarState()
    {
        bool idle = false;
        foreach (var item in data.Data.Inst.UserBuffTemporarys)
        {
            // Only altar buffs whose end time is still ahead of now count; for example an end time
            // of 500 with now at 600 gives -100 and is ignored.
            if (item.buffType == nornera.proto.UserBuffTemporary.BuffType.BUFF_TYPE_ALTAR && item.endTime - GameUtils.NowUTC() > 0)
            {
                idle = true;
                break;
            }
        }
        var altars = data.Data.Inst.GetBuildingsByBid(config.Config.Inst.BuildingIds.AltarId);
        foreach (var building in altars)
        {
            _setIdleState(building.id, idle);
        }
    }

    /// <summary>
    /// 检查市场是否有可兑换物品
    /// </summary>
    private void _checkMarketExchangable()
    {
        // The regular market is scanned first; the advance market is scanned only when every
        // regular item is sold.
        bool marketExchangable = false;
        foreach (var item in data.Data.Inst.Markets)
        {
            if (!item.sold)
            {
                marketExchangable = true;
                break;
            }
        }
        if (!marketExchangable)
        {
            foreach (var item in data.Data.Inst.AdvanceMarkets)
            {
                if (!item.sold)
                {
                    marketExchangable = true;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 检查wall计入
    /// </summary>
    private void _checkWallState()
    {
        // The wall pieces are located by the names given when they are created below, so those
        // names must stay in step with these lookups.
        var wallGood = GameObject.Find("WallGood");
        var wallBad = GameObject.Find("WallBad");
        var wallFire = GameObject.Find("WallFire");

        // 状态
        if (data.Data.Inst.WallState.state == nornera.proto.WallState.StateType.STATE_NORMAL)
        {
            if (wallBad != null)
            {
                // `DestroyImmediate` keeps a later Find in the same frame from seeing the removed
                // piece.
                DestroyImmediate(wallBad);
            }

            if (wallGood == null)
            {
                // Created only when missing, so repeated WALL_STATE updates in normal state do not
                // duplicate the model.
                wallGood = Instantiate(UnityEngine.Resources.Load<GameObject>("Prefabs/BuildingAssets/chengqiang_hao"));
                wallGood.name = "WallGood";
            }
        }
        else
        {
            if (wallGood != null)
            {
                DestroyImmediate(wallGood);
            }

            if (wallBad == null)
            {
                wallBad = Instantiate(UnityEngine.Resources.Load<GameObject>("Prefabs/BuildingAssets/chengqiang_huai"));
                wallBad.name = "WallBad";
            }
        }

        // 着火
        if (data.Data.Inst.WallState.state == nornera.proto.WallState.StateType.STATE_FIRE)
        {
            // STATE_FIRE is not STATE_NORMAL, so a burning wall shows the damaged model plus this
            // fire effect.
            if (wallFire == null)
            {
                wallFire = Instantiate(UnityEngine.Resources.Load<GameObject>("Effects/wallfire"));
                wallFire.name = "WallFire";
            }
        }
        else
        {
            if (wallFire != null)
            {
                DestroyImmediate(wallFire);
            }
        }
    }

    /// <summary>
    /// 妖洞的解锁特效，基地等级大于等于某级，自动创建
    /// </summary>
    private void _checkEvilCaveState()
    {
        // Unlock level comes from the castle-unlock table entry for the evil cave and is compared
        // with the highest castle level.
        int castUnlockLevel = config.Config.Inst.CastleUnlockHash[config.Config.Inst.CastleUnlockIds.OpenEvilCaveId].UnlockLevel;
        int castLevel = BuildingCommon.Inst.GetBuildingMaxLevel(config.Config.Inst.BuildingIds.CastleId);
        if (castLevel >= castUnlockLevel)
        {
            if (staticBuildingInfoViewDict.TryGetValue(config.Config.Inst.BuildingIds.EvilCaveId, out BuildingInfoWorldView buildingInfoWorld))
            {
                var go = buildingInfoWorld.BuildingObject;
                // The child name `mota_effect` marks that the effect is already attached, so it is
                // created at most once per cave object.
                if (go != null && go.transform.Find("mota_effect") == null)
                {
                    // A missing effect asset is skipped without error.
                    var effectGO = UnityEngine.Resources.Load<GameObject>("Effects/mota_effect");
                    if (effectGO != null)
                    {
                        var effectInstance = Instantiate(effectGO, go.transform);
                        effectInstance.name = "mota_effect";
                    }
                }
            }
        }
    }

    /// <summary>
    /// 解除对应建筑的领地的不可使用状态
    /// </summary>
    private void _checkLandLock()
    {
        // 地图上该建筑有多少个
        Dictionary<string, int> buildingDict = new Dictionary<string, int>();

        // Stays 0 when the player has no castle, and the whole land pass below is then skipped.
        int castLevel = 0;
        // 所有建筑
        foreach (var building in data.Data.Inst.Buildings)
        {
            // Only bids allowed more than once are counted, since only those have per-castle-level
            // limits on lands.
            var bid = building.bid;
            // 如果只有一个，判断不做统计
            if (config.Config.Inst.BuildingHash[bid].MaxNumber > 1)
            {
                int tempNum = 0;
                // `TryGetValue` leaves 0 for the first building of a bid, so the count starts at
                // 1.
                buildingDict.TryGetValue(bid, out tempNum);
                buildingDict[bid] = tempNum + 1;
            }

            if (bid == config.Config.Inst.BuildingIds.CastleId)
            {
                castLevel = building.level;
            }
        }

        // 这个土地标志的建筑类型
        if (castLevel > 0)
        {
            // Iterates every land that has an object, built or empty; only objects that carry a
            // `LandControl` are changed.
            foreach (var landId in landObjectDict.Keys)
            {
                var land = config.Config.Inst.LandHash[landId];

                // A land with an empty AllowBuildings is skipped, and the scan goes on with the
                // next land.
                if (string.IsNullOrEmpty(land.AllowBuildings)) continue;

                // A land may allow several bids, separated by commas.
                var allowBuildings = land.AllowBuildings.Split(',');
                LandControl.LOCK_TYPE lockType = LandControl.LOCK_TYPE.NONE;

                // 是否超出数量限制
                bool isOverLimit = false;
                // 土地只能盖锁定的才进行解锁重置，否则不动
                bool isLocked = true;

                // A land stays lockable only if all its bids are barracks, hospital or resource
                // types; the first other bid sets `isLocked` false and leaves the land's lock as
                // it was.
                foreach (string allowBuilding in allowBuildings)
                {
                    int buildCount = 0;
                    // A missing bid counts as zero buildings.
                    buildingDict.TryGetValue(allowBuilding, out buildCount);

                    if (allowBuilding == config.Config.Inst.BuildingIds.BarracksId)
                    {
                        lockType = LandControl.LOCK_TYPE.BARRACKS;
                        // 检查兵营数量
                        if (buildCount < config.Config.Inst.CastleUpgradeList[castLevel - 1].BarrackLimit)
                        {
                            // Count below limit means another one may be built. For example,
                            // castle level 5 with a barracks limit of 3 at entry 4 and 2 barracks
                            // gives 2 < 3, so the land ends up unlocked (NONE); with 3 barracks
                            // the BARRACKS lock is set.
                            isOverLimit = true; break;
                        }
                    }
                    else if (allowBuilding == config.Config.Inst.BuildingIds.HospitalId)
                    {
                        lockType = LandControl.LOCK_TYPE.HOSPITAL;
                        // 检查医院数量
                        if (buildCount < config.Config.Inst.CastleUpgradeList[castLevel - 1].HospitalLimit)
                        {
                            isOverLimit = true; break;
                        }
                    }
                    else if (allowBuilding == config.Config.Inst.BuildingIds.ResourceCrystalId
                        || allowBuilding == config.Config.Inst.BuildingIds.ResourceFoodId
                        || allowBuilding == config.Config.Inst.BuildingIds.ResourceIronId
                        || allowBuilding == config.Config.Inst.BuildingIds.ResourceRockId
                        || allowBuilding == config.Config.Inst.BuildingIds.ResourceWoodId)
                    {
                        lockType = LandControl.LOCK_TYPE.RESOURCE;
                        // 检查资源类建筑上限
                        if (buildCount < config.Config.Inst.CastleUpgradeList[castLevel - 1].ResourceLimit)
                        {
                            isOverLimit = true; break;
                        }
                    }
                    else
                    {
                        isLocked = false; break;
                    }
                }

                // Lands that allow any non-limited bid are skipped here entirely.
                if (isLocked)
                {
                    var landControl = landObjectDict[landId].GetComponent<LandControl>();
                    if (landControl != null)
                    {
                        if (isOverLimit)
                        {
                            landControl.LockType = LandControl.LOCK_TYPE.NONE;
                        }
                        else
                        {
                            // The lock type set is the one from the last bid checked, which for a
                            // mixed resource land is RESOURCE.
                            landControl.LockType = lockType;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// BUILDINGS refreshes only the state checks; land locks and upgradable markers after a build
    /// or upgrade are refreshed by `BuildingChange`.
    /// </summary>
    private void DataChange(DataType dataType)
    {
        switch (dataType)
        {
            // Goods and city resources feed `_buildingUpdatable`, so any change re-evaluates every
            // building's marker.
            case DataType.GOODSS:
            case DataType.CITY:
                CheckAllBuildingUpdatable();
                break;
            case DataType.WALL_STATE:
                _checkWallState();
                break;
            case DataType.DRAGONS:
                _placeDragon();
                break;
            case DataType.SOLDIER_RECRUITS:
                _checkBarracksState();
                break;
            case DataType.SOLDIERS:
            case DataType.SOLDIER_HEALS:
                _checkHospitalState();
                break;
            case DataType.ARMORS:
                _checkBlackSmithState();
                break;
            case DataType.TECHNOLOGYS:
                _checkAcademyState();
                break;
            case DataType.USER_BUFF_TEMPORARYS:
                _checkAltarState();
                break;
            case DataType.MARKETS:
            case DataType.ADVANCE_MARKETS:
                _checkMarketExchangable();
                break;
            case DataType.BUILDINGS:
                _checkBuildingState();
                break;
        }
    }

    private void CheckAllBuildingUpdatable()
    {
        // Works through `landObjectDict`, so a building whose object is missing or has no
        // `BuildingControl` gets no marker update.
        foreach (var building in data.Data.Inst.Buildings)
        {
            GameObject landObject;
            if (building.land != null && landObjectDict.TryGetValue(building.land, out landObject))
            {
                if (landObject != null)
                {
                    BuildingControl buildingController = landObject.GetComponent<BuildingControl>();
                    if (buildingController != null)
                    {
                        buildingController.Updatable(_buildingUpdatable(building.id, building.bid, building.level));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Checks run in order and the first failure returns false: max level, goods, city resources,
    /// queue capacity, already upgrading, prerequisite buildings.
    /// </summary>
    private bool _buildingUpdatable(int id, string bid, int level)
    {
        // `level` indexes the upgrade entry for the next level. With 25 entries, level 25 is at
        // max and returns false, while level 3 reads entry 3.
        if (level >= config.Config.Inst.BuildingUpgradeHashList[bid].Array.Count)
        {
            return false;
        }

        config.BuildingUpgrade ug = config.Config.Inst.BuildingUpgradeHashList[bid][level];
        var buildingConds = ug.BuildingConds;
        var buildingLevelConds = ug.BuildingLevelConds;
        var goodsConds = ug.GoodsConds;
        var goodsNumConds = ug.GoodsNumConds;

        // Goods ids and counts are parallel comma lists matched by index. Counts are parsed with
        // `int.Parse`, which throws on a non-numeric entry.
        string[] goodsArray = string.IsNullOrEmpty(goodsConds) ? null : goodsConds.Split(',');
        string[] goodsNumArray = string.IsNullOrEmpty(goodsNumConds) ? null : goodsNumConds.Split(',');
        if (goodsArray != null)
        {
            for (int i = 0; i < goodsArray.Length; i++)
            {
                var goodsId = goodsArray[i];
                var goodsNum = int.Parse(goodsNumArray[i]);
                int own = UI.UICommon.Inst.GetGoodsOwnCount(goodsId);
                // For example goods `g1,g2` with counts `5,2`, owning 5 and 1, fails on the second
                // item.
                if (goodsNum > own)
                {
                    return false;
                }
            }
        }

        // Any one of the four city resources below its cost fails the check.
        if (ug.Food > data.Data.Inst.City.food
            || ug.Wood > data.Data.Inst.City.wood
            || ug.Rock > data.Data.Inst.City.rock
            || ug.Iron > data.Data.Inst.City.iron)
        {
            return false;
        }

        // The build queue is every building currently in STATE_UPGRADING.
        var buildingQueue = data.Data.Inst.Buildings.FindAll(delegate (nornera.proto.Building dataBuilding)
        {
            return dataBuilding.state == nornera.proto.Building.BuildingState.STATE_UPGRADING;
        });
        var maxBuildingQueue = buff.BuildingBuff.Inst.MaxBuildingQueueValid();
        // For example a valid maximum of 2 with two buildings upgrading marks nothing as
        // upgradable.
        if (buildingQueue.Count >= maxBuildingQueue)
        {
            return false;
        }

        // A building that is already upgrading is never marked, even when the queue has room.
        foreach (var building in buildingQueue)
        {
            if (building.id == id)
            {
                return false;
            }
        }

        if (!string.IsNullOrEmpty(buildingConds))
        {
            string[] buildings = buildingConds.Split(',');
            string[] levels = buildingLevelConds.Split(',');

            // Prerequisite bids and levels are parallel lists; unequal lengths are treated as not
            // upgradable.
            if (buildings.Length != levels.Length)
            {
                return false;
            }

            for (int i = 0; i < buildings.Length; i++)
            {
                var bidCond = buildings[i];
                var levelCond = levels[i];
                // Compared against the highest level among the player's buildings of that bid. For
                // example conditions `c,a` with levels `4,2` need some c at 4 or more and some a
                // at 2 or more.
                int ownLevel = BuildingCommon.Inst.GetBuildingMaxLevel(bidCond);
                int needLevel = int.Parse(levelCond);
                if (ownLevel < needLevel)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 把建筑物体加到游戏场景里
    /// </summary>
    /// <param name="building"></param>
    /// <returns></returns>
    private GameObject AddBuildingObject(nornera.proto.Building building)
    {
        // Places a building on its land and registers it in `landObjectDict` and
        // `buildingInfoViewDict`, sets up its `BuildingControl` and extra land assets, and shows
        // the upgrading marker if needed.
        var land = config.Config.Inst.LandHash[building.land];
        GameObject buildingModel = Resources.Load<GameObject>(BuildingPrefabName(building.bid, building.level));
        if (buildingModel != null)
        {
            // Position comes from the land config and rotation from the prefab.
            GameObject buildingGO = Instantiate(buildingModel, new Vector3(land.X, land.Y, land.Z), buildingModel.transform.rotation);
            buildingGO.isStatic = true;
            landObjectDict[building.land] = buildingGO;
            buildingGO.name = BuildingName(building.id);
            buildingGO.tag = BUILDING_TAG;

            Params _param = new Params { { "buildingId", building.id } };
            // Info view is keyed by building id; `Add` below throws if a view for this id already
            // exists.
            BuildingInfoWorldView buildingInfoWorldView = UIManager.CreateWorldUI<BuildingInfoWorldView>(buildingGO.transform.position, _param);
            buildingInfoWorldView.NameVisible = false;
            buildingInfoWorldView.BuildingObject = buildingGO;
            float height;
            buildingInfoWorldView.BuildingHeight = buildingHeightDict.TryGetValue(building.bid, out height) ? height : DEFAULT_BUILDING_HEIGHT;
            buildingInfoViewDict.Add(building.id, buildingInfoWorldView);

            BuildingControl buildingController = buildingGO.AddComponent<BuildingControl>();
            Vector3 upgradingOffset = Vector3.zero;
            Vector3[] levelTextOffsetArray = null;
            LocalBuildingConfig _lbConfig;
            if (localBuildingConfigDict.TryGetValue(building.bid, out _lbConfig))
            {
                upgradingOffset = _lbConfig.UpgradingOffset;
                levelTextOffsetArray = _lbConfig.LevelTextOffsetArray;
            }
            // `levelTextOffsetArray` stays null and the offset zero for bids without a local
            // config.
            buildingController.Init(building.bid, levelTextOffsetArray, upgradingOffset);
            // `SetLevel` runs after `Init`, with the level from the building data.
            buildingController.SetLevel(building.level);

            // 创建额外组建
            CreateBuildingAssets(land, building.bid, building.level);

            if (building.state == nornera.proto.Building.BuildingState.STATE_UPGRADING)
            {
                // A building loaded mid-upgrade shows its upgrading marker immediately.
                _buildingUpgradingVisible(buildingGO, true);
            }
            return buildingGO;
        }
        // On a missing prefab nothing is registered, so `landObjectDict` keeps whatever it held
        // for this land.
        LogUtils.E("building is null,bid:" + building.bid);
        return null;
    }

    private void _buildingUpgradingVisible(GameObject go, bool visible)
    {
        // A null `BuildingControl` is skipped without error.
        BuildingControl buildingControl = go.GetComponent<BuildingControl>();
        if (buildingControl != null)
        {
            buildingControl.UpgradingVisible(visible);
        }
    }

    // 更换建筑模型
    private GameObject ChangeBuildingObject(nornera.proto.Building building)
    {
        // Swaps the model of a building whose level crossed a model tier. The old object is
        // destroyed only if it is tagged Building, and the existing info view is re-pointed rather
        // than recreated.
        GameObject landObject;
        GameObject newObject = null;
        landObjectDict.TryGetValue(building.land, out landObject);
        if (landObject != null)
        {
            // Unity's `Destroy` takes effect at the end of the frame, so the old and new objects
            // briefly share the name `building_<id>`.
            if (landObject.CompareTag(BUILDING_TAG))
            {
                Destroy(landObject);
            }
        }

        var land = config.Config.Inst.LandHash[building.land];
        GameObject buildingModel = Resources.Load<GameObject>(BuildingPrefabName(building.bid, building.level));
        if (buildingModel != null)
        {
            GameObject buildingGO = 
                Instantiate(buildingModel, new Vector3(land.X, land.Y, land.Z), buildingModel.transform.rotation);
            buildingGO.isStatic = true;
            landObjectDict[building.land] = buildingGO;
            buildingGO.name = BuildingName(building.id);
            buildingGO.tag = BUILDING_TAG;

            BuildingInfoWorldView buildingInfoWorldView;
            // No new view is created here; a building without a view keeps none.
            buildingInfoViewDict.TryGetValue(building.id, out buildingInfoWorldView);
            if (buildingInfoWorldView != null)
            {
                buildingInfoWorldView.BuildingObject = buildingGO;
            }

            BuildingControl buildingController = buildingGO.AddComponent<BuildingControl>();
            Vector3 upgradingOffset = Vector3.zero;
            Vector3[] levelTextOffsetArray = null;
            LocalBuildingConfig _lbConfig;
            if (localBuildingConfigDict.TryGetValue(building.bid, out _lbConfig))
            {
                upgradingOffset = _lbConfig.UpgradingOffset;
                levelTextOffsetArray = _lbConfig.LevelTextOffsetArray;
            }
            buildingController.Init(building.bid, levelTextOffsetArray, upgradingOffset);
            buildingController.SetLevel(building.level);

            newObject = buildingGO;
        }

        // 升级时只有城墙需要重新创建额外组建
        if (building.bid == config.Config.Inst.BuildingIds.WallId)
        {
            // Extra assets are found by the `assets_<landId>` name set in `CreateBuildingAssets`,
            // then recreated with the wall's new tier suffix.
            GameObject go = GameObject.Find("assets_" + building.land);
            if (go)//找到了就先销毁
            {
                Destroy(go);
            }
            CreateBuildingAssets(land, building.bid, building.level);
        }
        return newObject;
    }

    /// <summary>
    /// 建筑的模型prefab
    /// prefab的模型比json中的略大或略小，显示的时候需要跟UI契合
    /// </summary>
    /// <param name="bid"></param>
    /// <returns></returns>
    private string BuildingPrefabName(string bid, int level)
    {
        // Path is the model name plus the tier suffix; for example model M with suffix `_lv2`
        // gives `Prefabs/Buildings/M_lv2`.
        LocalBuildingConfig _lbConfig;
        if (localBuildingConfigDict.TryGetValue(bid, out _lbConfig))
        {
            return "Prefabs/Buildings/" + _lbConfig.ModalName + GetModelLevel(bid, level);
        }
        // Callers receive an empty path; both `AddBuildingObject` and `ChangeBuildingObject`
        // continue only when a model actually loads.
        LogUtils.E("no model for " + bid);
        return string.Empty;
    }

    /// <summary>
    /// 得到模型后缀
    /// </summary>
    private string GetModelLevel(string bid, int level)
    {
        // Scans tier thresholds from the highest down and takes the first one not above the level.
        // With thresholds {1,10,20}, level 15 gives `_lv2` and level 20 gives `_lv3`; a level
        // below the first threshold gives no suffix.
        string ModelLevel = string.Empty;

        // The castle has its own threshold list; every other bid shares `buildingChangeLevels`.
        if (bid == config.Config.Inst.BuildingIds.CastleId)
        {
            for (int j = BuildingCommon.Inst.castleChangeLevels.Length - 1; j >= 0; j--)
            {
                if (level >= BuildingCommon.Inst.castleChangeLevels[j])
                {
                    ModelLevel = "_lv" + (j + 1);
                    break;
                }
            }
        }
        else
        {
            for (int j = BuildingCommon.Inst.buildingChangeLevels.Length - 1; j >= 0; j--)
            {
                if (level >= BuildingCommon.Inst.buildingChangeLevels[j])
                {
                    ModelLevel = "_lv" + (j + 1);
                    break;
                }
            }
        }
        return ModelLevel;
    }

    /// <summary>
    /// 创建建筑物的额外组建
    /// </summary>
    /// <param name="land"></param>
    /// <param name="bid"></param>
    /// <param name="level"></param>
    private void CreateBuildingAssets(config.Land land, string bid, int level)
    {
        // Lands without `Assets` get no extra object. Only the wall's asset prefab carries a tier
        // suffix.
        string assets = land.Assets;
        if (assets != null)
        {
            string ModelLevel = string.Empty;
            if (bid.Equals(config.Config.Inst.BuildingIds.WallId))//需要等级判断的特殊处理
            {
                ModelLevel = GetModelLevel(bid, level);
            }
            string path = "Prefabs/BuildingAssets/" + assets + ModelLevel;
            GameObject go = Resources.Load<GameObject>(path);
            if (go)
            {
                // Instantiated with no position, so the object keeps the transform stored in its
                // prefab.
                GameObject gameObject = Instantiate(go);
                gameObject.isStatic = true;
                // Named after the land id so `ChangeBuildingObject` can find and replace it.
                gameObject.name = "assets_" + land.Id;
            }
        }        
    }

    // 升级时的临时建筑
    public void TemporaryAddBuildingObject(string landId, string bid = null)
    {
        // At most one temporary preview exists; any previous one is removed first.
        if (temporaryBuilding != null)
        {
            Destroy(temporaryBuilding);
            temporaryBuilding = null;
        }

        // The indexer throws `KeyNotFoundException` for a land id with no object.
        GameObject go = landObjectDict[landId];

        // A non-empty bid hides the land's own object and previews that bid's level-1 model; a
        // null or empty bid restores the land's object, and the earlier preview is already gone.
        if (bid != null && !bid.Equals(string.Empty))
        {
            go.SetActive(false);

            var land = config.Config.Inst.LandHash[landId];
            GameObject buildingModel = Resources.Load<GameObject>(BuildingPrefabName(bid, 1));
            if (buildingModel != null)
            {
                temporaryBuilding = Instantiate(buildingModel, new Vector3(land.X, land.Y, land.Z), buildingModel.transform.rotation);

                // The layer is applied to the root and its direct children only; deeper
                // descendants keep their own layer.
                int _decoerLayer = LayerMask.NameToLayer("Caster");
                temporaryBuilding.layer = _decoerLayer;
                for (int i = 0; i < temporaryBuilding.transform.childCount; i++)
                {
                    temporaryBuilding.transform.GetChild(i).gameObject.layer = _decoerLayer;
                }

                var checker = temporaryBuilding.GetComponent<IdleChecker>();
                if (checker == null)
                {
                    checker = temporaryBuilding.AddComponent<IdleChecker>();
                }
                // The preview is always put in the non-idle state.
                checker.Idle(false);
            }
        }
        else
        {
            go.SetActive(true);
        }
    }

    /// <summary>
    /// Only hides the upgrading marker; the model and level stay as they are.
    /// </summary>
    public void BuildingCancel(int buildingId)
    {
        nornera.proto.Building building = data.Data.Inst.BuildingById(buildingId);
        GameObject landObject;
        if (landObjectDict.TryGetValue(building.land, out landObject))
        {
            _buildingUpgradingVisible(landObject, false);
        }
    }

    /// <summary>
    /// Reacts to a change of one building. On its existing model it either finishes an upgrade
    /// (tip, effect, maybe a tier swap) or shows the upgrading marker; on an empty plot it places
    /// the new building. It then refreshes land locks when needed and always refreshes upgradable
    /// markers.
    /// </summary>
    public void BuildingChange(int buildingId)
    {
        bool needRefreshLand = false;
        nornera.proto.Building building = data.Data.Inst.BuildingById(buildingId);
        GameObject landObject;
        if (landObjectDict.TryGetValue(building.land, out landObject))
        {
            // 如果土地上的模型，bid相同，升级改变场景模型，等级则仅限维护数据，（或增加一个特效）
            if (landObject.CompareTag(BUILDING_TAG))
            {
                // Normal state means the build or upgrade has completed; any other state shows the
                // upgrading marker.
                if (building.state == nornera.proto.Building.BuildingState.STATE_NORMAL)
                {
                    // Level above 1 shows the upgrade tip, level 1 the build tip.
                    if (building.level > 1)
                    {
                        // 建筑升级成功。
                        manager.UIManager.Inst.Tips(MessageKey.Common_upgradeSuccess, GameTips.TIPSICON.NORMAL, config.Config.Inst.BuildingHash[building.bid].Name);
                    }
                    else
                    {
                        // 建筑成功。
                        manager.UIManager.Inst.Tips(MessageKey.Building_buildSuccess, GameTips.TIPSICON.NORMAL, config.Config.Inst.BuildingHash[building.bid].Name);
                    }

                    _buildingUpgradingVisible(landObject, false);

                    bool hasLevelBreakTarget = false;
                    // A tier swap happens only when the new level equals a threshold exactly. With
                    // thresholds {1,10,20}, reaching 10 swaps the model, while reaching 11 only
                    // updates the level text.
                    int[] targetLevels = building.bid == config.Config.Inst.BuildingIds.CastleId ?
                        BuildingCommon.Inst.castleChangeLevels : BuildingCommon.Inst.buildingChangeLevels;
                    // Castle upgrades always refresh land locks, because the land limits are
                    // indexed by castle level.
                    needRefreshLand = building.bid == config.Config.Inst.BuildingIds.CastleId;
                    foreach (var level in targetLevels)
                    {
                        if (building.level == level)
                        {
                            hasLevelBreakTarget = true;
                            break;
                        }
                    }

                    if (hasLevelBreakTarget)
                    {
                        // 换模型
                        var changedObject = ChangeBuildingObject(building);
                        var bid = building.bid;
                        _buildingEffect(bid, changedObject);
                        // The rise animation is skipped for the castle, the wall, the watch tower
                        // and the battery.
                        if (bid != config.Config.Inst.BuildingIds.CastleId
                            && bid != config.Config.Inst.BuildingIds.WallId
                            && bid != config.Config.Inst.BuildingIds.WatchTowerId
                            && bid != config.Config.Inst.BuildingIds.BatteryId)
                        {
                            _buildingAnimation(buildingId, changedObject);
                        }
                    }
                    else
                    {
                        var bid = building.bid;
                        // No tier change: the effect plays on the current object and only the
                        // level shown changes.
                        _buildingEffect(bid, landObject);
                        var buildingControl = landObject.GetComponent<BuildingControl>();
                        if (buildingControl != null) buildingControl.SetLevel(building.level);
                    }
                }
                else
                {
                    _buildingUpgradingVisible(landObject, true);
                }
            }
            else     // 如果土地上的bid与原来的不同，换模型并维护数据
            {
                // The land held an empty plot; it is replaced by the building, and `Destroy`
                // removes the plot at the end of the frame.
                Destroy(landObject);

                GameObject buildingObject = AddBuildingObject(building);
                // Effect and build tip are shown only for a level above 0.
                if (building.level > 0)
                {
                    _buildingEffect(building.bid, buildingObject);
                    // 建筑成功。
                    manager.UIManager.Inst.Tips(MessageKey.Building_buildSuccess, GameTips.TIPSICON.NORMAL, config.Config.Inst.BuildingHash[building.bid].Name);
                }

                _buildingAnimation(buildingId, buildingObject);

                // Land locks depend on counts of multi-instance bids, so only those trigger a
                // refresh.
                needRefreshLand = config.Config.Inst.BuildingHash[building.bid].MaxNumber > 1;

                // A new building can change idle states, so every state check runs again.
                _checkBuildingState();
            }
        }

        if (needRefreshLand)
        {
            // 刷新土地
            _checkLandLock();
        }

        // Runs on every change because the build queue and prerequisite levels affect all
        // buildings.
        CheckAllBuildingUpdatable();
    }

    /// <summary>
    /// 升级特效
    /// </summary>
    /// <param name="bid"></param>
    /// <param name="buildingObject"></param>
    private void _buildingEffect(string bid, GameObject buildingObject)
    {
        // Effect is placed at the object's position, scaled per building type, and destroyed after
        // 5 seconds.
        var effect = Instantiate(UnityEngine.Resources.Load<GameObject>("Effects/jianzhushengji"));
        effect.transform.position = buildingObject.transform.position;
        if (bid == config.Config.Inst.BuildingIds.CastleId)
        {
            effect.transform.localScale = new Vector3(3f, 3f, 3f);
        }
        else if (bid == config.Config.Inst.BuildingIds.WallId || bid == config.Config.Inst.BuildingIds.WatchTowerId)
        {
            effect.transform.localScale = new Vector3(2f, 2f, 2f);
        }
        else if (bid == config.Config.Inst.BuildingIds.BatteryId)
        {
            effect.transform.localScale = new Vector3(3f, 1f, 1f);
        }

        Destroy(effect, 5f);
    }

    /// <summary>
    /// 建筑获得后移动动画
    /// </summary>
    /// <param name="buildingGO"></param>
    private void _buildingAnimation(int buildingId, GameObject buildingGO)
    {
        // Taps stay blocked until the tween completes.
        ClickInterval = true;

        BuildingInfoWorldView view;
        bool viewVisible = true;
        if (buildingInfoViewDict.TryGetValue(buildingId, out view))
        {
            // The panel's previous visibility is restored afterwards rather than forced on.
            viewVisible = view.UI.visible;
            view.UI.visible = false;
        }

        // -----------------------视角不变------------------
        Vector3 pos = buildingGO.transform.position;
        // Drops the object 5 units and tweens it back over 0.6 seconds; for example y = 38 starts
        // at 33.
        buildingGO.transform.position = new Vector3(pos.x, pos.y - 5f, pos.z);

        // Completion unblocks taps, restores the panel and refreshes the shadows for the final
        // position.
        buildingGO.transform.DOMoveY(pos.y, 0.6f).OnComplete(() =>
        {
            ClickInterval = false;
            if (view != null)
            {
                view.UI.visible = viewVisible;
            }

            // 刷新阴影
            _refreshStaticShadow();
        });
    }

    /// <summary>
    /// 处理拉动事件
    /// </summary>
    /// <param name="_params"></param>
    private void PanGestureDone(Params _params = null)
    {
        // Start reads this saved position to restore the camera when the scene is next entered.
        data.LocalCache.Inst.CityCameraPosition = Camera.main.transform.position;
        _refreshStaticShadow();
    }

    /// <summary>
    /// 处理缩放事件
    /// </summary>
    /// <param name="_params"></param>
    private void ScaleGestureDone(Params _params = null)
    {
        // Saved for Start; every info panel is then rescaled for the new zoom.
        data.LocalCache.Inst.CityFieldOfView = Camera.main.fieldOfView;
        _refreshStaticShadow();

        // 显示隐藏相关组建
        // 由于不是城镇的都在摄像机的一边，直接都进行处理了
        foreach (var buildingInfo in buildingInfoViewDict.Values)
        {
            buildingInfo.ResetScale();
        }

        foreach (var buildingInfo in staticBuildingInfoViewDict.Values)
        {
            buildingInfo.ResetScale();
        }
    }

    #region 名称方法
    /// <summary>
    /// 隐藏所有的建筑名字
    /// </summary>
    public void HideBuildingName()
    {
        // Covers both dynamic and static buildings.
        foreach (var buildingInfo in buildingInfoViewDict.Values)
        {
            buildingInfo.NameVisible = false;
        }

        foreach (var buildingInfo in staticBuildingInfoViewDict.Values)
        {
            buildingInfo.NameVisible = false;
        }
    }

    /// <summary>
    /// `land_` is 5 characters, matching the `Substring(5)` in `LandId`; for example `land_12`
    /// becomes `12`.
    /// </summary>
    private string LandName(string landId)
    {
        return "land_" + landId;
    }

    private string LandId(string landName)
    {
        return landName.Substring(5);
    }

    /// <summary>
    /// `building_` is 9 characters, matching `BuildingId`.
    /// </summary>
    private string BuildingName(int buildingId)
    {
        return "building_" + buildingId;
    }

    private string StaticBuildingName(string bid)
    {
        return "staticbuilding_" + bid;
    }

    private int BuildingId(string buildingName)
    {
        // A name that does not parse yields 0, which matches no building view.
        int result = 0;
        int.TryParse(buildingName.Substring(9), out result);
        return result;
    }

    /// <summary>
    /// `staticbuilding_` is 15 characters; for example `staticbuilding_X` gives `X`.
    /// </summary>
    private string Bid(string buildingName)
    {
        return buildingName.Substring(15);
    }
    #endregion

    /// <summary>
    /// 首页调用
    /// </summary>
    /// <param name="ownlevel">判断建筑是否为空地，不为空地，跳到蓝图showlevel页面</param>
    /// <param name="bid">显示指引箭头用的，跳转到bid的界面去</param>
    /// <param name="buildingId">所要跳转的这个bid的建筑的id，没有则判读bid</param>
    public void GotoBuild(int ownlevel, string bid, int buildingId = 0, bool onlyShowFinger = false)
    {
        // Stays null when no land is found, and then the method does nothing.
        config.Land land = null;
        Params _params = new Params();

        // bid为空 id为0，表示首页通缉，寻找一块地建造这个建筑
        if (ownlevel <= 0 && buildingId <= 0)
        {
            List<string> idList;
            // Free lands for the bid are its configured lands minus every land that already has a
            // building; the first one left is chosen.
            if (config.Config.Inst.landBuildingDict.TryGetValue(bid, out idList))
            {
                foreach (var building in data.Data.Inst.Buildings)
                {
                    idList.Remove(building.land);
                }

                if (idList.Count > 0)
                {
                    land = config.Config.Inst.LandHash[idList[0]];
                }
            }
        }
        else
        {
            // 在所有的中找到这个建筑
            nornera.proto.Building building;
            // A positive id selects that building; otherwise the highest-level building of the bid
            // is used and its id is stored for the finger context.
            if (buildingId > 0)
            {
                building = data.Data.Inst.BuildingById(buildingId);
            }
            else
            {
                building = BuildingCommon.Inst.GetMaxLevelBuilding(bid);
                buildingId = building.id;
            }
            land = config.Config.Inst.LandHash[building.land];
        }

        if (land != null)
        {
            // `onlyShowFinger` points the camera without storing the tap context.
            if (!onlyShowFinger)
            {
                if (fingerClick == null)
                {
                    fingerClick = new FingerClick();
                }
                fingerClick.bid = bid;
                // A menu id is set only for an existing building, so the next tap on it opens the
                // upgrade menu through `HitHandle(menuId)`.
                if (buildingId > 0)
                {
                    fingerClick.buildingId = buildingId;
                    fingerClick.menuId = config.Config.Inst.MenuIds.UpgradeId;
                }
            }

            Vector3 buildingPosition = new Vector3(land.X, land.Y, land.Z);
            _pointToPosition(buildingPosition);
        }
    }

    /// <summary>
    /// 显示寄托建筑指引(目前教育基础指引使用)
    /// </summary>
    /// <param name="bid"></param>
    public void GotoStaticBuild(string bid)
    {
        // Finds the object by the `staticbuilding_<bid>` name given in `_initStaticBuildings`; an
        // unknown bid does nothing.
        var name = StaticBuildingName(bid);
        var target = GameObject.Find(name);
        if (target != null)
        {
            _pointToPosition(target.transform.position);
        }
    }

    /// <summary>
    /// 镜头和界面同步更新
    /// </summary>
    /// <param name="buildingPosition">Building position.</param>
    private void _pointToPosition(Vector3 buildingPosition)
    {
        // 执行这里之前会先关掉所有的界面
        UIManager.CloseAll();
        // 默认版的镜头控制
        var cameraControl = ObjectUtils.CameraControl();
        // The callback runs when the camera arrives: it hides the menu and shows the finger at the
        // target.
        cameraControl.GotoPosition(buildingPosition, delegate ()
        {
            // 镜头移动到建筑物并关掉所有的能关掉的界面，打开菜单界面和指引箭头
            HideMenu();

            if (finger == null)
            {
                finger = UIManager.CreateWorldUI<FingerView>(buildingPosition);
                finger.UI.sortingOrder = 1000;
            }
            else
            {
                finger.UI.visible = true;
                finger.Init(buildingPosition);
            }

            // 镜头移动完成3秒之后进行箭头的消失操作
            FairyGUI.Timers.inst.Remove(_removeFinger);
            // Removing the callback first restarts the 3-second countdown. The `true` parameter
            // makes `_removeFinger` also clear the stored context when the timer fires.
            FairyGUI.Timers.inst.Add(3f, 1, _removeFinger, true);
        });
    }

    /// <summary>
    /// Called with no parameter from taps, it only hides the finger; the timer passes a parameter,
    /// which also clears the finger context and UI context.
    /// </summary>
    private void _removeFinger(object param = null)
    {
        if (finger != null && finger.UI != null && finger.UI.displayObject.gameObject != null)
        {
            finger.UI.visible = false;
        }

        if (param != null)
        {
            _clearFingerClick();
            _clearUIContextParams();
        }
    }

    private void _clearFingerClick()
    {
        // Clears only when a bid is set, so an empty context is left alone.
        if (fingerClick != null && !string.IsNullOrEmpty(fingerClick.bid))
        {
            fingerClick.Clear();
        }
    }

    public void TapOnLand(GameObject _gameObject)
    {
        // Every tap on a land first drops any pending finger and context.
        MusicUtils.PlayDefaultSound();
        _removeFinger();
        _clearUIContextParams();

        var landControl = _gameObject.GetComponent<LandControl>();
        if (landControl != null && landControl.LockType != LandControl.LOCK_TYPE.NONE)
        {
            // Locked land: scans castle levels from the current one upward for the first level at
            // which the limit rises above the current level's limit.
            int buildingLevel = BuildingCommon.Inst.GetBuildingMaxLevel(config.Config.Inst.BuildingIds.CastleId);
            int lastLimit = 0;
            int progress = 0;
            for (; buildingLevel <= config.Config.Inst.CastleUpgradeList.Array.Count; buildingLevel++)
            {
                int limit = 0;
                switch (landControl.LockType)
                {
                    case LandControl.LOCK_TYPE.BARRACKS:
                        limit = config.Config.Inst.CastleUpgradeList[buildingLevel - 1].BarrackLimit;
                        break;
                    case LandControl.LOCK_TYPE.HOSPITAL:
                        limit = config.Config.Inst.CastleUpgradeList[buildingLevel - 1].HospitalLimit;
                        break;
                    case LandControl.LOCK_TYPE.RESOURCE:
                        limit = config.Config.Inst.CastleUpgradeList[buildingLevel - 1].ResourceLimit;
                        break;
                }

                // For example current castle level 3 with limits 1,1,2 at levels 3,4,5: the limit
                // 1 is recorded, 1 at level 4 is not larger, 2 at level 5 is, so the tip shows 5.
                if (progress == 0)
                {
                    lastLimit = limit;
                }
                else if (limit > lastLimit)
                {
                    break;
                }

                progress++;
            }

            // With no rise, the loop ends at the list length plus one, which the clamp brings back
            // to the last level.
            buildingLevel = Mathf.Clamp(buildingLevel, 1, config.Config.Inst.CastleUpgradeList.Array.Count);

            manager.UIManager.Inst.Tips(MessageKey.BuildingInfoWorld_castleUnlock, GameTips.TIPSICON.ALERT, buildingLevel);
            _clearFingerClick();
        }
        else
        {
            // Taps stay blocked while the plot greys out; the dialog is chosen when that tween
            // completes.
            ClickInterval = true;
            SetLandGray(_gameObject, true, delegate ()
            {
                var landId = LandId(_gameObject.name);
                // A single possible bid opens the build dialog directly with a preview model;
                // otherwise the full list opens, passing the finger's bid as a hint.
                var bid = CheckUniqueBuilding(landId);

                if (bid != null)
                {
                    Params _param = new Params { { "bid", bid }, { "landId", landId }, { "type", "build" } };
                    UIManager.OpenFull<BuildUpgradeView>(_param);
                    ObjectUtils.CameraControl().FocusCamera(_gameObject.transform.position, bid);

                    // 临时建造视图
                    TemporaryAddBuildingObject(landId, bid);
                }
                else
                {
                    Params _param = new Params { { "landId", landId } };
                    if (fingerClick != null && !string.IsNullOrEmpty(fingerClick.bid))
                    {
                        _param["pointBid"] = fingerClick.bid;
                    }
                    UIManager.OpenFull<BuildView>(_param);

                    ObjectUtils.CameraControl().FocusCamera(_gameObject.transform.position);
                }
                // The plot returns to white and taps are allowed again.
                SetLandGray(_gameObject, false);
                ClickInterval = false;
                _clearFingerClick();
            });
        }
    }

    private void SetLandGray(GameObject land, bool isGray, TweenCallback action = null)
    {
        var renderers = land.GetComponentsInChildren<Renderer>();
        bool hasCallback = false;
        foreach (var renderer in renderers)
        {
            // Each renderer whose material has `_Color` tweens toward gray or white over 0.15
            // seconds.
            if (renderer.material != null && renderer.material.HasProperty("_Color"))
            {
                var color = isGray ? Color.gray : Color.white;
                var sequence = renderer.material.DOColor(color, 0.15f);
                // The callback is attached to the first tween only, so it runs once.
                if (action != null && !hasCallback)
                {
                    sequence.OnComplete(action);
                    hasCallback = true;
                }
            }
        }

        // 如果没有任何动作，不继续进行
        if (action != null && !hasCallback)
        {
            // With no tweenable renderer, the callback runs at once, so `ClickInterval` is still
            // reset.
            action.Invoke();
            hasCallback = true;
        }
    }

    /// <summary>
    /// 动态建筑
    /// </summary>
    public void TapOnBuilding(GameObject _gameObject, bool menuEnable)
    {
        _removeFinger();
        // When the menu was open for this same building, the tap only closes it, since the caller
        // has already hidden it, and no new menu opens.
        if (!menuEnable || !menuView.GOName.Equals(_gameObject.transform.name))
        {
            int buildingId = BuildingId(_gameObject.name);
            BuildingInfoWorldView view = null;
            buildingInfoViewDict.TryGetValue(buildingId, out view);

            if (view != null)
            {
                // A finger context for this building id opens its stored menu instead of the
                // default one.
                if (null != fingerClick && fingerClick.buildingId > 0 && fingerClick.buildingId == buildingId)
                {
                    view.HitHandle(fingerClick.menuId);
                }
                else
                {
                    view.HitHandle();
                }
            }
        }
        _clearFingerClick();
    }

    /// <summary>
    /// 静态建筑
    /// </summary>
    public void TapOnStaticBuilding(GameObject _gameObject, bool menuEnable)
    {
        // Same as `TapOnBuilding`, but keyed by bid and never using a stored menu id.
        _removeFinger();
        if (!menuEnable || !menuView.GOName.Equals(_gameObject.transform.name))
        {
            var bid = Bid(_gameObject.name);
            BuildingInfoWorldView view = null;
            staticBuildingInfoViewDict.TryGetValue(bid, out view);

            if (view != null)
            {
                view.HitHandle();
            }
        }
        _clearFingerClick();
    }

    /// <summary>
    /// 文字框的点击事件调用
    /// </summary>
    /// <param name="buildingInfoWorldView"></param>
    public void TapOnInfoWorld(BuildingInfoWorldView buildingInfoWorldView)
    {
        // Panel taps follow the same path as scene taps: visibility is read before hiding the
        // menu, then the handler is picked by the tag of the linked object.
        if (ClickInterval) return;
        bool menuEnable = false;
        if (menuView != null)
        {
            menuEnable = menuView.UI.visible;
        }
        // 先隐藏菜单
        HideMenu();

        var go = buildingInfoWorldView.BuildingObject;
        if (go != null)
        {
            if (go.CompareTag(BUILDING_TAG))
            {
                TapOnBuilding(go, menuEnable);
            }
            else if (go.CompareTag(STATIC_BUILDING_TAG))
            {
                TapOnStaticBuilding(go, menuEnable);
            }
        }
    }

    /// <summary>
    /// 根据建筑，以及菜单id生成菜单
    /// </summary>
    /// <param name="_gameObject">_game object.</param>
    /// <param name="_params">_params.</param>
    public void CreateMenuView(GameObject _gameObject, Params _params)
    {
        // An upgrade menu sets the UPGRADE_BUILDING context only when no context is stored yet.
        var pointMenuId = _params.GetString("pointMenuId");

        if (pointMenuId.Equals(config.Config.Inst.MenuIds.UpgradeId) && data.LocalCache.Inst.UIContextParams == null)
        {
            data.LocalCache.Inst.UIContextParams = new Params { { "type", ContextType.UPGRADE_BUILDING } };
        }

        // 跟建筑高度无关
        var positionCameraSpace = Camera.main.WorldToScreenPoint(_gameObject.transform.position);
        // Unity screen coordinates start at the bottom left while FairyGUI's start at the top
        // left, so y is flipped before converting to stage space.
        positionCameraSpace.y = Screen.height - positionCameraSpace.y;
        Vector2 positionInStage = GRoot.inst.GlobalToLocal(positionCameraSpace);

        if (menuView == null)
        {
            menuView = UIManager.CreateWorldUI<MenuView>(_gameObject.transform.position, _params);
            menuView.GOName = _gameObject.name;
            menuView.UI.sortingOrder = 1000;
        }
        else
        {
            menuView.UI.visible = true;
            menuView.Init(_gameObject.transform.position, _params);
            menuView.GOName = _gameObject.name;
            menuView.UI.sortingOrder = 1000;
        }

        // 显示建筑名字
        foreach (var info in buildingInfoViewDict.Values)
        {
            // Only the tapped building's name is shown; matching is by GameObject name across both
            // maps.
            if (info.BuildingObject.name.Equals(_gameObject.name))
            {
                info.NameVisible = true;
            }
            else
            {
                info.NameVisible = false;
            }
        }
        foreach (var info in staticBuildingInfoViewDict.Values)
        {
            if (info.BuildingObject.name.Equals(_gameObject.name))
            {
                info.NameVisible = true;
            }
            else
            {
                info.NameVisible = false;
            }
        }

        // Box of 70 per menu entry to each side and 85 up and down. For example 3 entries at
        // (400,300) give (190,215) to (610,385), which the camera then moves to keep in view.
        var adjustStart = new Vector2(positionInStage.x - menuView.Number * 70, positionInStage.y - 85);
        var adjustEnd = new Vector2(positionInStage.x + menuView.Number * 70, positionInStage.y + 85);

        ObjectUtils.CameraControl().AdjustCameraPosition(adjustStart, adjustEnd);
    }

    /// <summary>
    /// 检查是否可以推荐唯一建筑
    /// </summary>
    /// <param name="landId"></param>
    /// <returns></returns>
    private string CheckUniqueBuilding(string landId)
    {
        // Returns a bid only when the land leaves exactly one choice; otherwise null.
        var landBidsJoinComma = config.Config.Inst.LandHash[landId].AllowBuildings;
        if (landBidsJoinComma != null && !landBidsJoinComma.Equals(string.Empty))
        {
            var landBids = landBidsJoinComma.Split(',');
            // 若只有一个可建，返回该值
            if (landBids.Length == 1)
            {
                // A single allowed bid is returned even if its count is already at the maximum.
                return landBids[0];
            }

            // 若上限已满，只能建造易主
            var maxNumBids = BuildingCommon.Inst.MaxNumberBuildings();
            // Bids at their maximum number are dropped; for example `a,b,c` with `a` and `b` maxed
            // leaves `c`.
            if (maxNumBids.Count > 0 && landBids.Length > 1)
            {
                var buildBids = new List<string>();
                foreach (var bid in landBids)
                {
                    if (!maxNumBids.Contains(bid))
                    {
                        buildBids.Add(bid);
                    }
                }

                if (buildBids.Count == 1)
                {
                    return buildBids[0];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 隐藏菜单界面
    /// </summary>
    /// <param name="checkName">界面内的名字</param>
    public void HideMenu(string checkName = null)
    {
        // Without a name the open menu always hides; with a name it hides only if the menu belongs
        // to that building.
        if (menuView != null && menuView.UI.visible)
        {
            // 不要关闭之前菜单上已经点击的界面
            // 仅当打开菜单时 || 打开菜单但xy值不在菜单上
            if (checkName == null || checkName == menuView.GOName)
            {
                menuView.UI.visible = false;
                menuView.HideFinger();
                HideBuildingName();
            }
        }
    }

    /// <summary>
    /// 清除dataLocal里临时存储的参数
    /// </summary>
    private void _clearUIContextParams()
    {
        // Clears the UI context stored in `LocalCache`.
        data.LocalCache.Inst.ClearUIContextParams();
    }

    /// <summary>
    /// 除了可选择地皮外，不能点任何有模型的对象
    /// 尤其是右下角的菜单栏
    /// </summary>
    /// <param name="gesture"></param>
    private void TapGestureCallback(manager.TapGesture gesture)
    {
        // Only ended taps count, and only when they are not on UI and no animation has taps
        // blocked.
        if (gesture.State == manager.GestureState.ENDED && !Stage.isTouchOnUI && !ClickInterval)
        {
            // Menu visibility is read before `HideMenu`, so the tap handlers know whether a menu
            // was open.
            bool menuEnable = false;
            if (menuView != null)
            {
                menuEnable = menuView.UI.visible;
            }
            // 先隐藏菜单
            HideMenu();

            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(new Vector3(
                gesture.Position.x, gesture.Position.y, 0f));
            // Only the first collider hit counts. The tag is read from `hit.transform`, but the
            // handlers receive the collider's own GameObject, whose name they parse.
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.CompareTag(LAND_TAG))
                {
                    TapOnLand(hit.collider.gameObject);
                }
                else if (hit.transform.CompareTag(BUILDING_TAG))
                {
                    TapOnBuilding(hit.collider.gameObject, menuEnable);
                }
                else if (hit.transform.CompareTag(STATIC_BUILDING_TAG))
                {
                    TapOnStaticBuilding(hit.collider.gameObject, menuEnable);
                }
            }
        }
    }

    /// <summary>
    /// 龙在主城上飞
    /// </summary>
    public void stroyLineFlyDragon()
    {
        // Spawns a fixed dragon at a start point and hands it to `DragonFly` to fly to the parking
        // spot used by `_placeDragon`.
        string gid = "70000002";
        var go = Instantiate(UnityEngine.Resources.Load<GameObject>(GameUtils.FormatStr("Prefabs/Dragons/{0}/{0}", gid)));
        var from_loaction = new Vector3(64.3f, 40, -104.2f);
        var to_position = new Vector3(3.99f, 38.29f, -239.78f);
        go.transform.position = from_loaction;
        DragonFly fly = go.AddComponent<DragonFly>();
        fly.JustUseFly(go, to_position);

    }

    /// <summary>
    /// 刷新所有的静态阴影
    /// </summary>
    private void _refreshStaticShadow()
    {
        // Only broadcasts; the listeners that rebuild shadows are registered elsewhere.
        GameNotification.Inst.SendNotifiaction(NotificationType.REFRESH_STATIC_SHADOW);
    }


    /// <summary>
    /// 点击首页传入的参数
    /// </summary>
    private class FingerClick
    {
        /// <summary>
        /// 指引bid，用于指引最后建造建筑用
        /// </summary>
        public string bid;
        /// <summary>
        /// 当该参数大于0，将直接跳转到指示的界面
        /// </summary>
        public int buildingId;
        /// <summary>
        /// 跳往指定建筑对应的菜单栏
        /// </summary>
        public string menuId;

        /// <summary>
        /// Resets to empty values rather than null, so the `IsNullOrEmpty` checks treat the context
        /// as cleared and the `buildingId` of 0 fails the greater-than-zero test in
        /// `TapOnBuilding`.
        /// </summary>
        public void Clear()
        {
            bid = string.Empty;
            buildingId = 0;
            menuId = string.Empty;
        }
    }
}
