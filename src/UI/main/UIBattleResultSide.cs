/*
 * Fills one side of a battle result: the attack/defence controller, plus hero and dragon sections
 * shown only when the side data carries their ids. ConstructFromXML binds the controllers and
 * children, then InitSideData switches pages and fills the icons and labels.
 */
using System;
using FairyGUI;
using FairyGUI.Utils;
using manager;
using nornera.proto;

namespace UI.main
{
    public class UIBattleResultSide : GComponent
    {
        public Controller side;
        public Controller haveHero;
        public Controller haveDragon;
        public GLabel heroItem;
        public GTextField heroName;
        public GLabel dragonIcon;
        public GTextField dragonLevel;

        public const string URL = "ui://cw6b9otjf2og8d";

        public UIBattleResultSide() : base()
        {}

        public static UIBattleResultSide CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIBattleResultSide).Namespace);
            return (UIBattleResultSide)UIPackage.CreateObject("main", "BattleResultSide");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            side = GetControllerAt(0);
            haveHero = GetControllerAt(1);
            haveDragon = GetControllerAt(2);
            heroItem = (GLabel)GetChildAt(5);
            heroName = (GTextField)GetChildAt(6);
            dragonIcon = (GLabel)GetChildAt(11);
            dragonLevel = (GTextField)GetChildAt(12);
        }

        public void InitSideData(nornera.proto.BattleResultSide sideData, bool isAttack)
        {
            this.side.selectedPage = isAttack ? "attack" : "defence";
            // bool.ToString() gives "True" or "False", which is lowered to the page names "true"
            // and "false". A null or empty hid selects "false", and the hero section is left
            // unfilled.
            this.haveHero.selectedPage = (!string.IsNullOrEmpty(sideData.hid)).ToString().ToLower();
            if (this.haveHero.selectedPage.Equals("true"))
            {
                var heroIcon = this.heroItem as UIHeroIcon;
                // The raw heroQuality is converted through FormatQuality before it is passed to
                // the hero icon along with level and star.
                var quality = UICommon.Inst.FormatQuality((int)sideData.heroQuality);
                heroIcon.InitWithDesignedHero(sideData.hid, sideData.heroLevel, sideData.heroStar, quality);
                UIUitls.Set(this.heroName, config.Config.Inst.HeroHash[sideData.hid].Name);
            }
            // The dragon section follows the same rule, keyed on an empty or present gid.
            this.haveDragon.selectedPage = (!string.IsNullOrEmpty(sideData.gid)).ToString().ToLower();
            if (this.haveDragon.selectedPage.Equals("true"))
            {
                (this.dragonIcon as UIDragonIcon).InitWithGidM(sideData.gid);
                // A dragonLevel of 5 shows as "Lv.5".
                UIUitls.Set(this.dragonLevel, "Lv." + sideData.dragonLevel);
            }
        }
    }
}
