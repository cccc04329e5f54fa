/*
 * Acts as a shared helper for the UI: it answers how many of a thing the player owns, whether they
 * own enough, and what it is called, reading from Config.Inst and Data.Inst by category. It maps
 * the small integers and quality strings used across the UI to enums, localized text and colors.
 * OpenQuickBuyView uses the ownership lookups to decide which buy or use window to open. The scene
 * methods all go through _gotoScene, which keeps currentScene and loadingScene so that only one
 * load runs at a time. GoSceneCallBack polls with a timer until the requested scene's logic
 * exists, then runs the caller's action. The remaining methods build march alerts, show the idle
 * finger tip and route diamond spending through an optional confirmation.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using nornera.proto;
using UI.bag;
using UI.castle;
using UI.city;
using UI.role;
using UI.union;
using UI.vip;
using data;
using config;
using bundleload;
using UI.technology;
using manager;
using UnityEngine.SceneManagement;
using UI.components;
using UI.guide;
using UI.chat;
using FairyGUI;
using DG.Tweening;
using UI.blacksmith;

namespace UI
{
    /// <summary>
    /// Only one instance is used, reached through Inst, so the scene flags, last scene name, finger
    /// tip and its throttle time are shared by every caller.
    /// </summary>
    public class UICommon
    {
        
        // -------color define-----
        public const string COLOR_WHITE = "#898989";
        public const string COLOR_GREEN = "#388301";
        public const string COLOR_BLUE = "#005FFF";
        public const string COLOR_PURPLE = "#A500CE";
        public const string COLOR_GOLD = "#D36D00";
        public const string COLOR_DEEP_BROWN = "#64503A";
        public const string COLOR_SIMPLE_BROWN= "#A28E79";

        /// <summary>
        /// Backing field for Inst. It stays null until the first read.
        /// </summary>
        private static UICommon _inst;

        public static UICommon Inst
        {
            get
            {
                // The instance is created on first access. Later reads return the same object.
                if (_inst == null)
                {
                    _inst = new UICommon();
                }
                return _inst;
            }
        }

        /// <summary>
        /// GoSceneCallBack sets this to false and _switchCallBack sets it to true after running the
        /// action once. The repeating poll timer then does nothing on later ticks.
        /// </summary>
        public bool switchSceneTimer;
        /// <summary>
        /// Holds the scene the pending action waits for. GoSceneCallBack writes it and
        /// _switchCallBack reads it on each tick.
        /// </summary>
        public SceneType switchSceneType;
        /// <summary>
        /// Holds the action _switchCallBack runs once the awaited scene logic exists. A new
        /// GoSceneCallBack call replaces it.
        /// </summary>
        public Action switchSceneAction;
        
        // 派驻显示界面映射
        private readonly Dictionary<string, string> viewOfBuilding = new Dictionary<string, string>
        {
            {typeof (TechnologyTreeView).Name, Config.Inst.BuildingIds.AcademyId},
            {typeof (ForgeView).Name, Config.Inst.BuildingIds.BlacksmithId},
        };

        //点击货币弹出快速充值/买界面
		public void OpenQuickBuyView(string thingId, long needNumber = 0, BackgroundOption backgroundOption = BackgroundOption.DIAMOND)
		{
			// Gathers every goods id that has the same effect as thingId. lackNum is the
			// shortfall, never below zero: need 500 and own 320 gives 180, and a needNumber of 0
			// gives 0.
			var effectHashIds = BagCommon.Inst.GoodsSameEffectHash(thingId);
			long ownThingCount = GetThingOwnNumber(thingId);
			var lackNum = System.Math.Max(0, needNumber - ownThingCount);

			// ownSids collects goods ids the player holds and can use directly. sellingSids
			// collects shop entry ids that can be bought.
			List<string> ownSids = new List<string>();
			List<string> sellingSids = new List<string>();

			// With no equivalent goods, thingId is looked at alone. If it is a held direct-use
			// goods it becomes the one usable candidate; otherwise all its shop entries are added.
			if (effectHashIds.Count <= 0) {
				bool canUseDirect = false;
				if (BagCommon.Inst.GoodsIsDirectUse(thingId)) {
					int goodsNum = GetGoodsOwnCount(thingId);
					if (goodsNum > 0) {
						ownSids.Add(thingId);
						canUseDirect = true;
					}
				} 

				if (!canUseDirect) {
					List<string> tempGoodsSellingSids = BagCommon.Inst.GoodsSellingSids(thingId, false);
					foreach (string sid in tempGoodsSellingSids)
						sellingSids.Add(sid);
				}
			} else {

                // Repeats the single-id rule for each equivalent goods. A held direct-use goods is
                // offered for use; any other goods contributes zero or more shop entries.
                foreach (var hashId in effectHashIds)
                {
                    bool canUseDirect = false;
                    if (BagCommon.Inst.GoodsIsDirectUse(hashId))
                    {
                        int goodsNum = GetGoodsOwnCount(hashId);
                        if (goodsNum > 0)
                        {
                            ownSids.Add(hashId);
                            canUseDirect = true;
                        }
                    }

                    if (!canUseDirect)
                    {
                        List<string> tempGoodsSellingSids = BagCommon.Inst.GoodsSellingSids(hashId, false);
                        foreach (string sid in tempGoodsSellingSids)
                            sellingSids.Add(sid);
                    }
                }
            }

			//self hava only onw goods & no optional goods, display use single goods window
			if (ownSids.Count + sellingSids.Count <= 1) {
				// Reached only when there is at most one candidate in total. With zero candidates
				// neither branch matches, and control falls through to the general QuickBuyView.
				if (ownSids.Count == 1) {
					//free use of own goodss
					var singleParams = new Params ();
					string tempId = ownSids[0];
					// BatchUseView receives the numeric id from the player's goods record, not the
					// string gid. That record exists because the count was positive.
					int goodsId = data.Data.Inst.GoodsByGid (tempId).id;
					singleParams["goodsId"] = goodsId;

					// Starts from the raw shortfall. For a "thing" goods with a positive
					// EffectValue, the shortfall is divided by the amount per use and rounded
					// down: lack 180 with EffectValue 50 gives 3. A null or zero EffectValue keeps
					// 180.
					int maxCount = (int)lackNum;
					config.Goods goodsCfg = Config.Inst.GoodsHash[tempId];
					if (goodsCfg.DirectUseType.Equals("thing"))
					{
						int optionGoodsCount = goodsCfg.EffectValue ?? 0;
						if (optionGoodsCount > 0)
						{
							maxCount = (int)(lackNum / optionGoodsCount);
						}
					}
					// demand is false when the player already owns enough, so BatchUseView can
					// tell a top-up from a plain use.
					singleParams["demand"] = lackNum > 0;
					singleParams["needGoodsNumber"] = maxCount;
					
					UIManager.Inst.OpenWindow<BatchUseView>(singleParams);
					return;
				} else if (sellingSids.Count == 1) {
					//has only one optionnal goods to buy, display direct buy window
					var singleParams = new Params ();
					// The single candidate is a shop entry. Its GoodsId leads to the goods config
					// used for the direct-use check.
					string shopId = sellingSids[0];
					singleParams["sid"] = shopId;
					var shopData = Config.Inst.ShopHash [shopId];
					var goodsData = Config.Inst.GoodsHash[shopData.GoodsId];
                    bool directUseGoods = BagCommon.Inst.GoodsIsDirectUse(goodsData.Id); //道具直接使用类型的兑换 只需要购买数量 即可不用关注持有道具size
					// Divides the shortfall by the shop entry's Number and rounds down: lack 180
					// with Number 2 gives 90. For a direct-use "thing" goods it also divides by
					// EffectValue: 180 / (2 × 50) gives 1.
					int maxGoodsCount = (int)(lackNum / shopData.Number);
					if (directUseGoods && goodsData.DirectUseType.Equals("thing"))
					{
						int optionGoodsCount = goodsData.EffectValue ?? 0;
						if (optionGoodsCount > 0)
						{
							maxGoodsCount = (int)(lackNum / (shopData.Number * optionGoodsCount));
						}
					}
					singleParams["needGoodsNumber"] = maxGoodsCount;  //物品直接购买 
                    singleParams["directUse"] = directUseGoods; 
                    // backgroundOption is written only when it differs from DIAMOND, so the window
                    // finds no key at all in the default case.
                    if (backgroundOption != BackgroundOption.DIAMOND) {
                        singleParams["backgroundOption"] = backgroundOption;
                    }
					UIManager.Inst.OpenWindow<BuyGoodsView> (singleParams);
					return;
				}
			}

			//multi optionnal goodss buy or use
			Params openParams = new Params();
			// The general window gets the full needNumber rather than lackNum. It also gets either
			// the effect group (thingId plus the equivalent ids) or thingId as the target.
			openParams["needNumber"] = needNumber;
			if (effectHashIds.Count > 0) {
				// In this branch thingId is passed as the effect group key, together with the list
				// of equivalent goods ids.
				openParams["effectHashId"] = thingId;
				openParams["sameGoodss"] = effectHashIds;
			} else {
				openParams["targetGid"] = thingId;
			}

			if (backgroundOption != BackgroundOption.DIAMOND) {
				openParams["backgroundOption"] = backgroundOption;
			}

			UIManager.Inst.OpenWindow<QuickBuyView> (openParams);
		}
        /// <summary>
        /// Checks categories in a fixed order: resource, material, gem, goods. The first match
        /// wins. Ids from any other category, such as heroes or treasures, return 0; CheckThings
        /// does cover those.
        /// </summary>
        public long GetThingOwnNumber(string thingId)
        {
            long thingOwnNumber = 0;
            if (Config.Inst.ResourceHash.Contains(thingId))
            {
                thingOwnNumber = GetUserResourceById(thingId);
            }
            else if (Config.Inst.MaterialHash.Contains(thingId))
            {
                thingOwnNumber = GetMaterialOwnCount(thingId);
            }
            else if (Config.Inst.GemHash.Contains(thingId))
            {
                thingOwnNumber = GetGemOwnCount(thingId);
            }
            else if (Config.Inst.GoodsHash.Contains(thingId))
            {
                thingOwnNumber = GetGoodsOwnCount(thingId);
            }
            return thingOwnNumber;
        }
		//城市共存资源
		public long GetCityResById(string resId)
		{
			// Covers only the five city resources, read from the player's city data. Any other id,
			// including diamonds, returns 0.
			ResourceIds ids = Config.Inst.ResourceIds;
			if (resId.Equals(ids.FoodId)) {
				return Data.Inst.City.food;
			} else if (resId.Equals (ids.WoodId)) {
				return Data.Inst.City.wood;
			} else if (resId.Equals (ids.RockId)) {
				return Data.Inst.City.rock;
			} else if (resId.Equals (ids.IronId)) {
				return Data.Inst.City.iron;
			} else if (resId.Equals (ids.CrystalId)) {
				return Data.Inst.City.crystal;
			}

			return 0;
		}
        //global resource
        public long GetUserResourceById(string resId)
        {
            // The five city resources are delegated to GetCityResById. Stamina comes from
            // WorldCommon's current value, and the other listed ids come from user or resource
            // data. An unlisted id returns 0.
            ResourceIds ids = Config.Inst.ResourceIds;
            if (resId.Equals(ids.FoodId)
               || resId.Equals(ids.WoodId)
               || resId.Equals(ids.RockId)
               || resId.Equals(ids.IronId)
               || resId.Equals(ids.CrystalId)
               )
            {
                return GetCityResById(resId);
            }
            else if (resId.Equals(ids.DiamondId))
            {
                return Data.Inst.User.diamond;
            }
            else if (resId.Equals(ids.ExpId))
            {
                return Data.Inst.UserResource.exp;
            }
            else if (resId.Equals(ids.VipPointId))
            {
                return Data.Inst.UserResource.vipPoint;
            }
            else if (resId.Equals(ids.HeroSoulId))
            {
                return Data.Inst.UserResource.heroSoul;
            }
            else if (resId.Equals(ids.DragonSoulId))
            {
                return Data.Inst.UserResource.dragonSoul;
            }
            else if (resId.Equals(ids.ObsidianId))
            {
                return Data.Inst.UserResource.obsidian;
            }
            else if (resId.Equals(ids.ElvenArrowId))
            {
                return Data.Inst.UserResource.elvenArrow;
            }
            else if (resId.Equals(ids.StaminaId))
            {
                return WorldCommon.Inst.CurrentStamina();
            }
            else if (resId.Equals(ids.UnionCoinsId))
            {
                return Data.Inst.UserResource.unionCoins;
            }
            return 0;
        }

        //产出资源号 对应 建筑号
        public string GetResourceId(string bid)
        {
            // Maps a resource-producing building id to the resource it yields. Any other building
            // returns an empty string, so callers should test for empty.
            if (bid.Equals(Config.Inst.BuildingIds.ResourceFoodId))
                return Config.Inst.ResourceIds.FoodId;
            else if (bid.Equals(Config.Inst.BuildingIds.ResourceWoodId))
                return Config.Inst.ResourceIds.WoodId;
            else if (bid.Equals(Config.Inst.BuildingIds.ResourceRockId))
                return Config.Inst.ResourceIds.RockId;
            else if (bid.Equals(Config.Inst.BuildingIds.ResourceIronId))
                return Config.Inst.ResourceIds.IronId;
            else if (bid.Equals(Config.Inst.BuildingIds.ResourceCrystalId))
                return Config.Inst.ResourceIds.CrystalId;
            return string.Empty;
        }

        //产出资源号 对应 建筑号
        public string GetResBuildingId(string resourceId)
        {
            // The inverse of GetResourceId. Both methods must list the same five pairs to stay in
            // step.
            if (resourceId.Equals(Config.Inst.ResourceIds.FoodId))
                return Config.Inst.BuildingIds.ResourceFoodId;
            else if (resourceId.Equals(Config.Inst.ResourceIds.WoodId))
                return Config.Inst.BuildingIds.ResourceWoodId;
            else if (resourceId.Equals(Config.Inst.ResourceIds.RockId))
                return Config.Inst.BuildingIds.ResourceRockId;
            else if (resourceId.Equals(Config.Inst.ResourceIds.IronId))
                return Config.Inst.BuildingIds.ResourceIronId;
            else if (resourceId.Equals(Config.Inst.ResourceIds.CrystalId))
                return Config.Inst.BuildingIds.ResourceCrystalId;
            return string.Empty;
        }

        //物品校验
        public RetCode CheckThings(string thingId, int needNumber)
        {
            // Checks categories in a fixed order and tests only the first one that contains the
            // id. Owning exactly needNumber passes: own 100 and need 100 gives SUCCESS, while own
            // 40 food and need 100 gives FOOD_SHORTAGE.
            if (Config.Inst.ResourceHash.Contains(thingId))
            {
                //资源
                long thing = GetUserResourceById(thingId);
                // The resource shortage code comes from GetResRetCodeById. That method returns
                // FAIL for resources it does not list, such as exp and vipPoint.
                if (thing < needNumber)
                    return GetResRetCodeById(thingId);
            }
            else if (Config.Inst.HeroHash.Contains(thingId))
            {
                //武将碎片
                HeroFragment fragment = Data.Inst.HeroFragmentByHid(thingId);
                // A missing fragment record counts as owning none. The same holds for the goods,
                // material, gem and treasure checks below.
                if (fragment == null || fragment.number < needNumber)
                    return RetCode.HERO_FRAGMENT_SHORTAGE;
            }
            else if (Config.Inst.GoodsHash.Contains(thingId))
            {
                //道具
                nornera.proto.Goods goods = Data.Inst.GoodsByGid(thingId);
                if (goods == null || goods.number < needNumber)
                    return RetCode.GOODS_SHORTAGE;
            }
            else if (Config.Inst.MaterialHash.Contains(thingId))
            {
                //材料
                nornera.proto.Material material = Data.Inst.MaterialByMid(thingId);
                // Materials and gems have no dedicated shortage code and report a generic FAIL. An
                // id found in no category also returns FAIL, after a debug log.
                if (material == null || material.number < needNumber)
                    return RetCode.FAIL;
            }
            else if (Config.Inst.GemHash.Contains(thingId))
            {
                //珠石
                nornera.proto.Gem gem = Data.Inst.GemByGid(thingId);
                if (gem == null || gem.number < needNumber)
                    return RetCode.FAIL;
            }
            else if (Config.Inst.TreasureHash.Contains(thingId))
            {
                //宝物碎片
                TreasureFragment fragment = Data.Inst.TreasureFragmentByTid(thingId);
                if (fragment == null || fragment.number < needNumber)
                    return RetCode.TREASURE_FRAGMENT_SHORTAGE;
            }
            else
            {
                LogUtils.D("check don't have thingId:" + thingId);
                return RetCode.FAIL;
            }
            return RetCode.SUCCESS;
        }

        //取物品名字
        public string GetThingName(string thingId)
        {
            // Looks the id up in the same category order as CheckThings. Heroes and treasures use
            // their fragment name, and gems get a level suffix: name X at level 3 gives "X(Lv.3)".
            // An unknown id returns an empty string and is logged.
            string thingName = string.Empty;
            if (Config.Inst.ResourceHash.Contains(thingId))
            {
                config.Resource cfg = Config.Inst.ResourceHash[thingId];
                thingName = cfg.Name;
            }
            else if (Config.Inst.HeroHash.Contains(thingId))
            {
                //武将碎片
                config.Hero cfg = Config.Inst.HeroHash[thingId];
                thingName = cfg.FragmentName;
            }
            else if (Config.Inst.GoodsHash.Contains(thingId))
            {
                //道具
                config.Goods cfg = Config.Inst.GoodsHash[thingId];
                thingName = cfg.Name;
            }
            else if (Config.Inst.MaterialHash.Contains(thingId))
            {
                //材料
                config.Material cfg = Config.Inst.MaterialHash[thingId];
                thingName = cfg.Name;
            }
            else if (Config.Inst.GemHash.Contains(thingId))
            {
                //珠石
                config.Gem cfg = Config.Inst.GemHash[thingId];
                thingName = GameUtils.FormatStr("{0}(Lv.{1})", cfg.Name, cfg.Level);
            }
            else if (Config.Inst.TreasureHash.Contains(thingId))
            {
                //宝物碎片
                config.Treasure cfg = Config.Inst.TreasureHash[thingId];
                thingName = cfg.FragmentName;
            }
            else
            {
                LogUtils.D("check don't have thingId:" + thingId);
            }
            return thingName;
        }
        
		//取物品RetCode
		public RetCode GetResRetCodeById(string resId)
		{
			// Returns the shortage code for a resource id. Exp, vipPoint and any unlisted id
			// return FAIL.
			ResourceIds ids = Config.Inst.ResourceIds;
			if (resId.Equals(ids.DiamondId)) {
				return RetCode.DIAMOND_SHORTAGE;
			} else if (resId.Equals(ids.FoodId)) {
				return RetCode.FOOD_SHORTAGE;
			} else if (resId.Equals(ids.WoodId)) {
				return RetCode.WOOD_SHORTAGE;
			} else if (resId.Equals(ids.RockId)) {
				return RetCode.ROCK_SHORTAGE;
			} else if (resId.Equals(ids.IronId)) {
				return RetCode.IRON_SHORTAGE;
			} else if (resId.Equals(ids.CrystalId)) {
				return RetCode.CRYSTAL_SHORTAGE;
			} else if (resId.Equals(ids.HeroSoulId)) {
				return RetCode.HERO_SOUL_SHORTAGE;
			} else if (resId.Equals(ids.DragonSoulId)) {
				return RetCode.DRAGON_SOUL_SHORTAGE;
			} else if (resId.Equals(ids.ObsidianId)) {
				return RetCode.OBSIDIAN_SHORTAGE;
			} else if (resId.Equals(ids.ElvenArrowId)) {
				return RetCode.EVILARROW_SHORTAGE;
			} else if (resId.Equals(ids.StaminaId)) {
				return RetCode.STAMINA_SHORTAGE;
            } else if (resId.Equals(ids.UnionCoinsId)) {
				return RetCode.UNIONCOINS_SHORTAGE;
            }
			return RetCode.FAIL;
		}

        //获得任命返回提示信息
        public MessageKey GetAppointRetStr(int pid)
        {
            // Only pids 0, 2, 4 and 5 have a message. Every other pid, including 1 and 3, returns
            // MessageKey.None.
            MessageKey result = MessageKey.None;
            if (pid.Equals(0))
            {
                result = MessageKey.Castle_research;
            }
            else if (pid.Equals(2))
            {
                result = MessageKey.Castle_build;
            }
            else if (pid.Equals(4))
            {
                result = MessageKey.Castle_heal;
            }
            else if (pid.Equals(5))
            {
                result = MessageKey.Castle_recruit;
            }
            return result;
        }

        public string QualityString(int qualityIdx)
        {
            // Maps 1 to 5 to the quality names. Any other value returns an empty string, whereas
            // FormatQuality falls back to "white".
            string sQuality = string.Empty;
            if (1 == qualityIdx)
            {
                sQuality = @"white";
            }
            else if (2 == qualityIdx)
            {
                sQuality = @"green";
            }
            else if (3 == qualityIdx)
            {
                sQuality = @"blue";
            }
            else if (4 == qualityIdx)
            {
                sQuality = @"purple";
            }
            else if (5 == qualityIdx)
            {
                sQuality = @"gold";
            }
            return sQuality;
        }
        
        //获得联盟职位字符串
        public string UnionPosStr(int unionPos,int unionOfficer = 0)
        {
            // Position 4 is shown through UnionOfficerStr. When unionOfficer is left at 0, it
            // shows the generic officer text. Values outside 0 to 5 return an empty string.
            string result = string.Empty;
            switch (unionPos)
            {
                case 5: //盟主
                    result = Locale.Text(LocaleKey.UnionPos_leader);
                    break;
                
                case 4: //官员
                    result = UnionOfficerStr(unionOfficer);
                    break;

                case 3: //联盟R4,
                    result = Locale.Text(LocaleKey.UnionPos_R4);
                    break;

                case 2: //联盟R3
                    result = Locale.Text(LocaleKey.UnionPos_R3);
                    break;

                case 1: //联盟R2
                    result = Locale.Text(LocaleKey.UnionPos_R2);
                    break;
                case 0: //联盟R1
                    result = Locale.Text(LocaleKey.UnionPos_R1);
                    break;
            }
            return result;
        }

        public string UnionOfficerStr(int unionOfficer)
        {
            // Officer 0 gives the generic officer title and 1 to 4 give specific titles. Other
            // values return an empty string.
            string result = string.Empty;
            switch (unionOfficer)
            {
                case 0: //无
                    result = Locale.Text(LocaleKey.UnionPos_officer);
                    break;

                case 1: //统帅
                    result = Locale.Text(LocaleKey.UnionPos_commander);
                    break;

                case 2: //教官
                    result = Locale.Text(LocaleKey.UnionPos_instructor);
                    break;

                case 3: //外交官
                    result = Locale.Text(LocaleKey.UnionPos_diplomat);
                    break;

                case 4: //招募官
                    result = Locale.Text(LocaleKey.UnionPos_recruiter);
                    break;
            }
            return result;
        }

        //int转枚举
        public UserInfo.UnionPos FormatUnionPos(int value)
        {
            // Uses the same numbering as UnionPosStr. Out-of-range values fall back to R1, so they
            // cannot be told apart from 0 after conversion.
            switch (value)
            {
                case 0:
                    return UserInfo.UnionPos.UNION_POS_R1;
                case 1:
                    return UserInfo.UnionPos.UNION_POS_R2;
                case 2:
                    return UserInfo.UnionPos.UNION_POS_R3;
                case 3:
                    return UserInfo.UnionPos.UNION_POS_R4;
                case 4:
                    return UserInfo.UnionPos.UNION_POS_OFFICER;
                case 5:
                    return UserInfo.UnionPos.UNION_POS_LEADER;
            }
            return UserInfo.UnionPos.UNION_POS_R1;
        }

        public UserInfo.UnionOfficer FormatUnionOfficer(int value)
        {
            // Out-of-range values fall back to UNION_OFFICER_NONE, the same result as 0.
            switch (value)
            {
                case 0:
                    return UserInfo.UnionOfficer.UNION_OFFICER_NONE;
                case 1:
                    return UserInfo.UnionOfficer.UNION_OFFICER_COMMANDER;
                case 2:
                    return UserInfo.UnionOfficer.UNION_OFFICER_INSTRUCTOR;
                case 3:
                    return UserInfo.UnionOfficer.UNION_OFFICER_DIPLOMAT;
                case 4:
                    return UserInfo.UnionOfficer.UNION_OFFICER_RECRUITER;
            }
            return UserInfo.UnionOfficer.UNION_OFFICER_NONE;
        }

        public MapType FormatMapType(int value)
        {
            // Out-of-range values return MAP_TYPE_CASTLE. FormatMapType2 returns BLANK for the
            // same input, so the two methods disagree outside 0 to 8.
            switch (value)
            {
                case 0:
                    return MapType.MAP_TYPE_CASTLE;
                case 1:
                    return MapType.MAP_TYPE_MINE;
                case 2:
                    return MapType.MAP_TYPE_MONSTER;
                case 3:
                    return MapType.MAP_TYPE_BARBARIAN;
                case 4:
                    return MapType.MAP_TYPE_TREASURE;
                case 5:
                    return MapType.MAP_TYPE_OCCUPY_TROOPS;
                case 6:
                    return MapType.MAP_TYPE_UNION_CASTLE;
                case 7:
                    return MapType.MAP_TYPE_TEMP;
                case 8:
                    return MapType.MAP_TYPE_VORTEX;
            }
            return MapType.MAP_TYPE_CASTLE;
        }
        public MAP_TYPE FormatMapType2(int value)
        {
            switch (value)
            {
                case 0:
                    return MAP_TYPE.CASTLE;
                case 1:
                    return MAP_TYPE.MINE;
                case 2:
                    return MAP_TYPE.MONSTER;
                case 3:
                    return MAP_TYPE.BARBARIAN;
                case 4:
                    return MAP_TYPE.TREASURE;
                case 5:
                    return MAP_TYPE.OCCUPY_TROOPS;
                case 6:
                    return MAP_TYPE.UNION_CASTLE;
                case 7:
                    return MAP_TYPE.TEMPLE;
                case 8:
                    return MAP_TYPE.VORTEX;
            }
            return MAP_TYPE.BLANK;
        }

        public string FormatQuality(int value)
        {
            // Uses the same mapping as QualityString, but unknown values give "white" instead of
            // an empty string.
            switch (value)
            {
                case 1:
                    return "white";
                case 2:
                    return "green";
                case 3:
                    return "blue";
                case 4:
                    return "purple";
                case 5:
                    return "gold";
            }
            return "white";
        }

        /// <summary>
        /// Returns 0 when the player has no record for gid. OpenQuickBuyView and GetThingOwnNumber
        /// rely on this to skip goods that are not held.
        /// </summary>
        public int GetGoodsOwnCount(string gid)
        {
            var goodsData = data.Data.Inst.GoodsByGid(gid);
            if (goodsData != null)
            {
                return goodsData.number;
            }
            return 0;
        }

        public int GetHeroFragmentOwnCount(string hid)
        {
            var heroFragData = data.Data.Inst.HeroFragmentByHid(hid);
            if (heroFragData != null)
            {
                return heroFragData.number;
            }
            return 0;
        }
        
        public int GetArmorOwnCount(string aid)
        {            
			// Counts the armor records returned for aid, not a number field, so each owned piece
			// adds one.
			return data.Data.Inst.ArmorsByAid(aid).Count;
        }
        
        public int GetMaterialOwnCount(string mid)
        {
            var heroMaterialData = data.Data.Inst.MaterialByMid(mid);
            if (heroMaterialData != null)
            {
                return heroMaterialData.number;
            }
            return 0;
        }

        /// <summary>
        /// Returns the number field of the player's gem record, or 0 when there is none.
        /// </summary>
        public int GetGemOwnCount(string mid)
        {
            var heroGemData = data.Data.Inst.GemByGid(mid);
            if (heroGemData != null)
            {
                return heroGemData.number;
            }
            return 0;
        }

        public int GetTreasureFragOwnCount(string tid)
        {
            var treasureFrag = data.Data.Inst.TreasureFragmentByTid(tid);
            if (treasureFrag != null)
            {
                return treasureFrag.number;
            }
            return 0;
        }

        /// <summary>
        /// Soldiers keep their amount in the count field rather than number. A missing record gives
        /// 0.
        /// </summary>
        public int GetSoldierOwnCount(string sid)
        {
            var soldier = data.Data.Inst.SoldierBySid(sid);
            if (soldier != null)
            {
                return soldier.count;
            }
            return 0;
        }
        //返回通用物资可来源index   0:不可以  1:可以
        public int GetRewardOrderNum(string thingId)
        {
            // Returns 0 for any id in ResourceHash and 1 for everything else, including ids found
            // in no config table.
            if (Config.Inst.ResourceHash.Contains(thingId))
            {
                return 0;
            }
            return 1;
        }

		/// <summary>
		/// The inverse of FormatQuality: "white" to "gold" map to 1 to 5. Unknown strings give 1,
		/// the same as "white".
		/// </summary>
		public int GetQualityGrade(string quality) {
			switch (quality) {
			case "white":
				return 1;
			case "green":
				return 2;
			case "blue":
				return 3;
			case "purple":
				return 4;
			case "gold":
				return 5;
			}
			return 1;
		}

        /// <summary>
        /// Unknown soldier types give 0, the same as "infantry".
        /// </summary>
        public int GetSoldierTypeGrade(string type)
        {
            switch (type)
            {
                case "infantry":
                    return 0;
                case "cavalry":
                    return 1;
                case "master":
                    return 2;
                case "siege":
                    return 3;
            }
            return 0;
        }

        //判断点击位置是否在指定rect区域内
        public bool RectIsContainsPoint(Rect rect, Vector2 point)
	    {
	        // Every edge is inclusive. For a rect with x=10 and width=20, points with x from 10 to
	        // 30 are accepted. The test assumes a non-negative width and height.
	        if (point.x >= rect.x && point.x <= rect.x + rect.width && point.y >= rect.y && point.y <= rect.y + rect.height)
	            return true;

	        return false;
	    }

        /// <summary>
        /// An unknown quality returns Unity's opaque Color.white, not the COLOR_WHITE constant.
        /// </summary>
        public Color GetColorByQuality(string quality)
        {
            switch (quality)
            {
                case "white":
                    return GetColorByVaule(COLOR_WHITE);

                case "green":
                    return GetColorByVaule(COLOR_GREEN);

                case "blue":
                    return GetColorByVaule(COLOR_BLUE);

                case "purple":
                    return GetColorByVaule(COLOR_PURPLE);

                case "gold":
                    return GetColorByVaule(COLOR_GOLD);
            }
            return Color.white;
        }

        public Color GetColorByVaule(string colorValue)
        {
            // A null or empty string gives white with alpha 0, so the result is fully transparent.
            // Every parsed color below is opaque.
            if (string.IsNullOrEmpty(colorValue))
            {
                return new Color(1, 1, 1, 0);
            }

            int colorVal;
            if (colorValue.Contains("#"))
            {
                // Each '#' becomes "0x", and Convert.ToInt32 with base 16 accepts that prefix. A
                // string without '#' gets the prefix added, so "102030" and "#102030" parse the
                // same.
                colorVal = Convert.ToInt32(colorValue.Replace("#", "0x"), 16);
            }
            else
            {
                colorVal = Convert.ToInt32(colorValue.Insert(0, "0x"), 16);
            }

			// Shifts and masks split the value into red, green and blue bytes scaled to 0–1.
			// "#102030" gives red 16/255, green 32/255 and blue 48/255. Anything above the low
			// three bytes is dropped by the masks.
			Color c = new Color((((colorVal >> 16) & 0xff) / 255f),
                (((colorVal >> 8) & 0xff) / 255f),
                (((colorVal) & 0xff) / 255f));

            return c;
        }
        
        // 获得品质名称
        public string GetQualityDesc(string quality)
        {
            // A null or empty string returns empty. A string that is not one of the five qualities
            // is returned unchanged.
            if (string.IsNullOrEmpty(quality))
            {
                return string.Empty;
            }

            switch (quality)
            {
                case "white":
                    return Locale.Text(LocaleKey.Common_white);
                case "green":
                    return Locale.Text(LocaleKey.Common_green);
                case "blue":
                    return Locale.Text(LocaleKey.Common_blue);
                case "purple":
                    return Locale.Text(LocaleKey.Common_purple);
                case "gold":
                    return Locale.Text(LocaleKey.Common_gold);
            }
            return quality;
        }

		//统一跳转派驻界面
		public T GotoView<T>(Params _params = null) where T : IView, new()
		{
            // Views listed in viewOfBuilding open only if the player has at least one building of
            // the mapped id. Otherwise a tip naming that building is shown and default(T) is
            // returned, so callers must handle a null result. TryGetValue leaves bid null for
            // views not in the map, and those views open directly.
            var manager = GameSystem.Inst.GetManager<UIManager>();
            string bid;
            viewOfBuilding.TryGetValue (typeof(T).Name, out bid);
            if (bid != null)
            {
                if (data.Data.Inst.GetBuildingsByBid(bid).Count <= 0)
                {
                    manager.Tips(MessageKey.Common_buildFirst, GameTips.TIPSICON.ALERT, Config.Inst.BuildingHash[bid].Name);
                    return default(T);
                }
            }

            return manager.OpenFull<T>(_params);			
		}
        
        // 获取警报信息.
        // 主城玩家周围的我 T_INTERCEPT, 要塞争夺，反击战
        // 主城玩家返回的部队 TRANSPORT, REINFORCE, RALLY, SCOUT
        // 发现新部队的部队  CONFLICT
        public List<AlertInfo> GetAlertInfos()
        {
            //获取城池坐标
			int xy = Data.Inst.City.xy;

            // targetSet holds targets where the player's own troops are staying, excluding
            // rallies. comingTroopSet holds targets the player's marching collect, dig or occupy
            // troops are heading to, skipping those already in LocalCache.Inst.OccupiedXy.
            HashSet<int> targetSet = new HashSet<int>();
            HashSet<int> comingTroopSet = new HashSet<int>();
            //去除自已驻扎/采集离主城近的部队
            foreach ( var t in Data.Inst.Troopss ) {
                if ( t.state == Troops.TroopState.STATE_STAY && t.task != Troops.TroopTask.TASK_RALLY)
                {
                    targetSet.Add(t.targetXy);
                }
                if (t.state == Troops.TroopState.STATE_MARCH)
                {
                    if (t.task == Troops.TroopTask.TASK_COLLECT || 
                        t.task == Troops.TroopTask.TASK_DIGG ||
                        (t.task == Troops.TroopTask.TASK_OCCUPY_BLANK))
                    {
                        if (!LocalCache.Inst.OccupiedXy.Contains(t.targetXy))
                        {
                            comingTroopSet.Add(t.targetXy);
                        }
                    }
                }
            }

            // Alerts are built only from LocalCache.Inst.RelatedTroops. Entries belonging to the
            // current user, or whose endTime has already passed, are skipped.
            List<AlertInfo> alertInfos = new List<AlertInfo> ();
            //有存储可返回的troops
            if ( LocalCache.Inst.RelatedTroops != null ) {
                foreach (MarchingTroops troops in LocalCache.Inst.RelatedTroops)
                {
                    //1、仅显示盟友buff
                    //2、仅显示与我相关的部队
                    if (troops.uid != Data.Inst.User.uid && troops.endTime > GameUtils.NowUTC())
                    {
                        // Another player's troop already staying on one of the player's
                        // destinations removes that destination. This affects only entries
                        // processed after it, which then produce no CONFLICT there.
                        if (troops.state == MarchingTroops.TroopState.STATE_STAY)
                        {
                            comingTroopSet.Remove (troops.targetXy);
                        }
                        else if (troops.state == MarchingTroops.TroopState.STATE_MARCH)
                        {
                            // The two alert filter settings only mark the alert as filtered. It is
                            // still added to the list, and the caller decides whether to hide it.
                            AlertInfo alertInfo = new AlertInfo();
                            //如果警报过滤是不显示侦查警报
                            if (Data.Inst.AlertFilter.scout && troops.task == MarchingTroops.TroopTask.TASK_SCOUT)
                            {
                                alertInfo.filter = true;
                            }
                            //如果警报过滤士兵数量小于目标值
                            if (troops.soldierNumber < Data.Inst.AlertFilter.soldierNumber)
                            {
                                alertInfo.filter = true;
                            }
                            //目标部队是自己的主城
                            if (troops.targetXy == xy)
                            {
                                // A march aimed at the player's city becomes an alert whatever its
                                // task. Tasks not listed explicitly count as ATTACK.
                                switch (troops.task)
                                {
                                    case MarchingTroops.TroopTask.TASK_TRANSPORT://我的主城是目标
                                        alertInfo.alertType = AlertType.TRANSPORT;
                                        break;
                                    case MarchingTroops.TroopTask.TASK_REINFORCE:
                                        alertInfo.alertType = AlertType.REINFORCE;
                                        break;
                                    case MarchingTroops.TroopTask.TASK_RALLY:
                                        alertInfo.alertType = AlertType.RALLY;
                                        break;
                                    case MarchingTroops.TroopTask.TASK_SCOUT:
                                        alertInfo.alertType = AlertType.SCOUT;
                                        break;
                                    case MarchingTroops.TroopTask.TASK_RALLY_MARCH:
                                        alertInfo.alertType = AlertType.RALLY_MARCH;  //我发起的集结 的出发msg
                                        break;
                                    default:
                                        alertInfo.alertType = AlertType.ATTACK;
                                        break;
                                }
                                alertInfo.troopId = troops.id;
                                alertInfo.endTime = troops.endTime;
                                alertInfo.targetXy = troops.targetXy;
                                alertInfo.xy = troops.xy;
                                alertInfo.speed = (float) troops.speed;
                                alertInfos.Add(alertInfo);
                            }
                            //目标是返回部队返回的部队
                            else if (targetSet.Contains(troops.targetXy))
                            {
                                // A march aimed at a spot where the player's troop stays becomes
                                // SCOUT if it is scouting. Capture-return, reinforce and rally
                                // marches are dropped. Anything else is REINFORCE when it comes
                                // from the player's own non-zero union, and ATTACK otherwise.
                                bool add = false;
                                if (troops.task == MarchingTroops.TroopTask.TASK_SCOUT)
                                {
                                    alertInfo.alertType = AlertType.SCOUT;
                                    add = true;
                                }
                                else if (troops.task != MarchingTroops.TroopTask.TASK_CAPTURE_RETURN && troops.task != MarchingTroops.TroopTask.TASK_REINFORCE && troops.task != MarchingTroops.TroopTask.TASK_RALLY)
                                {
                                    add = true;
                                    if (troops.unionId > 0 && troops.unionId == Data.Inst.Union.unionId)
                                    {
                                        alertInfo.alertType = AlertType.REINFORCE;
                                    }
                                    else
                                    {
                                        alertInfo.alertType = AlertType.ATTACK;
                                    }
                                }
                                if (add)
                                {
                                    alertInfo.troopId = troops.id;
                                    alertInfo.endTime = troops.endTime;
                                    alertInfo.targetXy = troops.targetXy;
                                    alertInfo.xy = troops.xy;
                                    alertInfo.speed = (float)troops.speed;
                                    alertInfos.Add(alertInfo);
                                }
                            }
                            //目标是自已在走的troops，以自已走的troops为准显示敌对的走向
                            else if (comingTroopSet.Contains(troops.targetXy))
                            {
                                // A CONFLICT alert carries the player's own troop data, taken from
                                // the first troop in Troopss with that target, not the incoming
                                // troop. The filter flag still reflects the incoming troop.
                                // Removing the target afterwards allows at most one CONFLICT per
                                // coordinate.
                                alertInfo.alertType = AlertType.CONFLICT;
                                var troop = Data.Inst.Troopss.Find(tmp => tmp.targetXy == troops.targetXy);
                                alertInfo.troopId = troop.id;
                                alertInfo.targetXy = troop.targetXy;
                                alertInfo.endTime = troop.endTime;
                                alertInfo.xy = troop.xy;
                                alertInfo.speed = (float)troop.speed;
                                alertInfos.Add(alertInfo);
                                comingTroopSet.Remove(troop.targetXy);
                            }
                        }
                    }
                    
                }
            }

            return alertInfos;
        }

        //计算troops当前走过的百分比
        public int CalTroopsPercent(int xy, int targetXy, float speed, int endTime)
        {
            // endTime is in seconds and is converted to milliseconds. Once it has passed, the
            // result is 100.
            var leftTime = endTime * 1000L - GameUtils.NowMillUTC();
            if (leftTime <= 0)
            {
                return 100;
            }
            // Speed times the seconds still left is the distance the troop has yet to cover. With
            // distance 100, speed 2 and 20 s left, 40 remains, so the result is (100 − 40) × 100 /
            // 100 = 60.
            float walked = speed * (leftTime / 1000.0f);
            Vector2 src = GameUtils.DecodeLocation(xy);
            Vector2 target = GameUtils.DecodeLocation(targetXy);
            var distance = Vector2.Distance(src, target);
            int percent = (int)((distance - walked) * 100 / distance);
            return percent;
        }

        //被打飞了回到地图一方
        public void GotoMapWhenBeatedFly()
        {
            // Sends the player to the map of their own kingdom with no target coordinate and
            // transferDone set. The load is forced, so the map reloads even if it is the current
            // scene.
            WorldSceneLogic.worldParams = new WorldSceneLogic.WorldParams()
            {
                xy = -1,
                kingdom = Data.Inst.City.kingdom,
                transferDone = true
            };
			_gotoScene("WorldScene", null, true);
        }

		public void GotoMap(int xy = -1, string kingdom = null, bool transferDone = false, bool clearSelectTroops = false)
		{
			// If the role has not been renamed and no task with the rename task id exists yet, the
			// rename flow opens instead of the map and the method returns.
			if (!data.LocalData.Inst.IsRoleRenamed()) {
				nornera.proto.Task hadTask = Data.Inst.Tasks.Find (obj => {
					//已完成 或 已有任务
					if (obj.tid == Config.Inst.TaskIds.RenameId)
						return true;
					return false;
				});
				if (hadTask == null) {
					ShowRenameView (true);
					return;
				}
			}
			
            // 处理通过引导按钮过来，可能会进行tip弹窗，需要先关闭
            UIManager.Inst.CloseAll();

            // When the loaded world scene already shows the requested kingdom, only the camera
            // moves. Otherwise the target goes into the static WorldSceneLogic.worldParams, which
            // the next world scene reads, and the map is reloaded by force. The default null
            // kingdom matches only a world scene whose kingdom is also null.
            var worldSceneLogic = ObjectUtils.WorldSceneLogic();
            if (worldSceneLogic != null && worldSceneLogic.kingdom == kingdom)
            {
                worldSceneLogic.CameraPosition(xy, clearSelectTroops);
            }
            else
            {
                WorldSceneLogic.worldParams = new WorldSceneLogic.WorldParams()
                {
                    xy = xy,
                    kingdom = kingdom,
                    transferDone = transferDone
                };

                _gotoScene("WorldScene", null, true);
            }
		}
        
        /// <summary>
        /// Only the union castle and vortex deploy types act here; any other type just closes all
        /// UI. The load is not forced, so _gotoScene skips it when currentScene already records
        /// WorldScene.
        /// </summary>
        public void GotoMapDeploy(DeployType deployType)
        {
            UIManager.Inst.CloseAll();
			
            var worldSceneLogic = ObjectUtils.WorldSceneLogic();

            if (deployType == DeployType.DEPLOY_UNION_CASTLE)
            {
                if (worldSceneLogic != null)
                {
                    worldSceneLogic.DeployUnionCastle();
                }
                else
                {
                    WorldSceneLogic.worldParams = new WorldSceneLogic.WorldParams()
                    {
                        xy = -1,
                        deployUnionCaslte = true
                    };

                    _gotoScene("WorldScene", null, false);
                }
            }
            else if (deployType == DeployType.DEPLOY_VORTEX)
            {
                if (worldSceneLogic != null)
                {
                    worldSceneLogic.DeployUnionVortex();
                }
                else
                {
                    WorldSceneLogic.worldParams = new WorldSceneLogic.WorldParams()
                    {
                        xy = -1,
                        deployUnionVortex = true
                    };

                    _gotoScene("WorldScene", null, false);
                }
            }
        }

        //跳转攻击动画界面
        //xy == -1 跳主城,从地图的情况下跳
        public void GotoMarchingTroop(int xy, string kingdom, Action callBackAction)
        {
            // If the right world is already loaded, a given callback runs immediately instead of
            // moving the camera. Otherwise the callback goes to _gotoScene, which passes it to the
            // transition screen.
            var worldSceneLogic = ObjectUtils.WorldSceneLogic();

            if (worldSceneLogic != null && worldSceneLogic.kingdom == kingdom)
            {
                if (callBackAction != null)
                {
                    callBackAction();
                }
                else
                {
                    worldSceneLogic.CameraPosition(xy, true);
                }
            }
            else
            {
                WorldSceneLogic.worldParams = new WorldSceneLogic.WorldParams()
                {
                    xy = xy,
                    kingdom = kingdom,
                    transferDone = false
                };

                _gotoScene("WorldScene", callBackAction, true);
            }
        }

        //跳转主城
		public void GotoCity (Action callBack = null)
		{
                // The load is not forced, so calling this while currentScene is already CityScene
                // does nothing.
                _gotoScene("CityScene", callBack);    
        }

        public void GotoDragonCave()
        {
            _gotoScene("DragonCaveScene", null);    
        }

		//跳转登陆
		public void GotoLoading()
		{
			// Loads synchronously and bypasses _gotoScene, so currentScene and loadingScene are
			// left unchanged. CitySceneLogic.isFirstEnter is set so the next city entry behaves
			// like the first.
			SceneManager.LoadScene("LoadScene");
			Loom.Current.ResumeLoom();
			CitySceneLogic.isFirstEnter = true;
		}

        //跳转城战
        public void GotoWar(bool rememberLast = true)
        {
            // Caches all UI before leaving. With rememberLast, the active scene name is stored so
            // GotoLastScene can return to it.
            UIManager.Inst.CacheAllUI();
            if (rememberLast)
            {
                lastSceneName = SceneManager.GetActiveScene().name;
            }
            _gotoScene("WarScene", null,true);
        }

		//跳转上个场景
		public void GotoLastScene()
		{
			// Only "WorldScene" leads back to the map. Any other value, including null, goes to
			// the city. The stored name is cleared after each use.
			if (lastSceneName == "WorldScene") {
				GotoMap ();
			} else {
				GotoCity ();
			}
			lastSceneName = null;
		}

		/// <summary>
		/// Works like GotoWar but does not cache UI and does not force the load.
		/// </summary>
		public void GotoChallenge(bool rememberLast = true)
		{
			if (rememberLast)
			{
				lastSceneName = SceneManager.GetActiveScene().name;
			}
			_gotoScene("ChallengeScene");
		}
        
        //跳转各场景
        private string lastSceneName;
		/// <summary>
		/// The scene most recently requested through _gotoScene. It is set when the load starts,
		/// not when it finishes.
		/// </summary>
		private string currentScene = string.Empty;
		/// <summary>
		/// True from the start of a load until the transition screen's completion callback lets the
		/// scene activate.
		/// </summary>
		private bool loadingScene = false;
		/// <summary>
		/// Every scene switch except GotoLoading goes through here. callBack is handed to the
		/// transition screen, not run directly.
		/// </summary>
		private void _gotoScene(string sceneName, Action callBack = null, bool forceLoad = false)
		{
            GestureManager.Inst.ResetIdleTimeCount();
            // A request for the scene already recorded is ignored unless forceLoad is set. Any
            // request made while a load is in progress is dropped, not queued.
            if (!forceLoad && currentScene == sceneName)
                return;

            if (loadingScene)
                return;
            
            loadingScene = true;
            currentScene = sceneName;
            IconManager.inst._checkFreeIcons();
            GameTips.DisableTip();

            // World and city loads use the cloud transition, and every other scene uses the
            // light-screen transition. In both cases the async load is held at
            // allowSceneActivation = false until the transition's completion callback releases it
            // and clears loadingScene.
            if (sceneName == "WorldScene" || sceneName == "CityScene")
            {
                AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName);
                operation.allowSceneActivation = false;
                UICloudSpineLoad.Inst.Close(() =>
                    {
                        operation.allowSceneActivation = true;
                        loadingScene = false;
                    }, callBack);
            }
            else
            {
                AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName);
                operation.allowSceneActivation = false;
                UILightScreenLoad.Inst.Open(() =>
                    {
                        operation.allowSceneActivation = true;
                        loadingScene = false;
                    }, callBack);
            }
		}
        
        /// <summary>
        /// Clears the previous request and its poll timer, then stores the new one. With
        /// SceneType.NONE the action runs at once.
        /// </summary>
        public void GoSceneCallBack(Action action, SceneType sceneType = SceneType.NONE)
        {
            switchSceneTimer = false;
            switchSceneAction = action;
            switchSceneType = sceneType;
            Timers.inst.Remove(_switchCallBack);
            if (sceneType == SceneType.NONE && action != null)
            {
                action();
                return;
            }

            // Only CITY and WORLD can trigger a load. If the scene logic already exists, or for
            // other scene types, the action runs immediately.
            bool needWaitSceneLoaded = false;
            switch (sceneType)
            {
                case SceneType.CITY:
                    if (ObjectUtils.CitySceneLogic() == null)
                    {
                        GotoCity();
                        needWaitSceneLoaded = true;
                    }
                    break;
                case SceneType.WORLD:
                    if (ObjectUtils.WorldSceneLogic() == null)
                    {
                        GotoMap();
                        needWaitSceneLoaded = true;
                    }
                    break;
            }

            if (needWaitSceneLoaded && action != null)
            {
                // A repeat count of 0 makes the FairyGUI timer fire every 0.05 s until it is
                // removed. switchSceneTimer stops it from running the action more than once.
                Timers.inst.Add(0.05f, 0, _switchCallBack);
            }
            else if (action != null)
            {
                action();
            }
        }

        /// <summary>
        /// Runs the stored action on the first tick where the awaited scene logic exists. Earlier
        /// ticks do nothing.
        /// </summary>
        private void _switchCallBack(object param)
        {
            if (switchSceneTimer)
            {
                return;
            }

            switch (switchSceneType)
            {
                case SceneType.CITY:
                    if (ObjectUtils.CitySceneLogic() != null)
                    {
                        switchSceneAction();
                        switchSceneTimer = true;
                    }
                    break;
                case SceneType.WORLD:
                    if (ObjectUtils.WorldSceneLogic() != null)
                    {
                        switchSceneAction();
                        switchSceneTimer = true;
                    }
                    break;
            }
        }
        #region

        //清楚手指提示
        public void ClearIdleFingerTip()
        {
            // Detaches the shared tip but keeps the instance. The next FingerTipShow call adds it
            // back to GRoot.
            if (fingerTip != null)
            {
                fingerTip.RemoveFromParent();
            }
        }
        //方向校准
        private void _directAdjust(UIFingerTip ft,Direct direct)
        {
            // Rotates the finger and places the text group relative to it, in pixels. UP also
            // flips the text background horizontally and uses a smaller text inset.
            switch (direct)
            {
                case Direct.RIGHT:
                    ft.finger.rotation = 300;
                    ft.fingerTextGroup.x = ft.finger.x + 91;
                    ft.fingerTextGroup.y = ft.finger.y - 38;
                    ft.fingerText.x = ft.textBg.x + 20;
                    ft.textBg.flip = FlipType.None;
                    break;
                case Direct.DOWN:
                    ft.finger.rotation = 0;
                    ft.fingerTextGroup.x = ft.finger.x + 62;
                    ft.fingerTextGroup.y = ft.finger.y + 44;
                    ft.fingerText.x = ft.textBg.x + 20;
                    ft.textBg.flip = FlipType.None;
                    break;
                case Direct.UP:
                    ft.finger.rotation = 180;
                    ft.fingerTextGroup.x = ft.finger.x - 300;
                    ft.fingerTextGroup.y = ft.finger.y - 89;
                    ft.fingerText.x = ft.textBg.x + 7;
                    ft.textBg.flip = FlipType.Horizontal;
                    break;
            }
        }

        /// <summary>
        /// Minimum time, in seconds of GameUtils.NowUTC, between two shows of the target-based
        /// finger tip.
        /// </summary>
        private const float SHOW_FINGER_INTERVAL = 30f;

        private float _showFingerTipTime = 0f;

        private UIFingerTip fingerTip;
        public void FingerTipShow(GComponent parent, GObject target, string tipText, Direct direct)
        {
            if (Guide.Inst.IsOpen)
                return;

            if (target == null)
                return;

            // Reads the first castle building, so at least one castle is expected. The tip appears
            // only while its level is at or below NoviceCastleLevel and the throttle has passed: a
            // show at time 1000 blocks the next until after 1030.
            var cityInfos = Data.Inst.GetBuildingsByBid(Config.Inst.BuildingIds.CastleId);
            var city = cityInfos[0];
            bool condition = city.level <= Config.Inst.Constants.NoviceCastleLevel;
            if (condition && _showFingerTipTime < GameUtils.NowUTC())
            {
                _showFingerTipTime = GameUtils.NowUTC() + SHOW_FINGER_INTERVAL;
                if (fingerTip == null)
                    fingerTip = UIFingerTip.CreateInstance();

                fingerTip.visible = true;
                GRoot.inst.AddChild(fingerTip);
                // Anchors the tip to the target's root-space bounds: right-middle for RIGHT,
                // bottom-centre for DOWN and top-centre for UP. Any other direction keeps the
                // previous position.
                var pos = target.LocalToRoot(new Vector2(0, 0), GRoot.inst);
                switch (direct)
                {
                    case Direct.RIGHT:
                        fingerTip.position = new Vector2(pos.x + target.actualWidth, pos.y + target.actualHeight / 2);
                        break;
                    case Direct.DOWN:
                        fingerTip.position = new Vector2(pos.x + target.actualWidth / 2, pos.y + target.actualHeight);
                        break;
                    case Direct.UP:
                        fingerTip.position = new Vector2(pos.x + target.actualWidth / 2, pos.y);
                        break;
                }
                fingerTip.fingerText.text = tipText;
                _directAdjust(fingerTip,direct);
                // A one-shot 4-second timer hides the shared tip. It is hidden, not removed, so
                // the instance can be reused.
                Timers.inst.Add(4, 1, (param) =>
                {
                    if (fingerTip != null)
                        fingerTip.visible = false;
                });
            }
        }

        /// <summary>
        /// Unlike the target-based overload, this one skips the castle-level check and the
        /// 30-second throttle. It only stays quiet while the guide is open.
        /// </summary>
        public void FingerTipShow(Vector2 position, string tipText, Direct direct)
        {
            if (Guide.Inst.IsOpen)
                return;
            
            if (fingerTip == null)
                fingerTip = UIFingerTip.CreateInstance();
            
            fingerTip.visible = true;
            fingerTip.position = position;
            GRoot.inst.AddChild(fingerTip);
            fingerTip.fingerText.text = tipText;
            _directAdjust(fingerTip,direct);
            Timers.inst.Add(4, 1, (param) =>
            {
                if (fingerTip != null && fingerTip.visible)
                {
                    fingerTip.visible = false;
                }
            });
        }
        #endregion

        /// <summary>
        /// On the first rename an NPC dialog opens first, and the rename window follows when that
        /// dialog moves on. Otherwise the rename window opens directly.
        /// </summary>
        public void ShowRenameView(bool isFirst)
		{
			if (isFirst) {
				DefaultNpcDialogView dlg = UIManager.Inst.OpenFull<DefaultNpcDialogView>(new Params(){{"dialog", Locale.Text(LocaleKey.RenameRole_firstDlg)}});
                dlg.SetNextAction (_renameView);
			} else {
				_renameView ();
			}
		}

		/// <summary>
		/// Closes the current view, which is the NPC dialog on the first-rename path, before
		/// opening ChangeNameView with the current name, length limits and an empty sendParams.
		/// </summary>
		private void _renameView()
		{
			UIManager.Inst.CloseCurrent ();
			Params _param = new Params ();
			_param ["name"] = Data.Inst.User.name;
			_param ["type"] = (int)CommandType.CHANGE_USER_NAME;
			_param ["minLength"] = Config.Inst.Constants.MinUserNameLength;
			_param ["maxLength"] = Config.Inst.Constants.MaxUserNameLength;
			Params sendParams = new Params ();
			_param ["sendParams"] = sendParams;
            _param["check"] = true;

			UIManager.Inst.OpenWindow<ChangeNameView> (_param);
		}

        #region 钻石消耗二次确认
        //检查二次确认 根据传入的处理类型 走不同的 二次确认界面文本(建筑升级 科研 募兵 直接购买 治疗 打造建造等等) 点击确认后执行操作
        public void CheckCostConfirm(CostConfirmType costType,float diamondNum,Action action)
        {
            // Asks for confirmation only when the setting equals 1 and some diamonds are spent. In
            // every other case the action runs immediately. The default case always sets a key, so
            // the CostConfirm branch is reached whenever a confirmation is asked.
            if (LocalData.Inst.ShowCostConfirm == 1 && diamondNum > 0)
            {
                LocaleKey key = LocaleKey.None;
                switch (costType)
                {
                    case CostConfirmType.BUY:
                        key = LocaleKey.DiamondCost_buyThings;
                        break;
                    case CostConfirmType.UPGRADE:
                        key = LocaleKey.DiamondCost_upgradeBuilding;
                        break;
                    case CostConfirmType.RESEARCH:
                        key = LocaleKey.DiamondCost_researchTech;
                        break;
                    case CostConfirmType.TRAIN:
                        key = LocaleKey.DiamondCost_train;
                        break;
                    case CostConfirmType.HEAL:
                        key = LocaleKey.DiamondCost_heal;
                        break;
                    case CostConfirmType.FORGE:
                        key = LocaleKey.DiamondCost_forge;
                        break;
                    case CostConfirmType.DONATE:
                        key = LocaleKey.DiamondCost_donate;
                        break;
                    default:
                        key = LocaleKey.DiamondCost_default;
                        break;
                }
                if (key != LocaleKey.None)
                {
                    // The action goes to the confirm dialog instead of running here. The amount is
                    // shown through GameUtils.FormatThousandNumber.
                    UIManager.Inst.CostConfirm(key, action, null, "costDiamond",GameUtils.FormatThousandNumber(diamondNum));
                }
            }
            else
            {
                action();
            }
        }
        #endregion

        //关掉引导 关掉提示弹窗 (因为不是window类型 无法使用openWindow方法管理) 关引导必须先关这两者 否则触发亦不会触发
        public void DisposeLoneUI()
        {
            // Both are disposed directly because neither is managed through OpenWindow.
            Guide.Inst.Dispose();
            GetThing.Inst.Dispose();
        }

        //多指操作校验
        public bool MultiTouchCheck(InputEvent inputEvent)
        {
            // Returns true only when Unity multi-touch is enabled and the touch id is above 0, so
            // the touch with id 0 never counts.
            return (Input.multiTouchEnabled && inputEvent.touchId > 0);
        }
    }
}
