/*
 * A button showing the player's diamond count next to the diamond resource icon; clicking it opens
 * the full-screen shop view.
 */
using FairyGUI;

using UnityEngine;

using manager;
using data;
using config;



namespace UI.components
{
	public class UIDiamondLabel : GButton
	{
        public const string URL = "ui://p6z618ofdloc2i";

        private bool isInit = false;

        public GLabel diamondIcon;
        public GLabel number;

        public UIDiamondLabel()
        {
            
        }

        /// <summary>
        /// Can be called again to refresh the icon and count; the click handler is attached only on
        /// the first call.
        /// </summary>
        public void Init()
        {
            (this.diamondIcon as UIResourceIcon).InitWithRid(Config.Inst.ResourceIds.DiamondId);
            UIUitls.Set(this.number, Data.Inst.User.diamond);
            if (!this.isInit)
            {
                this.onClick.Set(_openShopView);
            }
            this.isInit = true;
        }

        private void _openShopView()
        {
            UIManager.Inst.OpenFull<UI.shop.ShopView>(new Params());
        }

        /// <summary>
        /// Once built from resource, the inner title of the "number" child becomes bold with a
        /// 2-pixel black stroke.
        /// </summary>
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            GTextField _playNameLabel = this.GetChild("number").asCom.GetChild("title").asTextField;
            _playNameLabel.textFormat.bold = true;
            _playNameLabel.stroke = 2;
            _playNameLabel.strokeColor = new Color(0, 0, 0);
        }

		public static new UIDiamondLabel CreateInstance()
		{
			UIManager.Inst.AddPackage (typeof(UIDiamondLabel).Namespace);
            return (UIDiamondLabel)(UIPackage.CreateObject("components", "DiamondLabel"));
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

            this.diamondIcon = (GLabel)(this.GetChildAt(2));
            this.number = (GLabel)(this.GetChildAt(3));
		}
	}
}
