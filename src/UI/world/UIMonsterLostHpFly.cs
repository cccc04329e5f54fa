/*
 * Binds a component from the "world" package whose only bound child, at index 0, is the text field
 * that shows the health lost.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.world
{
	public class UIMonsterLostHpFly : GComponent
	{
		public GTextField lostHpTxt;
		public const string URL = "ui://i60idwki111eupw2f";

		public static UIMonsterLostHpFly CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIMonsterLostHpFly).Namespace);
			return (UIMonsterLostHpFly)UIPackage.CreateObject("world", "MonsterLostHpFly");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			lostHpTxt = (GTextField)GetChildAt(0);
		}
	}
}
