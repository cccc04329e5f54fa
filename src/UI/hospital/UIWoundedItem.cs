/*
 * Binds one wounded-soldier row and wires it up in InitWithId. It stores the soldier's ids and
 * shows its icon and configured name. It sets up the number slider, whose changes notify the
 * current HealView, and makes the icon open DismissWoundedView for this soldier.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using UnityEngine.Events;
using UI.components;

namespace UI.hospital
{
    // Constructed by FairyGUI Editor.
    public class UIWoundedItem : GLabel
    {
        public FairyGUI.GComponent numberSlider;
        public const string URL = "ui://oxujgk3hbixo1t";
        /// <summary>
        /// Read from the slider on each access rather than stored, so it follows the current slider
        /// value.
        /// </summary>
        public int healNumber
        {
            get { return (numberSlider as UI.components.UINumberSlider).Number; }
        }

        public int soldierId;

        public string sid;
        private int maxNumber;
        public bool NumberIsChanged = false;

        public static UIWoundedItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIWoundedItem).Namespace);
            return (UIWoundedItem)UIPackage.CreateObject("hospital", "WoundedItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            numberSlider = (FairyGUI.GComponent)GetChildAt(2);
        }

        public void InitWithId(nornera.proto.Soldier dataSoldier, int defalutNumber)
        {
            soldierId = dataSoldier.id;
            NumberIsChanged = false;
            sid = dataSoldier.sid;
            // The soldier's wounded count is passed to the slider together with 0 and the caller's
            // default number.
            maxNumber = dataSoldier.woundedCount;
            (GetChild("icon") as UISoldierIcon).InitWithSid(sid);

            var soldierConfig = config.Config.Inst.SoldierHash[sid];
            this.title = soldierConfig.Name;

            (numberSlider as UI.components.UINumberSlider).Init(maxNumber, 0, defalutNumber, () =>
            {
                // The HealView is looked up only when the slider changes; if it is not the current
                // view, nothing is notified.
                var parentView = manager.UIManager.Inst.GetCurrentView<HealView>();
                if (parentView != null)
                {
                    parentView.SetHealNumberInChange(sid);
                }
            });
            // onClick.Set replaces any earlier handler. The lambda reads the soldierId field at
            // click time, so a re-initialised row opens the dialog for its new soldier.
            GetChild("icon").asLabel.onClick.Set(() =>
            {
                MusicUtils.PlayDefaultSound();
                Params param;
                Params newParams = new Params();
                newParams.Add("soldierId", soldierId);
                param = newParams;
                manager.UIManager.Inst.OpenWindow<DismissWoundedView>(param);
            });
        }
    }
}
