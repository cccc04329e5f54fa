/*
 * Shows the icon from the UnionTechs folder named by the union tech id.
 */
using UnityEngine;
using FairyGUI;

namespace UI
{
    public class UIUnionTechIcon : GLabel
    {
        public UIUnionTechIcon() { }

        public void InitWithTid(string tid)
        {
            this.icon = UIUitls.IconPath("UnionTechs", tid);
        }
    }
}
