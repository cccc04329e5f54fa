/*
 * Binds one expandable group of the task log: an expand controller, the task icon and name, a
 * click area, the nested log list and a state icon. It attaches no handlers; toggling the expand
 * controller is left to whoever owns the group.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.union
{
	public class UITaskLogGroup : GComponent
	{
		public Controller extendControl;
		public GLoader TaskIcon;
		public GTextField taskNameLabel;
		public GGraph clickArea;
		public GList logList;
		public GLoader stateIcon;

		public const string URL = "ui://ndxf9vu1qeom11";

		public static UITaskLogGroup CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UITaskLogGroup).Namespace);
            return (UITaskLogGroup)UIPackage.CreateObject("union", "TaskLogGroup");
        }

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
            
			this.extendControl = this.GetControllerAt(0);
			this.TaskIcon = (GLoader)this.GetChildAt(1);
			this.taskNameLabel = (GTextField)this.GetChildAt(2);
			// Child 3 is skipped, so the click area, list and state icon are at 4, 5 and 6.
			this.clickArea = (GGraph)this.GetChildAt(4);
			this.logList = (GList)this.GetChildAt(5);
			this.stateIcon = (GLoader)this.GetChildAt(6);
		}
	}
}
