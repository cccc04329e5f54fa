/*
 * Builds the wall defence panel from the wall package and exposes its controller and children as
 * public fields for other code to fill and wire. ConstructFromXML reads them by position after
 * base construction has built the children, so every index must match the package layout, and
 * children without a field are skipped.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.wall
{
	public class UIWallDefence : GComponent
	{
		public Controller stateShow;
		public GLabel backImg;
		public GButton closeButton;
		public GButton detailButton;
		public GProgressBar wallHpPb;
		public GButton repairButton;
		public GTextField autoRepairLabel;
		public GTextField fireSpeedLabel;
		public GTextField fireTimeLabel;
		public GGroup fireGp;
		public GTextField durableTip;
		public GButton extinguishButton;
		public GTextField goodsCount;
		public GLabel thingIcon;
		public GLabel titleLabel;
		public GGroup center;
		public const string URL = "ui://58v0wd42ss8v0";

		public static UIWallDefence CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIWallDefence).Namespace);
			return (UIWallDefence)UIPackage.CreateObject("wall", "WallDefence");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// If the layout changes, a child of the wrong type at an index fails its cast here
			// rather than later when the field is used.
			stateShow = GetControllerAt(0);
			backImg = (GLabel)GetChildAt(2);
			closeButton = (GButton)GetChildAt(3);
			detailButton = (GButton)GetChildAt(4);
			wallHpPb = (GProgressBar)GetChildAt(6);
			repairButton = (GButton)GetChildAt(7);
			autoRepairLabel = (GTextField)GetChildAt(9);
			fireSpeedLabel = (GTextField)GetChildAt(11);
			fireTimeLabel = (GTextField)GetChildAt(13);
			fireGp = (GGroup)GetChildAt(14);
			durableTip = (GTextField)GetChildAt(15);
			extinguishButton = (GButton)GetChildAt(16);
			goodsCount = (GTextField)GetChildAt(17);
			thingIcon = (GLabel)GetChildAt(18);
			titleLabel = (GLabel)GetChildAt(20);
			center = (GGroup)GetChildAt(21);
		}
	}
}
