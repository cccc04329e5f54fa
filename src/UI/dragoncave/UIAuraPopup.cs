/*
 * Popup that shows one dragon aura: its icon, name, effect text and lock hint. InitWithAura reads
 * the effect value from the owned skill's current-level upgrade row, or from the first row when
 * the skill is not owned. It formats that value to two decimals into the aura description, or,
 * when there is no description, into the joined descriptions of the aura's buffs. ConstructFromXML
 * binds the children by their index in the package layout.
 */
using System;
namespace UI.dragoncave
{
	public class UIAuraPopup : FairyGUI.GComponent
	{
		public UIButtonAura auraButton;
		public FairyGUI.GTextField auraName;
		public FairyGUI.GRichTextField lockText;
		public FairyGUI.GTextField auraDesc;

		public void InitWithAura(string aid, string dragonName, int unlockLevel)
		{
			config.DragonAura configAura = config.Config.Inst.DragonAuraHash[aid];
			(this.auraButton.auraIcon as UIAuraIcon).InitWithAid(aid);
			UIUitls.Set(this.auraName, configAura.Name);
			float auraValue = 0f;
			nornera.proto.DragonSkill dataAura = global::data.Data.Inst.DragonSkillBySid (aid);
			if (dataAura == null) {
				// For an aura the player does not own, the first upgrade row is shown as a
				// preview; with no rows the value stays 0.
				if (DragonCommon.Inst.AuraUpgradeMaxLevel (aid) > 0) {
					config.DragonAuraUpgrade nextUpgrade = config.Config.Inst.DragonAuraUpgradeHashList [aid][0];
					auraValue = nextUpgrade.EffectValue;
				}
			} else {
				auraValue = config.Config.Inst.DragonAuraUpgradeHashList [aid][dataAura.level - 1].EffectValue;
			}
			if (!string.IsNullOrEmpty (configAura.Description)) {
				// "{0:N2}" renders the value with two decimals, for example 0.5 becomes "0.50".
				UIUitls.Set(this.auraDesc, GameUtils.FormatStr(configAura.Description, GameUtils.FormatStr ("{0:N2}", auraValue)));
			} else if (!string.IsNullOrEmpty (configAura.Buffs)) {
				string desc = string.Empty;
				string[] buffIds = configAura.Buffs.Split (',');
				foreach (var buffId in buffIds) {
					config.UserBuff tempBuff;
					// Buff ids not found in the table are skipped, so they add no text.
					config.Config.Inst.UserBuffHash.Dict.TryGetValue (buffId, out tempBuff);
					if (tempBuff != null) {
						desc += GameUtils.FormatStr(tempBuff.DescriptionWithPlaceholder,  GameUtils.FormatStr("{0:N2}", auraValue)) + ",";
					}
				}
				// Removes the comma left after the last buff description.
				desc = desc.TrimEnd (',');
				UIUitls.Set (this.auraDesc, desc);
			}
			// Any unlockLevel above 0 marks the aura as locked: the icon is grayed and the hint
			// text is shown.
			this.auraButton.Lock = unlockLevel > 0;
			this.lockText.visible = unlockLevel > 0;
            UIUitls.Set(this.lockText, Locale.Text(LocaleKey.Dragon_aurasUnlock, dragonName, unlockLevel));
		}

        public static UIAuraPopup CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIAuraPopup).Namespace);
            return (UIAuraPopup)FairyGUI.UIPackage.CreateObject("dragoncave", "AuraPopup");
        }

        public const string URL = "ui://wx6twwzzgef9f";

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.auraButton = (UI.dragoncave.UIButtonAura)this.GetChildAt(0);
            this.auraName = (FairyGUI.GTextField)this.GetChildAt(1);
            this.lockText = (FairyGUI.GRichTextField)this.GetChildAt(2);
            this.auraDesc = (FairyGUI.GTextField)this.GetChildAt(3);
        }
    }
}
