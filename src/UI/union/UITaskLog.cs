/*
 * Binds the task log window's title, close button, group list, empty-state label and centre group
 * by child index. No behaviour is attached here.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.union
{
	public class UITaskLog : GComponent
	{
		public GLabel titleLabel;
		public GButton closeButton;
		public GList logGroupList;
		public GLabel emptyCom;
		public GGroup center;

		public const string URL = "ui://ndxf9vu1qeomz";

		public static UITaskLog CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UITaskLog).Namespace);
            return (UITaskLog)UIPackage.CreateObject("union", "TaskLog");

		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			this.titleLabel = (GLabel)this.GetChildAt(1);
			this.closeButton = (GButton)this.GetChildAt(2);
			// Children 3 to 6 are skipped, so the list, the empty label and the group sit at
			// indices 7, 8 and 9.
			this.logGroupList = (GList)this.GetChildAt(7);
			this.emptyCom = (GLabel)this.GetChildAt(8);

			this.center = (GGroup)this.GetChildAt(9);
		}
	}
}
