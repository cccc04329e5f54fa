/*
 * Gives typed access to the CommonRewardUI dialog: an icon controller, a graph, close button,
 * title, nobility icon, a thing list and a centre group. ConstructFromXML binds these by position
 * after base construction.
 */
namespace UI.components
{
	public class UICommonRewardUI : FairyGUI.GComponent
	{
		public FairyGUI.Controller iconState;
		public FairyGUI.GGraph emptyItem;
		public FairyGUI.GButton closeButton;
		public FairyGUI.GLabel titleTxt;
		public FairyGUI.GLabel nobilityIcon;
		public FairyGUI.GList thingList;
		public FairyGUI.GGroup center;
		public const string URL = "ui://p6z618ofoff24s";
        
		public static UICommonRewardUI CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UICommonRewardUI).Namespace);
            return (UICommonRewardUI)FairyGUI.UIPackage.CreateObject("components", "CommonRewardUI");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			iconState = GetControllerAt(0);
			// The graph is a GGraph child, so a different element type at position 1 would make
			// this cast throw.
			emptyItem = (FairyGUI.GGraph)GetChildAt(1);
			closeButton = (FairyGUI.GButton)GetChildAt(4);
			titleTxt = (FairyGUI.GLabel)GetChildAt(5);
			nobilityIcon = (FairyGUI.GLabel)GetChildAt(6);
			thingList = (FairyGUI.GList)GetChildAt(8);
			center = (FairyGUI.GGroup)GetChildAt(9);
		}
	}
}
