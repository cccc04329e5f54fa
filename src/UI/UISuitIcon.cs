/*
 * Shows the icon from the Suits folder named by the given suit id.
 */
using UnityEngine;
using data;

namespace UI
{
    public class UISuitIcon : FairyGUI.GLabel
    {
        public UISuitIcon() { }

        public void InitWithSid(string sid)
        {
            this.icon = UIUitls.IconPath("Suits", sid);
        }
    }
}
