/*
 * Requests the lords imprisoned by the user whose "uid" comes in the view parameters, and lists
 * each with union tag, name and reward. The row renderer is registered in BeforeData and reads
 * _lordInfoList. That list is set only by a successful response with a non-null list, just before
 * SetPrisoners sets the row count.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using nornera;
using data;
using nornera.proto;
using UnityEngine;

namespace UI.world
{
    public class PrisonerInfoView : BaseView<UIPrisonerInfo>
    {
        private List<nornera.proto.ImprisonedLordInfo> _lordInfoList;
        private int _targetUid;

        public PrisonerInfoView()
        {
        }

        protected override UIPrisonerInfo InitUI()
        {
            return UIPrisonerInfo.CreateInstance();
        }

        protected override void BeforeData()
        {
            _targetUid = ViewParam.GetInt("uid");
            UIUitls.SetList(this.UI.prisonerList, RenderLordListItem);
            // Hidden until the response shows no prisoners or the request fails.
            this.UI.noPrisonerTxt.visible = false;
        }

        protected override void SetData()
        {
            nornera.proto.GetImprisonedLordReq req = new nornera.proto.GetImprisonedLordReq();
            req.targetUid = _targetUid;
            HandleProcess((short)MsgId.ID_GET_IMPRISONED_LORD, req.ToArray(), (byte[] pbByteArray) => {
                nornera.proto.GetImprisonedLordResp resp = ProtoUtils.ParseFrom<nornera.proto.GetImprisonedLordResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS) {
                    // A null lords list leaves the list and page unchanged.
                    if (resp.lords != null) {
                        _lordInfoList = resp.lords;
                        SetPrisoners();
                    }
                } else {
                    ReportNetError(resp.code);
                    this.UI.noPrisonerTxt.visible = true;
                }
            });
        }

        void SetPrisoners()
        {
            // At least ten rows are shown. Example: 3 lords give 10 rows, and rows 3 to 9 get only
            // their stripe.
            this.UI.prisonerList.numItems = Mathf.Max(10, _lordInfoList.Count);
            if (_lordInfoList.Count > 0) {
                this.UI.typeControl.selectedPage = "prisoners";
            } else {
                this.UI.typeControl.selectedPage = "none";
                this.UI.noPrisonerTxt.visible = true;
            }
        }

        private void RenderLordListItem(int index, GObject obj)
        {
            UINameItem item = (UINameItem)obj;
            // Rows alternate between the two line pages by index parity.
            item.lineState.selectedPage = (index % 2 == 0 ? "odd" : "even");
            // Only rows backed by a lord get a title and reward value.
            if (index < _lordInfoList.Count) {
                nornera.proto.ImprisonedLordInfo prisonerInfo = _lordInfoList [index];
                item.title = GameUtils.FormatTagAndName(prisonerInfo.unionTag, prisonerInfo.name);
                UIUitls.Set(item.valueLabel, prisonerInfo.reward);
            }
        }
    }
}
