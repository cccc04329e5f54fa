/*
 * Label that shows a hero's fragment image, the f_-prefixed hero id under Heros/Fragments.
 */
namespace UI {
    using FairyGUI;

    public class UIHeroFragmentIcon : GLabel
    {
        public UIHeroFragmentIcon() {}

        public void InitWithHid(string hid)
        {
            this.icon = UIUitls.IconPath("Heros/Fragments", "f_" + hid);
        }
    }
}
