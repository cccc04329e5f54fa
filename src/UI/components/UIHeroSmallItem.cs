/*
 * Small hero button. It uses the same icon, name and officer-flag logic as the large item, and
 * adds a recommend marker and a highlight of the icon while the button is pressed. InitWithId
 * fills everything from the shared player data and resets the recommend marker. The highlight
 * handler is attached once, guarded by _init.
 */
using System;
using FairyGUI;
using UnityEngine;
using config;
using data;
using nornera.proto;
using Debug = UnityEngine.Debug;

namespace UI.components
{
    public class UIHeroSmallItem : GButton
    {
        public const string URL = "ui://p6z618ofq7wpl";

        public int heroId;
        public string hid;
        /// <summary>
        /// Records that the highlight handler has been attached, so it is added on the first
        /// successful init only.
        /// </summary>
        private bool _init;
        public Controller postFlag;
        public Controller officer;
        public GLabel heroIcon;
        public GLoader postIcon;
        public GImage recommendIcon;

        public bool isAppointed
        {
            get { return postFlag.selectedPage == "officer"; }
        }

        public void InitWithId(int heroId)
        {
            this.heroId = heroId;
            nornera.proto.Hero hero = global::data.Data.Inst.HeroById(heroId);
            if (hero != null)
            {
                hid = hero.hid;
                UIHeroIcon uiHeroIcon = heroIcon as UIHeroIcon;
                uiHeroIcon.InitWithHero(hero, string.Empty);
                config.Hero hero_conf = Config.Inst.HeroHash[hero.hid];
                title = hero_conf.Name;
                CityOfficer appoint = global::data.Data.Inst.CityOfficerByHero(heroId);
                if (appoint != null)
                {
                    postFlag.selectedPage = "officer";
                    officer.selectedIndex = (int)appoint.position;
                }
                else
                {
                    postFlag.selectedPage = "normal";
                }

                // Recommend is cleared on every init, so callers must call SetRecommend(true)
                // afterwards when needed.
                SetRecommend(false);

                if (!_init)
                {
                    // The handler captures the icon from this call. Because heroIcon is bound once
                    // in ConstructFromXML, it stays the same object in later calls.
                    GetController("button").onChanged.Set(() =>
                    {
                        uiHeroIcon.GetChild("highLight").visible = GetController("button").selectedPage.Equals("down");
                    });
                }
                // Set only when a hero was found, so a failed lookup does not count as attaching
                // the handler.
                _init = true;
            }
        }

        public void HidePositionFlag()
        {
            postFlag.selectedPage = "normal";
        }

        public void SetRecommend(bool flag)
        {
            recommendIcon.visible = flag;
        }

        public void HideHighLight()
        {
            (heroIcon as GComponent).GetChild("highLight").visible = false;
        }

        public static UIHeroSmallItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIHeroSmallItem).Namespace);
            return (UIHeroSmallItem)UIPackage.CreateObject("components", "HeroSmallItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            postFlag = GetControllerAt(0);
            // The officer controller sits at index 2 here, whereas UIHeroLargeItem uses index 1.
            officer = GetControllerAt(2);
            heroIcon = (GLabel)GetChildAt(0);
            postIcon = (GLoader)GetChildAt(4);
            recommendIcon = (GImage)GetChildAt(5);
        }
    }
}
