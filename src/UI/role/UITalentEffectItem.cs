/*
 * One row of a talent effect list: a line-style controller plus the order text and buff value
 * text, bound by display index after the "role" package is added.
 */
namespace UI.role{
	using manager;
	using FairyGUI;
	using FairyGUI.Utils;
	public class UITalentEffectItem : GComponent {
		public Controller lineState;
		public GTextField sortTxt;
		public GTextField buffValueTxt;
		public const string URL = "ui://bwkihyt8o9k51d";

		public static UITalentEffectItem CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UITalentEffectItem).Namespace) ;
			return (UITalentEffectItem)UIPackage.CreateObject("role", "TalentEffectItem");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			lineState = GetControllerAt(0);
			sortTxt = (GTextField)GetChildAt(2);
			buffValueTxt = (GTextField)GetChildAt(3);
		}
	}
}
