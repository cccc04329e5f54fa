/*
 * Exposes a blacksmith panel's two controllers and its buttons, labels, lists, tip text and center
 * group as fields. CreateInstance loads the package and creates the object. FairyGUI then calls
 * ConstructFromXML, which reads each child by its index in the component's child list.
 */
using FairyGUI;

namespace UI.blacksmith
{
	public class UIGemInlay: GComponent
	{
		public Controller stateShow;
		public Controller isCanUpgrade;
		public GButton closeButton;
		public GLabel armorIcon;
		public GLabel armorName;
		public GList gemPositionList;
		public GList attrsList;
		public GButton upgradeButton;
		public GButton decomposeButton;
		public GTextField unlockTip;
		public GButton suitDetailButton;
		public GGroup center;
		public const string URL = "ui://tvbo9qu4zb2s2g";

		public static UIGemInlay CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIGemInlay).Namespace);
			return (UIGemInlay)UIPackage.CreateObject("blacksmith","GemInlay");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			stateShow = GetControllerAt(0);
			isCanUpgrade = GetControllerAt(1);
			// Controllers and children are separate lists, so index 1 here is a child and not the
			// second controller. If the child at an index has another type, the cast throws
			// InvalidCastException.
			closeButton = (GButton)GetChildAt(1);
			armorIcon = (GLabel)GetChildAt(3);
			armorName = (GLabel)GetChildAt(4);
			gemPositionList = (GList)GetChildAt(5);
			attrsList = (GList)GetChildAt(7);
			upgradeButton = (GButton)GetChildAt(8);
			decomposeButton = (GButton)GetChildAt(9);
			unlockTip = (GTextField)GetChildAt(10);
			suitDetailButton = (GButton)GetChildAt(11);
			center = (GGroup)GetChildAt(12);
		}
	}
}
