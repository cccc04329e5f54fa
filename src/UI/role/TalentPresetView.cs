/*
 * Lists the talent presets: one row per group allowed by PreCount, filled in SetData from the
 * user's saved TalentMemory entries.
 */
using config;
using FairyGUI;
using nornera.proto;
using System.Collections.Generic;

namespace UI.role
{
    public class TalentPresetView : BaseView<UITalentPreset>
    {
        private int talentGroupCount;
        List<TalentMemory> talentMemoryList;

        public TalentPresetView()
        {

        }

        protected override UITalentPreset InitUI()
        {
            return UITalentPreset.CreateInstance();
        }

        protected override void BeforeData()
        {
            talentGroupCount = RoleCommon.Inst.PreCount(Config.Inst.TechnologyIds.TalentMemoryId);
        }

        protected override void SetData()
        { 
            InitViewData();
            InitListData();
            // The tip shows only while two or fewer groups are allowed.
            UI.tips.visible = talentGroupCount <= 2;
        }

        private void InitViewData()
        { 
            talentMemoryList = data.Data.Inst.TalentMemorys;
        }

        private void InitListData()
        {
            // Row i stands for group i + 1 and gets that group's memory id, or 0 when the group
            // has no saved memory.
            UI.preTalentList.itemRenderer = delegate (int index, GObject obj) {
                UITalentPresetItems item = obj as UITalentPresetItems;
                foreach (TalentMemory memory in talentMemoryList)
                {
                    if (memory.talentGroup == index + 1)
                    {
                        item.InitData(memory.id, index);
                        return;
                    }                   
                }
                item.InitData(0, index);
            };
            UI.preTalentList.numItems = talentGroupCount;
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.TALENTS, DataType.TALENT_MEMORYS };
        }
    }
}
