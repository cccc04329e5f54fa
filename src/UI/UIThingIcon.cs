/*
 * Item slot icon that works out which config table an id belongs to and styles the slot to match.
 * InitWithTid resets the quality color, background type and border, then tries the tables in a
 * fixed order and hands the id to the first one that contains it. Each handler sets the icon and
 * may change the color page, the background type and the matching background child. SetNoBorder,
 * SetTitleScale and SetHeroOrFragment adjust the slot afterwards.
 */
using UnityEngine;
using FairyGUI;
using System;
using config;

namespace UI
{
    public class UIThingIcon : GLabel
    {
        /// <summary>
        /// The "backType" controller, fetched in InitWithTid; it may be null when the component has
        /// none, so each use checks it.
        /// </summary>
        Controller backType;

        public UIThingIcon() { }

        public void InitWithTid(string tid)
        {
            // Reset first so nothing from the previously shown id carries over.
            this.GetController("color").selectedPage = "default";
            backType = this.GetController("backType");
            if (backType != null)
            {
                backType.selectedPage = "other";
            }
            // Runs while backType is "other", so the plain back shows and both special backs are
            // hidden until a handler changes them.
            InitBorder();
            this.title = string.Empty;
            
            // The first table that contains the id wins; an id found in no table keeps the reset
            // look with no new icon.
            if (Config.Inst.GoodsHash.Contains(tid))
            {
                _initWithGoods(tid);
            }
            else if (Config.Inst.ResourceHash.Contains(tid))
            {
                _initWithResource(tid);
            }
            else if (Config.Inst.HeroHash.Contains(tid))
            {
                _initWithHero(tid);
            }
            else if (Config.Inst.MaterialHash.Contains(tid))
            {
                _initWithMaterial(tid);
            }
            else if (Config.Inst.GemHash.Contains(tid))
            {
                _initWithGem(tid);
            }
            else if (Config.Inst.ArmorHash.Contains(tid))
            {
                _initWithArmor(tid);
            }
            else if (Config.Inst.TreasureHash.Contains(tid))
            {
                _initWithTreasure(tid);
            }
            else if (Config.Inst.VassalTitleHash.Contains(tid))
            {
                _initWithVassal(tid);
            }
            else if (Config.Inst.UnionGiftHash.Contains(tid))
            {
                _initWithUnionGift(tid);
            }
            else if (Config.Inst.SoldierHash.Contains(tid))
            {
                _initWithSoldier(tid);
            }
        }
        void _initWithGoods(string gid)
        {
            Goods goods = Config.Inst.GoodsHash[gid];
            string iconGid = string.IsNullOrEmpty(goods.Icon) ? gid : goods.Icon;
            this.icon = UIUitls.IconPath("Goods", iconGid);
            this.title = goods.IconLabel ?? string.Empty;
            // The goods background is used only when the controller has a "goods" page.
            if (backType != null && backType.HasPage("goods"))
            {
                backType.selectedPage = "goods";
                this.GetChild("goodsBack").visible = true;
            }
        }

        /// <summary>
        /// isFragment defaults to true, so heroes reached through InitWithTid get the "hero"
        /// background; SetHeroOrFragment can switch it later.
        /// </summary>
        void _initWithHero(string hid, bool isFragment = true)
        {
            this.icon = UIUitls.IconPath("Heros/Body", hid);
            // Quality strings double as page names of the "color" controller.
            this.GetController("color").selectedPage = Config.Inst.HeroHash[hid].Quality;
            if (backType != null && isFragment)
            {
                backType.selectedPage = "hero";
            }
        }

        void _initWithResource(string rid)
        {
            this.icon = UIUitls.IconPath("BasicResources", rid);
        }

        void _initWithMaterial(string mid)
        {
            config.Material material = Config.Inst.MaterialHash[mid];
            string iconGid = string.IsNullOrEmpty(material.Icon) ? mid : material.Icon;
            this.icon = UIUitls.IconPath("Materials", iconGid);
            this.GetController("color").selectedPage = material.Quality;
            if (backType != null)
            {
                // Materials share the gems background.
                backType.selectedPage = "gems";
                this.GetChild("gemsBack").visible = true;
            }
        }

        void _initWithGem(string gid)
        {
            this.icon = UIUitls.IconPath("Gems", gid);
            if (backType != null && backType.HasPage("gems"))
            {
                backType.selectedPage = "gems";
                this.GetChild("gemsBack").visible = true;
            }
        }

        void _initWithArmor(string aid)
        {
            Armor armor = Config.Inst.ArmorHash[aid];
            string iconGid = string.IsNullOrEmpty(armor.Icon) ? aid : armor.Icon;
            this.icon = UIUitls.IconPath("Armors", iconGid);
            this.GetController("color").selectedPage = armor.Quality;
        }

        void _initWithTreasure(string tid)
        {
            // Every treasure id shows the shared fragment image.
            this.icon = UIUitls.IconPath("Treasures", "fragment");
        }

        void _initWithVassal(string tid)
        {
            this.icon = UIUitls.IconPath("Vassals", tid);
        }

        void _initWithUnionGift(string giftId)
        {
            UnionGift gift = Config.Inst.UnionGiftHash[giftId];
            // Union gifts take their icon name from IconLabel, falling back to the id.
            string iconGid = string.IsNullOrEmpty(gift.IconLabel) ? giftId : gift.IconLabel;
            this.icon = UIUitls.IconPath("UnionGift", iconGid);
            this.GetController("color").selectedPage = gift.Quality;
        }

        void _initWithSoldier(string sid)
        {
            config.Soldier soldier = config.Config.Inst.SoldierHash[sid];

            // Soldiers share icons by type, not by id.
            this.icon = UIUitls.IconPath("Soldiers", soldier.Type);
        }

        /// <summary>
        /// Hides the border and every background; InitBorder shows them again on the next
        /// InitWithTid.
        /// </summary>
        public void SetNoBorder()
        {
            GLoader border = this.GetChild("border") as GLoader;
            if (border != null)
            {
                border.visible = false;
            }
            
            GLoader back = this.GetChild("back") as GLoader;
            if (back != null)
            {
                back.visible = false;
            }
            
            GObject gemsBack = this.GetChild("gemsBack");
            if (gemsBack != null)
            {
                gemsBack.visible = false;
            }

            GObject goodsBack = this.GetChild("goodsBack");
            if (goodsBack != null)
            {
                goodsBack.visible = false;
            }
        }

        void InitBorder()
        {
            GLoader border = this.GetChild("border") as GLoader;
            if(border != null)
            {
                border.visible = true;
            }
            GLoader back = this.GetChild("back") as GLoader;
            if (back != null)
            {
                // The plain back shows when there is no backType controller or its page is "other"
                // or "hero".
                back.visible = (backType == null || backType.selectedPage.Equals("other") || backType.selectedPage.Equals("hero"));
            }
            GObject gemsBack = this.GetChild("gemsBack");
            if (gemsBack != null)
            {
                gemsBack.visible = (backType != null && backType.selectedPage.Equals("gems"));
            }
            GObject goodsBack = this.GetChild("goodsBack");
            if (goodsBack != null)
            {
                goodsBack.visible = backType != null && backType.selectedPage.Equals("goods");
            }
        }

        public void SetTitleScale (float ratio)
        {
            GObject title = this.GetChild("title");
            // An empty title is left unscaled.
            if (title.text == string.Empty)
            {
                return;
            }
            // Keeps the bottom-right corner fixed: a title at (10, 20) sized 40 by 20 has its
            // corner at (50, 40); at ratio 0.5 it becomes 20 by 10 and moves to (30, 30).
            Vector2 titleMax = title.position + new Vector3(title.actualWidth, title.actualHeight);
            title.SetScale(ratio, ratio);
            title.position = titleMax - new Vector2(title.actualWidth, title.actualHeight);
        }

        public void SetHeroOrFragment(bool isFragment)
        {
            if(backType != null)
            {
                // Only the controller page changes; InitBorder is not rerun, so background
                // visibility set earlier stays.
                backType.selectedPage = isFragment ? "hero" : "other";
            }
        }
    }
}
