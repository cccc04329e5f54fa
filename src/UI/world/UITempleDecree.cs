/*
 * Binds the "world" package's TempleDecree asset to typed fields, so callers reach the close
 * button, NPC holder graph, decree list and center group by name rather than by child index.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.world
{
	public class UITempleDecree : GComponent
	{
		public GButton closeButton;
		public GGraph npcHolder;
		public GList decreeList;
		public GGroup center;
		public const string URL = "ui://i60idwkidc8nu";

		public static UITempleDecree CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UITempleDecree).Namespace);
			return (UITempleDecree)UIPackage.CreateObject("world", "TempleDecree");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Children are fetched by position, so indices 0, 2, 3 and 5 stay unbound, and
			// reordering the asset's children breaks these casts.
			closeButton = (GButton)GetChildAt(1);
			npcHolder = (GGraph)GetChildAt(4);
			decreeList = (GList)GetChildAt(6);
			center = (GGroup)GetChildAt(7);
		}
	}
}
