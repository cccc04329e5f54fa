// ******************************************
// 描述: 宝物库模块控制类
// ******************************************

namespace controller
{
    using data;
    using manager;
    using nornera.proto;
    using UI;
    using UI.components;
    using UI.warehouse;

    public class WarehouseController : BaseController
    {
        #region 网络命令

        /// <summary>
        /// 碎片合成宝物
        /// </summary>
        public void FuseTreasureFunc(Params _params)
        {
            // Checks run in order and the first failure returns early: queue capacity, then
            // fragment presence, then fragment count.
            int fragmentId = _params.GetInt("fragmentId");

            // When the held treasures reach the total queue count, a tip is shown and a finger
            // hint is shown on the treasure view if it is the current one; nothing is sent.
            if (Data.Inst.Treasures.Count >= WarehouseCommon.Inst.TotalTreasureQueues())
            {
                Tips(MessageKey.Treasure_queueFull, GameTips.TIPSICON.NORMAL);
                TreasureView view = UIManager.GetCurrentView<TreasureView>();
                if (view != null)
                {
                    view.ShowFinger();
                }
                return;
            }

            // 格式检查
            TreasureFragment fragment = Data.Inst.TreasureFragmentById(fragmentId);
            // An unknown fragment id is reported as a fragment shortage, the same as having too
            // few.
            if (fragment == null)
            {
                ReportNetError(RetCode.TREASURE_FRAGMENT_SHORTAGE);
                return;
            }
            string tid = fragment.tid;
            config.Treasure treasure = config.Config.Inst.TreasureHash[fragment.tid];
            // The held count must reach the treasure's FragmentNumber; for example, holding 7
            // fragments when 10 are needed reports a shortage, while holding 10 passes.
            if (fragment.number < treasure.FragmentNumber)
            {
                ReportNetError(RetCode.TREASURE_FRAGMENT_SHORTAGE);
                return;
            }


            FuseTreasureReq req = new FuseTreasureReq()
            {
                fragmentId = fragmentId
            };

            // 1向服务器发送请求协议
            HandleProcess(MsgId.ID_FUSE_TREASURE, ProtoUtils.ToArray(req), delegate(byte[] pbByteArray)
            {
                // 2接收到返回协议之后的处理
                FuseTreasureResp resp = ProtoUtils.ParseFrom<FuseTreasureResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    // A successful reply without a treasure shows nothing and plays no sound.
                    if (resp.treasure != null)
                    {
                        Params _transParams = new Params();
                        _transParams["treasure"] = resp.treasure;

                        // The fused treasure is passed to the gain window under the "treasure"
                        // key.
                        UIManager.OpenWindow<GainTreasureView>(_transParams);
                        MusicUtils.PlaySound("fuse_treasure_succ", 1f);
                    }
                }
                else
                {
                    ReportNetError(resp.code);
                }

            });
        }

        /// <summary>
        /// 加快宝物挖掘时间
        /// </summary>
        public void SpeedUpDigTreasureFunc(Params _params)
        {
            // number is forwarded without any check; only the two ids are validated.
            int troopsId = _params.GetInt("troopsId");
            int goodsId = _params.GetInt("goodsId");
            int number = _params.GetInt("number");

            // Both troopsId and goodsId must be positive; otherwise only a debug line is logged.
            if (troopsId > 0 && goodsId > 0)
            {
                SpeedUpDigTreasureReq req = new SpeedUpDigTreasureReq()
                {
                    troopsId = troopsId,
                    goodsId = goodsId,
                    number = number
                };

                // 1向服务器发送请求协议
                HandleProcess(MsgId.ID_SPEED_UP_DIG_TREASURE, ProtoUtils.ToArray(req), delegate(byte[] pbByteData)
                {
                    // 2接收到返回协议之后的处理
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteData);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        // The window is closed only if the batch-use view is current, so a
                        // different window on top is left open.
                        BatchUseView view = this.GetCurrentView<BatchUseView>();
                        if (view != null)
                        {
                            CloseCurrent();
                        }
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
            else
            {
                LogUtils.D("error");
            }
        }

        /// <summary>
        /// 加快宝物挖掘时间(用钻石购买)
        /// </summary>
        public void SpeedUpDigTreasureWithBuyFunc(Params _params)
        {
            int _troopsId = _params.GetInt("troopsId");
            string _sid = _params.GetString("sid");

            // A non-positive troopsId only logs a debug line.
            if (_troopsId > 0)
            {
                //检查钻石 
                var shop = config.Config.Inst.ShopHash[_sid];
                // The shop entry is looked up by sid, and its Price is both the diamond
                // requirement and the cost shown for confirmation.
                var cost = shop.Price;
                // With too few diamonds the error is reported before any dialog; for example, a
                // price of 50 against 30 diamonds stops here.
                if (cost > Data.Inst.User.diamond)
                {
                    ReportNetError(RetCode.DIAMOND_SHORTAGE);
                    return;
                }

                // The request is built and sent only from the confirmation callback.
                UI.UICommon.Inst.CheckCostConfirm(UI.CostConfirmType.BUY, cost, delegate
                {
                    SpeedUpDigTreasureWithBuyReq req = new SpeedUpDigTreasureWithBuyReq()
                    {
                        troopsId = _troopsId,
                        sid = _sid,
                    };

                    // 1向服务器发送请求协议
                    HandleProcess(MsgId.ID_SPEED_UP_DIG_TREASURE_WITH_BUY, ProtoUtils.ToArray(req), delegate(byte[] pbByteData)
                    {
                        // 2接收到返回协议之后的处理
                        CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteData);
                        if (resp.code == RetCode.SUCCESS)
                        {
                        }
                        else
                        {
                            ReportNetError(resp.code);
                        }
                    });
                });
            }
            else
            {
                LogUtils.D("error");
            }
        }


        #endregion
    }
}
