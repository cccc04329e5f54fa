/*
 * Sends the keyword typed in the input as a search request when the search button is pressed. A
 * successful reply replaces the held user list and redraws the list, while a failing code goes to
 * ReportNetError and leaves the old rows in place. Each row is drawn by index from that list and
 * stores the player's uid in its data, and a click reads the uid back to open that player's role
 * info view.
 */
using FairyGUI;
using nornera.proto;
using System.Collections.Generic;

namespace UI.main
{
    /// <summary>
    /// Test window: finds players by name (ID_SEARCH_USER, answered with the found players as a
    /// LoadUsersInfoResp). Each row shows "[TAG]Name Lv.n" and opens that player's profile.
    /// </summary>
    public class SearchUserView : BaseView<UISearchUser>
    {
        /// <summary>
        /// Starts empty, so the list shows no rows and the empty hint until a search succeeds. A
        /// reply replaces this list as a whole and never merges with earlier results.
        /// </summary>
        private List<UserInfo> users = new List<UserInfo>();

        public SearchUserView()
        {
        }

        protected override UISearchUser InitUI()
        {
            return UISearchUser.CreateInstance();
        }

        protected override void BeforeData()
        {
            UIUitls.SetList(UI.userList, RenderUserItem, OnClickUser, false);
        }

        protected override void SetData()
        {
            UI.userList.numItems = users.Count;
            // The hint shows exactly when there are no rows: before the first search, and after a
            // search that found nobody.
            UI.emptyCom.visible = users.Count == 0;
        }

        protected override void Handle()
        {
            UI.searchButton.onClick.Set(() =>
            {
                string name = UI.keywordInput.text;
                // The check runs on the untrimmed text and the trim happens only afterwards. An
                // invalid name sends nothing and gives no feedback here.
                if (!name.IsValidName())
                {
                    return;
                }
                SearchUserReq req = new SearchUserReq();
                req.name = name.Trim();
                HandleProcess((short)MsgId.ID_SEARCH_USER, ProtoUtils.ToArray(req), (byte[] pbByteArray) =>
                {
                    LoadUsersInfoResp resp = ProtoUtils.ParseFrom<LoadUsersInfoResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        // The reply's own list is kept, and RenderUserItem indexes into it, so
                        // SetData must run right after to bring numItems in line with its Count.
                        users = resp.userInfos;
                        SetData();
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            });
        }

        private void RenderUserItem(int index, GObject obj)
        {
            UserInfo user = users[index];
            obj.text = GameUtils.FormatStr("{0} Lv.{1}", GameUtils.FormatTagAndName(user.unionTag, user.userName), user.level);
            // OnClickUser reads this value back with an int cast to pass it on as roleUid.
            obj.data = user.uid;
        }

        private void OnClickUser(EventContext context)
        {
            Params @params = new Params();
            // context.data is the clicked row object, whose data was set in RenderUserItem.
            @params.Add("roleUid", (int)((GObject)context.data).data);
            UIManager.OpenFull<role.RoleInfoView>(@params);
        }
    }
}
