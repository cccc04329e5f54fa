/*
 * Wraps the prison package's CaptiveDetail component and exposes its controller and named children
 * as typed fields. CreateInstance adds the package and then builds the object. FairyGUI then calls
 * ConstructFromXML, which fills the fields.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.prison
{
	public class UICaptiveDetail : GComponent
	{
		public Controller stateShow;
		public GButton closeButton;
		public UIInprisonCom cageHero;
		public GLoader backImg;
		public GProgressBar waitingPb;
		public GTextField leftTimeLabel;
		public GTextField stateLabel;
		public GTextField prisonerLevel;
		public GTextField prisonerName;
		public GLabel crystalIcon;
		public GTextField ransomCount;
		public GButton ransomButton;
		public GButton releaseButton;
		public GButton emailButton;
		public GButton lockHeadButton;
		public GButton killButton;
		public GGroup center;
		public const string URL = "ui://hismbheojwwo2";

		public static UICaptiveDetail CreateInstance()
		{
			// UIManager is handed the full namespace string ("UI.prison"). The cast below holds
			// only once prisonBinder.BindAll has registered this class for URL; otherwise
			// CreateObject yields a plain GComponent.
			UIManager.Inst.AddPackage(typeof(UICaptiveDetail).Namespace);
			return (UICaptiveDetail)UIPackage.CreateObject("prison", "CaptiveDetail");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			// Children are fetched by their position in the editor layout. Positions 0, 1, 6, 7, 9
			// and 13 have no field, and reordering children in the editor breaks these casts.
			stateShow = GetControllerAt(0);
			closeButton = (GButton)GetChildAt(2);
			cageHero = (UIInprisonCom)GetChildAt(3);
			backImg = (GLoader)GetChildAt(4);
			waitingPb = (GProgressBar)GetChildAt(5);
			leftTimeLabel = (GTextField)GetChildAt(8);
			stateLabel = (GTextField)GetChildAt(10);
			prisonerLevel = (GTextField)GetChildAt(11);
			prisonerName = (GTextField)GetChildAt(12);
			crystalIcon = (GLabel)GetChildAt(14);
			ransomCount = (GTextField)GetChildAt(15);
			ransomButton = (GButton)GetChildAt(16);
			releaseButton = (GButton)GetChildAt(17);
			emailButton = (GButton)GetChildAt(18);
			lockHeadButton = (GButton)GetChildAt(19);
			killButton = (GButton)GetChildAt(20);
			center = (GGroup)GetChildAt(21);
		}
	}
}
