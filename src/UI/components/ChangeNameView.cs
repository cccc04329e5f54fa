/*
 * Lets the player enter a new name, checks it when the input loses focus and sends it on confirm.
 * Focusing the field clears the valid flag. Leaving it runs a minimum-length check, the
 * sensitive-word filter and, when the check parameter is set, a server request asking whether the
 * name exists; the reply sets valid. Confirm sends only while valid is set. It writes the new name
 * into the caller's sendParams and sends the command type given in the view parameters.
 */
using config;
using nornera.proto;
using System.Text.RegularExpressions;
using manager;
using FairyGUI;

namespace UI.components
{
    public class ChangeNameView: BaseView<UIChangeName>
    {
        /// <summary>
        /// Set only after every focus-out check passes; confirm refuses to send while it is false.
        /// </summary>
        private bool valid = false;
        private UIInputBox box;
        private int minLength;
        private int maxLength;
        private bool check;
        private string name;
        private CommandType type;
        private Params sendParams;

        protected override UIChangeName InitUI()
        {
            return UIChangeName.CreateInstance();
        }

        protected override void BeforeData()
        {
            box = this.UI.inputBox;
            check = ViewParam.GetBool("check");
            name = ViewParam.GetString("name");
            type = (CommandType)ViewParam.GetInt("type");
            minLength = ViewParam.GetInt("minLength");
            maxLength = ViewParam.GetInt("maxLength");
            sendParams = ViewParam.GetObject("sendParams") as Params;
            // The input field enforces the maximum length itself, so only the minimum is checked
            // in code.
            UI.newNameTxt.maxLength = maxLength;
        }

        protected override void SetData()
        {
            _initData();
        }

        private void _initData()
        {
            UIUitls.Set(this.UI.nameNowTxt, name);
        }

        protected override void Handle()
        {
            this.UI.newNameTxt.onFocusIn.Set(delegate
             {
                 valid=false;
                box.InitState();
            });
            this.UI.newNameTxt.onFocusOut.Set(delegate {
                 // Leaving the field with the name unchanged skips validation and leaves valid as
                 // it was.
                 if(name == UI.newNameTxt.text){
                     return;
                 }
                 if(UI.newNameTxt.text.Length < minLength)
                 {
                     box.ShowWrong(LocaleText(LocaleKey.ChangeName_inputMin, minLength));
                     return;
                 }
                if (!GameUtils.IsLegal(this.UI.newNameTxt, box))
                {//过滤敏感词
                    return;
                }
                if (check)
                {
                    CheckExistReq request = new CheckExistReq();
                    request.userName = this.UI.newNameTxt.text;
                    // The reply arrives later, so valid stays false until it reports the name as
                    // free, and a confirm before then does nothing.
                    HandleProcess(MsgId.ID_CHECK_EXIST, ProtoUtils.ToArray(request), (pbByteArray) => {
                        CheckExistResp response = ProtoUtils.ParseFrom<CheckExistResp>(pbByteArray);
                        if (response.code == RetCode.SUCCESS)
                        {
                            if (response.exist)
                            {
                                box.ShowWrong(LocaleText(LocaleKey.ChangeName_exist));
                            }
                            else
                            {
                                valid = true;
                                box.ShowRight();
                            }
                        }
                        else
                        {
                            ReportNetError(response.code);
                        }
                    }
                    );
                }
                else
                {
                    valid = true;
                    box.ShowRight();
                }
            });

            this.UI.confirmButton.onClick.Add(delegate {
                if (string.IsNullOrEmpty(UI.newNameTxt.text)){
                    box.ShowWrong(LocaleText(LocaleKey.ChangeName_inputEmpty));
                    return;
                }
                // An unchanged name shows a tip instead of being sent.
                if(name == UI.newNameTxt.text){
                    Tips(MessageKey.Union_changeNameTag, GameTips.TIPSICON.ALERT);
                    return;
                }
                if(!valid)
                {
                    return;
                }
                // When the caller passed no sendParams, no command is sent.
                if (sendParams != null)
                {
                    sendParams["name"] = this.UI.newNameTxt.text;
                    SendCommand(type, sendParams);
                }
            });

        }

        /// <summary>
        /// Returns true when the string contains at least one character in the CJK range U+4E00 to
        /// U+9FA5.
        /// </summary>
        private bool isContainChinese(string str)
        {
            if (Regex.IsMatch(str, @"[\u4e00-\u9fa5]+"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
