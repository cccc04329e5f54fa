/*
 * A list row offering one way to shorten a running timed queue: either spend a bag item
 * (InitWithGoods) or pay diamonds to finish at once (InitWithComplete). Each init fills the icon,
 * title and description from config and picks the stateControl page "use", "batchUse" or "buyUse".
 * It then rebinds the buttons' click handlers to send the matching command through
 * ControllerManager, with the queue id stored under a key that depends on speedUpType.
 * needGoodsNumber, the count of whole items that fit in the remaining time, is computed at init
 * and can be refreshed by SetLeftTime. SetDiamondNumber refreshes the diamond price. itemTag
 * records which init ran.
 */
using FairyGUI;

namespace UI.components
{
    public class UISpeedUpGoodsItem : GLabel
    {
        /// <summary>
        /// Config gid of the offered item; only InitWithGoods sets it.
        /// </summary>
        public string Gid;
        /// <summary>
        /// Shop entry bought by the buy-and-use button; null when the item is not on sale.
        /// </summary>
        private string sid;
        /// <summary>
        /// "Goods" or "Diamond", according to the init that ran last.
        /// </summary>
        public string itemTag;
        private string _speedUpType;
        /// <summary>
        /// Time removed per item, from the item config's EffectValue; 0 when that value is null.
        /// </summary>
        public int speedUpEffectTime;
        /// <summary>
        /// Whole items that fit in the remaining time; passed to BatchUseView.
        /// </summary>
        private int needGoodsNumber;

        public Controller stateControl;
        public GTextField ownLabel;
        public GTextField descLabel;
        public GButton useButton;
        public GButton buyUseButton;
        public GButton batchUseButton;
        public const string URL = "ui://p6z618ofjjs85w";

        /// <summary>
        /// queueId identifies the queue being sped up; isUnionShop chooses UnionShopHash or
        /// ShopHash for the price lookup.
        /// </summary>
        public void InitWithGoods(string gid, int queueId, string speedUpType, SubSpeedUpType subSpeedUpType, int endTime, bool isUnionShop = false)
        {
            Gid = gid;
            _speedUpType = speedUpType;
            itemTag = "Goods";

            int price = 0;
            // Only the first selling shop entry is used for price and purchase; with none, the
            // price stays 0 and sid is cleared.
            var sids = BagCommon.Inst.GoodsSellingSids(gid, isUnionShop);
            sid = null;
            if (sids.Count > 0)
            {
                sid = sids[0];
            }
            if (!string.IsNullOrEmpty(sid))
            {
                if (isUnionShop)
                {
                    config.UnionShop configShop = config.Config.Inst.UnionShopHash[sid];
                    price = configShop.Price;
                }
                else
                {
                    config.Shop configShop = config.Config.Inst.ShopHash[sid];
                    price = configShop.Price;
                }
            }

            (GetChild("icon") as UIGoodsIcon).InitWithGid(gid);
            // Title and description come from the item config looked up by gid.
            config.Goods configGoods = config.Config.Inst.GoodsHash[gid];
            title = configGoods.Name;
            UIUitls.Set(descLabel, configGoods.Description);

            nornera.proto.Goods dataGoods = global::data.Data.Inst.GoodsByGid(gid);
            // A missing bag entry gives goodsId 0 and a count of 0, which leads to the buy page
            // below.
            int goodsId = dataGoods == null ? 0 : dataGoods.id;
            int goodsNumber = dataGoods == null ? 0 : dataGoods.number;
            UIUitls.Set(ownLabel, Locale.Text(LocaleKey.Common_have, GameUtils.FormatNumber(goodsNumber)));

            // Remaining time of the queue, measured against GameUtils.NowUTC.
            int timeLeft = endTime - GameUtils.NowUTC();
            speedUpEffectTime = configGoods.EffectValue ?? 0;
            // Stays 1 for troop and rally troop speedups, so those never reach the batch page, and
            // needGoodsNumber keeps its previous value for them.
            int needAvoidOverflowCount = 1;
            if (speedUpType != "troopSpeedup" && speedUpType != "rallyTroopSpeedup")
            {
                // Worked example with an effect of 600: timeLeft 3,600 needs 6 items under both
                // floor and ceil, while timeLeft 3,700 gives floor 6 here and ceil 7 below. A past
                // end time clamps these to 0 and 1.
                needGoodsNumber = UnityEngine.Mathf.Max(0, UnityEngine.Mathf.FloorToInt(timeLeft * 1f / speedUpEffectTime));
                needAvoidOverflowCount = UnityEngine.Mathf.Max(1, UnityEngine.Mathf.CeilToInt(timeLeft * 1f / speedUpEffectTime));
            }
            // Page choice: more than one owned, more than one item fitting and a batch-usable item
            // give "batchUse". Any other case with at least one owned gives "use". None owned
            // gives "buyUse" with the shop price on the button.
            if (goodsNumber > 1)
            {
                if (needAvoidOverflowCount > 1 && BagCommon.Inst.GoodsIsBatchUse(gid))
                {
                    stateControl.SetSelectedPage("batchUse");
                }
                else
                {
                    stateControl.SetSelectedPage("use");
                }
            }
            else if (goodsNumber > 0)
            {
                stateControl.SetSelectedPage("use");
            }
            else
            {
                stateControl.SetSelectedPage("buyUse");
                GTextField buyUseLabel = buyUseButton.GetChild("label").asTextField;
                UIUitls.Set(buyUseLabel, price);
            }

            // Sends number 1, so each click uses one item. goodsId and queueId are the values
            // captured when this init ran, and a later init replaces the handler through Set.
            useButton.onClick.Set(() =>
            {
                Params p = new Params();
                p.Add("goodsId", goodsId);
                p.Add("number", 1);

                manager.ControllerManager controllerManager = GameSystem.Inst.GetManager<manager.ControllerManager>();
                if (speedUpType.Equals("buildSpeedup"))
                {
                    // Both the command and the key holding queueId depend on speedUpType. Troop
                    // and rally troop share one command, and a type not listed sends nothing.
                    p["buildingId"] = queueId;
                    controllerManager.SendCommand(CommandType.SPEEDUP_BUILDING, p);
                }
                else if (speedUpType.Equals("researchSpeedup"))
                {
                    p["technologyId"] = queueId;
                    controllerManager.SendCommand(CommandType.SPEEDUP_TECHNOLOGY, p);
                }
                else if (speedUpType.Equals("trainSpeedup"))
                {
                    p["recruitId"] = queueId;
                    controllerManager.SendCommand(CommandType.SPEEDUP_RECRUIT, p);
                }
                else if (speedUpType.Equals("healSpeedup"))
                {
                    p["healId"] = queueId;
                    controllerManager.SendCommand(CommandType.SPEEDUP_HEAL, p);
                }
                else if (speedUpType.Equals("troopSpeedup"))
                {
                    p["troopId"] = queueId;
                    controllerManager.SendCommand(CommandType.SPEEDUP_TROOPS, p);
                }
                else if (speedUpType.Equals("rallyTroopSpeedup"))
                {
                    p["troopId"] = queueId;
                    controllerManager.SendCommand(CommandType.SPEEDUP_TROOPS, p);
                }
                else if (speedUpType.Equals("digTreasureSpeedup"))
                {
                    p["troopsId"] = queueId;
                    controllerManager.SendCommand(CommandType.SPEED_UP_DIG_TREASURE, p);
                }
                else if (speedUpType.Equals("speedup"))
                {
                    if (subSpeedUpType == SubSpeedUpType.FORGE)
                    {
                        p["armorId"] = queueId;
                        controllerManager.SendCommand(CommandType.SPEEDUP_FORGE, p);
                    }
                    else if (subSpeedUpType == SubSpeedUpType.IDENTIFY)
                    {
                        // For IDENTIFY the goodsId entry added above is replaced by queueId.
                        p["acceleratedNumber"] = 1;
                        p["goodsId"] = queueId;
                        controllerManager.SendCommand(CommandType.SPEED_UP_BARBARIAN_GOODS, p);
                    }
                    else if (subSpeedUpType == SubSpeedUpType.TIME_TASK)
                    {
                        p["taskId"] = queueId;
                        controllerManager.SendCommand(CommandType.SPEEDUP_TIME_TASK, p);
                    }
                }
            });

            // Opens BatchUseView with the full context; needGoodsNumber is read from the field at
            // click time, so it reflects any SetLeftTime call.
            batchUseButton.onClick.Set(() =>
            {
                Params p = new Params();
                p.Add("goodsId", goodsId);
                p.Add("queueId", queueId);
                p.Add("speedUpType", speedUpType);
                p.Add("subSpeedUpType", subSpeedUpType);
                p.Add("needGoodsNumber", needGoodsNumber);
                p.Add("demand", true);

                manager.UIManager uiManager = GameSystem.Inst.GetManager<manager.UIManager>();
                uiManager.OpenWindow<BatchUseView>(p);
            });

            // Buy-and-use sends the shop sid instead of a bag id; under "speedup" only FORGE and
            // TIME_TASK have a branch here.
            buyUseButton.onClick.Set(() =>
            {
                Params p = new Params();
                p.Add("sid", sid);

                manager.ControllerManager controllerManager = GameSystem.Inst.GetManager<manager.ControllerManager>();
                if (speedUpType.Equals("buildSpeedup"))
                {
                    p["buildingId"] = queueId;
                    controllerManager.SendCommand(CommandType.SPEEDUP_BUILDING_WITH_BUY, p);
                }
                else if (speedUpType.Equals("researchSpeedup"))
                {
                    p["technologyId"] = queueId;
                    controllerManager.SendCommand(CommandType.SPEEDUP_TECHNOLOGY_WITH_BUY, p);
                }
                else if (speedUpType.Equals("trainSpeedup"))
                {
                    p["recruitId"] = queueId;
                    controllerManager.SendCommand(CommandType.SPEEDUP_RECRUIT_WITH_BUY, p);
                }
                else if (speedUpType.Equals("healSpeedup"))
                {
                    p["healId"] = queueId;
                    controllerManager.SendCommand(CommandType.SPEEDUP_HEAL_WITH_BUY, p);
                }
                else if (speedUpType.Equals("troopSpeedup"))
                {
                    p["troopId"] = queueId;
                    controllerManager.SendCommand(CommandType.SPEEDUP_TROOPS_WITH_BUY, p);
                }
                else if (speedUpType.Equals("rallyTroopSpeedup"))
                {
                    p["troopId"] = queueId;
                    controllerManager.SendCommand(CommandType.SPEEDUP_TROOPS_WITH_BUY, p);
                }
                else if (speedUpType.Equals("digTreasureSpeedup"))
                {
                    p["troopsId"] = queueId;
                    controllerManager.SendCommand(CommandType.SPEED_UP_DIG_TREASURE_WITH_BUY, p);
                }
                else if (speedUpType.Equals("speedup"))
                {
                    if (subSpeedUpType == SubSpeedUpType.FORGE)
                    {
                        p["armorId"] = queueId;
                        controllerManager.SendCommand(CommandType.SPEEDUP_FORGE_WITH_BUY, p);
                    }
                    else if (subSpeedUpType == SubSpeedUpType.TIME_TASK)
                    {
                        p["taskId"] = queueId;
                        controllerManager.SendCommand(CommandType.SPEEDUP_TIME_TASK_WITH_BUY, p);
                    }
                }
            });
        }

        /// <summary>
        /// Recomputes needGoodsNumber for a new end time with the same floor rule and troop
        /// exemption as InitWithGoods; the page and labels are left as they are.
        /// </summary>
        public void SetLeftTime(int endTime)
        {
            int timeLeft = endTime - GameUtils.NowUTC();
            if (_speedUpType != "troopSpeedup" && _speedUpType != "rallyTroopSpeedup")
            {
                needGoodsNumber = UnityEngine.Mathf.Max(0, UnityEngine.Mathf.FloorToInt(timeLeft * 1f / speedUpEffectTime));
            }
        }

        /// <summary>
        /// Turns the row into the diamond option: it is always on the buy page, with its price from
        /// SetDiamondNumber and the owned count hidden.
        /// </summary>
        public void InitWithComplete(int queueId, int endTime, string speedUpType, SubSpeedUpType subSpeedUpType)
        {
            itemTag = "Diamond";

            stateControl.SetSelectedPage("buyUse");
            buyUseButton.title = Locale.Text(LocaleKey.Common_getNow);
            SetDiamondNumber(endTime, speedUpType, subSpeedUpType);

            // Icon and title come from the diamond resource config instead of an item.
            string resourceId = config.Config.Inst.ResourceIds.DiamondId;
            (GetChild("icon") as UIGoodsIcon).InitWithRid(resourceId);
            config.Resource configResource = config.Config.Inst.ResourceHash[resourceId];
            title = configResource.Name;
            UIUitls.Set(descLabel, Locale.Text(LocaleKey.Common_getNowDesc));
            ownLabel.visible = false;

            buyUseButton.onClick.Set(() =>
            {
                Params p = new Params();
                manager.ControllerManager controllerManager = GameSystem.Inst.GetManager<manager.ControllerManager>();

                // Instant completion covers fewer types than item speedups: troop, rally troop and
                // dig-treasure types fall to default and send nothing.
                switch (speedUpType)
                {
                    case "buildSpeedup":
                        {
                            p["buildingId"] = queueId;
                            controllerManager.SendCommand(CommandType.UPGRADE_COMPLETE, p);
                            break;
                        }
                    case "researchSpeedup":
                        {
                            p["technologyId"] = queueId;
                            controllerManager.SendCommand(CommandType.COMPLETE_TECHNOLOGY, p);
                            break;
                        }
                    case "trainSpeedup":
                        {
                            p["recruitId"] = queueId;
                            controllerManager.SendCommand(CommandType.COMPLETE_RECRUIT, p);
                            break;
                        }
                    case "healSpeedup":
                        {
                            p["healId"] = queueId;
                            controllerManager.SendCommand(CommandType.COMPLETE_HEAL_SOLDIER, p);
                            break;
                        }
                    case "speedup":
                        {
                            if (subSpeedUpType == SubSpeedUpType.FORGE)
                            {
                                p["armorId"] = queueId;
                                controllerManager.SendCommand(CommandType.COMPLETE_FORGE_ARMOR, p);
                            }
                            else if (subSpeedUpType == SubSpeedUpType.TIME_TASK)
                            {
                                // The task is looked up at click time and the whole task object is
                                // sent; if it is no longer found, nothing is sent.
                                nornera.proto.TimeTask task = global::data.Data.Inst.TimeTaskById(queueId);
                                if (task != null)
                                {
                                    p["task"] = task;
                                    controllerManager.SendCommand(CommandType.COMPLETE_TIME_TASK, p);
                                }
                            }
                            break;
                        }
                    default:
                        break;
                }
            });
        }

        /// <summary>
        /// Asks the buff helper for this type for the diamond cost of timeLeft and writes it on the
        /// buy button; types without a helper keep a cost of 0.
        /// </summary>
        public void SetDiamondNumber(int endTime, string speedUpType, SubSpeedUpType subSpeedUpType)
        {
            int timeLeft = endTime - GameUtils.NowUTC();
            GTextField labelItem = buyUseButton.GetChild("label").asTextField;

            int diamond = 0;
            switch (speedUpType)
            {
                case "buildSpeedup":
                    {
                        diamond = buff.BuildingBuff.Inst.BuildingTimeDiamond(timeLeft);
                        break;
                    }
                case "researchSpeedup":
                    {
                        diamond = buff.TechnologyBuff.Inst.TechnologyTimeDiamond(timeLeft);
                        break;
                    }
                case "trainSpeedup":
                    {
                        diamond = buff.MilitaryBuff.Inst.RecruitTimeDiamond(timeLeft);
                        break;
                    }
                case "healSpeedup":
                    {
                        diamond = buff.MilitaryBuff.Inst.HealTimeDiamond(timeLeft);
                        break;
                    }
                case "speedup":
                    {
                        if (subSpeedUpType == SubSpeedUpType.FORGE)
                        {
                            diamond = buff.MilitaryBuff.Inst.ForgeTimeDiamond(timeLeft);
                        }
                        else if (subSpeedUpType == SubSpeedUpType.TIME_TASK)
                        {
                            diamond = buff.OtherBuff.Inst.TimeTaskTimeDiamond(timeLeft);
                        }
                        break;
                    }
                default:
                    break;
            }

            // A cost of 0 or less shows the localized free text instead of a number.
            if (diamond > 0)
            {
                UIUitls.Set(labelItem, diamond);
            }
            else
            {
                UIUitls.Set(labelItem, Locale.Text(LocaleKey.Common_free));
            }
        }

        /// <summary>
        /// The package is registered by namespace before the object is created from it.
        /// </summary>
        public static UISpeedUpGoodsItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UISpeedUpGoodsItem).Namespace);
            return (UISpeedUpGoodsItem)UIPackage.CreateObject("components", "SpeedUpGoodsItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Bound by child index; indexes 0, 1 and 3 are not bound to fields, and the icon is
            // fetched by name in each init.
            stateControl = GetControllerAt(0);
            ownLabel = (GTextField)GetChildAt(2);
            descLabel = (GTextField)GetChildAt(4);
            useButton = (GButton)GetChildAt(5);
            buyUseButton = (GButton)GetChildAt(6);
            batchUseButton = (GButton)GetChildAt(7);
        }
    }
}
