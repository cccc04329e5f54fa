/*
 * Shows the player's account and Facebook link state and routes to the bind, login and logout
 * actions. SetData picks controller pages and arranges the Facebook button groups based on a
 * stored bindingPassport and the user's bindingType. The bind and login buttons open
 * AccountConfirmView with the matching operation, which calls Refresh after a successful bind.
 * Logout clears stored credentials and restarts loading.
 */
using data;
using manager;
using nornera.proto;
using UnityEngine;

namespace UI.set
{
    /// 账号信息
    public class AccountInfoView : BaseView<UIAccountInfo>
    {
        public AccountInfoView()
        {
        }

        protected override UIAccountInfo InitUI()
        {
            return UIAccountInfo.CreateInstance();
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[]
            {
                DataType.USER
            };
        }

        protected override void SetData()
        {
            (UI.playerIcon as UIPlayerIcon).InitSelf();
            UIUitls.Set(UI.gameId, data.Data.Inst.User.uid.ToString());
            var passport = PlayerPrefs.GetString("bindingPassport");
            // A stored passport means the player signed in through Facebook, so the login page and
            // the Facebook name are shown.
            if (!string.IsNullOrEmpty(passport))
            {
                UI.login.selectedPage = "true";
                UI.binding.selectedPage = "false";

                UIUitls.Set(UI.facebookId, data.Data.Inst.User.bindingAccountName);
                UI.idPosGraph.height = 22f;
            }
            else
            {
                UI.login.selectedPage = "false";
                if (data.Data.Inst.User.bindingType == User.BindingType.FACEBOOK)
                {
                    UI.binding.selectedPage = "true";

                    UI.idPosGraph.height = 22f;
                    UI.fbBindGp.visible = false;
                    UI.fbLoginGp.visible = Facebook.Unity.FB.IsInitialized;
                    // Centers the login group over the logout button; e.g. logout at x 100 with
                    // width 200 and a group width of 300 gives x = 100 - 50 = 50.
                    UI.fbLoginGp.x = UI.logoutButton.x - (UI.fbLoginGp.width - UI.logoutButton.width) / 2;
                }
                else
                {
                    UI.binding.selectedPage = "false";

                    UI.idPosGraph.height = 48f;
                    UI.fbBindGp.visible = Facebook.Unity.FB.IsInitialized;
                    UI.fbLoginGp.visible = Facebook.Unity.FB.IsInitialized;
                    // With both groups visible, the login group sits 80 pixels to the right of the
                    // bind group.
                    UI.fbLoginGp.x = UI.fbBindGp.x + UI.fbBindGp.width + 80f;
                }
            }

            // Recomputes bounds after the size, visibility and position changes above.
            UI.EnsureBoundsCorrect();
        }

        public void Refresh()
        {
            SetData();
        }

        protected override void Handle()
        {
            var model = UI.fbBindButton;
            var param = new Params();
            param.Add("operation", "bind");
            RegisterOpenWindow<AccountConfirmView>(model, param, CloseOption.NONE);
            var loginModel = UI.fbLoginButton;
            var loginParam = new Params();
            loginParam.Add("operation", "login");
            RegisterOpenWindow<AccountConfirmView>(loginModel, loginParam, CloseOption.NONE);
            UI.logoutButton.onClick.Set(() =>
            {
                var logoutContent = LocaleText(LocaleKey.Facebook_logout);
                UIManager.Inst.PlainConfirm(logoutContent, () =>
                {
                    Facebook.Unity.FB.LogOut();
                    // Removes both stored credentials so the next loading has neither uid nor
                    // passport.
                    PlayerPrefs.DeleteKey("uid");
                    PlayerPrefs.DeleteKey("bindingPassport");
                    UIManager.CloseAll();
                    UICommon.Inst.GotoLoading();
                });
            });
        }
    }

}
