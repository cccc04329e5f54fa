/*
 * Wraps the UnionCastleBuff asset of the "world" package, exposing only its close button and buff
 * list.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.world
{
	public class UIUnionCastleBuff : GComponent
	{
		public GButton closeButton;
		public GList buffList;
		public const string URL = "ui://i60idwkiukmrl";

		public static UIUnionCastleBuff CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIUnionCastleBuff).Namespace);
			return (UIUnionCastleBuff)UIPackage.CreateObject("world", "UnionCastleBuff");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child indices 2 and 5 must match the asset's layout for these casts to succeed.
			closeButton = (GButton)GetChildAt(2);
			buffList = (GList)GetChildAt(5);
		}
	}
}
