/*
 * Sends castle requests for officer appointments and castle appearances. Each handler validates
 * its inputs locally and then sends a protobuf request through HandleProcess. On success
 * appointments close the current window, report success through UIManager and play a sound; any
 * other RetCode goes to ReportNetError. Buying an appearance is gated by a diamond check, an
 * already-owned check and a cost confirmation, in that order. Switching appearance is skipped when
 * the chosen one is already displayed.
 */
using config;
using data;
using System.Collections.Generic;
using UI.castle;
using nornera.proto;
namespace controller
{
    public class CastleController : BaseController
    {

        public CastleController()
        {

        }


        /// <summary>
        /// Assigns a hero to an officer position and slot index. A missing or non-positive heroId
        /// reports HERO_NOT_SELECT and sends nothing, while position and index are passed through
        /// unchecked.
        /// </summary>
        public void AppointFunc(Params _params)
        {
            int _heroId = _params.GetInt("heroId");
            // 英雄
            if (_heroId <= 0)
            {
                ReportNetError(RetCode.HERO_NOT_SELECT);
                return;
            }
            int _position = _params.GetInt("position");
            AppointReq req = new AppointReq
            {
                heroId = _heroId,
                index = _params.GetInt("index"),
                position = _position,
            };
            HandleProcess((short)MsgId.ID_APPOINT, req.ToArray(), (byte[] pbByteArray) =>
            {
                var resp = pbByteArray.ParseFrom<CommonResp>();
                switch (resp.code)
                {
                    case RetCode.SUCCESS:
                        CloseCurrent();
                        UIManager.ReportNetSuccess(MsgId.ID_APPOINT);
                        MusicUtils.PlaySound("appoint_officer");

                        break;
                    default:
                        this.ReportNetError(resp.code);
                        break;
                }
            });
        }   
        /// <summary>
        /// Removes an officer assignment; a non-positive officerId sends nothing and reports
        /// nothing.
        /// </summary>
        public void CancelAppointFunc(Params _params)
        {
            int _officerId = _params.GetInt("officerId");
            if(_officerId > 0)
            {
                nornera.proto.CancelAppointReq req = new nornera.proto.CancelAppointReq
                {
                    officerId = _officerId
                };
                HandleProcess((short)MsgId.ID_CANCEL_APPOINT, req.ToArray(), (byte[] pbByteArray) =>
                {
                    var resp = pbByteArray.ParseFrom<CommonResp>();
                    switch (resp.code)
                    {
                        case RetCode.SUCCESS:
                            UIManager.ReportNetSuccess(MsgId.ID_CANCEL_APPOINT);
                            break;
                        default:
                            this.ReportNetError(resp.code);
                            break;
                    }
                });
            }
        }   
        /// <summary>
        /// Sends many appointments in one request. "positions" must hold a Dictionary&lt;string,
        /// List&lt;CityOfficerData&gt;&gt;, and each officer in every list becomes one
        /// PositionData.
        /// </summary>
        public void AutoAppointFunc(Params _params)
        {
            var _officerMap = (Dictionary<string, List<CityOfficerData>>)_params.GetObject("positions");  
            // position officer
            AutoAppointReq req = new AutoAppointReq();
            //officer数量
            int _officerNum = _officerMap == null ? 0 : _officerMap.Keys.Count;
            // A null or empty map sends nothing. A map whose lists are all empty still sends a
            // request with no positions.
            if (_officerNum > 0)
            {
                foreach (string item in _officerMap.Keys)
                {
                    List<CityOfficerData> officerList = _officerMap[item];
                    foreach (var officer in officerList)
                    {
                        AutoAppointReq.PositionData ppd = new AutoAppointReq.PositionData();
                        ppd.heroId = officer.heroId;
                        ppd.index = officer.grooveIndex;
                        // The position comes from positonKey via int.Parse, which throws
                        // FormatException if the key is not an integer.
                        ppd.position = int.Parse(officer.positonKey);
                        req.positions.Add(ppd);
                    }
                }
                HandleProcess((short)MsgId.ID_AUTO_APPOINT, req.ToArray(), (byte[] pbByteArray) =>
                {
                    CommonResp resp = pbByteArray.ParseFrom<CommonResp>();
                    switch (resp.code)
                    {
                        case RetCode.SUCCESS:
                            CloseCurrent();
                            UIManager.ReportNetSuccess(MsgId.ID_AUTO_APPOINT);
                            MusicUtils.PlaySound("appoint_officer");

                            break;
                        default:
                            this.ReportNetError(resp.code);
                            break;
                    }
                });
            }

        }

        /// <summary>
        /// Buys a castle appearance by its config key. Because the price check comes before the
        /// ownership check, an already owned appearance that costs more than the current diamonds
        /// reports DIAMOND_SHORTAGE instead of returning silently.
        /// </summary>
        public void BuyCastleAppearanceFunc(Params _params)
        {
            string _appearance = _params.GetString("appearance");
            var appearanceCfg = Config.Inst.AppearanceHash[_appearance];
            if(appearanceCfg.Price > Data.Inst.User.diamond)
            {
                ReportNetError(RetCode.DIAMOND_SHORTAGE);
                return;
            }

            // 检查是否购买过
            var buyedData = Data.Inst.CityAppearanceByAId(_appearance);
            // Already owned appearances return without any message or request.
            if(buyedData != null)
            {
                return;
            }

            UI.UICommon.Inst.CheckCostConfirm(UI.CostConfirmType.BUY, appearanceCfg.Price, () =>
            {
                BuyCastleAppearanceReq req = new BuyCastleAppearanceReq
                {
                    appearance = _appearance,
                };
                HandleProcess((short)MsgId.ID_BUY_CASTLE_APPEARANCE, req.ToArray(), (byte[] pbByteArray) =>
                {
                    var resp = pbByteArray.ParseFrom<CommonResp>();
                    switch (resp.code)
                    {
                        case RetCode.SUCCESS:

                            break;
                        default:
                            this.ReportNetError(resp.code);
                            break;
                    }
                });
            });



        }   
        /// <summary>
        /// Switches the displayed castle appearance to an owned one. The request is skipped only
        /// when the id is found and is already the city's castleAppearance; an id not found locally
        /// is still sent.
        /// </summary>
        public void CastleAppearanceFunc(Params _params)
        {
            int _appearanceId = _params.GetInt("appearanceId");
            var cityData = Data.Inst.CityAppearanceById(_appearanceId);
            // 检查是否正在展示
            if(cityData != null && cityData.appearance == Data.Inst.City.castleAppearance)
            {
                return;
            }

            CastleAppearanceReq req = new CastleAppearanceReq
            {
                appearanceId = _appearanceId,
            };
            HandleProcess((short)MsgId.ID_CASTLE_APPEARANCE, req.ToArray(), (byte[] pbByteArray) =>
            {
                var resp = pbByteArray.ParseFrom<CommonResp>();
                switch (resp.code)
                {
                    case RetCode.SUCCESS:

                        break;
                    default:
                        this.ReportNetError(resp.code);
                        break;
                }
            });
        }
    }
}
