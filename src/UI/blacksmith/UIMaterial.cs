/*
 * Binds the blacksmith material panel's three controllers and its children to fields when FairyGUI
 * constructs the panel from the package. The children include two nested UIFuseDivideTransition
 * components. The base call must run first, because it creates the children that the GetChildAt
 * calls read.
 */
using FairyGUI;

namespace UI.blacksmith
{
	public class UIMaterial: GComponent
	{
		public Controller tabControl;
		public Controller qualityChange;
		public Controller titleControl;
		public GButton closeButton;
		public GLabel targetMaterial;
		public GLabel targetGem;
		public GTextField materialName;
		public GTextField materialDesc;
		public GList gemAttrList;
		public GList materialList;
		public UIFuseDivideTransition fuseTrans;
		public UIFuseDivideTransition divideTrans;
		public GButton fuseButton;
		public GButton fuseAllButton;
		public GGraph fuseHolder;
		public GGroup center;
		public const string URL = "ui://tvbo9qu4fh0b30";

		public static UIMaterial CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIMaterial).Namespace);
			return (UIMaterial)UIPackage.CreateObject("blacksmith","Material");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			tabControl = GetControllerAt(0);
			qualityChange = GetControllerAt(1);
			titleControl = GetControllerAt(2);
			// Children 0, 1, 3 to 7, 13, 14, 16 and 17 stay unbound. The bound indexes must keep
			// matching the editor's child order.
			closeButton = (GButton)GetChildAt(2);
			targetMaterial = (GLabel)GetChildAt(8);
			targetGem = (GLabel)GetChildAt(9);
			materialName = (GTextField)GetChildAt(10);
			materialDesc = (GTextField)GetChildAt(11);
			gemAttrList = (GList)GetChildAt(12);
			materialList = (GList)GetChildAt(15);
			// This cast succeeds only if blacksmithBinder.BindAll registered
			// UIFuseDivideTransition.URL before this panel was created. Otherwise the child is
			// built as a plain component and the cast throws.
			fuseTrans = (UIFuseDivideTransition)GetChildAt(18);
			divideTrans = (UIFuseDivideTransition)GetChildAt(19);
			fuseButton = (GButton)GetChildAt(20);
			fuseAllButton = (GButton)GetChildAt(21);
			fuseHolder = (GGraph)GetChildAt(22);
			center = (GGroup)GetChildAt(23);
		}
	}
}
