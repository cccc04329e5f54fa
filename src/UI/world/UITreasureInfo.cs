/*
 * Binds the TreasureInfo asset of the "world" package. It exposes a type controller plus the
 * title, close button, icon, location, user name, state, speed button, progress bar and center
 * group, each fetched by child index.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.world
{
	public class UITreasureInfo : GComponent
	{
		public Controller typeControl;
		public GLabel dialogTitleLabel;
		public GButton closeButton;
		public GLabel treasureMapIcon;
		public GTextField locationLabel;
		public GTextField userName;
		public GTextField stateLabel;
		public GButton speedButton;
		public GProgressBar digProgress;
		public GGroup center;
		public const string URL = "ui://i60idwkia8924";

		public static UITreasureInfo CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UITreasureInfo).Namespace);
			return (UITreasureInfo)UIPackage.CreateObject("world", "TreasureInfo");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			typeControl = GetControllerAt(0);
			dialogTitleLabel = (GLabel)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
			treasureMapIcon = (GLabel)GetChildAt(3);
			locationLabel = (GTextField)GetChildAt(4);
			// Child indices 5, 8, 9, 11 and 13 are not bound, and the casts rely on the asset
			// keeping this exact order.
			userName = (GTextField)GetChildAt(6);
			stateLabel = (GTextField)GetChildAt(7);
			speedButton = (GButton)GetChildAt(10);
			digProgress = (GProgressBar)GetChildAt(12);
			center = (GGroup)GetChildAt(14);
		}
	}
}
