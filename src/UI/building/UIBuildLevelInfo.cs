/*
 * Binds a building level-info window's title, close button, nested UILevelInfoTable and right
 * group to fields on construction.
 */
using FairyGUI;

namespace UI.building
{
	public class UIBuildLevelInfo: GComponent
	{
		public GLabel windowTitle;
		public GButton closeButton;
		public UILevelInfoTable infoCom;
		public GGroup right;
		public const string URL = "ui://ckpnh6tddrj0n";

		public static UIBuildLevelInfo CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIBuildLevelInfo).Namespace);
			return (UIBuildLevelInfo)UIPackage.CreateObject("building","BuildLevelInfo");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			windowTitle = (GLabel)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
			// This cast relies on buildingBinder.BindAll having registered the UILevelInfoTable
			// item before this window was created.
			infoCom = (UILevelInfoTable)GetChildAt(4);
			right = (GGroup)GetChildAt(5);
		}
	}
}
