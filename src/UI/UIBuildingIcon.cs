/*
 * Label that shows a building image by building id. UnloadIcon clears the image by setting icon to
 * null.
 */
namespace UI {
    using FairyGUI;
    using UnityEngine;

    public class UIBuildingIcon : GLabel
    {
        public UIBuildingIcon() {}

        public void InitWithBid(string bid)
        {
            this.icon = UIUitls.IconPath("Buildings", bid);
        }

        public void UnloadIcon()
        {
            this.icon = null;
        }
    }
}
