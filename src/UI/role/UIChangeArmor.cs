/*
 * Typed wrapper for the role package's ChangeArmor panel. After FairyGUI builds it from XML,
 * ConstructFromXML binds six controllers and the panel's lists, buttons, text fields,
 * current-armor item, view-position component and center group by index. armorNow and viewPos are
 * cast to this program's own classes, which works only if those items are registered as extensions
 * before the panel is created.
 */
namespace UI.role {
	using FairyGUI;
	public class UIChangeArmor : FairyGUI.GComponent {
		public FairyGUI.Controller EquipState;
		public FairyGUI.Controller buttonState;
		public FairyGUI.Controller colorState;
		public FairyGUI.Controller levelState;
		public FairyGUI.Controller suitState;
		public FairyGUI.Controller rightState;
		public FairyGUI.GList armorAvailableList;
		public FairyGUI.GButton closeButton;
		public FairyGUI.GLabel changeArmorNameTxt;
		public FairyGUI.GButton gotoBlacksmithButton;
		public FairyGUI.GTextField limitLevel;
		public FairyGUI.GList buffList;
		public UIArmorItem armorNow;
		public FairyGUI.GTextField armorName;
		public FairyGUI.GTextField suitTxt;
		public FairyGUI.GButton suitDetailButton;
		public UIViewPos viewPos;
		public FairyGUI.GButton unequipButton;
		public FairyGUI.GButton equipButton;
		public FairyGUI.GGroup center;
		public const string URL = "ui://bwkihyt8o9k5o";

		public UIChangeArmor() {
		}
		public static UIChangeArmor CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UIChangeArmor).Namespace);
			return (UIChangeArmor)UIPackage.CreateObject("role", "ChangeArmor");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.EquipState = this.GetControllerAt(0);
			this.buttonState = this.GetControllerAt(1);
			this.colorState = this.GetControllerAt(2);
			this.levelState = this.GetControllerAt(3);
			this.suitState = this.GetControllerAt(4);
			this.rightState = this.GetControllerAt(5);
			// Child indices skip children that have no field. Each one must match the package's
			// order, or the direct casts throw InvalidCastException.
			this.armorAvailableList = (FairyGUI.GList)this.GetChildAt(1);
			this.closeButton = (FairyGUI.GButton)this.GetChildAt(2);
			this.changeArmorNameTxt = (FairyGUI.GLabel)this.GetChildAt(3);
			this.gotoBlacksmithButton = (FairyGUI.GButton)this.GetChildAt(4);
			this.limitLevel = (FairyGUI.GTextField)this.GetChildAt(9);
			this.buffList = (FairyGUI.GList)this.GetChildAt(11);
			// Because armorNow is a UIArmorItem, callers can use InitData or SetArmorData on the
			// panel's current-armor slot directly.
			this.armorNow = (UIArmorItem)this.GetChildAt(12);
			this.armorName = (FairyGUI.GTextField)this.GetChildAt(13);
			this.suitTxt = (FairyGUI.GTextField)this.GetChildAt(14);
			this.suitDetailButton = (FairyGUI.GButton)this.GetChildAt(15);
			this.viewPos = (UIViewPos)this.GetChildAt(18);
			this.unequipButton = (FairyGUI.GButton)this.GetChildAt(19);
			this.equipButton = (FairyGUI.GButton)this.GetChildAt(20);
			this.center = (FairyGUI.GGroup)this.GetChildAt(25);
		}
	}
}
