/*
 * Avatar part label whose BgColor and RoleState setters select the page with that name on its
 * color and state controllers.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI
{
    public class UIPlayerPartIcon : GLabel
    {
        public UIPlayerPartIcon() : base()
        {
        }

        public string BgColor
        {
            set
            {
                GetController("color").SetSelectedPage(value);
            }
        }

        public string RoleState
        {
            set
            {
                GetController("state").SetSelectedPage(value);
            }
        }
    }
}
