/*
 * Binds the prison package's LockFigure component. CreateInstance adds the package before building
 * it. ConstructFromXML then takes two buttons, an icon label, a text field, a list and a group
 * from fixed child positions, skipping 0, 1, 4 and 8.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.prison
{
	public class UILockFigure : GComponent
	{
		public GButton closeButton;
		public GButton useButton;
		public GLabel goodsIcon;
		public GTextField ownLabel;
		public GList figureList;
		public GGroup center;
		public const string URL = "ui://hismbheortr03";

		public static UILockFigure CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UILockFigure).Namespace);
			return (UILockFigure)UIPackage.CreateObject("prison", "LockFigure");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			closeButton = (GButton)GetChildAt(2);
			useButton = (GButton)GetChildAt(3);
			goodsIcon = (GLabel)GetChildAt(5);
			ownLabel = (GTextField)GetChildAt(6);
			figureList = (GList)GetChildAt(7);
			center = (GGroup)GetChildAt(9);
		}
	}
}
