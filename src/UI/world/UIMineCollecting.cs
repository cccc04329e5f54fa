/*
 * Wraps a component from the "world" package with no bound children, keeping only its first
 * transition in t0 for callers to play.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.world
{
	public class UIMineCollecting : GComponent
	{
		public Transition t0;
		public const string URL = "ui://i60idwki10azw1f";

		public static UIMineCollecting CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIMineCollecting).Namespace);
			return (UIMineCollecting)UIPackage.CreateObject("world", "MineCollecting");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			t0 = GetTransitionAt(0);
		}
	}
}
