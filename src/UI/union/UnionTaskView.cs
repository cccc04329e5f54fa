/*
 * Shows the union daily task panel. BeforeData takes the last entry of the vortex config list and
 * splits its comma-separated thing ids and counts into two matching lists, which become the reward
 * list. SetData fills the energy bar and the task points, then picks one of four controller pages
 * in a fixed order of priority. Handle wires the buttons; summoning checks the summon points and
 * the summon privilege before it opens map deploy. Each time tick updates both countdowns and,
 * like SetData, asks for a daily refresh when the stored refresh day is not today's UTC day.
 */
using FairyGUI;
using System;
using System.Collections.Generic;
using UI.components;
using UnityEngine;

namespace UI.union
{
    public class UnionTaskView : BaseView<UIUnionTask>
    {
        /// <summary>
        /// Last entry of the config vortex list, kept from BeforeData; its ThingIds and Numbers
        /// strings fill the two lists below.
        /// </summary>
        config.Vortex lastVortex;

        /// <summary>
        /// thingIdList and numList are read with the same index by InitRewardList, so entry i of
        /// each describes one reward and the lists must keep the same length.
        /// </summary>
        List<string> thingIdList;
        List<int> numList;

        protected override UIUnionTask InitUI()
        {
            return UIUnionTask.CreateInstance();
        }

        protected override void Handle()
        {
            UI.detailButton.onClick.Add(delegate (EventContext context) {
                GButton go = (GButton)context.sender;
                // Opens the vortex help popup anchored at the tapped button.
                Popup(PopupKey.UnionTask_vortex, go);
            });

            UI.rewardList.onClickItem.Set(delegate (EventContext context) {
                // Opens a thing info popup for the tapped reward's tid, anchored at that item.
                UIRewardItem item = context.data as UIRewardItem;
                UIThingInfoPop pop = UIThingInfoPop.CreateInstance();
                pop.InitWithTid(item.tid, true);
                PopupV(pop, item);
            });

            UI.summonButton.onClick.Set(delegate {
                // Summoning needs two checks in this order: the alliance summon points must reach
                // the SummonVortexPoint constant, then the player must hold the summon-vortex
                // privilege, and only then does the map open in vortex deploy mode.
                if (data.Data.Inst.UnionDaily.summonPoint < config.Config.Inst.Constants.SummonVortexPoint)
                {
                    Tips(MessageKey.UnionTask_summon, GameTips.TIPSICON.ALERT);
                    return;
                }

                bool result = UnionCommon.Inst.CheckPrivilege(config.Config.Inst.UnionPrivilegeIds.SummonVortexId, true);
                if (result)
                {
                    UICommon.Inst.GotoMapDeploy(DeployType.DEPLOY_VORTEX);
                }
                else
                {
                    Tips(MessageKey.Union_privilege, GameTips.TIPSICON.ALERT);
                }
            });

            UI.vortexPointIcon1.onClick.Set(delegate {
                // Both energy icons open the same popup, each anchored at the icon that was
                // tapped.
                Popup(PopupKey.UnionTask_vortexEnergy, UI.vortexPointIcon1);
            });

            UI.votextPointIcon.onClick.Set(delegate {
                Popup(PopupKey.UnionTask_vortexEnergy, UI.votextPointIcon);
            });

            UI.giftPointIcon.onClick.Set(delegate {
                Popup(PopupKey.UnionTask_giftPoint, UI.giftPointIcon);
            });
        }

        protected override void BeforeData()
        {
            UI.imgBack.icon = UIUitls.LoadJpg("union", "img_unionTask");

            thingIdList = new List<string>();
            numList = new List<int>();
            // With an empty vortex config, lastVortex is left unset and both lists stay empty, so
            // the reward list gets zero items.
            if (config.Config.Inst.VortexList.Array.Count > 0)
            {
                lastVortex = config.Config.Inst.VortexList.Array[config.Config.Inst.VortexList.Array.Count - 1];
                if (!string.IsNullOrEmpty(lastVortex.ThingIds) && !string.IsNullOrEmpty(lastVortex.Numbers))
                {
                    string[] tids = lastVortex.ThingIds.Split(',');
                    string[] num = lastVortex.Numbers.Split(',');

                    int tempNum = 0;
                    // The loop runs over the entries present in both lists.
                    for (int i = 0; i < tids.Length && i < num.Length; i++)
                    {
                        // An entry with an empty id or an empty count is skipped in both lists, so
                        // the two lists stay in step.
                        if (!string.IsNullOrEmpty(tids[i]) && !string.IsNullOrEmpty(num[i]))
                        {
                            thingIdList.Add(tids[i]);
                            // A count that fails to parse makes TryParse write 0, so it is added
                            // as 0 instead of being skipped. For example ids "a,b" with counts
                            // "3,x" give ids [a, b] and counts [3, 0].
                            int.TryParse(num[i], out tempNum);
                            numList.Add(tempNum);
                        }
                    }
                }
            }
        }

        protected override void SetData()
        {
            InitViewData();
        }

        void InitViewData()
        {
            // The refresh is only requested; the code below still draws from the current daily
            // data.
            if (!GameUtils.TodayUTC().Equals(data.Data.Inst.UnionDaily.refreshDay))
            {
                SendCommand(CommandType.REFRESH_UNION_DAILY);
            }

            // When the daily tid is empty or not in UnionDailyHash, nothing below runs and every
            // widget keeps its previous contents.
            if (!string.IsNullOrEmpty(data.Data.Inst.UnionDaily.tid) && config.Config.Inst.UnionDailyHash.Contains(data.Data.Inst.UnionDaily.tid))
            {
                config.UnionDaily ud = config.Config.Inst.UnionDailyHash[data.Data.Inst.UnionDaily.tid];

                // 能量值
                UI.energyPb.max = (double)config.Config.Inst.Constants.SummonVortexPoint;
                UI.energyPb.value = (double)data.Data.Inst.UnionDaily.summonPoint;
                // Clamps the bar so the label never passes its maximum: 1200 points against a
                // maximum of 1000 shows 1000/1000.
                if (UI.energyPb.value >= UI.energyPb.max) {
                    UI.energyPb.value = UI.energyPb.max;
                }
                UIUitls.Set(UI.energyPb.GetChild("value").asTextField, GameUtils.FormatStr("{0}/{1}",GameUtils.FormatThousandNumber((float)UI.energyPb.value), GameUtils.FormatThousandNumber((float)UI.energyPb.max)));

                UIUitls.Set(UI.vertexPoint, "+" + ud.VortexPoint);

                UIUitls.Set(UI.keyPoint, "+" + ud.BigGiftKeyEnergy);

                //任务点
                float value4 = ud.FinishPoint;
                float value3 = data.Data.Inst.UnionDaily.point;
                // Caps the shown progress at the finish value, so 80 points against a finish value
                // of 50 reads 50 /50.
                value3 = (value3 > value4 ? value4 : value3);
                UIUitls.Set(UI.taskNameLabel, ud.Title + ":");
                UIUitls.Set(UI.taskValue, GameUtils.FormatThousandNumber(value4));
                UIUitls.Set(UI.taskProcess, GameUtils.FormatThousandNumber(value3));
                UIUitls.Set(UI.taskFinishValue, "/" + GameUtils.FormatThousandNumber(value4));

                // The pages are checked in this order: a live vortex (first entry set and its
                // disappearTime later than now), then full energy, then a finished task, then
                // none. With full energy and a finished task but no live vortex, energyFull is
                // shown.
                if (data.Data.Inst.Vortexs.Count > 0 && data.Data.Inst.Vortexs[0] != null && data.Data.Inst.Vortexs[0].disappearTime > GameUtils.NowUTC())
                {
                    UI.stateControl.SetSelectedPage("summoned");
                    string xy = GameUtils.xy2String(data.Data.Inst.Vortexs[0].xy);
                    UIUitls.Set(UI.posTxt, GameUtils.FormatStr("({0})", xy));

                    // The handler is set again on each SetData and reads Vortexs[0] when clicked,
                    // so it goes to the vortex's position at click time.
                    UI.GoButton.onClick.Set(delegate {
                        UICommon.Inst.GotoMap(data.Data.Inst.Vortexs[0].xy, data.Data.Inst.Union.kingdom);
                    });
                }
                else if (data.Data.Inst.UnionDaily.summonPoint >= config.Config.Inst.Constants.SummonVortexPoint)
                {
                    UI.stateControl.SetSelectedPage("energyFull");
                    // The reward list is filled only on the energyFull page.
                    InitRewardList();
                }
                else if (data.Data.Inst.UnionDaily.point >= ud.FinishPoint)
                {
                    UI.stateControl.SetSelectedPage("complete");
                    // Sets the countdown at once rather than waiting for the next tick, then
                    // recomputes the group's bounds for the new text width.
                    UIUitls.Set(UI.nextTime, GameUtils.FormatLeftTime(GameUtils.LeftTimeToTomorrow()));
                    UI.nextTimeGp.EnsureBoundsCorrect();
                }
                else
                {
                    UI.stateControl.SetSelectedPage("none");
                }
            }
        }

        void InitRewardList()
        {
            // The renderer takes the same index from both lists; numItems comes from thingIdList,
            // so the two lists must line up.
            UI.rewardList.itemRenderer = delegate(int index,GObject obj){
                UIRewardItem item = obj as UIRewardItem;
                item.InitData(thingIdList[index], numList[index]);
            };
            UI.rewardList.numItems = thingIdList.Count;

        }

        protected override DataType[] DataInterests()
        {
            return new DataType[]
            {
                DataType.UNION_DAILY,
            };
        }

        /// <summary>
        /// Called on each time tick; it only forwards to TimeDown.
        /// </summary>
        public override void TimeProgress()
        {
            TimeDown();
        }

        void TimeDown()
        {
            // Runs on every tick, so when the UTC day rolls over while the view is open a daily
            // refresh is requested.
            if (!GameUtils.TodayUTC().Equals(data.Data.Inst.UnionDaily.refreshDay))
            {
                SendCommand(CommandType.REFRESH_UNION_DAILY);
            }
            UIUitls.Set(UI.leftTime, GameUtils.FormatLeftTime(GameUtils.LeftTimeToTomorrow()));
            UIUitls.Set(UI.nextTime, GameUtils.FormatLeftTime(GameUtils.LeftTimeToTomorrow()));
        }
    }
}
