// ******************************************
// 描述: 围墙控制类
// ******************************************

namespace controller
{
    using System;
    using data;
    using manager;
    using nornera.proto;
    using UI;
    using UI.components;

    public class WallController : BaseController
    {
        #region 网络命令

        /// <summary>
        /// 灭火
        /// </summary>
        public void ExtinguishFireFunc()
        {
            // The request is not sent here: the send is wrapped in an action and handed to
            // UseGoodsView together with the extinguish item id as a "goods" target.
            string itemGid = config.Config.Inst.GoodsIds.ExtinguishFireGoodsId;
            Params p = new Params();
            p["type"] = "goods";
            p["targetId"] = itemGid;
            Action action = delegate
            {
                // The request carries no fields.
                ExtinguishFireReq req = new ExtinguishFireReq();
                // 1向服务器发送请求协议
                HandleProcess(MsgId.ID_EXTINGUISH_FIRE, ProtoUtils.ToArray(req), delegate(byte[] pbByteArray)
                {
                    // 2接收到返回协议之后的处理
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        // On success the current window is closed before the sound plays.
                        CloseCurrent();
                        MusicUtils.PlaySound("wall_outfire", 1f);
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            };

            p["action"] = action;
            // The request is sent only when the opened view invokes the action stored under
            // "action".
            UIManager.OpenWindow<UseGoodsView>(p);
        }

        /// <summary>
        /// 修理
        /// </summary>
        public void RepairWallFunc()
        {
            // The repair cost is estimated locally from the current loss plus the change since the
            // state started, so a shortage can be caught before anything is sent.
            int value = Data.Inst.WallState.originLoseHealth;
            // hourRate is scaled to the elapsed seconds and truncated; for example, a rate of 360
            // after 50 seconds gives 360 / 3600 * 50 = 5.
            int changeValue = (int)(Data.Inst.WallState.hourRate / 3600f * (GameUtils.NowUTC() - Data.Inst.WallState.stateStartTime));
            // A change below 1 leaves the stored loss unadjusted.
            if (changeValue >= 1) 
            {
                // Fire adds to the loss over time, and the broken state subtracts from it.
                if (Data.Inst.WallState.state == WallState.StateType.STATE_FIRE)
                {
                    value += changeValue;
                }
                else if (Data.Inst.WallState.state == WallState.StateType.STATE_BROKEN)
                {
                    value -= changeValue;
                }
            }
            // A non-positive loss skips the diamond check and the request is still sent.
            if (value > 0)
            {
                int cost = buff.CommonBuff.Inst.wallHealthDiamondExchange(value);
                // Too few diamonds stops here with a local error, and no request is made.
                if (Data.Inst.User.diamond < cost)
                {
                    ReportNetError(RetCode.DIAMOND_SHORTAGE);
                    return;
                }
            }
            RepairWallReq req = new RepairWallReq();
            // 1向服务器发送请求协议
            HandleProcess(MsgId.ID_REPAIR_WALL, ProtoUtils.ToArray(req), delegate(byte[] pbByteArray)
            {
                // 2接收到返回协议之后的处理
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    // On success the current window is closed.
                    CloseCurrent();
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        #endregion
    }
}
