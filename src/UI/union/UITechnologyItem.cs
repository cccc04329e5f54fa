/*
 * Shows one technology row: its name, its level, the donation progress toward the next level, and
 * one of four states (donate, research, upgrading, max level). InitWithTech reads the name and
 * level cap from config. It reads the current level, points, recommend flag and upgrade state from
 * the union's data, then picks the stateControl page. In the upgrading state, TimeCountDown fills
 * the queue bar from the start and end times of the dataUnionTech that the last InitWithTech
 * stored. The research button sends a research command carrying TechnologyId.
 */
using System;
using FairyGUI;
using data;
using config;
using manager;
using nornera.proto;
using UnityEngine;

namespace UI.union
{
    public class UITechnologyItem : FairyGUI.GComponent
    {
        public FairyGUI.Controller stateControl;
        public FairyGUI.GTextField nameLabel;
        public FairyGUI.GTextField levelLabel;
        public FairyGUI.GProgressBar pointProgress;
        public FairyGUI.GButton researchButton;
        public FairyGUI.GLabel techIcon;
        public FairyGUI.GGroup recommendIcon;
        public FairyGUI.GButton donateButton;
        public FairyGUI.GProgressBar queueProgress;
        public FairyGUI.GTextField nextLevelLabel;
        public FairyGUI.GImage hourglass;
        public FairyGUI.Transition t0;

        public const string URL = "ui://ndxf9vu1pdwzs";

        public int TechnologyId { get; private set; }//唯一id，为了发技能给服务器
        public string Tid { get; private set; }
        /// <summary>
        /// Data snapshot from the last InitWithTech; it is null when the union has no record for
        /// the tid, and TimeCountDown then does nothing.
        /// </summary>
        private nornera.proto.UnionTechnology dataUnionTech;

        public static UITechnologyItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UITechnologyItem).Namespace);
            return (UITechnologyItem)FairyGUI.UIPackage.CreateObject("union", "TechnologyItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Children are fetched by layout position, so reordering them in the editor changes
            // these bindings.
            stateControl = GetControllerAt(0);
            nameLabel = (FairyGUI.GTextField)GetChildAt(0);
            levelLabel = (FairyGUI.GTextField)GetChildAt(1);
            pointProgress = (FairyGUI.GProgressBar)GetChildAt(2);
            researchButton = (FairyGUI.GButton)GetChildAt(3);
            techIcon = (FairyGUI.GLabel)GetChildAt(4);
            recommendIcon = (FairyGUI.GGroup)GetChildAt(7);
            donateButton = (FairyGUI.GButton)GetChildAt(8);
            queueProgress = (FairyGUI.GProgressBar)GetChildAt(10);
            nextLevelLabel = (FairyGUI.GTextField)GetChildAt(12);
            hourglass = (FairyGUI.GImage)GetChildAt(13);
            t0 = GetTransitionAt(0);
        }

        //刷新，用隔开的函数，为了播放特效什么的
        public void RefreshTech()
        {
            // Depends on Tid having been set by an earlier InitWithTech.
            InitWithTech(Tid);
        }

        public void InitWithTech(string tid)
        {
            Tid = tid;
            (techIcon as UIUnionTechIcon).InitWithTid(tid);
            //获取tid的等级上限
            config.UnionTechnology configUnionTech;
            config.Config.Inst.UnionTechnologyHash.Dict.TryGetValue(tid, out configUnionTech);
            // The level cap is the number of upgrade entries for the tid; for example, 10 entries
            // give a max level of 10.
            int maxLv = config.Config.Inst.UnionTechnologyUpgradeHashList[tid].Array.Count;
            // Without a config entry the labels and state are left untouched, but the research
            // click handler below is still set.
            if (configUnionTech != null)
            {
                UIUitls.Set(nameLabel, configUnionTech.Name);
                dataUnionTech = global::data.Data.Inst.UnionTechnologyByTid(tid);
                // A missing data record counts as level 0 with 0 points, not recommended, and
                // TechnologyId 0.
                TechnologyId = dataUnionTech == null ? 0 : dataUnionTech.id;
                int lv = dataUnionTech == null ? 0 : dataUnionTech.level;
                int donateprop = dataUnionTech == null ? 0 : dataUnionTech.point;
                bool recom = dataUnionTech == null ? false : dataUnionTech.recommend;
                UIUitls.Set(levelLabel, GameUtils.FormatStr("Lv.{0}", lv));
                // The next-level label is only written below the cap; at the cap it keeps its
                // previous text.
                if (lv <= maxLv - 1)
                {
                    UIUitls.Set(nextLevelLabel, GameUtils.FormatStr("Lv.{0}", lv + 1));
                }

                recommendIcon.visible = recom;
                if (lv == maxLv)
                {
                    stateControl.SetSelectedPage("top");//满级了
                    // At max level the bar shows full and its value text is blanked.
                    pointProgress.value = pointProgress.max;
                    GTextField Label = pointProgress.GetChild("value").asTextField;
                    Label.text = string.Empty;
                }
                else if (dataUnionTech != null && dataUnionTech.state == nornera.proto.UnionTechnology.StateType.STATE_UPGRADING)
                {
                    stateControl.SetSelectedPage("queue");
                    var t = GetTransition("t0");
                    // The transition starts only if it is not already playing, so repeated
                    // refreshes during an upgrade do not restart it.
                    if (t != null && !t.playing)
                    {
                        t.Play();
                    }

                    TimeCountDown();
                }
                else
                {
                    ConfigList<UnionTechnologyUpgrade> configList;
                    Config.Inst.UnionTechnologyUpgradeHashList.ListDict.TryGetValue(tid, out configList);
                    if (configList != null)
                    {
                        var levelArray = configList.Array;
                        var num = levelArray.Count;
                        // Both the needed points and the donated points are treated as running
                        // totals and are shifted by the previous level's entry. Example: entries
                        // 100 then 250, level 1 with 180 points gives a span of 150 and progress
                        // 80/150.
                        var needProp = levelArray[lv].UpgradeNeedPoint;
                        var droneNextProp = lv == 0 ? needProp : needProp - levelArray[lv - 1].UpgradeNeedPoint;

                        donateprop = lv == 0 ? donateprop : donateprop - levelArray[lv - 1].UpgradeNeedPoint;
                        if (lv >= 0 && lv < num)
                        {
                            var configUpgrade = levelArray[lv];
                            //进度条
                            if (donateprop >= droneNextProp)
                            {
                                donateprop = droneNextProp;
                            }
                            pointProgress.value = donateprop;
                            pointProgress.max = droneNextProp;
                            GTextField Label = pointProgress.GetChild("value").asTextField;

                            UIUitls.Set(Label, GameUtils.FormatStr("{0}/{1}", GameUtils.FormatThousandNumber(donateprop), GameUtils.FormatThousandNumber(droneNextProp)));
                            // A full bar switches to the research page; the research button is
                            // visible only when the player has the research privilege.
                            if (donateprop >= droneNextProp)
                            {
                                stateControl.SetSelectedPage("research");
                                bool limitState = UnionCommon.Inst.CheckPrivilege(Config.Inst.UnionPrivilegeIds.ResearchUnionTechnologyId, true);
                                researchButton.visible = limitState;
                                GTextField Label2 = researchButton.GetChild("label").asTextField;
                                UIUitls.Set(Label2, GameUtils.FormatLeftTime(configUpgrade.Time)); //秒转化为时间格式
                            }
                            else
                            {
                                stateControl.SetSelectedPage("donate");
                            }
                        }
                    }
                }
            }

            // Set replaces the previous handler, and TechnologyId is read at click time.
            // StopPropagation keeps the click from bubbling up to the row and its parents.
            researchButton.onClick.Set((context) =>
            {
                Params p1;
                p1 = new Params
                {
                    {"technologyId", TechnologyId},
                };
                ControllerManager manager = GameSystem.Inst.GetManager<ControllerManager>();
                manager.SendCommand(CommandType.RESEARCH_UNION_TECHNOLOGY, p1);
                context.StopPropagation();
            });
        }
        //计时器
        public void TimeCountDown()
        {
            if (dataUnionTech != null)
            {
                // passTime holds the seconds remaining, clamped at 0. Example: start 1000, end
                // 1600, now 1300 gives total 600 and remaining 300, so the bar is at 50 and the
                // label shows 300 seconds.
                int totalTime = dataUnionTech.stateEndTime - dataUnionTech.stateStartTime;
                int passTime = dataUnionTech.stateEndTime - GameUtils.NowUTC();
                if (passTime < 0)
                {
                    passTime = 0;
                }
                queueProgress.value = (float)(100 * (totalTime - passTime)) / totalTime;
                GTextField Label = queueProgress.GetChild("value").asTextField;
                UIUitls.Set(Label, GameUtils.FormatLeftTime(passTime));
            }
        }
    }
}
