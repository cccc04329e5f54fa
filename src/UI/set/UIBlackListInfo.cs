/*
 * Binds the blacklist panel from the "set" package: a close button, the list of blocked players,
 * an empty-list tip and the centered group.
 */
namespace UI.set{
	using manager;
	using FairyGUI;
	using FairyGUI.Utils;
	public class UIBlackListInfo : GComponent {
		public GButton closeButton;
		public GList blackList;
		public GLabel emptyTip;
		public GGroup center;
		public const string URL = "ui://fjqv0r2ph1pjb";

		public static UIBlackListInfo CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UIBlackListInfo).Namespace) ;
			return (UIBlackListInfo)UIPackage.CreateObject("set", "BlackListInfo");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			// Children are bound by index; index 0 and 3 are children with no field.
			closeButton = (GButton)GetChildAt(1);
			blackList = (GList)GetChildAt(2);
			emptyTip = (GLabel)GetChildAt(4);
			center = (GGroup)GetChildAt(5);
		}
	}
}
