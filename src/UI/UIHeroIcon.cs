/*
 * Hero portrait label. _initWithHid sets the body image and speciality badge from hero config. The
 * public Init methods then add the level title, quality color and star count, taken from a proto,
 * from given values, or from config. Every path needs a UIHeroAttrIcon child named attrIcon and a
 * color controller. InitWithHero and InitWithDesignedHero also need a star controller.
 */
namespace UI {
    using System;
    using FairyGUI;
    using UnityEngine;

    public class UIHeroIcon : GLabel
    {
        public UIHeroIcon() {}

        public bool AttrShow
        {
            // Maps the bool to the controller's "true" or "false" page.
            set { this.GetController("attrShow").selectedPage = value.ToString().ToLower(); }
        }

        public Vector2 AttrOffset
        {
            set {
                // The offset adds to the badge's current position, so setting the same offset
                // twice moves it twice. A zero offset is skipped.
                if (value == Vector2.zero) return;
                var attrIconTrans = this.GetChild("attrIcon");
                attrIconTrans.x += value.x;
                attrIconTrans.y += value.y;
            }
        }

        public bool LevelStarShow
        {
            set {
                var ctrl = this.GetController("levelStarShow");
                // The controller is optional, and a missing one is ignored.
                if (ctrl != null)
                {
                    ctrl.selectedPage = value.ToString().ToLower();
                }
            }
        }

        protected void _initWithHid(string hid, bool showQuality = false)
        {
            var heroCfg = config.Config.Inst.HeroHash[hid];

            this.icon = UIUitls.IconPath("Heros/Body", hid);

            var attrIcon = this.GetChild("attrIcon") as UIHeroAttrIcon;
            attrIcon.Attr = heroCfg.Speciality;

            // Quality comes from config only when asked. Callers that pass false set the color
            // page themselves.
            if(showQuality)
                this.GetController("color").selectedPage = heroCfg.Quality;
        }

        public void InitWithHid(string hid)
        {
            this._initWithHid(hid, true);
        }

        public void InitWithHero(nornera.proto.Hero heroData, string designedQuality = "")
        {
            this._initWithHid(heroData.hid);
            this.title = heroData.level.ToString();

            var colorCtrl = this.GetController("color");
            // A non-empty designedQuality overrides the proto's quality. A quality value with no
            // matching case leaves the page unchanged.
            if (string.IsNullOrEmpty(designedQuality))
            {
                switch (heroData.quality)
                {
                    case nornera.proto.Hero.HeroQuality.QUALITY_WHITE:
                        colorCtrl.selectedPage = "white";
                        break;
                    case nornera.proto.Hero.HeroQuality.QUALITY_GREEN:
                        colorCtrl.selectedPage = "green";
                        break;
                    case nornera.proto.Hero.HeroQuality.QUALITY_BLUE:
                        colorCtrl.selectedPage = "blue";
                        break;
                    case nornera.proto.Hero.HeroQuality.QUALITY_PURPLE:
                        colorCtrl.selectedPage = "purple";
                        break;
                    case nornera.proto.Hero.HeroQuality.QUALITY_GOLD:
                        colorCtrl.selectedPage = "gold";
                        break;

                }
            }else
            {
                colorCtrl.selectedPage = designedQuality;
            }

            // Stars are 1-based and pages are 0-based, so a 3-star hero selects page index 2.
            this.GetController("star").selectedIndex = heroData.star - 1;
        }

        public void InitWithDesignedHero(string hid, int level, int star, string quality = "")
        {
            this._initWithHid(hid);
            this.title = level.ToString();

            if (!string.IsNullOrEmpty(quality))
            {
                var colorCtrl = this.GetController("color");
                colorCtrl.selectedPage = quality;
            }else
            {
                // Without an explicit quality, the config quality string is used as the page name.
                this.GetController("color").selectedPage = config.Config.Inst.HeroHash[hid].Quality;
            }

            this.GetController("star").selectedIndex = star - 1;
        }

        public void SetIconAlpha(float alpha)
        {
            this.GetChild("icon").alpha = alpha;
        }
    }
}
