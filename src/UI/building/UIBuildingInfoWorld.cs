/*
 * Binds a building's in-world info component: its three controllers, plus children 0 to 6 in
 * order. Those children are the progress bar, upgrade icon, upgrade group, lock image, nested time
 * label, nested status icon and name label.
 */
using FairyGUI;

namespace UI.building
{
	public class UIBuildingInfoWorld: GComponent
	{
		public Controller progressing;
		public Controller status;
		public Controller nameVisible;
		public GProgressBar progress;
		public GLabel upgradeIcon;
		public GGroup upgradeProgress;
		public GImage lockIcon;
		public UITimeLabel timeHeadLabel;
		public UIStatusIcon statusIcon;
		public GLabel buildingName;
		public const string URL = "ui://ckpnh6tdqhwjx";

		public static UIBuildingInfoWorld CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIBuildingInfoWorld).Namespace);
			return (UIBuildingInfoWorld)UIPackage.CreateObject("building","BuildingInfoWorld");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			progressing = GetControllerAt(0);
			status = GetControllerAt(1);
			nameVisible = GetControllerAt(2);
			progress = (GProgressBar)GetChildAt(0);
			upgradeIcon = (GLabel)GetChildAt(1);
			upgradeProgress = (GGroup)GetChildAt(2);
			lockIcon = (GImage)GetChildAt(3);
			// The UITimeLabel and UIStatusIcon casts hold only if buildingBinder.BindAll
			// registered both items before this component was created.
			timeHeadLabel = (UITimeLabel)GetChildAt(4);
			statusIcon = (UIStatusIcon)GetChildAt(5);
			buildingName = (GLabel)GetChildAt(6);
		}
	}
}
