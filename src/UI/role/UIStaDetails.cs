/*
 * One collapsible category block in the statistics screen. Either InitDataStatistics or
 * InitDataBuff sets the title, row count and list renderer, then ExtendSet applies the current
 * expand state and Handle makes the click area toggle it. Buff rows combine the permanent buff
 * value with active temporary buffs, or derive the value from building upgrade tables, and can add
 * the leader's buff. checkAtkBuffSinceAltarBuild later patches the army attack row in place. The
 * block's height follows its row count, at 30 per row plus the click area.
 */
using FairyGUI;
using data;
using config;
using manager;

using System.Collections.Generic;
using nornera.proto;
using buff;

namespace UI.role
{
	public class UIStaDetails : GComponent
	{
		public Controller extendState;
		public GList detailList;
		public GTextField categoryTxt;
        public GTextField leaderBuffName;
		public GGraph clickArea;

        public const string URL = "ui://bwkihyt8l0ria";

        /// <summary>
        /// Full row count of the current data, restored whenever the block is expanded.
        /// </summary>
        private int oriItemCount;
        /// <summary>
        /// Starts expanded and is kept across re-initialization, so a collapsed block stays
        /// collapsed after new data arrives.
        /// </summary>
        private bool isExtend = true;

        public UIStaDetails() { }

		public static UIStaDetails CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UIStaDetails).Namespace);
            return (UIStaDetails)UIPackage.CreateObject("role", "StaDetails");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			extendState = GetControllerAt(0);
			detailList = (GList)GetChildAt(1);
			categoryTxt = (GTextField)GetChildAt(3);
            leaderBuffName = (GTextField)GetChildAt(4);
            clickArea = (GGraph)GetChildAt(5);
		}

        public void InitDataStatistics(UserDataStatisticsCategory cate, List<config.UserDataStatistics> list)
        {
            leaderBuffName.visible = false;
            oriItemCount = list.Count;
            UIUitls.Set(categoryTxt, cate.Title);
            detailList.itemRenderer = delegate (int index, GObject obj) 
            {
                // Plain statistics rows hide the leader column and color buffValue like the leader
                // text.
                UIDetail item = obj as UIDetail;;
                item.leaderbuffValueTxt.visible = false;
                item.buffValue.color = item.leaderbuffValueTxt.color;
                UIUitls.Set(item.buffName, list[index].Title);
                float v = StatisticsView.STAT_VALUE_DICT[list[index].StatisticsId];
                UIUitls.Set(item.buffValue, RoleCommon.Inst.Value(list[index].Type, v));
            };

            // This page choice is overridden at once by ExtendSet whenever isExtend is false.
            extendState.selectedPage = "Extend";
            ExtendSet();
            Handle();
        }

        /// <summary>
        /// An expanded block renders every row. A collapsed block sets numItems to 0 and shrinks to
        /// the click area. For example, 5 rows give a height of 150 plus the click area's height.
        /// </summary>
        private void ExtendSet()
        {
            if (isExtend)
            {
                extendState.selectedPage = "Extend";
                detailList.numItems = oriItemCount;
                SetSize(oriItemCount);
            }
            else
            {
                extendState.selectedPage = "None";
                detailList.numItems = 0;
                SetSize(0);
            }
        }

        /// <summary>
        /// Set replaces any earlier handler, so repeated initialization keeps a single toggle.
        /// </summary>
        private void Handle()
        {
            clickArea.onClick.Set(delegate (EventContext context) 
            {
                isExtend = !isExtend;
                ExtendSet();
            });
        }

        public void InitDataBuff(UserBuffCategory cate, List<UserBuffStatistics> list)
        {
            oriItemCount = list.Count;
            // The leader buff column header shows only when the category's IsShowRoleBuff is 1.
            leaderBuffName.visible = cate.IsShowRoleBuff == 1 ? true : false;
            UIUitls.Set(categoryTxt, cate.Title);
            detailList.itemRenderer = delegate(int index, GObject obj) 
            {
                UIDetail item = obj as UIDetail;
                UserBuffStatistics ubs = list[index];
                item._buffId = ubs.Buff;
                ValueType vt = GetBuffValue(ubs);
                UserLeaderBuff ulb = global::data.Data.Inst.UserLeaderBuffByBuffId(ubs.Buff);
  
                // With the leader column shown, buffValue always holds the base value, and the
                // leader column adds the leader's buff only while the leader state is normal. With
                // base 10 and a leader buff of 5, the columns show 10 and 15. Without the column,
                // buffValue itself gets 15 under the same condition.
                if (cate.IsShowRoleBuff == 1)
                {
                    if (ulb != null)
                    {
                        if( global::data.Data.Inst.UserRole.leaderState == UserRole.LeaderState.LEADER_STATE_NORMAL)
                        {
                            UIUitls.Set(item.leaderbuffValueTxt, 
                                RoleCommon.Inst.Value(vt.type, ulb.value + vt.value, false));
                        }
                        else
                        {
                            UIUitls.Set(item.leaderbuffValueTxt, 
                                RoleCommon.Inst.Value(vt.type, vt.value, false));
                        }
                    }
                    else
                    {
                        UIUitls.Set(item.leaderbuffValueTxt, 
                            RoleCommon.Inst.Value(vt.type, vt.value, false));
                    }
                    UIUitls.Set(item.buffValue, RoleCommon.Inst.Value(vt.type, vt.value, false));
                }
                else
                {
                    if (ulb != null && global::data.Data.Inst.UserRole.leaderState == UserRole.LeaderState.LEADER_STATE_NORMAL)
                    {
                        UIUitls.Set(item.buffValue, 
                            RoleCommon.Inst.Value(vt.type, ulb.value + vt.value, false));
                    }
                    else
                    {
                        UIUitls.Set(item.buffValue, 
                            RoleCommon.Inst.Value(vt.type, vt.value, false));
                    }
                }
                // The base value and type are kept on the row so checkAtkBuffSinceAltarBuild can
                // redraw it later with an extra amount.
                item._value = vt.value;
                item._type = vt.type;
                UIUitls.Set(item.buffName, ubs.Title);
            };

            ExtendSet();
            Handle();
        }

        /// <summary>
        /// For a real buff, the value is the permanent buff's value (0 if the user has none) plus
        /// every temporary buff with the same id whose endTime is later than now. For example, a
        /// permanent 5 with temporaries of 3 (active) and 2 (expired) gives 8. The type comes from
        /// the buff config. Other ids go to GetValueByNonBuff.
        /// </summary>
        private ValueType GetBuffValue(UserBuffStatistics ubs)
        {
            List<UserBuffTemporary> ubtList = global::data.Data.Inst.UserBuffTemporarys;
            if (ubs.IsBuff == 1)
            {
                float ubv = 0;
                nornera.proto.UserBuff ub = global::data.Data.Inst.UserBuffByBuffId(ubs.Buff);
                foreach (var ubt in global::data.Data.Inst.UserBuffTemporarys)
                {
                    if (ubt.buffId == ubs.Buff && ubt.endTime > GameUtils.NowUTC())
                    {
                        ubv += ubt.value;
                    }
                }

                config.UserBuff basicUb = Config.Inst.UserBuffHash[ubs.Buff];
                float v = ub == null ? 0 : ub.value;
                return new ValueType {value = v + ubv, type = basicUb.Type};
            }
            else
            {
                return GetValueByNonBuff(ubs.Buff);
            }
        }

        /// <summary>
        /// Matches bid against the configured statistic ids. Most cases take the first building of
        /// a kind, index its upgrade table at level − 1, and pass the base stat through the
        /// matching buff helper. An id that matches no case returns 0 with the default type.
        /// </summary>
        private ValueType GetValueByNonBuff(string bid)
        {
            ValueType vt = new ValueType();
            UserBuffStatisticsIds usi = Config.Inst.UserBuffStatisticsIds;
            float v = 0;
            if (bid == usi.WarehouseCapacityId)
            {
                var bList = global::data.Data.Inst.GetBuildingsByBid(Config.Inst.BuildingIds.WarehouseId);
                // The warehouse case also needs the building's level to be above 0 before it
                // indexes the upgrade table.
                if (bList.Count > 0 && bList[0].level > 0)
                {
                    var wh = config.Config.Inst.WarehouseUpgradeList[bList[0].level - 1];
                    v = BuildingBuff.Inst.WarehouseCapacity(wh.ProtectionStorage);
                }
            }
            else if (bid == usi.WallDurableId)
            {
                var bList = global::data.Data.Inst.GetBuildingsByBid(Config.Inst.BuildingIds.WallId);
                if (bList.Count > 0)
                {
                    var w = config.Config.Inst.WallUpgradeList[bList[0].level - 1];
                    v = BuildingBuff.Inst.MaxWallHealth(w.WallHealth);
                }
            }
            else if (bid == usi.TransportCapacityId)
            {
                var bList = global::data.Data.Inst.GetBuildingsByBid(Config.Inst.BuildingIds.EmbassyId);
                if (bList.Count > 0)
                {
                    var em = config.Config.Inst.EmbassyUpgradeList[bList[0].level - 1];
                    v = MilitaryBuff.Inst.TransportCapacity(em.TransportLimit);
                }
            }
            else if (bid == usi.ReinforcementsCapacityId)
            {
                var bList = global::data.Data.Inst.GetBuildingsByBid(Config.Inst.BuildingIds.EmbassyId);
                if (bList.Count > 0)
                {
                    var em = config.Config.Inst.EmbassyUpgradeList[bList[0].level - 1];
                    v = BuildingBuff.Inst.MaxReinforceSoldiers(em.ReinforceLimit);
                }
            }
            else if (bid == usi.TransportTaxId)
            {
                var bList = global::data.Data.Inst.GetBuildingsByBid(Config.Inst.BuildingIds.EmbassyId);
                if (bList.Count > 0)
                {
                    var em = config.Config.Inst.EmbassyUpgradeList[bList[0].level - 1];
                    v = em.TransportTax;
                }
                // Only the transport tax, gathering speed and altar time cases set a type. Every
                // other case leaves the type at its default.
                vt.type = "percentDeBuff";
            }
            else if (bid == usi.GatheringSpeedId)
            {
                v = CustomBuff.Inst.UsualGatherSpeedAddon();
                vt.type = "percentBuff";
            }
            else if (bid == usi.GatheringCapacityId)
            {
                var bList = global::data.Data.Inst.GetBuildingsByBid(Config.Inst.BuildingIds.CastleId);
                if (bList.Count > 0)
                {
                    var ca = config.Config.Inst.CastleUpgradeList[bList[0].level - 1];
                    v = MilitaryBuff.Inst.GatheringCapacity(0, ca.MarchingTroops);
                }
            }
            else if (bid == usi.MarchingCapacityId)
            {
                var bList = global::data.Data.Inst.GetBuildingsByBid(Config.Inst.BuildingIds.CastleId);
                if (bList.Count > 0)
                {
                    var ca = config.Config.Inst.CastleUpgradeList[bList[0].level - 1];
                    v = MilitaryBuff.Inst.MarchingCapacity(0, ca.MarchingTroops);
                }
            }
            else if (bid == usi.HospitalCapacityId)
            {
                // Hospital capacity sums WoundedCapacity over every hospital, not just the first.
                // For example, 1000 + 1500 passes 2500 to HospitalCapacity.
                var bList = global::data.Data.Inst.GetBuildingsByBid(Config.Inst.BuildingIds.HospitalId);
                int i = 0;
                if (bList.Count > 0)
                {
                    foreach (var e in bList)
                    {
                        var hos = config.Config.Inst.HospitalUpgradeList[e.level - 1];
                        i += hos.WoundedCapacity;
                    }
                    v = BuildingBuff.Inst.HospitalCapacity(i);
                }
            }
            else if (bid == usi.StaminaLimitId)
            {
                v = OtherBuff.Inst.StaminaLimit();
            }
            else if (bid == usi.ReinforcementsNumberId)
            {
                v = MilitaryBuff.Inst.ReinforcementsNumber(Config.Inst.Constants.ReinforcePlayerNum);
            }
            else if (bid == usi.HuntBatterTimesId)
            {
                v = MilitaryBuff.Inst.HuntBatterTimes();
            }
            else if (bid == usi.RallyCapacityId)
            {
            	var bList = global::data.Data.Inst.GetBuildingsByBid(Config.Inst.BuildingIds.MassId);
                if (bList.Count > 0)
                {
                    var ca = config.Config.Inst.MassUpgradeList[bList[0].level - 1];
                    v = MilitaryBuff.Inst.RallyMarchingCapacity(0, ca.RallyCapacity);
                }
            }
            else if (bid == usi.RallyNumberId)
            {
            	v = MilitaryBuff.Inst.RallyNumber(0);
            }
            else if (bid == usi.AltarActiveTimeId)
            {
                v = BuildingBuff.Inst.AltarActiveTime(Config.Inst.Constants.ActiveAltarTime);
                vt.type = "time";
            }

            vt.value = v;

            return vt;
        }

        /// <summary>
        /// Redraws the army attack rate row with df added to its stored base value, and adds the
        /// leader buff to the leader column when one exists. Only rendered rows are searched, so a
        /// collapsed block changes nothing, and the loop stops at the first match.
        /// </summary>
        public void checkAtkBuffSinceAltarBuild(float df)
        {
            var childrenArray = detailList.GetChildren();
            foreach (var obj in childrenArray)
            {
                var item = obj as UIDetail;
                if (item._buffId == Config.Inst.BuffIds.ArmyATKRateId)
                {
                    UIUitls.Set(item.buffValue, RoleCommon.Inst.Value(item._type, item._value + df, false));
                    var ulb = global::data.Data.Inst.UserLeaderBuffByBuffId(item._buffId);
                    if (ulb != null)
                    {
                        UIUitls.Set(item.leaderbuffValueTxt, RoleCommon.Inst.Value(item._type, item._value + df + ulb.value, false));
                    }
                    break;
                }
            }
        }

        private void SetSize(int num)
        {
            // 30 is the height given to each row.
            this.height = 30 * num + clickArea.height;
        }
    }
}
