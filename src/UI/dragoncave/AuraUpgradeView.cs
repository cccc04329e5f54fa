/*
 * An upgrade window for one dragon aura. BeforeData reads the aura config id and sets the title;
 * SetData reads the player's skill level for that aura and chooses the "normal" or "max" page. It
 * then fills current and next level, obsidian cost, effect text and power gain. The button sends
 * UPGRADE_DRAGON_AURA with the server-side id captured in SetData. The view reruns SetData when
 * user resources or dragon skills change.
 */
using UI.components;
using FairyGUI;
using System;
namespace UI.dragoncave
{
    public class AuraUpgradeView : BaseView<UIAuraUpgrade>
    {
        /// <summary>
        /// Config id of the aura, used for config lookups.
        /// </summary>
        private string _aid;
        /// <summary>
        /// Id of the player's skill record, sent in the upgrade command; set on every SetData call.
        /// </summary>
        private int _auraId;
        private global::config.DragonAura configAura;

        public AuraUpgradeView()
        {
        }

        protected override UIAuraUpgrade InitUI()
        {
            return UIAuraUpgrade.CreateInstance();
        }

        protected override void Handle()
        {
            this.UI.upgradeButton.onClick.Set(() =>
            {
                var para = new Params()
                {
                    { "auraId", _auraId }
                };
                SendCommand(CommandType.UPGRADE_DRAGON_AURA, para);
            });
        }

        protected override void BeforeData()
        {
            _aid = ViewParam.GetString("aid");
            configAura = global::config.Config.Inst.DragonAuraHash[_aid];

            // The obsidian icon is scaled by 1.25 around its centre so it grows in place.
            UIUitls.Set(UI.windowTitle, configAura.Name);
            ((GComponent)UI.obsidianItem.typeIcon).SetPivot(0.5f, 0.5f);
            ((GComponent)UI.obsidianItem.typeIcon).SetScale(1.25f, 1.25f);
        }

        protected override void SetData()
        {
            var dragonSkill = data.Data.Inst.DragonSkillBySid(_aid);
            _auraId = dragonSkill.id;
            var maxLevel = DragonCommon.Inst.AuraUpgradeMaxLevel(_aid);
            // Below the max level the page is "normal" and next-level data is shown; at or above
            // it the page is "max".
            UI.stateControl.selectedPage = dragonSkill.level < maxLevel ? "normal" : "max";
            UIUitls.Set(UI.curLvLabel, LocaleText(LocaleKey.Common_currentLv, GameUtils.FormatStr("[size=26]Lv.{0}[/size]", dragonSkill.level)));

            if (UI.stateControl.selectedPage.Equals("normal"))
            {
                UIUitls.Set(UI.nextLvLabel, LocaleText(LocaleKey.Common_nextLv, GameUtils.FormatStr("[size=26]Lv.{0}[/size]", dragonSkill.level + 1)));
                // Upgrade rows are indexed by level, so row level-1 is the current level and row
                // level is the next one. Example: level 3 reads row 2 as current and row 3 as
                // next; the next row's Obsidian is the cost shown.
                global::config.DragonAuraUpgrade nextLvUpgradeConfig = global::config.Config.Inst.DragonAuraUpgradeHashList[_aid][dragonSkill.level];
                var obsidianItem = UI.obsidianItem;
                obsidianItem.InitWithRes(global::config.Config.Inst.ResourceIds.ObsidianId, nextLvUpgradeConfig.Obsidian);
            }

            // A description template takes priority over buff ids. Only one of the two text paths
            // fills the effect labels.
            if (!string.IsNullOrEmpty(configAura.Description))
            {
                global::config.DragonAuraUpgrade curLvUpgradeConfig = global::config.Config.Inst.DragonAuraUpgradeHashList[_aid][dragonSkill.level - 1];
                UIUitls.Set(UI.curLvAttrLabel, GameUtils.FormatStr(configAura.Description, curLvUpgradeConfig.EffectValue));
                // Recomputes the group bounds after the text changes so the layout uses the new
                // text size.
                UI.curLvGp.EnsureBoundsCorrect();

                if (UI.stateControl.selectedPage.Equals("normal"))
                {
                    global::config.DragonAuraUpgrade nextLvUpgradeConfig = global::config.Config.Inst.DragonAuraUpgradeHashList[_aid][dragonSkill.level];
                    UIUitls.Set(UI.nextLvAttrLabel, GameUtils.FormatStr(configAura.Description, nextLvUpgradeConfig.EffectValue));

                    // Power gain is next-level power minus current power. Example: 1500 minus 1200
                    // shows "+300" in green, with thousands formatting.
                    var powerAdd = nextLvUpgradeConfig.Power - curLvUpgradeConfig.Power;
                    string powerDesc = LocaleText(LocaleKey.Common_power) + GameUtils.FormatStr(" [size=26][color=#10aa00]+{0}[/color][/size]", GameUtils.FormatThousandNumber(powerAdd));
                    UIUitls.Set(UI.powerAddLabel, powerDesc);
                }
            }
            else if (!string.IsNullOrEmpty(configAura.Buffs))
            {
                var curLvDesc = string.Empty;
                var nextLvDesc = string.Empty;
                global::config.DragonAuraUpgrade curLvUpgradeConfig = global::config.Config.Inst.DragonAuraUpgradeHashList[_aid][dragonSkill.level - 1];
                global::config.DragonAuraUpgrade nextLvUpgradeConfig = global::config.Config.Inst.DragonAuraUpgradeHashList[_aid][dragonSkill.level];
                // Buffs is a comma-separated list of ids that must all exist in UserBuffHash. Each
                // buff's placeholder text gets the level's effect value and a ";" is appended, so
                // "a,b" becomes "descA;descB;" before the trim.
                string[] auraBuffs = configAura.Buffs.Split(',');
                foreach (var auraBuff in auraBuffs)
                {
                    curLvDesc += GameUtils.FormatStr(global::config.Config.Inst.UserBuffHash[auraBuff].DescriptionWithPlaceholder, curLvUpgradeConfig.EffectValue) + ";";
                    if (UI.stateControl.selectedPage.Equals("normal"))
                    {
                        nextLvDesc += GameUtils.FormatStr(global::config.Config.Inst.UserBuffHash[auraBuff].DescriptionWithPlaceholder, nextLvUpgradeConfig.EffectValue) + ";";
                    }
                }

                // Drops the trailing separators left by the loop.
                curLvDesc = curLvDesc.TrimEnd(';');
                UIUitls.Set(UI.curLvAttrLabel, curLvDesc);
                UI.curLvGp.EnsureBoundsCorrect();

                if (UI.stateControl.selectedPage.Equals("normal"))
                {
                    nextLvDesc = nextLvDesc.TrimEnd(';');
                    UIUitls.Set(UI.nextLvAttrLabel, nextLvDesc);

                    var powerAdd = nextLvUpgradeConfig.Power - curLvUpgradeConfig.Power;
                    string powerDesc = LocaleText(LocaleKey.Common_power) + GameUtils.FormatStr(" [size=26][color=#10aa00]+{0}[/color][/size]", GameUtils.FormatThousandNumber(powerAdd));
                    UIUitls.Set(UI.powerAddLabel, powerDesc);
                }
            }

            if (UI.stateControl.selectedPage.Equals("max"))
            {
                // On the max page the current-level labels are centred.
                UI.curLvLabel.align = AlignType.Center;
                UI.curLvAttrLabel.align = AlignType.Center;
            }
        }

        /// <summary>
        /// Only an obsidian shortage triggers the pointing finger on the obsidian plus button;
        /// other codes do nothing.
        /// </summary>
        public void ShowFingerWhenLack(nornera.proto.RetCode code)
        {
            if (code == nornera.proto.RetCode.OBSIDIAN_SHORTAGE)
            {
                Finger(UI, UI.obsidianItem.plusButton, Direct.UP);
            }
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.USER_RESOURCE, DataType.DRAGON_SKILLS };
        }
    }
}
