/*
 * Popup that shows a dragon talent's icon, name and description. The description is formatted with
 * the talent effect value and the cast interval taken from the dragon's upgrade row at the given
 * level. The overload that takes a dragon id resolves the owned dragon first and does nothing when
 * the player does not own it.
 */
using System;
namespace UI.dragoncave
{
	public class UITalentPopup: FairyGUI.GComponent
	{
		public FairyGUI.GLabel talentIcon;
		public FairyGUI.GTextField talentName;
		public FairyGUI.GTextField talentDesc;

		public void Init(string tid,string did, int dragonLevel)
		{
			config.DragonTalent talent = config.Config.Inst.DragonTalentHash [tid];
			(this.talentIcon as UIDragonTalentIcon).InitWithTid(tid);
			UIUitls.Set (this.talentName, talent.Name);
			// The row index is level-1, so level 3 reads row 2; the level must be at least 1.
			config.DragonUpgrade nextUpgrade = config.Config.Inst.DragonUpgradeHashList [did].Array [dragonLevel - 1];
			// The cast interval is inserted exactly as the row stores it.
			UIUitls.Set (this.talentDesc, GameUtils.FormatStr(talent.Description, GameUtils.FormatThousandNumber(nextUpgrade.TalentEffectValue), nextUpgrade.TalentCastInterval));
		}
		public void Init(string tid, int dragonId)
		{
			nornera.proto.Dragon dragon = global::data.Data.Inst.DragonById (dragonId);
			if (dragon != null) {
				this.Init (tid, dragon.gid, dragon.level);
			}
		}

        public static UITalentPopup CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UITalentPopup).Namespace);
            return (UITalentPopup)FairyGUI.UIPackage.CreateObject("dragoncave", "TalentPopup");
        }

        public const string URL = "ui://wx6twwzzdq3710";

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.talentIcon = (FairyGUI.GLabel)this.GetChildAt(0);
            this.talentName = (FairyGUI.GTextField)this.GetChildAt(1);
            this.talentDesc = (FairyGUI.GTextField)this.GetChildAt(2);
        }
    }
}
