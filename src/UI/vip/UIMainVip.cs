/*
 * Wraps the main VIP panel from the vip package: CreateInstance registers the package through
 * UIManager and builds the panel, and ConstructFromXML then caches its controller, transition and
 * chosen children in public fields for other code to drive. Children are taken by position, so the
 * fields stay correct only while the package keeps that order.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.vip
{
	public class UIMainVip : GComponent
	{
		public Controller topState;
		public GButton closeButton;
		public GLabel titleLabel;
		public GTextField nowVipTxt;
		public GProgressBar pointProgress;
		public GButton addPointButton;
		public GButton rightButton;
		public GButton leftButton;
		public UIVipContentItem vipContent;
		public UIArrowEffect1 arrowEffect;
		public GImage upNobilityFlag;
		public GGroup center;
		public Transition t0;
		public const string URL = "ui://b4m2ln7soo6y0";

		public static UIMainVip CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIMainVip).Namespace);
			return (UIMainVip)UIPackage.CreateObject("vip", "MainVip");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Skipped indexes are children without a field; each cast throws if the child at that
			// position has another type.
			topState = GetControllerAt(0);
			closeButton = (GButton)GetChildAt(1);
			titleLabel = (GLabel)GetChildAt(2);
			nowVipTxt = (GTextField)GetChildAt(5);
			pointProgress = (GProgressBar)GetChildAt(6);
			addPointButton = (GButton)GetChildAt(7);
			rightButton = (GButton)GetChildAt(10);
			leftButton = (GButton)GetChildAt(11);
			vipContent = (UIVipContentItem)GetChildAt(13);
			arrowEffect = (UIArrowEffect1)GetChildAt(14);
			upNobilityFlag = (GImage)GetChildAt(15);
			center = (GGroup)GetChildAt(16);
			t0 = GetTransitionAt(0);
		}
	}
}
