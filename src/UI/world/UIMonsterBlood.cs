/*
 * Binds a health bar from the "world" package: child 1 is the fill part whose mask area sets the
 * shown amount, and child 3 is the title text; UILevelInfo writes to both.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.world
{
	public class UIMonsterBlood : GComponent
	{
		public UIMonsterBlood_part hp;
		public GTextField title;
		public const string URL = "ui://i60idwkio1iu1a";

		public static UIMonsterBlood CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIMonsterBlood).Namespace);
			return (UIMonsterBlood)UIPackage.CreateObject("world", "MonsterBlood");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			hp = (UIMonsterBlood_part)GetChildAt(1);
			title = (GTextField)GetChildAt(3);
		}
	}
}
