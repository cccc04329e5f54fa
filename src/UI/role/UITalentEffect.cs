/*
 * Binds the talent effect popup from the "role" package: a name label, a description, a close
 * button and the list of per-level effects.
 */
namespace UI.role{
	using manager;
	using FairyGUI;
	using FairyGUI.Utils;
	public class UITalentEffect : GComponent {
		public GLabel talentNameTxt;
		public GTextField talentDescTxt;
		public GButton closeButton;
		public GList talentEffectList;
		public const string URL = "ui://bwkihyt8o9k51a";

		public static UITalentEffect CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UITalentEffect).Namespace) ;
			return (UITalentEffect)UIPackage.CreateObject("role", "TalentEffect");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			// Indices 0 and 4–7 are children with no field; the casts fail if the layout reorders
			// them.
			talentNameTxt = (GLabel)GetChildAt(1);
			talentDescTxt = (GTextField)GetChildAt(2);
			closeButton = (GButton)GetChildAt(3);
			talentEffectList = (GList)GetChildAt(8);
		}
	}
}
