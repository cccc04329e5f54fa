/*
 * Label that shows an aura image from the Auras folder, keyed by aura id.
 */
namespace UI {
    using FairyGUI;

    public class UIAuraIcon : GLabel
	{
		public UIAuraIcon() {}
        
        public void InitWithAid(string aid)
        {
            this.icon = UIUitls.IconPath("Auras", aid);
        }
	}
}
