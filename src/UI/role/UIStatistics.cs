/*
 * Statistics window with a title label, a close button, the list that holds the category blocks,
 * and a centered group. CreateInstance builds it from the role package, and ConstructFromXML binds
 * the children by index.
 */
using FairyGUI;

namespace UI.role
{
	public class UIStatistics : GComponent
	{
		public GLabel titleTxt;
		public GButton closeButton;
		public GList statisticsList;
		public GGroup center;

		public const string URL = "ui://bwkihyt8l0ri9";

		public UIStatistics() {}
		
		public static UIStatistics CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UIStatistics).Namespace);
			return (UIStatistics)UIPackage.CreateObject("role", "Statistics");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 is left unbound.
			titleTxt = (GLabel)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
			statisticsList = (GList)GetChildAt(3);
			center = (GGroup)GetChildAt(4);
		}
	}
}
