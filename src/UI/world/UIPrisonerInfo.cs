/*
 * Binds a prisoner dialog from the "world" package: a type controller, close button, the prisoner
 * list at child 7, a text at child 8 for when it has no entries, and a center group.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.world
{
	public class UIPrisonerInfo : GComponent
	{
		public Controller typeControl;
		public GButton closeButton;
		public GList prisonerList;
		public GTextField noPrisonerTxt;
		public GGroup center;
		public const string URL = "ui://i60idwkia8929";

		public static UIPrisonerInfo CreateInstance()
		{
			// The package is added before CreateObject so the "world" package is loaded when the
			// component is built.
			UIManager.Inst.AddPackage(typeof(UIPrisonerInfo).Namespace);
			return (UIPrisonerInfo)UIPackage.CreateObject("world", "PrisonerInfo");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			typeControl = GetControllerAt(0);
			closeButton = (GButton)GetChildAt(2);
			prisonerList = (GList)GetChildAt(7);
			noPrisonerTxt = (GTextField)GetChildAt(8);
			center = (GGroup)GetChildAt(9);
		}
	}
}
