/*
 * Edits the alert filter. SetData loads the saved scout flag and soldier threshold into the check
 * box and number input. OK sends a SET_ALERT_FILTER command with the check box state and the
 * parsed threshold.
 */
using UnityEngine;
using FairyGUI;

using data;
using config;
using nornera.proto;
using UI.main;

namespace UI.watchtower
{
    public class AlertFilterView : BaseView<UIAlertFilter>
    {
        int soldierNum = 0; 
        public AlertFilterView ()
        {
        }

        protected override UIAlertFilter InitUI ()
        {
            return UIAlertFilter.CreateInstance ();
        }

        protected override void Handle()
        {
            UI.okButton.onClick.Set(() => {
                // Commas are stripped before parsing, so "1,500" gives 1500. Text that fails to
                // parse sets soldierNum to 0.
                int.TryParse (((GObject)UI.troopsInput).text.Replace(",", string.Empty), out soldierNum);
                var param = new Params {
                    {"scout", UI.scoutCheckBox.selected},
                    {"soldierNumber", soldierNum}
                };
                SendCommand (CommandType.SET_ALERT_FILTER,param);
      
            });
        }

        protected override void SetData ()
        {
            UI.scoutCheckBox.selected = Data.Inst.AlertFilter.scout;
            UIUitls.Set (UI.troopsInput, Data.Inst.AlertFilter.soldierNumber);
            soldierNum = Data.Inst.AlertFilter.soldierNumber;
            (UI.troopsInput as UINumberInputLabel).Init (21474836, Data.Inst.AlertFilter.soldierNumber);
        }
    }
}
