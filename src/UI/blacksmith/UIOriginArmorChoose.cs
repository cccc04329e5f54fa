/*
 * Binds the blacksmith armor-choosing window's background, title, two buttons, two lists and right
 * group to fields once FairyGUI has built it from the package.
 */
using FairyGUI;

namespace UI.blacksmith
{
	public class UIOriginArmorChoose: GComponent
	{
		public GLabel backImg;
		public GTextField windowTitle;
		public GButton closeButton;
		public GButton chooseButton;
		public GList attrsList;
		public GList armorsList;
		public GGroup right;
		public const string URL = "ui://tvbo9qu4y6m62z";

		public static UIOriginArmorChoose CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIOriginArmorChoose).Namespace);
			return (UIOriginArmorChoose)UIPackage.CreateObject("blacksmith","OriginArmorChoose");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// No controllers are bound here, so every field comes from the child list by index.
			// Children 1, 4 and 6 to 8 stay unbound.
			backImg = (GLabel)GetChildAt(0);
			windowTitle = (GTextField)GetChildAt(2);
			closeButton = (GButton)GetChildAt(3);
			chooseButton = (GButton)GetChildAt(5);
			attrsList = (GList)GetChildAt(9);
			armorsList = (GList)GetChildAt(10);
			right = (GGroup)GetChildAt(11);
		}
	}
}
