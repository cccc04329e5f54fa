/*
 * A number display that formats values with GameUtils.FormatNumber instead of the
 * thousand-separated form, and animates only when the item's data is the string "scroll". Tapping
 * a value of 10000 or more pops up the full thousand-separated figure and stops the click from
 * reaching parents.
 */
using DG.Tweening;
using FairyGUI;
using FairyGUI.Utils;
using System;
using UI;
using manager;

namespace UI
{
    public class UINumberLabel : UINumberScroll
    {

        public UINumberLabel()
            : base()
        {
        }

        protected override string FormatNumber(float floatValue)
        {
            return GameUtils.FormatNumber(floatValue);
        }

        protected override string FormatNumber(Int64 longValue)
        {
            return GameUtils.FormatNumber(longValue);
        }

        protected override string FormatNumber(Int32 intValue)
        {
            return GameUtils.FormatNumber(intValue);
        }

        public override void ConstructFromXML(XML cxml)
        {
            base.ConstructFromXML(cxml);

            this.onClick.Set((EventContext context) =>
            {
                // number is checked first; longNumber is used only when the int value is below
                // 10000.
                if(this.number >= 10000)
                {
                    UIManager.Inst.PlainPopupV(GameUtils.FormatThousandNumber(this.number), this);
                    context.StopPropagation();
                }
                else if(this.longNumber >= 10000)
                {
                    UIManager.Inst.PlainPopupV(GameUtils.FormatThousandNumber(this.longNumber), this);
                    context.StopPropagation();
                }
            });
        }

        protected override Boolean scroll()
        {
            return this.data != null && this.data.ToString() == "scroll";
        }
    }
}
