/*
 * Sends the activity requests: spinning, auto-refreshing, refreshing and reading the log of the
 * lucky wheel, plus claiming the sign-in award and the online pack. Each method serialises a
 * request, hands it to HandleProcess, and on success passes the reply to the open activity view,
 * if there is one. When a play or auto-refresh fails, the wheel view also calls ResumeInitWheel so
 * it returns to its starting state after the error is reported. Only the manual refresh costs
 * diamonds; it works out its price from the player's refresh count and asks for confirmation
 * before sending.
 */
using nornera.proto;
using manager;
using UI.activity;

namespace controller
{
    public class ActivityController : BaseController
    {
        public ActivityController():base(){}

        /// <summary>
        /// Spins the wheel once or, with "batch" set, as a batch. The won things from the
        /// ThingsResp reply go to the wheel view for its animation.
        /// </summary>
        public void PlayWheelFunc(Params _params)
        {
            bool _batch = _params.GetBool("batch");
            PlayWheelReq _req = new PlayWheelReq();
            _req.batch = _batch;

            HandleProcess(MsgId.ID_PLAY_WHEEL, ProtoUtils.ToArray(_req), (byte[] pbByteArray) =>
            {
                ThingsResp _resp = ProtoUtils.ParseFrom<ThingsResp>(pbByteArray);
                if (_resp.code == RetCode.SUCCESS)
                {
                    LuckyWheelView view = UIManager.GetCurrentView<LuckyWheelView>();
                    if (view != null)
                    {
                        view.PlayWheelCallBack(_resp.things);
                    }
                }
                else
                {
                    ReportNetError(_resp.code);
                    LuckyWheelView view = UIManager.GetCurrentView<LuckyWheelView>();
                    if (view != null)
                    {
                        view.ResumeInitWheel();
                    }
                }
            });
        }

        /// <summary>
        /// Takes no parameters and needs no confirmation. It asks the server for the free wheel
        /// refresh and then redraws the wheel.
        /// </summary>
        public void AutoRefreshWheelFunc()
        {
            AutoRefreshWheelReq _req = new AutoRefreshWheelReq();

            HandleProcess(MsgId.ID_AUTO_REFRESH_WHEEL, ProtoUtils.ToArray(_req), (byte[] pbByteArray) =>
            {
                CommonResp _resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (_resp.code == RetCode.SUCCESS)
                {
                    LuckyWheelView view = UIManager.GetCurrentView<LuckyWheelView>();
                    if (view != null)
                    {
                        view.RefreshWheelCallBack();
                    }
                }
                else
                {
                    ReportNetError(_resp.code);
                    LuckyWheelView view = UIManager.GetCurrentView<LuckyWheelView>();
                    if (view != null)
                    {
                        view.ResumeInitWheel();
                    }
                }
            });
        }

        /// <summary>
        /// Claims the daily sign-in award. The sound plays on success even when the daily reward
        /// view is no longer open.
        /// </summary>
        public void ReceiveSignAwardFunc()
        {
            ReceiveSignAwardReq _req = new ReceiveSignAwardReq();

            HandleProcess(MsgId.ID_RECEIVE_SIGN_AWARD, ProtoUtils.ToArray(_req), (byte[] pbByteArray) =>
            {
                CommonResp _resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (_resp.code == RetCode.SUCCESS)
                {
                    DailyRewardView view = UIManager.GetCurrentView<DailyRewardView>();
                    if (view != null)
                    {
                        view.RefreshData();
                    }
                    MusicUtils.PlaySound("get_reward", 1f);
                }
                else
                {
                    ReportNetError(_resp.code);
                }
            });
        }

        /// <summary>
        /// Fetches the recent wheel log and, if the wheel view is open, shows it in a popup.
        /// </summary>
        public void GetWheelLatestLogFunc()
        {
            GetWheelLatestLogReq _req = new GetWheelLatestLogReq();

            HandleProcess(MsgId.ID_GET_WHEEL_LATEST_LOG, ProtoUtils.ToArray(_req), (byte[] pbByteArray) =>
            {
                GetWheelLatestLogResp _resp = ProtoUtils.ParseFrom<GetWheelLatestLogResp>(pbByteArray);
                if (_resp.code == RetCode.SUCCESS)
                {
                    LuckyWheelView view = UIManager.GetCurrentView<LuckyWheelView>();
                    if (view != null)
                    {
                        view.PopRecord(_resp.wheelLogs);
                    }
                }
                else
                {
                    ReportNetError(_resp.code);
                }
            });
        }

        /// <summary>
        /// A manual refresh costs nothing while wheelRefreshTimes is 0. After that the price grows
        /// linearly: initial + (times - 1) * add. Example: with initial 10, add 5 and times 3, it
        /// costs 10 + 2 * 5 = 20 diamonds.
        /// </summary>
        public void RefreshWheelFunc()
        {
            int refreshCost = 0;
            if (data.Data.Inst.UserPersonalData.wheelRefreshTimes > 0)
            {
                refreshCost = config.Config.Inst.Constants.WheelRefreshInitialDiamond + (data.Data.Inst.UserPersonalData.wheelRefreshTimes - 1) * config.Config.Inst.Constants.WheelRefreshAddDiamond;
            }
            if (refreshCost > data.Data.Inst.User.diamond)
            {
                ReportNetError(RetCode.DIAMOND_SHORTAGE);
                return;
            }
            // Confirmation is requested even at a cost of 0. The request is sent only once the
            // dialog's action runs.
            UI.UICommon.Inst.CheckCostConfirm(UI.CostConfirmType.DEFAULT, refreshCost, () =>
            {
                RefreshWheelReq _req = new RefreshWheelReq();

                HandleProcess(MsgId.ID_REFRESH_WHEEL, ProtoUtils.ToArray(_req), (byte[] pbByteArray) =>
                {
                    CommonResp _resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (_resp.code == RetCode.SUCCESS)
                    {
                        LuckyWheelView view = UIManager.GetCurrentView<LuckyWheelView>();
                        if (view != null)
                        {
                            view.RefreshWheelCallBack();
                        }
                    }
                    else
                    {
                        ReportNetError(_resp.code);
                    }
                });
            });
        }

        /// <summary>
        /// Claims the online-time pack. On this path the reward sound plays only when the online
        /// reward view is open.
        /// </summary>
        public void ReceiveOnlinePackFunc()
        {
            ReceiveOnlinePackReq _req = new ReceiveOnlinePackReq();

            HandleProcess(MsgId.ID_RECEIVE_ONLINE_PACK, ProtoUtils.ToArray(_req), (byte[] pbByteArray) =>
            {
                CommonResp _resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (_resp.code == RetCode.SUCCESS)
                {
                    OnlineRewardView view = UIManager.GetCurrentView<OnlineRewardView>();
                    if (view != null)
                    {
                        view.GetRewardCallBack();
                        MusicUtils.PlaySound("get_reward", 1f);
                    }
                }
                else
                {
                    ReportNetError(_resp.code);
                }
            });
        }
    }
}
