/*
 * Extends GLabel for a name row from the "world" package, binding its first controller and the
 * value text at child 2; the label's own title comes from GLabel.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.world
{
	public class UINameItem : GLabel
	{
		public Controller lineState;
		public GTextField valueLabel;
		public const string URL = "ui://i60idwkim2lbpw24";

		public static UINameItem CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UINameItem).Namespace);
			return (UINameItem)UIPackage.CreateObject("world", "NameItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			lineState = GetControllerAt(0);
			valueLabel = (GTextField)GetChildAt(2);
		}
	}
}
