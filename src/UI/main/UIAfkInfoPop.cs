/*
 * Shows idle-reward rates for the player's current challenge stage: three resource icons, the
 * stage name, and per-hour gains for experience, hero soul and crystal. CreateInstance registers
 * the package and builds the component. FairyGUI then calls ConstructFromXML to bind children by
 * index. Init must run after that to fill them, and it returns this so calls can be chained.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.main
{
    public class UIAfkInfoPop : GComponent
    {
        public GLabel expIcon;
        public GLabel heroSoulIcon;
        public GLabel crystalIcon;
        public GTextField expSpeedLabel;
        public GTextField heroSoulSpeedLabel;
        public GTextField crystalSpeedLabel;
        public GTextField stageLabel;

        public const string URL = "ui://cw6b9otjfe1e8p";

        public UIAfkInfoPop() : base()
        {}

        public static UIAfkInfoPop CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIAfkInfoPop).Namespace);
            return (UIAfkInfoPop)UIPackage.CreateObject("main", "AfkInfoPop");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children are bound by their position in the package layout, so indexes 0 to 2 and 9
            // are children left unbound, and any reordering in the layout shifts every cast below.
            expIcon = (GLabel)GetChildAt(3);
            heroSoulIcon = (GLabel)GetChildAt(4);
            crystalIcon = (GLabel)GetChildAt(5);
            expSpeedLabel = (GTextField)GetChildAt(6);
            heroSoulSpeedLabel = (GTextField)GetChildAt(7);
            crystalSpeedLabel = (GTextField)GetChildAt(8);
            stageLabel = (GTextField)GetChildAt(10);
        }

        public UIAfkInfoPop Init()
        {
            (this.expIcon as UIResourceIcon).InitWithRid(config.Config.Inst.ResourceIds.ExpId);
            (this.heroSoulIcon as UIResourceIcon).InitWithRid(config.Config.Inst.ResourceIds.HeroSoulId);
            (this.crystalIcon as UIResourceIcon).InitWithRid(config.Config.Inst.ResourceIds.CrystalId);
            // The stage name and all three rates come from the config entry keyed by the user's
            // current challenge stage.
            var challengeStageConfig = config.Config.Inst.ChallengeStageHash[global::data.Data.Inst.UserChallengeLog.stage];
            UIUitls.Set(this.stageLabel, challengeStageConfig.Name);
            // Each base rate from the stage config goes through the matching OtherBuff method
            // before display, so the labels show the buffed per-hour amount wrapped as "+…/H".
            var exp = buff.OtherBuff.Inst.LordExp(challengeStageConfig.AfkExp);
            var heroSoul = buff.OtherBuff.Inst.AfkHeroSoul(challengeStageConfig.AfkHeroSoul);
            var crystal = buff.OtherBuff.Inst.AfkCrystal(challengeStageConfig.AfkCrystal);
            UIUitls.Set(this.expSpeedLabel, GameUtils.FormatStr("+{0}/H", GameUtils.FormatThousandNumber(exp)));
            UIUitls.Set(this.heroSoulSpeedLabel, GameUtils.FormatStr("+{0}/H", GameUtils.FormatThousandNumber(heroSoul)));
            UIUitls.Set(this.crystalSpeedLabel, GameUtils.FormatStr("+{0}/H", GameUtils.FormatThousandNumber(crystal)));
            return this;
        }
    }
}
