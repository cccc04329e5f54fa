/*
 * Loads and shows a report that another player shared, identified by groupId and shareUid from the
 * view parameters. The request is sent only when both ids are positive.
 */
using nornera.proto;
using UnityEngine;
using FairyGUI;
using manager;

namespace UI.mail
{
    public class ShareReportView : BaseView<UIShareReport>
    {
        private int _shareUid;
        private int _groupId;
        protected override UIShareReport InitUI()
        {
            return UIShareReport.CreateInstance();
        }

        protected override void Handle()
        {

        }

        protected override void SetData()
        {
            _groupId = ViewParam.GetInt("groupId");
            _shareUid = ViewParam.GetInt("shareUid");
            if (_shareUid > 0 && _groupId > 0)
            {
                var req = new GetShareReportReq
                {
                    shareUid = _shareUid,
                    groupId = _groupId,
                };
                HandleProcess((short)MsgId.ID_GET_SHARE_REPORT, ProtoUtils.ToArray(req), pbByteArray =>
                {
                    var resp = ProtoUtils.ParseFrom<GetShareReportResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        // A reply with a battle report shows the attack page. Otherwise a scout
                        // report shows the scout page, and with neither, no page is chosen.
                        if (resp.battleReport != null)
                        {
                            UI.type.SetSelectedPage("attack");
                            UI.battleContent.InitShareData(resp.battleReport, _shareUid, _groupId,resp.time);
                        }
                        else if (resp.scoutReport != null)
                        {
                            UI.type.SetSelectedPage("scout");
                            UI.scoutContent.InitShareData(resp.scoutReport,resp.time);
                        }
                    }
                    else if (resp.code == RetCode.FAIL)
                    {
                        UI.type.SetSelectedPage("delete");
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }

        }
    }
}
