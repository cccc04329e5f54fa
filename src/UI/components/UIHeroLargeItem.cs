/*
 * Shows an owned hero as a large button with its icon, its configured name and, when the hero
 * holds a city officer post, an officer flag. InitWithId reads the hero and any appointment from
 * the shared player data. HidePositionFlag can force the normal flag afterwards.
 */
using FairyGUI;
using UnityEngine;
using config;
using data;
using nornera.proto;


namespace UI.components
{
    public class UIHeroLargeItem : GButton
    {
        public const string URL = "ui://p6z618ofq7wpi";
        public int heroId;
        public Controller postFlag;
        public Controller officer;
        public GLoader postIcon;

        /// <summary>
        /// True only while the post flag controller is on the "officer" page. After
        /// HidePositionFlag it reads false, even for an appointed hero.
        /// </summary>
        public bool isAppointed
        {
            get { return postFlag.selectedPage == "officer"; }
        }

        public void InitWithId(int heroId)
        {
            this.heroId = heroId;
            nornera.proto.Hero hero = global::data.Data.Inst.HeroById(heroId);
            // A missing hero leaves the icon, title and flags as they were; only the stored id
            // changes.
            if (hero != null)
            {
                (GetChild("icon") as UIHeroIcon).InitWithHero(hero, string.Empty);
                config.Hero hero_conf = Config.Inst.HeroHash[hero.hid];
                title = hero_conf.Name;
                CityOfficer appoint = global::data.Data.Inst.CityOfficerByHero(heroId);
                if (appoint != null)
                {
                    postFlag.selectedPage = "officer";
                    // The appointment's position value is used directly as the officer
                    // controller's page index, so position values must match the page order.
                    officer.selectedIndex = (int)appoint.position;
                }
                else
                {
                    postFlag.selectedPage = "normal";
                }
            }
        }

        public void HidePositionFlag()
        {
            postFlag.selectedPage = "normal";
        }

        public static UIHeroLargeItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIHeroLargeItem).Namespace);
            return (UIHeroLargeItem)UIPackage.CreateObject("components", "HeroLargeItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            postFlag = GetControllerAt(0);
            officer = GetControllerAt(1);
            postIcon = (GLoader)GetChildAt(4);
        }
    }
}
