/*
 * Sends the embassy requests: sending back one or all reinforcing troops, publishing and
 * cancelling a resource need, and transporting resources to another player. Each method builds its
 * request from Params or with no fields and hands the serialized bytes to HandleProcess. The
 * callback closes windows or stores local state on success and reports any other code through
 * ReportNetError. PublishResourceNeed keeps the published amounts in LocalData after success, and
 * Transport checks the after-tax load against the embassy's buffed capacity before sending.
 */
using data;
using manager;
using UI;
using nornera.proto;
using UnityEngine;

namespace controller
{
    /// <summary>
    /// 王城驿站业务处理类
    /// </summary>
    public class EmbassyController : BaseController
    {
        public EmbassyController()
        {

        }

        /// <summary>
        /// 遣送部队
        /// </summary>
        /// <param name="_params">_params.troopsId</param>
        public void SendBackReinforceTroopsFunc(Params _params)
        {
            int _troopsId = _params.GetInt("troopsId");

            // Troop ids of zero or below only log a debug message: nothing is sent and the player
            // sees nothing.
            if (_troopsId > 0)
            {
                SendBackReinforceTroopsReq req = new SendBackReinforceTroopsReq();
                // The Params key is troopsId, while the request field is troopId.
                req.troopId = _troopsId;
                HandleProcess(MsgId.ID_SEND_BACK_REINFORCE_TROOPS, req.ToArray(), delegate(byte[] pbByteArray)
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
            else
            {
                LogUtils.D("error");
            }
        }

        /// <summary>
        /// 遣送全部部队
        /// </summary>
        public void SendBackAllReinforceTroopsFunc()
        {
            SendBackAllReinforceTroopsReq req = new SendBackAllReinforceTroopsReq();
            HandleProcess(MsgId.ID_SEND_BACK_ALL_REINFORCE_TROOPS, req.ToArray(), delegate(byte[] pbByteArray)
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

        /// <summary>
        /// 发布资源需求
        /// </summary>
        /// <param name="_params"></param>
        public void PublishResourceNeed(Params _params)
        {
            long food = _params.GetLong("food");
            long wood = _params.GetLong("wood");
            long iron = _params.GetLong("iron");
            long rock = _params.GetLong("rock");
            long crystal = _params.GetLong("crystal");

            // If all five amounts sum to zero, an alert tip is shown instead of sending the
            // request.
            if (food + wood + iron + rock + crystal == 0L)
            {
                Tips(MessageKey.PublishDemand_inputResouces, GameTips.TIPSICON.ALERT);
                return;
            }

            PublishResourceNeedReq req = new PublishResourceNeedReq();
            req.wood = wood;
            req.rock = rock;
            req.iron = iron;
            req.food = food;
            req.crystal = crystal;
            HandleProcess(MsgId.ID_PUBLISH_RESOURCE_NEED, req.ToArray(), delegate(byte[] pbByteArray)
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    CloseCurrent();
                    MusicUtils.PlaySound("publish_res");

                    // After success the published amounts are saved to LocalData as int values,
                    // together with the current user's uid.
                    data.LocalData.Inst.FoodNeed = (int)food;
                    data.LocalData.Inst.WoodNeed = (int)wood;
                    data.LocalData.Inst.RockNeed = (int)rock;
                    data.LocalData.Inst.IronNeed = (int)iron;
                    data.LocalData.Inst.CrystalNeed = (int)crystal;
                    data.LocalData.Inst.LocalUid = data.Data.Inst.User.uid;
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// 取消资源需求
        /// </summary>
        public void CancelResourceNeed()
        {
            // The cancel request is only built and sent inside the confirm callback, once the
            // player accepts the dialog.
            Confirm(MessageKey.Embassy_cancelNeed,
                delegate()
                {
                    CancelResourceNeedReq req = new CancelResourceNeedReq();
                    HandleProcess(MsgId.ID_CANCEL_RESOURCE_NEED, req.ToArray(), delegate(byte[] pbByteArray)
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
            );
        }

        /// <summary>
        /// 运送资源
        /// </summary>
        /// <param name="_params">_params.wood, _params.rock, _params.iron, _params.food, _params.crystal, _params.targetUid</param>
        public void Transport(Params _params)
        {
            int _wood = _params.GetInt("wood");
            int _rock = _params.GetInt("rock");
            int _iron = _params.GetInt("iron");
            int _food = _params.GetInt("food");
            int _crystal = _params.GetInt("crystal");

            // The embassy level is the highest level of the embassy building, and the upgrade list
            // is indexed from zero, so level 1 reads entry 0.
            int curLevel = BuildingCommon.Inst.GetBuildingMaxLevel(config.Config.Inst.BuildingIds.EmbassyId);
            var upgrade = config.Config.Inst.EmbassyUpgradeList[curLevel - 1];
            // Capacity is the level's TransportLimit adjusted by MilitaryBuff.TransportCapacity.
            int maxCapacity = buff.MilitaryBuff.Inst.TransportCapacity(upgrade.TransportLimit);
            // ratio is the share left after tax. For example, TransportTax 20 gives 0.8, so 1000
            // wood counts as 800 and 333 food counts as FloorToInt(266.4), which is 266.
            float ratio =  (100 - upgrade.TransportTax) / 100.0f;
            int actualWood = Mathf.FloorToInt(_wood * ratio);
            int actualFood = Mathf.FloorToInt(_food * ratio);
            int actualRock = Mathf.FloorToInt(_rock * ratio);
            int actualIron = Mathf.FloorToInt(_iron * ratio);
            int actualCrystal = Mathf.FloorToInt(_crystal * ratio);
            int totalAmount = actualWood + actualFood + actualRock + actualIron + actualCrystal;
            // If nothing remains after tax, the method returns without a message.
            if (totalAmount <= 0)
            {
                return;
            }

            // Capacity is compared with the after-tax total. For example, 1000 wood and 500 food
            // at 20 tax give 800 + 400 = 1200, which exceeds a capacity of 1000 and reports
            // TRANSPORT_CAPACITY_FULL.
            if (totalAmount > maxCapacity)
            {
                ReportNetError(RetCode.TRANSPORT_CAPACITY_FULL);
                return;
            }

            TransportReq req = new TransportReq();
            req.targetUid = _params.GetInt("targetUid");
            // The request carries the amounts the player entered, before tax; the taxed values are
            // only used for the capacity check.
            req.wood = _wood;
            req.rock = _rock; 
            req.iron = _iron; 
            req.food = _food;
            req.crystal = _crystal;
            HandleProcess(MsgId.ID_TRANSPORT, req.ToArray(), delegate(byte[] pbByteArray)
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    // All windows close on success, and the success report is only raised when no
                    // world scene logic exists.
                    CloseAll();

                    if (ObjectUtils.WorldSceneLogic() == null)
                    {
                        UIManager.ReportNetSuccess(MsgId.ID_TRANSPORT);
                    }
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }
    }
}
