/*
 * Shows the shared barbarian goods image and picks the "starState" controller page from the good's
 * star count, so Star 3 selects page "3". Null, empty or unknown ids change nothing.
 */
using UnityEngine;
using FairyGUI;
using config;

namespace UI
{
    public class UIBarbarainGoodIcon : GLabel
    {
        public UIBarbarainGoodIcon() { }

        public void InitWithBarbarainGoodId(string bid)
        {
            if (!string.IsNullOrEmpty(bid)&& Config.Inst.BarbarianGoodsHash.Contains(bid))
            {
                this.icon = UIUitls.IconPath("BarbarianGoods", "barbarian");
                BarbarianGoods bGood = Config.Inst.BarbarianGoodsHash[bid];
                this.GetController("starState").selectedPage = bGood.Star.ToString();
            }
        }
    }
}
