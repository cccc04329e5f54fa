/*
 * Shows what a technology does at each level: its name, a description from its config or else from
 * its buff, and one list row per upgrade row with that level's buff value. The current level's row
 * is highlighted and the other rows alternate odd and even styles. All filling happens once in
 * BeforeData, so SetData has nothing to do.
 */
using config;
using data;
using FairyGUI;
using System.Collections.Generic;
using UI.role;
using UnityEngine;

namespace UI.technology
{
    public class TechnologyEffectView : BaseView<UITalentEffect>
    {
        private string tid;

        protected override UITalentEffect InitUI()
        {
            return UITalentEffect.CreateInstance();
        }

        protected override void BeforeData()
        {
            tid = ViewParam.GetString("tid");
            InitViewData();
        }

        private void InitViewData()
        {
            List<config.TechnologyUpgrade> technologyUpgradeaList = Config.Inst.TechnologyUpgradeHashList[tid].Array;
            config.Technology technologyConfig = Config.Inst.TechnologyHash[tid];
            UIUitls.Set(this.UI.talentNameTxt, technologyConfig.Name);
            // The buff is looked up by the technology's Buff key. Its Type decides value
            // formatting, and its Description is the fallback text.
            config.UserBuff buff = Config.Inst.UserBuffHash[technologyConfig.Buff];
            if (!string.IsNullOrEmpty(technologyConfig.Description))
            {
                UIUitls.Set(this.UI.talentDescTxt, technologyConfig.Description);
            }
            else
            {
                UIUitls.Set(this.UI.talentDescTxt, buff.Description);
            }
            UIUitls.SetList(this.UI.talentEffectList, delegate (int index, GObject obj)
            {
                UITalentEffectItem item = obj as UITalentEffectItem;
                UIUitls.Set(item.sortTxt, index + 1);
                UIUitls.Set(item.buffValueTxt, Value(buff, technologyUpgradeaList[index].EffectValue ?? 0));
                // Row index i stands for level i+1, so level 3 highlights the third row, and level
                // 0 highlights none.
                if ((index + 1) == AcademyCommon.Inst.GetTechnologyLevel(tid))
                {
                    item.lineState.SetSelectedPage("highLight");
                }
                else
                {
                    if (index % 2 == 0)
                    {
                        item.lineState.SetSelectedPage("odd");
                    }
                    else
                    {
                        item.lineState.SetSelectedPage("even");
                    }
                }
            }, null, false);
            this.UI.talentEffectList.numItems = technologyUpgradeaList.Count;
        }

        private string Value(config.UserBuff buff, float value)
        {
            // A buff type containing "percent" gets a % suffix. The altar active-time technology
            // shows a time string built from the value truncated to int. All others use thousand
            // formatting.
            if (buff.Type.Contains("percent"))
            {
                return string.Format("{0}%", value);
            }
            else if (tid == Config.Inst.TechnologyIds.AltarActiveTimeId)
            {
                return GameUtils.FormatTimeStr((int)value);
            }
            return GameUtils.FormatThousandNumber(value);
        }

        protected override void SetData() { }
    }
}
