/*
 * Binds the prison package's Prisoner window. CreateInstance adds the package and creates the
 * object, and FairyGUI then calls ConstructFromXML to fill the controller, buttons, labels, list
 * and group fields.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.prison
{
	public class UIPrisoner : GComponent
	{
		public Controller buffActive;
		public GButton closeButton;
		public GLoader backImg;
		public GTextField prisonerLabel;
		public GLabel boostLabel;
		public GTextField maxLvLabel;
		public GLabel noPrisonTip;
		public GList prisonerList;
		public GGroup center;
		public const string URL = "ui://hismbheoi8uzh";

		public static UIPrisoner CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIPrisoner).Namespace);
			return (UIPrisoner)UIPackage.CreateObject("prison", "Prisoner");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			// Only controller 0 is read. Children 0 and 1 have no field, so positions start at 2
			// and must match the editor order.
			buffActive = GetControllerAt(0);
			closeButton = (GButton)GetChildAt(2);
			backImg = (GLoader)GetChildAt(3);
			prisonerLabel = (GTextField)GetChildAt(4);
			boostLabel = (GLabel)GetChildAt(5);
			maxLvLabel = (GTextField)GetChildAt(6);
			noPrisonTip = (GLabel)GetChildAt(7);
			prisonerList = (GList)GetChildAt(8);
			center = (GGroup)GetChildAt(9);
		}
	}
}
