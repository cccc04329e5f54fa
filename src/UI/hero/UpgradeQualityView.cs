/*
 * Shows the quality upgrade screen for one owned hero: the hero before and after, three attribute
 * rows, the quality goods the player holds and the cost on the button. BeforeData reads heroId and
 * binds the goods icon and the button to the goods id. SetData refreshes everything else, and
 * goods is the only data type this view lists as followed.
 */
using data;
using FairyGUI;

using UnityEngine.Internal;
using UI.components;
using UnityEngine;

namespace UI.hero {
    public class UpgradeQualityView : BaseView<UIUpgradeQuality> {
        private int _heroId;
        /// <summary>
        /// Goods id read from config once, when the view object is built; both BeforeData and
        /// SetData use it.
        /// </summary>
        private string gid = config.Config.Inst.GoodsIds.HeroQualityGoodsId;

        public UpgradeQualityView() : base() {
        
        }

        protected override UIUpgradeQuality InitUI() {
            return UIUpgradeQuality.CreateInstance();
        }

        protected override void Handle() {
            UI.upgradeButton.onClick.Set(delegate {
                Params paras = new Params();
                // The command carries only heroId; the cost shown on the button is not sent.
                paras.Add("heroId", _heroId);
                SendCommand(CommandType.UPGRADE_HERO_QUALITY, paras);
            });


            UI.detailButton.onClick.Set(delegate (EventContext context) {
                var btn = (GButton)context.sender;
                Popup(PopupKey.UpgradeQuality_tips, btn);
            });
        }

        protected override void BeforeData() {
            _heroId = ViewParam.GetInt("heroId");
            (UI.goodsIcon as UIThingIcon).InitWithTid(gid);
            (UI.upgradeButton as UIButton).InitWithGoods(gid);
        }

        protected override void SetData(){

            UIUitls.Set(UI.goodsCount, UICommon.Inst.GetGoodsOwnCount(gid));

            nornera.proto.Hero hero = data.Data.Inst.HeroById(_heroId);
            string hid = hero.hid;

            UIHeroIcon originHeroIcon = UI.originHero as UIHeroIcon;
            originHeroIcon.InitWithHero(hero, string.Empty);
            originHeroIcon.AttrShow = false;



            UIHeroIcon targetHeroIcon = UI.targetHero as UIHeroIcon;
            // Uses the same hero record as the origin icon; only the second argument differs,
            // "gold" here versus empty there.
            targetHeroIcon.InitWithHero(hero, "gold");
            targetHeroIcon.AttrShow = false;

            config.Hero heroConfig = config.Config.Inst.HeroHash[hid];

            UI.developAttr.InitWithAttr("develop", hid);
            UI.assistAttr.InitWithAttr("assist", hid);
            UI.militaryAttr.InitWithAttr("military", hid);

            GTextField label = UI.upgradeButton.GetChild("label").asTextField;
            UIUitls.Set(label, heroConfig.QualityUpgradeNum);
        }

        protected override DataType[] DataInterests() {
            return new DataType[] { DataType.GOODSS };
        }
    }
}
