/*
 * Binds a dragon entry with its icon, level text, group and talent icon from the "mail" package.
 * It has no fill logic; callers set the bound children directly.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.mail
{
	public class UIDragonItem : GComponent
	{
		public GLabel dragonIcon;
		public GTextField levelTxt;
		public GGroup dragonGp;
		public GLabel talentIcon;
		public const string URL = "ui://8r791umben5z19";

		public static UIDragonItem CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIDragonItem).Namespace);
			return (UIDragonItem)UIPackage.CreateObject("mail", "DragonItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			dragonIcon = (GLabel)GetChildAt(0);
			levelTxt = (GTextField)GetChildAt(1);
			dragonGp = (GGroup)GetChildAt(2);
			talentIcon = (GLabel)GetChildAt(3);
		}
	}
}
