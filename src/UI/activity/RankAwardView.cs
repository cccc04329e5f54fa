/*
 * Shows the rank reward tiers of an event, opened with eventId, eid and rankAward params. It sets
 * the title and a description that differs for the solo and hell events, then picks the rank award
 * table for the player's castle level and fills the reward list with one item per rank range.
 */
using FairyGUI;
using data;
using config;
using manager;
using System;
using System.Collections.Generic;
using nornera.proto;
using System.Text;

namespace UI.activity
{
    public class RankAwardView : BaseView<UIRankRewardActivity>
    {
        private int _eventId;

        public RankAwardView()
        {

        }

        protected override UIRankRewardActivity InitUI()
        {
            return UIRankRewardActivity.CreateInstance();
        }

        protected override void BeforeData()
        {
            _eventId = ViewParam.GetInt("eventId");
            string eid = ViewParam.GetString("eid");
            string rankAward = ViewParam.GetString("rankAward");

            // Indexing EventHash throws if eid has no config entry.
            Event cfgEvent = Config.Inst.EventHash[eid];
            UIUitls.Set(UI.activityNameLabel, cfgEvent.Title);
            if (eid != Config.Inst.EventIds.SoloEventId && eid != Config.Inst.EventIds.HellEventId)
            {
                UIUitls.Set(UI.descLabel, Locale.Text(LocaleKey.RankAward_descRes));
            }
            else
            {
                UIUitls.Set(UI.descLabel, LocaleText(LocaleKey.RankAward_desc));
            }

            Dictionary<int/*城堡等级*/ , List<EventRankAward>> castleRankListDict;
            if (!string.IsNullOrEmpty(rankAward) && Config.Inst.rankAwardListDict.TryGetValue(rankAward, out castleRankListDict))
            {
                List<EventRankAward> rankAwardList;
                UserPointEvent userEvent = Data.Inst.UserPointEventByEventId(_eventId);
                int castleMaxLevel = BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.CastleId);
                // Without a user record the max castle level is used.
                int castleCurrLevel = userEvent == null ? castleMaxLevel : userEvent.castleLevel;
                List<int> castleLevelList = new List<int>();
                foreach (var item in castleRankListDict)
                {
                    castleLevelList.Add(item.Key);
                }
                // Keys sorted high to low so the loop below finds the highest key not above the
                // player's level, e.g. keys 0, 10, 20 and level 15 pick 10.
                castleLevelList.Sort(delegate(int a, int b)
                {
                    return b.CompareTo(a);
                });
                // Stays 0 when every key is above the level; the list is then filled only if a
                // level-0 table exists.
                int currCastleLevel = 0;
                for (int i = 0; i < castleLevelList.Count;i++ )
                {
                    int castleLevel = castleLevelList[i];
                    if (castleCurrLevel >= castleLevel)
                    {
                        currCastleLevel = castleLevel;
                        break;
                    }
                }

                if (castleRankListDict.TryGetValue(currCastleLevel, out rankAwardList))
                {
                    UIUitls.SetList(UI.rewardList, delegate(int index, GObject item)
                    {
                        UIRankRewardItem cmp = item as UIRankRewardItem;
                        EventRankAward rank = rankAwardList[index];
                        // Each item starts one after the previous item's MaxRank, so ranges follow
                        // the table order, e.g. MaxRanks 3 and 10 give 1~3 then 4~10.
                        int lastRank = 0;
                        if (index > 0)
                        {
                            lastRank = rankAwardList[index - 1].MaxRank;
                        }
                        cmp.InitWithAward(rank, lastRank);
                    });
                    UI.rewardList.scrollItemToViewOnClick = false;
                    UI.rewardList.numItems = rankAwardList.Count;
                }
            }
        }

        protected override void SetData()
        {

        }
    }
}
