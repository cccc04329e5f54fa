// ******************************************
// 描述: 瞭望塔控制类
// ******************************************

namespace controller
{
    using data;
    using manager;
    using nornera.proto;
    using UI;
    using UI.watchtower;

    public class WatchtowerController : BaseController
    {
        

        #region 网络命令

        /// <summary>
        /// 警报详情
        /// </summary>
        public void GetAlertDetailFunc(Params _params)
        {
            int troopId = _params.GetInt("troopId");
            // Only positive troop ids are requested; otherwise a debug line is logged.
            if (troopId > 0)
            {
                GetAlertDetailReq req = new GetAlertDetailReq()
                {
                    troopId = troopId
                };

                // 1向服务器发送请求协议
                HandleProcess(MsgId.ID_GET_ALERT_DETAIL, ProtoUtils.ToArray(req), delegate(byte[] pbByteArray)
                {
                    // 2接收到返回协议之后的处理
                    GetAlertDetailResp resp = ProtoUtils.ParseFrom<GetAlertDetailResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        // The reply is applied only if the alert detail view is still current, so
                        // a reply that arrives after the player has navigated away is dropped.
                        AlertDetailView view = this.GetCurrentView<AlertDetailView>();
                        if (view != null)
                        {
                            view.SetAlert(resp);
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
        /// 设置警报过滤器
        /// </summary>
        public void SetAlertFilterFunc(Params _params)
        {
            bool scout = _params.GetBool("scout");
            int soldierNumber = _params.GetInt("soldierNumber");

            // If both values equal the stored filter, the window closes without a request.
            if (scout == Data.Inst.AlertFilter.scout && soldierNumber == Data.Inst.AlertFilter.soldierNumber)
            {
                UIManager.CloseCurrent();
                return;
            }

            // The new filter is sent as read; this method never writes it into
            // Data.Inst.AlertFilter.
            SetAlertFilterReq req = new SetAlertFilterReq()
            {
                scout = scout,
                soldierNumber = soldierNumber 
            };

            // 1向服务器发送请求协议
            HandleProcess(MsgId.ID_SET_ALERT_FILTER, ProtoUtils.ToArray(req), delegate(byte[] pbByteArray)
            {
                // 2接收到返回协议之后的处理
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    // The filter window is closed first so that the next lookup finds the enemy
                    // alert view underneath as the current view.
                    UIManager.CloseCurrent();
                    EnemyAlertView view = UIManager.GetCurrentView<EnemyAlertView>();
                    if (view != null)
                    {
                        view.AlertChange(null);  // 告诉瞭望塔，重新获取报警列表
                    }
                }
                else
                {
                    // On failure the filter window stays open.
                    ReportNetError(resp.code);
                }
            });
        }
        #endregion
    }
}
