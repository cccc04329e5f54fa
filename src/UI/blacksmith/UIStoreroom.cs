/*
 * Binds the blacksmith storeroom window's two controllers and its title, buttons, store list and
 * right group to fields after FairyGUI builds it from the package.
 */
using FairyGUI;

namespace UI.blacksmith
{
	public class UIStoreroom: GComponent
	{
		public Controller tabControl;
		public Controller partType;
		public GLabel backImg;
		public GLabel windowTitle;
		public GButton closeButton;
		public GButton diamondLabel;
		public GButton originButton;
		public GList storeList;
		public GGroup right;
		public const string URL = "ui://tvbo9qu4krjv1y";

		public static UIStoreroom CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIStoreroom).Namespace);
			return (UIStoreroom)UIPackage.CreateObject("blacksmith","Storeroom");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			tabControl = GetControllerAt(0);
			partType = GetControllerAt(1);
			backImg = (GLabel)GetChildAt(0);
			windowTitle = (GLabel)GetChildAt(2);
			closeButton = (GButton)GetChildAt(3);
			diamondLabel = (GButton)GetChildAt(4);
			// Children 1, 5 to 26 and 28 are not bound. Index 27 must stay a button in the editor
			// layout, or this cast fails.
			originButton = (GButton)GetChildAt(27);
			storeList = (GList)GetChildAt(29);
			right = (GGroup)GetChildAt(30);
		}
	}
}
