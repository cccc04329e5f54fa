/*
 * Edits one block of text chosen by the "type" view parameter: the union intro, the union
 * announcement or the kingdom announcement. Intro and announcement are prefilled from union data
 * and saved with their own edit commands. The kingdom announcement is fetched from the server in
 * SetData and can be opened read-only. It is sent only when changed, when CheckKingPrivilege(true)
 * passes and when the inProtected flag is set.
 */
using System;
using System.Linq;
using config;
using nornera.proto;
using System.Text;

namespace UI.union
{
    public class ChangeWordsView : BaseView<UIChangeWords>
    {
        /// <summary>
        /// Mode string from the "type" parameter; it also selects the titleControl page.
        /// </summary>
        string _type;
        bool _inProtected;
        bool _onlyCheckAnnounce;
        /// <summary>
        /// Last kingdom announcement from the server, compared with the trimmed input to skip
        /// sending unchanged text.
        /// </summary>
        string _kingdomAnnounce;

        protected override UIChangeWords InitUI()
        {
            return UIChangeWords.CreateInstance();
        }

        protected override void Handle()
        {
            UI.changeButton.onClick.Set(() =>
            {
                Params changeWordsParams = new Params();
                if (_type.Equals("intro"))
                {
                    changeWordsParams["intro"] = UI.textInput.text;
                    SendCommand(CommandType.EDIT_UNION_INTRO, changeWordsParams);
                }
                else if (_type.Equals("announcement"))
                {
                    changeWordsParams["announcement"] = UI.textInput.text;
                    SendCommand(CommandType.EDIT_UNION_ANNOUNCEMENT, changeWordsParams);
                }
                else if (_type.Equals("kingdomAnnounce"))
                {
                    // A read-only view or unchanged text simply closes; only the input side is
                    // trimmed before the comparison.
                    if (_onlyCheckAnnounce || UI.textInput.text.Trim().Equals(_kingdomAnnounce))
                    {
                        UIManager.CloseCurrent();
                    }
                    else if (WorldCommon.Inst.CheckKingPrivilege(true))
                    {
                        // Without the inProtected flag a tip is shown and nothing is sent.
                        if (!_inProtected)
                        {
                            Tips(MessageKey.Temple_notProtected, GameTips.TIPSICON.ALERT);
                            return;
                        }
                        changeWordsParams["announcement"] = UI.textInput.text;
                        SendCommand(CommandType.KINGDOM_ANNOUNCE, changeWordsParams);
                    }
                }
            });

            UI.textInput.onChanged.Set(() =>
            {
                var count = UI.textInput.maxLength - UI.textInput.text.Length;
                UIUitls.Set(UI.textLeftLabel, LocaleText(LocaleKey.Common_leftChar, count));
            });

            UI.cacelButton.onClick.Set(() =>
            {
                UIManager.CloseCurrent();
            });
        }

        protected override void BeforeData()
        {
            _type = ViewParam.GetString("type");
            UI.titleControl.SetSelectedPage(_type);
            if (_type.Equals("intro"))
            {
                UI.textInput.text = data.Data.Inst.Union.intro;
                UI.textInput.maxLength = Config.Inst.Constants.MaxUnionIntroLength;
            }
            else if (_type.Equals("announcement"))
            {
                UI.textInput.text = data.Data.Inst.Union.announcement;
                UI.textInput.maxLength = Config.Inst.Constants.MaxUnionAnnouncementLength;
            }
            else if (_type.Equals("kingdomAnnounce"))
            {
                _inProtected = ViewParam.GetBool("inProtected");
                _onlyCheckAnnounce = ViewParam.GetBool("onlyCheck");
                UI.textInput.maxLength = Config.Inst.Constants.MaxKingdomAnnouncementLength;
                // Editable only when the view is not read-only and CheckKingPrivilege(false)
                // passes.
                UI.textInput.editable = !_onlyCheckAnnounce && WorldCommon.Inst.CheckKingPrivilege(false);
            }
            // In kingdom mode this counts whatever text is present now; the reply handler in
            // SetData recounts once the announcement arrives.
            UIUitls.Set(UI.textLeftLabel, LocaleText(LocaleKey.Common_leftChar, UI.textInput.maxLength - UI.textInput.text.Length));
        }

        protected override void SetData()
        {
            if (_type.Equals("kingdomAnnounce"))
            {
                // Requests the announcement for the kingdom passed in; on success it fills both
                // the input and _kingdomAnnounce, otherwise the error code is reported.
                string kingdom = ViewParam.GetString("kingdom");
                nornera.proto.GetKingdomAnnounceReq req = new nornera.proto.GetKingdomAnnounceReq()
                {
                    kingdom = kingdom
                };

                manager.NetMsgHandlerFunc handlerWar = pbByteArray =>
                {
                    var resp = ProtoUtils.ParseFrom<nornera.proto.GetKingdomAnnounceResp>(pbByteArray);
                    if (resp.code == 0)
                    {
                        _kingdomAnnounce = resp.announcement;
                        UI.textInput.text = resp.announcement;
                        UIUitls.Set(UI.textLeftLabel, LocaleText(LocaleKey.Common_leftChar, UI.textInput.maxLength - UI.textInput.text.Length));
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                };
                HandleProcess((short)MsgId.ID_GET_KINGDOM_ANNOUNCE, ProtoUtils.ToArray(req), handlerWar);
            }
        }
    }
}
