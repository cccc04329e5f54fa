/*
 * One row of the point reward list: shows the target score, the row state (reached, in progress or
 * plain reward) and a wrapping grid of awarded things sized to the given width. The goto button
 * opens the shop. Children are bound by index in ConstructFromXML, so the package layout order
 * must match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FairyGUI;
using UI.components;
using UnityEngine;
using config;

namespace UI.activity
{
    using manager;
    using data;
    using nornera.proto;

    public class UIScoreRewardItem : GComponent
    {
        public Controller itemType;
        public GTextField scoreLabel;
        public GList rewardList;
        public GTextField currentLabel;
        public GButton gotoButton;
        public const string URL = "ui://t5vm5jngukmr7";

        public void InitWithAward(EventPointAward cfgPointAward, config.Event cfgEvent, bool showProgress,int currPoint, float itemWidth)
        {
            int point = cfgPointAward.Point;
            string valueTimp = "[size=22][color=#3D43C1]{0}[/color][/size]";
            float valueStep = 1;
            // For the cumulative charge event points are shown divided by 100 with a "$" sign,
            // e.g. 5000 points show as $50.
            if (cfgEvent.Id.Equals(Config.Inst.EventIds.CumulativeChargeEventId))
            {
                valueStep = 100;
                valueTimp = "[size=22][color=#3D43C1]${0}[/color][/size]";
            }
            // Events with their own point description put the formatted value into it; the rest
            // use the common score text.
            if (string.IsNullOrEmpty(cfgEvent.PointDescription))
                UIUitls.Set(scoreLabel, Locale.Text(LocaleKey.Activity_score, GameUtils.FormatStr(valueTimp, _formatNumber(point / valueStep))));
            else
                UIUitls.Set(scoreLabel, GameUtils.FormatStr(cfgEvent.PointDescription, GameUtils.FormatStr(valueTimp, _formatNumber(point / valueStep))));
            // The thing grid gets the item width minus 50, or minus 200 when the finish or
            // progress state is shown.
            float rewardLWidth = itemWidth - 50;
            // Reached targets show as finished even in the progress layout; progress text such as
            // 120/300 only shows for targets not yet reached.
            if (currPoint >= point)
            {
                itemType.selectedPage = "finish";
                rewardLWidth = itemWidth - 200;
            }
            else if (showProgress)
            {
                itemType.selectedPage = "progress";
                rewardLWidth = itemWidth - 200;
                UIUitls.Set(currentLabel, GameUtils.FormatStr("{0}[color=#64503a]/{1}[/color]", _formatNumber(currPoint / valueStep), _formatNumber(point / valueStep)));
            }
            else
            {
                itemType.selectedPage = "reward";
            }

            if (!string.IsNullOrEmpty(cfgPointAward.ThingIds))
            {
                Dictionary<string, int> thingsDict = new Dictionary<string, int>();
                // ThingIds and Numbers are parallel comma lists; a repeated id keeps its first
                // count, and a non-numeric or missing count throws.
                string[] tidArr = cfgPointAward.ThingIds.Split(',');
                string[] numberArr = cfgPointAward.Numbers.Split(',');
                for (int i = 0; i < tidArr.Length; i++)
                {
                    string tid = tidArr[i];
                    if (!thingsDict.ContainsKey(tid))
                    {
                       thingsDict.Add(tid, int.Parse(numberArr[i]));
                    }
                }

                List<string> thingIdList = thingsDict.Keys.ToList();
                UIUitls.SetList(rewardList, delegate (int index, GObject item)
                {
                    GButton cmp = item as GButton;
                    string tid = thingIdList[index];
                    cmp.data = tid;
                    var icon = cmp.GetChild("icon");
                    (icon as UIThingIcon).InitWithTid(tid);
                    if (Config.Inst.ResourceHash.Contains(tid))
                        cmp.title = "+" + GameUtils.FormatNumber(thingsDict[tid]);
                    else
                        cmp.title = "x" + thingsDict[tid];
                }, delegate(EventContext context) 
                {
                    GButton btn = context.data as GButton;
                    UIManager.Inst.PopupV(UI.components.UIThingInfoPop.CreateInstance().InitWithTid(btn.data.ToString(), true), btn);
                });

                // Columns are the grid width over 70 plus the column gap, e.g. 742 and gap 4 give
                // 10; 23 things then need 3 lines, each 80 high plus 2 line gaps.
                int cCnt = Mathf.FloorToInt(rewardLWidth / (70 + rewardList.columnGap));
                int lintCnt = Mathf.CeilToInt(thingIdList.Count / (1.0f * cCnt));
                rewardList.lineCount = lintCnt;
                rewardList.numItems = thingIdList.Count;
                rewardList.SetSize(rewardLWidth, lintCnt*80 + (lintCnt -1)*rewardList.lineGap);
                EnsureBoundsCorrect();
            }
            gotoButton.onClick.Set(delegate()
            {
                // Opens the shop with empty params whatever the award.
                UIManager.Inst.OpenFull<UI.shop.ShopView>(new Params());
            });
        }

        private string _formatNumber(float number)
        {
            // Group separators and up to two decimals, e.g. 1234.5 gives 1,234.5 and 50 gives 50.
            return number.ToString("###,##0.##");
        }

        public static UIScoreRewardItem CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIScoreRewardItem).Namespace);
            return (UIScoreRewardItem)UIPackage.CreateObject("activity", "ScoreRewardItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            itemType = GetControllerAt(0);
            scoreLabel = (GTextField)GetChildAt(1);
            rewardList = (GList)GetChildAt(2);
            currentLabel = (GTextField)GetChildAt(4);
            gotoButton = (GButton)GetChildAt(5);
        }
    }
}
