/*
 * Window that holds the list of armor presets, with a close button and a centered group.
 * CreateInstance builds it from the role package, and ConstructFromXML binds the children by
 * index.
 */
using FairyGUI;

namespace UI.role
{
	public class UIPreArmors : GComponent
	{
		public GList preArmorList;
		public GButton closeButton;
		public GGroup center;

		public const string URL = "ui://bwkihyt8o9k5m";

		public UIPreArmors() { }

		public static UIPreArmors CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UIPreArmors).Namespace);
			return (UIPreArmors)UIPackage.CreateObject("role", "PreArmors");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Children 0, 1, 4 and 5 are left unbound.
			preArmorList = (GList)GetChildAt(2);
			closeButton = (GButton)GetChildAt(3);
			center = (GGroup)GetChildAt(6);
		}
	}
}
