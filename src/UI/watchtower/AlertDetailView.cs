/*
 * Shows the details of one incoming watchtower alert. BeforeData reads the tower level and the
 * alert from the view params, builds the level-threshold table and subscribes to alert changes.
 * SetData sends a detail request for the alert's troop id. SetAlert takes the detail response,
 * fills the header and hands off by alert type to a per-type builder. The attack builder reveals
 * soldiers, hero, dragon and buffs only once the tower level reaches each one's threshold.
 * TimeProgress drives the marching bar on every tick, and the view closes itself when the alert
 * disappears or the march is over.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using FairyGUI;
using UI;


using nornera;

using config;
using nornera.proto;
using UI.components;
using UI.main;
using UI.role;
using UnityEngine;

namespace UI.watchtower
{
    public class AlertDetailView : BaseView<UIAlertDetail>
    {
        /// <summary>
        /// Maps each revealable detail to the minimum watchtower level at which it is shown; every
        /// comparison against watchTowerLevel in this view reads it.
        /// </summary>
        public static Dictionary<Unlock,int> unlockDic;
        /// <summary>
        /// Copied from the alert info in BeforeData and sent as the detail request key; it stays 0
        /// when no alert info was passed.
        /// </summary>
        private int _troopId;
        private AlertInfo _alertInfo;
        private int watchTowerLevel;
        /// <summary>
        /// Last applied detail response; the click handlers test it for null, so clicks before
        /// SetAlert has run do nothing.
        /// </summary>
        private GetAlertDetailResp _response;
        public AlertDetailView()
        {
        }
        protected override UIAlertDetail InitUI()
        {
            return UIAlertDetail.CreateInstance();
        }

        protected override void Handle()
        {
            // Opens the city buff view with the anti-scout boost preselected.
            UI.attackButton.onClick.Set(() =>
            {
                var param = new Params
                {
                    {"buff", Config.Inst.CityBoostIds.AntiScoutId}
                };
                UIManager.OpenFull<CityBuffView>(param);
            });
            UI.locationLabel.onClick.Set(() =>
            {
                // Jumping needs the response's XY, so the label is inert until details arrive.
                if (_response == null) return;
                UICommon.Inst.GotoMap(_response.XY, data.Data.Inst.City.kingdom, false, false);
            });
            UI.enemyIcon.onClick.Set(() =>
            {
                // Only identified enemies (uid above 0) have a role page to open.
                if (_response != null && _response.uid > 0)
                {
                    var param = new Params
                    {
                        {"roleUid", _response.uid},
                    };
                    UIManager.OpenFull<UI.role.RoleInfoView>(param);
                }
                
            });
            UI.targetPos.onClick.Set((EventContext context) =>
            {
                // Stops the click from bubbling to parent handlers, then closes every view before
                // moving the world camera to the troop, so the map is not hidden behind windows.
                context.StopPropagation();
                if (_alertInfo != null && _response != null)
                {
                    UIManager.CloseAll();
                    WorldCommon.Inst.JumpToOtherTroops(_alertInfo,_response);
                }
                
            });
            UI.shareButton.onClick.Set(() =>
            {
                // Shares the player's own city as a reinforcement request; the union tag is empty
                // when the player has no union.
                var locationMessage = new LocationMessage
                {
                    kingdom = data.Data.Inst.City.kingdom,
                    xy = data.Data.Inst.City.xy,
                    mapType = MapType.MAP_TYPE_CASTLE,
                    targetName = data.Data.Inst.User.name,
                    targetTag = data.Data.Inst.Union != null  ? data.Data.Inst.Union.tag :string.Empty,
                };
               
                var param = new Params
                {
                    { "shareType", ChatType.REINFORCE },
                    { "locationMessage", locationMessage },
                };
                UIManager.OpenWindow<CommonShareView>(param);
            });
        }

        protected override void BeforeData()
        {
            UI.backImg.icon = UIUitls.LoadJpg("img_enemyAlert");
            // Rebuilt on every open. Example: at tower level 20 the NONE to DRAGON entries pass,
            // but DRAGON_DETAIL (21) and BUFF (24) do not, so the dragon shows only as present and
            // buffs stay hidden.
            unlockDic = new Dictionary<Unlock, int>
            {
                {Unlock.NONE, 1},
                {Unlock.SOLDIER, 5},
                {Unlock.TROOP_TIME, 7},
                {Unlock.HERO, 11},
                {Unlock.DRAGON, 19},
                {Unlock.DRAGON_DETAIL, 21},
                {Unlock.BUFF, 24},
            };
            watchTowerLevel = ViewParam.GetInt("level");
            _alertInfo = ViewParam.GetObject("alertInfo") as AlertInfo;
            if (_alertInfo != null)
            {
                _troopId = _alertInfo.troopId;
            }
            // The high-level tip stays visible while buffs are still locked, that is, at any level
            // below 24.
            UI.highLevelTip.visible = watchTowerLevel < unlockDic[Unlock.BUFF];
            // The observer is removed in Dispose; the add and remove must stay paired, or the
            // callback would keep firing for a disposed view.
            GameNotification.Inst.AddObserver(NotificationType.ALERT_CHANGE, AlertChange);
        }
        /// <summary>
        /// Refreshes _alertInfo from the current alert list by matching troop id, so the marching
        /// bar uses the latest timing. If the troop is no longer listed, the alert has ended and
        /// the view closes.
        /// </summary>
        private void AlertChange(Params _params)
        {
            var infoList = UICommon.Inst.GetAlertInfos();
            var temp = false;
            foreach (var info in infoList)
            {
                if (info.troopId == _alertInfo.troopId)
                {
                    _alertInfo = info;
                    temp = true;
                    break;
                }
            }
            if (!temp)
            {
                UIManager.CloseCurrent();
            }
        }
        protected override void SetData()
        {
            GetAlertDetail();
        }

        public override void Dispose()
        {
            GameNotification.Inst.RemoveObserver(AlertChange);
            base.Dispose();
        }
        #region --- 请求 ---
        private void GetAlertDetail()
        {
            // Shows the "init" page until a response is applied and switches the page by type.
            UI.typeControl.SetSelectedPage("init");
            var param = new Params
            {
                { "troopId", _troopId }
            };
            SendCommand(CommandType.GET_ALERT_DETAIL, param);
        }
        #endregion

        #region --- 初始化页面 ---
        /// <summary>
        /// A null response is ignored, which leaves the "init" page in place. A uid of 0 or less
        /// marks an unidentified enemy, who gets placeholder text and no icon.
        /// </summary>
        public void SetAlert(GetAlertDetailResp response)
        {
            if (response != null)
            {
                _response = response;
                UI.unknowTip.visible = response.uid <= 0;
                UIUitls.Set(UI.targetPos, GameUtils.xy2String(response.targetXY));
                if (response.uid > 0)
                {
                    ((UI.enemyIcon as UIPlayerIcon)).InitWithLeader(response.leader,response.lockedFigure);
                    // The tag is bracketed only when it is non-empty. Tag "ABC" with name "Bob"
                    // gives "[ABC]Bob"; an empty tag gives just "Bob".
                    var unionName = response.unionTag == string.Empty ? string.Empty : "[" + response.unionTag + "]";
                    UIUitls.Set(UI.enemyInfoLabel,
                        GameUtils.FormatStr("{0}{1}", unionName,response.userName));
                }
                else
                {
                    UIUitls.Set(UI.enemyInfoLabel,
                        "[??]??");
                }

                // An XY of 0 or less means the source location is unknown. The label then shows
                // placeholders and stops taking touches.
                if (response.XY>0)
                {
                    UIUitls.Set(UI.locationLabel, GameUtils.xy2String(response.XY));
                }
                else
                {
                    UIUitls.Set(UI.locationLabel,
                        "X:?? Y:??");
                    UI.locationLabel.touchable = false;
                }

                // Selects the controller page named after the lowercased type, so RALLY selects
                // "rally".
                UI.typeControl.SetSelectedPage(response.type.ToString().ToLower());
                ((UI.alertType as UIAlertIcon)).InitWithType(response.type.ToString());
                if (response.soldiers.Count > 0)
                {
                    // Sorts by configured star, highest first; stars 3, 5, 1 become 5, 3, 1. This
                    // runs before the builders, so every soldier list shows the strongest units on
                    // top.
                    response.soldiers.Sort((x, y) =>
                    {
                        var xStar = Config.Inst.SoldierHash[x.sid].Star;
                        var yStar = Config.Inst.SoldierHash[y.sid].Star;
                        return yStar - xStar;
                    });
                }

                // REINFORCE reuses the rally builder and RALLY_MARCH reuses the attack builder.
                // CONFLICT and unknown types show only the header.
                switch (response.type)
                {
                    case GetAlertDetailResp.AlertType.SCOUT:
                        InitScoutInfo(response);
                        break;
                    case GetAlertDetailResp.AlertType.ATTACK:
                        InitAttackInfo(response);
                        break;
                    case GetAlertDetailResp.AlertType.RALLY:
                        InitRallyInfo(response);
                        break;
                    case GetAlertDetailResp.AlertType.REINFORCE:
                        InitReinforceInfo(response);
                        break;
                    case GetAlertDetailResp.AlertType.TRANSPORT:
                        InitTransportInfo(response);
                        break;
                    case GetAlertDetailResp.AlertType.CONFLICT:
                        //无具体信息
                        break;
                    case GetAlertDetailResp.AlertType.RALLY_MARCH:
                        InitAttackInfo(response);
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion

        #region --- 增援视图 ---

        /// <summary>
        /// Reinforcements are displayed exactly like a rally.
        /// </summary>
        private void InitReinforceInfo(GetAlertDetailResp resp)
        {
            InitRallyInfo(resp);
        }
        #endregion

        #region --- 运输视图 ---

        private void InitTransportInfo(GetAlertDetailResp resp)
        {
            if (!string.IsNullOrEmpty(resp.resource))
            {
                // The string alternates resource id and amount, and a trailing comma is trimmed.
                // For example, "food,100,wood,50," gives ids [food, wood], amounts [100, 50] and a
                // total of 150. An amount that fails to parse counts as 0.
                var arr = resp.resource.TrimEnd(',').Split(',');
                List<string>ridList = new List<string>{};
                List<int>numList = new List<int>{};
                int sum = 0;
                for (int i = 0; i < arr.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        ridList.Add(arr[i]);
                    }
                    else
                    {
                        int num;
                        int.TryParse(arr[i], out num);
                        sum += num;
                        numList.Add(num);
                    }
                }
                UIUitls.Set(UI.sumResLabel,GameUtils.FormatNumber(sum));
                // The list calls this renderer for each index. Setting numItems afterwards
                // triggers rendering of ridList.Count rows.
                UI.resList.itemRenderer = (int index, GObject obj) =>
                {
                    var item = obj as UIResLabel;
                    (item.resIcon as UIResourceIcon).InitWithRid(ridList[index]);
                    var resConfig = Config.Inst.ResourceHash[ridList[index]];
                    UIUitls.Set(item.nameTxt, resConfig.Name);
                    UIUitls.Set(item.value, GameUtils.FormatNumber(numList[index]));
                };
                UI.resList.numItems = ridList.Count;
            }
        }
        #endregion

        #region --- 增援和集结视图 ---
        /// <summary>
        /// Lists each soldier with its name and a thousands-formatted count and adds up the total.
        /// The first row's divider line is hidden so the list has no line at its top.
        /// </summary>
        private void InitRallyInfo(GetAlertDetailResp response)
        {
            if (response.soldiers.Count > 0)
            {
                var index = 0;
                var sum = 0;
                foreach (var soldier in response.soldiers)
                {
                    index++;
                    var item = UI.soldierList.AddItemFromPool() as UISoldierLabel;
                    (item.soldierIcon as UISoldierIcon).InitWithSid(soldier.sid);
                    var soldierConfig = Config.Inst.SoldierHash[soldier.sid];
                    UIUitls.Set(item.title,soldierConfig.Name);
                    UIUitls.Set(item.value,GameUtils.FormatThousandNumber(soldier.number));
                    sum += soldier.number;
                    if (index == 1)
                    {
                        item.line.visible = false;
                    }
                }

                UIUitls.Set(UI.sumTroopsLabel,
                    GameUtils.FormatThousandNumber(sum));
            }
            else
            {
                // With no soldiers known, the total and a single row all show "??".
                UIUitls.Set(UI.attackContent.sumTroopsLabel,"??");
                var soldier = UI.attackContent.soldierList.AddItemFromPool() as UISoldierLabel;
                UIUitls.Set(soldier.title,"??");
                UIUitls.Set(soldier.value,"??");
            }
        }
        #endregion

        #region --- 进攻视图 ---
        /// <summary>
        /// Tower level exactly at the NONE threshold (1) shows the "none" page and nothing else.
        /// Otherwise each section has three states: "hide" with a tip naming the unlock level when
        /// locked, "none" when unlocked but empty, and "show" or its variants when data is present.
        /// </summary>
        private void InitAttackInfo(GetAlertDetailResp response)
        {
            if (watchTowerLevel == unlockDic[Unlock.NONE])
            {
                UI.levelState.SetSelectedPage("none");
                return;
            }
            UI.levelState.SetSelectedPage("normal");
            
            //士兵
            if (watchTowerLevel >= unlockDic[Unlock.SOLDIER])
            {
                var sum = 0;
                // Inexact counts get a "～" prefix, so 1200 is shown as "～1,200".
                var sumVague = response.accurate ? string.Empty : "～";
                // Returns earlier rows to the pool first, so applying a response again does not
                // duplicate rows.
                UI.attackContent.soldierList.RemoveChildrenToPool();
                if (response.soldiers.Count > 0)
                {
                    UI.attackContent.soldierState.SetSelectedPage("show");
                    var index = 0;
                    foreach (var soldier in response.soldiers)
                    {
                        index++;
                        var item = UI.attackContent.soldierList.AddItemFromPool() as UISoldierLabel;
                        (item.soldierIcon as UISoldierIcon).InitWithSid(soldier.sid);
                        var soldierConfig = Config.Inst.SoldierHash[soldier.sid];
                        UIUitls.Set(item.title, soldierConfig.Name);
                        // A zero count is shown as "??", and a total of zero gets the same
                        // treatment below.
                        if (soldier.number != 0)
                        {
                            UIUitls.Set(item.value, sumVague + GameUtils.FormatThousandNumber(soldier.number));
                        }
                        else
                        {
                            UIUitls.Set(item.value, "??");
                        }

                        sum += soldier.number;
                        if (index == 1)
                        {
                            item.line.visible = false;
                        }
                    }

                    if (sum != 0)
                    {
                        UIUitls.Set(UI.attackContent.sumTroopsLabel, sumVague + GameUtils.FormatThousandNumber(sum));
                    }
                    else
                    {
                        UIUitls.Set(UI.attackContent.sumTroopsLabel, "??");
                    }
                    
                    // Resizes the list to show every row, then recomputes bounds so the
                    // surrounding layout follows the new height.
                    UI.attackContent.soldierList.ResizeToFit(response.soldiers.Count);
                    UI.attackContent.soldierList.EnsureBoundsCorrect();
                }
                else
                {
                    UI.attackContent.soldierState.SetSelectedPage("none");
                }
            }
            else
            {
                UI.attackContent.soldierState.SetSelectedPage("hide");
                UIUitls.Set(UI.attackContent.soldierTip, 
                    Locale.Text(LocaleKey.WatchTower_unlock,unlockDic[Unlock.SOLDIER]));
            }
            //将领
            if (watchTowerLevel >= unlockDic[Unlock.HERO])
            {
                if (!string.IsNullOrEmpty(response.heroId))
                {
                    UI.attackContent.heroState.SetSelectedPage("show");
                    // The leader flag shows when this hero is the response's leader.
                    UI.leaderFlag.visible = response.leader == response.heroId;
                    var heroConfig = Config.Inst.HeroHash[response.heroId];
                    UIUitls.Set(UI.attackContent.heroLevel, response.heroLevel);
                    UIUitls.Set(UI.attackContent.heroName, heroConfig.Name);
                    // The star strip is 34 wide per star, so 3 stars make it 102 by 34.
                    UI.attackContent.heroStar.SetSize(response.heroStar * 34, 34, true);
                    UIUitls.Set(UI.attackContent.heroQuality, heroConfig.Quality);
                    UI.attackContent.heroQuality.textFormat.color = UICommon.Inst.GetColorByQuality(heroConfig.Quality);
                    UI.attackContent.heroGraph.color = UICommon.Inst.GetColorByQuality(heroConfig.Quality);
                }
                else
                {
                    UI.attackContent.heroState.SetSelectedPage("none");
                }
            }
            else
            {
                UI.attackContent.heroState.SetSelectedPage("hide");
                UIUitls.Set(UI.attackContent.heroTip, 
                    Locale.Text(LocaleKey.WatchTower_unlock,unlockDic[Unlock.HERO]));
            }
            //龙
            if (watchTowerLevel >= unlockDic[Unlock.DRAGON])
            {
                // The "exist" page appears from level 19. From level 21, when a dragon id is
                // present, the page upgrades to "more" with the dragon's level and type name;
                // otherwise it stays "exist".
                if (response.showDragon)
                {
                    UI.attackContent.dragonState.SetSelectedPage("exist");
                    if (watchTowerLevel >= unlockDic[Unlock.DRAGON_DETAIL] 
                        && !string.IsNullOrEmpty(response.dragonId))
                    {
                        UI.attackContent.dragonState.SetSelectedPage("more");
                        UIUitls.Set(UI.attackContent.dragonLevel,response.dragonLevel);
                        var dragonConfig = Config.Inst.DragonHash[response.dragonId];
                        UIUitls.Set(UI.attackContent.dragonType, dragonConfig.Name);
                        UI.attackContent.auraGroup.EnsureBoundsCorrect();
                        UI.attackContent.dragonGp.EnsureBoundsCorrect();
                    }
                }
                else
                {
                    UI.attackContent.dragonState.SetSelectedPage("notExist");
                }
            }
            else
            {
                UI.attackContent.dragonState.SetSelectedPage("hide");
                UIUitls.Set(UI.attackContent.dragonTip, 
                    Locale.Text(LocaleKey.WatchTower_unlock,unlockDic[Unlock.DRAGON]));
            }

            if (watchTowerLevel >= unlockDic[Unlock.BUFF])
            {
                UI.attackContent.buffList.RemoveChildrenToPool();
                if (response.buffs.Count > 0)
                {
                    UI.attackContent.buffState.SetSelectedPage("show");
                    // Titles come from the military buff category's statistics entries. Each
                    // response buff takes the first entry with the same buff id, and its value is
                    // formatted using the user buff's type when that buff is configured, or an
                    // empty type when it is not.
                    var userBuffStatisticsArr = Config.Inst.UserBuffStatisticsHashList[Config.Inst.Constants.MilitaryBuffCategoryId].Array;
                    foreach (var buff in response.buffs)
                    {
                        var item = UI.attackContent.buffList.AddItemFromPool() as UICommonAttrLabel;
                        //配表没有处理好，只能特殊处理这两个buff了（其他也很多的buff），暂时先这样，静待策划处理
                        foreach (var userBuffStatistics in userBuffStatisticsArr)
                        {
                            if (userBuffStatistics.Buff == buff.buffId)
                            {
                                //攻防buff值为百份比，暂时在客户端做特殊处理
                                if (Config.Inst.UserBuffHash.Contains(userBuffStatistics.Buff))
                                {
                                    item.InitWithTitle(userBuffStatistics.Title,
                                        RoleCommon.Inst.Value(Config.Inst.UserBuffHash[userBuffStatistics.Buff].Type,buff.value, false),
                                        string.Empty, string.Empty);
                                }
                                else
                                {
                                    item.InitWithTitle(userBuffStatistics.Title,
                                        RoleCommon.Inst.Value(string.Empty, buff.value, false),
                                        string.Empty, string.Empty);
                                }
                                break;
                            }
                        }
                    }
                    UI.attackContent.buffList.numItems = response.buffs.Count;
                    UI.attackContent.buffList.ResizeToFit(response.buffs.Count);
                }
                else
                {
                    UI.attackContent.buffState.SetSelectedPage("none");
                }
                
            }
            else
            {
                UI.attackContent.buffState.SetSelectedPage("hide");
                UIUitls.Set(UI.attackContent.buffTip, 
                    Locale.Text(LocaleKey.WatchTower_unlock,unlockDic[Unlock.BUFF]));
            }
        }
        #endregion
        #region --- 侦查视图 ---
        private void InitScoutInfo(GetAlertDetailResp resp)
        {
            // Anti-scout counts as active when a start time is set and the end time is still ahead
            // of now; the page then switches to "antiScout".
            float startTime = data.Data.Inst.City.antiScoutStartTime;
            float endTime = data.Data.Inst.City.antiScoutEndTime;
            if (startTime>0 && endTime> GameUtils.NowUTC())
            {
                UI.typeControl.SetSelectedPage("antiScout");
            }
            
        }
        #endregion

        #region --- 进度条显示 ---
        /// <summary>
        /// Progress is a percentage from start and target positions, speed and end time. While the
        /// end time is ahead and progress is below 100, the bar runs 0 to 100 and its text shows
        /// the time left. Otherwise the march is over and the view closes.
        /// </summary>
        public void MarchingProgress()
        {
            if (_alertInfo!=null)
            {
                var progress = UICommon.Inst.CalTroopsPercent(_alertInfo.xy, _alertInfo.targetXy, _alertInfo.speed,
                _alertInfo.endTime);
                if (_alertInfo.endTime > GameUtils.NowUTC() && progress < 100)
                {
                    var time = _alertInfo.endTime - GameUtils.NowUTC();
                    if (time<=0)
                    {
                        time = 0;
                        UI.marchingPb.max = UI.marchingPb.value;
                    }
                    else
                    {
                        UI.marchingPb.max = 100;
                        UI.marchingPb.value = progress;
                    }

                    var textField = (UI.marchingPb as GProgressBar).GetChild("value").asTextField;
                    UIUitls.Set(textField,GameUtils.FormatLeftTime(time));
                    
                    
                }
                else
                {
                    UIManager.CloseCurrent();
                }
            }
        }

        public override void TimeProgress()
        {
            // Exact march timing shows from the troop-time level (7), or for rally, transport and
            // reinforce alerts at any level. Below that level, attack-type alerts get an empty bar
            // with "??" and never trigger the close in MarchingProgress.
            if (watchTowerLevel >= unlockDic[Unlock.TROOP_TIME] 
                || _alertInfo.alertType == AlertType.RALLY
                || _alertInfo.alertType == AlertType.TRANSPORT
                || _alertInfo.alertType == AlertType.REINFORCE)
            {
                MarchingProgress();
            }
            else
            {
                UI.marchingPb.max = 100;
                UI.marchingPb.value = 0;
                var textField = (UI.marchingPb as GProgressBar).GetChild("value").asTextField;
                UIUitls.Set(textField,"??");
            }
            
        }
        #endregion

        /// <summary>
        /// Uses the diamond background option.
        /// </summary>
        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }
    }
}
