/*
 * Shows one union technology, chosen by the "tid" view parameter, and lets the user donate to it,
 * recommend it or start its research. BeforeData sets the fixed parts: icon, name, description and
 * coin reward. SetData works out the level, the effect values, the point progress and which state
 * page to show, from the config upgrade rows and the user's technology record. It caches
 * dataUnionTech and techNextUpgrade, which the click handlers and per-tick timers then read.
 * Button clicks only send commands; the results return as data changes that rerun SetData or
 * RecommendControl. SearchCompare orders union gifts by id.
 */
using config;
using data;
using nornera.proto;
using System.Collections.Generic;
using UnityEngine;

namespace UI.union
{
    public class UnionDonateView : BaseView<UIUnionDonate>
    {
        /// <summary>
        /// Config key of the technology; it indexes UnionTechnologyHash and
        /// UnionTechnologyUpgradeHashList.
        /// </summary>
        private string _tid;
        /// <summary>
        /// Server record id, 0 while the union has no record for this technology; the cancel and
        /// research commands send it.
        /// </summary>
        private int _technologyId;
        /// <summary>
        /// The user's record for this technology, null when none exists yet.
        /// </summary>
        private nornera.proto.UnionTechnology dataUnionTech;
        /// <summary>
        /// Config row for the next level; it is set only when a next level exists and is not
        /// cleared between refreshes.
        /// </summary>
        private UnionTechnologyUpgrade techNextUpgrade;

        public UnionDonateView()
        {
        }

        protected override UIUnionDonate InitUI()
        {
            return UIUnionDonate.CreateInstance();
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        protected override void Handle()
        {
            UI.resDonateButton.onClick.Set(() =>
            {
                // With donations left, donate resources if the user holds enough, otherwise open
                // quick-buy for the shortfall item; with none left, offer to reset the count for
                // DonationResetDiamond diamonds.
                var timesLeft = UnionCommon.Inst.DonateLeftResourceTimes();
                if (timesLeft > 0)
                {
                    var leftResourceNum = UICommon.Inst.GetCityResById(techNextUpgrade.ResourceId);
                    if (leftResourceNum < techNextUpgrade.ResourceNumber)
                    {
                        UICommon.Inst.OpenQuickBuyView(techNextUpgrade.ResourceId, techNextUpgrade.ResourceNumber, BackgroundOption.DIAMOND);
                    }
                    else
                    {
                        Params param = new Params();
                        param.Add("tid", _tid);
                        param.Add("useDiamond", false);
                        SendCommand(CommandType.DONATE_UNION_TECHNOLOGY, param);

                    }
                }
                else
                {
                    Confirm(MessageKey.UnionDonate_reset,
                    () =>
                    {
                        SendCommand(CommandType.RESET_DONATION_TIMES, new Params());
                    },
                    null,
                    Config.Inst.Constants.DonationResetDiamond);
                }
            });

            // The diamond donation makes no local check here; the cost shown on the button comes
            // from DonateNeedDiamond.
            UI.diamondDonateButton.onClick.Set(() =>
            {
                Params param = new Params();
                param.Add("tid", _tid);
                param.Add("useDiamond", true);
                SendCommand(CommandType.DONATE_UNION_TECHNOLOGY, param);
            });

            UI.recommendButton.onClick.Set(() =>
            {
                int recommendNums = UnionCommon.Inst.GetRecommendUnionTechnologys().Count;
                Params param = new Params();
                param.Add("tid", _tid);
                SendCommand(CommandType.RECOMMEND_UNION_TECHNOLOGY, param);
            });

            UI.cancelButton.onClick.Set(() =>
            {
                Params param = new Params();
                param.Add("technologyId", _technologyId);
                SendCommand(CommandType.CANCEL_RECOMMEND_UNION_TECHNOLOGY, param);
            });

            UI.researchButton.onClick.Set((context) =>
            {
                Params param = new Params();
                param.Add("technologyId", _technologyId);
                SendCommand(CommandType.RESEARCH_UNION_TECHNOLOGY, param);
                // StopPropagation keeps the click from reaching parent elements.
                context.StopPropagation();
            }
            );
        }

        protected override void BeforeData()
        {
            _tid = ViewParam.GetString("tid");
            SetUnionTechnologyInfo();
        }

        protected override void SetData()
        {
            SetUnionTechnology();
        }

        private void SetUnionTechnologyInfo()
        {
            var unionTechnologyConfig = Config.Inst.UnionTechnologyHash[_tid];

            (UI.techIcon as UIUnionTechIcon).InitWithTid(_tid);
            UIUitls.Set(UI.techName, unionTechnologyConfig.Name);

            string desc = unionTechnologyConfig.Description;
            // Uses the buff's description when the technology has none; TryGetValue leaves
            // userBuff null for an unknown buff, keeping the empty text.
            if (string.IsNullOrEmpty(desc) && !string.IsNullOrEmpty(unionTechnologyConfig.Buff))
            {
                config.UserBuff userBuff;
                Config.Inst.UserBuffHash.Dict.TryGetValue(unionTechnologyConfig.Buff, out userBuff);
                if (userBuff != null)
                {
                    desc = userBuff.Description;
                }
            }
            UIUitls.Set(UI.techDesc, desc);

            (UI.rewardIcon as UIResourceIcon).InitWithRid(Config.Inst.ResourceIds.UnionCoinsId);
            UIUitls.Set(UI.rewardCoinLabel, GameUtils.FormatThousandNumber(Config.Inst.Constants.DonationUnionCoins));

        }

        private void SetUnionTechnology()
        {
            var unionTechnologyConfig = Config.Inst.UnionTechnologyHash[_tid];
            dataUnionTech = Data.Inst.UnionTechnologyByTid(_tid);

            // A missing record counts as id 0, level 0 and 0 points.
            _technologyId = dataUnionTech == null ? 0 : dataUnionTech.id;
            int level = dataUnionTech == null ? 0 : dataUnionTech.level;
            UIUitls.Set(UI.techLevel, GameUtils.FormatStr("Lv.{0}", level));

            //捐赠进度条的进度
            int technologyPoint = dataUnionTech == null ? 0 : dataUnionTech.point;

            //捐赠推荐的显示
            UI.recommendIcon.visible = dataUnionTech == null ? false : dataUnionTech.recommend;

            int maxLevel = UnionCommon.Inst.TechnologyUpgradeMaxLevel(_tid);
            float currLevelEffectValue = 0;
            float nextLevelEffectValue = 0;
            // Upgrade rows are zero-based per level: row [n-1] holds level n, and row [level] is
            // the next one; at level 2 of 5, the current effect comes from [1] and the next from
            // [2], while at level 5 no next row is read and nextLvGp is hidden.
            if (dataUnionTech == null)
            {
                if (maxLevel > 0)
                {
                    // Without a record, the first row is the next upgrade and the current effect
                    // stays 0.
                    techNextUpgrade = Config.Inst.UnionTechnologyUpgradeHashList[_tid][0];
                    nextLevelEffectValue = techNextUpgrade.EffectValue == null ? 0 : (float)techNextUpgrade.EffectValue;
                }
            }
            else if (level >= 0 && level <= maxLevel)
            {
                if (level > 0)
                {
                    var currUpgrade = Config.Inst.UnionTechnologyUpgradeHashList[_tid][level - 1];
                    currLevelEffectValue = currUpgrade.EffectValue == null ? 0 : (float)currUpgrade.EffectValue;
                }

                if (level < maxLevel)
                {
                    techNextUpgrade = Config.Inst.UnionTechnologyUpgradeHashList[_tid][level];
                    nextLevelEffectValue = techNextUpgrade.EffectValue == null ? 0 : (float)techNextUpgrade.EffectValue;
                }
            }

            UI.nextLvGp.visible = level < maxLevel;
            string formatString = string.Empty;
            // A technology with its own description always shows "+"; otherwise the buff type
            // decides the sign and whether a percent is shown.
            if (!string.IsNullOrEmpty(unionTechnologyConfig.Description))
            {
                formatString = "+{0}";
            }
            else if (!string.IsNullOrEmpty(unionTechnologyConfig.Buff))
            {
                var buffConfig = Config.Inst.UserBuffHash[unionTechnologyConfig.Buff];
                if (buffConfig.Type == "valueBuff")
                {
                    formatString = "+{0}";
                }
                else if (buffConfig.Type == "percentBuff")
                {
                    formatString = "+{0:N1}%";
                }
                else if (buffConfig.Type == "valueDeBuff")
                {
                    formatString = "-{0}";
                }
                else if (buffConfig.Type == "percentDeBuff")
                {
                    formatString = "-{0:N1}%";
                }
            }
            UIUitls.Set(UI.curLvValue, GameUtils.FormatStr(formatString, GameUtils.FormatThousandNumber(currLevelEffectValue)));
            UIUitls.Set(UI.nextLvValue, GameUtils.FormatStr(formatString, GameUtils.FormatThousandNumber(nextLevelEffectValue)));

            ///控制页面及里面的元素显示，需要数据判断
            if (maxLevel == level && maxLevel != 0)
            {
                // Pages are checked in order: top only when the level equals a non-zero max, then
                // queue while upgrading, then research or donate from the points.
                UI.stateControl.SetSelectedPage("top");
                //顶级，无需显示捐赠的内容，进度条直接显示100%
                UI.pointProgress.value = UI.pointProgress.max;
                var pointProgressLabel = UI.pointProgress.GetChild("value").asTextField;
                pointProgressLabel.text = string.Empty;
            }
            else if (dataUnionTech != null && 
                dataUnionTech.state == nornera.proto.UnionTechnology.StateType.STATE_UPGRADING)
            {
                UI.stateControl.SetSelectedPage("queue");
                UIUitls.Set(UI.levelLabel, GameUtils.FormatStr("Lv.{0}", level));
                UIUitls.Set(UI.nextLevelLabel, GameUtils.FormatStr("Lv.{0}", level + 1));
                UIUitls.Set(UI.stateTxt, Locale.Text(LocaleKey.UnionDonate_researching));
                var canResearch = UnionCommon.Inst.CheckPrivilege(Config.Inst.UnionPrivilegeIds.ResearchUnionTechnologyId, true);
                if (!canResearch)
                {
                    UIUitls.Set(UI.stateTxt, Locale.Text(LocaleKey.UnionDonate_limit));
                }
            }
            else if (techNextUpgrade != null)
            {
                // Points are cumulative, so progress is measured from the previous level's
                // threshold: with a row [1] of 300, a row [2] of 700 and 450 points at level 2,
                // the bar shows 150/400.
                int nextLevelNeedPoint = level == 0 ? techNextUpgrade.UpgradeNeedPoint : techNextUpgrade.UpgradeNeedPoint - 
                    Config.Inst.UnionTechnologyUpgradeHashList[_tid][level - 1].UpgradeNeedPoint;
                technologyPoint = level == 0 ? technologyPoint :  technologyPoint - 
                    Config.Inst.UnionTechnologyUpgradeHashList[_tid][level - 1].UpgradeNeedPoint;
                // Clamps the value so the bar and label never exceed the requirement.
                if (technologyPoint >= nextLevelNeedPoint)
                {
                    technologyPoint = nextLevelNeedPoint;
                }


                UI.pointProgress.value = technologyPoint;
                UI.pointProgress.max = nextLevelNeedPoint;
                var pointProgressLabel = UI.pointProgress.GetChild("value").asTextField;
                UIUitls.Set(pointProgressLabel, GameUtils.FormatStr("{0}/{1}", GameUtils.FormatThousandNumber(technologyPoint), GameUtils.FormatThousandNumber(nextLevelNeedPoint)));
                if (technologyPoint >= nextLevelNeedPoint)
                {
                    // Full points switch to the research page; the research button appears only
                    // for members with the research privilege.
                    UI.stateControl.SetSelectedPage("research");
                    var privilege = UnionCommon.Inst.CheckPrivilege(Config.Inst.UnionPrivilegeIds.ResearchUnionTechnologyId, true);
                    UI.researchButton.visible = privilege;
                    var researchButtonLabel = UI.researchButton.GetChild("label").asTextField;
                    UIUitls.Set(researchButtonLabel, GameUtils.FormatLeftTime(techNextUpgrade.Time));
                    UIUitls.Set(UI.stateTxt, Locale.Text(LocaleKey.UnionDonate_full));
                    var canResearch = UnionCommon.Inst.CheckPrivilege(Config.Inst.UnionPrivilegeIds.ResearchUnionTechnologyId, true);
                    if (!canResearch) {
                        UIUitls.Set(UI.stateTxt, Locale.Text(LocaleKey.UnionDonate_limit));
                    }
                }
                else
                {
                    UI.stateControl.SetSelectedPage("donate");
                    var diamondDonateLabel = UI.diamondDonateButton.GetChild("label").asTextField;
                    UIUitls.Set(diamondDonateLabel, UnionCommon.Inst.DonateNeedDiamond());
                    (UI.resDonateButton as UIButton).InitWithResource(techNextUpgrade.ResourceId);
                    // The resource button shows the next row's resource icon and the amount each
                    // donation costs.
                    var resDonateLabel = UI.resDonateButton.GetChild("label").asTextField;
                    UIUitls.Set(resDonateLabel, techNextUpgrade.ResourceNumber);
                    SetDonationLog();
                }
            }
            RecommendControl();
        }

        private void RecommendControl()
        {
            // Both buttons start hidden. With the research privilege and no record only recommend
            // shows; with a record the recommend flag picks one of the two.
            UI.recommendButton.visible = false;
            UI.cancelButton.visible = false;
            var privilege = UnionCommon.Inst.CheckPrivilege(Config.Inst.UnionPrivilegeIds.ResearchUnionTechnologyId, true);
            if (privilege)
            {
                var unionTech = Data.Inst.UnionTechnologyByTid(_tid);
                if (unionTech != null)
                {
                    UI.recommendButton.visible = !unionTech.recommend;
                    UI.cancelButton.visible = unionTech.recommend;
                }
                else
                {
                    UI.recommendButton.visible = true;
                }
            }
        }

        private void SetDonationLog()
        {
            SetDonateResourceTimes();
            // The recovery countdown only runs while the donation count is below its maximum.
            if (!UnionCommon.Inst.DonationResourceTimesIsMax())
            {
                RecoverCoutnDown();
            }
        }

        private void SetDonateResourceTimes()
        {
            var totalTimes = Config.Inst.Constants.DonationResourceTimes;
            var leftTimes = UnionCommon.Inst.DonateLeftResourceTimes();
            // Red marks that no resource donations are left.
            if (leftTimes == 0)
                UI.colorState.SetSelectedPage("red");
            else
                UI.colorState.SetSelectedPage("green");
            UIUitls.Set(UI.donateLimitLabel, GameUtils.FormatStr("{0}/{1}", leftTimes, totalTimes));
        }

        public override void TimeProgress()
        {
            TimeLeftDown();
            TimeCountDown();
        }

        /// <summary>
        /// Acts only on the donate page; once the count is full, it refreshes the counter and
        /// clears the countdown, except at the second equal to donationStartTime.
        /// </summary>
        private void TimeLeftDown()
        {
            if (UI.stateControl.selectedPage.Equals("donate"))
            {
                if (!UnionCommon.Inst.DonationResourceTimesIsMax())
                {
                    RecoverCoutnDown();
                }
                else
                {
                    if (GameUtils.NowUTC() != Data.Inst.UserDonationLog.donationStartTime)
                    {
                        SetDonateResourceTimes();
                        UIUitls.Set(UI.donateCdLabel, string.Empty);
                    }
                }
            }
        }

        private void TimeCountDown()
        {
            if (dataUnionTech != null)
            {
                // Progress is the percentage of time elapsed; for a start of 1000, an end of 1600
                // and now 1450, total is 600, left is 150 and the value is 75, and clamping left
                // at 0 keeps it at 100 once the time ends.
                var totalSeconds = dataUnionTech.stateEndTime - dataUnionTech.stateStartTime;
                var leftSeconds = dataUnionTech.stateEndTime - GameUtils.NowUTC();

                if (leftSeconds < 0) leftSeconds = 0;

                UI.queueProgress.value = (100 * (totalSeconds - leftSeconds) / (float)totalSeconds);
                var queueProgressLabel = UI.queueProgress.GetChild("value").asTextField;
                UIUitls.Set(queueProgressLabel, GameUtils.FormatLeftTime(leftSeconds));
            }
        }

        private void RecoverCoutnDown()
        {
            var recoverGoneTime = UnionCommon.Inst.DonateRecoverGoneTime();
            // The label updates only while time remains in the current cycle; remaining equal to
            // the full recovery time marks a cycle that just restarted, so the counter is
            // refreshed then.
            int remainSeconds = Config.Inst.Constants.DonationRecoverTime - recoverGoneTime;
            if (remainSeconds > 0)
            {
                UIUitls.Set(UI.donateCdLabel, LocaleText(LocaleKey.UnionDonate_recover, GameUtils.FormatLeftTime(remainSeconds)));
                if (remainSeconds == Config.Inst.Constants.DonationRecoverTime)
                {
                    if (!UnionCommon.Inst.DonationResourceTimesIsMax() && GameUtils.NowUTC() != Data.Inst.UserDonationLog.donationStartTime)
                    {
                        SetDonateResourceTimes();
                    }
                }
            }
        }

        public void CritEffect(int critRatio)
        {
            // Plays the crit effect at a fixed position on this view.
            UIEffect.Inst.DoCritEffect(critRatio, UI, new Vector2(320f, 300f));
        }
		protected override DataType[] DataInterests()
		{
			return new DataType[] {DataType.UNION_TECHNOLOGYS, DataType.USER, DataType.USER_DONATION_LOG};
		}
		
		protected override void HandleDataChange(DataType dataType)
		{
			// A user change can alter privileges, so only the recommend buttons are recomputed;
			// technology or donation log changes rerun the full SetData.
			switch (dataType)
			{
				case DataType.USER:
					RegisterDataHandler(() => this.RecommendControl());
					break;
				default:
					RegisterDataHandler(() => this.SetData());
					break;
			}
		}
    }




    /// <summary>
    /// Orders UserUnionGift by ascending id.
    /// </summary>
    internal class SearchCompare : IComparer<UserUnionGift>
    {
        public SearchCompare()
        {
        }
        public int Compare(UserUnionGift entity1, UserUnionGift entity2)
        {
            return entity1.id.CompareTo(entity2.id);
        }
    }
}
