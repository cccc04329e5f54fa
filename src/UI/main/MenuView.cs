/*
 * Shows the ring of up to five action icons over a city building and turns a tap on one of them
 * into a view, a server command or a union check. SetData picks the menu list from ViewParam. With
 * a "bid" it builds the static menu for that building type; otherwise it reads buildingId, queueId
 * and buildingState and builds the menu for that building instance. _setMenuData fills slots
 * "menu1" to "menuN", animates them into place, records the instant-finish icon and runs the
 * finger highlight and tip checks. TimeProgress keeps the instant icon's diamond price current,
 * and MenuClick hides the menu before dispatching by menu id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using Object = UnityEngine.Object;
using nornera.proto;
using DG.Tweening;
using config;

namespace UI.main
{
    public class MenuView : BaseViewWorld<UIMenu>
    {
        /// <summary>
        /// Number of icon slots in the layout, named "menu1" to "menu5". When the slots are filled,
        /// a longer menu list is cut at this count.
        /// </summary>
        private const int MAX_MENU_NUMBER = 5;

        /// <summary>
        /// Id of the building instance the menu belongs to. InitNormal sets it from ViewParam and
        /// InitStatic sets it to 0. MenuClick passes it to every opened view as "buildingId", and
        /// _highLight and TimeProgress look the building up by it.
        /// </summary>
        private int buildingId;

        /// <summary>
        /// Building type id. A static menu takes it from ViewParam; InitNormal looks it up from
        /// buildingId. TimeProgress compares it with config building ids, and the camera focus in
        /// MenuClick passes it along.
        /// </summary>
        private string bid = null;
        /// <summary>
        /// Id of the running queue item (research, heal, forge or recruit). The accelerate, instant
        /// and help actions send it when buildingState is QUEUE; for UPGRADING they send buildingId
        /// instead.
        /// </summary>
        private int queueId = 0;

        private BuildingState buildingState = BuildingState.NONE;
        /// <summary>
        /// Icon of the instant-finish menu when that id is in the list, else null. TimeProgress
        /// only refreshes a price while this is set.
        /// </summary>
        private UIMenuIcon diamondMenu = null;

        /// <summary>
        /// Pointer created on first use by CheckFingerPoint and added to this menu. After that it
        /// is reused and only its visibility and position change.
        /// </summary>
        private UI.components.UIFinger uiFinger = null;

        /// <summary>
        /// Menu ids in slot order, as returned by MainCommon. Index k is shown in slot "menu(k+1)",
        /// and ObjectForGuide relies on the same mapping.
        /// </summary>
        private List<string> menuData;

        public MenuView()
        {

        }
        protected override UIMenu InitUI()
        {
            return UIMenu.CreateInstance();
        }

        /// <summary>
        /// Count of menu entries last shown. It is set only when the count fits the 1 to 5 layout
        /// pages.
        /// </summary>
        public int Number { get; private set; }
        public string GOName { get; set; }

        /// <summary>
        /// Exposes the world position held by the base view. MenuClick focuses the camera on it for
        /// the detail and upgrade actions.
        /// </summary>
        public Vector3 WorldPosition
        {
            get
            {
                return _worldPosition;
            }
        }

        protected override void BeforeData()
        {
        }
        /// <summary>
        /// An empty "bid" means the menu was opened for a concrete building, so the instance path
        /// is taken. Otherwise the menu is built from the building type alone.
        /// </summary>
        protected override void SetData()
        {
            bid = ViewParam.GetString("bid");
            if (string.IsNullOrEmpty(bid))
            {
                InitNormal();
            }
            else
            {
                InitStatic();

            }

        }

        /// <summary>
        /// Returns the icon in slots 1 to 5 whose menuId matches the argument, or null when none
        /// does.
        /// </summary>
        UIMenuIcon FineMenuIconByMenuId(string menuId)
        {
            for (int i = 1; i <= 5; i++)
            {
                var childMenuIcon = UI.GetChild("menu" + i) as UIMenuIcon;
                if (menuId == childMenuIcon.menuId)
                {
                    return childMenuIcon;
                }
            }
            return null;
        }

        void InitNormal()
        {
            buildingId = ViewParam.GetInt("buildingId");
            queueId = ViewParam.GetInt("queueId");
            // buildingState is passed boxed in ViewParam and is cast back to the enum here.
            // TimeProgress, accelerate, instant and help all branch on it.
            buildingState = (BuildingState)ViewParam.GetObject("buildingState");

            // bid is taken from the live building so that type checks work later. If the building
            // is missing, bid stays null and none of the bid comparisons in TimeProgress match.
            nornera.proto.Building sBuilding = data.Data.Inst.BuildingById(buildingId);
            if (sBuilding != null)
            {
                bid = sBuilding.bid;
            }

            menuData = MainCommon.Inst.CheckNormalMenu(buildingId, buildingState);
            _setMenuData();
        }

        void InitStatic()
        {
            // Resetting these means TimeProgress, which acts only on UPGRADING or QUEUE, does
            // nothing for a static menu, and MenuClick sends buildingId 0.
            buildingId = 0;
            queueId = 0;
            buildingState = BuildingState.NONE;

            menuData = MainCommon.Inst.CheckStaticMenu(bid);
            _setMenuData();
        }
        void _setMenuData()
        {
            // Cleared first, so a list without the instant id leaves TimeProgress idle.
            diamondMenu = null;
            if (menuData == null) return;

            // The controller page picks the layout for the count: 3 entries select page 2. A count
            // outside 1 to 5 is only logged; the page from before stays, Number is not updated,
            // and the loop below still stops at five slots.
            if (menuData.Count >= 1 && menuData.Count <= 5)
            {
                UI.number.selectedIndex = menuData.Count - 1;
                Number = menuData.Count;
            }
            else
            {
                LogUtils.E("menu number error:" + menuData.Count);
            }

            // totalMenuTweenComplete is declared in the for initializer, so it is one variable
            // shared by every completion callback below. Each finished tween adds one, and the one
            // that brings it to menuData.Count triggers the guide check once, then resets the
            // counter.
            for (int i = 1, loop = 0, totalMenuTweenComplete = 0; loop < MAX_MENU_NUMBER && menuData.Count > loop; loop++, i++)
            {
                string menuId = menuData[loop];
                var childMenuIcon = UI.GetChild("menu" + i) as UIMenuIcon;
                childMenuIcon.InitWithMenu(menuId);
                // y keeps the layout position the tween returns the icon to.
                var y = childMenuIcon.y;
                // Each icon starts above its slot by 50 - 5*i pixels, from 45 for slot 1 down to
                // 25 for slot 5. It then tweens back down to the saved y.
                childMenuIcon.y -= 50 - 5 * i;
                if (i == 1)
                {
                    // The second argument is Mathf.Max(0, 0.2 - 0.05*i): 0.15 for slot 1, 0.1 for
                    // slot 2, 0.05 for slot 3 and 0 from slot 4 on. Later slots therefore get
                    // shorter values.
                    childMenuIcon.DoTweenMove(new Vector2(childMenuIcon.x, y), Mathf.Max(0, 0.2f - 0.05f * i)).SetEase(Ease.InOutBounce).OnComplete(() =>
                    {
                        totalMenuTweenComplete++;
                        if (totalMenuTweenComplete >= menuData.Count)
                        {
                            Guide.Inst.CheckOpenMenu(this);
                            totalMenuTweenComplete = 0;
                        }
                    });
                }
                else
                {
                    childMenuIcon.DoTweenMove(new Vector2(childMenuIcon.x, y), Mathf.Max(0, 0.2f - 0.05f * i)).SetEase(Ease.InOutBounce).OnComplete(() =>
                    {
                        totalMenuTweenComplete++;
                        if (totalMenuTweenComplete >= menuData.Count)
                        {
                            Guide.Inst.CheckOpenMenu(this);
                            totalMenuTweenComplete = 0;
                        }
                    });
                }
                // Remember the instant icon so TimeProgress can refresh its price each tick.
                if (menuId == config.Config.Inst.MenuIds.InstantId) diamondMenu = childMenuIcon;
                // menuId is declared inside the loop body, so each click handler keeps its own
                // slot's id. Set replaces any handler left from an earlier fill of the same slot.
                childMenuIcon.onClick.Set((context) =>
                {
                    // A tap that MultiTouchCheck flags is ignored and the menu stays open.
                    if (UICommon.Inst.MultiTouchCheck(context.inputEvent)) return;
                    MenuClick(menuId);
                });
            }

            // The highlight and tip checks run after the slots are filled, because both read the
            // icons' menuIds and the current layout page.
            _highLight();

            _checkMenuTip();
        }

        /// <summary>
        /// For the guide system, returns the slot holding the given menu id by mapping list index k
        /// to "menu(k+1)". Returns null when the id is not in the current list.
        /// </summary>
        public override GObject ObjectForGuide(string id)
        {
            int index = 0;
            bool loop = false;
            for (; index < menuData.Count; index++)
            {
                if (menuData[index] == id)
                {
                    loop = true;
                    break;
                }
            }

            return loop ? UI.GetChild("menu" + (index + 1)) : null;
        }

        /// <summary>
        /// Kills any DOTween tweens targeting the slot icons before the base disposal. The null
        /// check skips indexes that have no matching child.
        /// </summary>
        public override void Dispose()
        {
            for (int i = 0; i <= MAX_MENU_NUMBER; i++)
            {
                var childMenuIcon = UI.GetChild("menu" + i) as UIMenuIcon;
                if (childMenuIcon != null)
                {
                    DOTween.Kill(childMenuIcon);
                }
            }

            base.Dispose();
        }

        /// <summary>
        /// Puts an upgrade tip icon on the "storage" slot when at least one owned armor can be
        /// upgraded. The loop covers 1 to selectedIndex + 1, which is the number of slots on the
        /// current layout page.
        /// </summary>
        void _checkMenuTip()
        {
            for (int i = 1; i <= UI.number.selectedIndex + 1; i++)
            {
                var childMenuIcon = UI.GetChild("menu" + i) as UIMenuIcon;
                if (childMenuIcon.menuId == "storage")
                {
                    bool state = false;
                    foreach (nornera.proto.Armor armor in data.Data.Inst.Armors)
                    {
                        if (BlacksmithCommon.Inst.ArmorIsCanUpgrade(armor.aid))
                        {
                            state = true;
                            break;
                        }
                    }

                    if (state) childMenuIcon.SetTipIcon(UIUitls.IconPath("Upgrades", "upgrade"));
                }
            }
        }

        /// <summary>
        /// Reads the context a previous screen left in LocalCache (a type and an optional value)
        /// and points the finger at the menu entry that serves it, but only when this menu belongs
        /// to the matching building. It returns early when there is no context or when buildingId
        /// has no live building, as for a static menu with buildingId 0.
        /// </summary>
        void _highLight()
        {
            // find finger type
            Params param = data.LocalCache.Inst.UIContextParams;
            if (param == null) return;

            nornera.proto.Building building = data.Data.Inst.Buildings.Find(obj =>
            {
                return obj.id == buildingId;
            });

            if (building == null) return;

            quest.ContextType type = (quest.ContextType)param.GetObject("type");
            quest.ContextValue value = (quest.ContextValue)param.GetObject("value");
            // Set only when a train context matched the barracks. In that case the context is kept
            // in the cache instead of being cleared at the end.
            bool show_train = false;

            if (type == quest.ContextType.UPGRADE_TECHNIC)
            {
                // enter into academy
                if (building.bid == config.Config.Inst.BuildingIds.AcademyId)
                {
                    CheckFingerPoint("research");
                }
            }
            else if (type == quest.ContextType.UPGRADE_BUILDING)
            {
                // With a value, only the building whose bid equals value.Id gets the finger. With
                // no value, the upgrade entry of whatever building this menu belongs to is pointed
                // at.
                if (value != null)
                {
                    if (building.bid == value.Id)
                    {
                        CheckFingerPoint(config.Config.Inst.MenuIds.UpgradeId);
                    }
                }
                else
                {
                    CheckFingerPoint(config.Config.Inst.MenuIds.UpgradeId);
                }
            }
            else if (type == quest.ContextType.TRAIN_SOLDIER)
            {
                // enter into barracks
                if (building.bid == config.Config.Inst.BuildingIds.BarracksId)
                {
                    CheckFingerPoint("train");
                    show_train = true;
                }
            }
            else if (type == quest.ContextType.FORMATION_SET)
            {
                if (building.bid == config.Config.Inst.BuildingIds.MassId)
                {
                    CheckFingerPoint(config.Config.Inst.MenuIds.FormationId);
                }
            }
            else if (type == quest.ContextType.APPOINT_HERO)
            {
                if (building.bid == config.Config.Inst.BuildingIds.CastleId)
                {
                    CheckFingerPoint(config.Config.Inst.MenuIds.AppointId);
                }
            }
            else if (type == quest.ContextType.HEALING)
            {
                // enter into hospital
                if (building.bid == config.Config.Inst.BuildingIds.HospitalId)
                {
                    CheckFingerPoint("heal");
                }
            }
            else if (type == quest.ContextType.FUSE_OR_DIGG_TREASURE)
            {
                // enter into warehouse
                if (building.bid == config.Config.Inst.BuildingIds.WarehouseId)
                {
                    CheckFingerPoint("treasure");
                }
            }
            else if (type == quest.ContextType.TRANSPORT)
            {
                // enter into embassy
                if (building.bid == config.Config.Inst.BuildingIds.EmbassyId)
                {
                    CheckFingerPoint("supply");
                }
            }
            else if (type == quest.ContextType.FORGE_ARMOR)
            {
                // enter into blacksmith
                if (building.bid == config.Config.Inst.BuildingIds.BlacksmithId)
                {
                    CheckFingerPoint("forge");
                }
            }
            else if (type == quest.ContextType.UPGRADE_ARMOR_OR_FUSE_GEM)
            {
                if (building.bid == config.Config.Inst.BuildingIds.BlacksmithId)
                {
                    CheckFingerPoint("storage");
                }
            }

            // Every other case clears the context, whether or not a finger was shown, so the
            // context affects only one menu opening.
            if (!show_train) data.LocalCache.Inst.ClearUIContextParams();
        }

        /// <summary>
        /// Hides any finger, then places it at the centre of the first visible slot whose menuId
        /// matches. An empty id or no match leaves the finger hidden. The finger is a child of this
        /// menu, so its position uses the menu's local coordinates.
        /// </summary>
        public void CheckFingerPoint(string pointMenuId)
        {
            HideFinger();
            if (!string.IsNullOrEmpty(pointMenuId))
            {
                for (int i = 1; i <= UI.number.selectedIndex + 1; i++)
                {
                    var childMenuIcon = UI.GetChild("menu" + i) as UIMenuIcon;
                    if (childMenuIcon != null && childMenuIcon.menuId.Equals(pointMenuId))
                    {
                        if (uiFinger == null)
                        {
                            uiFinger = global::UI.components.UIFinger.CreateInstance();
                            UI.AddChild(uiFinger);
                        }
                        uiFinger.position = new Vector2(childMenuIcon.x + childMenuIcon.width / 2, childMenuIcon.y + childMenuIcon.height / 2);
                        uiFinger.visible = true;
                        break;
                    }
                }
            }
        }

        public void HideFinger()
        {
            if (uiFinger != null) uiFinger.visible = false;
        }
        /// <summary>
        /// Runs on each time tick. Only while the menu is visible and shows an instant entry, it
        /// prices the remaining time (stateEndTime minus GameUtils.NowUTC()) through the buff
        /// classes and shows the diamond cost. The cost is clamped at 0 once the end time has
        /// passed.
        /// </summary>
        public override void TimeProgress()
        {
            if (UI.visible && diamondMenu != null)
            {
                int now = GameUtils.NowUTC();
                if (buildingState == BuildingState.UPGRADING)
                {
                    nornera.proto.Building building = data.Data.Inst.BuildingById(buildingId);
                    if (building != null)
                    {
                        int diamond = buff.BuildingBuff.Inst.BuildingTimeDiamond(building.stateEndTime - now);
                        if (diamond < 0) diamond = 0;
                        diamondMenu.RefreshNumber(diamond);
                    }
                }
                else if (buildingState == BuildingState.QUEUE)
                {
                    // For a QUEUE state the cost follows the building type: the barracks' recruit,
                    // the first heal entry, the first armor being forged, or the first technology
                    // being upgraded. Any other building, or no matching entry, shows 0.
                    int diamond = 0;
                    if (bid == config.Config.Inst.BuildingIds.BarracksId)
                    {
                        SoldierRecruit recruit = data.Data.Inst.SoldierRecruitByBuildingId(buildingId);
                        if (recruit != null)
                        {
                            diamond = buff.MilitaryBuff.Inst.RecruitTimeDiamond(recruit.stateEndTime - now);
                        }
                    }
                    else if (bid == config.Config.Inst.BuildingIds.HospitalId)
                    {
                        if (data.Data.Inst.SoldierHeals.Count > 0)
                        {
                            SoldierHeal healing = data.Data.Inst.SoldierHeals[0];
                            diamond = buff.MilitaryBuff.Inst.HealTimeDiamond(healing.stateEndTime - now);
                        }
                    }
                    else if (bid == config.Config.Inst.BuildingIds.BlacksmithId)
                    {
                        foreach (nornera.proto.Armor armor in data.Data.Inst.Armors)
                        {
                            if (armor.state == nornera.proto.Armor.ArmorState.STATE_FORGING)
                            {
                                diamond = buff.MilitaryBuff.Inst.ForgeTimeDiamond(armor.stateEndTime - now);
                                break;
                            }
                        }
                    }
                    else if (bid == config.Config.Inst.BuildingIds.AcademyId)
                    {
                        foreach (nornera.proto.Technology technology in data.Data.Inst.Technologys)
                        {
                            if (technology.state == nornera.proto.Technology.TechnologyState.STATE_UPGRADING)
                            {
                                diamond = buff.TechnologyBuff.Inst.TechnologyTimeDiamond(technology.stateEndTime - now);
                                break;
                            }
                        }
                    }
                    if (diamond < 0) diamond = 0;
                    diamondMenu.RefreshNumber(diamond);
                }
            }
        }


        /// <summary>
        /// Returns true when the user belongs to a union (unionId above 0). Otherwise it opens the
        /// union join view and returns false, so the caller skips its own view.
        /// </summary>
        bool _checkUnion()
        {
            if (data.Data.Inst.User.unionId > 0) return true;
            UIManager.OpenFull<UI.union.UnionJoinView>();
            return false;
        }
        #region ---------- menu action
        /// <summary>
        /// Every action gets buildingId in initParams. The menu is hidden and the building name
        /// removed before the switch, and the finger is hidden after it, so every branch leaves the
        /// menu closed. An id with no case only closes the menu.
        /// </summary>
        void MenuClick(string menuId)
        {
            Params initParams = new Params();
            initParams.Add("buildingId", buildingId);

            // manual hide menu
            UI.visible = false;
            var citySceneLogic = ObjectUtils.CitySceneLogic();
            if (citySceneLogic != null)
            {
                citySceneLogic.HideBuildingName();
            }
            #region -----
            switch (menuId)
            {
                case "detail":
                    UIManager.OpenFull<building.BuildLevelDetailView>(initParams);
                    ObjectUtils.CameraControl().FocusCamera(_worldPosition, bid);
                    break;

                // For UPGRADING the building itself is the queue, so buildingId is sent as
                // queueId. For QUEUE the stored queueId goes to the speed-up view chosen by
                // building type. Other types open nothing.
                case "accelerate":
                    {
                        Params builcingParam = new Params();
                        nornera.proto.Building queueBuilding = data.Data.Inst.BuildingById(buildingId);
                        string buildingBid = queueBuilding.bid;
                        if (buildingState == BuildingState.UPGRADING)
                        {
                            builcingParam["queueId"] = buildingId;
                            UIManager.OpenFull<building.BuildSpeedView>(builcingParam);
                        }
                        else if (buildingState == BuildingState.QUEUE)
                        {
                            builcingParam["queueId"] = queueId;
                            if (buildingBid == config.Config.Inst.BuildingIds.AcademyId)
                            {
                                UIManager.OpenFull<technology.ResearchSpeedView>(builcingParam);
                            }
                            else if (buildingBid == config.Config.Inst.BuildingIds.HospitalId)
                            {
                                UIManager.OpenFull<hospital.HealSpeedView>(builcingParam);
                            }
                            else if (buildingBid == config.Config.Inst.BuildingIds.BlacksmithId)
                            {
                                UIManager.OpenFull<blacksmith.ForgeSpeedView>(builcingParam);
                            }
                            else if (buildingBid == config.Config.Inst.BuildingIds.BarracksId)
                            {
                                UIManager.OpenFull<military.TrainSpeedView>(builcingParam);
                            }
                        }
                    }
                    break;

                // Finishes the work at once. UPGRADING sends UPGRADE_COMPLETE with buildingId.
                // QUEUE sends the complete command for the building type, with queueId under the
                // matching key: technologyId, healId, armorId or recruitId.
                case "instant":
                    {
                        nornera.proto.Building queueBuilding = data.Data.Inst.BuildingById(buildingId);
                        string buildingBid = queueBuilding.bid;
                        if (buildingState == BuildingState.UPGRADING)
                        {
                            SendCommand(CommandType.UPGRADE_COMPLETE, initParams);
                        }
                        else if (buildingState == BuildingState.QUEUE)
                        {
                            if (buildingBid == config.Config.Inst.BuildingIds.AcademyId)
                            {
                                initParams["technologyId"] = queueId;
                                SendCommand(CommandType.COMPLETE_TECHNOLOGY, initParams);
                            }
                            else if (buildingBid ==
                                     config.Config.Inst.BuildingIds.HospitalId)
                            {
                                initParams["healId"] = queueId;
                                SendCommand(CommandType.COMPLETE_HEAL_SOLDIER, initParams);
                            }
                            else if (buildingBid ==
                                     config.Config.Inst.BuildingIds.BlacksmithId)
                            {
                                initParams["armorId"] = queueId;
                                SendCommand(CommandType.COMPLETE_FORGE_ARMOR, initParams);
                            }
                            else if (buildingBid ==
                                     config.Config.Inst.BuildingIds.BarracksId)
                            {
                                initParams["recruitId"] = queueId;
                                SendCommand(CommandType.COMPLETE_RECRUIT, initParams);
                            }
                        }
                    }
                    break;

                // 升级建筑按钮
                case "upgrade":
                    // The "type" entry tells the upgrade view which mode to open in; forge and
                    // storage below set their own values the same way.
                    initParams["type"] = "upgrade";
                    UIManager.OpenFull<building.BuildUpgradeView>(initParams);
                    ObjectUtils.CameraControl().FocusCamera(_worldPosition, bid);
                    break;
                // 兵营 征兵
                case "train":
                    UIManager.OpenFull<military.BarracksView>(initParams);
                    break;
                //-------------城堡--------------------
                // 城堡，安全选项
                case "outline":
                    UIManager.OpenFull<castle.CastleOutlineView>(initParams);
                    break;
                // 城堡，武将任命
                case "appoint":
                    UIManager.OpenFull<castle.AppointOfficerView>(initParams);
                    break;
                // 城堡，武将洗面
                case "appearance":
                    UIManager.OpenFull<castle.AppearanceView>(initParams);
                    break;
                // 学院，科技研究
                case "research":
                    UIManager.OpenFull<technology.TechnologyView>();
                    break;
                case "collect":
                    SendCommand(CommandType.GET_RESOURCE_PRODUCE, initParams);
                    break;
                case "forge":
                    initParams["type"] = "forge";
                    UIManager.OpenFull<blacksmith.ForgeView>(initParams);
                    break;
                case "storage":
                    initParams["type"] = "armor";
                    UIManager.OpenFull<blacksmith.StoreroomView>(initParams);
                    break;
                case "heal":
                    UIManager.OpenFull<hospital.HealView>(initParams);
                    break;
                case "treasure":
                    UIManager.OpenFull<warehouse.TreasureView>(initParams);
                    break;
                case "defence":
                    UIManager.OpenFull<wall.WallDefenceView>(initParams);
                    break;
                case "prisoner":
                    UIManager.OpenFull<prison.PrisonerView>(initParams);
                    break;
                case "boost":
                    UIManager.OpenFull<altar.AltarBoostView>(initParams);
                    break;
                case "epitaph":
                    UIManager.OpenWindow<altar.EpitaphView>(initParams);
                    break;
                // 龙穴，训龙
                case "train_dragon":
                    UIManager.OpenFull<dragoncave.DragonView>(initParams);
                    break;
                case "largess":
                    UIManager.OpenFull<dragoncave.PayTributeView>(initParams);
                    break;
                case "garrison":
                    UIManager.OpenFull<dragoncave.DragonAppointView>(initParams);
                    break;
                case "auras":
                    UIManager.OpenFull<dragoncave.AurasView>(initParams);
                    break;
                // 瞭望塔 警报
                case "alert":
                    UIManager.OpenFull<watchtower.EnemyAlertView>(initParams);
                    break;
                // 大使馆，召唤驻军
                case "reinforce":
                    // Embassy and rally actions need a union. Without one, _checkUnion opens the
                    // join view instead.
                    if (_checkUnion())
                        UIManager.OpenFull<embassy.EmbassyView>(initParams);
                    break;
                // 大使馆，运送
                case "supply":
                    if (_checkUnion())
                        UIManager.OpenFull<embassy.SupplyView>(initParams);
                    break;
                case "rally":
                    if (_checkUnion())
                        UIManager.OpenFull<mass.MassView>(initParams);
                    break;
                case "formation":
                    UIManager.OpenFull<mass.BattalionSaverView>(initParams);
                    break;
                // 求助
                case "help":
                    // A help request names the building queue type for an upgrade and the
                    // technology queue type for any QUEUE state. With neither state, the request
                    // carries no queue fields.
                    if (_checkUnion())
                    {
                        Params askHelpParams = new Params();
                        if (buildingState == BuildingState.UPGRADING)
                        {
                            askHelpParams["queueType"] = AskUnionHelpReq.QueueType.QUEUE_TYPE_BUILDING;
                            askHelpParams["queueId"] = buildingId;
                        }
                        else if (buildingState == BuildingState.QUEUE)
                        {
                            askHelpParams["queueType"] = AskUnionHelpReq.QueueType.QUEUE_TYPE_TECHNOLOGY;
                            askHelpParams["queueId"] = queueId;
                        }
                        SendCommand(CommandType.ASK_UNION_HELP, askHelpParams);
                    }
                    break;
                // 签到
                case "sign":
                    UIManager.OpenFull<activity.DailyRewardView>();
                    break;
                // 转盘抽奖
                case "lucky":
                    UIManager.OpenFull<activity.LuckyWheelView>();
                    break;
                // 月卡
                case "subscription":
                    // With no month-card days left, the shop opens on the first purchase in the
                    // month-card group, or with an empty purchaseKey when that group is missing or
                    // empty. Otherwise the month card view opens.
                    if (data.Data.Inst.UserPersonalData.monthCardLeftDays <= 0)
                    {
                        string monthCardKey = string.Empty;
                        ConfigList<config.Purchase> monthCardHash;
                        if (config.Config.Inst.PurchaseHashList.ListDict.TryGetValue(config.Config.Inst.PurchaseGroupIds.MonthCardId, out monthCardHash)
                            && monthCardHash != null && monthCardHash.Array.Count > 0)
                        {
                            var temp_list = monthCardHash.Array;
                            monthCardKey = temp_list[0].PurchaseKey;
                        }
                        Params param = new Params();
                        param.Add("purchaseKey", monthCardKey);
                        UIManager.OpenFull<shop.ShopView>(param);
                    }
                    else
                    {
                        UIManager.OpenFull<shop.MonthCardView>();
                    }
                    break;

            }

            #endregion
            HideFinger();
        }
        #endregion
    }
}
