/*
 * One row of the rank reward list: shows the rank or rank range and a grid of awarded things, each
 * opening an info popup when tapped. Children are bound by index in ConstructFromXML, so the
 * package layout order must match.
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

    public class UIRankRewardItem : GComponent
    {
        public Controller rank;
        public GTextField goodRankLabel;
        public GTextField rankLabel;
        public GList rewardList;
        public const string URL = "ui://t5vm5jngukmr9";

        public void InitWithAward(config.EventRankAward cfgRankAward, int lastRank)
        {
            // A range of one rank selects the controller page named after that number; longer
            // ranges select "more", e.g. lastRank 3 and MaxRank 10 show 4~10.
            int minRank = lastRank + 1;
            if (minRank == cfgRankAward.MaxRank)
            {
                rank.SetSelectedPage(minRank.ToString());
                UIUitls.Set(goodRankLabel, Locale.Text(LocaleKey.Common_rank, minRank));
            }
            else
            {
                rank.SetSelectedPage("more");
                UIUitls.Set(rankLabel, Locale.Text(LocaleKey.Common_rank, minRank + "~" + cfgRankAward.MaxRank));
            }
            if (!string.IsNullOrEmpty(cfgRankAward.ThingIds))
            {
                Dictionary<string, int> thingsDict = new Dictionary<string, int>();
                // ThingIds and Numbers are parallel comma lists; a repeated id keeps its first
                // count, and a non-numeric or missing count throws.
                string[] tidArr = cfgRankAward.ThingIds.Split(',');
                string[] numberArr = cfgRankAward.Numbers.Split(',');
                for (int i = 0; i < tidArr.Length; i++)
                {
                    string tid = tidArr[i];
                    if (!thingsDict.ContainsKey(tid))
                    {
                        thingsDict.Add(tid, int.Parse(numberArr[i]));
                    }
                }

                List<string> thingIdList = thingsDict.Keys.ToList();
                UIUitls.SetList(rewardList, delegate(int index, GObject item)
                {
                    GButton cmp = item as GButton;
                    string tid = thingIdList[index];
                    cmp.data = tid;
                    var icon = cmp.GetChild("icon");
                    (icon as UIThingIcon).InitWithTid(tid);
                    // Resource ids show a formatted "+" amount, other things an "x" count.
                    if (Config.Inst.ResourceHash.Contains(tid))
                    {
                        cmp.title = "+" + GameUtils.FormatNumber(thingsDict[tid]);
                    }
                    else
                    {
                        cmp.title = "x" + thingsDict[tid];
                    }
                }, delegate(EventContext context)
                {//显示Name
                    GButton btn = context.data as GButton;
                    // The tid stored in cmp.data identifies the thing for the popup.
                    UIManager.Inst.PopupV(UI.components.UIThingInfoPop.CreateInstance().InitWithTid(btn.data.ToString(), true), btn);
                });

                rewardList.scrollItemToViewOnClick = false;
                rewardList.columnGap = 4;
                // Lines are the thing count over four, rounded up: 5 things give 2.
                int lintCnt = Mathf.CeilToInt(thingIdList.Count / 4.0f);
                rewardList.lineCount = lintCnt;
                rewardList.numItems = thingIdList.Count;
                // Recomputes bounds so the row takes in the filled list.
                EnsureBoundsCorrect();
            }
        }

        public static UIRankRewardItem CreateInstance()
        {
            // Loads the activity package before creating the row from it.
            UIManager.Inst.AddPackage(typeof(UIRankRewardItem).Namespace);
            return (UIRankRewardItem)UIPackage.CreateObject("activity", "RankRewardItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            rank = GetControllerAt(0);
            goodRankLabel = (GTextField)GetChildAt(3);
            rankLabel = (GTextField)GetChildAt(4);
            rewardList = (GList)GetChildAt(5);
        }
    }
}
