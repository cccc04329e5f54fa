/*
 * Typed view of the summon package's main Summon screen. ConstructFromXML caches its three
 * controllers, its transition and the children it needs, each by position. The two pairs of summon
 * buttons are UIButtonSummon, so summonBinder.BindAll must run before this view is built.
 */
namespace UI.summon
{
	public class UISummon : FairyGUI.GComponent
	{
		public FairyGUI.Controller luckyState;
		public FairyGUI.Controller norSummonState;
		public FairyGUI.Controller notch;
		public FairyGUI.GLabel backImg;
		public FairyGUI.GButton closeButton;
		public FairyGUI.GButton diamondLabel;
		public FairyGUI.GProgressBar luckyValuePb;
		public FairyGUI.GButton getHeroButton;
		public FairyGUI.GButton detailButton;
		public FairyGUI.GGraph lanseHolder;
		public FairyGUI.GGraph jinseHolder;
		public FairyGUI.GLabel norGoodsIcon;
		public FairyGUI.GTextField norGoodsOwn;
		public FairyGUI.GTextField freeCountLabel;
		public FairyGUI.GTextField cdTimeLabel;
		public FairyGUI.GButton norFreeSummonButton;
		public UIButtonSummon norSummonButton;
		public UIButtonSummon tenNorSummonButton;
		public FairyGUI.GLabel advGoodsIcon;
		public FairyGUI.GTextField advGoodsOwn;
		public UIButtonSummon advSummonButon;
		public UIButtonSummon tenSummonButton;
		public FairyGUI.GGroup center;
		public FairyGUI.Transition t0;
		public const string URL = "ui://qf331dgiqfj80";

		public static UISummon CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UISummon).Namespace);
			return ((UISummon)(FairyGUI.UIPackage.CreateObject("summon", "Summon")));
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Controllers are read as indices 0 to 2 in layout order; reordering them in the
			// layout would swap luckyState, norSummonState and notch.
			this.luckyState = this.GetControllerAt(0);
			this.norSummonState = this.GetControllerAt(1);
			this.notch = this.GetControllerAt(2);
			// Child 0 and skipped indices such as 6, 7, 10 and 12 are left unbound here.
			this.backImg = (FairyGUI.GLabel)(this.GetChildAt(1));
			this.closeButton = (FairyGUI.GButton)(this.GetChildAt(2));
			this.diamondLabel = (FairyGUI.GButton)(this.GetChildAt(3));
			this.luckyValuePb = (FairyGUI.GProgressBar)(this.GetChildAt(4));
			this.getHeroButton = (FairyGUI.GButton)(this.GetChildAt(5));
			this.detailButton = (FairyGUI.GButton)(this.GetChildAt(8));
			this.lanseHolder = (FairyGUI.GGraph)(this.GetChildAt(9));
			this.jinseHolder = (FairyGUI.GGraph)(this.GetChildAt(11));
			this.norGoodsIcon = (FairyGUI.GLabel)(this.GetChildAt(13));
			this.norGoodsOwn = (FairyGUI.GTextField)(this.GetChildAt(14));
			this.freeCountLabel = (FairyGUI.GTextField)(this.GetChildAt(15));
			this.cdTimeLabel = (FairyGUI.GTextField)(this.GetChildAt(16));
			this.norFreeSummonButton = (FairyGUI.GButton)(this.GetChildAt(18));
			// These casts throw if the ButtonSummon URL is unregistered, since FairyGUI would then
			// build a plain GButton.
			this.norSummonButton = (UIButtonSummon)(this.GetChildAt(19));
			this.tenNorSummonButton = (UIButtonSummon)(this.GetChildAt(20));
			this.advGoodsIcon = (FairyGUI.GLabel)(this.GetChildAt(23));
			this.advGoodsOwn = (FairyGUI.GTextField)(this.GetChildAt(24));
			this.advSummonButon = (UIButtonSummon)(this.GetChildAt(25));
			this.tenSummonButton = (UIButtonSummon)(this.GetChildAt(26));
			this.center = (FairyGUI.GGroup)(this.GetChildAt(28));
			this.t0 = this.GetTransitionAt(0);
		}
	}
}
