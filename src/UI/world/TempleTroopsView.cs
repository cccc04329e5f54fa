/*
 * Shows the troops stationed at a temple, reusing the mass assist-detail UI. BeforeData reads the
 * temple id and protection flag and wires the list. SetData requests TempleTroopsResp, and
 * SetTempleTroops fills the header and picks the commander page. SetReinforceTroops sorts and
 * renders the rows, and StatictisSoldiers then totals soldiers from the rendered rows. The
 * dismiss, reinforce and replace handlers read _troopsResp and these totals, so they depend on a
 * reply having arrived.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using manager;
using nornera.proto;
using UnityEngine;

namespace UI.world
{
    /// <summary>
    /// 圣殿部队
    /// </summary>
    public class TempleTroopsView : BaseView<mass.UIAssistDetail>
    {
        /// <summary>
        /// 圣殿ID
        /// </summary>
        private int _tempId;

        /// <summary>
        /// When set, reinforce and replace only show a tip.
        /// </summary>
        private bool _templeInProtected;

        /// <summary>
        /// 回包信息
        /// </summary>
        private TempleTroopsResp _troopsResp;

        /// <summary>
        /// 增援部队
        /// </summary>
        private List<TroopsData> _reinforceTroopsList;

        /// <summary>
        /// Soldier type to count, summed over all rendered rows. It feeds the statistics popup.
        /// </summary>
        private Dictionary<string, int> _soldierInfoDict;

        /// <summary>
        /// Soldier capacity: the server's limit plus the commander's own soldiers.
        /// </summary>
        private int _maxTroopsNum;

        /// <summary>
        /// Sum of every rendered row's total, checked against _maxTroopsNum before reinforcing.
        /// </summary>
        private int _totalReinforceSoldiers;

        protected override mass.UIAssistDetail InitUI()
        {
            return mass.UIAssistDetail.CreateInstance();
        }

        protected override void Handle()
        {
            UI.dismissButton.onClick.Set(() =>
            {
                // Takes the first of the player's troops that is reinforcing and staying at this
                // temple's coordinate. A result of 0 means there is none, and nothing is sent.
                int troopsId = 0;

                foreach (Troops troops in data.Data.Inst.Troopss)
                {
                    if (troops.task == Troops.TroopTask.TASK_REINFORCE
                        && troops.state == Troops.TroopState.STATE_STAY
                        && troops.targetXy == _troopsResp.xy)
                    {
                        troopsId = troops.id; break;
                    }
                }

                if (troopsId > 0)
                {
                    var cmdType = CommandType.SEND_BACK_MY_TROOPS;
                    var param = new Params();
                    param.Add("troopsId", troopsId);
                    SendCommand(cmdType, param);
                }
            });

            UI.reinforceButton.onClick.Set(() =>
            {
                if (_templeInProtected)
                {
                    Tips(MessageKey.WorldScene_militaryTemple, GameTips.TIPSICON.ALERT);
                    return;
                }

                // The checks run in order: protection, player count, soldier count, then the
                // general troop checks. The first failure stops the rest.
                if (_troopsResp.troopsDatas.Count >= _troopsResp.maxPlayerNum)
                {
                    ReportNetError(RetCode.REINFORCE_USER_FULL);
                    return;
                }

                if (_totalReinforceSoldiers >= _maxTroopsNum)
                {
                    ReportNetError(RetCode.REINFORCE_SOLDIERS_FULL);
                    return;
                }

                if (TroopsCommon.Inst.CheckTroopsValid(Troops.TroopTask.TASK_REINFORCE,
                    _troopsResp.xy))
                {
                    var param = new Params();
                    param["task"] = MarchTroopReq.TroopTask.TASK_REINFORCE;
                    param["kingdom"] = _troopsResp.kingdom;
                    param["targetXy"] = _troopsResp.xy;
                    param["targetMapType"] = MAP_TYPE.TEMPLE;
                    // Remaining capacity. For example, a capacity of 5000 with 3200 already
                    // present leaves 1800.
                    param["leftReinforce"] = _maxTroopsNum - _totalReinforceSoldiers;
                    param["militaryAct"] = true;

                    UIManager.OpenFull<UI.military.MarchView>(param);
                }
            });

            UI.replaceButton.onClick.Set(() =>
            {
                if (_templeInProtected)
                {
                    Tips(MessageKey.WorldScene_militaryTemple, GameTips.TIPSICON.ALERT);
                    return;
                }

                // Replacing the commander runs only the protection tip and the queue/distance
                // check, not the player and soldier limits.
                if (TroopsCommon.Inst.CheckTroopsQueueAndFaraway(_troopsResp.xy))
                {
                    var param = new Params();
                    param["kingdom"] = _troopsResp.kingdom;
                    param["targetXy"] = _troopsResp.xy;
                    param["targetMapType"] = MAP_TYPE.TEMPLE;
                    param["task"] = MarchTroopReq.TroopTask.TASK_REPLACE_COMMANDER;
                    param["militaryAct"] = true;

                    UIManager.OpenFull<UI.military.MarchView>(param);
                }
            });

            UI.soldierStatisticBtn.onClick.Set(context =>
            {
                var evtSender = (GObject)context.sender;
                var popup = global::UI.castle.UIArmyInfoPopup.CreateInstance();
                popup.Init(_soldierInfoDict);
                Popup(popup, evtSender);
            });
        }

        /// <summary>
        /// 对list条目进行渲染
        /// </summary>
        void HandleListItemRenderer(int index, FairyGUI.GObject item)
        {
            // Ignores indexes beyond the current list, or any index while no list is set yet.
            if (_reinforceTroopsList != null && index < _reinforceTroopsList.Count)
            {
                var itemData = _reinforceTroopsList[index];
                var rallyItem = (mass.UIRallyTroopItem)item;
                // The row is marked as the commander's when its uid matches the reply's
                // commanderUid. The current page of templeControl is passed to it as well.
                rallyItem.InitWithTempleTroops(itemData, itemData.uid == _troopsResp.commanderUid, UI.templeControl.selectedPage);
            }
        }

        protected override void BeforeData()
        {
            UI.backImg.icon = UIUitls.LoadJpg("mass", "img_mass_assist");
            _tempId = ViewParam.GetInt("tempId");
            _templeInProtected = ViewParam.GetBool("inProtected");
            
            _soldierInfoDict = new Dictionary<string, int>();
            UIUitls.SetList(UI.troopList, HandleListItemRenderer, context =>
            {
                var item = context.data as mass.UIRallyTroopItem;
                // Clicking a row toggles its expanded state.
                item.IsExtend = !item.IsExtend;
            }, false);

            UI.taskStateLabel.visible = false;
            UI.rallyCountDownPb.visible = false;

            UI.targetControl.SetSelectedPage("noHelp");
        }

        protected override void SetData()
        {
            // When tempId is 0 or missing, no request is sent and the view stays empty.
            if (_tempId > 0)
            {
                var templeTroopsReq = new TempleTroopsReq { tempId = _tempId };

                HandleProcess((short)MsgId.ID_TEMPLE_TROOPS, templeTroopsReq.ToArray(), (byte[] pbByteArray) =>
                {
                    var resp = pbByteArray.ParseFrom<TempleTroopsResp>();
                    if ((int)resp.code == 0)
                    {
                        SetTempleTroops(resp);
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
        }

        public void SetTempleTroops(TempleTroopsResp resp)
        {
            _troopsResp = resp;

            (UI.enemyIcon as UIPlayerIcon).InitWithMapType(MAP_TYPE.TEMPLE, resp.tid);
            var temple = config.Config.Inst.TempleHash[resp.tid];
            UIUitls.Set(UI.enemyNameLabel, temple.Name);

            (UI.enemyLocaltionLabel as UILocationLabel).Init(resp.xy, resp.kingdom);

            (UI.allyUserIcon as UIPlayerIcon).InitWithLeader(resp.commanderLeader, resp.commanderLockedFigure);
            UIUitls.Set(UI.allyUserName, resp.commanderName);

            // The limit group appears only when the temple is full, showing for example "5/5".
            UI.playerLimitGp.visible = resp.troopsDatas.Count >= resp.maxPlayerNum;
            if (UI.playerLimitGp.visible)
            {
                UIUitls.Set(UI.playerLimit, resp.troopsDatas.Count + "/" + resp.maxPlayerNum);
            }

            // The player is the commander here. Otherwise "none" is only a placeholder that
            // SetReinforceTroops resolves.
            if (resp.commanderUid == data.Data.Inst.User.uid)
            {
                UI.templeControl.SetSelectedPage("commander");
            }
            else
            {
                UI.templeControl.SetSelectedPage("none");
            }

            SetReinforceTroops(resp.troopsDatas);
        }

        public void SetReinforceTroops(List<TroopsData> reinforceTroopsDatas)
        {
            _reinforceTroopsList = reinforceTroopsDatas;
            // Sorts the reply's own list in place, earliest startTime first.
            _reinforceTroopsList.Sort((a, b) => a.startTime.CompareTo(b.startTime));

            // For non-commanders, "none" becomes "reinforced" when any row belongs to the player,
            // and "reinforce" otherwise. The commander page is left alone.
            if (UI.templeControl.selectedPage.Equals("none"))
            {
                bool reinforced = false;
                foreach (var troopsData in _reinforceTroopsList)
                {
                    if (troopsData.uid == data.Data.Inst.User.uid)
                    {
                        reinforced = true;
                        break;
                    }
                }
                UI.templeControl.selectedPage = reinforced ? "reinforced" : "reinforce";
            }

            // Rows must be rendered before StatictisSoldiers, which reads soldierDict and
            // totalNumber from the list's children.
            UI.troopList.numItems = _reinforceTroopsList.Count;
            StatictisSoldiers();

            UI.armyControl.selectedPage = _reinforceTroopsList.Count > 0 ? "reinforce" : "none";
        }

        private void StatictisSoldiers()
        {
            _soldierInfoDict.Clear();
            _totalReinforceSoldiers = 0;
            int commanderTroopsNum = 0;
            // Rows whose soldierDict is null add neither to the type counts nor to the totals.
            foreach (var child1 in UI.troopList.GetChildren())
            {
                var child = child1 as mass.UIRallyTroopItem;
                if (child.soldierDict != null)
                {
                    foreach (var value in child.soldierDict)
                    {
                        if (_soldierInfoDict.ContainsKey(value.Key))
                        {
                            _soldierInfoDict[value.Key] += value.Value;
                        }
                        else
                        {
                            _soldierInfoDict[value.Key] = value.Value;
                        }
                    }
                    _totalReinforceSoldiers += child.totalNumber;

                    // Only the commander's rows raise capacity.
                    if (child.rallyTroops != null && child.rallyTroops.uid == _troopsResp.commanderUid)
                    {
                        commanderTroopsNum += child.totalNumber;
                    }
                }
            }

            // For example, commander rows holding 2000 plus a server limit of 10000 give 12000.
            _maxTroopsNum = commanderTroopsNum + _troopsResp.maxTroopsNum;

            UIUitls.Set(UI.armyLimit, GameUtils.FormatThousandNumber(_totalReinforceSoldiers) + "/" + GameUtils.FormatThousandNumber(_maxTroopsNum));
        }

        public override void TimeProgress()
        {
            // Each child must be a UIRallyTroopItem, or the cast throws.
            var rallyItems = UI.troopList.GetChildren();
            foreach (var child in rallyItems)
            {
                var item = (mass.UIRallyTroopItem)child;
                item.TimeProgress();
            }
        }
    }
}
