/*
 * Shows a union's profile (name, tag, power, language, badge, members, leader, intro, gift and
 * castle levels) for either the player's own union or another one. BeforeData resolves which union
 * id to show and whether the intro may be edited. SetData then either renders the own union
 * straight from Data.Inst.Union or requests the other union from the server and renders it in the
 * reply callback. That reply is kept in otherUnionInfo for the apply button. The tra field carries
 * the intro's original and translated text across redraws, so SetData can simply be rerun after a
 * translation arrives or the toggle flips.
 */
using config;
using data;
using FairyGUI;
using manager;
using nornera.proto;
using System;
using UI.embassy;

namespace UI
{
    namespace union
    {
        public class UnionInfoView : BaseView<UIUnionInfo>
        {
            /// <summary>
            /// Compared with Data.Inst.User.unionId throughout to choose the own-union path (local
            /// data) or the other-union path (network load).
            /// </summary>
            private int _unionId;
            /// <summary>
            /// Set only by SetOtherUnion, so it stays null until another union's data has loaded;
            /// the contact button reads it for other unions.
            /// </summary>
            private string leaderName;
            private Translation tra;
            /// <summary>
            /// Null while the own union is shown or before the load reply arrives; the apply
            /// handler treats null as "nothing to apply to".
            /// </summary>
            private UnionInfo otherUnionInfo;

            protected override UIUnionInfo InitUI()
            {
                return UIUnionInfo.CreateInstance();
            }

            protected override void Handle()
            {
                // The Params objects are built when Handle runs, so they carry the value _unionId
                // holds at that moment, not any later value.
                RegisterOpenFull<UnionMemberView>(UI.memberButton, new Params("unionId", _unionId));
                RegisterOpenFull<UnionDiplomacyView>(UI.diplomacyButton, new Params("unionId", _unionId));
                UI.contactChiefButton.onClick.Set(delegate ()
                {
                    // For the own union only the leader's uid is at hand, so the name is fetched
                    // first; for another union the name cached by SetOtherUnion is used.
                    if (_unionId == Data.Inst.Union.unionId)
                    {
                        LoadUserInfoReq r = new LoadUserInfoReq();
                        r.searchUid = Data.Inst.Union.leader;
                        HandleProcess(MsgId.ID_LOAD_USER_INFO, r.ToArray(), pbByteArray =>
                        {
                            LoadUserInfoResp resp = pbByteArray.ParseFrom<LoadUserInfoResp>();
                            if (resp.code == 0)
                            {
                                UIManager.OpenFull<UI.mail.WriteMailView>(new Params("name", resp.userInfo.userName));
                            }
                            else
                            {
                                ReportNetError(resp.code);
                            }
                        });
                    }
                    else
                    {
                        UIManager.OpenFull<UI.mail.WriteMailView>(new Params("name", leaderName));
                    }
                });

                UI.introInput.onClick.Set(() =>
                {
                    // The page is "true" only when BeforeData found the viewer in this union with
                    // the intro-edit privilege; otherwise the click does nothing.
                    if (UI.editState.selectedPage == "true")
                    {
                        UIManager.OpenWindow<ChangeWordsView>(new Params("type", "intro"));
                    }
                });
                UI.noticeIcon.onClick.Set(() =>
                {
                    // Forwards to the intro handler, so the icon is gated by the same edit state.
                    UI.introInput.onClick.Call();
                });
                UI.translateButton.onClick.Set(() =>
                {
                    // The flag flips first; a server request is made only when turning on with no
                    // cached translation, otherwise SetData redraws and picks text by the flag.
                    tra.showTranslation = !tra.showTranslation;
                    if (tra.showTranslation)
                    {
                        if (tra.translation == string.Empty)
                        {
                            Translate(tra.original, UI.translateButton.GetTransition("turn"));
                        }
                        else
                        {
                            // For another union SetData repeats the union load, so toggling
                            // refetches that union's data before redrawing.
                            SetData();
                        }
                    }
                    else
                    {
                        SetData();
                    }
                });

                UI.applyButton.onClick.Set(delegate
                {
                    // Covers both the own union and a load that has not returned yet; in the
                    // second case, for a player without a union, the click is silently ignored.
                    if (otherUnionInfo == null)
                    {
                        if (Data.Inst.User.unionId > 0)
                        {
                            Tips(MessageKey.UnionInfo_alreadyMember, GameTips.TIPSICON.ALERT);
                        }

                        return;
                    }
                    // otherUnionInfo is only set for a union other than the player's, so a
                    // non-zero unionId here means membership elsewhere.
                    if (Data.Inst.User.unionId > 0)
                    {
                        Tips(MessageKey.UnionInfo_otherUnion, GameTips.TIPSICON.ALERT);
                        return;
                    }

                    // Client-side check reported with the server's own error code, e.g. 50 members
                    // of maxMember 50 is rejected.
                    if (otherUnionInfo.member >= otherUnionInfo.maxMember)
                    {
                        UIManager.ReportNetError(RetCode.USER_UNION_MEMBER_FULL);
                        return;
                    }

                    // Players below leastPowerLimit get a tip; the join command is sent only when
                    // power meets or exceeds it.
                    if (Data.Inst.UserPower.power < otherUnionInfo.leastPowerLimit)
                    {
                        UIManager.Tips(MessageKey.UnionJoin_powerLimit, GameTips.TIPSICON.ALERT);
                    }
                    else
                    {
                        int cmd = (int)CommandType.APPLY_JOIN;
                        SendCommand((CommandType)cmd, new Params("unionId", _unionId));
                    }
                });
            }

            protected override void BeforeData()
            {
                // When the parameter yields 0, the player's own union id is used instead.
                _unionId = ViewParam.GetInt("unionId");
                if (_unionId == 0)
                {
                    _unionId = Data.Inst.User.unionId;
                }
                // The intro text cannot be edited in place; edits go through ChangeWordsView from
                // the click handler.
                UI.introInput.inputTxt.touchable = false;
                // A fresh Translation per opening discards any cached translation from a previous
                // union.
                tra = new Translation();
                // Cleared so the apply button cannot act on a union loaded by an earlier opening.
                otherUnionInfo = null;
                bool have = false;
                // Editing is allowed only when the player is in a union, is viewing that union,
                // and holds the intro-edit privilege.
                if (Data.Inst.User.unionId == 0)
                {
                    have = false;
                }
                else if (Data.Inst.User.unionId != _unionId)
                {
                    have = false;
                }
                else
                {
                    have = UnionCommon.Inst.CheckPrivilege(config.Config.Inst.UnionPrivilegeIds.EditUnionIntroId);
                }
                // bool.ToString yields "True"/"False"; lowercasing matches the "true" page name
                // tested in the intro click handler.
                UI.editState.selectedPage = have.ToString().ToLower();
            }

            protected override void SetData()
            {
                // A player without a union opening with no id gets 0 == 0 here, and SetMyUnion
                // draws nothing when Data.Inst.Union is null.
                if (_unionId == Data.Inst.User.unionId)
                {
                    SetMyUnion();
                }
                else
                {
                    LoadUnionInfoReq r = new LoadUnionInfoReq
                    {
                        unionId = _unionId
                    };
                    HandleProcess(MsgId.ID_LOAD_UNION_INFO, r.ToArray(), pbByteArray =>
                     {
                         LoadUnionInfoResp resp = pbByteArray.ParseFrom<LoadUnionInfoResp>();
                         if (resp.code == 0)
                         {
                             // SetOtherUnion works on its parameter, which shadows the field, so
                             // the order of these two lines does not affect rendering.
                             SetOtherUnion(resp.unionInfo);
                             otherUnionInfo = resp.unionInfo;
                         }
                         else
                         {
                             ReportNetError(resp.code);
                         }
                     });
                }
            }

            private void SetMyUnion()
            {
                Union union = Data.Inst.Union;
                if (union != null)
                {
                    UIUitls.Set(UI.unionNameLabel, GameUtils.FormatStr("[{0}]{1}", union.tag, union.name));
                    UIUitls.Set(UI.powerLabel, GameUtils.FormatThousandNumber(union.power));
                    // The language label is updated only for a non-null entry; otherwise it keeps
                    // its previous text.
                    UnionLanguage unionLanguage = Config.Inst.UnionLanguageHash[union.language];
                    if (unionLanguage != null) {
                        UIUitls.Set(UI.languageLabel, unionLanguage.Name);
                    }
                    // Only a UIUnionBadgeIcon can draw the badge; any other component is left as
                    // is.
                    UIUnionBadgeIcon icon = UI.flagIcon as UIUnionBadgeIcon;
                    if (icon != null)
                    {
                        icon.InitMyUnion();
                    }
                    UIUitls.Set(UI.memberLabel, GameUtils.FormatStr("{0}/{1}", union.member, union.maxMember));
                    // While tra.original still matches the intro, the cached state is reused: the
                    // original shows unless showTranslation is set or the intro is empty, in which
                    // case tra.translation shows. E.g. intro "Hello", flag on, translation
                    // "Bonjour" displays "Bonjour"; a changed intro goes to the else branch and
                    // calls tra.Init() before storing the new original.
                    if (tra.original == union.intro)
                    {
                        if (!tra.showTranslation && !string.IsNullOrEmpty(union.intro))
                        {
                            UIUitls.Set(UI.introInput.inputTxt, union.intro);
                        }
                        else
                        {
                            UIUitls.Set(UI.introInput.inputTxt, tra.translation);
                        }
                    }
                    else
                    {
                        tra.Init();
                        if (!string.IsNullOrEmpty(union.intro))
                        {
                            tra.original = union.intro;
                            UIUitls.Set(UI.introInput.inputTxt, union.intro);
                        }
                        else
                        {
                            // With no intro, the field's current text becomes the original, so
                            // that text is what Translate would send.
                            tra.original = UI.introInput.inputTxt.text;
                        }
                    }
                    UIUitls.Set(UI.giftLvTxt, GameUtils.FormatStr("Lv.{0}", Data.Inst.Union.giftLevel));
                    UIUitls.Set(UI.unionCastleLevel, GameUtils.FormatStr("Lv.{0}", Data.Inst.UnionCastle.level));
                    // Page "true" marks that joining needs approval, i.e. freeAdd is false.
                    UI.applyLimit.selectedPage = (!union.freeAdd).ToString().ToLower();
                    LoadUserInfoReq r = new LoadUserInfoReq
                    {
                        searchUid = Data.Inst.Union.leader
                    };
                    // The leader name arrives asynchronously on each SetMyUnion call; the label
                    // updates only when the reply succeeds.
                    HandleProcess(MsgId.ID_LOAD_USER_INFO, r.ToArray(), pbByteArray =>
                     {
                         LoadUserInfoResp resp = pbByteArray.ParseFrom<LoadUserInfoResp>();
                         if (resp.code == 0)
                         {
                             UIUitls.Set(UI.leaderNameLabel, resp.userInfo.userName);
                         }
                         else
                         {
                             ReportNetError(resp.code);
                         }
                     });
                    SetMyUnionCastle();
                }
            }

            private void SetMyUnionCastle()
            {
            }

            private void SetOtherUnion(UnionInfo otherUnionInfo)
            {
                if (otherUnionInfo != null)
                {
                    // Cached for the contact-chief button, which opens mail to this name.
                    leaderName = otherUnionInfo.leaderName;
                    UIUitls.Set(UI.unionNameLabel, GameUtils.FormatStr("[{0}]{1}", otherUnionInfo.tag, otherUnionInfo.name));
                    UIUitls.Set(UI.leaderNameLabel, otherUnionInfo.leaderName);
                    UIUitls.Set(UI.powerLabel, GameUtils.FormatThousandNumber(otherUnionInfo.power));
                    UnionLanguage unionLanguage = Config.Inst.UnionLanguageHash[otherUnionInfo.language];
                    if (unionLanguage != null)
                    {
                        UIUitls.Set(UI.languageLabel, unionLanguage.Name);
                    }
                    UIUnionBadgeIcon icon = UI.flagIcon as UIUnionBadgeIcon;
                    if (icon != null)
                    {
                        icon.InitWithFlag(otherUnionInfo.flag);
                    }
                    UIUitls.Set(UI.memberLabel, GameUtils.FormatStr("{0}/{1}", otherUnionInfo.member, otherUnionInfo.maxMember));
                    // Same original/translation selection as in SetMyUnion, applied to the loaded
                    // intro.
                    if (tra.original == otherUnionInfo.intro)
                    {
                        if (!tra.showTranslation && !string.IsNullOrEmpty(otherUnionInfo.intro))
                        {
                            UIUitls.Set(UI.introInput.inputTxt, otherUnionInfo.intro);
                        }
                        else
                        {
                            UIUitls.Set(UI.introInput.inputTxt, tra.translation);
                        }
                    }
                    else
                    {
                        tra.Init();
                        if (!string.IsNullOrEmpty(otherUnionInfo.intro))
                        {
                            tra.original = otherUnionInfo.intro;
                            UIUitls.Set(UI.introInput.inputTxt, otherUnionInfo.intro);
                        }
                        else
                        {
                            tra.original = UI.introInput.inputTxt.text;
                        }
                    }
                    UIUitls.Set(UI.giftLvTxt, GameUtils.FormatStr("Lv.{0}", otherUnionInfo.giftLevel));
                    // Castle level comes from the reply, not from Data.Inst.UnionCastle, which
                    // holds the player's own union castle.
                    UIUitls.Set(UI.unionCastleLevel, GameUtils.FormatStr("Lv.{0}", otherUnionInfo.unionCastleLevel));
                    UI.applyLimit.selectedPage = (!otherUnionInfo.freeAdd).ToString().ToLower();
                }
            }

            private void Translate(string original, Transition transition)
            {
                // The transition serves as both progress indicator and guard: with no transition
                // or one already playing, no request is sent. Play(-1, ...) loops until stopped.
                if (transition != null && !transition.playing)
                {
                    transition.Play(-1, 0, delegate ()
                    {
                    });
                }
                else
                {
                    return;
                }
                TranslateReq req = new TranslateReq();
                req.text = original;
                HandleProcess(MsgId.ID_TRANSLATE, req.ToArray(), delegate (byte[] stream)
                {
                    TranslateResp resp = stream.ParseFrom<TranslateResp>();
                    if (resp.code == 0)
                    {
                        // The animation is stopped on both success and failure so the button does
                        // not keep spinning.
                        if (transition.playing)
                        {
                            transition.Stop();
                        }
                        // The translation is stored before SetData so the redraw finds
                        // tra.original unchanged and shows the translated text.
                        tra.translation = resp.text;
                        SetData();
                    }
                    else
                    {
                        if (transition.playing)
                        {
                            transition.Stop();
                        }
                        ReportNetError(resp.code);
                    }
                });
            }

            public override void TimeProgress()
            {
            }

            /// <summary>
            /// Only these two data types trigger HandleDataChange for this view.
            /// </summary>
            protected override DataType[] DataInterests()
            {
                return new DataType[] {
                    DataType.UNION,
                    DataType.UNION_CASTLE
                };
            }

            public override BackgroundOption Background()
            {
                return BackgroundOption.DIAMOND;
            }

            /// <summary>
            /// UNION events redraw own-alliance data only while the player's own alliance is
            /// shown.
            /// </summary>
            protected override void HandleDataChange(DataType dataType)
            {
                switch (dataType)
                {
                    case DataType.UNION:
                        if (_unionId == Data.Inst.User.unionId)
                        {
                            RegisterDataHandler(SetMyUnion);
                        }
                        break;
                    case DataType.UNION_CASTLE:
                        RegisterDataHandler(SetMyUnionCastle);
                        break;
                    default:
                        RegisterDataHandler(SetData);
                        break;
                }
            }
        }
    }
}
