/*
 * Sends the inventory and shop requests: buying goods with diamonds, using owned goods directly,
 * buying and using in one step, and buying from the union shop with union coins. Before sending,
 * the methods check prices against the local balance and, for use, CheckGoodsPreConds. The diamond
 * purchases go through UICommon's cost confirmation. On success the purchase or use dialog is
 * closed, and a toast or a reward window is shown. Chest goods go through UseChestGoodsCallback,
 * which merges the returned things and picks either a one-line toast or the CommonRewardView.
 */
using System.Collections.Generic;
using nornera.proto;
using manager;
using data;
using config;
using buff;
using FairyGUI;
using UI;
using UI.components;
using UI.main;

namespace controller
{
    public class BagController : BaseController
    {
        public BagController():base(){}

        /// <summary>
        /// Buys "number" of the shop entry "sid". The price is unit price times number.
        /// </summary>
        public void BuyGoodsFunc(Params _params)
        {
            string _sid = _params.GetString("sid");
            int _number = _params.GetInt("number");
            int price = 0;
            // When "sid" is not in the shop table, price stays 0, so neither the balance check nor
            // a real cost applies. The request is still sent after a zero-cost confirmation.
            if (Config.Inst.ShopHash.Contains(_sid))
            {
                config.Shop shop = Config.Inst.ShopHash[_sid];
                price = shop.Price * _number;
                if (price > Data.Inst.User.diamond)
                {
                    ReportNetError(RetCode.DIAMOND_SHORTAGE);
                    return;
                }
            }
            System.Action _doProcess = () =>
            {
                BuyGoodsReq _req = new BuyGoodsReq
                {
                    sid = _sid,
                    number = _number
                };
                HandleProcess(MsgId.ID_BUY_GOODS, ProtoUtils.ToArray(_req), (byte[] pbByteArray) =>
                {
                    CommonResp _resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (_resp.code == RetCode.SUCCESS)
                    {
                        BuyGoodsView _view = GetCurrentView<BuyGoodsView>();
                        if (_view != null)
                        {
                            CloseCurrent();
                        }
                        // The goods name for the toast comes from the shop entry's GoodsId in the
                        // goods table.
                        string _key = Config.Inst.ShopHash[_sid].GoodsId;
                        config.Goods _goodsConfig = Config.Inst.GoodsHash[_key];
                        UIManager.PlainTips(Locale.Text(LocaleKey.Toast_buyGoods, _goodsConfig.Name), GameTips.TIPSICON.GOODS);
                        MusicUtils.PlaySound("diamond_buy", 1f);
                    }
                    else
                    {
                        ReportNetError(_resp.code);
                    }
                });
            };
            UICommon.Inst.CheckCostConfirm(CostConfirmType.BUY, price, _doProcess);
        }

        /// <summary>
        /// Uses "number" of the owned goods with instance id "goodsId". A non-positive id does
        /// nothing and gives no feedback.
        /// </summary>
        public void DirectUseGoodsFunc(Params _params)
        {
            int _goodsId = _params.GetInt("goodsId");
            if (_goodsId > 0)
            {
                // The instance id is mapped to its config gid, because the pre-checks work on the
                // goods config.
                if (!CheckGoodsPreConds(Data.Inst.GoodsById(_goodsId).gid))
                    return;
                int _number = _params.GetInt("number");
                DirectUseGoodsReq _req = new DirectUseGoodsReq
                {
                    goodsId = _goodsId,
                    number = _number
                };
                HandleProcess(MsgId.ID_DIRECT_USE_GOODS, ProtoUtils.ToArray(_req), (byte[] pbByteArray) =>
                {
                    ThingsResp _resp = ProtoUtils.ParseFrom<ThingsResp>(pbByteArray);
                    if (_resp.code == RetCode.SUCCESS)
                    {
                        BatchUseView _batchUseView = GetCurrentView<BatchUseView>();
                        UseGoodsView _useGoodsView = GetCurrentView<UseGoodsView>();
                        BuffGoodsListView _buffListView = GetCurrentView<BuffGoodsListView>();
                        // The current view is closed only when it is one of the three dialogs that
                        // can start a use.
                        if (_batchUseView != null || _useGoodsView != null || _buffListView != null)
                        {
                            CloseCurrent();
                        }
                        string _key = Data.Inst.GoodsById(_goodsId).gid;
                        config.Goods _goodsConfig = Config.Inst.GoodsHash[_key];
                        // Goods with DirectUseType "chest" open or announce their contents. Other
                        // goods only get a toast and a sound.
                        if (_goodsConfig.DirectUseType.Equals("chest"))
                        {
                            UseChestGoodsCallback(_resp, _goodsConfig, _number);
                        }
                        else
                        {
                            UIManager.PlainTips(Locale.Text(LocaleKey.Toast_useGoods, _goodsConfig.Name), GameTips.TIPSICON.GOODS);
                            MusicUtils.PlaySound("complete_remind", 1f);
                        }
                    }
                    else
                    {
                        ReportNetError(_resp.code);
                    }
                });
            }
        }

        /// <summary>
        /// Buys "number" of shop entry "sid" and uses them in one request. Unlike BuyGoodsFunc,
        /// this method reads the shop entry without first checking the table. Use checks run before
        /// the price check.
        /// </summary>
        public void BuyAndDirectUseGoodsFunc(Params _params)
        {
            string _sid = _params.GetString("sid");
            int _number = _params.GetInt("number");
            config.Shop shop = Config.Inst.ShopHash[_sid];
            if (!CheckGoodsPreConds(shop.GoodsId))
                return;
            int price = shop.Price * _number;
            if (price > Data.Inst.User.diamond)
            {
                ReportNetError(RetCode.DIAMOND_SHORTAGE);
                return;
            }
            System.Action _doProcess = () =>
            {
                BuyAndDirectUseGoodsReq _req = new BuyAndDirectUseGoodsReq
                {
                    sid = _sid,
                    number = _number
                };
                HandleProcess(MsgId.ID_BUY_AND_DIRECT_USE_GOODS, ProtoUtils.ToArray(_req), (byte[] pbByteArray) =>
                {
                    ThingsResp _resp = ProtoUtils.ParseFrom<ThingsResp>(pbByteArray);
                    if (_resp.code == RetCode.SUCCESS)
                    {
                        BuyGoodsView _buyView = GetCurrentView<BuyGoodsView>();
                        BuffGoodsListView _buffListView = GetCurrentView<BuffGoodsListView>();
                        if (_buyView != null || _buffListView != null)
                        {
                            CloseCurrent();
                        }
                        string _key = Config.Inst.ShopHash[_sid].GoodsId;
                        config.Goods _goodsConfig = Config.Inst.GoodsHash[_key];
                        if (_goodsConfig.DirectUseType.Equals("chest"))
                        {
                            UseChestGoodsCallback(_resp, _goodsConfig, _number);
                        }
                        else
                        {
                            UIManager.PlainTips(Locale.Text(LocaleKey.Toast_buyUseGoods, _goodsConfig.Name), GameTips.TIPSICON.GOODS);
                            MusicUtils.PlaySound("diamond_buy", 1f);
                        }
                    }
                    else
                    {
                        ReportNetError(_resp.code);
                    }
                });
            };
            UICommon.Inst.CheckCostConfirm(CostConfirmType.BUY, price, _doProcess);
        }

        /// <summary>
        /// Buys from the union shop, paid in union coins, with no confirmation dialog. When "sid"
        /// is missing from the union table, the coin check is skipped and the request is still
        /// sent.
        /// </summary>
        public void BuyGoodsFromUnionFunc(Params _params)
        {
            string _sid = _params.GetString("sid");
            int _number = _params.GetInt("number");
            config.UnionShop unionShop;
            Config.Inst.UnionShopHash.Dict.TryGetValue(_sid, out unionShop);
            if (unionShop != null)
            {
                var _totalPrice = unionShop.Price * _number;
                if (_totalPrice > Data.Inst.UserResource.unionCoins)
                {
                    ReportNetError(RetCode.UNIONCOINS_SHORTAGE);
                    return;
                }
            }
            BuyGoodsFromUnionReq _req = new BuyGoodsFromUnionReq
            {
                sid = _sid,
                number = _number
            };
            HandleProcess(MsgId.ID_BUY_GOODS_FROM_UNION, ProtoUtils.ToArray(_req), (byte[] pbByteArray) =>
            {
                CommonResp _resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (_resp.code == RetCode.SUCCESS)
                {
                    BuyGoodsView _view = GetCurrentView<BuyGoodsView>();
                    if (_view != null)
                    {
                        CloseCurrent();
                    }
                    string _key = Config.Inst.UnionShopHash[_sid].GoodsId;
                    config.Goods _goodsConfig = Config.Inst.GoodsHash[_key];
                    UIManager.PlainTips(Locale.Text(LocaleKey.Toast_buyGoods, _goodsConfig.Name), GameTips.TIPSICON.GOODS);
                    MusicUtils.PlaySound("diamond_buy", 1f);
                }
                else
                {
                    ReportNetError(_resp.code);
                }
            });
        }

        /// <summary>
        /// Shows what a chest use produced. It returns without showing anything when things is
        /// null, or when things is empty and there is no treasure pack. A treasure pack always
        /// opens the reward window.
        /// </summary>
        private void UseChestGoodsCallback(ThingsResp resp, config.Goods cg, int useGoodsNumber)
        {
            if (resp.things == null || (resp.things.Count == 0 && string.IsNullOrEmpty(resp.treasurePackId)))
            {
                return;
            }
            var _showReward = !string.IsNullOrEmpty(resp.treasurePackId);
            if (!_showReward)
            {
                // Counts are merged by thing id so that repeated entries read as one. Example:
                // entries (A, 2), (A, 3) and (B, 1) become A:5 and B:1.
                Dictionary<string, int> _thingDict = new Dictionary<string, int>();
                foreach (var thingInfo in resp.things)
                {
                    int count = 0;
                    if (_thingDict.TryGetValue(thingInfo.tid, out count))
                    {
                        _thingDict[thingInfo.tid] = count + thingInfo.number;
                    }
                    else
                    {
                        _thingDict.Add(thingInfo.tid, thingInfo.number);
                    }
                }
                // A toast is used only for a single chest whose result is one distinct thing, or
                // for a single jewelry chest. Example: using 1 chest that yields A:5 gives the
                // toast "A x5". Using 2 chests, or getting A and B from a normal chest, opens the
                // reward window.
                if (useGoodsNumber == 1 && (_thingDict.Count == 1 || (!string.IsNullOrEmpty(cg.IndirectUseType) && cg.IndirectUseType.Equals("jewelryChest"))))
                {
                    string _thingNames = string.Empty;
                    foreach (var keyValue in _thingDict)
                    {
                        _thingNames += (UICommon.Inst.GetThingName(keyValue.Key) + " x" + GameUtils.FormatThousandNumber(keyValue.Value) + ";");
                    }
                    // The separator after the last name is removed, so "A x5;B x1;" becomes "A
                    // x5;B x1".
                    _thingNames = _thingNames.TrimEnd(';');
                    UIManager.PlainTips(Locale.Text(LocaleKey.Toast_useChestGoods, cg.Name, _thingNames), GameTips.TIPSICON.GOODS);
                    MusicUtils.PlaySound("complete_remind", 1f);
                }
                else
                {
                    _showReward = true;
                }
            }
            if (_showReward)
            {
                Params _params = new Params();
                // The window gets the unmerged things list as the server returned it.
                _params.Add("things", resp.things);
                _params.Add("treasurePackId", resp.treasurePackId);
                OpenWindow<CommonRewardView>(_params);
                MusicUtils.PlaySound("get_reward", 1f);
            }
        }

        /// <summary>
        /// Returns false, and shows a tip, when using the goods with config id gid is blocked.
        /// Stamina goods are blocked while current stamina is at or above the buffed limit.
        /// "protect" goods are blocked while a fury ATK buff has not yet expired, while any troop
        /// has militaryAct set, or while the city sits in the temple special area.
        /// </summary>
        private bool CheckGoodsPreConds(string gid)
        {
            config.Goods goods = Config.Inst.GoodsHash[gid];
            if (!string.IsNullOrEmpty(goods.EffectHash) && goods.EffectHash.Equals(Config.Inst.ResourceIds.StaminaId) && WorldCommon.Inst.CurrentStamina() >= OtherBuff.Inst.StaminaLimit())
            {
                Tips(MessageKey.MonsterInfo_staminaMax, GameTips.TIPSICON.ALERT);
                return false;
            }
            if (goods.IndirectUseType.Equals("protect"))
            {
                List<UserBuffTemporary> buffList = Data.Inst.UserBuffTemporaryListByBuffId(Config.Inst.BuffIds.ArmyATKRateId);
                int _now = GameUtils.NowUTC();
                foreach (UserBuffTemporary buffItem in buffList)
                {
                    // Only buffs of fury type whose endTime is still in the future count. Expired
                    // entries are ignored.
                    if (buffItem.buffType == UserBuffTemporary.BuffType.BUFF_TYPE_FURY && buffItem.endTime > _now)
                    {
                        Tips(MessageKey.CityBuff_furyActived, GameTips.TIPSICON.ALERT);
                        return false;
                    }
                }
                foreach (nornera.proto.Troops troops in Data.Inst.Troopss)
                {
                    if (troops.militaryAct)
                    {
                        Tips(MessageKey.Common_militaryTroopsOut, GameTips.TIPSICON.ALERT);
                        return false;
                    }
                }
                if (Data.Inst.City != null && WorldCommon.Inst.IsTempleSpecialAllIn4Grid(Data.Inst.City.xy))
                {
                    Tips(MessageKey.CityBuff_useProtectInSpeicalArea, GameTips.TIPSICON.ALERT);
                    return false;
                }
            }
            return true;
        }
    }
}
