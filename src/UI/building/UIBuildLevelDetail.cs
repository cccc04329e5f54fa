/*
 * Binds a building detail panel's buttonShow controller and its name, description, effect list,
 * buttons, special-description text and groups to fields. This happens after the base builds the
 * component from the building package.
 */
using FairyGUI;

namespace UI.building
{
	public class UIBuildLevelDetail: GComponent
	{
		public Controller buttonShow;
		public GLabel buildingName;
		public GButton closeButton;
		public GTextField descText;
		public GList effectList;
		public GButton operateButton;
		public GButton detailButton;
		public GTextField specialDescTxt;
		public GGroup specialDescGroup;
		public GGroup right;
		public const string URL = "ui://ckpnh6tddrj0g";

		public static UIBuildLevelDetail CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIBuildLevelDetail).Namespace);
			return (UIBuildLevelDetail)UIPackage.CreateObject("building","BuildLevelDetail");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			buttonShow = GetControllerAt(0);
			buildingName = (GLabel)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
			descText = (GTextField)GetChildAt(4);
			effectList = (GList)GetChildAt(6);
			operateButton = (GButton)GetChildAt(7);
			detailButton = (GButton)GetChildAt(8);
			specialDescTxt = (GTextField)GetChildAt(9);
			// Children 0, 3, 5 and 10 are not bound. The child at index 11 must remain a group in
			// the editor layout for this cast to hold.
			specialDescGroup = (GGroup)GetChildAt(11);
			right = (GGroup)GetChildAt(12);
		}
	}
}
