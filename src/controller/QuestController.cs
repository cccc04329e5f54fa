/*
 * Sends quest and timed-task requests and reacts to the replies with tips, sounds, reward
 * animations and view closing. Each method reads its inputs from Params, builds a request and
 * passes it to HandleProcess with a callback that parses a CommonResp. Any code other than SUCCESS
 * goes to ReportNetError. The diamond-paid paths compare the cost with the user's balance first
 * and send only after CheckCostConfirm runs its callback. The speed-up paths take a snapshot of
 * the task before the request and look it up again afterwards to detect that it finished.
 */
using System;
using System.Collections.Generic;
using config;
using data;
using nornera.proto;
using UI;
using UI.components;
using UnityEngine;

namespace controller
{
    /// <summary>
    /// 任务
    /// </summary>
    public class QuestController : BaseController
    {
        public QuestController() { }
	
        /// <summary>
        /// 开始执行限时任务
        /// </summary>
        public void StartTimeTaskFunc(Params _params)
        {
            int taskId = _params.GetInt("taskId");
            StartTimeTaskReq req = new StartTimeTaskReq();
            req.taskId = taskId;

            HandleProcess((short)MsgId.ID_START_TIME_TASK, req.ToArray(),
                delegate (byte[] pbByteArray)
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    // The success branch is empty, so this callback only reports errors.
                    if (resp.code == RetCode.SUCCESS)
                    {
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
        }

        /// <summary>
        /// 领取限时任务奖励
        /// </summary>
        public void GetTimeTaskRewardFunc(Params _params)
        {
            nornera.proto.TimeTask task = _params.GetObject("task") as nornera.proto.TimeTask;
            // If the task is missing or of another type, the as-cast yields null and the method
            // returns without a request.
            if (task == null) return;
            GetTimeTaskRewardReq req = new GetTimeTaskRewardReq();
            req.taskId = task.id;
            HandleProcess((short)MsgId.ID_GET_TIME_TASK_REWARD, req.ToArray(),
                delegate (byte[] pbByteArray)
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        UIManager.PlainTips(Locale.Text(LocaleKey.Quest_claimSucc), GameTips.TIPSICON.REWARD);
                        MusicUtils.PlaySound("get_reward");
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
        }

        /// <summary>
        /// 刷新生成限时任务
        /// </summary>
        public void RefreshTimeTaskFunc()
        {
            RefreshTimeTaskReq req = new RefreshTimeTaskReq();
            HandleProcess((short)MsgId.ID_REFRESH_TIME_TASK, req.ToArray(),
                delegate (byte[] pbByteArray)
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
        }

        //领取常规任务奖励
        public void GetTaskAwardFunc(Params _params)
        {
            // flyPos is kept as an object and unboxed to Vector2 only when present, where it sets
            // the start point of the reward animation.
            object flyPos = _params.GetObject("flyPos");
            nornera.proto.Task task = _params.GetObject("task") as nornera.proto.Task;
            GetTaskAwardReq req = new GetTaskAwardReq();
            req.taskId = task.id;

            HandleProcess((short)MsgId.ID_GET_TASK_AWARD, req.ToArray(),
                delegate (byte[] pbByteArray)
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        UIManager.PlainTips(Locale.Text(LocaleKey.Quest_claimSucc), GameTips.TIPSICON.REWARD);
                        // The reward ids come from config, keyed by the task's tid, not from the
                        // response. The animation therefore shows the configured awards for that
                        // tid, one id per entry in list order.
                        var list = Config.Inst.TaskAwardHashList[task.tid].Array;
                        List<string> idList = new List<string>();
                        foreach (var award in list)
                        {
                            idList.Add(award.ThingId);
                        }
                        //播放获得奖励效果
                        if (flyPos != null)
                        {
                            UI.GetThing.Inst.GetRewards(idList, (Vector2)flyPos);
                        }
                        else
                        {
                            UI.GetThing.Inst.GetRewards(idList);
                        }
                        MusicUtils.PlaySound("get_reward");
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
        }


        //清除时间限制
        public void CompleteTimeTaskFunc(Params _params)
        {
            nornera.proto.TimeTask task = _params.GetObject("task") as nornera.proto.TimeTask;
            if (task != null)
            {
                // The remaining time is clamped at zero, so an expired task is priced for zero
                // time. For example, an endTime of 1000 and a now of 1300 give time 0 rather than
                // -300.
                int time = UnityEngine.Mathf.Max(0, task.endTime - GameUtils.NowUTC());
                int diamond = buff.OtherBuff.Inst.TimeTaskTimeDiamond(time);
                // The balance check runs before the confirmation dialog. A shortfall reports
                // DIAMOND_SHORTAGE locally, and neither the dialog nor the request appears.
                if (diamond > Data.Inst.User.diamond)
                {
                    ReportNetError(RetCode.DIAMOND_SHORTAGE);
                    return;
                }

                // The request is built inside the confirm callback, so nothing is sent unless
                // CheckCostConfirm invokes it.
                UICommon.Inst.CheckCostConfirm(CostConfirmType.BUY, diamond, delegate ()
                {
                    CompleteTimeTaskReq req = new CompleteTimeTaskReq();
                    req.taskId = task.id;

                    HandleProcess((short)MsgId.ID_COMPLETE_TIME_TASK, req.ToArray(),
                        delegate (byte[] pbByteArray)
                        {
                            CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                            if (resp.code == RetCode.SUCCESS)
                            {
                                UIManager.CloseCurrent();
                                UIManager.PlainTips(Locale.Text(LocaleKey.Quest_claimSucc), GameTips.TIPSICON.REWARD);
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

        /// <summary>
        /// 通过道具加速限时任务
        /// </summary>
        public void SpeedUpTimeTaskFunc(Params _params)
        {
            int _taskId = _params.GetInt("taskId");
            int goodsId = _params.GetInt("goodsId");
            int number = _params.GetInt("number");
            // Both the task id and the goods id must be positive; otherwise the method only logs.
            if (_taskId > 0 && goodsId > 0)
            {
                // The task is read before the request so that the callback can tell it existed
                // beforehand.
                nornera.proto.TimeTask bTask = Data.Inst.TimeTaskById(_taskId);

                SpeedUpTimeTaskReq req = new SpeedUpTimeTaskReq()
                {
                    taskId = _taskId,
                    goodsId = goodsId,
                    number = number,
                };

                HandleProcess((short)MsgId.ID_SPEED_UP_TIME_TASK, req.ToArray(),
                    delegate (byte[] pbByteData)
                    {
                        CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteData);
                        if (resp.code == RetCode.SUCCESS)
                        {
                            //打开使用加速道具界面之后会关闭任务详情界面，需要重新打开
                            BatchUseView batchUseView = GetCurrentView<BatchUseView>();
                            if (batchUseView != null)
                            {
                                CloseCurrent();
                            }

                            nornera.proto.TimeTask task = Data.Inst.TimeTaskById(_taskId);
                            // A task that existed before the request and is missing after the
                            // reply is treated as completed: the current view closes and the claim
                            // tip shows. If the task is still present, nothing more happens.
                            if (task == null && bTask != null)
                            {
                                UIManager.CloseCurrent();
                                UIManager.PlainTips(Locale.Text(LocaleKey.Quest_claimSucc), GameTips.TIPSICON.REWARD);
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
        /// 通过购买方式加速限时任务
        /// </summary>
        public void SpeedUpTimeTaskWithBuyFunc(Params _params)
        {
            int _taskId = _params.GetInt("taskId");
            string _sid = _params.GetString("sid");
            if (_taskId > 0)
            {
                nornera.proto.TimeTask bTask = Data.Inst.TimeTaskById(_taskId);

                // The diamond cost is the configured Price of the shop item named by sid. It is
                // checked against the balance before any confirmation, as in CompleteTimeTaskFunc.
                int diamond = Config.Inst.ShopHash[_sid].Price;
                if (diamond > Data.Inst.User.diamond)
                {
                    manager.UIManager.Inst.ReportNetError(RetCode.DIAMOND_SHORTAGE);
                    return;
                }
                UICommon.Inst.CheckCostConfirm(CostConfirmType.BUY, diamond, delegate ()
                {

                    SpeedUpTimeTaskWithBuyReq req = new SpeedUpTimeTaskWithBuyReq()
                    {
                        taskId = _taskId,
                        sid = _sid,
                    };

                    HandleProcess((short)MsgId.ID_SPEED_UP_TIME_TASK_WITH_BUY, req.ToArray(),
                        delegate (byte[] pbByteData)
                        {
                            CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteData);
                            if (resp.code == RetCode.SUCCESS)
                            {
                                nornera.proto.TimeTask task = Data.Inst.TimeTaskById(_taskId);
                                // This uses the same completion test as SpeedUpTimeTaskFunc: the
                                // task was present when the method started and is gone after the
                                // reply.
                                if (task == null && bTask != null)
                                {
                                    UIManager.CloseCurrent();
                                    UIManager.PlainTips(Locale.Text(LocaleKey.Quest_claimSucc), GameTips.TIPSICON.REWARD);
                                }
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
    }
}
