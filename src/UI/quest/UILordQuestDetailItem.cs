/*
 * Binds the quest package's LordQuestDetailItem row: three controllers and four children taken by
 * position. UILordQuestItem's renderer sets the controller pages, the description, the button
 * handlers and tid, which it fills with the config task's Id.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.quest
{
	public class UILordQuestDetailItem : GComponent
	{
		public Controller State;
		public Controller ButtonState;
		public Controller typeState;
		public GButton claimButton;
		public GButton gotoButton;
		public GTextField descTxt;
		public GLoader recommendIcon;
		public const string URL = "ui://ndmxnd8tnqie5";
		public string tid;

		public static UILordQuestDetailItem CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UILordQuestDetailItem).Namespace);
			return (UILordQuestDetailItem)UIPackage.CreateObject("quest", "LordQuestDetailItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			State = GetControllerAt(0);
			ButtonState = GetControllerAt(1);
			typeState = GetControllerAt(2);
			claimButton = (GButton)GetChildAt(4);
			gotoButton = (GButton)GetChildAt(5);
			descTxt = (GTextField)GetChildAt(6);
			recommendIcon = (GLoader)GetChildAt(7);
		}
	}
}
