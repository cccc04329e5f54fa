/*
 * Shows the pop-up menu for a clicked world-map tile and runs whichever menu entry the player
 * picks. SetData reads the clicked element, its packed coordinate and its kingdom from the view
 * parameters. From the element's type and its owner compared with the current user, it picks a
 * comma-separated menu-id string from the world-menu config, filters it, and turns it into up to
 * five buttons in _setMenuData. A button click goes to MenuClick, which hides the menu and opens a
 * window, sends a command or starts a server request based on the same element. Some branches
 * start tweens targeted at UI.resNumber as live counters; SetData and Dispose kill these by that
 * target.
 */
using System;
using System.Collections.Generic;
using nornera;
using nornera.proto;
using DG.Tweening;
using FairyGUI;
using manager;
using UI.components;
using UnityEngine;
using UI.military;
using Object = UnityEngine.Object;
using UI.role;
using UI.mass;
using data;
using config;
using UI.castle;
using UI.union;
using UI.embassy;

namespace UI.world
{
	/// <summary>
	/// 世界地图菜单界面
	/// </summary>
	public class WorldMenuView : BaseViewWorld<UIWorldMenu>
	{
		/// <summary>
		/// Number of menu button slots, named "menu1" to "menu5" in the UI; menu ids past this
		/// count are not shown.
		/// </summary>
		private const int MAX_MENU_NUMBER = 5;//菜单按钮最大数量
		/// <summary>
		/// The clicked map element, one of the World* types or MarchingTroops, or null for an empty
		/// tile; SetData and MenuClick both choose their branch with type checks on it.
		/// </summary>
		private object elementInfo;//对象信息，独立实体
        /// <summary>
        /// Packed map coordinate of the tile; GameUtils.DecodeLocation turns it into the X/Y shown
        /// in the label, and it is passed as targetXy to every menu action.
        /// </summary>
        private int xy;//定位坐标
        private string kingdom;//王国名
        private bool isTroops = false;
        /// <summary>
        /// Rebuilt on every SetData call with the kingdom, xy and per-type target details, then
        /// handed to the share window when the share button is pressed.
        /// </summary>
        private LocationMessage locationMessage;//定位显示需要的数据参数

        /// <summary>
        /// Menu ids whose buttons stay enabled while the scene is outside the player's own kingdom;
        /// BeforeData fills it, so it must run before _setMenuData reads it.
        /// </summary>
        private string[] commonMenuIdArr;
        private static Dictionary<string, int> bsa;
        /// <summary>
        /// Integer codes for map element kinds; they are turned into strings to look up display
        /// names in MapTypeNameHash, and MenuClick also puts them straight into march parameters as
        /// targetMapType.
        /// </summary>
        private enum MAP_TYPE
        {
            MINE = 0,//矿点
            CASTLE = 1,//玩家城堡
            TREASURE = 2,//宝藏
            BARBARIAN = 4,//蛮族
            OCCUPY_TROOPS = 5,//占领部队
            UNION_CASTLE = 6,//联盟城堡
            TEMPLE = 7,//神庙
            VORTEX = 8,
		}

        /// <summary>
        /// True only after SetData has shown a MarchingTroops element; every other SetData call
        /// resets it to false.
        /// </summary>
        public bool IsTroops
        {
            get
            {
                return isTroops;
            }
        }

        protected override UIWorldMenu InitUI()
        {
            return UIWorldMenu.CreateInstance();
        }

        public object RefElementObj
        {
            get
            {
                return elementInfo;
            }
        }

        /// <summary>
        /// Shows or hides the whole menu by toggling the root component's visibility; MenuClick
        /// sets it to false before handling any entry.
        /// </summary>
        public bool Show
        {
            get
            {
                return UI.visible;
            }

            set
            {
                UI.visible = value;
            }
        }

		protected override void Handle()
		{
            // Clicking the location bar either moves the camera to a marching troop's coordinate
            // or opens the bookmark window for the tile; calls that the multi-touch check flags
            // are ignored.
            UI.location.onClick.Set((_context) =>
            {
                if (UICommon.Inst.MultiTouchCheck(_context.inputEvent))
                    return;
                if (elementInfo is MarchingTroops)
                {
                        ObjectUtils.WorldSceneLogic().CameraPosition(xy, true);
                }
                else
                {
                    // The bookmark title is whatever SetData last wrote into the name label, so it
                    // matches the element the player sees.
                    Params _params = new Params();
                    _params.Add("kingdom", kingdom);
                    _params.Add("xy", xy);
                    _params.Add("title", UI.eleName.text);
                    UIManager.OpenWindow<BookmarkView>(_params);
                } 
            });

            // Opens the share window with a location chat message built from the locationMessage
            // that the last SetData call filled in.
            UI.location.shareBtn.onClick.Set((_context) =>
            {
                if (UICommon.Inst.MultiTouchCheck(_context.inputEvent))
                    return;
                Params _params = new Params();
                _params.Add("shareType", ChatType.LOCATION);
                _params.Add("locationMessage", locationMessage);
                UIManager.OpenWindow<UI.components.CommonShareView>(_params);
                // Stops the event so the click on the share button does not also reach the
                // enclosing location bar handler and open the bookmark window.
                _context.StopPropagation();
            });
        }

        /// <summary>
        /// Moves the menu to a new world position and, when a non-negative packed coordinate is
        /// given, also replaces xy and the X/Y label; the default -1 keeps the previous coordinate
        /// and label.
        /// </summary>
        public void ResetXy(Vector3 position, int _xy = -1)
        {
            _worldPosition = position;
            ResetPosition();
            // Only non-negative values count as coordinates; negative input leaves the stored xy
            // untouched.
            if (_xy >= 0)
            {
                xy = _xy;
                Vector2 _onwXy = GameUtils.DecodeLocation(xy);
                int _x = (int)_onwXy.x;
                int _y = (int)_onwXy.y;
                UIUitls.Set(UI.location.pos, GameUtils.FormatStr("<u>X:{0} Y:{1}</u>", _x, _y));
            }
        }

        //序列化数据之前预先处理数据
        protected override void BeforeData()
        {
            // View and prisoner ids come from config, and the rest are literal ids that MenuClick
            // also switches on; these are the entries that stay usable outside the player's
            // kingdom.
            commonMenuIdArr = new string[] { Config.Inst.MenuIds.ViewId, Config.Inst.MenuIds.PrisonerId, "info", "confirm", "cancel", "transfer", "view_func" };
        }

        protected override void SetData()
        {
            //数据传递并处理
            isTroops = false;
            // Stops any counter tween left over from the previous element, since all such tweens
            // use UI.resNumber as their target.
            DOTween.Kill(UI.resNumber);
            elementInfo = ViewParam.GetObject("elementInfo");
            xy = ViewParam.GetInt("xy");
            kingdom = ViewParam.GetString("kingdom");
            // Decodes the packed coordinate into map X and Y; the values are cast to int before
            // being formatted into the underlined label.
            Vector2 onwXy = GameUtils.DecodeLocation(xy);
            int x = (int)onwXy.x;
            int y = (int)onwXy.y;
            UIUitls.Set(UI.location.pos, GameUtils.FormatStr("<u>X:{0} Y:{1}</u>", x, y));
            WorldMenuIds _worldMenuId = Config.Inst.WorldMenuIds;
            //城堡ID：玩家自己,玩家自己联盟，其他玩家
            //资源：矿点，矿点有采集者，矿点有采集者属于玩家自己，矿点有采集者属于玩家联盟，矿点有采集者属于其他玩家
            //蛮族
            //宝藏：宝藏，宝藏有挖掘者，宝藏有挖掘者属于玩家自己，宝藏有挖掘者属于玩家联盟，宝藏有挖掘者属于其他玩家
            //占领部队：占领部队属于玩家自己,占领部队属于玩家联盟，占领部队属于其他玩家
            //联盟城堡
            //联盟神庙
            ConfigHash<WorldMenu> _worldMenuHash = Config.Inst.WorldMenuHash;
            // Stays null when no branch picks a menu (an element of an unlisted type), and the
            // menu is then hidden at the end of the method.
            string _menuIndex = null;
            UI.eleName.visible = true;
            UI.location.funcControl.SetSelectedPage("share");
            // A fresh message for each call, so share data from an earlier element never leaks
            // into this one.
            locationMessage = new LocationMessage();
            locationMessage.kingdom = kingdom;
            locationMessage.xy = xy;
            // While the scene is in any place mode, the placement menu is used no matter what
            // element was clicked, and the name shows what is being placed: the player's city for
            // a transfer, or the configured name of a union castle or vortex.
            if (ObjectUtils.WorldSceneLogic().placeMode != PlaceMode.NONE)
            {
                _menuIndex = _worldMenuHash[_worldMenuId.PlacementId].MenuIds;
                UI.infoControl.SetSelectedPage("showElement");
                if (ObjectUtils.WorldSceneLogic().placeMode == PlaceMode.TRANSFER)
                {
                    UIUitls.Set(UI.eleName, LocaleText(LocaleKey.World_myCity));
                }
                else if (ObjectUtils.WorldSceneLogic().placeMode == PlaceMode.UNION_CASTLE)
                {
                    string _mapType = ((int)MAP_TYPE.UNION_CASTLE).ToString();
                    UIUitls.Set(UI.eleName, Config.Inst.MapTypeNameHash[_mapType].Name);
                }
                else if(ObjectUtils.WorldSceneLogic().placeMode == PlaceMode.UNION_VORTEX)
                {
                    string _mapType = ((int)MAP_TYPE.VORTEX).ToString();
                    UIUitls.Set(UI.eleName, Config.Inst.MapTypeNameHash[_mapType].Name);
                }

                // Switches the location bar from the share page to the location page for
                // placement.
                UI.location.funcControl.SetSelectedPage("location");
            }
            else
            {
                // Empty tile: uses the blank menu and shares the location as the castle map type
                // with the localized blank name.
                if (elementInfo == null)
                {
                    _menuIndex = _worldMenuHash[_worldMenuId.BlankId].MenuIds;
                    UIUitls.Set(UI.eleName, LocaleText(LocaleKey.ElementInfo_blank));
                    UI.infoControl.SetSelectedPage("showLocation");
                    locationMessage.mapType = MapType.MAP_TYPE_CASTLE;
                    locationMessage.targetName = LocaleText(LocaleKey.ElementInfo_blank);
                }
                else if (elementInfo is WorldCastle)
                {
                    WorldCastle city = elementInfo as WorldCastle;
                    // Castle menu choice: the player's own city first, then a castle in the same
                    // union (only when the player is in a union, so two unionless players never
                    // match here), otherwise another player's castle.
                    if (city.uid == Data.Inst.User.uid)
                    {
                        _menuIndex = _worldMenuHash[_worldMenuId.SelfCastleId].MenuIds;
                        UIUitls.Set(UI.eleName, LocaleText(LocaleKey.World_myCity));
                    }
                    else if (Data.Inst.User.unionId > 0 && city.unionId == Data.Inst.User.unionId)
                    {
                        _menuIndex = _worldMenuHash[_worldMenuId.UnionCastleId].MenuIds;
                        UIUitls.Set(UI.eleName, GameUtils.FormatStr("{0} Lv.{1}", GameUtils.FormatTagAndName(city.tag, city.name), city.level));
                    }
                    else
                    {
                        _menuIndex = _worldMenuHash[_worldMenuId.OtherCastleId].MenuIds;
                        UIUitls.Set(UI.eleName, GameUtils.FormatStr("{0} Lv.{1}", GameUtils.FormatTagAndName(city.tag, city.name), city.level));
                    }
                    locationMessage.mapType = MapType.MAP_TYPE_CASTLE;
                    locationMessage.targetName = city.name;
                    locationMessage.targetTag = city.tag;

                    UI.infoControl.SetSelectedPage("showElement");
                }
                else if (elementInfo is WorldMine)
                {
                    WorldMine mine = elementInfo as WorldMine;
                    // Mine menu choice goes by collector: no collector picks the territory or
                    // plain resource menu, then the player's own collection, then a same-union
                    // collector (non-zero union only), otherwise another player's.
                    if (mine.collectingUid == 0)
                    {
                        // A territory id above zero means the free mine lies in a territory and
                        // gets the territory resource menu instead of the plain one.
                        int _territoryId = WorldCommon.Inst.GetTerritoryId(mine.xy, kingdom, false);
                        if (_territoryId > 0)
                        {
                            _menuIndex = _worldMenuHash[_worldMenuId.TerritoryResourceId].MenuIds;
                        }
                        else
                        {
                            _menuIndex = _worldMenuHash[_worldMenuId.ResourceId].MenuIds;
                        }
                    }
                    else if (mine.collectingUid == Data.Inst.User.uid)
                    {
                        _menuIndex = _worldMenuHash[_worldMenuId.SelfResourceId].MenuIds;
                    }
                    else if (mine.unionId > 0 && mine.unionId == Data.Inst.User.unionId)
                    {
                        _menuIndex = _worldMenuHash[_worldMenuId.UnionResourceId].MenuIds;
                    }
                    else
                    {
                        _menuIndex = _worldMenuHash[_worldMenuId.OtherResourceId].MenuIds;
                    }
                    // The resource name comes from config keyed by resourceId, followed by the
                    // mine's level.
                    UIUitls.Set(UI.eleName, GameUtils.FormatStr("{0} Lv.{1}", Config.Inst.WorldResourceNameHash[mine.resourceId].Name, mine.level));
                    locationMessage.mapType = MapType.MAP_TYPE_MINE;
                    locationMessage.level = mine.level;
                    locationMessage.configId = mine.resourceId;
                    UI.infoControl.SetSelectedPage("showRes");
                    GObject gobject = (GObject)UI.resIcon;
                    UIResourceIcon _icon = gobject as UIResourceIcon;
                    _icon.InitWithRid(mine.resourceId);
                    //显示计时相关
                    int currentResNum = Config.Inst.WorldResourceHashList[mine.resourceId][mine.level - 1].Number - mine.collectedNumber;
                    int nowLeftRes = (int)(currentResNum - mine.collectSpeed * (GameUtils.NowUTC() - mine.startTime));
                    // Only a mine that is being collected at a positive speed gets a live counter.
                    // The tween lasts nowLeftRes / collectSpeed seconds; with 8000 left, speed 2
                    // per second and 500 seconds elapsed, nowLeftRes is 7000 and the tween runs
                    // 3500 seconds. The tweened value is not what is displayed: each update
                    // recomputes the amount from the millisecond clock.
                    if (mine.collectingUid > 0 && mine.collectSpeed > 0)
                    {
                        DOTween.To(() => nowLeftRes * 10, (value) =>
                        {
                           nowLeftRes = value;
                        }, 0, (nowLeftRes * 1.0f) / mine.collectSpeed).OnUpdate(() =>
                        {
                            long _gatherEndTimeMill = GameUtils.NowMillUTC() - mine.startTime * 1000L;
                            int _resNumber = (int)(currentResNum - mine.collectSpeed * _gatherEndTimeMill / 1000f);
                            // Caps the drop at what the collector can carry: with 8000 left and
                            // carry 3000, the shown amount never goes below 5000 even though the
                            // clock formula keeps falling.
                            _resNumber = Mathf.Max(_resNumber, currentResNum - mine.carry);
                            UIUitls.Set(UI.resNumber, _resNumber);
                        }).SetTarget(UI.resNumber);
                    }
                    else
                    {
                        // Idle mines show the static remaining amount; the earlier kill is
                        // repeated here so no counter is running.
                        DOTween.Kill(UI.resNumber);
                        UIUitls.Set(UI.resNumber, currentResNum);
                    }
                    //计时相关
                }
                else if (elementInfo is WorldBarbarian)
                {
                    WorldBarbarian barbarian = elementInfo as WorldBarbarian;
                    _menuIndex = _worldMenuHash[_worldMenuId.BarbarianId].MenuIds;
                    UIUitls.Set(UI.eleName, GameUtils.FormatStr("{0} Lv.{1}", LocaleText(LocaleKey.Common_barbarian), barbarian.level));
                    locationMessage.mapType = MapType.MAP_TYPE_BARBARIAN;
                    locationMessage.level = barbarian.level;
                    UI.infoControl.SetSelectedPage("showElement");
                }
                else if (elementInfo is WorldTreasure)
                {
                    WorldTreasure treasure = elementInfo as WorldTreasure;
                    // Treasure menu choice uses the digger in the same order as mines: no digger,
                    // own digger, same non-zero union, otherwise another player's. The name comes
                    // from the treasure config by tid.
                    if (treasure.diggingUid == 0)
                    {
                        _menuIndex = _worldMenuHash[_worldMenuId.TreasureId].MenuIds;
                    }
                    else if (treasure.diggingUid == Data.Inst.User.uid)
                    {
                        _menuIndex = _worldMenuHash[_worldMenuId.SelfTreasureId].MenuIds;
                    }
                    else if (treasure.unionId > 0 && treasure.unionId == Data.Inst.User.unionId)
                    {
                        _menuIndex = _worldMenuHash[_worldMenuId.UnionTreasureId].MenuIds;
                    }
                    else
                    {
                        _menuIndex = _worldMenuHash[_worldMenuId.OtherTreasureId].MenuIds;
                    }
                    UIUitls.Set(UI.eleName, Config.Inst.TreasureHash[treasure.tid].Name);
                    locationMessage.mapType = MapType.MAP_TYPE_TREASURE;
                    locationMessage.configId = treasure.tid;
                    UI.infoControl.SetSelectedPage("showElement");
                }
                else if (elementInfo is WorldOccupyTroop)
                {
                    WorldOccupyTroop occupyTroop = elementInfo as WorldOccupyTroop;
                    // Occupying troops use the blank-tile menu variants for self, same non-zero
                    // union or others, and show tag, name and level.
                    if (occupyTroop.uid == Data.Inst.User.uid)
                    {
                        _menuIndex = _worldMenuHash[_worldMenuId.SelfBlankId].MenuIds;
                    }
                    else if (Data.Inst.User.unionId > 0 && occupyTroop.unionId == Data.Inst.User.unionId)
                    {
                        _menuIndex = _worldMenuHash[_worldMenuId.UnionBlankId].MenuIds;
                    }
                    else
                    {
                        _menuIndex = _worldMenuHash[_worldMenuId.OtherBlankId].MenuIds;
                    }
                    UIUitls.Set(UI.eleName, GameUtils.FormatStr("{0} Lv.{1}", GameUtils.FormatTagAndName(occupyTroop.tag, occupyTroop.name), occupyTroop.level));
                    locationMessage.mapType = MapType.MAP_TYPE_OCCUPY_TROOPS;
                    locationMessage.targetName = occupyTroop.name;
                    locationMessage.targetTag = occupyTroop.tag;
                    UI.infoControl.SetSelectedPage("showElement");
                }
                else if (elementInfo is WorldUnionCastle)
                {
                    WorldUnionCastle unionCastle = elementInfo as WorldUnionCastle;
                    // Decides whether the union castle belongs to the player's side; see
                    // _isSameUnionCastle for the ownership rules.
                    bool _sameUnionCastle = _isSameUnionCastle(unionCastle);
                    //判断菜单状态
                    if (_sameUnionCastle)
                    {
                        Troops _troops = null;
                        // Looks for the first of the player's own troops aimed at this castle's
                        // coordinate that is not returning; if one exists, the menu with troops is
                        // used, which offers recalling them.
                        foreach (Troops _targetTroops in Data.Inst.Troopss)
                        {
                            if (_targetTroops.targetXy == unionCastle.xy && _targetTroops.state != Troops.TroopState.STATE_RETURN)
                            {
                                _troops = _targetTroops;
                                break;
                            }
                        }
                        if (_troops != null)
                        {
                            _menuIndex = _worldMenuHash[_worldMenuId.SelfBastionWithTroopsId].MenuIds;
                        }
                        else
                        {
                            _menuIndex = _worldMenuHash[_worldMenuId.SelfBastionId].MenuIds;
                            // Without own troops there, a castle that is not being destroyed and
                            // whose health at time 0 is below the configured full health gets
                            // "build" in place of "dispatch" in its menu string; both ids lead to
                            // the same reinforce flow in MenuClick.
                            if (unionCastle.unionCastleState != WorldUnionCastle.UnionCastleState.STATE_DESTROYING)
                            {
                                if (WorldCommon.Inst.GetUnionCastleHealth(unionCastle, 0) < Config.Inst.Constants.UnionCastleHeatlh)
                                {
                                    _menuIndex = _menuIndex.Replace("dispatch", "build");
                                }
                            }
                        }
                    }
                    else
                    {
                        _menuIndex = _worldMenuHash[_worldMenuId.OtherBastionId].MenuIds;
                    }
                    //设置内容
                    UI.infoControl.SetSelectedPage("showRes");
                    GObject _gobject = UI.resIcon;
                    UIResourceIcon _icon = _gobject as UIResourceIcon;
                    _icon.InitWithOther("durable");
                    string _mapType = ((int)MAP_TYPE.UNION_CASTLE).ToString();
                    string _cityTypeName = GameUtils.FormatTagAndName(unionCastle.unionTag, Config.Inst.MapTypeNameHash[_mapType].Name);
                    // In the initial state the castle is static: the name gets the destroyed tag
                    // when its origin health is below full, and the durability label shows
                    // originHealth with no counter.
                    if (unionCastle.unionCastleState == WorldUnionCastle.UnionCastleState.STATE_INIT)
                    {
                        if (unionCastle.originHealth < Config.Inst.Constants.UnionCastleHeatlh)
                        {
                            UIUitls.Set(UI.eleName, GameUtils.FormatStr("{0}({1}) Lv.{2}", _cityTypeName, LocaleText(LocaleKey.World_destroy), unionCastle.level));
                        }
                        else
                        {
                            UIUitls.Set(UI.eleName, GameUtils.FormatStr("{0} Lv.{1}", _cityTypeName, unionCastle.level));
                        }
                        DOTween.Kill(UI.resNumber);
                        UIUitls.Set(UI.resNumber, unionCastle.originHealth);
                    }
                    else
                    {
                        // Any other state is shown as destroying or building, and the durability
                        // changes over time in the direction given by rate.
                        string _stateName = (unionCastle.unionCastleState == WorldUnionCastle.UnionCastleState.STATE_DESTROYING) ? LocaleText(LocaleKey.World_destroy) : LocaleText(LocaleKey.World_build);
                        UIUitls.Set(UI.eleName, GameUtils.FormatStr("{0}({1}) Lv.{2}", _cityTypeName, _stateName, unionCastle.level));
                        //显示计时相关
                        int rate = (unionCastle.unionCastleState == WorldUnionCastle.UnionCastleState.STATE_DESTROYING) ? -1 : 1;
                        float currentHealth = 0;
                        // Total change over the whole state: secondRate times the state length in
                        // seconds. Dividing it by secondRate again makes the tween last exactly
                        // stateEndTime - stateStartTime seconds.
                        float _resTotalNumber = unionCastle.secondRate * (unionCastle.stateEndTime - unionCastle.stateStartTime);
                        //time的含义是补间动画的持续长度,速度是x/time,正数是建造,负数是摧毁
                        DOTween.To(() => currentHealth, (value) =>
                        {
                            currentHealth = value;
                        }, _resTotalNumber, (_resTotalNumber * 1.0f) / unionCastle.secondRate).OnUpdate(() =>
                        {
                            // Each update takes elapsed milliseconds since stateStartTime and
                            // applies originHealth + rate * secondRate * seconds. For example
                            // origin 1000, rate 5 per second, destroying, 20 seconds in gives 1000
                            // - 100 = 900.
                            long _gatherEndTimeMill = GameUtils.NowMillUTC() - unionCastle.stateStartTime * 1000;
                            int _resNumber = (int)(unionCastle.originHealth + rate * unionCastle.secondRate * _gatherEndTimeMill / 1000f);
                            UIUitls.Set(UI.resNumber, _resNumber);
                        }).SetTarget(UI.resNumber);
                        //计时相关
                    }
                    locationMessage.mapType = MapType.MAP_TYPE_UNION_CASTLE;
                    locationMessage.targetTag = unionCastle.unionTag;
                    locationMessage.level = unionCastle.level;
                }
                else if (elementInfo is WorldTemple)
                {
                    WorldTemple _temple = elementInfo as WorldTemple;
                    bool _hideMenu = false;
                    // Players without a union, or any unoccupied temple, get only the view entry;
                    // that id string is used directly as the menu and the config lookup below is
                    // skipped.
                    if (Data.Inst.User.unionId == 0 || _temple.templeState == WorldTemple.TempleState.STATE_UNOCCUPIED)
                    {
                        _menuIndex = Config.Inst.MenuIds.ViewId;
                        _hideMenu = true;
                    }

                    if (!_hideMenu)
                    {
                        if (Data.Inst.User.unionId > 0 && _temple.unionId == Data.Inst.User.unionId)
                        {
                            if (_temple.commanderUid > 0)
                            {
                                _menuIndex = _worldMenuHash[_worldMenuId.SelfTempleId].MenuIds;
                            }
                            else
                            {
                                _menuIndex = _worldMenuHash[_worldMenuId.SelfTempleNoCommanderId].MenuIds;
                            }
                        }
                        else
                        {
                            _menuIndex = _worldMenuHash[_worldMenuId.OtherTempleId].MenuIds;
                        }
                    }
                    // Temple name comes from config by tid and is prefixed with the occupying
                    // union's tag.
                    Temple temple = Config.Inst.TempleHash[_temple.tid];
                    UIUitls.Set(UI.eleName, GameUtils.FormatTagAndName(_temple.unionTag, temple.Name));
                    locationMessage.mapType = MapType.MAP_TYPE_TEMP;
                    locationMessage.targetTag = _temple.unionTag;
                    locationMessage.configId = _temple.tid;
                    UI.infoControl.SetSelectedPage("showElement");
                }
                else if (elementInfo is MarchingTroops)
                {
                    // Marching troops are the only case that sets isTroops, and the location bar
                    // click then moves the camera instead of opening a bookmark.
                    isTroops = true;
                    MarchingTroops marchingTroops = elementInfo as MarchingTroops;
                    if (marchingTroops.uid == Data.Inst.User.uid)
                    {
                        // For the player's own troops, the menu picks between return and march
                        // variants using the local troop record found by id, not the state in the
                        // map data.
                        Troops troops = Data.Inst.TroopsById(marchingTroops.id);
                        if (troops.state == Troops.TroopState.STATE_RETURN)
                        {
                            _menuIndex = _worldMenuHash[_worldMenuId.SelfReturnTroopId].MenuIds;
                        }
                        else
                        {
                            _menuIndex = _worldMenuHash[_worldMenuId.SelfMarchTroopId].MenuIds;
                        }

                        UI.infoControl.SetSelectedPage("showLocation");
                    }
                    else
                    {
                        // Other players' marching troops show a countdown instead of a menu;
                        // _menuIndex stays null here, so the buttons are hidden.
                        UI.infoControl.SetSelectedPage("showRes");
                        UIUitls.Set(UI.eleName, GameUtils.FormatTagAndName(marchingTroops.unionTag, marchingTroops.name));
                        GObject _gobject = UI.resIcon;
                        UIResourceIcon _icon = _gobject as UIResourceIcon;
                        _icon.InitWithOther("timeTick");
                        int _nowTime = GameUtils.NowUTC();
                        // Seconds until arrival. The tween only lasts that long to keep the update
                        // firing; each tick shows endTime minus the current UTC time, formatted as
                        // remaining time.
                        int _cd = marchingTroops.endTime - _nowTime;
                        //显示计时相关
                        DOTween.To(() => _nowTime, (value) =>
                        {
                            _nowTime = value;
                        }, 0, _cd * 1.0f).OnUpdate(() =>
                        {
                            int _times = marchingTroops.endTime - GameUtils.NowUTC();
                            UIUitls.Set(UI.resNumber, GameUtils.FormatLeftTime(_times));
                        }).SetTarget(UI.resNumber);
                        //计时相关 
                    }
                    // The coordinate label is replaced with a localized "go to" or "return to"
                    // text, depending on the troop's march state.
                    if (marchingTroops.state == MarchingTroops.TroopState.STATE_MARCH)
                    {
                        UIUitls.Set(UI.location.pos, LocaleText(LocaleKey.Common_gotoPos, GameUtils.FormatStr("<u>{0}</u>", GameUtils.xy2String(xy))));
                    }
                    else if (marchingTroops.state == MarchingTroops.TroopState.STATE_RETURN)
                    {
                        UIUitls.Set(UI.location.pos, LocaleText(LocaleKey.Common_returnToPos, GameUtils.FormatStr("<u>{0}</u>", GameUtils.xy2String(xy))));
                    }

                    UI.location.funcControl.SetSelectedPage("location");
                }
                else
                {
                    // An element of an unlisted type only clears the name; with no menu chosen,
                    // the buttons are hidden below.
                    UIUitls.Set(UI.eleName, string.Empty);
                }
            }

            // The config value is a comma-separated list of menu ids, filtered per element before
            // the buttons are built.
            if (_menuIndex != null)
            {
                string[] _menuIdArr = _menuIndex.Split(',');
                List<string> _menuIdList = new List<string>();
                for (int i = 0; i < _menuIdArr.Length; i++)
                {
                    string _menuId = _menuIdArr[i];
                    // On an empty tile, the occupy entry is dropped when the scene logic reports
                    // the grid cannot be occupied.
                    if (elementInfo == null)
                    {
                        if (!ObjectUtils.WorldSceneLogic().OccupyGridIsAvailable(xy) && _menuId.Equals(Config.Inst.MenuIds.OccupyId))
                            continue;
                    }
                    else if(elementInfo is WorldCastle)
                    {
                        // On a castle, the prisoner entry is dropped unless the castle reports
                        // that it holds prisoners.
                        if (!((WorldCastle)elementInfo).hasPrisoner && _menuId == Config.Inst.MenuIds.PrisonerId)
                            continue;
                    }
                    _menuIdList.Add(_menuId);
                }
                _setMenuData(_menuIdList);
            }
            else
            {
                // With no menu, the count controller goes to its first page and the first button
                // is hidden.
                UI.number.selectedIndex = 0;
                UI.menu1.visible = false;
            }
        }

        /// <summary>
        /// Changes one button's icon and number to show what confirming would cost; only the
        /// transfer confirm entry and the eradicate entry are changed, and all other ids keep what
        /// InitWithMenu set.
        /// </summary>
        private void _checkMenuIconState(UIMenuIcon mb, string menuId)
        {
            if (ObjectUtils.WorldSceneLogic().placeMode == PlaceMode.TRANSFER)//传送城堡
            {
                if (menuId == "confirm")
                {
                    string _goodsId = null;
                    // A novice teleport is chosen only when the role allows it and at least one is
                    // owned; otherwise the choice falls through to the paid teleports below.
                    if (RoleCommon.Inst.CanUseNoviceTeleport())
                    {
                        nornera.proto.Goods _goodsData = Data.Inst.GoodsByGid(Config.Inst.GoodsIds.NoviceTeleportId);
                        if (_goodsData != null && _goodsData.number > 0)
                            _goodsId = Config.Inst.GoodsIds.NoviceTeleportId;               
                    }
                    if (string.IsNullOrEmpty(_goodsId))
                    {
                        _goodsId = Config.Inst.GoodsIds.AdvanceTeleportId;
                        // A target kingdom different from the player's city kingdom needs the
                        // kingdom teleport instead of the advanced one.
                        if((kingdom != Data.Inst.City.kingdom))
                        {
                            _goodsId = Config.Inst.GoodsIds.KingdomTeleportId;
                        }
                        nornera.proto.Goods _goodsData = Data.Inst.GoodsByGid(_goodsId);
                        // When the item is not owned but the shop sells it, the button becomes an
                        // "instant" icon showing the shop price; with no shop entry, it still
                        // shows the item with a count of 1.
                        if (_goodsData == null || _goodsData.number <= 0)
                        {
                            Shop _shopData = BagCommon.Inst.GetAnyShopItemByGid(_goodsId);
                            if(_shopData != null)
                            {
                                string _menuId = "instant";
                                mb.ChangeMenuIcon(_menuId);
                                mb.RefreshNumber(_shopData.Price);
                            }
                            else
                            {
                                mb.ChangeGoodsIcon(_goodsId);
                                mb.RefreshNumber(1);
                            }
                            
                        }
                        else
                        {
                            mb.ChangeGoodsIcon(_goodsId);
                            mb.RefreshNumber(1);
                        }
                    }
                    else
                    {
                        mb.ChangeGoodsIcon(_goodsId);
                        mb.RefreshNumber(1);
                    }
                }
            }
            else
            {
                // Eradicate follows the same owned, shop-price or item-icon pattern with the union
                // shovel item.
                if(menuId.Equals(Config.Inst.MenuIds.EradicateId))
                {
                    string _goodsId = Config.Inst.GoodsIds.UnionShovelId;
                    nornera.proto.Goods _goodsData = Data.Inst.GoodsByGid(_goodsId);
                    if (_goodsData == null || _goodsData.number <= 0)
                    {
                        Shop _shopData = BagCommon.Inst.GetAnyShopItemByGid(_goodsId);
                        if (_shopData != null)
                        {
                            string _menuId = "instant";
                            mb.ChangeMenuIcon(_menuId);
                            mb.RefreshNumber(_shopData.Price);
                        }
                        else
                        {
                            mb.ChangeGoodsIcon(_goodsId);
                            mb.RefreshNumber(1);
                        }
                    }
                    else
                    {
                        mb.ChangeGoodsIcon(_goodsId);
                        mb.RefreshNumber(1);
                    }
                }
            }
        }

        //设置菜单
        private void _setMenuData(List<string> menuData)
        {
            // The menu starts at 0.6 scale and the tween at the end grows it to full size with an
            // OutBack ease over 0.15 seconds.
            UI.scaleX = UI.scaleY = 0.6f;
            // The count controller page is count - 1, so three ids select page 2; a list longer
            // than five leaves the page and menu1 visibility unchanged.
            if (menuData.Count >= 1 && menuData.Count <= MAX_MENU_NUMBER)
            {
                UI.number.selectedIndex = menuData.Count - 1;
                UI.menu1.visible = true;
            }
            // Fills buttons menu1 to menuN in list order and stops at the shorter of the list and
            // MAX_MENU_NUMBER, so ids after the fifth get no button.
            for (int i = 1; i <= MAX_MENU_NUMBER && menuData.Count >= i; i++)
            {
                string _menuId = menuData[i - 1];
                // Buttons are found by name, so the UI children must be named "menu1" to "menu5"
                // and be UIMenuIcon instances.
                GObject _gobject = UI.GetChild("menu" + i);
                UIMenuIcon mb = _gobject as UIMenuIcon;
                mb.InitWithMenu(_menuId);
                _checkMenuIconState(mb, _menuId);
                WorldSceneLogic sceneLogic = ObjectUtils.WorldSceneLogic();
                _gobject.enabled = true;
                // Outside the player's own kingdom, a button stays enabled only when its id is in
                // commonMenuIdArr; each button is first re-enabled, so a state from an earlier
                // show does not carry over.
                if(sceneLogic != null && (!sceneLogic.InMyKingdom()))
                {
                    bool _inArray = false;
                    for(int j = 0;j < commonMenuIdArr.Length;j++)
                    {
                        if(_menuId.Equals(commonMenuIdArr[j]))
                        {
                            _inArray = true;
                            break;
                        }

                    }
                    // A linear search is enough because the common list has seven entries.
                    _gobject.enabled = _inArray;
                }
                // _menuId is declared inside the loop body, so each handler captures its own id;
                // Set replaces any handler from an earlier show instead of adding another.
                _gobject.onClick.Set((_context) => {
                    if (UICommon.Inst.MultiTouchCheck(_context.inputEvent))
                        return;
                    MenuClick(_menuId);
                });
            }
            UI.DoTweenScale(new Vector2(1f, 1f), 0.15f).SetEase(Ease.OutBack).SetTarget(UI);
        }

        /// <summary>
        /// Returns true when the union castle counts as the player's side. With a commander, an
        /// occupying union decides it by matching the player's union; with no occupying union, the
        /// commander must be the player. With no commander, the castle's own union must equal the
        /// player's union, which is also true when both are 0.
        /// </summary>
        private bool _isSameUnionCastle(WorldUnionCastle worldUnionCastle)
        {
            bool _sameUnionCastle = false;
            if (worldUnionCastle.commanderUid > 0)
            {
                if (worldUnionCastle.occupyUnionId > 0)
                {
                    if (worldUnionCastle.occupyUnionId == Data.Inst.User.unionId)
                    {
                        _sameUnionCastle = true;
                    }
                }
                else if (worldUnionCastle.commanderUid == Data.Inst.User.uid)
                {
                    _sameUnionCastle = true;
                }
            }
            else if (worldUnionCastle.unionId == Data.Inst.User.unionId)
            {
                _sameUnionCastle = true;
            }
            return _sameUnionCastle;
        }

        /// <summary>
        /// Compares the straight-line distance between the player's city and this tile with the
        /// maximum march distance, and shows an alert tip as a side effect when it is too far.
        /// Callers put it first in an &amp;&amp; chain, so the troop queue check only runs for
        /// reachable tiles.
        /// </summary>
        private bool _isFaraway()
        {
            float dis = GameUtils.CalcLineLength(Data.Inst.City.xy, xy);
            bool isFaraway = dis > Config.Inst.Constants.MaxMarchDistance;
            if (isFaraway)
                Tips(MessageKey.Common_farway, GameTips.TIPSICON.ALERT);
            return isFaraway;
        }

        //菜单点击
        private void MenuClick(string menuId)
        {
            // Shared parameters carry the tile coordinate and kingdom; each branch adds its own
            // keys before opening a window or sending a command.
            Params _params = new Params();
            _params["targetXy"] = xy;
            _params["kingdom"] = kingdom;
            // The menu is hidden in the view and in the scene before the switch, so it closes even
            // when a branch stops early with a tip.
            Show = false;
            ObjectUtils.WorldSceneLogic().HideMenuOnXy(xy);
            switch (menuId)
            {
                // Marching troops open the troop detail by id; other element kinds pass the
                // element itself to a type-specific info window, and kinds not listed here,
                // castles and empty tiles among them, open nothing.
                case "view":
                    if (elementInfo is MarchingTroops)
                    {
                        MarchingTroops troops = elementInfo as MarchingTroops;
                        _params["troopsId"] = troops.id;
                        UIManager.OpenWindow<TroopsDetailView>(_params);
                    }
                    else
                    {
                        _params["elementInfo"] = elementInfo;
                        if (elementInfo is WorldMine)
                        {
                            UIManager.OpenWindow<MineInfoView>(_params);
                        }
                        else if (elementInfo is WorldTreasure)
                        {
                            UIManager.OpenWindow<TreasureInfoView>(_params);
                        }
                        else if (elementInfo is WorldBarbarian)
                        {
                            UIManager.OpenWindow<BarbarianInfoView>(_params);
                        }
                        else if (elementInfo is WorldOccupyTroop)
                        {
                            UIManager.OpenWindow<TroopsDetailView>(_params);
                        }
                        else if (elementInfo is WorldUnionCastle)
                        {
                            UIManager.OpenFull<UnionCastleInfoView>(_params);
                        }
                        else if (elementInfo is WorldTemple)
                        {
                            UIManager.OpenFull<TempleView>(_params);
                        }
                    }
                    break;
                case "scout":
                    // Temples with no union, or unoccupied temples, cannot be scouted and only
                    // show a tip. Other kinds set their map type, and an empty tile sets none.
                    if (elementInfo is WorldTemple)
                    {
                        WorldTemple _worldTemple = elementInfo as WorldTemple;
                        if (_worldTemple.unionId == 0)
                        {
                            Tips(MessageKey.WorldScene_scoutTemple, GameTips.TIPSICON.ALERT);
                            break;
                        }
                        else if (_worldTemple.templeState == WorldTemple.TempleState.STATE_UNOCCUPIED)
                        {
                            //未被占领
                            Tips(MessageKey.WorldScene_militaryTemple, GameTips.TIPSICON.ALERT);
                            break;
                        }
                        _params["targetMapType"] = MapType.MAP_TYPE_TEMP;
                    }
                    else if (elementInfo is WorldCastle)
                    {
                        _params["targetMapType"] = MapType.MAP_TYPE_CASTLE;
                    }
                    else if (elementInfo is WorldMine)
                    {
                        _params["targetMapType"] = MapType.MAP_TYPE_MINE;
                    }
                    else if (elementInfo is WorldBarbarian)
                    {
                        _params["targetMapType"] = MapType.MAP_TYPE_BARBARIAN;
                    }
                    else if (elementInfo is WorldTreasure)
                    {
                        _params["targetMapType"] = MapType.MAP_TYPE_TREASURE;
                    }
                    else if (elementInfo is WorldOccupyTroop)
                    {
                        _params["targetMapType"] = MapType.MAP_TYPE_OCCUPY_TROOPS;
                    }
                    else if (elementInfo is WorldUnionCastle)
                    {
                        _params["targetMapType"] = MapType.MAP_TYPE_UNION_CASTLE;
                    }
                    // Scouting needs a reachable tile and a free troop queue; militaryAct is
                    // worked out with the scout task from the same element.
                    if (!_isFaraway() && TroopsCommon.Inst.CheckTroopsQueue())
                    {
                        _params["militaryAct"] = _checkMilitaryAct(MarchTroopReq.TroopTask.TASK_SCOUT);
                        UIManager.OpenWindow<ScoutView>(_params);
                    }
                    break;
                case "rally":
                    // Players without a union are sent to the union join screen instead of a
                    // rally.
                    if (Data.Inst.User.unionId > 0)
                    {
                        if (elementInfo is WorldCastle)
                        {
                            WorldCastle worldCastle = elementInfo as WorldCastle;
                            // A unionless castle below the configured level cannot be rallied
                            // against; the tip receives the level limit as its argument.
                            if (worldCastle.unionId == 0 && worldCastle.level < Config.Inst.Constants.RallyNoUnionCastleLimit)
                            {
                                Tips(MessageKey.WorldScene_rallyCastleLimit, GameTips.TIPSICON.ALERT, Config.Inst.Constants.RallyNoUnionCastleLimit);
                                return;
                            }
                            _params["targetUid"] = worldCastle.uid;
                            _params["targetMapType"] = MapType.MAP_TYPE_CASTLE;
                        }
                        else if (elementInfo is WorldTemple)
                        {
                            WorldTemple _worldTemple = elementInfo as WorldTemple;
                            if (_worldTemple.templeState == WorldTemple.TempleState.STATE_UNOCCUPIED)
                            {
                                //未被占领
                                Tips(MessageKey.WorldScene_militaryTemple, GameTips.TIPSICON.ALERT);
                                break;
                            }
                            _params["targetMapType"] = MapType.MAP_TYPE_TEMP;
                        }
                        else if (elementInfo is WorldBarbarian)
                        {
                            _params["targetMapType"] = MapType.MAP_TYPE_BARBARIAN;
                        }
                        else if (elementInfo is WorldUnionCastle)
                        {
                            _params["targetMapType"] = MapType.MAP_TYPE_UNION_CASTLE;
                        }
                        if (TroopsCommon.Inst.CheckTroopsValid(Troops.TroopTask.TASK_RALLY, xy))
                        {
                            _params["militaryAct"] = _checkMilitaryAct(MarchTroopReq.TroopTask.TASK_RALLY);
                            UIManager.OpenWindow<RallyTimeChooseView>(_params);
                        }
                    }
                    else
                    {
                        // Opened with null parameters, since the join screen needs no tile data.
                        UIManager.OpenFull<UnionJoinView>(null);
                    }
                    break;
                case "transfer":
                    ObjectUtils.WorldSceneLogic().Transfer(xy);
                    break;
                case "info":
                    if (elementInfo is WorldCastle)
                    {
                        WorldCastle infoWorldCastle = elementInfo as WorldCastle;
                        _params["roleUid"] = infoWorldCastle.uid;
                    }
                    else if (elementInfo is WorldMine)
                    {
                        WorldMine infoWorldMine = elementInfo as WorldMine;
                        // Info on a mine shows the collecting player, so roleUid is collectingUid
                        // here.
                        _params["roleUid"] = infoWorldMine.collectingUid;
                    }
                    else if (elementInfo is WorldOccupyTroop)
                    {
                        WorldOccupyTroop infoWorldOccupyTroop = elementInfo as WorldOccupyTroop;
                        _params["roleUid"] = infoWorldOccupyTroop.uid;
                    }
                    UIManager.OpenFull<RoleInfoView>(_params);
                    break;
                case "prisoner":
                    if (elementInfo is WorldCastle)
                    {
                        WorldCastle infoWorldCastle = elementInfo as WorldCastle;
                        _params["uid"] = infoWorldCastle.uid;
                        UIManager.OpenWindow<PrisonerInfoView>(_params);
                    }
                    break;
                case "collect":
                    if (!_isFaraway() && TroopsCommon.Inst.CheckTroopsQueue())
                    {
                        if (elementInfo is WorldMine)
                        {
                            WorldMine mine = elementInfo as WorldMine;
                            int currentResNum = Config.Inst.WorldResourceHashList[mine.resourceId][mine.level - 1].Number - mine.collectedNumber;
                            _params["resourceId"] = mine.resourceId;
                            _params["mineResNumber"] = currentResNum;
                        }
                        _params["targetMapType"] = MapType.MAP_TYPE_MINE;
                        _params["task"] = MarchTroopReq.TroopTask.TASK_COLLECT;
                        _params["militaryAct"] = _checkMilitaryAct(MarchTroopReq.TroopTask.TASK_COLLECT);
                        UIManager.OpenFull<MarchView>(_params);
                    }
                    break;
                // Recall branches by element: troops use the send-back command with their id,
                // mines end collecting, treasures end digging, and a union castle recalls the
                // first of the player's non-returning troops aimed at it, as in SetData; with no
                // such troop, nothing is sent.
                case "return":
                    if (elementInfo is WorldOccupyTroop)
                    {
                        WorldOccupyTroop tmpOccupyTroop = elementInfo as WorldOccupyTroop;
                        _params["troopsId"] = tmpOccupyTroop.id;
                        SendCommand(CommandType.SEND_BACK_MY_TROOPS, _params);
                    }
                    else if (elementInfo is MarchingTroops)
                    {
                        MarchingTroops tmpMarchingTroops = elementInfo as MarchingTroops;
                        _params["troopsId"] = tmpMarchingTroops.id;
                        SendCommand(CommandType.SEND_BACK_MY_TROOPS, _params);
                    }
                    else if (elementInfo is WorldMine)
                    {
                        WorldMine mine = elementInfo as WorldMine;
                        _params["mineId"] = mine.id;
                        SendCommand(CommandType.END_COLLECT, _params);
                    }
                    else if (elementInfo is WorldTreasure)
                    {
                        WorldTreasure treasure = elementInfo as WorldTreasure;
                        _params["treasureId"] = treasure.id;
                        SendCommand(CommandType.END_DIGG, _params);
                    }
                    else if (elementInfo is WorldUnionCastle)
                    {
                        WorldUnionCastle _worldUnionCastle = elementInfo as WorldUnionCastle;
                        Troops _troops = null;
                        foreach (Troops _targetTroops in Data.Inst.Troopss)
                        {
                            if (_targetTroops.targetXy == _worldUnionCastle.xy && _targetTroops.state != Troops.TroopState.STATE_RETURN)
                            {
                                _troops = _targetTroops;
                                break;
                            }
                        }
                        if (_troops != null)
                        {
                            _params["troopsId"] = _troops.id;
                            SendCommand(CommandType.SEND_BACK_MY_TROOPS, _params);
                        }
                    }
                    break;
                // Switches to the city view before telling the server that the player left the
                // map.
                case "enter":
                    UICommon.Inst.GotoCity(null);
                    SendCommand(CommandType.LEAVE_MAP, _params);
                    break;
                case "appearance":
                    UIManager.OpenFull<AppearanceView>(_params);
                    break;
                case "buff":
                    break;
                case "occupy":
                    if (!_isFaraway() && TroopsCommon.Inst.CheckTroopsQueue())
                    {
                        _params["targetMapType"] = MapType.MAP_TYPE_MINE;
                        _params["task"] = MarchTroopReq.TroopTask.TASK_OCCUPY_BLANK;
                        UIManager.OpenFull<MarchView>(_params);
                    }
                    break;
                case "digg":
                    if (!_isFaraway() && TroopsCommon.Inst.CheckTroopsQueue())
                    {
                        _params["targetMapType"] = MapType.MAP_TYPE_TREASURE;
                        _params["task"] = MarchTroopReq.TroopTask.TASK_DIGG;
                        _params["militaryAct"] = _checkMilitaryAct(MarchTroopReq.TroopTask.TASK_DIGG);
                        UIManager.OpenFull<MarchView>(_params);
                    }
                    break;
                case "transport":
                    if (TroopsCommon.Inst.CheckTroopsValid(Troops.TroopTask.TASK_TRANSPORT, xy))
                    {
                        if (elementInfo is WorldCastle)
                        {
                            WorldCastle targetWorldCastle = elementInfo as WorldCastle;
                            _params["targetUid"] = targetWorldCastle.uid;
                            ResourceNeed _resourceNeed = EmbassyCommon.Inst.ValidResourceNeddByUid(targetWorldCastle.uid);
                            if(_resourceNeed != null)
                            {
                                _params["food"] = _resourceNeed.needFood;
                                _params["wood"] = _resourceNeed.needWood;
                                _params["rock"] = _resourceNeed.needRock;
                                _params["iron"] = _resourceNeed.needIron;
                                _params["crystal"] = _resourceNeed.needCrystal;
                            }
                            UIManager.OpenFull<TransportView>(_params);
                        }
                    }
                    break;
                case "reinforce":
                    if (TroopsCommon.Inst.CheckTroopsValid(Troops.TroopTask.TASK_REINFORCE, xy))
                    {
                        if (elementInfo is WorldCastle)
                        {
                            WorldCastle targetWorldCastle = elementInfo as WorldCastle;
                            LoadUserReinforceToMarch(targetWorldCastle.uid, _params);
                        }
                    }
                    break;
                case "attack":
                    if (elementInfo is WorldTemple)
                    {
                        WorldTemple _worldTemple = elementInfo as WorldTemple;
                        if (_worldTemple.templeState == WorldTemple.TempleState.STATE_UNOCCUPIED)
                        {
                            //未被占领
                            Tips(MessageKey.WorldScene_militaryTemple, GameTips.TIPSICON.ALERT);
                            break;
                        }
                    }
                    if (!_isFaraway() && TroopsCommon.Inst.CheckTroopsQueue())
                    {
                        if (elementInfo is WorldMine)
                        {
                            WorldMine mine = elementInfo as WorldMine;
                            int currentResNum = Config.Inst.WorldResourceHashList[mine.resourceId][mine.level - 1].Number - mine.collectedNumber;
                            int nowLeftRes = (int)(currentResNum - mine.collectSpeed * (GameUtils.NowUTC() - mine.startTime));
                            _params["resourceId"] = mine.resourceId;
                            _params["mineResNumber"] = nowLeftRes;
                            _params["targetMapType"] = MAP_TYPE.MINE;
                            _params["task"] = MarchTroopReq.TroopTask.TASK_COLLECT;
                            _params["militaryAct"] = _checkMilitaryAct(MarchTroopReq.TroopTask.TASK_COLLECT);
                        }
                        else if (elementInfo is WorldCastle)
                        {
                            _params["targetMapType"] = MAP_TYPE.CASTLE;
                            _params["task"] = MarchTroopReq.TroopTask.TASK_ATTACK_CITY;
                            _params["targetUid"] = (elementInfo as WorldCastle).uid;
                            _params["militaryAct"] = _checkMilitaryAct(MarchTroopReq.TroopTask.TASK_ATTACK_CITY);
                        }
                        else if (elementInfo is WorldTreasure)
                        {
                            _params["targetMapType"] = MAP_TYPE.TREASURE;
                            _params["task"] = MarchTroopReq.TroopTask.TASK_DIGG;
                            _params["militaryAct"] = _checkMilitaryAct(MarchTroopReq.TroopTask.TASK_DIGG);
                        }
                        else if (elementInfo is WorldOccupyTroop)
                        {
                            _params["targetMapType"] = MAP_TYPE.OCCUPY_TROOPS;
                            _params["task"] = MarchTroopReq.TroopTask.TASK_OCCUPY_BLANK;
                            _params["militaryAct"] = _checkMilitaryAct(MarchTroopReq.TroopTask.TASK_OCCUPY_BLANK);
                        }
                        else if (elementInfo is WorldUnionCastle)
                        {
                            _params["targetMapType"] = MAP_TYPE.UNION_CASTLE;
                            _params["task"] = MarchTroopReq.TroopTask.TASK_OCCUPY_UNION_CASTLE;
                            _params["militaryAct"] = _checkMilitaryAct(MarchTroopReq.TroopTask.TASK_OCCUPY_UNION_CASTLE);
                        }
                        else if (elementInfo is WorldTemple)
                        {
                            _params["targetMapType"] = MAP_TYPE.TEMPLE;
                            _params["task"] = MarchTroopReq.TroopTask.TASK_OCCUPY_TEMPLE;
                            _params["militaryAct"] = _checkMilitaryAct(MarchTroopReq.TroopTask.TASK_OCCUPY_TEMPLE);
                        }
                        UIManager.OpenFull<MarchView>(_params);
                    }
                    break;
                case "confirm":
                    ObjectUtils.WorldSceneLogic().ConfirmPlacement(xy, kingdom);
                    break;
                case "cancel":
                    ObjectUtils.WorldSceneLogic().ExitPlaceMode();
                    break;

                case "view_func":
                    UIManager.OpenWindow<UnionCastleBuffView>(_params);
                    break;
                // Build and dispatch share one path: after the reinforce troop check, the element
                // is treated as a union castle and its reinforce limits are loaded from the
                // server.
                case "build":
                case "dispatch":
                    if (TroopsCommon.Inst.CheckTroopsValid(Troops.TroopTask.TASK_REINFORCE, xy))
                    {
                        WorldUnionCastle _unionCastle = elementInfo as WorldUnionCastle;
                        LoadUnionCastleReinforceToMarch(_unionCastle, _params);
                    }

                    break;
                case "accelerate":
                    // Accelerate is offered for the player's own marching troops; a rally march
                    // opens the rally speed-up window, and every other task opens the normal troop
                    // speed-up window, both told to jump back to the map on close.
                    MarchingTroops _merchingTroops = elementInfo as MarchingTroops;
                    _params["queueId"] = _merchingTroops.id;
                    _params["closeJumpToMap"] = true;
                    if (_merchingTroops.task == MarchingTroops.TroopTask.TASK_RALLY_MARCH)
                    {
                        UIManager.OpenFull<RallyTroopsSpeedView>(_params);
                    }
                    else
                    {
                        UIManager.OpenFull<TroopsSpeedView>(_params);
                    }
                    break;
                // Temple troop list gets the temple id and whether the temple is in its protected
                // state.
                case "reinforceInfo":
                    WorldTemple _reinforceTemple = elementInfo as WorldTemple;
                    _params["tempId"] = _reinforceTemple.id;
                    _params["inProtected"] = _reinforceTemple.templeState == WorldTemple.TempleState.STATE_PROTECTED;
                    UIManager.OpenFull<TempleTroopsView>(_params);
                    break;
                case "replace_command"://替换指挥官
                    WorldTemple _replaceCommandTemple = elementInfo as WorldTemple;
                    if (_replaceCommandTemple.templeState == WorldTemple.TempleState.STATE_UNOCCUPIED)
                    {
                        //未被占领
                        Tips(MessageKey.WorldScene_militaryTemple, GameTips.TIPSICON.ALERT);
                    }
                    else
                    {
                        if (!_isFaraway() && TroopsCommon.Inst.CheckTroopsQueue())
                        {
                            _params["targetMapType"] = MAP_TYPE.TEMPLE;
                            _params["task"] = MarchTroopReq.TroopTask.TASK_REPLACE_COMMANDER;
                            _params["militaryAct"] = _checkMilitaryAct(MarchTroopReq.TroopTask.TASK_REPLACE_COMMANDER);
                            UIManager.OpenFull<MarchView>(_params);
                        }
                    }
                    break;
                case "eradicate":
                    // Without the checked union privilege, a privilege error is reported and no
                    // command is sent.
                    if (!UnionCommon.Inst.CheckPrivilege(Config.Inst.UnionPrivilegeIds.ResearchUnionTechnologyId, true))
                    {
                        ReportNetError(RetCode.UNION_INSUFFICIENT_PRIVILEGE);
                        break;
                    }

                    // Eradicate uses its own parameter set, so targetXy and kingdom are not sent
                    // with the remove command.
                    Params _eradicateParams = new Params();
                    WorldMine _ownerMine = elementInfo as WorldMine;
                    _eradicateParams["mineId"] = _ownerMine.id;
                    int _goodsCount = UICommon.Inst.GetGoodsOwnCount(Config.Inst.GoodsIds.UnionShovelId);
                    // With no shovel owned, the command asks to buy and use one at the shop price;
                    // with no shop entry either, it is sent with only the mine id.
                    if (_goodsCount < 1)
                    {
                        Shop _shopItem = BagCommon.Inst.GetAnyShopItemByGid(Config.Inst.GoodsIds.UnionShovelId);
                        if (_shopItem != null)
                        {
                            _eradicateParams["buyAndUse"] = true;
                            _eradicateParams["needDiamond"] = _shopItem.Price;
                        }
                    }
                    SendCommand(CommandType.REMOVE_MINE, _eradicateParams);
                    break;

            }
        }

        /// <summary>
        /// Works out whether the chosen task against the current element counts as a military act,
        /// which is passed to the march, scout and rally windows as militaryAct. Most kinds set the
        /// flag directly; mines, treasures and occupying troops set _targetUid, and the shared
        /// check at the end then decides by union.
        /// </summary>
        private bool _checkMilitaryAct(MarchTroopReq.TroopTask task)
        {
            bool _militaryAct = false;
            int _targetUid = 0;
            int _targetUnion = 0;
            int _selfUnionId = Data.Inst.User.unionId;
            if (elementInfo is WorldCastle)
            {
                WorldCastle _worldCastle = elementInfo as WorldCastle;
                int _unionId = _worldCastle.unionId;
                if (task == MarchTroopReq.TroopTask.TASK_SCOUT || task == MarchTroopReq.TroopTask.TASK_ATTACK_CITY)
                {
                    // True unless both sides share the same non-zero union: self 0 and target 0
                    // gives true, self 7 and target 3 gives true, self 7 and target 7 gives false.
                    if ((_selfUnionId == 0 && _unionId == 0) || (_selfUnionId != _unionId))
                    {
                        _militaryAct = true;
                    }
                }
                else if (task == MarchTroopReq.TroopTask.TASK_REINFORCE)
                {
                    // Reinforcing counts only for a castle in the player's own non-zero union.
                    if (_selfUnionId > 0 && _selfUnionId == _unionId)
                    {
                        _militaryAct = true;
                    }
                }
                else if (task == MarchTroopReq.TroopTask.TASK_RALLY)
                {
                    // A rally counts when the player has a union and the castle is unionless or in
                    // another union.
                    if (_selfUnionId > 0)
                    {
                        if (_unionId > 0 && _unionId != _selfUnionId)
                        {
                            _militaryAct = true;
                        }
                        else if (_unionId == 0)
                        {
                            _militaryAct = true;
                        }
                    }
                }
            }
            else if (elementInfo is WorldMine)
            {
                WorldMine _worldMine = elementInfo as WorldMine;
                _targetUnion = _worldMine.unionId;
                // Scouting a mine that has a collector, or any collect task, marks a target only
                // when someone is collecting; the value 1 only serves as a flag for the check at
                // the end.
                if ((task == MarchTroopReq.TroopTask.TASK_SCOUT && _worldMine.collectingUid > 0) || task == MarchTroopReq.TroopTask.TASK_COLLECT)
                {
                    if (_worldMine.collectingUid > 0)
                    {
                        _targetUid = 1;
                    }
                }
            }
            else if (elementInfo is WorldTreasure)
            {
                WorldTreasure _worldTreasure = elementInfo as WorldTreasure;
                _targetUnion = _worldTreasure.unionId;
                if ((task == MarchTroopReq.TroopTask.TASK_SCOUT && _worldTreasure.diggingUid > 0) || task == MarchTroopReq.TroopTask.TASK_DIGG)
                {
                    if (_worldTreasure.diggingUid > 0)
                    {
                        _targetUid = 1;
                    }
                    else if (_worldTreasure.uid != Data.Inst.User.uid)
                    {
                        // A treasure with no digger that the player does not own counts as
                        // military for a dig or scout task.
                        _militaryAct = true;
                    }
                }
            }
            else if (elementInfo is WorldOccupyTroop)
            {
                WorldOccupyTroop _worldOccupyTroop = elementInfo as WorldOccupyTroop;
                // Occupying troops always pass their troop id as the target marker, so the union
                // check at the end decides for them.
                _targetUid = _worldOccupyTroop.id;
                _targetUnion = _worldOccupyTroop.unionId;
            }
            else if (elementInfo is WorldUnionCastle)
            {
                WorldUnionCastle _worldUnionCastle = elementInfo as WorldUnionCastle;
                int _unionId = _worldUnionCastle.unionId;
                int _occupyUnionId = _worldUnionCastle.occupyUnionId;
                // When the player's union is the occupier, the act is military only if the castle
                // belongs to another union; otherwise occupy and scout count, and rally counts
                // only when the player has a union.
                if (_selfUnionId == _occupyUnionId)
                {
                    if (_unionId != _selfUnionId)
                        _militaryAct = true;
                }
                else if (task == MarchTroopReq.TroopTask.TASK_OCCUPY_UNION_CASTLE || task == MarchTroopReq.TroopTask.TASK_SCOUT || (task == MarchTroopReq.TroopTask.TASK_RALLY && _selfUnionId > 0))
                {
                    _militaryAct = true;
                }
            }
            else if (elementInfo is WorldTemple)
            {
                // Every task against a temple is a military act.
                _militaryAct = true;
            }
            // The union check from the castle case again: any marked target not in the player's
            // own non-zero union counts as military.
            if (_targetUid > 0)
            {
                if ((_selfUnionId == 0 && _targetUnion == 0) || (_selfUnionId != _targetUnion))
                {
                    _militaryAct = true;
                }
            }
            return _militaryAct;
        }

        private void LoadUserReinforceToMarch(int targetUid, Params _params)
        {
            // Asks the server for the target player's info with the reinforce flag; the MarchView
            // opens from the response callback, after the menu has closed, and fills the _params
            // passed in.
            LoadUserInfoReq _loadUserInfoReq = new LoadUserInfoReq()
            {
                searchUid = targetUid,
                reinforce = true
            };
            HandleProcess((short)MsgId.ID_LOAD_USER_INFO,
                    ProtoUtils.ToArray(_loadUserInfoReq),
                    (byte[] pbByteArray) =>
                    {
                        LoadUserInfoResp _imInfoResp = ProtoUtils.ParseFrom<LoadUserInfoResp>(pbByteArray);
                        // A maximum of 0 is reported as the target having no embassy, and a
                        // current amount at or above the maximum as reinforcements full; any
                        // non-success code is reported as it is.
                        if (_imInfoResp.code == RetCode.SUCCESS)
                        {
                            if (_imInfoResp.userInfo.maxReinforce == 0)
                            {
                                UIManager.ReportNetError(RetCode.TARGET_NO_EMBASSY);
                            }
                            else if (_imInfoResp.userInfo.reinforce >= _imInfoResp.userInfo.maxReinforce)
                            {
                                UIManager.ReportNetError(RetCode.REINFORCE_SOLDIERS_FULL);
                            }
                            else
                            {
                                _params["targetMapType"] = MAP_TYPE.CASTLE;
                                _params["targetUser"] = _imInfoResp.userInfo;
                                _params["targetUid"] = _imInfoResp.userInfo.uid;
                                _params["task"] = MarchTroopReq.TroopTask.TASK_REINFORCE;
                                // Room left for soldiers: for example a maximum of 50000 with
                                // 20000 present leaves 30000.
                                _params["leftReinforce"] = _imInfoResp.userInfo.maxReinforce - _imInfoResp.userInfo.reinforce;
                                _params["militaryAct"] = _checkMilitaryAct(MarchTroopReq.TroopTask.TASK_REINFORCE);
                                UIManager.OpenFull<MarchView>(_params);
                            }
                        }
                        else
                        {
                            UIManager.ReportNetError(_imInfoResp.code);
                        }
                    }
                );
        }

        private void LoadUnionCastleReinforceToMarch(WorldUnionCastle unionCastle, Params _params)
        {
            // The soldier limit comes from the union castle level table, where level 1 is index 0;
            // it is read before the request and captured by the callback.
            UnionCastleLevel unionCastleLevel = Config.Inst.UnionCastleLevelList[unionCastle.level - 1];
            int maxReinforce = unionCastleLevel.ReinforceSoldiersNumber;
            LoadUnionCastleReinforceReq _loadReinforceReq = new LoadUnionCastleReinforceReq()
            {
                unionId = unionCastle.unionId
            };
            HandleProcess((short)MsgId.ID_LOAD_UNION_CASTLE_REINFORCE,
                    ProtoUtils.ToArray(_loadReinforceReq),
                    (byte[] pbByteArray) =>
                    {
                        LoadUnionCastleReinforceResp _imInfoResp = ProtoUtils.ParseFrom<LoadUnionCastleReinforceResp>(pbByteArray);
                        if (_imInfoResp.code == RetCode.SUCCESS)
                        {
                            // The player-count limit is checked before the soldier limit, so when
                            // both are reached the user-full error is the one reported.
                            if(_imInfoResp.reinforcePlayers >= Config.Inst.Constants.UnionCastleReinforcePlayers)
                            {
                                UIManager.ReportNetError(RetCode.REINFORCE_USER_FULL);
                            }
                            else if (_imInfoResp.reinforce >= maxReinforce)
                            {
                                UIManager.ReportNetError(RetCode.REINFORCE_SOLDIERS_FULL);
                            }
                            else
                            {
                                _params["targetMapType"] = MAP_TYPE.UNION_CASTLE;
                                _params["task"] = MarchTroopReq.TroopTask.TASK_REINFORCE;
                                // Remaining capacity is the level limit minus the soldiers the
                                // server reports as present.
                                _params["leftReinforce"] = maxReinforce - _imInfoResp.reinforce;
                                _params["militaryAct"] = _checkMilitaryAct(MarchTroopReq.TroopTask.TASK_REINFORCE);
                                UIManager.OpenFull<MarchView>(_params);
                            }
                        }
                        else
                        {
                            UIManager.ReportNetError(_imInfoResp.code);
                        }
                    }
                );
        }

        /// <summary>
        /// Kills the counter tweens on resNumber and the scale tween on the root before base
        /// disposal, so no tween keeps updating disposed components.
        /// </summary>
        public override void Dispose()
        {
            DOTween.Kill(UI.resNumber);
            DOTween.Kill(UI);
             base.Dispose();
        }

        public override void TimeProgress()
        {
        }
    }
}
