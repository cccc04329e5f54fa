/*
 * Binds the fill part of a health bar, keeping only the mask graph at child 1, whose width
 * UILevelInfo.SetBlood scales to the health percentage.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.world
{
	public class UIMonsterBlood_part : GComponent
	{
		public GGraph maskArea;
		public const string URL = "ui://i60idwkivskv1b";

		public static UIMonsterBlood_part CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIMonsterBlood_part).Namespace);
			return (UIMonsterBlood_part)UIPackage.CreateObject("world", "MonsterBlood_part");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			maskArea = (GGraph)GetChildAt(1);
		}
	}
}
