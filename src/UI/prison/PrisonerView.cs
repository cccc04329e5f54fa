/*
 * Draws the prison grid: one slot per held prisoner, empty slots up to the current capacity, and
 * locked slots up to the next capacity the prison can reach. SetPrisonerLimit derives both
 * capacities from the prison building level and PrisonUpgradeList, sizes the list and updates the
 * buff text. LoadUsersInfo then requests user info for the held prisoners; SetListUsersInfos
 * caches the reply by uid, writes it into matching slots and recomputes the buff text from the
 * highest prisoner level. Clicking an occupied slot opens CaptiveDetailView. A building change
 * reruns only the limit step, and any other change reruns both steps.
 */
using FairyGUI;
using nornera.proto;
using System.Collections.Generic;
using UnityEngine;

namespace UI.prison
{
    public class PrisonerView : BaseView<UIPrisoner>
    {
         /// <summary>
         /// Rebuilt from each LoadUsersInfo reply. FindPrisonMaxLevel reads it, so buff text drawn
         /// before a reply uses the older contents, which are empty on first open and give level 0.
         /// </summary>
         private Dictionary<int, UserInfo> _usersInfoDict;

        /// <summary>
        /// True once the prison building reaches its upgrade max level. It picks the buffActive
        /// page and decides which text SetBoostInfo writes.
        /// </summary>
        private bool buffIsActived;
        private int maxLevel;
        private int prisonerLimit;
        /// <summary>
        /// Capacity of the first upgrade row that holds more than the current level does, and that
        /// row's level; both equal the current values when no row holds more.
        /// </summary>
        private int nextPrisonerLimit;
        private int nextPrisonerLimitLv;

        protected override UIPrisoner InitUI()
        {
            return UIPrisoner.CreateInstance();
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        protected override void BeforeData()
        {
            UI.backImg.icon = UIUitls.LoadJpg("prison", "img_prison");
            UIUitls.SetList(UI.prisonerList, RenderPrisonListItem, (context)=> {
                
                UIPrisonerItem item = (UIPrisonerItem)context.data;
                // Only slots with a positive prisonerUid open the detail view.
                if (item.prisonerUid > 0)
                {
                    Params _params = new Params();
                    _params.Add("prisonerUid", item.prisonerUid);
                    UIManager.OpenFull<CaptiveDetailView>(_params);
                }
            },false);
            _usersInfoDict = new Dictionary<int, UserInfo>();
        }

        private void RenderPrisonListItem(int index, GObject obj)
        {
            UIPrisonerItem item =(UIPrisonerItem)obj;
            // Slots are filled by index band. For example, with 3 prisoners, a limit of 5 and a
            // next limit of 8: indices 0-2 show prisoners, 3-4 show empty slots, and 5-7 show the
            // unlock level.
            if (index < data.Data.Inst.Prisoners.Count)
            {
                Prisoner prisoner = data.Data.Inst.Prisoners[index];
                item.InitWithData(prisoner);
            }
            else if (index < prisonerLimit)
            {
                item.InitWithEmpty();
            }
            else if (index < nextPrisonerLimit)
            {
                item.InitWithUnlock(nextPrisonerLimitLv);
            }
        }

        protected override void SetData()
        {
            SetPrisonerLimit();
            LoadUsersInfo();
        }

        private void SetPrisonerLimit()
        {
            string prisonId = config.Config.Inst.BuildingIds.PrisonId;
            int level = BuildingCommon.Inst.GetBuildingMaxLevel(prisonId);//监狱当前等级
            maxLevel = BuildingCommon.Inst.GetBuildingUpgradeMaxLevel(prisonId);//监狱的最大等级

            // A prison level at or above the upgrade max counts as fully upgraded and activates
            // the buff.
            buffIsActived = level >= maxLevel;
            UI.buffActive.selectedPage = buffIsActived.ToString().ToLower();

            // Runs before the capacity math because it only needs buffIsActived and the cached
            // user infos.
            SetBoostInfo();

            //监狱当前容量
            if (level > 0 && level <= maxLevel)
            {
                prisonerLimit = config.Config.Inst.PrisonUpgradeList[level - 1].PrisonerLimit;
            }

            //监狱下一级容量
            nextPrisonerLimit = prisonerLimit;
            nextPrisonerLimitLv = level;
            // Finds the first row whose capacity exceeds the current one. For example, with limits
            // [2,2,3,3,4] at level 2 (limit 2), row index 2 matches, giving a next limit of 3 at
            // level 3. If no row exceeds it, the next values stay at the current ones and no
            // locked slots appear.
            for (int i = 0; i < config.Config.Inst.PrisonUpgradeList.Array.Count; i++)
            {
                config.PrisonUpgrade prisonUpgrade = config.Config.Inst.PrisonUpgradeList[i];
                //下一级容量应该是当前容量>下一级容量的第一条，借此来获得对应等级
                if (prisonUpgrade.PrisonerLimit > prisonerLimit)
                {
                    nextPrisonerLimit = prisonUpgrade.PrisonerLimit;
                    nextPrisonerLimitLv = i + 1;
                    break;
                }
            }            

            UIUitls.Set(UI.prisonerLabel,
                LocaleText(LocaleKey.Prisoner_number, 
                new object[] {
                data.Data.Inst.Prisoners.Count.ToString(), prisonerLimit }));

            // The minimum-castle-level hint shows only while the prison holds no prisoners.
            string tip = data.Data.Inst.Prisoners.Count <= 0 ? LocaleText(LocaleKey.Prisoner_minCastleLevel, new object[] { config.Config.Inst.Constants.CaptureMinCastleLevel }) : string.Empty;
            UIUitls.Set(UI.noPrisonTip, tip);

            // numItems赋为容量值，解锁一格后不需要重新赋值。一行4个
            UI.prisonerList.EnsureBoundsCorrect();
            // Four slots per row, so a next limit of 10 gives CeilToInt(2.5) = 3 lines.
            UI.prisonerList.lineCount = Mathf.CeilToInt(nextPrisonerLimit / 4f);
            UI.prisonerList.numItems = nextPrisonerLimit;
        }

        private void LoadUsersInfo()
        {
            LoadUsersInfoReq _req = new LoadUsersInfoReq();
            // Runs even with no prisoners, in which case the request carries an empty uid list.
            foreach (Prisoner prisoner in data.Data.Inst.Prisoners)
            {
                _req.searchUids.Add(prisoner.prisonerUid);
            }

            HandleProcess(MsgId.ID_LOAD_USERS_INFO, ProtoUtils.ToArray(_req), delegate (byte[] pbByteArray)
            {
                LoadUsersInfoResp _resp = ProtoUtils.ParseFrom<LoadUsersInfoResp>(pbByteArray);
                if (_resp.code == 0)
                {
                    if (_resp.userInfos != null)
                    {
                        SetListUsersInfos(_resp.userInfos);
                    }
                }
                else
                {
                    ReportNetError(_resp.code);
                }
            });
        }

        public void SetListUsersInfos(List<UserInfo> userInfos)
        {
            // Dictionary.Add throws if the reply repeats a uid.
            _usersInfoDict.Clear();
            foreach (UserInfo userInfo in userInfos)
            {
                _usersInfoDict.Add(userInfo.uid, userInfo);
            }
            // Recomputed here because the highest prisoner level can only be known once the user
            // infos have arrived.
            SetBoostInfo();
            //俘虏数量没有变化的时候只需要赋值自己的信息
            foreach (GObject child in UI.prisonerList.GetChildren())
            {
                UIPrisonerItem item = child as UIPrisonerItem;
                UserInfo userInfo;
                if (item.prisonerUid > 0 && _usersInfoDict.TryGetValue(item.prisonerUid, out userInfo))
                {
                    item.SetUserInfo(userInfo);
                }
            }
        }

        private void SetBoostInfo()
        {
            int level = FindPrisonMaxLevel();
            if (buffIsActived)
            {
                // The buff shown is always the army attack rate buff; its percentage comes from
                // the UserUpgrade row for the highest prisoner level.
                config.UserBuff userBuff = config.Config.Inst.UserBuffHash[config.Config.Inst.BuffIds.ArmyATKRateId];
                float num = 0;
                // The level is used as a 1-based index into UserUpgradeList, so 0 or an
                // out-of-range level shows +0. For example, level 12 reads row 11 and shows "Title
                // +value%".
                if (level > 0 && level <= config.Config.Inst.UserUpgradeList.Array.Count)
                {
                    config.UserUpgrade userUpgrade = config.Config.Inst.UserUpgradeList[level-1];
                    num = userUpgrade.AttackValue;
                }
                UIUitls.Set(UI.boostLabel, GameUtils.FormatStr("{0} +{1}%", new object[] { userBuff.Title, num.ToString() }));

                UI.maxLvLabel.visible = true;
                UIUitls.Set(UI.maxLvLabel, LocaleText(LocaleKey.Prisoner_maxLevel, new object[] { level.ToString() }));
            }
            else
            {
                // While the buff is inactive, the text names the prison level that activates it.
                // The highest prisoner level is shown only when at least one level is known.
                if (level > 0)
                {
                    UIUitls.Set(UI.boostLabel, LocaleText(LocaleKey.Prisoner_activedBuff, new object[] { maxLevel }));
                    UI.maxLvLabel.visible = true;
                    UIUitls.Set(UI.maxLvLabel, LocaleText(LocaleKey.Prisoner_maxLevel, new object[] { level }));
                } else {
                    UI.maxLvLabel.visible = false;
                    UIUitls.Set(UI.boostLabel, LocaleText(LocaleKey.Prisoner_activedBuff, new object[] { maxLevel }));
                }                
            }
        }

        private int FindPrisonMaxLevel()
        {
            int level = 0;
            foreach (Prisoner prisoner in data.Data.Inst.Prisoners)
            {
                UserInfo um;
                _usersInfoDict.TryGetValue(prisoner.prisonerUid, out um);
                if (um != null)
                {
                    int ulvl = um.level;
                    if (ulvl > level) level = ulvl;
                }
            }
            return level;
        }

        public override void TimeProgress()
        {
            // Each tick forwards to every slot so that each one can update its own timer.
            GObject[] objects = UI.prisonerList.GetChildren();
            foreach (GObject obj in objects)
            {
                UIPrisonerItem item = (UIPrisonerItem)obj;
                item.TimeProgress();
            }
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.BUILDINGS, DataType.PRISONERS  };
        }

        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.BUILDINGS:
                    RegisterDataHandler(SetPrisonerLimit);
                    break;
                // PRISONERS falls through to default, so both reload the capacity and the user
                // infos.
                case DataType.PRISONERS:
                default:
                    RegisterDataHandler(SetData);
                    break;
            }
        }
    }
}
