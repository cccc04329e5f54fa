/*
 * Shows the temple decrees from config, sorted by key, beside a guide figure. BeforeData adds the
 * figure, reads the protection flag, wires the row renderer and builds the sorted key list.
 * SetData sets the row count, and TimeProgress forwards each tick to every row. DataInterests
 * names the kingdom buffs as data this view follows.
 */
using System.Collections.Generic;
using System.Linq;
using config;
using data;
using nornera.proto;

namespace UI.world
{
    /// <summary>
    /// 圣殿令
    /// </summary>
    public class TempleDecreeView : BaseView<UITempleDecree>
    {
        private bool _inProtected;
        private List<string> decreeKeysList;

        protected override UITempleDecree InitUI()
        {
            return UITempleDecree.CreateInstance();
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        protected override void BeforeData()
        {
            SpineManager.Inst.AddSpine2UI(UI.npcHolder,
                "Spines/Npc/Guider",
                new UnityEngine.Vector3(92, 92, 92),
                new UnityEngine.Vector3(128, -500, 1000));

            _inProtected = ViewParam.GetBool("inProtected");
            // The renderer reads decreeKeysList only when rows render. Filling the list after this
            // call works because numItems is set only in SetData.
            UIUitls.SetList(UI.decreeList, (int index, FairyGUI.GObject item) =>
            {
                var decreeItem = item as UIDecreeItem;
                var decreeKey = decreeKeysList[index];
                var decreeConfig = Config.Inst.TempleDecreeHash[decreeKey];

                decreeItem.Init(decreeConfig, _inProtected);
            });
            decreeKeysList = Config.Inst.TempleDecreeHash.Keys().ToList();
            // Plain string order, so "10" sorts before "9".
            decreeKeysList.Sort((a, b) =>
            {
                return string.Compare(a, b);
            });
        }

        protected override void SetData()
        {
            UI.decreeList.numItems = decreeKeysList.Count;
        }

        public override void TimeProgress()
        {
            // Each child must be a UIDecreeItem; the cast gives null for anything else, and the
            // call then throws.
            foreach (var child in UI.decreeList.GetChildren())
            {
                var decreeItem = child as UIDecreeItem;
                decreeItem.TimeProgress();
            }
        }

        protected override DataType[] DataInterests()
        {
            return new[] { DataType.KINGDOM_BUFFS };
        }
    }
}
