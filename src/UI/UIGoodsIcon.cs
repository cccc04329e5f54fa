/*
 * Item label that can show goods, a basic resource, a barbarian goods image, a city boost, a
 * vassal or a decree. For some of these it reveals a matching backdrop child.
 */
namespace UI {
	using FairyGUI;
	using UnityEngine;

	public class UIGoodsIcon : GLabel
	{

		/// <summary>
		/// Cached in ConstructFromXML. The methods here only ever make it visible.
		/// </summary>
		private GObject goodsBack;

		public UIGoodsIcon() {}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			goodsBack = this.GetChild("goodsBack");
        }

		public void InitWithGid(string gid)
		{
			goodsBack.visible = true;
			var goodCfg = config.Config.Inst.GoodsHash[gid];
			var path = string.IsNullOrEmpty(goodCfg.Icon) ? gid : goodCfg.Icon;
			this.icon = UIUitls.IconPath("Goods", path);
			// A null icon label becomes an empty title, so any earlier text is replaced.
			this.title = goodCfg.IconLabel ?? string.Empty;
		}

		public void InitWithRid(string resourceId)
		{
			this.icon = UIUitls.IconPath("BasicResources", resourceId);
		}

        /// <summary>
        /// The id is not used, so every barbarian goods item shows the same image.
        /// </summary>
        public void InitWithBgid(string gid)
        {
            goodsBack.visible = true;
            this.icon = UIUitls.IconPath("BarbarianGoods", "barbarian");
        }

        public void InitWithCityBoost(string cfgIcon)
        {
            var iconName = string.IsNullOrEmpty(cfgIcon) ? "default" : cfgIcon; 
            this.icon = UIUitls.IconPath("Citybuffs", iconName);

            // This child is optional and is looked up by name on each call.
            var cityBoostBack = this.GetChild("cityBoostBack");
            if (cityBoostBack != null)
            {
                cityBoostBack.visible = true;
            }
		}

        public void InitWithVassal(string tid)
        {
            this.icon = UIUitls.IconPath("Vassals", tid);
            
            var cityBoostBack = this.GetChild("cityBoostBack");
            if(cityBoostBack != null)
            {
                cityBoostBack.visible = true;
            }
        }

        public void InitWithDecree(string did)
        {
            this.icon = UIUitls.IconPath("Decrees", did);
        }
	}
}
