/*
 * Lets the player choose with a slider how many wounded soldiers of one type to dismiss, then
 * sends that number with the soldier id. BeforeData sets up the icon, the name and the slider,
 * using the current wounded count as its maximum. SetData only moves that maximum when the count
 * has changed.
 */
using data;
using FairyGUI;
using UnityEngine;

using UnityEngine.Internal;

namespace UI.hospital {
    public class DismissWoundedView : BaseView<UIDismissSoldiers> {

        private int _soldierId;
        private string _sid;
        /// <summary>
        /// Set only in UpdateDismissNumber, from the slider value; until that runs it stays 0.
        /// </summary>
        private int dismissNumber;
        private int maxNumber;

        public DismissWoundedView() : base() {

        }

        protected override UIDismissSoldiers InitUI() {
            return UIDismissSoldiers.CreateInstance();
        }

        protected override void Handle() {
            UI.dismissButton.onClick.Set(delegate {
                Params paras = new Params();
                paras.Add("soldierId", _soldierId);
                paras.Add("number", dismissNumber);
                SendCommand(CommandType.DISMISS_WOUNDED_SOLDIER, paras);
            });
        }

        protected override void BeforeData() {
            _soldierId = ViewParam.GetInt("soldierId");

            var soldier = data.Data.Inst.SoldierById(_soldierId);
            // A missing soldier leaves _sid null, maxNumber 0 and the slider without Init.
            if (soldier != null) {
                _sid = soldier.sid;
                maxNumber = soldier.woundedCount;
                (UI.soldierIcon as UISoldierIcon).InitWithSid(_sid);
                var soldierConfig = config.Config.Inst.SoldierHash[_sid];
                UIUitls.Set(UI.soldierName, soldierConfig.Name);
                (UI.numberSlider as UI.components.UINumberSlider).Init(maxNumber, 0, 0, new System.Action(() => {
                    UpdateDismissNumber();
                } ), false, 40);

            }
        }

        protected override void SetData() {
            
            var soldier = data.Data.Inst.SoldierById(_soldierId);

            // Comparing with maxNumber skips SetMaxNumber when a refresh leaves the wounded count
            // unchanged.
            if (soldier != null && maxNumber != soldier.woundedCount) {
                //数量变化影响滑动条
                maxNumber = soldier.woundedCount;
                (UI.numberSlider as UI.components.UINumberSlider).SetMaxNumber(maxNumber);

            }
        }

        private void UpdateDismissNumber() {
            dismissNumber = (UI.numberSlider as UI.components.UINumberSlider).Number;
            // Also rewrites the confirmation text with the formatted number each time the slider
            // callback runs.
            UIUitls.Set(UI.tipsText, LocaleText(LocaleKey.DismissWounded_makesure, GameUtils.FormatNumber(dismissNumber)));
        }
    }
}
