/*
 * Runs Facebook sign-in in one of two modes, "bind" or "login", chosen by the "operation" view
 * parameter. The button adds a loading mask and starts a Facebook login with public_profile. On
 * success a Graph "me?fields=name" request fetches the name, and its callback sends either a
 * binding request or a passport request to the server. Both modes store the returned
 * bindingPassport in PlayerPrefs and drop "uid". Bind then closes this window and refreshes
 * AccountInfoView, while login closes everything and reloads. Each failure path removes the mask
 * and shows "cancel" or "login fail".
 */
using System.Collections.Generic;
using data;
using FairyGUI;
using LitJson;
using manager;
using nornera.proto;
using UnityEngine;
namespace UI.set
{
    /// 切换账号
    public class AccountConfirmView : BaseView<UIAccountConfirm>
    {

        public AccountConfirmView()
        {
        }

        protected override UIAccountConfirm InitUI()
        {
            return UIAccountConfirm.CreateInstance();
        }

        protected override void SetData()
        {
            // The operation string selects the controller page, and Handle reads that page back to
            // pick the login callback.
            string operationType = ViewParam.GetString("operation");
            UI.operationType.selectedPage = operationType;
            (UI.playerIcon as UIPlayerIcon).InitSelf();
            UIUitls.Set(UI.gameId, Data.Inst.User.uid.ToString());
        }

        private void _FBBindingNameCallBack(Facebook.Unity.IGraphResult result)
        {
            // Last step of binding: sends the Facebook user id and name so the server links them
            // to the current game account.
            if (Facebook.Unity.FB.IsLoggedIn)
            {
                // AccessToken class will have session details
                var aToken = Facebook.Unity.AccessToken.CurrentAccessToken.UserId;

                var dict = result.ResultDictionary;

                var name = string.Empty;
                Facebook.Unity.Utilities.TryGetValue<string>(dict, "name", out name);
                BindingAccountReq req = new BindingAccountReq
                {
                    bindingType = nornera.proto.BindingType.FACEBOOK,
                    bindingAccount = aToken,
                    bindingAccountName = name
                };
                HandleProcess((short)MsgId.ID_BINDING_ACCOUNT, req.ToArray(), (bytes) =>
                {
                    // Removes the mask added on the button press; it stays up through the Facebook
                    // login, the Graph call and this server round trip.
                    UIManager.Inst.EndRequest();
                    var resp = bytes.ParseFrom<GetBindingPassportResp>();
                    if ((int)resp.code == 0)
                    {
                        UIManager.Inst.CloseCurrent();
                        UIManager.Inst.ReportNetSuccess(MsgId.ID_BINDING_ACCOUNT);
                        // Replaces the stored uid with the passport; AccountInfoView reads
                        // bindingPassport to choose its layout.
                        PlayerPrefs.DeleteKey("uid");
                        PlayerPrefs.SetString("bindingPassport", resp.bindingPassport);
                        // Relies on AccountInfoView, which opens this window, being the current
                        // view again once this one closes.
                        UIManager.Inst.GetCurrentView<AccountInfoView>().Refresh();
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
            else
            {
                // Failure path: the mask is removed, the error is logged and the tip tells cancel
                // apart from other failures.
                UIManager.Inst.EndRequest();
                LogUtils.E(result.Error);
                if (result.Cancelled)
                {
                    UIManager.Inst.PlainTips("cancel", GameTips.TIPSICON.NORMAL);
                }
                else
                {
                    UIManager.Inst.PlainTips("login fail", GameTips.TIPSICON.NORMAL);
                }
            }
        }

        private void _FBLoginNameCallBack(Facebook.Unity.IGraphResult result)
        {
            // Last step of login: asks the server for a passport tied to this Facebook account
            // instead of binding it to the current one.
            if (Facebook.Unity.FB.IsLoggedIn)
            {
                // AccessToken class will have session details
                var aToken = Facebook.Unity.AccessToken.CurrentAccessToken.UserId;

                var dict = result.ResultDictionary;

                var name = string.Empty;
                Facebook.Unity.Utilities.TryGetValue<string>(dict, "name", out name);
                GetBindingPassportReq req = new GetBindingPassportReq
                {
                    bindingType = nornera.proto.BindingType.FACEBOOK,
                    bindingAccountName = name,
                    bindingAccount = aToken
                };

                HandleProcess((short)MsgId.ID_GET_BINDING_PASSPORT, req.ToArray(), (bytes) =>
                {
                    UIManager.Inst.EndRequest();
                    var resp = bytes.ParseFrom<GetBindingPassportResp>();
                    if ((int)resp.code == 0)
                    {
                        PlayerPrefs.DeleteKey("uid");
                        PlayerPrefs.SetString("bindingPassport", resp.bindingPassport);
                        // createUser marks a newly made account, which is reported to analytics as
                        // a new game.
                        if (resp.createUser)
                        {
                            AnalyticsService.Inst.AF_setCustomerLog(AF_CUSTOMER_EVENT.NewGame, null);
                        }
                        // Closes every view and restarts loading so the game comes back up under
                        // the passport's account.
                        UIManager.CloseAll();
                        UICommon.Inst.GotoLoading();
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
            else
            {
                UIManager.Inst.EndRequest();
                LogUtils.E(result.Error);
                if (result.Cancelled)
                {
                    UIManager.Inst.PlainTips("cancel", GameTips.TIPSICON.NORMAL);
                }
                else
                {
                    UIManager.Inst.PlainTips("login fail", GameTips.TIPSICON.NORMAL);
                }
            }
        }

        private void _FBLoginCallBack(Facebook.Unity.ILoginResult result)
        {
            // Only a completed Facebook login goes on to the name request.
            if (Facebook.Unity.FB.IsLoggedIn)
            {
                _loginSuccess();
            }
            else
            {
                UIManager.Inst.EndRequest();
                LogUtils.E(result.Error);
                if (result.Cancelled)
                {
                    UIManager.Inst.PlainTips("cancel", GameTips.TIPSICON.NORMAL);
                }
                else
                {
                    UIManager.Inst.PlainTips("login fail", GameTips.TIPSICON.NORMAL);
                }
            }
        }

        private void _FBBindingCallBack(Facebook.Unity.ILoginResult result)
        {
            if (Facebook.Unity.FB.IsLoggedIn)
            {
                _bindSuccess();
            }
            else
            {
                UIManager.Inst.EndRequest();
                LogUtils.E(result.Error);
                if (result.Cancelled)
                {
                    UIManager.Inst.PlainTips("cancel", GameTips.TIPSICON.NORMAL);
                }
                else
                {
                    UIManager.Inst.PlainTips("login fail", GameTips.TIPSICON.NORMAL);
                }
            }
        }

        private void _bindSuccess()
        {
            // The name callback makes the server call, so binding finishes asynchronously after
            // this returns.
            Facebook.Unity.FB.API("me?fields=name", Facebook.Unity.HttpMethod.GET, _FBBindingNameCallBack);
        }

        private void _loginSuccess()
        {
            Facebook.Unity.FB.API("me?fields=name", Facebook.Unity.HttpMethod.GET, _FBLoginNameCallBack);
        }

        protected override void Handle()
        {
            UI.operateButton.onClick.Set(() =>
            {
                // Without an initialized SDK nothing starts and no mask is added.
                if (!Facebook.Unity.FB.IsInitialized)
                {
                    GameTips.PlainTips("Facebook Initialized Fail.", GameTips.TIPSICON.NORMAL, string.Empty, 0);
                    return;
                }

                // Every callback path must call EndRequest to remove this mask.
                UIManager.Inst.AddRequestMaskLoading();
                List<string> permissionList = new List<string>();
                permissionList.Add("public_profile");
                var readPermissions = permissionList;
                if (UI.operationType.selectedPage.Equals("bind"))
                {
                    Facebook.Unity.FB.LogInWithReadPermissions(readPermissions, _FBBindingCallBack);
                }
                else
                {
                    Facebook.Unity.FB.LogInWithReadPermissions(readPermissions, _FBLoginCallBack);
                }
            });
        }
    }

}
