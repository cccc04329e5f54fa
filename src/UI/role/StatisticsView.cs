/*
 * Shows one of two lists in the same list control, picked by the "type" view parameter. "BuffInfo"
 * lists the buff categories and then may ask the server for a prison attack rate to refresh the
 * rows. Any other type lists statistics categories, using the passed user's statistics when given
 * and the viewer's own otherwise. Statistics values are gathered into the static STAT_VALUE_DICT
 * before the list is filled. Categories are ordered by their numeric keys, and each row is filled
 * by an item renderer that passes the category and its entries to UIStaDetails.
 */
using UnityEngine;
using FairyGUI;
using System;
using manager;
using UI;
using System.Collections.Generic;
using nornera.proto;
using config;
using data;

namespace UI.role
{
    /// <summary>
    /// Holder pairing a float value with a type string that starts empty.
    /// </summary>
    public class ValueType
    {
        public float value;
        public string type = string.Empty;
    }

    public class StatisticsView : BaseView<UIStatistics>
    {
        /// <summary>
        /// Statistic id to value, rebuilt by each InitStatUserData call and held statically, so the
        /// most recent call wins.
        /// </summary>
        public static Dictionary<string,float> STAT_VALUE_DICT;
        protected override UIStatistics InitUI()
        {
            return UIStatistics.CreateInstance();
        }

        /// <summary>
        /// 数据前置
        /// </summary>
        protected override void BeforeData()
        {
            string type = ViewParam.GetString("type");
            nornera.proto.UserDataStatistics otherUserDataStatistics = ViewParam.GetObject("otherUserDataStatistics") as nornera.proto.UserDataStatistics;

            // All setup happens here in BeforeData, and SetData stays empty.
            if (type.Equals("BuffInfo"))
            {
                UI.titleTxt.Set(LocaleText(LocaleKey.MainRole_buffStat));
                InitBuffUI();
                AtkBuffInPrison();
            } else
            {
                UI.titleTxt.Set(LocaleText(LocaleKey.MainRole_statistics));

                if (otherUserDataStatistics == null)
                {
                    InitStatisticsUI(Data.Inst.UserDataStatistics);
                }
                else
                {
                    InitStatisticsUI(otherUserDataStatistics);
                }
            }

            // Stops the list from scrolling a clicked row into view.
            UI.statisticsList.scrollItemToViewOnClick = false;
        }

        /// <summary>
        /// 数据设置
        /// </summary>
        protected override void SetData()
        {

        }

        /// <summary>
        /// 刷新列表中的攻击加成数据
        /// </summary>
        private void freshSomeData(float df)
        {
            // Passes the attack rate to every row currently in the list; each child must be a
            // UIStaDetails.
            GObject[] list = UI.statisticsList.GetChildren();
            foreach(GObject obj in list)
            {
                (obj as UIStaDetails).checkAtkBuffSinceAltarBuild(df);
            }
        }

        private Dictionary<string, float> InitStatUserData(nornera.proto.UserDataStatistics us)
        {
            // Each id must be distinct, since Dictionary.Add throws on a duplicate key.
            UserDataStatisticsIds ids = Config.Inst.UserDataStatisticsIds;
            Dictionary<string, float> temp = new Dictionary<string, float>();
            temp.Add(ids.TroopsKilledId, us.troopsKilled);
            temp.Add(ids.WinId, us.win);
            temp.Add(ids.LoseId, us.lose);
            temp.Add(ids.WinRateId, us.winRate);
            temp.Add(ids.TroopsLostId, us.troopsLost);
            temp.Add(ids.EnemyWoundedId, us.enemyWounded);
            temp.Add(ids.TroopsHealedId, us.troopsHealed);
            temp.Add(ids.EnemyRoleCapturedId, us.enemyRoleCaptured);
            temp.Add(ids.EnemyRoleKilledId, us.enemyRoleKilled);
            temp.Add(ids.RoleCapturedId, us.roleCaptured);
            temp.Add(ids.RoleKilledId, us.roleKilled);
            temp.Add(ids.RewardCollectedId, us.rewardCollected);
            temp.Add(ids.FoodSentId, us.foodSent);
            temp.Add(ids.WoodSentId, us.woodSent);
            temp.Add(ids.RockSentId, us.rockSent);
            temp.Add(ids.IronSentId, us.ironSent);
            temp.Add(ids.CrystalSentId, us.crystalSent);
            temp.Add(ids.FoodPlunderedId, us.foodPlundered);
            temp.Add(ids.WoodPlunderedId, us.woodPlundered);
            temp.Add(ids.RockPlunderedId, us.rockPlundered);
            temp.Add(ids.IronPlunderedId, us.ironPlundered);
            temp.Add(ids.CrystalPlunderedId, us.crystalPlundered);
            temp.Add(ids.HelpSentId, us.helpSent);
            STAT_VALUE_DICT = temp;

            // The power values always come from the viewer's own Data.Inst.UserPower, whichever
            // user's statistics were passed in.
            UserPower up = Data.Inst.UserPower;
            STAT_VALUE_DICT.Add(ids.BuildPowerId,up.buildingPower);
            STAT_VALUE_DICT.Add(ids.TechnologyPowerId,up.technicPower);
            STAT_VALUE_DICT.Add(ids.TaskPowerId,up.taskPower);
            STAT_VALUE_DICT.Add(ids.HeroPowerId,up.heroPower);
            STAT_VALUE_DICT.Add(ids.SoldierPowerId,up.soldierPower);
            STAT_VALUE_DICT.Add(ids.DragonPowerId,up.dragonPower);
            STAT_VALUE_DICT.Add(ids.RolePowerId,up.rolePower);

            return STAT_VALUE_DICT;
        }

        private void InitStatisticsUI(nornera.proto.UserDataStatistics userDataStatistics)
        {
            InitStatUserData(userDataStatistics);
            List<string> catList = new List<string>();
            catList.AddRange(Config.Inst.UserDataStatisticsCategoryHash.Keys());
            // Keys are parsed as integers so "10" sorts after "2", where a string sort would put
            // it first. A key that is not numeric makes int.Parse throw.
            catList.Sort(delegate (string x, string y)
            {
                return int.Parse(x) - int.Parse(y);
            });
            UI.statisticsList.itemRenderer = delegate (int index, GObject obj)
            {
                string key = catList[index];
                (obj as UIStaDetails).InitDataStatistics(Config.Inst.UserDataStatisticsCategoryHash[key], Config.Inst.UserDataStatisticsHashList[key].Array);
            };
            // Setting numItems makes the list create rows and call the renderer above for each
            // index.
            UI.statisticsList.numItems = catList.Count;
        }

        private void InitBuffUI()
        {
            List<string> catList = new List<string>();
            catList.AddRange(Config.Inst.UserBuffCategoryHash.Keys());
            catList.Sort(delegate (string x, string y)
            {
                return int.Parse(x) - int.Parse(y);
            });
            UI.statisticsList.itemRenderer = delegate (int index, GObject obj)
            {
                string key = catList[index];
                (obj as UIStaDetails).InitDataBuff(Config.Inst.UserBuffCategoryHash[key], Config.Inst.UserBuffStatisticsHashList[key].Array);
            };
            UI.statisticsList.numItems = catList.Count;
        }

        private void AtkBuffInPrison()
        {
            // Requests the rate only when a prison exists and the first prison's level equals the
            // number of entries in PrisonUpgradeList; otherwise the buff rows keep their default
            // values.
            List<nornera.proto.Building> buildings = Data.Inst.GetBuildingsByBid(Config.Inst.BuildingIds.PrisonId);
            if(buildings.Count <= 0)
            {
                return;
            }
            if (Config.Inst.PrisonUpgradeList.Array.Count != buildings[0].level)
            {
                return;
            }

            GetPrisonerATKRateReq req = new GetPrisonerATKRateReq();
            // This runs after InitBuffUI has set numItems, so the rows exist when freshSomeData
            // updates them with the returned attackValue.
            HandleProcess((short)MsgId.ID_GET_PRISONER_ATK_RATE, req.ToArray(), delegate (byte[] pbByteArray)
            {
                GetPrisonerATKRateResp resp = pbByteArray.ParseFrom<GetPrisonerATKRateResp>();
                if (RetCode.SUCCESS == resp.code)
                {
                    freshSomeData(resp.attackValue);
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }
    }
}
