/*
 * Binds the parts of one attack-detail panel: four controllers for the hero, dragon, soldier and
 * buff sections, plus the lists, labels and groups inside them. All of them are looked up by fixed
 * position when FairyGUI builds the component. No logic fills them here; they are only exposed as
 * public fields.
 */
namespace UI.watchtower
{
    using FairyGUI;

    public class UIAttackInfoItem : GComponent
    {
        public Controller heroState;
        public Controller dragonState;
        public Controller soldierState;
        public Controller buffState;
        public GList buffList;
        public GTextField buffTip;
        public GGroup buffGp;
        public GTextField isHero;
        public GTextField heroName;
        public GTextField heroLevel;
        public GComponent heroStar;
        public GTextField heroQuality;
        public GGraph heroGraph;
        public GTextField heroTip;
        public GGroup heroGp;
        public GTextField dragonTip;
        public GTextField isDragon;
        public GTextField dragonType;
        public GTextField dragonLevel;
        public GGroup auraGroup;
        public GGroup dragonGp;
        public GList soldierList;
        public GTextField sumTroopsLabel;
        public GTextField soldierTip;
        public const string URL = "ui://nbvrqndks8bzp";

        /// <summary>
        /// AddPackage runs before CreateObject so the watchtower package is loaded. The cast only
        /// holds if the binder has registered this class for the item.
        /// </summary>
        public static UIAttackInfoItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UI.watchtower.UIAttackInfoItem).Namespace);
            return (UIAttackInfoItem) UIPackage.CreateObject("watchtower", "AttackInfoItem");
        }

        /// <summary>
        /// Children are fetched by position, with gaps where a child has no field. The hex indices
        /// are plain numbers (0x10 is 16, 0x25 is 37), so reordering children in the package breaks
        /// these casts.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.heroState = base.GetControllerAt(0);
            this.dragonState = base.GetControllerAt(1);
            this.soldierState = base.GetControllerAt(2);
            this.buffState = base.GetControllerAt(3);
            this.buffList = (GList) base.GetChildAt(2);
            this.buffTip = (GTextField) base.GetChildAt(3);
            this.buffGp = (GGroup) base.GetChildAt(4);
            this.isHero = (GTextField) base.GetChildAt(8);
            this.heroName = (GTextField) base.GetChildAt(13);
            this.heroLevel = (GTextField) base.GetChildAt(14);
            this.heroStar = (GComponent) base.GetChildAt(15);
            this.heroQuality = (GTextField) base.GetChildAt(0x10);
            this.heroGraph = (GGraph) base.GetChildAt(0x11);
            this.heroTip = (GTextField) base.GetChildAt(0x13);
            this.heroGp = (GGroup) base.GetChildAt(20);
            this.dragonTip = (GTextField) base.GetChildAt(0x17);
            this.isDragon = (GTextField) base.GetChildAt(0x19);
            this.dragonType = (GTextField) base.GetChildAt(0x1c);
            this.dragonLevel = (GTextField) base.GetChildAt(0x1d);
            this.auraGroup = (GGroup) base.GetChildAt(30);
            this.dragonGp = (GGroup) base.GetChildAt(0x1f);
            this.soldierList = (GList) base.GetChildAt(0x20);
            this.sumTroopsLabel = (GTextField) base.GetChildAt(0x23);
            this.soldierTip = (GTextField) base.GetChildAt(0x25);
        }
    }
}
