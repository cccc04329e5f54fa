/*
 * Gives typed access to the CastleUpgradeReward view: a title, a close button, two lists, a group,
 * one controller and two transitions. ConstructFromXML fills these after base construction, from
 * fixed controller, child and transition positions.
 */
namespace UI.castle
{
	public class UICastleUpgradeReward : FairyGUI.GComponent
	{
		public FairyGUI.Controller showState;
		public FairyGUI.GLabel titleTxt;
		public FairyGUI.GButton closeButton;
		public FairyGUI.GList itemList;
		public FairyGUI.GList resList;
		public FairyGUI.GGroup center;
		public FairyGUI.Transition t0;
		public FairyGUI.Transition t3;
		public const string URL = "ui://dgb1cygiapae2b";
        
		public static UICastleUpgradeReward CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UICastleUpgradeReward).Namespace);
            return (UICastleUpgradeReward)FairyGUI.UIPackage.CreateObject("castle", "CastleUpgradeReward");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			showState = GetControllerAt(0);
			titleTxt = (FairyGUI.GLabel)GetChildAt(3);
			closeButton = (FairyGUI.GButton)GetChildAt(4);
			itemList = (FairyGUI.GList)GetChildAt(5);
			resList = (FairyGUI.GList)GetChildAt(7);
			center = (FairyGUI.GGroup)GetChildAt(9);
			// Transitions are indexed apart from children, starting at 0.
			t0 = GetTransitionAt(0);
			// The field is named t3 but holds the transition at index 1.
			t3 = GetTransitionAt(1);
		}
	}
}
