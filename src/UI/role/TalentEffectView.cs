/*
 * Lists a talent's effect at every level for one group and scrolls to the current one. BeforeData
 * reads the parameters, sets the list renderer and item count, then scrolls. SetData does nothing,
 * so the list is built once per open.
 */
using config;
using nornera.proto;
using System.Collections.Generic;
using UnityEngine;

namespace UI.role
{
    public class TalentEffectView : BaseView<UITalentEffect>
    {
        string tid;
        int group;
        List<TalentUpgrade> talentUpgradeaList;

        public TalentEffectView()
        {

        }

        protected override UITalentEffect InitUI()
        {
            return UITalentEffect.CreateInstance();
        }

        protected override void BeforeData()
        {
            tid = ViewParam.GetString("tid");
            group = ViewParam.GetInt("group");
            InitViewData();
            int currentLevel = RoleCommon.Inst.GetTalentLevel(tid, group);
            // Row index is level - 1; levels 0 and 1 both scroll to the first row.
            currentLevel = currentLevel == 0 ? 0 : currentLevel - 1;
            UI.talentEffectList.ScrollToView(currentLevel, true);
        }

        private void InitViewData() 
        {
            talentUpgradeaList = Config.Inst.TalentUpgradeHashList[tid].Array;
            config.UserBuff buff = Config.Inst.UserBuffHash[Config.Inst.TalentHash[tid].Buff];

            UIUitls.Set(UI.talentNameTxt, Config.Inst.TalentHash[tid].Name);
            UIUitls.Set(UI.talentDescTxt, Config.Inst.TalentHash[tid].Description);
            // Row i shows level i + 1 and its total effect. The current level's row is highlighted
            // and the rest alternate, index 0 being "odd".
            UI.talentEffectList.itemRenderer = delegate (int index, FairyGUI.GObject obj)
            {
                UITalentEffectItem item = obj as UITalentEffectItem;

                UIUitls.Set(item.sortTxt, index + 1);
                UIUitls.Set(item.buffValueTxt, this.Value(buff, talentUpgradeaList[index].EffectValue));
                if (index + 1 == RoleCommon.Inst.GetTalentLevel(tid, group)) {
                    item.lineState.SetSelectedPage("highLight");
                }
                else {
                    if (index % 2 == 0)
                    {
                        item.lineState.SetSelectedPage("odd");
                    }
                    else
                    {
                        item.lineState.SetSelectedPage("even");
                    }
                }
            };
            UI.talentEffectList.numItems = talentUpgradeaList.Count;
        }

        /// <summary>
        /// Buff types whose name contains "percent" get a % suffix; others are thousands-formatted.
        /// </summary>
        private string Value(config.UserBuff buff, float value) 
        {
            if(buff.Type.Contains("percent"))
                return  value + "%";

            return GameUtils.FormatThousandNumber(value).ToString();
        }
        protected override void SetData()
        {

        }
        public override BackgroundOption Background()
        {
            return BackgroundOption.WINDOW;
        }
    }
}
