/*
 * Typed wrapper for the "WarMainMask" item; after the base builds its children, ConstructFromXML
 * stores child 1, a graph, as maskArea.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.main
{
	public class UIWarMainMask : GComponent
	{
		public GGraph maskArea;
		public const string URL = "ui://cw6b9otjbezd8s";

		public static UIWarMainMask CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIWarMainMask).Namespace);
			return (UIWarMainMask)UIPackage.CreateObject("main", "WarMainMask");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			maskArea = (GGraph)GetChildAt(1);
		}
	}
}
