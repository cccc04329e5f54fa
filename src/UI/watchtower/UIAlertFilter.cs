/*
 * Builds the alert filter dialog from the watchtower package and caches its title, close and ok
 * buttons, scout checkbox and troops input by child position. Indexes 0, 3, 5, 6 and 8 have no
 * field, and each cast expects the package to keep that order.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.watchtower
{
    public class UIAlertFilter : GComponent
	{
		public GLabel dialogTitleLabel;
		public GButton closeButton;
		public GButton okButton;
        public GButton scoutCheckBox;
        public GLabel troopsInput;
        public const string URL = "ui://nbvrqndkrh9u4";

		public static UIAlertFilter CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIAlertFilter).Namespace);
			return (UIAlertFilter)UIPackage.CreateObject("watchtower", "AlertFilter");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			dialogTitleLabel = (GLabel)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
			okButton = (GButton)GetChildAt(4);
            scoutCheckBox = (GButton)GetChildAt(7);
            troopsInput = (GLabel)GetChildAt(9);
		}
	}
}
