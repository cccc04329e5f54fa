/*
 * Binds a castle hero-appointing window's operateFlag controller, hero list, arrows, save and
 * close buttons and three nested UIPositionHeroEffect components to fields. This happens once
 * FairyGUI has built the window from the castle package.
 */
using FairyGUI;

namespace UI.castle
{
	public class UIAppointHeros: GComponent
	{
		public Controller operateFlag;
		public GLabel windowTitle;
		public GButton closeButton;
		public GList heroList;
		public GButton rightArrow;
		public GButton leftArrow;
		public GButton saveButton;
		public UIPositionHeroEffect selectHero;
		public UIPositionHeroEffect curChangeHero;
		public UIPositionHeroEffect targetChangeHero;
		public GGroup center;
		public const string URL = "ui://dgb1cygit3skm";

		public static UIAppointHeros CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIAppointHeros).Namespace);
			return (UIAppointHeros)UIPackage.CreateObject("castle","AppointHeros");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			operateFlag = GetControllerAt(0);
			windowTitle = (GLabel)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
			heroList = (GList)GetChildAt(5);
			rightArrow = (GButton)GetChildAt(6);
			leftArrow = (GButton)GetChildAt(7);
			saveButton = (GButton)GetChildAt(8);
			// These three casts need the UIPositionHeroEffect item registered with UIObjectFactory
			// before the window is created. Children 0, 3, 4, 12 and 13 are not bound.
			selectHero = (UIPositionHeroEffect)GetChildAt(9);
			curChangeHero = (UIPositionHeroEffect)GetChildAt(10);
			targetChangeHero = (UIPositionHeroEffect)GetChildAt(11);
			center = (GGroup)GetChildAt(14);
		}
	}
}
