/*
 * Shows one hero slot with a name title. It is built from an owned hero (InitWithId), from config
 * data alone (the two InitWithHeroInfo overloads), or cleared with InitEmpty. A leader controller
 * marks the player's leader hero. The button's pressed state is mirrored onto the icon's
 * "highLight" child through a handler attached during init. SetHeroAttrShow and the title helpers
 * adjust the shared UIHeroIcon after initialisation.
 */
using System;
using FairyGUI;
using UnityEngine;
using config;
using data;
using nornera.proto;


namespace UI.components
{
    public class UIHeroAloneNameItem : GButton
    {
        public const string URL = "ui://p6z618ofq7wpt";
        public int heroId;
        public string hid;

        /// <summary>
        /// Set to true only inside the highlight handler, the first time the button controller
        /// changes. Until then, each init call attaches the handler again. Because onChanged.Set
        /// replaces earlier listeners, only one handler is active at a time.
        /// </summary>
        private bool _selectChangeSet;
        /// <summary>
        /// Makes sure the attribute offset is applied only once per item.
        /// </summary>
        private bool _attrOffsetSet;

        public Controller type;
        public Controller isLeader;
        public GLabel aloneItem;
        public GImage nameBack;
        public GTextField noHeroTxt;

        public bool IsLeader
        {
            // The leader controller uses the page names "true" and "false", produced here and in
            // InitWithId by lower-casing bool.ToString().
            get { return isLeader.selectedPage.Equals(true.ToString().ToLower()); }
        }

        /// <summary>
        /// The type page and heroId are set before the lookup, so a missing hero leaves the "hero"
        /// page showing whatever the icon last held. The leader page becomes "true" when the user's
        /// leader hid equals this hero's hid.
        /// </summary>
        public void InitWithId(int heroId, string quality = "")
        {
            type.SetSelectedPage("hero");
            this.heroId = heroId;
            nornera.proto.Hero hero = global::data.Data.Inst.HeroById(heroId);
            if (hero != null)
            {
                hid = hero.hid;
                UIHeroIcon heroIcon = aloneItem as UIHeroIcon;
                heroIcon.InitWithHero(hero, quality);
                heroIcon.AttrShow = false;
                config.Hero conf = Config.Inst.HeroHash[hid];
                title = conf.Name;
                isLeader.selectedPage = global::data.Data.Inst.UserRole.leader.Equals(hero.hid).ToString().ToLower();
                if (!_selectChangeSet) { _selectStateChanged(); }
            }
        }

        /// <summary>
        /// Neither InitWithHeroInfo overload touches the leader controller. A leader flag set by an
        /// earlier InitWithId stays until InitEmpty or HideLeaderFlag is called.
        /// </summary>
        public void InitWithHeroInfo(string hid, string quality, int herolevel, int star)
        {
            type.SetSelectedPage("hero");
            this.hid = hid;
            UIHeroIcon heroIcon = aloneItem as UIHeroIcon;
            heroIcon.InitWithDesignedHero(hid, herolevel, star, quality);
            heroIcon.AttrShow = false;
            config.Hero conf = Config.Inst.HeroHash[hid];
            title = conf.Name;
            if (!_selectChangeSet) { _selectStateChanged(); }
        }

        public void InitWithHeroInfo(string hid)
        {
            type.SetSelectedPage("hero");
            this.hid = hid;
            UIHeroIcon heroIcon = aloneItem as UIHeroIcon;
            heroIcon.InitWithHid(hid);
            heroIcon.AttrShow = false;
            // Level and star display are switched off, since only the hid is known.
            heroIcon.LevelStarShow = false;
            config.Hero conf = Config.Inst.HeroHash[hid];
            title = conf.Name;
            if (!_selectChangeSet) { _selectStateChanged(); }
        }

        void _selectStateChanged()
        {
            GetController("button").onChanged.Set(() =>
                {
                    (aloneItem as GComponent).GetChild("highLight").visible = GetController("button").selectedPage.Equals("down");
                    _selectChangeSet = true;
                });
        }

        public void InitEmpty()
        {
            isLeader.selectedPage = false.ToString().ToLower();
            type.SetSelectedPage("none");
        }

        public void HideHighLight()
        {
            (aloneItem as GComponent).GetChild("highLight").visible = false;
        }

        public void SetTitleBgVisible(bool value)
        {
            nameBack.visible = value;
            if (value)
            {
                GetChild("title").y = nameBack.y + 3;
            }
            else
            {
                GetChild("title").y = nameBack.y;
            }
        }

        public void SetTitleColor(Color color)
        {
            titleColor = color;
        }

        /// <summary>
        /// The offset is taken only on the first call with value true; later offsets are ignored.
        /// Example: calling (true, 5, 0) and then (true, 20, 0) keeps the offset (5, 0).
        /// </summary>
        public void SetHeroAttrShow(bool value, float offsetX = 0, float offsetY = 0)
        {
            UIHeroIcon heroIcon = aloneItem as UIHeroIcon;
            heroIcon.AttrShow = value;
            if (value && !_attrOffsetSet)
            {
                heroIcon.AttrOffset = new Vector2(offsetX, offsetY);
                _attrOffsetSet = true;
            }
        }

        public void HideLeaderFlag()
        {
            isLeader.selectedPage = "false";
        }

        public static UIHeroAloneNameItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIHeroAloneNameItem).Namespace);
            return (UIHeroAloneNameItem)UIPackage.CreateObject("components", "HeroAloneNameItem");
        }

        /// <summary>
        /// Bound by index. The init methods cast aloneItem to UIHeroIcon, so the child at index 0
        /// has to be built as that type.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            type = GetControllerAt(0);
            isLeader = GetControllerAt(1);
            aloneItem = (GLabel)GetChildAt(0);
            nameBack = (GImage)GetChildAt(2);
            noHeroTxt = (GTextField)GetChildAt(5);
        }
    }
}
