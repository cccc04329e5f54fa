/*
 * One row of the temple occupation popup, holding a stage text and a time text that
 * UITempleInfoPop fills from each config entry.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.world
{
	public class UITempleOccupyItem : GLabel
	{
		public GTextField stageTxt;
		public GTextField timeTxt;
		public const string URL = "ui://i60idwkibx6nw1h";

		public static UITempleOccupyItem CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UITempleOccupyItem).Namespace);
			return (UITempleOccupyItem)UIPackage.CreateObject("world", "TempleOccupyItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Both fields are the asset's first two children by index.
			stageTxt = (GTextField)GetChildAt(0);
			timeTxt = (GTextField)GetChildAt(1);
		}
	}
}
