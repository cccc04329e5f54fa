/*
 * Wraps the role package's Detail component and binds three of its text fields by child index.
 */
namespace UI.role {
	using FairyGUI;
	public class UIDetail : FairyGUI.GComponent {
		public FairyGUI.GTextField leaderbuffValueTxt;
		public FairyGUI.GTextField buffName;
		public FairyGUI.GTextField buffValue;
		public const string URL = "ui://bwkihyt8l0rib";
		/// <summary>
		/// _buffId, _value and _type are public state that this class never reads. Only _type
		/// starts non-null, as an empty string.
		/// </summary>
		public string _buffId;
		public float _value;
		public string _type = string.Empty;

		public UIDetail() {
		}
		public static UIDetail CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UIDetail).Namespace);
			return (UIDetail)UIPackage.CreateObject("role", "Detail");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.leaderbuffValueTxt = (FairyGUI.GTextField)this.GetChildAt(0);
			this.buffName = (FairyGUI.GTextField)this.GetChildAt(2);
			this.buffValue = (FairyGUI.GTextField)this.GetChildAt(3);
		}
	}
}
