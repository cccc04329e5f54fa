/*
 * Hero icon variant that can also show summon-fragment progress toward the fragment count that
 * config requires. It uses a fragmentPb bar and a style controller.
 */
namespace UI{
    using FairyGUI;
    using UnityEngine;

    public class UIHeroIcon96 : UIHeroIcon
    {
        private GProgressBar fragmentPb;

        public UIHeroIcon96() {}

        public string HaveState
        {
            set { this.GetController("style").selectedPage = value; }
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML cxml)
        {
            base.ConstructFromXML(cxml);
            fragmentPb = GetChild("fragmentPb").asProgress;
        }

        public void InitWithHidNoFragment(string hid)
        {
            this.GetController("style").selectedPage = "fragment";

            // The style switches to fragment before the base setup runs. The bar starts at 0 for a
            // hero with no fragments.
            this._initWithHid(hid, true);

            fragmentPb.value = 0;
            fragmentPb.max = config.Config.Inst.Constants.SummonNeedFragmentNum;
        }

        public void InitWithFragment(nornera.proto.HeroFragment heroFragmentData)
        {
            this.GetController("style").selectedPage = "fragment";

            this._initWithHid(heroFragmentData.hid, true);

            fragmentPb.value = heroFragmentData.number;
            fragmentPb.max = config.Config.Inst.Constants.SummonNeedFragmentNum;
            // For example, with 30 needed and 35 owned, the value is 35, the max is 30 and the
            // maxImg child is shown.
            var isMax = heroFragmentData.number >= config.Config.Inst.Constants.SummonNeedFragmentNum;
            fragmentPb.GetChild("maxImg").visible = isMax;
        }
    }
}
