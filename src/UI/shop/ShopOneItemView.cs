/*
 * Single-offer window that passes the ShopData parameter to its shopItem component and forwards
 * time ticks to it. Optional nobility awards given as a parameter are shown in a reward window,
 * with a sound, once this view closes. When the offer's time runs out while timing is shown, the
 * view closes itself, which also opens that award window.
 */
using FairyGUI;
using nornera.proto;
using UnityEngine;
using config;
using data;
using manager;
using System.Collections.Generic;
using UI.components;

namespace UI.shop
{
    public class ShopOneItemView : BaseView<UIShopOne>
    {
        private List<ThingInfo> _nobilityAwards;
        private UI.role.ShopData _shopData;
        public ShopOneItemView()
        {
        }

        protected override UIShopOne InitUI()
        {
            return UIShopOne.CreateInstance();
        }


        protected override void BeforeData()
        {
            _shopData = ViewParam.GetObject("shopData") as UI.role.ShopData;
            // TryGetValue only checks that the key is present. The value is fetched again and
            // cast, so a value of another type leaves _nobilityAwards null.
            if (ViewParam.TryGetValue("nobilityAwards", out object rewards))
            {
                _nobilityAwards = ViewParam.GetObject("nobilityAwards") as List<ThingInfo>;
            }
            UI.shopItem.InitData(_shopData);
        }

        protected override void SetData()
        {
        }


        private void _openNobilityAward()
        {
            if (_nobilityAwards != null && _nobilityAwards.Count > 0)
            {
                Params param = new Params();
                param.Add("things", _nobilityAwards);
                param.Add("title", Locale.Text(LocaleKey.Nobility_daiyGift));
                param.Add("type", "nobility");
                manager.UIManager.Inst.OpenWindow<CommonRewardView>(param);
                MusicUtils.PlaySound("get_reward", 1);
            }
        }

        public override void TimeProgress()
        {
            if (!_shopData.ShowLeftTime)
            {
                return;
            }
            // Unlike ShopMoreView, this reads LeftTime from ShopData again on every tick.
            if (_shopData.LeftTime() > 0)
            {
                UI.shopItem.TimeProgress();
            }
            else
            {
                manager.UIManager.Inst.CloseCurrent();
            }
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.NONE;
        }

        public override void OnClose()
        {
            base.OnClose();
            // The award window opens after the base close handling, and only when the award list
            // is not empty.
            _openNobilityAward();
        }
    }
}
