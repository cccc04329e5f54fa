/*
 * Binds the building-list window's title, build button, building list, close button and right
 * group to fields when FairyGUI constructs it from the building package.
 */
using FairyGUI;

namespace UI.building
{
	public class UIBuild: GComponent
	{
		public GLabel windowTitle;
		public GButton buildButton;
		public GList buildingList;
		public GButton closeButton;
		public GGroup right;
		public const string URL = "ui://ckpnh6tdqjpg0";

		public static UIBuild CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIBuild).Namespace);
			return (UIBuild)UIPackage.CreateObject("building","Build");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 stays unbound, and the rest follow the editor's child order from 1 to 5.
			windowTitle = (GLabel)GetChildAt(1);
			buildButton = (GButton)GetChildAt(2);
			buildingList = (GList)GetChildAt(3);
			closeButton = (GButton)GetChildAt(4);
			right = (GGroup)GetChildAt(5);
		}
	}
}
