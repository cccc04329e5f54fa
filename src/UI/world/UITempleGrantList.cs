/*
 * Binds the TempleGrantList asset of the "world" package: a type controller, close button,
 * user-name list and center group, all resolved by position after the XML is built.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.world
{
	public class UITempleGrantList : GComponent
	{
		public Controller typeControl;
		public GButton closeButton;
		public GList userNameList;
		public GGroup center;
		public const string URL = "ui://i60idwkip1ady";

		public static UITempleGrantList CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UITempleGrantList).Namespace);
			return (UITempleGrantList)UIPackage.CreateObject("world", "TempleGrantList");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// The controller and child indices must match the asset. Children 0, 1 and 4 are
			// unbound.
			typeControl = GetControllerAt(0);
			closeButton = (GButton)GetChildAt(2);
			userNameList = (GList)GetChildAt(3);
			center = (GGroup)GetChildAt(5);
		}
	}
}
