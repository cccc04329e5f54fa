/*
 * Shows the scout panel for one map target and sends the scout command. BeforeData reads the
 * target coordinate, territory and map type from the view parameters. SetData shows the location
 * and the locally computed march time, then asks the server for the crystal cost. The button
 * handler checks that cost against the city's crystals before sending the command. Until the reply
 * arrives the cost label shows the field's current value, 0 on a fresh view.
 */
using FairyGUI;
using config;
using data;
using manager;
using nornera.proto;
using UnityEngine;

namespace UI.world
{
    /// <summary>
    /// 侦察界面
    /// </summary>
    public class ScoutView : BaseView<UIScout>
    {
        /// <summary>
        /// 侦察目标坐标
        /// </summary>
        private int _targetXy;
        /// <summary>
        /// 目标领地
        /// </summary>
        private string _kingdom;

        /// <summary>
        /// Crystal cost of this scout. It is set only from the server reply in SetData and read by
        /// the button check and the label.
        /// </summary>
        private int _crystal;

        /// <summary>
        /// 侦察目标类型
        /// </summary>
        private MAP_TYPE _targetMapType;

        protected override UIScout InitUI()
        {
            return UIScout.CreateInstance();
        }

        protected override void Handle()
        {
            // Read once, when the handler is wired. It marks an aggressive action, which must
            // first break the player's own protection.
            var militaryAct = ViewParam.GetBool("militaryAct");
            UI.scoutButton.onClick.Set(() =>
            {
                if (data.Data.Inst.City.crystal < _crystal)
                {
                    ReportNetError(RetCode.CRYSTAL_SHORTAGE);
                    return;
                }
                // When the city's protection end time is still later than now (UTC), the user must
                // confirm breaking protection. Only after that confirmation is the command sent
                // and every view closed. Without the flag, or without active protection, the
                // command goes out directly and the views stay open.
                if (militaryAct && data.Data.Inst.City.protectEndTime > GameUtils.NowUTC())//主动出击
                {
                    WorldCommon.Inst.ConfirmBreakProtect(() =>
                    {
                        SendCommand(CommandType.SCOUT, ViewParam);
                        UIManager.CloseAll();
                    });
                }
                else
                {
                    SendCommand(CommandType.SCOUT, ViewParam);
                }
            });
        }

        protected override void BeforeData()
        {
            _targetXy = ViewParam.GetInt("targetXy");
            _kingdom = ViewParam.GetString("kingdom");
            // This unboxing needs the parameter to hold a MAP_TYPE; any other boxed type throws
            // InvalidCastException.
            _targetMapType = (MAP_TYPE)ViewParam.GetObject("targetMapType");
            (UI.scoutButton as UIButton).InitWithResource(Config.Inst.ResourceIds.CrystalId);
        }

        protected override void SetData()
        {
            SetScoutInfo();

            var req = new ScoutNeedCrystalReq { targetXy = _targetXy, kingdom = _kingdom };

            HandleProcess((short)MsgId.ID_SCOUT_NEED_CRYSTAL, req.ToArray(), (byte[] pbByteArray) =>
            {
                var resp = pbByteArray.ParseFrom<ScoutNeedCrystalResp>();
                // A code of 0 means success. Any other code is reported and leaves the cost
                // unchanged.
                if ((int) resp.code == 0)
                {
                    _crystal = resp.crystal;

                    var crystalLabel = this.UI.scoutButton.GetChild("label").asTextField;
                    UIUitls.Set(crystalLabel, _crystal);
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        private void SetScoutInfo()
        {
            UIUitls.Set(UI.locationLabel, GameUtils.xy2StringKingdom(_kingdom, _targetXy));
            // The distance runs from the player's own city to the target. Only the task and this
            // distance vary between targets; the other march-time arguments are fixed here.
            float distance = TroopsCommon.Inst.CalcMarchingDistance(_targetMapType, data.Data.Inst.City.xy, _targetXy);
            int timespan = TroopsCommon.Inst.CalcTroopsMarchTime(0,
                                                                nornera.proto.Troops.TroopTask.TASK_SCOUT.ToString(),
                                                                distance,
                                                                string.Empty,
                                                                string.Empty,
                                                                false);
            UIUitls.Set(UI.troopsTimeLabel,GameUtils.FormatLeftTime(timespan));

            // On the first SetData this shows the value held before the server reply arrives.
            var crystalLabel = this.UI.scoutButton.GetChild("label").asTextField;
            UIUitls.Set(crystalLabel, _crystal);
        }
    }
}
