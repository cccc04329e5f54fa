/*
 * Binds a building upgrade window's type controller and its title, requirement and benefit lists,
 * build buttons, time text and groups to fields after FairyGUI builds it from the building
 * package.
 */
using FairyGUI;

namespace UI.building
{
	public class UIBuildUpgrade: GComponent
	{
		public Controller type;
		public GLabel windowTitle;
		public GButton closeButton;
		public GList requireList;
		public GButton fastBuildButton;
		public GTextField originBuildTime;
		public GButton buildButton;
		public GList benefitList;
		public GLabel otherBenefitDesc;
		public GGroup benefitGp;
		public GGroup right;
		public const string URL = "ui://ckpnh6tdjelx5";

		public static UIBuildUpgrade CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIBuildUpgrade).Namespace);
			return (UIBuildUpgrade)UIPackage.CreateObject("building","BuildUpgrade");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			type = GetControllerAt(0);
			windowTitle = (GLabel)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
			// Children 0, 3 and 8 are left unbound. The other indexes must keep matching the
			// editor's child order, or the casts throw.
			requireList = (GList)GetChildAt(4);
			fastBuildButton = (GButton)GetChildAt(5);
			originBuildTime = (GTextField)GetChildAt(6);
			buildButton = (GButton)GetChildAt(7);
			benefitList = (GList)GetChildAt(9);
			otherBenefitDesc = (GLabel)GetChildAt(10);
			benefitGp = (GGroup)GetChildAt(11);
			right = (GGroup)GetChildAt(12);
		}
	}
}
