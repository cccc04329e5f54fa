/*
 * Typed access to the summon package's SummonThings component: a type controller and its children,
 * bound by position in ConstructFromXML after the base build.
 */
namespace UI.summon
{
	public class UISummonThings : FairyGUI.GComponent
	{
		public FairyGUI.Controller type;
		public FairyGUI.GImage backLeft;
		public FairyGUI.GImage backRight;
		public FairyGUI.GList thingsList;
		public FairyGUI.GGraph openHolder;
		public FairyGUI.GGraph advOpenHolder;
		public FairyGUI.GGroup lineInfo;
		public FairyGUI.GButton closeButton;
		public UIButtonSummon summonButton;
		public FairyGUI.GGroup center;
		public const string URL = "ui://qf331dgikpcla";

		public static UISummonThings CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UISummonThings).Namespace);
			return ((UISummonThings)(FairyGUI.UIPackage.CreateObject("summon", "SummonThings")));
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// The type controller sits at index 0, the only controller read here.
			this.type = this.GetControllerAt(0);
			this.backLeft = (FairyGUI.GImage)(this.GetChildAt(3));
			this.backRight = (FairyGUI.GImage)(this.GetChildAt(4));
			this.thingsList = (FairyGUI.GList)(this.GetChildAt(5));
			this.openHolder = (FairyGUI.GGraph)(this.GetChildAt(6));
			this.advOpenHolder = (FairyGUI.GGraph)(this.GetChildAt(7));
			this.lineInfo = (FairyGUI.GGroup)(this.GetChildAt(11));
			this.closeButton = (FairyGUI.GButton)(this.GetChildAt(12));
			// summonButton needs the UIButtonSummon mapping from summonBinder.BindAll; without it
			// this cast throws.
			this.summonButton = (UIButtonSummon)(this.GetChildAt(13));
			this.center = (FairyGUI.GGroup)(this.GetChildAt(14));
		}
	}
}
