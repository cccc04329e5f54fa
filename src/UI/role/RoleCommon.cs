/*
 * Collects shared role-screen logic behind one lazily created instance, reading live player state
 * from data.Data.Inst and static tables from Config.Inst. It turns these into armor lists grouped
 * by slot, talent point totals, formatted stat strings, upgrade checks and red-dot states that it
 * writes straight into FairyGUI controllers by page name. The instance also holds two pieces of
 * state. One is the shop list with its recommended entry, kept current by the time-tick methods.
 * The other is a marquee notice queue, filled by ConstructGameNotice and drained one round at a
 * time by AGameNotice. NpcTipExtraClient decides whether a single NPC tip has pending work, and
 * NpcTipWaitToDo runs it over a set of tip ids and returns the first one that can be acted on.
 */
using System;
using System.Collections.Generic;
using config;
using FairyGUI;
using manager;
using nornera.proto;
using UI.components;
using UI.main;
using UI.shop;
using UI.union;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using Spine.Unity;
using Armor = nornera.proto.Armor;
using Goods = nornera.proto.Goods;
using Hero = nornera.proto.Hero;
using Marquee = nornera.proto.Marquee;
using Talent = nornera.proto.Talent;
using Technology = nornera.proto.Technology;
using Building = nornera.proto.Building;

namespace UI.role
{
    /// <summary>
    /// Stateless helpers live here alongside two stateful parts, the shop list and the notice
    /// queue, so code that needs that state must go through Inst and not a new instance.
    /// </summary>
    public class RoleCommon
    {
        /// <summary>
        /// GetTalentTidsByType compares against this value and sends every other type string,
        /// including TALENT_DEVELOP, to the develop talent line.
        /// </summary>
        public const string TALENT_MILITORY = "military";
        public const string TALENT_DEVELOP = "develop";

        public RoleCommon()
        {
        }

        /// <summary>
        /// Rebuilt from scratch on every ArmorDic read and holds no grouping between reads.
        /// </summary>
        private Dictionary<string, List<Armor>> _armorDic = null;
        private static RoleCommon _instance;

        /// <summary>
        /// Creates the instance on first read and returns that same instance afterwards.
        /// </summary>
        public static RoleCommon Inst
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RoleCommon();
                }

                return _instance;
            }
        }

        public Dictionary<string, List<Armor>> ArmorDic
        {
            get
            {
                // Each read builds a new dictionary, so callers get a snapshot of
                // data.Data.Inst.Armors at that moment, and changes made to the returned lists are
                // not kept.
                _armorDic = new Dictionary<string, List<Armor>>();
                // All six slot keys from GetPosition(0..5) are created up front, so indexing by
                // any valid slot name finds a list even when no armor sits in that slot.
                for (int i = 0; i < 6; i++)
                {
                    List<Armor> armorList = new List<Armor>();
                    _armorDic.Add(GetPosition(i), armorList);
                }

                List<Armor> armors = data.Data.Inst.Armors;
                foreach (Armor armor in armors)
                {
                    // The config row for each owned armor supplies its slot; an armor whose
                    // Position is not one of the six names is left out by the ContainsKey check
                    // rather than added under a new key.
                    config.Armor configArmor = config.Config.Inst.ArmorHash[armor.aid];
                    if (_armorDic.ContainsKey(configArmor.Position))
                    {
                        _armorDic[configArmor.Position].Add(armor);
                    }
                }

                return _armorDic;
            }
        }

        /// <summary>
        /// Slot order 0..5 is weapon, helmet, clothes, boots, trousers, accessory. Any index
        /// outside 0..5 returns an empty string, which matches no ArmorDic key and gives 0 in
        /// GetArmorMemoryIdByPosition.
        /// </summary>
        public string GetPosition(int index)
        {
            switch (index)
            {
                case 0:
                    return "weapon";
                case 1:
                    return "helmet";
                case 2:
                    return "clothes";
                case 3:
                    return "boots";
                case 4:
                    return "trousers";
                case 5:
                    return "accessory";
                default:
                    return string.Empty;
            }
        }

        //根据装备位置，获取Memory中的装备id
        public int GetArmorMemoryIdByPosition(string position, ArmorMemory memory)
        {
            // Unknown position strings, including the empty string from GetPosition, fall to the
            // default case and return 0.
            switch (position)
            {
                case "weapon":
                    return memory.weaponId;
                case "helmet":
                    return memory.helmetId;
                case "clothes":
                    return memory.clothesId;
                case "boots":
                    return memory.bootsId;
                case "accessory":
                    return memory.accessoryId;
                case "trousers":
                    return memory.trousersId;
                default :
                    return 0;
            }
        }

        /// <summary>
        /// Scans the blacklist linearly and returns the matching entry's own id, not the uid. A
        /// result of 0 means the user is not on the list.
        /// </summary>
        public int GetBlackListIdByUid(int targetUid)
        {
            List<UserBlacklist> allBlacks = data.Data.Inst.UserBlacklists;
            foreach(UserBlacklist one in allBlacks)
            {
                if(targetUid==one.targetUid)
                {
                    return one.id;
                }
            }

            return 0;
        }

        #region 天赋士兵

        //天赋点总数
        public int TalentPointAll()
        {
            // The total is the talent-point buff, truncated to int, plus the points granted at the
            // user's level. For example, buff value 3.7 at level 5 gives 3 +
            // UserUpgradeList[4].TalentPoint.
            int buffValue = 0;
            nornera.proto.UserBuff buff = data.Data.Inst.UserBuffByBuffId(Config.Inst.BuffIds.TalentPointId);
            if (buff != null)
            {
                buffValue = (int) (buff.value);
            }

            // User levels start at 1 and the upgrade list starts at index 0, so level n reads row
            // n-1.
            int upgradeValue = config.Config.Inst.UserUpgradeList[data.Data.Inst.User.level - 1].TalentPoint;
            return buffValue + upgradeValue;
        }

        //天赋剩余点数
        public int TalentPointLeft(int group)
        {
            // Adds up every owned talent's level in the given group and subtracts the sum from
            // TalentPointAll. The result is clamped at zero, so with 10 total and 12 spent it
            // reports 0, not -2.
            int used = 0;
            int total = TalentPointAll();
            List<Talent> talentList = data.Data.Inst.Talents;
            foreach (Talent talent in talentList)
            {
                int level = GetTalentLevel(talent.talentId, group);
                used = used +  level;
            }

            return Mathf.Max(0, total - used);
        }

        //根据类型获取天赋Tid
        public List<string[]> GetTalentTidsByType(string type)
        {
            // type is dereferenced here, so it must not be null. Any value other than
            // TALENT_MILITORY selects the develop talent line.
            if (type.Equals(TALENT_MILITORY))
            {
                return GetTalentTids(Config.Inst.TalentLineIds.MilitaryTalentId);
            }
            else
            {
                return GetTalentTids(Config.Inst.TalentLineIds.DevelopTalentId);
            }
        }

        /// <summary>
        /// Returns one array per talent line row by splitting that row's comma-separated TalentIds,
        /// so "a,b,c" becomes ["a","b","c"]. Split keeps empty entries, so "a,,b" yields an empty
        /// middle id, which GetTalentByTid maps to null.
        /// </summary>
        private List<string[]> GetTalentTids(string tid)
        {
            List<TalentLine> talentLineList = Config.Inst.TalentLineHashList[tid].Array;
            List<string[]> tidList = new List<string[]>();
            for (int i = 0; i < talentLineList.Count; i++)
            {
                string[] tids = talentLineList[i].TalentIds.Split(',');
                tidList.Add(tids);
            }

            return tidList;
        }

        /// <summary>
        /// Null or empty ids return null before the scan. Otherwise this is a linear search that
        /// returns the first owned talent with that id, or null when the talent is not owned.
        /// </summary>
        private Talent GetTalentByTid(string tid)
        {
            if (string.IsNullOrEmpty(tid))
            {
                return null;
            }

            List<Talent> talentList = data.Data.Inst.Talents;
            foreach (var talent in talentList)
            {
                if (talent.talentId == tid)
                {
                    return talent;
                }
            }

            return null;
        }
        
        //当前天赋等级 Dictionary<talentId,level>
        public Dictionary<string, int> GetTalentLevelDicByTid(int group)
        {
            // Group 1 reads level1, group 2 reads level2, and every other group value reads
            // level3. Dictionary.Add throws on a repeated key, so each talentId may appear only
            // once in the talent list.
            Dictionary<string, int> talentLevelDic = new Dictionary<string, int>();
            List<Talent> talents = data.Data.Inst.Talents;
            foreach (var talent in talents)
            {
                if (group == 1)
                {
                    talentLevelDic.Add(talent.talentId, talent.level1);
                }
                else if(group==2)
                {
                    talentLevelDic.Add(talent.talentId, talent.level2);
                }
                else
                {
                    talentLevelDic.Add(talent.talentId, talent.level3);
                }

            }

            return talentLevelDic;
        }

        //指定天赋等级
        public int GetTalentLevel(string tid, int group)
        {
            // Uses the same group mapping as GetTalentLevelDicByTid, so group 0 or 4 also reads
            // level3. A talent the user does not own counts as level 0.
            Talent talent = RoleCommon.Inst.GetTalentByTid(tid);
            if (talent != null)
            {
                if (group == 1)
                {
                    return RoleCommon.Inst.GetTalentByTid(tid).level1;
                }
                else if (group == 2)
                {
                    return RoleCommon.Inst.GetTalentByTid(tid).level2;
                }
                else
                {
                    return RoleCommon.Inst.GetTalentByTid(tid).level3;
                }
            }

            return 0;
        }

        //当前天赋消耗点数
        public int TalentUsedCatagory(string type, int group)
        {
            // Adds up the given group's levels, but only for owned talents whose config Type
            // equals type exactly. The TalentHash indexer is called without a Contains check, so
            // each owned talent id is looked up directly.
            int used = 0;
            List<Talent> talents = data.Data.Inst.Talents;
            foreach (var talent in talents)
            {
                if (Config.Inst.TalentHash[talent.talentId].Type.Equals(type))
                {
                    used += GetTalentLevel(talent.talentId, group);
                }
            }

            return used;
        }

        //士兵恢复速度提高
        public int PreCount(string tid)
        {
            // A technology counts only once researched (level above 0). The value comes from the
            // upgrade row at level-1 and is truncated to int. If that row has no EffectValue, the
            // level itself is used: level 3 with EffectValue 2.5 gives 2, and level 3 with no
            // value gives 3.
            Technology technology = data.Data.Inst.TechnologyByTid(tid);
            if (technology != null && technology.level > 0)
            {
                List<TechnologyUpgrade> technologyUpgrades = config.Config.Inst.TechnologyUpgradeHashList[tid].Array;
                float effectValue = technologyUpgrades[technology.level - 1].EffectValue != null
                    ? (float) technologyUpgrades[technology.level - 1].EffectValue
                    : technology.level;
                return (int) effectValue;
            }

            return 0;
        }

        /// <summary>
        /// True exactly when PreCount is positive, that is, when the technology is researched and
        /// its effect value truncates to at least 1.
        /// </summary>
        public bool CanShowPreBurron(string tid)
        {
            int preCount = PreCount(tid);
            return preCount > 0 ? true : false;
        }
        #endregion

        #region 值格式化
        /// <summary>
        /// Any type containing "percent" gets two decimals and a percent sign, so 12.5 becomes
        /// "12.50%", or "+12.50%" when addSymbol is set. Every other type goes through
        /// FormatThousandNumber, with an optional leading plus.
        /// </summary>
        public string ValueFormat(string type, float value, bool addSymbol = false)
        {
            if (type.Contains("percent"))
            {
                if (addSymbol)
                {
                    return GameUtils.FormatStr("+{0:N2}%", value);
                }
                return GameUtils.FormatStr("{0:N2}%", value);
            }
            else
            {
                if (addSymbol)
                {
                    return "+" + GameUtils.FormatThousandNumber(value);
                }
                return GameUtils.FormatThousandNumber(value);
            }
        } 
        #endregion
        /// <summary>
        /// In statistics mode only the exact type "percent" gets the percent format, and every
        /// other type, including ones that merely contain "percent", is shown as a plain number.
        /// Outside statistics mode the checks run in the order percent, time, DeBuff, so a type
        /// matching several words takes the first branch that matches.
        /// </summary>
        public string Value(string type, float value, bool isStatistics = false)
        {
            if (isStatistics)
            {
                if (type == "percent")
                {
                    return GameUtils.FormatStr("{0:N2}%", value);
                }
                return GameUtils.FormatThousandNumber(value);
            }

            if (type.Contains("percent"))
            {
                if(type.Contains("DeBuff"))
                {
                    // A value with a fraction (its int cast is smaller) gets two decimals; a whole
                    // value uses default float text, so 5 becomes "5%" and 5.25 becomes "5.25%".
                    // The cast truncates toward zero, so -2.5 takes the plain branch and prints
                    // "-2.5%".
                    if((int)value<value)
                    {
                        return GameUtils.FormatStr("{0:N2}%", value);
                    }
                    return "" +  value + "%";
                }
                // Percent types that are not DeBuff always get a leading plus: 5 becomes "+5%" and
                // 5.25 becomes "+5.25%".
                if ((int) value < value)
                {
                    return GameUtils.FormatStr("+{0:N2}%", value);
                }
                return "+" + value + "%";
            }
            else if (type.Contains("time"))
            {
                // The value is truncated to int before FormatLeftTime, so any fraction is dropped.
                return GameUtils.FormatLeftTime((int) (value));
            }
            else if(type.Contains("DeBuff"))
            {
                // DeBuff values that are not percent get no sign prefix. The final else adds "+"
                // to every remaining type.
                return "" + GameUtils.FormatThousandNumber(value);
            }
            else
            {
                return "+" + GameUtils.FormatThousandNumber(value);
            }
        }

        /// <summary>
        /// nid must be exactly the NextNobility of the user's current rank, so skipping a rank or
        /// naming the current one returns false. Then the player's power must reach the next rank's
        /// Power, and every cost row must be covered. Goods costs are checked against the bag and
        /// crystal costs against the city's crystal. Cost rows of any other kind are not checked
        /// here and do not block the upgrade.
        /// </summary>
        public bool CanUpgradeNoblity(string nid)
        {
            Nobility currentNobility = config.Config.Inst.NobilityHash[data.Data.Inst.User.nobility];
            if (currentNobility == null || string.IsNullOrEmpty(currentNobility.NextNobility) ||
                nid != currentNobility.NextNobility)
                return false;
            
            Nobility upgradingNobility = config.Config.Inst.NobilityHash[currentNobility.NextNobility];
            if (data.Data.Inst.UserPower.power < upgradingNobility.Power)
                return false;
            
            List<NobilityUpgrade> upgradeDatas = config.Config.Inst.NobilityUpgradeHashList[upgradingNobility.Id].Array;
            foreach (NobilityUpgrade upgradeData in upgradeDatas)
            {
                // Costs are split by kind: an id found in the goods table is checked as a bag
                // item, and otherwise the id is compared against the crystal resource id.
                if (config.Config.Inst.GoodsHash.Contains(upgradeData.ThingId))
                {
                    Goods goods = data.Data.Inst.GoodsByGid(upgradeData.ThingId);
                    // Goods the player does not have at all count as zero and fail any positive
                    // requirement.
                    if (goods == null || goods.number < upgradeData.Number)
                        return false;
                }
                else if (upgradeData.ThingId == config.Config.Inst.ResourceIds.CrystalId)
                {
                    if (data.Data.Inst.City.crystal < upgradeData.Number)
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Counts equipped armors that share both SuitId and Quality with configArmor but sit in a
        /// different slot. For example, with weapon, helmet and boots of suit S at quality 3
        /// equipped, asking about an S/3 helmet returns 2: weapon and boots count, and the equipped
        /// helmet does not.
        /// </summary>
        public int GetArmorSuitHaveNumByArmor(config.Armor configArmor)
        {
            // This single-entry list acts as the set of excluded slots, so anything worn in
            // configArmor's own slot is never counted, whichever piece it is.
            List<string> positionList = new List<string>()
            {
                configArmor.Position
            };
            int haveSuitNum = 0;
            foreach (Armor userArmor in data.Data.Inst.Armors)
            {
                // Armors without a config row are skipped by the Contains check instead of being
                // looked up.
                if (userArmor.@using && config.Config.Inst.ArmorHash.Contains(userArmor.aid))
                {
                    config.Armor userConfigArmor = config.Config.Inst.ArmorHash[userArmor.aid];
                    if (userConfigArmor.SuitId == configArmor.SuitId && userConfigArmor.Quality == configArmor.Quality &&
                        !positionList.Contains(userConfigArmor.Position))
                    {
                        haveSuitNum += 1;
                    }
                }
            }

            return haveSuitNum;
        }

        #region 底部按钮、顶部用户信息

        /// <summary>
        /// Handlers are attached with onClick.Set, so calling this again on the same menu replaces
        /// the handlers instead of stacking them. Each handler first drops the click when
        /// MultiTouchCheck flags the input event.
        /// </summary>
        public void SetBottomMenuHandle(UIBottomMenu menu)
        {
            menu.heroBtn.onClick.Set(context =>
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent))
                {
                    return;
                }
                
                manager.UIManager.Inst.OpenFull<UI.hero.HeroView>();
            });

            menu.bagBtn.onClick.Set(context =>
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent))
                {
                    return;
                }
                manager.UIManager.Inst.OpenFull<UI.bag.BagStoreView>(new Params());
            });

            menu.unionBtn.onClick.Set(context =>
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent))
                {
                    return;
                }
                // Opening the union home needs both cached union data and a positive unionId; if
                // either is missing, the guide view opens instead.
                if (data.Data.Inst.Union != null && data.Data.Inst.User.unionId > 0)
                {
                    manager.UIManager.Inst.OpenFull<UnionHomeView>();
                }
                else
                {
                    manager.UIManager.Inst.OpenFull<UnionGuideView>();
                }
            });

            menu.questButton.onClick.Set(context =>
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent))
                {
                    return;
                }
                manager.UIManager.Inst.OpenFull<UI.quest.MainQuestView>();
            });

            menu.mailBtn.onClick.Set(context =>
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent))
                {
                    return;
                }
                manager.UIManager.Inst.OpenFull<UI.mail.MailHomeView>();
            });
        }

        /// <summary>
        /// When initUserInfo is true the level-up effect check is skipped, as on the first fill of
        /// the panel. Otherwise the level still shown in the label is taken as the previous level
        /// and compared with the current one.
        /// </summary>
        public void SetUserInfo(UIUserHeadInfo info,GComponent diamondLabel,GoWrapper userUpgradeWrapper,bool initUserInfo)
        {
            User currentUser = data.Data.Inst.User;
            if (!initUserInfo)
            {
                //判断升级动画
                int level = 1;
                // If the label text does not parse, TryParse sets level to 0, so any real user
                // level counts as an increase and the upgrade effect shows.
                int.TryParse(info.userLevel.text, out level);
                if (level < currentUser.level)
                {
                    info.upgradeEffect.visible = true;

                    if (userUpgradeWrapper != null)
                    {
                        userUpgradeWrapper.wrapTarget.SetActive(true);
                        // All tracks are cleared and "shengji_play" is set once, without looping,
                        // on track 0, so each level-up restarts the animation from its first
                        // frame.
                        Spine.AnimationState state = userUpgradeWrapper.wrapTarget.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationState;
                        state.ClearTracks();
                        state.SetAnimation(0, "shengji_play", false);
                    }


                }
                else
                {
                    info.upgradeEffect.visible = false;
                }
            }
            // The label is rewritten only after the comparison above; setting it earlier would
            // make the old and new levels always match, and the effect would never show.
            UIUitls.Set(info.userLevel, currentUser.level);

            UIUitls.Set(info.vipButton.vipLevel, GameUtils.FormatStr("[color=#fff119,#ffffe0]VIP{0}[/color]", currentUser.vipLevel.ToString()));

            Nobility nobility;
            // TryGetValue leaves nobility null for an unknown rank id, and in that case the icon
            // and name keep whatever they showed before.
            Config.Inst.NobilityHash.Dict.TryGetValue(currentUser.nobility, out nobility);
            if (nobility != null)
            {
                (info.nobilityButton.nobilityIcon as UINobilityIcon).InitWithNobility(currentUser.nobility);
                UIUitls.Set(info.nobilityButton.nobilityName, nobility.Name);
            }
            // Only these two label types are initialised; a diamondLabel of any other type, or
            // null, is left untouched.
            if (diamondLabel is UIDiamondLabel)
            {
                (diamondLabel as UIDiamondLabel).Init();
            }
            else if (diamondLabel is UIMainDiamondLabel)
            {
                (diamondLabel as UIMainDiamondLabel).Init();
            }

            RedDot4Nobility(info);

            RedDot4Vip(info.vipButton);

            // Unspent talent points in the current group show the red tip right away. Only when
            // none are left does the slower armor scan below run.
            int unusedPoints = RoleCommon.Inst.TalentPointLeft(data.Data.Inst.User.currentTalentGroup);
            if (unusedPoints > 0)
            {
               info.redTip.visible = true;
            }
            else
            {
                // For each slot with nothing equipped, the tip shows if some armor in that slot is
                // forged and its UserLevelLimit is at or below the user's level. Slots that
                // already have an equipped piece are skipped, and the first match ends both loops.
                bool show = false;
                for (int i = 0; i < 6; i++)
                {
                    string position = RoleCommon.Inst.GetPosition(i);
                    // Every ArmorDic read rebuilds the full grouping from data.Data.Inst.Armors,
                    // so this runs once for each slot visited.
                    List<Armor> armorList = RoleCommon.Inst.ArmorDic[position];
                    Armor armor = null;
                    foreach (var a in armorList)
                    {
                        if (a.@using)
                        {
                            armor = a;
                            break;
                        }
                    }

                    if (armor == null)
                    {
                        foreach (Armor a in armorList)
                        {
                            config.Armor configArmor = config.Config.Inst.ArmorHash[a.aid];
                            if (a.state == Armor.ArmorState.STATE_FORGED && configArmor != null &&
                                configArmor.UserLevelLimit <= data.Data.Inst.User.level)
                            {
                                show = true;
                                break;
                            }
                        }
                    }

                    if (show)
                    {
                        break;
                    }
                }

                info.redTip.visible = show;
            }
        }

        /// <summary>
        /// The current rank is found by scanning every nobility config value. If the rank is not
        /// found, nextNid stays null and the tip shows "no". A rank whose NextNobility is empty
        /// passes this check, but CanUpgradeNoblity then returns false, which also shows "no".
        /// </summary>
        private void RedDot4Nobility(UIUserHeadInfo info)
        {
            string nextNid = null;
            foreach (Nobility nobilityDetail in config.Config.Inst.NobilityHash.Values())
            {
                if (data.Data.Inst.User.nobility.Equals(nobilityDetail.Id))
                {
                    nextNid = nobilityDetail.NextNobility;
                    break;
                }
            }

            if (nextNid == null)
            {
                info.nobilityButton.upgradeTip.SetSelectedPage("no");
                return;
            }

            if (RoleCommon.Inst.CanUpgradeNoblity(nextNid))
            {
                info.nobilityButton.upgradeTip.SetSelectedPage("yes");
            }
            else
            {
                info.nobilityButton.upgradeTip.SetSelectedPage("no");
            }
        }

        /// <summary>
        /// 根据VIP等级判断显示Vip红点，红点规则：
        /// 1、已达到最高等级时，不显示红点；
        /// 2、当背包物品与当前VIP经验（VIP等级最低经验值）之和大于等于下一级所需经验值时，展示红点
        /// </summary>
        /// <param name="vipItem"></param>
        private void RedDot4Vip(UIVipItem vipItem)
        {
            bool showRedDot = false;
            int currentVipLevel = data.Data.Inst.User.vipLevel;
            // The list index equals the VIP level, so the highest level is Count-1, and a user at
            // that level never gets the red dot.
            int maxVipLevel = config.Config.Inst.UserVipLevelList.Array.Count - 1;
            if (currentVipLevel < maxVipLevel)
            {
                UserVipLevel currentVipDetail = config.Config.Inst.UserVipLevelList[currentVipLevel];
                UserVipLevel nextVipDetail = config.Config.Inst.UserVipLevelList[currentVipLevel + 1];
                // Both the requirement and the user's points are measured from the current level's
                // base. For example, bases 1000 and 1500 with 1200 owned give upgradeExp 500,
                // ownVipPoint 200 and a shortfall of 300.
                int upgradeExp = nextVipDetail.VipPoint - currentVipDetail.VipPoint;
                int ownVipPoint = data.Data.Inst.UserResource.vipPoint - currentVipDetail.VipPoint;
                int dropExp = Mathf.Max(0, upgradeExp - ownVipPoint);
                // A shortfall of zero means the user already has enough points, so the dot shows
                // without looking at the bag.
                if (dropExp > 0)
                {
                    List<string> sameVipPointIds =
                        BagCommon.Inst.GoodsSameEffectHash(config.Config.Inst.ResourceIds.VipPointId);
                    int totalPoint = 0;
                    // Adds owned count times EffectValue (a null value counts as 0) across every
                    // item with the same effect as VIP points, and stops as soon as the running
                    // total covers the shortfall.
                    for (int i = 0; i < sameVipPointIds.Count; i++)
                    {
                        string id = sameVipPointIds[i];
                        int ownCount = UICommon.Inst.GetGoodsOwnCount(id);
                        if (ownCount > 0)
                        {
                            config.Goods goodsDetail = config.Config.Inst.GoodsHash[id];
                            totalPoint += ownCount * (goodsDetail.EffectValue ?? 0);
                        }

                        // The check runs on every iteration, including for items the user does not
                        // own, so it fires on the first point where the total is enough.
                        if (totalPoint >= dropExp)
                        {
                            showRedDot = true;
                            break;
                        }
                    }
                }
                else
                {
                    showRedDot = true;
                }
            }

            if (showRedDot)
            {
                vipItem.redDotTip.SetSelectedPage("yes");
            }
            else
            {
                vipItem.redDotTip.SetSelectedPage("no");
            }
        }

        /// <summary>
        /// The hero button gets a mark when a fragment stack reaches SummonNeedFragmentNum for a
        /// hero the user does not own, or when an owned hero has enough fragments for its next
        /// sub-star step. Dictionary.Add throws on a repeated hid, so each hero may appear in only
        /// one fragment entry.
        /// </summary>
        public void RedDot4Hero(UIBottomMenu menu)
        {
            bool showHeroRecruit = false;
            Dictionary<string, int> summoningFragments = new Dictionary<string, int>();
            foreach (HeroFragment fragment in data.Data.Inst.HeroFragments)
            {
                summoningFragments.Add(fragment.hid, fragment.number);
                if (fragment.number >= config.Config.Inst.Constants.SummonNeedFragmentNum &&
                    data.Data.Inst.HeroByHid(fragment.hid) == null)
                {
                    showHeroRecruit = true;
                }
            }

            bool showHeroUpSubStar = false;
            foreach (Hero hero in data.Data.Inst.Heros)
            {
                List<HeroUpSubStar> subStarList = HeroCommon.Inst.HeroUpSubStarByStar(hero.hid, hero.star);
                int nextHeroFragmentNum = 0;
                // The next step is the row at index subStar in the list for the hero's current
                // star. Heroes whose subStar is past the end of that list are skipped, which
                // covers heroes with no further step at that star.
                if (hero.subStar >= 0 && hero.subStar < subStarList.Count)
                {
                    HeroUpSubStar subStar = subStarList[hero.subStar];
                    nextHeroFragmentNum = subStar.FragmentNum;
                    if (summoningFragments.ContainsKey(hero.hid) &&
                        summoningFragments[hero.hid] >= nextHeroFragmentNum)
                    {
                        showHeroUpSubStar = true;
                        break;
                    }
                }
            }

            if (showHeroRecruit || showHeroUpSubStar)
            {
                // tipPosControl is set only when the mark shows; the "noTip" branch leaves it as
                // it was.
                menu.heroBtn.tipControl.SetSelectedPage("mark");
                menu.heroBtn.tipPosControl.SetSelectedPage("markRight");
            }
            else
            {
                menu.heroBtn.tipControl.SetSelectedPage("noTip");
            }
        }

        /// <summary>
        /// Users without a union always get "noTip". Otherwise the mark shows for any of several
        /// pending union matters: applications the user may manage, reinforce or rally tasks,
        /// summon points that reach the vortex cost, diplomacy notices, claimable gifts or ally
        /// help requests.
        /// </summary>
        public void RedDot4Alliance(UIBottomMenu menu)
        {
            if (data.Data.Inst.User.unionId <= 0)
            {
                menu.unionBtn.tipControl.SetSelectedPage("noTip");
                return;
            }

            int rallyTaskCount = 0;
            foreach (RallyTask rallyTask in data.Data.Inst.RallyTasks)
            {
                // Only rally tasks in the player's own kingdom count.
                if (rallyTask.kingdom == data.Data.Inst.City.kingdom)
                {
                    rallyTaskCount++;
                }
            }
            // The gift list and both privilege checks run on every call. GetAllyUnionHelps is the
            // last term of the || chain, so it runs only when every earlier term is false.
            List<UserUnionGift> availableGifts = UnionCommon.Inst.AvailableGifts();
            bool canManageApplications =
                UnionCommon.Inst.CheckPrivilege(config.Config.Inst.UnionPrivilegeIds.ManageApplicationsId, true);
            bool canSummonVortex =
                UnionCommon.Inst.CheckPrivilege(config.Config.Inst.UnionPrivilegeIds.SummonVortexId, true);
            if ((canManageApplications && data.Data.Inst.UnionApplys.Count > 0) ||
                data.Data.Inst.ReinforceTasks.Count > 0 ||
                rallyTaskCount > 0 ||
                (canSummonVortex &&
                 data.Data.Inst.UnionDaily.summonPoint >= config.Config.Inst.Constants.SummonVortexPoint) ||
                data.LocalCache.Inst.RedDot4Union.diplomacy > 0 ||
                availableGifts.Count > 0 || UnionCommon.Inst.GetAllyUnionHelps().Count > 0
            )
            {
                menu.unionBtn.tipControl.SetSelectedPage("mark");
                menu.unionBtn.tipPosControl.SetSelectedPage("markRight");
            }
            else
            {
                menu.unionBtn.tipControl.SetSelectedPage("noTip");
            }
        }


        /// <summary>
        /// lordTaskFinish is only read here, as the starting value of the mark; it is never
        /// assigned, so the caller's variable stays unchanged. A task counts as finished when it
        /// has started and its endTime is in the past, and as waiting when it has not started. For
        /// example, two unstarted tasks and one finished task give "markAndNumber" with the number
        /// 2.
        /// </summary>
        public void RedDot4CdTask(UIBottomMenu menu, ref bool lordTaskFinish)
        {
            int uncompleteCount = 0;
            bool markVisible = lordTaskFinish;
            int utcNow = GameUtils.NowUTC();
            foreach (nornera.proto.TimeTask timeTask in data.Data.Inst.TimeTasks)
            {
                // Union tasks are ignored for users without a union, so they neither set the mark
                // nor add to the count.
                if (data.Data.Inst.User.unionId <= 0 && timeTask.type == "union")
                {
                    continue;
                }

                if (timeTask.startTime != 0)
                {
                    if (timeTask.endTime < utcNow)
                    {
                        markVisible = true;
                    }
                }
                else
                {
                    uncompleteCount++;
                }
            }

            if (markVisible && uncompleteCount > 0)
            {
                menu.questButton.tipControl.SetSelectedPage("markAndNumber");
                menu.questButton.numberTip.title = uncompleteCount.ToString();
            }
            else if (markVisible)
            {
                menu.questButton.tipControl.SetSelectedPage("mark");
            }
            else if (uncompleteCount > 0)
            {
                menu.questButton.tipControl.SetSelectedPage("number");
                menu.questButton.numberTip.title = uncompleteCount.ToString();
            }
            else
            {
                menu.questButton.tipControl.SetSelectedPage("noTip");
            }
        }

        #endregion

        #region 商城图标

        /// <summary>
        /// The list comes in through ShopDataList. The recommended entry is the one the shop button
        /// currently shows and times.
        /// </summary>
        private List<ShopData> _shopDataList;
        private ShopData _recommendShopIcon;

        /// <summary>
        /// Chooses the recommended entry first, so the button's visibility and purchase group are
        /// set before the click handler, which replaces any earlier one, is attached.
        /// </summary>
        public void ResetShopIcon(UIActivityIcon shopButton)
        {
            _selectRecommendStoreItem(shopButton);
            shopButton.onClick.Set(() => { manager.UIManager.Inst.OpenFull<UI.shop.ShopView>(new Params()); });
        }

        /// <summary>
        /// Meant to be called repeatedly. It does nothing while no entry is recommended. When the
        /// recommended entry's time has run out, it picks again, which may switch the button to
        /// another entry or hide it.
        /// </summary>
        public void CheckRecommendShopIconTimeTick(UIActivityIcon shopButton)
        {
            if (_recommendShopIcon != null)
            {
                if (!_recommendShopIcon.ShowLeftTime)
                {
                    shopButton.HideTimeGroup();
                }
                else
                {
                    int leftTime = _recommendShopIcon.LeftTime();
                    if (leftTime > 0)
                    {
                        shopButton.SetLeftTime(GameUtils.FormatLeftTime(leftTime));
                    }
                    else
                    {
                        _selectRecommendStoreItem(shopButton);
                    }
                }
            }
        }

        /// <summary>
        /// Matching entries are collected first and removed afterwards, so the index loop is not
        /// disturbed by removal. The recommended entry is not changed here even if it was removed;
        /// it is replaced on the next selection.
        /// </summary>
        public void ShopDataListTimeTick()
        {
            if (_shopDataList == null || _shopDataList.Count <= 0)
            {
                return;
            }

            List<ShopData> removeDatas = new List<ShopData>();
            for (int i = 0; i < _shopDataList.Count; i++)
            {
                ShopData shopData = _shopDataList[i];
                if (shopData.NeedRemove)
                {
                    removeDatas.Add(shopData);
                }
            }

            foreach (var removeData in removeDatas)
            {
                _shopDataList.Remove(removeData);
                LogUtils.D("=========> delete shop list PurchaseKey=" + removeData.PurchaseKey);
            }
        }

        public ShopData RecommendShopIcon
        {
            set { _recommendShopIcon = value; }
            get { return _recommendShopIcon; }
        }

        /// <summary>
        /// Setting the list makes its first entry the recommendation without checking that entry's
        /// time. A null or empty list leaves the previous recommendation in place.
        /// </summary>
        public List<ShopData> ShopDataList
        {
            set
            {
                _shopDataList = value;
                if (_shopDataList != null && _shopDataList.Count > 0)
                {
                    RecommendShopIcon = _shopDataList[0];
                }
            }
            get { return _shopDataList; }
        }

        /// <summary>
        /// Picks the first entry in list order whose GroupId exists in PurchaseGroupHash and which
        /// still has time left or never expires. When none qualifies, the button is hidden and the
        /// recommendation cleared. A null list returns at once and leaves the button and
        /// recommendation as they were.
        /// </summary>
        private void _selectRecommendStoreItem(UIActivityIcon shopButton)
        {
            if (_shopDataList == null)
            {
                return;
            }

            bool isValid = false;
            foreach (ShopData shopData in _shopDataList)
            {
                config.PurchaseGroup pg;
                if (Config.Inst.PurchaseGroupHash.Dict.TryGetValue(shopData.GroupId, out pg))
                {
                    int leftTime = shopData.LeftTime();
                    if (leftTime > 0 || shopData.ValidForever())
                    {
                        isValid = true;
                        shopButton.InitWithPurchaseGroupId(pg.Id);
                        RecommendShopIcon = shopData;
                        break;
                    }
                }
            }

            shopButton.visible = isValid;

            if (!isValid)
            {
                RecommendShopIcon = null;
            }
        }

        #endregion

        #region 系统公告相关

        /// <summary>
        /// Turns server marquees that have a config row into queued notices. Temporary marquees
        /// show their raw params. Summon-hero marquees have two comma-separated fields; the second
        /// field, minus its first five characters, is looked up as a hero id, replaced by the
        /// hero's name, and both fields fill the config text. Any other marquee, or a summon one
        /// that fails these checks, is still queued, with empty text.
        /// </summary>
        public void ConstructGameNotice()
        {
            foreach (Marquee marquee in data.Data.Inst.Marquees)
            {
                if (!config.Config.Inst.MarqueeHash.Contains(marquee.mid))
                {
                    continue;
                }

                config.Marquee configMarquee = config.Config.Inst.MarqueeHash[marquee.mid];
                string text = string.Empty;
                if (configMarquee.Id == config.Config.Inst.MarqueeIds.TemporaryId)
                {
                    text = marquee.@params;
                }
                else if (configMarquee.Id == config.Config.Inst.MarqueeIds.SummonHeroId)
                {
                    string[] textStr = marquee.@params.Split(',');
                    // Text is filled only when there are exactly two fields and the second is not
                    // empty; otherwise text stays empty.
                    if (textStr.Length == 2 && !string.IsNullOrEmpty(textStr[1]))
                    {
                        string hid = textStr[1].Substring(5);
                        if (config.Config.Inst.HeroHash.Contains(hid))
                        {
                            config.Hero configHero = config.Config.Inst.HeroHash[hid];
                            textStr[1] = configHero.Name;
                            text = GameUtils.FormatStr(configMarquee.Text, textStr);
                        }
                    }
                }

                GameNotice gameNotice =
                    new GameNotice(marquee.id, text, configMarquee.Round, configMarquee.Interval, marquee.endTime);
                noticeList.Add(gameNotice);
            }

            // Sorted by id in descending order, so ids 3, 7, 5 become 7, 5, 3. The newest id sits
            // at index 0 and is the first one AGameNotice can choose.
            noticeList.Sort((x, y) => y.id - x.id);
            // Clearing the source list keeps the next call from queuing the same marquees again.
            data.Data.Inst.Marquees.Clear();
        }

        //轮播数据
        private List<GameNotice> noticeList = new List<GameNotice>();

        /// <summary>
        /// Removes exhausted or expired notices, then looks for one that is ready: it must have
        /// rounds left, an end time in the future and its interval elapsed since it last scrolled.
        /// The search starts at scrollIndex modulo the queue length and wraps around, so 4 notices
        /// and scrollIndex 6 check 2, 3, 0, 1. The chosen notice loses one round and records now;
        /// if none is ready, null is returned.
        /// </summary>
        public GameNotice AGameNotice(int scrollIndex)
        {
            if (noticeList.Count > 0)
            {
                int now = GameUtils.NowUTC();
                //将无效的公告移除
                //未达到轮播上限，并且未到结束时间的暂时先不移除
                for (int i = noticeList.Count - 1; i >= 0; i--)
                {
                    GameNotice gameNoticeData = noticeList[i];
                    // The loop runs backwards so RemoveAt does not shift entries that have not
                    // been checked yet. A notice whose endtime equals now survives pruning but
                    // fails the endtime > now test below.
                    if (gameNoticeData.round <= 0 || gameNoticeData.endtime < now)
                    {
                        noticeList.RemoveAt(i);
                    }
                }
                if (noticeList.Count <= 0)
                    return null;
                
                int arrayIndex = scrollIndex % noticeList.Count;
                //先从后面找
                for (int i = arrayIndex; i < noticeList.Count; i++)
                {
                    GameNotice gameNoticeData = noticeList[i];
                    if (gameNoticeData.round > 0 && gameNoticeData.endtime > now &&
                        gameNoticeData.lastScrollTime + gameNoticeData.interval < now)
                    {
                        gameNoticeData.round = gameNoticeData.round - 1;
                        gameNoticeData.lastScrollTime = now;
                        return gameNoticeData;
                    }
                }

                for (int i = 0; i < arrayIndex; i++)
                {
                    GameNotice gameNoticeData = noticeList[i];
                    if (gameNoticeData.round > 0 && gameNoticeData.endtime > now &&
                        gameNoticeData.lastScrollTime + gameNoticeData.interval < now)
                    {
                        gameNoticeData.round = gameNoticeData.round - 1;
                        gameNoticeData.lastScrollTime = now;
                        return gameNoticeData;
                    }
                }
            }

            return null;
        }

        #endregion
        
        #region 系统提示

        /// <summary>
        /// Counts alerts of seven marching types. The enemy flag comes only from the four hostile
        /// types, and only from alerts whose filter is off; filtered alerts still add to the count.
        /// </summary>
        public AlertData CheckAlert()
        {
            AlertData alertInfo=new AlertData();
            List<AlertInfo> infos = UICommon.Inst.GetAlertInfos();
            foreach (var info in infos)
            {
                if (info.alertType == AlertType.ATTACK || info.alertType == AlertType.SCOUT || info.alertType == AlertType.CONFLICT || info.alertType == AlertType.RALLY_MARCH || info.alertType == AlertType.TRANSPORT || info.alertType == AlertType.REINFORCE || info.alertType == AlertType.RALLY)
                {
                    alertInfo.alertCount += 1;
                }

                if ((info.alertType == AlertType.ATTACK || info.alertType == AlertType.SCOUT ||
                     info.alertType == AlertType.CONFLICT || info.alertType == AlertType.RALLY_MARCH))
                {
                    if (!info.filter)
                    {
                        alertInfo.hasEnemyAlert = true;
                    }
                }
            }

            return alertInfo;
        }

        #endregion
        /// <summary>
        /// 能否使用新手传送
        /// 条件，新手传送次数未使用完
        /// 城堡等级在5级以下
        /// 账号在7天有效期内
        /// </summary>
        /// <returns>
        /// </returns>
        public bool CanUseNoviceTeleport()
        {
            // Only castle level and account age are checked here: the result is false once the
            // highest castle level reaches NoviceCastleLevel, or once regTime plus
            // NoviceTeleportExpiredTime lies before now.
            int castleLevel = BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.CastleId);
            if (castleLevel >= config.Config.Inst.Constants.NoviceCastleLevel || data.Data.Inst.User.regTime+config.Config.Inst.Constants.NoviceTeleportExpiredTime<GameUtils.NowUTC())
            {
                return false;
            }

            return true;
        }

        #region 被占领后返回自动弹出UI
        /// <summary>
        /// Set to true when the player confirms the beaten tip; other code reads or resets it
        /// through ShowedBeatedUITip.
        /// </summary>
        private bool _showedBeatedUITip = false;

        public bool ShowedBeatedUITip
        {
            get { return _showedBeatedUITip; }
            set { _showedBeatedUITip = value; }
        }

        /// <summary>
        /// Acts only when the wall state is destroyed. It closes every UI view, blurs the camera
        /// and shows a confirm tip; confirming sets the flag and moves to the map.
        /// </summary>
        public void CheckBeatedToFlyInUIView()
        {
            if (data.Data.Inst.WallState.state == WallState.StateType.STATE_DESTROYED)
            {
                UIManager.Inst.CloseAll();
                ObjectUtils.CameraControl().BlurCamera(true);
                UIManager.Inst.ConfirmTip(Locale.Text(LocaleKey.World_beatedToFly), () =>
                {
                    ShowedBeatedUITip = true;
                    UICommon.Inst.GotoMapWhenBeatedFly();
                }, true);
            }
        }
        #endregion

        #region 检查npc tip 是否处于待定状态
        
        /// <summary>
        /// Returns a filled TipExtraClient when the given NPC tip has something to act on, and null
        /// otherwise; tip ids that match no branch return null. Queue-type tips always return an
        /// object carrying current and maximum counts in TitleParam, and they mark IsQueueFull so
        /// NpcTipWaitToDo can skip them.
        /// </summary>
        public TipExtraClient NpcTipExtraClient(string tipId)
        {
            if (tipId == Config.Inst.NPCTipIds.ArmorUpgradeId)
            {
                List<Building> buildingList =
                    data.Data.Inst.GetBuildingsByBid(config.Config.Inst.BuildingIds.BlacksmithId);
                if (buildingList.Count <= 0)
                {
                    return null;
                }

                if (buildingList[0].state != Building.BuildingState.STATE_NORMAL)
                {
                    return null;
                }

                // The armor-upgrade tip needs the first blacksmith in a normal state, no armor
                // still forging, and at least one armor that BlacksmithCommon says can be
                // upgraded.
                bool armorNotForgng = true;
                int utcNow = GameUtils.NowUTC();
                foreach (Armor armor in data.Data.Inst.Armors)
                {
                    if (armor.state == Armor.ArmorState.STATE_FORGING)
                    {
                        int forgingEndTime = armor.stateEndTime;
                        if (forgingEndTime > 0 && forgingEndTime > utcNow)
                        {
                            armorNotForgng = false;
                        }

                        // The loop stops at the first forging armor whatever its end time, so only
                        // that one is examined.
                        break;
                    }
                }

                if (!armorNotForgng)
                {
                    return null;
                }

                bool needUpgrade = false;
                foreach (Armor armor in data.Data.Inst.Armors)
                {
                    if (BlacksmithCommon.Inst.ArmorIsCanUpgrade(armor.aid))
                    {
                        needUpgrade = true;
                        break;
                    }
                }

                if (needUpgrade)
                {
                    TipExtraClient extraClient = new TipExtraClient(tipId);
                    extraClient.refBuilding = buildingList[0];
                    return extraClient;
                }
            }
            else if (tipId == Config.Inst.NPCTipIds.GetSoldierId)
            {
                List<Building> buildingList =
                    data.Data.Inst.GetBuildingsByBid(config.Config.Inst.BuildingIds.BarracksId);
                foreach (Building building in buildingList)
                {
                    // The collect-soldiers tip points at the first barracks whose recruitment has
                    // an end time that has already passed.
                    SoldierRecruit soldierRecruit =
                        data.Data.Inst.SoldierRecruitByBuildingId(building.id);
                    if (soldierRecruit != null && soldierRecruit.stateEndTime > 0 &&
                        soldierRecruit.stateEndTime <= GameUtils.NowUTC())
                    {
                        TipExtraClient extraClient = new TipExtraClient(tipId);
                        extraClient.refBuilding = building;
                        return extraClient;
                    }
                }
            }
            else if (tipId == Config.Inst.NPCTipIds.GetResourceId)
            {
                int now = GameUtils.NowUTC();
                List<int> buildingIds = new List<int>();
                foreach (ResourceProduce resourceProduce in data.Data.Inst.ResourceProduces)
                {
                    // ResourceFullTime is in hours and is turned into seconds with ×3600. A
                    // producer that has run at least that long is eligible; null entries are
                    // skipped.
                    if (resourceProduce!=null && now - resourceProduce.startTime >=
                        Config.Inst.Constants.ResourceFullTime * 3600)
                    {
                        buildingIds.Add(resourceProduce.buildingId);
                    }
                }

                if (buildingIds.Count > 0)
                {
                    // A random pick among eligible buildings, so repeated calls may point at
                    // different buildings. Find returns null when no building has that id, and
                    // refBuilding is then null.
                    int resourceIndex = new System.Random().Next()%buildingIds.Count;
                    int buildingId = buildingIds[resourceIndex];
                    Building resourceBuilding = data.Data.Inst.Buildings.Find(obj => obj.id == buildingId);
                    TipExtraClient extraClient = new TipExtraClient(tipId);
                    extraClient.refBuilding = resourceBuilding;
                    return extraClient;
                }
            }
            else if (tipId == Config.Inst.NPCTipIds.AppointHeroId)
            {
                int cityOfficerCount = data.Data.Inst.CityOfficers.Count;
                int totalPositionCount = CastleCommon.Inst.TotalUnlockPosition();
                // The appoint tip shows when officers fill fewer seats than both the unlocked
                // positions and the heroes owned. The title shows officers against the smaller
                // limit, so 2 officers, 4 positions and 3 heroes give 2 of 3.
                if (cityOfficerCount < totalPositionCount && cityOfficerCount < data.Data.Inst.Heros.Count)
                {
                    TipExtraClient extraClient = new TipExtraClient(tipId);
                    extraClient.TitleParam = new object[]{cityOfficerCount,  Mathf.Min(totalPositionCount, data.Data.Inst.Heros.Count)};
                    List<Building> buildingList =
                        data.Data.Inst.GetBuildingsByBid(config.Config.Inst.BuildingIds.CastleId);
                    extraClient.refBuilding = buildingList[0];
                    return extraClient;
                }
            }
            else if (tipId == Config.Inst.NPCTipIds.HealWoundedSoldierId)
            {
                // The heal tip needs wounded soldiers and no heal in progress, and it points at
                // the first hospital in a normal state.
                if (data.Data.Inst.WoundedSoldiers().Count > 0 && data.Data.Inst.SoldierHeals.Count <= 0)
                {
                    List<Building> buildingList =
                        data.Data.Inst.GetBuildingsByBid(config.Config.Inst.BuildingIds.HospitalId);
                    foreach (Building building in buildingList)
                    {
                        if (building.state == Building.BuildingState.STATE_NORMAL)
                        {
                            TipExtraClient extraClient = new TipExtraClient(tipId);
                            extraClient.refBuilding = building;
                            return extraClient;
                        }
                    }
                }
            }
            else if (tipId == Config.Inst.NPCTipIds.GetWoundedSoldierId)
            {
                List<Building> buildingList =
                    data.Data.Inst.GetBuildingsByBid(config.Config.Inst.BuildingIds.HospitalId);
                if (buildingList.Count <= 0)
                {
                    return null;
                }

                // Only the first heal entry is checked; the tip shows once its end time has
                // passed.
                if (data.Data.Inst.SoldierHeals.Count > 0)
                {
                    SoldierHeal soldierHeal = data.Data.Inst.SoldierHeals[0];
                    if (soldierHeal.stateEndTime > 0 && soldierHeal.stateEndTime <= GameUtils.NowUTC())
                    {
                        TipExtraClient extraClient = new TipExtraClient(tipId);
                        extraClient.refBuilding = buildingList[0];
                        return extraClient;
                    }
                }
            }
            else if (tipId == Config.Inst.NPCTipIds.GetAFKAwardId)
            {
                ChallengeStage userStage = Config.Inst.ChallengeStageHash[data.Data.Inst.UserChallengeLog.stage];
                // Stored afkExp divided by the stage's AfkExp, times 3600, is taken as seconds
                // already accrued, and the time since afkStartTime is added. For example, afkExp
                // 200 with AfkExp 100 gives 7200; with AfkAwardFullTime 8 (28800 seconds) the tip
                // shows after 21600 more seconds.
                float initAfkExpTime = data.Data.Inst.UserChallengeLog.afkExp / userStage.AfkExp * 3600;
                int afkTime = GameUtils.NowUTC() - data.Data.Inst.UserChallengeLog.afkStartTime;
                if (initAfkExpTime + afkTime >= Config.Inst.Constants.AfkAwardFullTime * 3600)
                {
                    TipExtraClient extraClient = new TipExtraClient(tipId);
                    return extraClient;
                }
            }
            else if (tipId == Config.Inst.NPCTipIds.SummonHeroId)
            {
                int normalCallTimes = 0;
                // Today's counters apply only when the last normal call happened today; on any
                // other day the count is treated as 0. When today's count has reached the limit,
                // or the cooldown is still running, the method returns null.
                if (data.Data.Inst.HeroCallLog.normalCallDay.Equals(GameUtils.TodayUTC()))
                {
                    if (data.Data.Inst.HeroCallLog.normalCallTimes >= Config.Inst.Constants.NormalCallTimes)
                    {
                        return null;
                    }
                    
                    if (data.Data.Inst.HeroCallLog.coolDownStartTime + config.Config.Inst.Constants.NormalCallCoolDown >
                        GameUtils.NowUTC())
                    {
                        return null;
                    }

                    normalCallTimes = data.Data.Inst.HeroCallLog.normalCallTimes;
                }

                return new TipExtraClient(tipId)
                {
                    TitleParam = new object[] {normalCallTimes, Config.Inst.Constants.NormalCallTimes},
                    IsQueueFull = normalCallTimes >= Config.Inst.Constants.NormalCallTimes
                };
            }
            else if (tipId == Config.Inst.NPCTipIds.StaminaFullId)
            {
                // Fires when current stamina is at or above the buffed limit.
                int staminaLimit = buff.OtherBuff.Inst.StaminaLimit();
                int staminaCount = WorldCommon.Inst.CurrentStamina();
                if (staminaCount >= staminaLimit)
                {
                    TipExtraClient extraClient = new TipExtraClient(tipId);
                    return extraClient;
                }
            }
            else if (tipId == Config.Inst.NPCTipIds.BuildingQueueId)
            {
                // When every building is at max level the tip is dropped. Otherwise it reports
                // queued buildings against the valid queue maximum, and it is full when the two
                // are equal.
                if (BuildingCommon.Inst.IsTotalBuildingMaxLevel())
                {
                    return null;
                }

                TipExtraClient extraClient = new TipExtraClient(tipId);
                List<Building> buildingList = BuildingCommon.Inst.GetBuildingQueues();
                int count = buildingList.Count;
                int queueMax = buff.BuildingBuff.Inst.MaxBuildingQueueValid();
                extraClient.TitleParam = new object[] {count, queueMax};
                extraClient.IsQueueFull = (count == queueMax);
                return extraClient;
            }
            else if (tipId == Config.Inst.NPCTipIds.TechnologyQueueId)
            {
                if (AcademyCommon.Inst.IsTotalTechMaxLevel())
                {
                    return null;
                }

                // The academy has one research slot, so the count is 0 or 1. TitleParam is fixed
                // before the academy check below, so an upgrading academy with no research shows 0
                // of 1 but still counts as full, with the upgrading description set.
                Technology technologyInQueue = AcademyCommon.Inst.GetTechnologyInQueue();
                int count = 0;
                if (technologyInQueue != null)
                {
                    count = 1;
                }
                
                TipExtraClient extraClient = new TipExtraClient(tipId);
                extraClient.TitleParam = new object[] {count, 1};
                List<Building> academyList =
                    data.Data.Inst.GetBuildingsByBid(config.Config.Inst.BuildingIds.AcademyId);
                if (academyList.Count > 0)
                {
                    extraClient.refBuilding = academyList[0];
                    if (academyList[0].state == Building.BuildingState.STATE_UPGRADING)
                    {
                        count = 1;
                        extraClient.QueueFullDescript = Locale.Text(LocaleKey.Academy_upgrading);
                    }
                }
                extraClient.IsQueueFull = (count == 1);
                return extraClient;
            }
            else if (tipId == Config.Inst.NPCTipIds.RecruitSoldierId)
            {
                // Counts barracks whose recruitment ends in the future. refBuilding ends up as the
                // last idle barracks in list order. The tip is full when every barracks is
                // recruiting, which also holds when there are no barracks (0 == 0).
                TipExtraClient extraClient = new TipExtraClient(tipId);
                List<Building> barracksList = data.Data.Inst.GetBuildingsByBid(config.Config.Inst.BuildingIds.BarracksId);
                int now = GameUtils.NowUTC();
                int recruitingCount = 0;
                foreach (Building building in barracksList)
                {
                    SoldierRecruit recruit = data.Data.Inst.SoldierRecruitByBuildingId(building.id);
                    if (recruit != null && recruit.stateEndTime > now)
                    {
                        recruitingCount++;
                    }
                    else
                    {
                        extraClient.refBuilding = building;
                    }
                }

                extraClient.TitleParam = new object[] {recruitingCount, barracksList.Count};
                extraClient.IsQueueFull = (recruitingCount == barracksList.Count);

                return extraClient;
            }
            else if (tipId == Config.Inst.NPCTipIds.TroopsQueueId)
            {
                // Full when the number of troops outside the city equals the troop queue maximum.
                TipExtraClient extraClient = new TipExtraClient(tipId);
                int outTroops = TroopsCommon.Inst.GetOutCityTroops().Count;
                int maxTroops = TroopsCommon.Inst.MaxTroopQueue();
                extraClient.TitleParam = new object[] {outTroops, maxTroops};
                extraClient.IsQueueFull = (outTroops == maxTroops);
                return extraClient;
            }
            else if (tipId == Config.Inst.NPCTipIds.DonateUnionTechnologyId)
            {
                // Only union members get this tip; it is full when no donation times are left.
                if (data.Data.Inst.User.unionId > 0)
                {
                    TipExtraClient extraClient = new TipExtraClient(tipId);
                    int donateTimes = UnionCommon.Inst.DonateLeftResourceTimes();
                    extraClient.TitleParam = new object[] {donateTimes};
                    extraClient.IsQueueFull = donateTimes == 0;
                    return extraClient;
                }
            }

            return null;
        }
        //返回待处理提示的tipId
        public string NpcTipWaitToDo(bool checkAll=false,bool reverse=false,params string[] npcTipIds)
        {
            // Three ways to choose the ids: the given ids, every configured tip when checkAll is
            // set, or every configured tip not in the given list when reverse is set. checkAll
            // wins if both flags are set. The first id whose check returns a result that is not
            // full is returned, in array order, which in the config modes follows the dictionary's
            // enumeration order.
            int paramLen = npcTipIds.Length;
            if (checkAll)
            {
                paramLen = Config.Inst.NPCTipHash.Keys().Count;
                if (paramLen > 0)
                {
                    npcTipIds = new string[paramLen];
                    int pos = 0;
                    foreach (var kvp in Config.Inst.NPCTipHash.Dict)
                    {
                        npcTipIds[pos] = kvp.Key;
                        pos++;
                    }
                }
            }else if (reverse)
            {
                // The remaining count is configured tips minus excluded ones, so 10 configured and
                // 3 excluded give 7; when it is zero or less, the method returns null below.
                paramLen = Config.Inst.NPCTipHash.Keys().Count - npcTipIds.Length;
                if (paramLen > 0)
                {
                    string[] excludeArray = new string[npcTipIds.Length];
                    for (int i = 0; i < npcTipIds.Length; i++)
                    {
                        excludeArray[i] = npcTipIds[i];
                    }

                    npcTipIds = new string[Config.Inst.NPCTipHash.Keys().Count];
                    int pos = 0;
                    foreach (var kvp in Config.Inst.NPCTipHash.Dict)
                    {
                        bool notFind = true;
                        foreach (var tid in excludeArray)
                        {
                            if (kvp.Key.Equals(tid))
                            {
                                notFind = false;
                                break;
                            }
                        }

                        // The array has a slot for every configured tip, so it ends with null
                        // entries for the excluded ones.
                        if (notFind)
                        {
                            npcTipIds[pos] = kvp.Key;
                            pos++;
                        }
                    }

                   
                }
            }

            // Also covers a call with neither flag and no ids, which returns null without checking
            // any tip.
            if (paramLen <= 0)
            {
                return null;
            }
            foreach (var npcTipId in npcTipIds)
            {
                var extraCls = NpcTipExtraClient(npcTipId);
                if (extraCls != null && !extraCls.IsQueueFull)
                {
                    return extraCls.Id;
                }
            }

            return null;
        }
        
        /// <summary>
        /// One result of an NPC tip check. Id echoes the tip id, TitleParam holds the numbers for
        /// the tip's text, such as current and maximum queue use, and IsQueueFull makes
        /// NpcTipWaitToDo pass over the tip. QueueFullDescript is a text set by the academy branch,
        /// and refBuilding is the building the tip refers to, which may be null.
        /// </summary>
        public class TipExtraClient
        {
            public string Id;

            public TipExtraClient(string tipId)
            {
                Id = tipId;
            }

            public object[] TitleParam { set; get; }

            public bool IsQueueFull { set; get; }

            public string QueueFullDescript { set; get; }

            public Building refBuilding { set; get; }
        }

       
        #endregion
    }
}
