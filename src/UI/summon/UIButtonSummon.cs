/*
 * Summon-package button subclass that exposes its text field, taken from child index 3 once the
 * base class has built its children; its casts need summonBinder.BindAll first.
 */
namespace UI.summon
{
	public class UIButtonSummon : FairyGUI.GButton
	{
		public FairyGUI.GTextField label;
		public const string URL = "ui://qf331dgiysb35";

		public static UIButtonSummon CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIButtonSummon).Namespace);
			return ((UIButtonSummon)(FairyGUI.UIPackage.CreateObject("summon", "ButtonSummon")));
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			this.label = (FairyGUI.GTextField)(this.GetChildAt(3));
		}
	}
}
