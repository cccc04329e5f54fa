/*
 * Lists the saved battalion presets and shows whether the technology that limits them can still be
 * upgraded. SetData checks the technology level against its maximum effect, then sizes the preset
 * list. The list renderer reads each preset straight from Data by index. Technology changes redo
 * the upgrade check, and preset changes resize the list.
 */
using DG.Tweening;
using FairyGUI;
using nornera.proto;
using System;
using UnityEngine;
using data;
using config;
using UI.role;

namespace UI.mass
{
    public class BattalionSaverView : BaseView<UITalentPreset>
    {

        protected override UITalentPreset InitUI()
        {
            return UITalentPreset.CreateInstance();
        }

        protected override void Handle()
        {
            UI.gotoButton.onClick.Set(() =>
            {
                // The goto button opens the technology tree for the type that holds the battalion
                // saver technology and points it at that technology. Nothing happens when no type
                // is found.
                var typeId = AcademyCommon.Inst.FindTechnologyType(Config.Inst.TechnologyIds.BattalionSaverId);
                if (!string.IsNullOrEmpty(typeId))
                {
                    var treeView = UICommon.Inst.GotoView<UI.technology.TechnologyTreeView>(new Params { { "typeId", typeId } });
                    if (treeView != null)
                    {
                        treeView.PointTo(Config.Inst.TechnologyIds.BattalionSaverId);
                    }
                }
            });
        }

        protected override void BeforeData()
        {
            UI.titleState.SetSelectedPage("formation");
            UIUitls.SetList(UI.preTalentList, (index, obj) =>
            {
                var item = (obj as UITalentPresetItems);
                // Each row gets the preset at the same index in Data, along with that index.
                item.InitBattalionData(data.Data.Inst.BattalionSavers[index], index);
            });
        }

        protected override void SetData()
        {
            SetBattalionSaverCount();
            InitListData();
        }

        private void InitListData()
        {
            UI.preTalentList.numItems = data.Data.Inst.BattalionSavers.Count;
        }

        private void SetBattalionSaverCount()
        {
            var total = 0f;
            var current = 0f;
            var currentLv = AcademyCommon.Inst.GetTechnologyLevel(Config.Inst.TechnologyIds.BattalionSaverId);
            // The last upgrade entry gives the maximum effect, and entry currentLv - 1 gives the
            // current one. For example, 5 levels at level 3 compare index 2 with index 4. Level 0,
            // or a missing EffectValue, counts as 0.
            var list = Config.Inst.TechnologyUpgradeHashList[Config.Inst.TechnologyIds.BattalionSaverId].Array;
            if (list.Count > 0)
            {
                total = list[list.Count - 1].EffectValue ?? 0;
                if (currentLv > 0)
                {
                    current = list[currentLv - 1].EffectValue ?? 0;
                }
            }
            // While the current effect is below the maximum, the tip and goto button are shown and
            // the first list size is used. At the maximum, both are hidden and the second size is
            // used.
            UI.tips.visible = current < total;
            UI.gotoButton.visible = current < total;
            UI.listSizeControl.selectedIndex = current < total ? 0 : 1;
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.TECHNOLOGYS, DataType.BATTALION_SAVERS };
        }

        protected override void HandleDataChange(DataType dataType)
        {
            // A technology change redoes only the upgrade check, and a preset change only resets
            // the list length.
            switch (dataType)
            {
                case DataType.TECHNOLOGYS:
                    RegisterDataHandler(SetBattalionSaverCount);
                    break;
                case DataType.BATTALION_SAVERS:
                    RegisterDataHandler(InitListData);
                    break;
            }

        }
    }
}
