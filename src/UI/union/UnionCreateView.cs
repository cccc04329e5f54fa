/*
 * Drives the union creation form. BeforeData sets the length limits, a default language chosen
 * from the device language, a random badge and the displayed diamond cost, while Handle wires up
 * the inputs and buttons. The name and the tag are checked when their field loses focus, first
 * locally and then with a CHECK_EXIST request whose reply marks the box right or wrong; focusing a
 * field resets its box. The language and design buttons open other windows, and ChangeLanguage and
 * ChangeFlag update the chosen language and badge. The create button sends CREATE_UNION with the
 * trimmed name and tag, the badge id and the language id.
 */
using System;
using UnityEngine;
using FairyGUI;
using nornera.proto;
using manager;
using config;
using UI.components;

namespace UI.union {
    public class UnionCreateView : BaseView<UIUnionCreate> {
        /// <summary>
        /// These are fetched in BeforeData, and the focus handlers check them for null so that they
        /// do nothing before then.
        /// </summary>
        private UIInputBox nameBox, tagBox;
        /// <summary>
        /// This language id is sent with CREATE_UNION and passed to the language window; it is set
        /// in BeforeData and in ChangeLanguage.
        /// </summary>
        private string languageId;

        public UnionCreateView() : base() {
        }

        protected override UIUnionCreate InitUI() {
            return UIUnionCreate.CreateInstance();
        }

        protected override void Handle() {
            UI.nameInput.onChanged.Set(() => {
                // Gives the characters left: with maxLength 20 and "Dragons" typed, the label
                // shows 13. maxLength comes from config in BeforeData.
                int leftCount = UI.nameInput.maxLength - UI.nameInput.text.Length;
                UIUitls.Set(UI.nameLeftLabel, LocaleText(LocaleKey.Common_leftChar, leftCount));
            });

            UI.tagInput.onChanged.Set(() => {
                int leftCount = UI.tagInput.maxLength - UI.tagInput.text.Length;
                UIUitls.Set(UI.tagLeftLabel, LocaleText(LocaleKey.Common_leftChar, leftCount));
            });

            // Focusing a field resets its box through InitState, clearing the mark left by the
            // last check.
            UI.nameInput.onFocusIn.Set(() => {
                if (nameBox != null) {
                    nameBox.InitState();
                }
            });

            UI.tagInput.onFocusIn.Set(() => {
                if (tagBox != null) {
                    tagBox.InitState();
                }
            });

            // Validation runs when the field loses focus, not on each keystroke.
            UI.nameInput.onFocusOut.Set(() => {
                CheckForNameInput(nameBox, UI.nameInput.text);
            });

            UI.tagInput.onFocusOut.Set(() => {
                CheckForTagInput(tagBox, UI.tagInput.text);
            });

            //联盟语言
            UI.changeButton.onClick.Set(() => {
                Params param = new Params();
                param.Add("language", languageId);

                UIManager.OpenWindow<LanguageChooseView>(param);
            });

            //联盟设计
            UI.randomButton.onClick.Set(() => {
                // Each press replaces the current badge with a new random one.
                string unionBadge = UnionCommon.Inst.CreateRandomUnionBadge();
                ChangeFlag(unionBadge);
            });

            UI.designButton.onClick.Set(() => {
                Params param = new Params();
                param.Add("unionFlag", UI.unionBadge.BadgeId);

                UIManager.OpenWindow<DesignBadgeView>(param);
            });

            UI.createButton.onClick.Set(() => {
                Params param = new Params();
                // No local validation runs on click; the values go out as typed, apart from
                // trimming.
                param.Add("unionName", UI.nameInput.text.Trim());
                param.Add("unionTag", UI.tagInput.text.Trim());
                param.Add("unionFlag", UI.unionBadge.BadgeId);
                param.Add("language", languageId);

                SendCommand(CommandType.CREATE_UNION, param);
            });
        }

        public void CheckForNameInput(UIInputBox box, string name) {
            if (box != null) {
                // The checks stop at the first failure: empty text comes first, then a name
                // shorter than MinUnionNameLength, and only a name that passes both reaches the
                // server.
                if (string.IsNullOrEmpty(name)) {
                    box.ShowWrong(Locale.Text(LocaleKey.ChangeName_inputEmpty));
                    return;
                }
                if (name.Length < config.Config.Inst.Constants.MinUnionNameLength) {
                    box.ShowWrong(Locale.Text(LocaleKey.ChangeName_inputMin, config.Config.Inst.Constants.MinUnionNameLength));
                    return;
                }
                CheckExistReq req = new CheckExistReq();
                req.unionName = name;

                HandleProcess((short)MsgId.ID_CHECK_EXIST,
                    req.ToArray(),
                    (pbByteArray) => {
                        // The reply arrives later and updates the box captured here; an error code
                        // is reported instead of marking the box.
                        CheckExistResp resp = ProtoUtils.ParseFrom<CheckExistResp>(pbByteArray);
                        if (resp.code == RetCode.SUCCESS) {
                            if (resp.exist) {
                                box.ShowWrong(Locale.Text(LocaleKey.ChangeName_exist));
                            }
                            else {
                                box.ShowRight();
                            }
                        }
                        else {
                            ReportNetError(resp.code);
                        }
                    });
            }
        }

        public void CheckForTagInput(UIInputBox box, string tag) {
            if (box != null) {
                if (string.IsNullOrEmpty(tag)) {
                    box.ShowWrong(Locale.Text(LocaleKey.ChangeName_inputEmpty));
                    return;
                }
                // Unlike the name, the tag must be exactly MinUnionTagLength long: with a value of
                // 3, both "AB" and "ABCD" are rejected.
                if (tag.Length != config.Config.Inst.Constants.MinUnionTagLength) {
                    box.ShowWrong(Locale.Text(LocaleKey.ChangeTag_inputTag, 
                            config.Config.Inst.Constants.MinUnionTagLength));
                    return;
                }
                CheckExistReq req = new CheckExistReq();
                req.unionTag = tag;

                HandleProcess((short)MsgId.ID_CHECK_EXIST,
                    req.ToArray(),
                    (pbByteArray) => {
                        CheckExistResp resp = ProtoUtils.ParseFrom<CheckExistResp>(pbByteArray);
                        if (resp.code == RetCode.SUCCESS) {
                            if (resp.exist) {
                                // A taken tag shows the same message key as a taken name.
                                box.ShowWrong(Locale.Text(LocaleKey.ChangeName_exist));
                            }
                            else {
                                box.ShowRight();
                            }
                        }
                        else {
                            ReportNetError(resp.code);
                        }
                    });
            }
        }

        protected override void BeforeData() {
            nameBox = UI.nameInputBox as UIInputBox;
            tagBox = UI.tagInputBox as UIInputBox;

            // The maxLength set here is what the counters in Handle subtract from, and each
            // counter starts at the full length.
            UI.nameInput.maxLength = Config.Inst.Constants.MaxUnionNameLength;
            UIUitls.Set(UI.nameLeftLabel, LocaleText(LocaleKey.Common_leftChar, UI.nameInput.maxLength));

            UI.tagInput.maxLength = Config.Inst.Constants.MaxUnionTagLength;
            UIUitls.Set(UI.tagLeftLabel, LocaleText(LocaleKey.Common_leftChar, UI.tagInput.maxLength));


            string showLanguage = string.Empty;
            // Returns the language id that matches the device language, or the configured default,
            // and writes its display name into showLanguage.
            languageId = UnionCommon.Inst.FindDefaultLanguageId(ref showLanguage);
            UIUitls.Set(UI.languageLabel, showLanguage);

            string unionBadge = UnionCommon.Inst.CreateRandomUnionBadge();
            ChangeFlag(unionBadge);

            GTextField dText = UI.createButton.GetChild("label").asTextField;
            // A configured cost of zero or below is shown as 0.
            if (Config.Inst.Constants.CreateUnionDiamond > 0) {
                UIUitls.Set(dText, Config.Inst.Constants.CreateUnionDiamond);
            }
            else {
                UIUitls.Set(dText, 0);
            }
        }

        protected override void SetData() {
        }

        /// <summary>
        /// Keeps the label and the id sent on creation in step.
        /// </summary>
        public void ChangeLanguage(string lid, string languageName) {
            languageId = lid;
            UIUitls.Set(UI.languageLabel, languageName);
        }

        public void ChangeFlag(string unionFlag) {
            UI.unionBadge.SetBadge(unionFlag);
        }

        public override BackgroundOption Background() {
            return BackgroundOption.DIAMOND;
        }
    }
}
