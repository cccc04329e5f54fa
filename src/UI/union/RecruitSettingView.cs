/*
 * Edits who may join the union. A checkbox switches between open joining and a minimum power
 * requirement, and confirming sends EDIT_UNION_RECRUITMENT_LIMIT with both values. SetData loads
 * the current setting from Data.Inst.Union and fetches the input box that the click handler in
 * Handle later uses to show errors.
 */
using UnityEngine;
using FairyGUI;
using nornera.proto;
using manager;
using config;
using data;
using UI.components;

namespace UI.union {
    public class RecruitSettingView : BaseView<UIRecruitSetting> {
        private UIInputBox box;

        public RecruitSettingView() : base() {
        }

        protected override UIRecruitSetting InitUI() {
            return UIRecruitSetting.CreateInstance();
        }

        protected override void Handle() {
            UI.confirmButton.onClick.Set(() => {
                // The limit stays -1 whenever the checkbox is clear, because only a checked box
                // reads the input.
                long powerLimit = -1;
                if (UI.freeAddCheck.selected) {
                    if (string.IsNullOrEmpty(UI.powerInput.text)) {
                        box.ShowWrong(Locale.Text(LocaleKey.ChangeName_inputEmpty));
                        return;
                    }
                    // Thousands separators are stripped first, so "1,500,000" parses as 1500000,
                    // and a negative result is rejected below.
                    long.TryParse(UI.powerInput.text.Trim().Replace(",", string.Empty), out powerLimit);
                    if (powerLimit < 0) {
                        box.ShowWrong(string.Empty);
                        return;
                    }
                }
                Params param = new Params();
                // The checkbox is the inverse of freeAdd: when it is checked a power limit
                // applies, so freeAdd goes out as false.
                param.Add("freeAdd", !UI.freeAddCheck.selected);
                param.Add("leastPowerLimit", powerLimit);
                SendCommand(CommandType.EDIT_UNION_RECRUITMENT_LIMIT, param);
            });
        }

        protected override void SetData() {
            box = UI.inputBack as UIInputBox;

            UI.freeAddCheck.selected = !Data.Inst.Union.freeAdd;
            if (!Data.Inst.Union.freeAdd) {
                UIUitls.Set(UI.powerInput, Data.Inst.Union.leastPowerLimit);
            }

            UI.settingControl.selectedPage = Data.Inst.Union.freeAdd ? "freeAdd" : "powerLimit";

            (UI.powerInput as UINumberInputLabel).Init(int.MaxValue, (int)Data.Inst.Union.leastPowerLimit);
        }
    }
}
