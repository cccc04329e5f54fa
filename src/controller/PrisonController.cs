/*
 * Sends prisoner actions (kill, release, setting a ransom and locking a figure) to the server,
 * with each input read from a string-keyed Params bag. Each public method first checks local
 * preconditions such as castle level, prisoner state, ransom minimum or owned goods. When a check
 * fails, the method returns silently or opens a purchase view, and no request is sent. Each
 * request is serialized and passed to HandleProcess with a callback that parses a CommonResp. On
 * SUCCESS the callback updates views or plays a sound, and on any other code it passes the code to
 * ReportNetError.
 */
using System.Text;
using UnityEngine;
using manager;
using UI;
using UI.prison;
using nornera.proto;
using config;
using data;
using buff;
using System.Linq;

namespace controller
{
    public class PrisonController : BaseController
    {

        public PrisonController()
        {

        }

        public void KillPrisonerFunc(Params _params)
        {
            int prisonerUid = _params.GetInt("prisonerUid");
            bool immediately = _params.GetBool("immediately");

            // Killing is gated on the highest castle level. For example, with a KillMinCastleLevel
            // of 5, a castle at level 4 returns here before any view is touched or any request is
            // sent.
            int castleLevel = BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.CastleId);
            if (castleLevel < Config.Inst.Constants.KillMinCastleLevel)
            {
                return;
            }

            // The open captive detail view is stopped from updating before the request goes out.
            // It is set updatable again only inside the success branch of the callback.
            CaptiveDetailView detailView = GetOpenedView<CaptiveDetailView>();
            if (detailView != null)
            {
                detailView.Updatable = false;
            }


            KillPrisonerReq req = new KillPrisonerReq()
            {
                prisonerUid = prisonerUid,
                immediately = immediately
            };
            HandleProcess((short)MsgId.ID_KILL_PRISONER, req.ToArray(),
                delegate (byte[] pbByteArray)
                {

                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        CloseCurrent();

                        // The variable is reassigned from GetCurrentView after CloseCurrent, so
                        // Updatable is restored only if a CaptiveDetailView is the top view once
                        // the current view has closed.
                        detailView = GetCurrentView<CaptiveDetailView>();
                        if (detailView != null)
                        {
                            detailView.Updatable = true;
                        }

                        MusicUtils.PlaySound("kill_prisoner");
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }

                });
        }

        public void ReleasePrisonerFunc(Params _params)
        {
            int prisonerUid = _params.GetInt("prisonerUid");


            Prisoner prisoner = Data.Inst.PrisonerByUid(prisonerUid);
            // Release, ransom and figure lock all require one of the captured states from
            // BeCaptured. Any other state returns here without a request.
            if (!BeCaptured(prisoner.prisonerState))
            {
                return;
            }


            ReleasePrisonerReq req = new ReleasePrisonerReq()
            {
                prisonerUid = prisonerUid
            };
            HandleProcess((short)MsgId.ID_RELEASE_PRISONER, req.ToArray(),
                delegate (byte[] pbByteArray)
                {

                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        MusicUtils.PlaySound("release_prisoner");
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
        }

        public void SetRansomFunc(Params _params)
        {
            int prisonerUid = _params.GetInt("prisonerUid");
            int crystal = _params.GetInt("crystal");


            // Zero passes this check and is sent as is. Any other value below MinRansom is
            // rejected; for example, 50 against a minimum of 100 returns without a request.
            if (crystal != 0 && crystal < Config.Inst.Constants.MinRansom)
            {
                return;
            }

            Prisoner prisoner = Data.Inst.PrisonerByUid(prisonerUid);
            if (!BeCaptured(prisoner.prisonerState))
            {
                return;
            }

            SetRansomReq req = new SetRansomReq()
            {
                prisonerUid = prisonerUid,
                crystal = crystal
            };
            HandleProcess((short)MsgId.ID_SET_RANSOM, req.ToArray(),
                delegate (byte[] pbByteArray)
                {

                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        LogUtils.D("retcode: " + resp.code);
                        CloseCurrent();
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
        }

        public void LockPrisonerFigureFunc(Params _params)
        {

            int prisonerUid = _params.GetInt("prisonerUid");

            Prisoner prisoner = Data.Inst.PrisonerByUid(prisonerUid);
            if (!BeCaptured(prisoner.prisonerState))
            {
                return;
            }


            string goodsId = Config.Inst.GoodsIds.LockPrisonerFigureGoodsId;
            // The lock needs at least one of the configured goods. With none owned, a quick-buy
            // view opens for one unit on the diamond background and the method returns, so it must
            // be called again after buying.
            if (UICommon.Inst.GetGoodsOwnCount(goodsId) < 1)
            {
                UICommon.Inst.OpenQuickBuyView(goodsId, 1, BackgroundOption.DIAMOND);
                return;
            }


            string fid = _params.GetString("fid");

            LockPrisonerFigureReq req = new LockPrisonerFigureReq()
            {
                prisonerUid = prisonerUid,
                fid = fid
            };
            HandleProcess((short)MsgId.ID_LOCK_PRISONER_FIGURE, req.ToArray(),
                delegate (byte[] pbByteArray)
                {

                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        LogUtils.D("retcode: " + resp.code);
                        CloseCurrent();
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
        }

        /// <summary>
        /// Returns true only for the four states KILL_WAIT, ESCAPE_WAIT, COULD_KILL and POISONING.
        /// Every other state counts as not captured.
        /// </summary>
        private bool BeCaptured(Prisoner.PrisonerState prisonerState)
        {
            return prisonerState == Prisoner.PrisonerState.PRISONER_STATE_KILL_WAIT
                || prisonerState == Prisoner.PrisonerState.PRISONER_STATE_ESCAPE_WAIT
                || prisonerState == Prisoner.PrisonerState.PRISONER_STATE_COULD_KILL
                || prisonerState == Prisoner.PrisonerState.PRISONER_STATE_POISONING;
        }

    }
}
