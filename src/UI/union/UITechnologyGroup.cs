/*
 * Builds one collapsible section of the union technology screen: either the recommended
 * technologies or the technologies of one stage. InitWithRecommend or InitWithGroup first loads
 * the technology ids. InitCommon then wires the list's item renderer, the item click and the
 * header toggle. The IsExtend setter calls SetExtend, which sets the list's item count and height
 * to show or hide the rows. For a stage, a lock check compares the union's total technology level
 * with the level the stage needs, and stops a locked stage from expanding. TimeProgress and
 * RefreshTech walk the rows that currently exist, to tick their timers or rebuild their state.
 */
using System.Collections.Generic;
using FairyGUI;
using config;
using manager;
using UnityEngine;
using data;
using nornera.proto;

namespace UI.union
{
    public class UITechnologyGroup : FairyGUI.GComponent
    {
        public FairyGUI.Controller extendControl;
        public FairyGUI.Controller lockControl;
        public FairyGUI.GGraph clickArea;
        public UIUnionTechRank typeIcon;
        public FairyGUI.GTextField groupNameLabel;
        public FairyGUI.GList technologyList;
        public FairyGUI.GTextField lockLabel;
        public FairyGUI.GTextField totalLevelNNow;
        public FairyGUI.GGroup outGp;

        /// <summary>
        /// Resource address of this component inside the UI package.
        /// </summary>
        public const string URL = "ui://ndxf9vu1pdwzr";

        /// <summary>
        /// Backing field for IsExtend; SetExtend reads it to decide between the expanded and
        /// collapsed layout.
        /// </summary>
        private bool _isExtend;
        /// <summary>
        /// Cached size of technologyIds; SetExtend uses it as the list's item count and to compute
        /// the height.
        /// </summary>
        private int technologyCount;
        /// <summary>
        /// Ids shown by the list, indexed directly by the item renderer; the same list object is
        /// cleared and refilled on each Init call.
        /// </summary>
        private List<string> technologyIds;

        /// <summary>
        /// Adds the package named after this namespace before creating the object, because
        /// CreateObject can only build components from a package that has been added.
        /// </summary>
        public static UITechnologyGroup CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UITechnologyGroup).Namespace);
            return (UITechnologyGroup)FairyGUI.UIPackage.CreateObject("union", "TechnologyGroup");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Controllers and children are fetched by position in the editor layout, so reordering
            // children there changes which object each field gets.
            extendControl = GetControllerAt(0);
            lockControl = GetControllerAt(1);
            clickArea = (FairyGUI.GGraph)GetChildAt(3);
            typeIcon = (UIUnionTechRank)GetChildAt(5);
            groupNameLabel = (FairyGUI.GTextField)GetChildAt(6);
            technologyList = (FairyGUI.GList)GetChildAt(7);
            lockLabel = (FairyGUI.GTextField)GetChildAt(10);
            totalLevelNNow = (FairyGUI.GTextField)GetChildAt(13);
            outGp = (FairyGUI.GGroup)GetChildAt(15);
        }

        /// <summary>
        /// The setter runs SetExtend only when the value actually changes; assigning the current
        /// value does nothing.
        /// </summary>
        public bool IsExtend
        {
            get { return _isExtend; }
            set
            {
                if (_isExtend != value)
                {
                    _isExtend = value;
                    SetExtend();
                }
            }
        }

        public void InitWithRecommend()
        {
            typeIcon.rankState.SetSelectedPage("recommend");
            UIUitls.Set(groupNameLabel, Locale.Text(LocaleKey.UnionTechnology_recommend));
            var recomList = UnionCommon.Inst.GetRecommendUnionTechnologys();
            // The list is reused rather than replaced, so the renderer closure, which reads
            // technologyIds, sees the new ids.
            if (technologyIds == null)
            {
                technologyIds = new List<string>();
            }
            else
            {
                technologyIds.Clear();
            }
            foreach (var t in recomList)
            {
                technologyIds.Add(t.tid);
            }
            technologyCount = technologyIds.Count;
            // Must run after technologyCount is set, because InitCommon expands the section based
            // on that count.
            InitCommon();
        }

        public void InitWithGroup(int stage)
        {
            UIUitls.Set(groupNameLabel, GameUtils.FormatStr(Locale.Text(LocaleKey.UnionTechnology_stage), stage));
            // The stage number doubles as the page name of the icon's rank controller; for
            // example, stage 2 selects page "2".
            typeIcon.rankState.selectedPage = (stage).ToString();
            List<config.UnionTechnology> techList = UnionCommon.Inst.GetUnionTechnologysByStage(stage);

            if (technologyIds == null)
            {
                technologyIds = new List<string>();
            }
            else
            {
                technologyIds.Clear();
            }

            foreach (config.UnionTechnology t in techList)
            {
                technologyIds.Add(t.Id);
            }
            technologyCount = technologyIds.Count;
            // The lock check below runs after InitCommon, so for a listed stage it overrides the
            // count-based expansion made there.
            InitCommon();
            List<UnionTechnologyStageUnlock> stageUnlockList = Config.Inst.UnionTechnologyStageUnlockList.Array;
            // Unlock entries are indexed by stage starting at 1, so stage 3 reads index 2; stages
            // past the end of the list skip the check and keep InitCommon's state.
            if (stage <= stageUnlockList.Count)
            {
                UnionTechnologyStageUnlock unlockType = stageUnlockList[stage - 1];
                int techTotalLvNow = UnionCommon.Inst.TechnologyTotalLevel();
                // Example: the stage needs 50 and the union's total is 30, so the stage is locked,
                // lockLabel shows 50 and totalLevelNNow shows 30.
                if (techTotalLvNow < unlockType.UnlockTechnologyLevel)
                {
                    lockControl.SetSelectedPage("locked");
                    UIUitls.Set(lockLabel, unlockType.UnlockTechnologyLevel);
                    UIUitls.Set(totalLevelNNow, techTotalLvNow);
                }
                else
                {
                    lockControl.SetSelectedPage("none");
                }
                // A locked stage is collapsed and its header ignores touches; an unlocked stage is
                // expanded, even if it has no items.
                IsExtend = !lockControl.selectedPage.Equals("locked");
                clickArea.touchable = !lockControl.selectedPage.Equals("locked");
            }
        }

        private void InitCommon()
        {
            // Turns off touch-drag scrolling in the list's scroll pane.
            technologyList.scrollPane.touchEffect = false;
            // Each row is cast to UITechnologyItem and rebuilt from the id at the same index.
            technologyList.itemRenderer = (index, obj) =>
            {
                UITechnologyItem item = obj as UITechnologyItem;
                string tid = technologyIds[index];
                item.InitWithTech(tid);
            };
            // Set replaces any earlier handler, so calling Init again does not stack handlers; a
            // click opens the donate view for that row's Tid.
            technologyList.onClickItem.Set((context) =>
            {
                UITechnologyItem itemUI = context.data as UITechnologyItem;
                UIManager.Inst.OpenWindow<UnionDonateView>(new Params
                {
                    {"tid", itemUI.Tid},
                });
            });
            IsExtend = technologyCount > 0 ? true : false;
            // Called explicitly because the setter skips SetExtend when the value is unchanged,
            // for example on a second Init that has a different count but the same expansion.
            SetExtend();

            clickArea.onClick.Set(() =>
            {
                IsExtend = !IsExtend;
            });
        }

        //展开联盟科技列表
        private void SetExtend()
        {
            // Example: 4 items expanded gives numItems 4 and height 4 × 108 = 432; collapsed gives
            // 0 items and height 0.
            float height = 0;
            if (_isExtend)
            {
                technologyList.numItems = technologyCount;
                height = technologyCount * (108); //108 每项的高
            }
            else
            {
                technologyList.numItems = 0;
            }
            extendControl.selectedPage = _isExtend ? "extend" : "none";
            // Only the height changes; the width is kept.
            technologyList.SetSize(technologyList.width, height);
        }

        public void TimeProgress()
        {
            // Only rows whose stateControl is on the "queue" page get their countdown updated;
            // children that are not UITechnologyItem are skipped.
            GObject[] childArray = technologyList.GetChildren();
            foreach (var t in childArray)
            {
                UITechnologyItem uiItem = t as UITechnologyItem;
                if (uiItem != null && uiItem.stateControl.selectedPage == "queue")
                {
                    uiItem.TimeCountDown();
                }
            }
        }

        //刷新科技捐献和研究的状态
        public void RefreshTech()
        {
            // Rebuilds every existing row from its stored Tid, using the item's RefreshTech.
            GObject[] childArray = technologyList.GetChildren();
            foreach (var t in childArray)
            {
                UITechnologyItem uiItem = t as UITechnologyItem;
                uiItem.RefreshTech();
            }
        }
    }
}
