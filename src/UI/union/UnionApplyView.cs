/*
 * Lists pending requests to join the union, taken from Data.Inst.UnionApplys. Each row needs the
 * applicant's UserInfo, which is kept in a local cache. SetData asks the server, in one
 * LOAD_USERS_INFO request, for every applicant not yet cached. It draws the list at once and draws
 * it again when the response adds the missing users. Rows are rendered by index straight from
 * Data.Inst.UnionApplys, so the row count and the row data come from the same list.
 */
using config;
using data;
using FairyGUI;
using manager;
using nornera.proto;
using System.Collections.Generic;
using UI.shop;

namespace UI.union {
    public class UnionApplyView : BaseView<UIUnionApply> {
        private List<UserInfo> _applyUserInfos;

        public UnionApplyView()
            : base() {
        }

        protected override UIUnionApply InitUI() {
            return UIUnionApply.CreateInstance();
        }

        protected override void BeforeData() {
            // Each BeforeData call empties the cache, so the next SetData requests every applicant
            // again.
            _applyUserInfos = new List<UserInfo>();

            UIUitls.SetList(UI.applyList, RenderApplyListItem, (context) => { }, false);
        }

        protected override void SetData() {
            int applyCount = Data.Inst.UnionApplys.Count;
            if (applyCount > 0) {
                LoadUsersInfoReq req = new LoadUsersInfoReq();
                // Only uncached uids go into the request; when all applicants are cached, no
                // request is sent.
                foreach (UnionApply apply in Data.Inst.UnionApplys) {
                    UserInfo userInfo = FindUserInfo(apply.uid);
                    if (userInfo == null) {
                        req.searchUids.Add(apply.uid);
                    }
                }
                if (req.searchUids.Count > 0) {
                    HandleProcess((short)MsgId.ID_LOAD_USERS_INFO,
                                    req.ToArray(),
                                    (pbByteArray) => {
                                        LoadUsersInfoResp resp = ProtoUtils.ParseFrom<LoadUsersInfoResp>(pbByteArray);
                                        if (resp.code == RetCode.SUCCESS) {
                                            if (resp.userInfos != null && resp.userInfos.Count > 0) {
                                                foreach (UserInfo user in resp.userInfos) {
                                                    _applyUserInfos.Add(user);
                                                }
                                                // The list is redrawn only after new users arrive;
                                                // an empty successful reply leaves the first drawing
                                                // as it is.
                                                SetUnionApplys();
                                            }
                                        }
                                        else {
                                            ReportNetError(resp.code);
                                        }
                                    });
                }
            }
            // This runs before any reply, so rows for applicants still being loaded are drawn with
            // a null UserInfo.
            SetUnionApplys();
        }

        private void SetUnionApplys() {
            int applyCount = Data.Inst.UnionApplys.Count;

            UI.applyList.numItems = applyCount;

            UIUitls.Set(UI.applyCountLabel, applyCount);
            // The empty-state component is visible only when there are no applications.
            UI.emptyCom.visible = applyCount == 0;
        }

        private void RenderApplyListItem(int index, GObject obj) {
            UIApplyItem item = (UIApplyItem)obj;

            UnionApply apply = Data.Inst.UnionApplys[index];
            int id = apply.id;
            // This is null when the applicant's info has not been loaded yet, and InitWithApply
            // receives it as it is.
            UserInfo userInfo = FindUserInfo(apply.uid);
            item.InitWithApply(id, userInfo);
        }

        private UserInfo FindUserInfo(int uid) {
            foreach (UserInfo user in _applyUserInfos) {
                if (user.uid == uid) {
                    return user;
                }
            }
            return null;
        }

        protected override DataType[] DataInterests() {
            return new DataType[] { DataType.UNION_APPLYS };
        }

        public override BackgroundOption Background() {
            return BackgroundOption.DIAMOND;
        }
    }
}
