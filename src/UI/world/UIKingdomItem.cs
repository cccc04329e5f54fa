/*
 * Shows one kingdom in the kingdom list. Init fills the icon, number, ruling union and protection
 * countdown from the kingdom data, highlights the player's own kingdom, and wires the icon to move
 * the map. TimeProgress then keeps the protection countdown current and hides it when protection
 * ends. The stored kingdomData and the visibility of protectionGp are the state the two calls
 * share.
 */
namespace UI.world
{
    using FairyGUI;
    using nornera.proto;
using UI.components;
using UnityEngine;

    public class UIKingdomItem : GComponent
    {
        public Controller infoState;
        public Controller aniState;
        public GLoader serverIcon;
        public GTextField serverNumber;
        public GGroup serverNameGp;
        public GTextField unionName;
        public GTextField kingName;
        public GTextField protection;
        public GGroup protectionGp;
        public Transition t0;
        public const string URL = "ui://i60idwkibr98pw2b";
        /// <summary>
        /// Kept by Init so TimeProgress can read protectedEndTime.
        /// </summary>
        private nornera.proto.Kingdom kingdomData;

        public static UIKingdomItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UI.world.UIKingdomItem).Namespace);
            return (UIKingdomItem) UIPackage.CreateObject("world", "KingdomItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.infoState = base.GetControllerAt(0);
            this.aniState = base.GetControllerAt(1);
            this.serverIcon = (GLoader) base.GetChildAt(1);
            this.serverNumber = (GTextField) base.GetChildAt(3);
            this.serverNameGp = (GGroup) base.GetChildAt(4);
            this.unionName = (GTextField) base.GetChildAt(6);
            this.kingName = (GTextField) base.GetChildAt(9);
            this.protection = (GTextField) base.GetChildAt(12);
            this.protectionGp = (GGroup) base.GetChildAt(13);
            this.t0 = base.GetTransitionAt(0);
        }

        public void Init(nornera.proto.Kingdom _kingdom, string currentKingdom)
        {
            this.kingdomData = _kingdom;
            // An empty kingdom id hides the info page and skips all text; the highlight and click
            // handler below still run.
            if (string.IsNullOrEmpty(_kingdom.kingdom))
            {
                this.infoState.SetSelectedPage("hide");
            }
            else
            {
                this.infoState.SetSelectedPage("show");
                this.serverIcon.url = UIUitls.IconPath("KingdomBuildings", _kingdom.icon);
                UIUitls.Set(this.serverNumber, "#" + _kingdom.kingdom);
                // Recomputes the group bounds straight away so they match the new number text.
                this.serverNameGp.EnsureBoundsCorrect();
                // e.g. kingdom "12" and name "North" give "#12 North".
                UIUitls.Set(this.kingName, GameUtils.FormatStr("#{0} {1}", new object[] { _kingdom.kingdom, _kingdom.name }));
                // Both tag and name are needed; e.g. "12", "ABC" and "Guard" give "#12
                // [ABC]Guard". If either is missing the label shows "--".
                if (string.IsNullOrEmpty(_kingdom.ruledUnionTag) || string.IsNullOrEmpty(_kingdom.ruledUnionName))
                {
                    UIUitls.Set(this.unionName, "--");
                }
                else
                {
                    UIUitls.Set(this.unionName, GameUtils.FormatStr("#{0} [{1}]{2}", new object[] { _kingdom.kingdom, _kingdom.ruledUnionTag, _kingdom.ruledUnionName }));
                }
                // The countdown shows only while protection ends after now; e.g. an end of 9000
                // with now at 8400 shows 600, formatted.
                if (_kingdom.protectedEndTime > GameUtils.NowUTC())
                {
                    this.protectionGp.visible = true;
                    UIUitls.Set(this.protection, GameUtils.FormatLeftTime(_kingdom.protectedEndTime - GameUtils.NowUTC()));
                }
                else
                {
                    this.protectionGp.visible = false;
                }
            }
            // Compares with the player's city kingdom to pick the highlight page.
            if (global::data.Data.Inst.City.kingdom == _kingdom.kingdom)
            {
                this.aniState.SetSelectedPage("show");
            }
            else
            {
                this.aniState.SetSelectedPage("hide");
            }
            // The player's own kingdom goes to the city's xy. Other kingdoms go to the capital
            // temple's encoded X and Y, which are looked up from config through CapitalTempleId at
            // click time.
            this.serverIcon.onClick.Set(delegate {
                int xy = -1;
                if (global::data.Data.Inst.City.kingdom == _kingdom.kingdom)
                {
                    xy = global::data.Data.Inst.City.xy;
                }
                else
                {
                    config.Temple cfgTemple = config.Config.Inst.TempleHash[config.Config.Inst.TempleIds.CapitalTempleId];
                    xy = GameUtils.EncodeLocation(cfgTemple.X, cfgTemple.Y);
                }
                UICommon.Inst.GotoMap(xy, _kingdom.kingdom, false, false);
            });
        }

        public void TimeProgress()
        {
            // Runs only while the group is visible, so a kingdom whose protection had already
            // expired at Init never counts down.
            if (this.protectionGp.visible)
            {
                if (this.kingdomData.protectedEndTime > GameUtils.NowUTC())
                {
                    UIUitls.Set(this.protection, GameUtils.FormatLeftTime(this.kingdomData.protectedEndTime - GameUtils.NowUTC()));
                }
                else
                {
                    // Hidden once protection expires, and stays hidden until Init runs again.
                    this.protectionGp.visible = false;
                }
            }
        }
    }
}
