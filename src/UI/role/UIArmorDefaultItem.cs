/*
 * Label wrapper for the role package's ArmorDefaultItem that exposes its first child image.
 * UIChangeArmorItem casts its non-store-armor cells to this type and sizes them to 128 by 130.
 */
namespace UI.role {
	using FairyGUI;
	public class UIArmorDefaultItem : FairyGUI.GLabel {
		public FairyGUI.GImage back;
		public const string URL = "ui://bwkihyt8t9un3w";

		public UIArmorDefaultItem() {
		}
		public static UIArmorDefaultItem CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UIArmorDefaultItem).Namespace);
			return (UIArmorDefaultItem)UIPackage.CreateObject("role", "ArmorDefaultItem");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.back = (FairyGUI.GImage)this.GetChildAt(0);
		}
	}
}
