/*
 * Lists the saved armor presets. SetData takes Data.Inst.ArmorMemorys and the renderer fills one
 * item per entry, passing the slot index together with the preset.
 */
using System.Collections.Generic;
using FairyGUI;
using manager;
using nornera.proto;
using Data = data.Data;

namespace UI.role
{
    public class PreArmorsView : BaseView<UIPreArmors>
    {
        private List<ArmorMemory> armorList;

        public PreArmorsView()
        {
        }

        protected override UIPreArmors InitUI()
        {
            return UIPreArmors.CreateInstance();
        }

        protected override void SetData()
        {
            armorList = Data.Inst.ArmorMemorys;
            InitViewData();
        }

        private void InitViewData()
        {
            UI.preArmorList.itemRenderer = (index, obj) =>
            {
                var item = obj as UIPreArmorItem;

                // An index past the last preset passes null instead of reading outside the list.
                if (index <= armorList.Count - 1)
                {
                    item.InitData(index, armorList[index]);
                }
                else
                {
                    item.InitData(index, null);
                }
            };
            // The item count equals the number of saved presets.
            UI.preArmorList.numItems = armorList.Count;
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }
        override protected DataType[] DataInterests()
        {
            return new[] { DataType.ARMOR_MEMORYS };
        }
    }
}
