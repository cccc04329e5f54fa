/*
 * A confirm dialog for a diamond repair. It reads "number" and "action" from the view parameters,
 * shows the number in the message, and puts the diamond cost from wallHealthDiamondExchange on the
 * button label. The button runs the given action, or closes the current view when no action was
 * passed.
 */
using System;
using FairyGUI;

namespace UI.wall
{
    public class DiamondRepairView : BaseView<UIDiamondRepair>
    {
        int _relevantThings;
        System.Action _action;

        protected override UIDiamondRepair InitUI()
        {
            return UIDiamondRepair.CreateInstance();
        }

        protected override void Handle()
        {
            UI.repairBtn.onClick.Add(delegate ()
            {
                if(_action == null)
                {
                    UIManager.CloseCurrent();
                }
                else
                {
                    _action();
                }
            });
        }

        protected override void BeforeData()
        {
            // BeforeData has to run before SetData, which reads both values.
            _relevantThings = ViewParam.GetInt("number");
            _action = ViewParam.GetAction("action");
        }

        protected override void SetData()
        {
            UIUitls.Set(UI.message, LocaleText(LocaleKey.DiamondRepair_recover,GameUtils.FormatThousandNumber(_relevantThings)));

            int labelValue = buff.CommonBuff.Inst.wallHealthDiamondExchange(_relevantThings);

            GTextField count = UI.repairBtn.GetChild("label").asTextField;
            UIUitls.Set(count, labelValue);
        }
    }
}
