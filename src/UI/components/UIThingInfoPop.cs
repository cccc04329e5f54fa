/*
 * Fills a popup with the name, description and owned count for an item id by checking config
 * tables one after another and using the first table that contains the id, then measures how wide
 * the text needs to be. InitWithTidWithouChangeWidth only fills and measures. InitWithTid calls it
 * and applies the measured width to the title and description. The fields are bound by child index
 * in ConstructFromXML, so the popup must be built through CreateInstance before either init method
 * is used.
 */
using System;

namespace UI.components
{
    public class UIThingInfoPop : FairyGUI.GComponent
    {
        /// <summary>
        /// Pages used here are "things", "res" and "other". The page stays "things" unless the
        /// resource, non-fragment hero, temple decree or union gift branch switches it, and the
        /// width calculation below checks for "things".
        /// </summary>
        public FairyGUI.Controller typeState;
        public FairyGUI.GTextField description;
        public FairyGUI.GTextField title;
        public FairyGUI.GTextField ownLabel;

        public const string URL = "ui://p6z618ofmixc3x";

        public UIThingInfoPop()
        {
        }

        /// <summary>
        /// Tables are checked in a fixed order, so an id found in Goods never reaches the Resource
        /// branch, and so on down the chain. An id in no table leaves the title and description
        /// empty, the title visible and the page on "things".
        /// </summary>
        public float InitWithTidWithouChangeWidth(string tid, bool isHeroFragment = true)
        {
            typeState.SetSelectedPage("things");

            // Title, description and title visibility are reset first because the same popup
            // instance may have shown a different kind of item before.
            UIUitls.Set(title, string.Empty);
            UIUitls.Set(description, string.Empty);
            title.visible = true;

            if (global::config.Config.Inst.GoodsHash.Contains(tid))
            {
                global::config.Goods concreteConfig = global::config.Config.Inst.GoodsHash[tid];
                UIUitls.Set(title, concreteConfig.Name);
                UIUitls.Set(description, concreteConfig.Description);
                UIUitls.Set(ownLabel, UICommon.Inst.GetGoodsOwnCount(tid));
            }
            else if (global::config.Config.Inst.ResourceHash.Contains(tid))
            {
                typeState.SetSelectedPage("res");
                global::config.Resource concreteConfig = global::config.Config.Inst.ResourceHash[tid];
                UIUitls.Set(title, concreteConfig.Name);
                // Resources keep the name in the title field but hide it, so only the tip text
                // shows; the hidden title still counts toward the measured width.
                title.visible = false;
                // Config text holds a literal backslash followed by n, which is turned into a real
                // line break here.
                UIUitls.Set(description, concreteConfig.TipDescription.Replace("\\n", "\n"));
            }
            else if (global::config.Config.Inst.HeroHash.Contains(tid))
            {
                global::config.Hero concreteConfig = global::config.Config.Inst.HeroHash[tid];
                if (isHeroFragment)
                {
                    UIUitls.Set(title, concreteConfig.FragmentName);
                    // Items without a description text collapse the description field to zero
                    // height so the popup shrinks to title and count.
                    description.height = 0;
                    UIUitls.Set(ownLabel, UICommon.Inst.GetHeroFragmentOwnCount(tid));
                }
                else
                {
                    typeState.SetSelectedPage("other");
                    UIUitls.Set(title, concreteConfig.Name);
                    description.height = 0;
                }
            }
            else if (global::config.Config.Inst.MaterialHash.Contains(tid))
            {
                global::config.Material concreteConfig = global::config.Config.Inst.MaterialHash[tid];
                UIUitls.Set(title, concreteConfig.Name);
                UIUitls.Set(description, concreteConfig.Description);
                UIUitls.Set(ownLabel, UICommon.Inst.GetMaterialOwnCount(tid));
            }
            else if (global::config.Config.Inst.GemHash.Contains(tid))
            {
                global::config.Gem concreteConfig = global::config.Config.Inst.GemHash[tid];
                UIUitls.Set(title, concreteConfig.Name);
                description.height = 0;
                UIUitls.Set(ownLabel, UICommon.Inst.GetGemOwnCount(tid));
            }
            else if (global::config.Config.Inst.ArmorHash.Contains(tid))
            {
                global::config.Armor concreteConfig = global::config.Config.Inst.ArmorHash[tid];
                UIUitls.Set(title, concreteConfig.Name);
                description.height = 0;
                UIUitls.Set(ownLabel, UICommon.Inst.GetArmorOwnCount(tid));
            }
            else if (global::config.Config.Inst.TreasureHash.Contains(tid))
            {
                global::config.Treasure concreteConfig = global::config.Config.Inst.TreasureHash[tid];
                UIUitls.Set(title, concreteConfig.FragmentName);
                UIUitls.Set(description, concreteConfig.Description);
                UIUitls.Set(ownLabel, UICommon.Inst.GetTreasureFragOwnCount(tid));
            }
            else if (global::config.Config.Inst.TempleDecreeHash.Contains(tid))
            {
                typeState.SetSelectedPage("other");
                global::config.TempleDecree concreteConfig = global::config.Config.Inst.TempleDecreeHash[tid];
                UIUitls.Set(title, concreteConfig.Name);
                // The amnesty decree shows its description unchanged. Other decrees substitute
                // buff value, duration and cooldown into the description placeholders, in that
                // order.
                if (tid.Equals(global::config.Config.Inst.TempleDecreeIds.AmnestyId))
                {
                    UIUitls.Set(description, concreteConfig.Description);
                }
                else
                {
                    UIUitls.Set(description, GameUtils.FormatStr(concreteConfig.Description, concreteConfig.BuffValue, concreteConfig.LastTime, concreteConfig.CoolDown));
                }
            }
            else if (global::config.Config.Inst.UnionGiftHash.Contains(tid))
            {
                typeState.SetSelectedPage("other");
                // Every union gift shares one tip text taken from the popup text table, not from
                // the gift's own config.
                var originText = global::config.Config.Inst.PopupTextHash[PopupKey.UnionGift_shopTip.ToString()].Text;
                var textStr = originText.Replace("\\n", "\n");
                UIUitls.Set(description, textStr);
                UIUitls.Set(title, global::config.Config.Inst.UnionGiftHash[tid].Name);
            }
            //soldier
            else if (global::config.Config.Inst.SoldierHash.Contains(tid))
            {
                global::config.Soldier concreteConfig = global::config.Config.Inst.SoldierHash[tid];
                UIUitls.Set(title, concreteConfig.Name);
                UIUitls.Set(description, concreteConfig.Description);
                UIUitls.Set(ownLabel, UICommon.Inst.GetSoldierOwnCount(tid));
            }

            // The result is the largest of the title width, the description width and, on the
            // "things" page only, the right edge of the owned-count text minus 20. Example:
            // ownLabel.x 100 and textWidth 60 give 140; with title 120 and description 90 the
            // result is 140.
            var titleWidth = title.textWidth;
            if (typeState.selectedPage.Equals("things"))
            {
                float ownTextWidth = ownLabel.x + ownLabel.textWidth - 20;
                titleWidth = Math.Max(titleWidth, ownTextWidth);
            }
            titleWidth = Math.Max(titleWidth, description.textWidth);
            return titleWidth;
        }

        /// <summary>
        /// Title and description get the same width so both wrap at one edge. Returns the popup
        /// itself so creation and init can be chained.
        /// </summary>
        public UIThingInfoPop InitWithTid(string tid, bool isHeroFragment = true)
        {
            float titleWidth = InitWithTidWithouChangeWidth(tid, isHeroFragment);
            title.width = titleWidth;
            description.width = titleWidth;
            return this;
        }

        public static UIThingInfoPop CreateInstance()
        {
            // The package is registered before CreateObject so the "components" package is loaded
            // when the object is built.
            manager.UIManager.Inst.AddPackage(typeof(UIThingInfoPop).Namespace);
            return (UIThingInfoPop)FairyGUI.UIPackage.CreateObject("components", "ThingInfoPop");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Child index 2 is not bound to a field; index 3 is the owned-count label.
            typeState = this.GetControllerAt(0);
            description = (FairyGUI.GTextField)this.GetChildAt(0);
            title = (FairyGUI.GTextField)this.GetChildAt(1);
            ownLabel = (FairyGUI.GTextField)this.GetChildAt(3);
        }
    }
}
