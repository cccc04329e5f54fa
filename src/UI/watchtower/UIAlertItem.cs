/*
 * Shows one watchtower alert row. InitWithAlert stores the alert, picks the controller pages for
 * its type and button, decides whether a countdown is shown, and wires the goto button.
 * TimeProgress is then called repeatedly to refresh the progress bar and remaining-time text from
 * the stored alert. The dataAlert and showTime fields are the state the two calls share.
 */
namespace UI.watchtower
{
    using FairyGUI;
    using nornera.proto;
    using System;
    using UnityEngine;

    public class UIAlertItem : GComponent
    {
        public Controller buttonState;
        public Controller alertState;
        public GLabel typeIcon;
        public GProgressBar queuePb;
        public GButton checkButton;
        public GButton gotoButton;
        public const string URL = "ui://nbvrqndkrh9u2";
        /// <summary>
        /// Set by InitWithAlert and read directly by TimeProgress, so TimeProgress should only run
        /// after a non-null alert has been stored.
        /// </summary>
        public AlertInfo dataAlert;
        /// <summary>
        /// Decided once per InitWithAlert; when false, TimeProgress empties the bar and masks the
        /// time text.
        /// </summary>
        private bool showTime;

        public static UIAlertItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UI.watchtower.UIAlertItem).Namespace);
            return (UIAlertItem) UIPackage.CreateObject("watchtower", "AlertItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            // Controllers and children are bound by index, so these indices must follow the
            // component's order in the package; child 0 has no field.
            this.buttonState = base.GetControllerAt(0);
            this.alertState = base.GetControllerAt(1);
            this.typeIcon = (GLabel) base.GetChildAt(1);
            this.queuePb = (GProgressBar) base.GetChildAt(2);
            this.checkButton = (GButton) base.GetChildAt(3);
            this.gotoButton = (GButton) base.GetChildAt(4);
        }

        public void InitWithAlert(AlertInfo dataAlert, bool showTime)
        {
            if (dataAlert != null)
            {
                this.dataAlert = dataAlert;
                // The page name is the lowercased enum name, e.g. AlertType.RALLY selects page
                // "rally", so every alert type needs a page with that name.
                this.alertState.selectedPage = dataAlert.alertType.ToString().ToLower();
                ((UIAlertIcon) this.typeIcon).InitWithType(dataAlert.alertType.ToString());
                // The percent is only used by the second branch below.
                int num = UICommon.Inst.CalTroopsPercent(dataAlert.xy, dataAlert.targetXy, dataAlert.speed, dataAlert.endTime);
                // RALLY and REINFORCE always show the time; TRANSPORT shows it only while its
                // endTime is still ahead.
                if ((((dataAlert.alertType == AlertType.RALLY) || (dataAlert.alertType == AlertType.REINFORCE)) || ((dataAlert.alertType == AlertType.TRANSPORT) && (dataAlert.endTime > GameUtils.NowUTC()))) )
                {
                    this.showTime = true;
                }
                else if (((showTime && (dataAlert.endTime > GameUtils.NowUTC())) && (num < 100)) )
                {
                    // For other types the time shows only if the caller asked for it, the alert
                    // has not ended, and the troops are under 100 percent of the way.
                    this.showTime = true;
                }
                else
                {
                    this.showTime = false;
                }
                if (dataAlert.alertType == AlertType.CONFLICT)
                {
                    this.buttonState.SetSelectedPage("goto");
                }
                else
                {
                    this.buttonState.SetSelectedPage("check");
                }
                // Checked after the button page is chosen; onClick.Set replaces any earlier
                // handler, so reinitialising a reused item does not stack clicks.
                if (this.gotoButton.visible)
                {
                    this.gotoButton.onClick.Set(delegate (EventContext context) {
                        // Stops the tap from bubbling on to the enclosing item or list.
                        context.StopPropagation();
                        UICommon.Inst.GotoMap(dataAlert.targetXy, null, false, false);
                    });
                }
            }
        }

        public void TimeProgress()
        {
            // Does nothing once endTime has passed, which leaves the last values on screen.
            if (this.dataAlert.endTime > GameUtils.NowUTC())
            {
                int percent = UICommon.Inst.CalTroopsPercent(this.dataAlert.xy, this.dataAlert.targetXy, this.dataAlert.speed, this.dataAlert.endTime);
                // Remaining time, e.g. endTime 1000 and now 940 give 60.
                int num2 = this.dataAlert.endTime - GameUtils.NowUTC();
                if (num2 <= 0)
                {
                    num2 = 0;
                    this.queuePb.max = (double) this.queuePb.value;
                }
                else
                {
                    this.queuePb.max = 100.0;
                    this.queuePb.value = percent;
                }
                GTextField asTextField = this.queuePb.GetChild("value").asTextField;
                if (this.showTime)
                {
                    UIUitls.Set(asTextField, GameUtils.FormatLeftTime(num2));
                }
                else
                {
                    // Without the time, the bar is emptied and the label shows "??".
                    this.queuePb.value = 0.0;
                    UIUitls.Set(asTextField, "??");
                }
            }
        }
    }
}
