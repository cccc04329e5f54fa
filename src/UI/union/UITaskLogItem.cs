/*
 * Binds one line of the task log, a position icon, a user name and the action text, by child
 * indices 0 to 2, with no behaviour of its own.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.union
{
	public class UITaskLogItem : GComponent
	{
		public GLoader unionPosIcon;
		public GTextField userNameLabel;
		public GTextField doThingLabel;

		public const string URL = "ui://ndxf9vu1qeom12";

		public static UITaskLogItem CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UITaskLogItem).Namespace);
            return (UITaskLogItem)UIPackage.CreateObject("union", "TaskLogItem");
        }

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			this.unionPosIcon = (GLoader)this.GetChildAt(0);
			this.userNameLabel = (GTextField)this.GetChildAt(1);
			this.doThingLabel = (GTextField)this.GetChildAt(2);
		}
	}
}
