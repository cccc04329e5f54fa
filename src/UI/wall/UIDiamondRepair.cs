/*
 * Builds the repair dialog from the wall package and, once base construction has made its
 * children, caches the close button, title, repair button and message text by child position for
 * other code to wire up.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.wall
{
	public class UIDiamondRepair : GComponent
	{
		public GButton closeButton;
		public GLabel titleLabel;
		public GButton repairBtn;
		public GTextField message;
		public const string URL = "ui://58v0wd42jwwo4";

		public static UIDiamondRepair CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIDiamondRepair).Namespace);
			return (UIDiamondRepair)UIPackage.CreateObject("wall", "DiamondRepair");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			closeButton = (GButton)GetChildAt(1);
			titleLabel = (GLabel)GetChildAt(2);
			repairBtn = (GButton)GetChildAt(3);
			message = (GTextField)GetChildAt(4);
		}
	}
}
