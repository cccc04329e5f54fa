/*
 * Binds a castle appearance window's buttons, arrows, appearance and buff lists, icon label,
 * city-name input and center group to fields. This happens when FairyGUI constructs the window
 * from the castle package.
 */
using FairyGUI;

namespace UI.castle
{
	public class UIAppearance: GComponent
	{
		public GButton closeButton;
		public GList appearanceList;
		public GButton rightArrow;
		public GButton leftArrow;
		public GButton buyButton;
		public GButton changeButton;
		public GList buffList;
		public GLabel cityAppearanceIcon;
		public GTextInput cityNameLabel;
		public GButton defaultButton;
		public GGroup center;
		public const string URL = "ui://dgb1cygi9psi20";

		public static UIAppearance CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIAppearance).Namespace);
			return (UIAppearance)UIPackage.CreateObject("castle","Appearance");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			closeButton = (GButton)GetChildAt(2);
			appearanceList = (GList)GetChildAt(5);
			rightArrow = (GButton)GetChildAt(6);
			leftArrow = (GButton)GetChildAt(7);
			buyButton = (GButton)GetChildAt(8);
			changeButton = (GButton)GetChildAt(9);
			buffList = (GList)GetChildAt(11);
			cityAppearanceIcon = (GLabel)GetChildAt(12);
			// Children 0, 1, 3, 4 and 10 stay unbound. cityNameLabel must be an input text child,
			// or this cast throws.
			cityNameLabel = (GTextInput)GetChildAt(13);
			defaultButton = (GButton)GetChildAt(14);
			center = (GGroup)GetChildAt(15);
		}
	}
}
