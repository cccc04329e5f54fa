/*
 * Lets a union edit its name and tag. Each field is checked when it loses focus. Unchanged text is
 * left alone. Otherwise empty, length and legality checks run locally, then a CheckExistReq asks
 * the server whether the text is taken, and the answer is stored in that field's Info and shown on
 * its input box. The change button reads both Info values and sends EDIT_UNION_INFO, with an
 * unchanged field sent as an empty string.
 */
using FairyGUI;
using nornera.proto;
using System.Linq;
using UI.components;

namespace UI.union
{
    public class ChangeNameTagView : BaseView<UIChangeTag>
    {
        UIInputBox nameInput;
        UIInputBox tagInput;
        /// <summary>
        /// Check state for one field: readable is false only while an existence check waits for a
        /// successful reply, and valid turns true only when the server reports the text is free.
        /// </summary>
        struct Info
        {
            public bool readable;
            public bool valid;
            public Info(bool readable, bool valid)
            {
                this.readable = readable;
                this.valid = valid;
            }
        }
        Info nameInfo;
        Info tagInfo;

        protected override UIChangeTag InitUI()
        {
            return UIChangeTag.CreateInstance();
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        protected override void BeforeData()
        {
            // Both fields start readable but not valid, which is also the state an unchanged field
            // keeps.
            nameInfo = new Info(true, false);
            tagInfo = new Info(true, false);

            nameInput = UI.nameInputBox as UIInputBox;
            tagInput = UI.tagInputBox as UIInputBox;
        }

        protected override void Handle()
        {
            UI.nameInput.onFocusIn.Set(() =>
            {
                // Focusing a field drops its earlier check result and resets the box display, so
                // an edited value must pass the check again on focus out.
                nameInfo.valid = false;
                if (nameInput != null)
                {
                    nameInput.InitState();
                }
            });

            UI.tagInput.onFocusIn.Set(() =>
            {
                tagInfo.valid = false;
                if (tagInput != null)
                {
                    tagInput.InitState();
                }
            });

            UI.nameInput.onFocusOut.Set(() =>
            {
                CheckForNameInput(nameInput, UI.nameInput);
            });
            
            UI.tagInput.onFocusOut.Set(() =>
            {
                CheckForTagInput(tagInput, UI.tagInput);
            });

            UI.changeButton.onClick.Set(() =>
            {
                // Leaving both fields as they are shows a tip instead of sending.
                if (UI.nameInput.text == data.Data.Inst.Union.name
                   && UI.tagInput.text == data.Data.Inst.Union.tag)
                {
                    Tips(MessageKey.Union_changeNameTag, GameTips.TIPSICON.ALERT);
                }
                else if (nameInfo.readable && !nameInfo.valid && tagInfo.readable && !tagInfo.valid)
                {
                    return;
                }
                else
                {
                    // An unchanged field is sent as an empty string; for example, a new name with
                    // the old tag sends an empty unionTag.
                    var changeName = UI.nameInput.text == data.Data.Inst.Union.name ? string.Empty : UI.nameInput.text;
                    var changeTag = UI.tagInput.text == data.Data.Inst.Union.tag ? string.Empty : UI.tagInput.text;
                    Params changeNameTagParams = new Params();
                    changeNameTagParams.Add("unionName", changeName);
                    changeNameTagParams.Add("unionTag", changeTag);
                    SendCommand(CommandType.EDIT_UNION_INFO, changeNameTagParams);
                }
            });

            UI.nameInput.onChanged.Set(() =>
            {
                // Remaining characters, for example maxLength 20 with 12 typed shows 8.
                var count = UI.nameInput.maxLength - UI.nameInput.text.Length;
                UIUitls.Set(UI.nameLeftLabel, LocaleText(LocaleKey.Common_leftChar, count));
            });
            
            UI.tagInput.onChanged.Set(() =>
            {
                var count = UI.tagInput.maxLength - UI.tagInput.text.Length;
                UIUitls.Set(UI.tagLeftLabel, LocaleText(LocaleKey.Common_leftChar, count));
            });
        }

        public void CheckForNameInput(UIInputBox box, GTextInput input)
        {
            if (box != null)
            {
                string text = input.text;
                // An unchanged name needs no check and leaves nameInfo as it is.
                if (text == data.Data.Inst.Union.name)
                {
                    return;
                }
                // 参数为空判断
                if (string.IsNullOrEmpty(text))
                {
                    box.ShowWrong(Locale.Text(LocaleKey.ChangeName_inputEmpty));
                    return;
                }
                //参数合法判断
                if (text.Length < config.Config.Inst.Constants.MinUnionTagLength)
                {
                    // The minimum compared here is Constants.MinUnionTagLength, which is also
                    // shown in the message.
                    box.ShowWrong(GameUtils.FormatStr(Locale.Text(LocaleKey.ChangeName_inputMin), config.Config.Inst.Constants.MinUnionTagLength));
                    return;
                }

                // Only text that passes IsLegal goes on to the server check.
                if (!GameUtils.IsLegal(input, box))
                    return;

                // readable stays false until a reply with code 0 arrives; a failing code only
                // reports the error and leaves it false.
                nameInfo.readable = false;
                nornera.proto.CheckExistReq checkExistReq = new nornera.proto.CheckExistReq();
                checkExistReq.unionName = text;
                manager.NetMsgHandlerFunc handler = (byte[] pbByteArray) =>
                {
                    var response = ProtoUtils.ParseFrom<nornera.proto.CheckExistResp>(pbByteArray);
                    if (response.code == 0)
                    {
                        nameInfo.readable = true;
                        // A taken name shows the exist message and leaves valid false; a free name
                        // sets valid and shows the right state.
                        if (response.exist)
                        {
                            box.ShowWrong(Locale.Text(LocaleKey.ChangeName_exist));
                        }
                        else
                        {
                            nameInfo.valid = true;
                            box.ShowRight();
                        }
                    }
                    else
                    {
                        ReportNetError(response.code);
                    }
                };
                // Sent under ID_CHECK_EXIST, and the handler runs on the reply.
                HandleProcess((short)MsgId.ID_CHECK_EXIST, ProtoUtils.ToArray(checkExistReq), handler);
            }
        }

        public void CheckForTagInput(UIInputBox box, GTextInput input)
        {
            if (box != null)
            {
                string text = input.text;
                if (text == data.Data.Inst.Union.tag)
                {
                    return;
                }

                // 参数为空判断
                if (string.IsNullOrEmpty(text))
                {
                    box.ShowWrong(Locale.Text(LocaleKey.ChangeName_inputEmpty));
                    return;
                }
                //参数合法判断
                if (text.Length != config.Config.Inst.Constants.MinUnionTagLength)
                {
                    // Unlike the name, a tag must be exactly MinUnionTagLength characters, so with
                    // a value of 3 both 2 and 4 characters fail.
                    box.ShowWrong(Locale.Text(LocaleKey.ChangeTag_inputTag, config.Config.Inst.Constants.MinUnionTagLength));
                    return;
                }

                if (!GameUtils.IsLegal(input, box))
                    return;

                // Same request and reply handling as the name check, but it sends unionTag and
                // updates tagInfo.
                tagInfo.readable = false;
                nornera.proto.CheckExistReq checkExistReq = new nornera.proto.CheckExistReq();
                checkExistReq.unionTag = text;
                manager.NetMsgHandlerFunc handler = (byte[] pbByteArray) =>
                {
                    var response = ProtoUtils.ParseFrom<nornera.proto.CheckExistResp>(pbByteArray);
                    if (response.code == 0)
                    {
                        tagInfo.readable = true;
                        if (response.exist)
                        {
                            box.ShowWrong(Locale.Text(LocaleKey.ChangeName_exist));
                        }
                        else
                        {
                            tagInfo.valid = true;
                            box.ShowRight();
                        }
                    }
                    else
                    {
                        ReportNetError(response.code);
                    }

                };
                HandleProcess((short)MsgId.ID_CHECK_EXIST, ProtoUtils.ToArray(checkExistReq), handler);
            }
        }

        protected override void SetData()
        {
            UIUitls.Set(UI.nameInput, data.Data.Inst.Union.name);
            UIUitls.Set(UI.tagInput, data.Data.Inst.Union.tag);

            // Limits come from MaxUnionNameLength and MaxUnionTagLength, and each counter is
            // refreshed right after so it matches the prefilled text.
            UI.nameInput.maxLength = config.Config.Inst.Constants.MaxUnionNameLength;
            UIUitls.Set(UI.nameLeftLabel, LocaleText(LocaleKey.Common_leftChar, UI.nameInput.maxLength - UI.nameInput.text.Length));
            UI.tagInput.maxLength = config.Config.Inst.Constants.MaxUnionTagLength;
            UIUitls.Set(UI.tagLeftLabel, LocaleText(LocaleKey.Common_leftChar, UI.tagInput.maxLength - UI.tagInput.text.Length));

            GTextField gTextField = UI.changeButton.GetChild("title").asTextField;
            // A positive EditUnionNameAndTagDiamond is shown as the button's cost; zero or less
            // shows the free label.
            if (config.Config.Inst.Constants.EditUnionNameAndTagDiamond > 0)
            {
                UIUitls.Set(gTextField, config.Config.Inst.Constants.EditUnionNameAndTagDiamond);
            }
            else
            {
                UIUitls.Set(gTextField, LocaleText(LocaleKey.Common_free));
            }
        }
    }
}
