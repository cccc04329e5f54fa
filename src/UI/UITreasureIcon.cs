/*
 * Shows the shared treasure image from the Treasures folder whatever id is passed.
 */
using UnityEngine;
using data;

namespace UI
{
    public class UITreasureIcon : FairyGUI.GLabel
    {

        public UITreasureIcon() { }

        public void InitWithTid(string tid)
        {
            this.icon = UIUitls.IconPath("Treasures", "treasure");
        }
    }
}
