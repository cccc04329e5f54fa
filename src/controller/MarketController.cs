/*
 * Sends market actions to the server for two markets, a normal one and an advanced one:
 * initialising, refreshing, locking an item and buying an item. Lock and buy first look the market
 * entry up in local data and only write a debug log when it is missing. Buying checks that the
 * player holds the required things before the request is sent. An advanced refresh paid with
 * diamonds is capped and priced from the count of refreshes already done, then goes through a cost
 * confirmation. Success replies need no local action here apart from a sound after a purchase.
 */
using data;
using manager;
using nornera.proto;
using UI;
using UI.mail;
using UnityEngine;


namespace controller
{
    /// <summary>
    /// All handlers share one pattern: build the request, pass it to HandleProcess, and report any
    /// code other than SUCCESS.
    /// </summary>
    public class MarketController : BaseController
    {
        /// <summary>
        /// Sends an empty init request; a successful reply is not acted on here.
        /// </summary>
        public void InitMarketFunc(Params _params)
        {
            InitMarketReq req = new InitMarketReq();

            HandleProcess(MsgId.ID_INIT_MARKET, ProtoUtils.ToArray(req),
                delegate (byte[] pbByteArray)
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    switch (resp.code)
                    {
                        case RetCode.SUCCESS:
                            break;
                        default:
                            ReportNetError(resp.code);
                            break;
                    }
                });
        }

        public void RefreshMarketFunc(Params _params)
        {
            RefreshMarketReq req = new RefreshMarketReq();

            HandleProcess(MsgId.ID_REFRESH_MARKET, ProtoUtils.ToArray(req),
                delegate (byte[] pbByteArray)
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    switch (resp.code)
                    {
                        case RetCode.SUCCESS:
                            break;
                        default:
                            ReportNetError(resp.code);
                            break;
                    }
                });
        }

        /// <summary>
        /// Locks or unlocks ("lock") the entry "marketId", but only if that entry exists in local
        /// market data.
        /// </summary>
        public void LockMarketThingFunc(Params _params)
        {
            int marketId = _params.GetInt("marketId");
            nornera.proto.Market market = Data.Inst.MarketById(marketId);
            
            if (market != null)
            {
                LockMarketThingReq req = new LockMarketThingReq();
                req.marketId = marketId;
                req.@lock = _params.GetBool("lock");

                HandleProcess(MsgId.ID_LOCK_MARKET_THING, ProtoUtils.ToArray(req),
                    delegate (byte[] pbByteArray)
                    {
                        CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                        switch (resp.code)
                        {
                            case RetCode.SUCCESS:
                                break;
                            default:
                                ReportNetError(resp.code);
                                break;
                        }
                    });
            }
            else
            {
                LogUtils.D("error");
            }
        }

        /// <summary>
        /// Buys entry "marketId"; when the entry names a required resource, the player's stock is
        /// checked against needResourceNumber first.
        /// </summary>
        public void BuyMarketThingFunc(Params _params)
        {
            int marketId = _params.GetInt("marketId");
            nornera.proto.Market market = Data.Inst.MarketById(marketId);

            if (market != null)
            {
                // An empty or null needResourceId means no local cost check, and the request goes
                // out directly.
                if (!string.IsNullOrEmpty(market.needResourceId))
                {
                    // Any code other than SUCCESS from CheckThings is reported as it is and the
                    // request is not sent.
                    RetCode retCode = UI.UICommon.Inst.CheckThings(market.needResourceId, market.needResourceNumber);
                    if (retCode != RetCode.SUCCESS)
                    {
                        ReportNetError(retCode);

                        return;
                    }
                }

                BuyMarketThingReq req = new BuyMarketThingReq();
                req.marketId = marketId;

                HandleProcess(MsgId.ID_BUY_MARKET_THING, ProtoUtils.ToArray(req),
                    delegate (byte[] pbByteArray)
                    {
                        CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                        switch (resp.code)
                        {
                            case RetCode.SUCCESS:
                                MusicUtils.PlaySound("exchange_things");
                                
                                break;
                            default:
                                ReportNetError(resp.code);
                                break;
                        }
                    });
            }
            else
            {
                LogUtils.D("error");
            }
        }

        public void InitAdvanceMarketFunc(Params _params)
        {
            InitAdvanceMarketReq req = new InitAdvanceMarketReq();

            HandleProcess(MsgId.ID_INIT_ADVANCE_MARKET, ProtoUtils.ToArray(req),
                delegate (byte[] pbByteArray)
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    switch (resp.code)
                    {
                        case RetCode.SUCCESS:
                            break;
                        default:
                            ReportNetError(resp.code);
                            break;
                    }
                });
        }

        /// <summary>
        /// Refreshes the advanced market, for free or, when "useDiamond" is true, for diamonds
        /// after the cap, cost and confirmation checks.
        /// </summary>
        public void RefreshAdvanceMarketFunc(Params _params)
        {
            bool _useDiamond = _params.GetBool("useDiamond");

            // The request is wrapped in a callback so the diamond path can send it only after
            // confirmation.
            System.Action callback = () =>
            {
                RefreshAdvanceMarketReq req = new RefreshAdvanceMarketReq();
                req.useDiamond = _useDiamond;

                HandleProcess(MsgId.ID_REFRESH_ADVANCE_MARKET, ProtoUtils.ToArray(req),
                    delegate (byte[] pbByteArray)
                    {
                        CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                        switch (resp.code)
                        {
                            case RetCode.SUCCESS:
                                break;
                            default:
                                ReportNetError(resp.code);
                                break;
                        }
                    });
            };

            if (_useDiamond)
            {
                // Once the count of diamond refreshes reaches the configured maximum, an alert tip
                // is shown and nothing is charged or sent.
                if (Data.Inst.MarketRefreshLog.advanceRefreshTimes >= config.Config.Inst.Constants.AdvMktRefreshMaxTimes)
                {
                    Tips(MessageKey.Market_diamondRefreshTimesMax, GameTips.TIPSICON.ALERT);

                    return;
                }

                // The cost starts at a base price and, once past the configured number of
                // base-price refreshes, grows by a fixed step for each extra refresh.
                int needDiamond = config.Config.Inst.Constants.RefreshAdvanceMarketDiamond;
                // Example with base 20, 2 base-price refreshes and a step of 10: after 3
                // refreshes, the 4th costs 20 + (3 + 1 - 2) * 10 = 40.
                if (Data.Inst.MarketRefreshLog.advanceRefreshTimes + 1 > config.Config.Inst.Constants.AdvMktRefreshInitialDiamondTimes)
                {
                    needDiamond += (Data.Inst.MarketRefreshLog.advanceRefreshTimes + 1 - config.Config.Inst.Constants.AdvMktRefreshInitialDiamondTimes) * 
                        config.Config.Inst.Constants.AdvMktRefreshAddDiamond;
                }

                // The diamond check comes before the confirmation dialog, so a player who cannot
                // pay gets DIAMOND_SHORTAGE rather than the dialog.
                if (Data.Inst.User.diamond < needDiamond)
                {
                    ReportNetError(RetCode.DIAMOND_SHORTAGE);

                    return;
                }

                UI.UICommon.Inst.CheckCostConfirm(CostConfirmType.DEFAULT, needDiamond, callback);
            }
            else
            {
                // A free refresh skips the cap, price and confirmation checks and is sent at once.
                callback();
            }
        }

        /// <summary>
        /// Same as LockMarketThingFunc, but the entry is looked up in the advanced market data.
        /// </summary>
        public void LockAdvanceMarketThingFunc(Params _params)
        {
            int marketId = _params.GetInt("marketId");
            AdvanceMarket market = Data.Inst.AdvanceMarketById(marketId);

            if (market != null)
            {
                LockAdvanceMarketThingReq req = new LockAdvanceMarketThingReq();
                req.marketId = marketId;
                req.@lock = _params.GetBool("lock");

                HandleProcess(MsgId.ID_LOCK_ADVANCE_MARKET_THING, ProtoUtils.ToArray(req),
                    delegate (byte[] pbByteArray)
                    {
                        CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                        switch (resp.code)
                        {
                            case RetCode.SUCCESS:
                                break;
                            default:
                                ReportNetError(resp.code);
                                break;
                        }
                    });
            }
            else
            {
                LogUtils.D("error");
            }
        }

        /// <summary>
        /// Same as BuyMarketThingFunc, but checks the entry's needThingId and needThingNumber
        /// before sending.
        /// </summary>
        public void BuyAdvanceMarketThingFunc(Params _params)
        {
            int marketId = _params.GetInt("marketId");
            AdvanceMarket market = Data.Inst.AdvanceMarketById(marketId);

            if (market != null)
            {
                if (!string.IsNullOrEmpty(market.needThingId))
                {
                    RetCode retCode = UI.UICommon.Inst.CheckThings(market.needThingId, market.needThingNumber);
                    if (retCode != RetCode.SUCCESS)
                    {
                        ReportNetError(retCode);

                        return;
                    }
                }

                BuyAdvanceMarketThingReq req = new BuyAdvanceMarketThingReq();
                req.marketId = marketId;

                HandleProcess(MsgId.ID_BUY_ADVANCE_MARKET_THING, ProtoUtils.ToArray(req),
                    delegate (byte[] pbByteArray)
                    {
                        CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                        switch (resp.code)
                        {
                            case RetCode.SUCCESS:
                                MusicUtils.PlaySound("exchange_things");

                                break;
                            default:
                                ReportNetError(resp.code);
                                break;
                        }
                    });
            }
            else
            {
                LogUtils.D("error");
            }
        }
    }
}
