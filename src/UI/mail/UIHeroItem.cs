/*
 * Shows a hero icon built from BHero fields and config data, with the hero's configured name
 * beneath it unless the caller turns the name off.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.mail
{
	public class UIHeroItem : GComponent
	{
		public GLabel heroItem;
		public GTextField heroName;
		public const string URL = "ui://8r791umbe03a3k";

		public static UIHeroItem CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIHeroItem).Namespace);
			return (UIHeroItem)UIPackage.CreateObject("mail", "HeroItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			heroItem = (GLabel)GetChildAt(0);
			heroName = (GTextField)GetChildAt(1);
		}

        /// <summary>
        /// h must not be null. When showName is false, heroName keeps its earlier text, but the
        /// config lookup still runs and throws for an unknown hid.
        /// </summary>
        public void InitData(nornera.proto.BHero h, bool showName = true)
        {
            var quality = UICommon.Inst.QualityString((int)h.quality);
            (heroItem as UIHeroIcon).InitWithDesignedHero(h.hid, h.level, h.star, quality);
            var designedHero = config.Config.Inst.HeroHash[h.hid];
            if (showName)
            {
                UIUitls.Set(heroName, designedHero.Name);
            }
        }
	}
}
