/*
 * Binds the controls of the recruitment settings panel by child index: a controller, a title,
 * close and confirm buttons, a checkbox and a power input. No behaviour is attached here. Children
 * 0, 4, 5 and 6 are left unbound, so the indices must follow the layout order.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.union
{
	public class UIRecruitSetting : GComponent
	{
		public Controller settingControl;
		public GLabel title;
		public GButton closeButton;
		public GButton confirmButton;
		public GButton freeAddCheck;
		public GLabel inputBack;
		public GLabel powerInput;

		public const string URL = "ui://ndxf9vu1n5cs15";

		public static UIRecruitSetting CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIRecruitSetting).Namespace);
            return (UIRecruitSetting)UIPackage.CreateObject("union", "RecruitSetting");
        }

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
            
			this.settingControl = this.GetControllerAt(0);
			this.title = (GLabel)this.GetChildAt(1);
			this.closeButton = (GButton)this.GetChildAt(2);
			this.confirmButton = (GButton)this.GetChildAt(3);
			this.freeAddCheck = (GButton)this.GetChildAt(7);
			this.inputBack = (GLabel)this.GetChildAt(8);
			this.powerInput = (GLabel)this.GetChildAt(9);
		}
	}
}
