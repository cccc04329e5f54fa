/*
 * Lists every configured dragon with its auras, sorted so dragons the player has come first, then
 * unlocked ones, then by castle level needed to unlock. The list is sorted once in BeforeData,
 * SetData only sets the item count, and each row renders itself from its dragon config. Timer
 * ticks are forwarded to every row.
 */
using System.Collections.Generic;
using nornera.proto;

namespace UI.dragoncave
{
    public class AurasView : BaseView<UIAuras>
    {
        List<global::config.Dragon> dragonConfigList;
        public AurasView()
        {
        }

        protected override UIAuras InitUI()
        {
            return UIAuras.CreateInstance();
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        protected override void BeforeData()
        {
            dragonConfigList = new List<global::config.Dragon>();
            foreach (global::config.Dragon eachDragon in global::config.Config.Inst.DragonHash.Values())
            {
                dragonConfigList.Add(eachDragon);
            }
            // Negating the bool comparison puts true before false. Ties fall through to ascending
            // UnlockCastleLevel, so a level 5 unlock sorts before a level 10 one.
            dragonConfigList.Sort((a, b) =>
            {
                var mark = -DragonCommon.Inst.DragonIsExist(a.Id).CompareTo(DragonCommon.Inst.DragonIsExist(b.Id));
                if (mark == 0)
                {
                    mark = -DragonCommon.Inst.DragonIsUnlock(a.Id).CompareTo(DragonCommon.Inst.DragonIsUnlock(b.Id));
                    if (mark == 0)
                    {
                        mark = global::config.Config.Inst.DragonHash[a.Id].UnlockCastleLevel.CompareTo(global::config.Config.Inst.DragonHash[b.Id].UnlockCastleLevel);
                    }
                }
                return mark;
            });

            // The list-level click handler is empty; clicks are handled inside each row's aura
            // list.
            UIUitls.SetList(this.UI.dragonAurasList, RenderDragonAuraItem, context =>
            {
            });
        }

        protected override void SetData()
        {
            this.UI.dragonAurasList.numItems = dragonConfigList.Count;
        }

        private void RenderDragonAuraItem(int index, FairyGUI.GObject obj)
        {
            UIDragonAurasItem item = (UIDragonAurasItem)obj;
            global::config.Dragon dragonConfig = dragonConfigList[index];
            item.InitWithData(dragonConfig);
        }

        /// <summary>
        /// Iterates the list's current child objects and forwards the tick to each row.
        /// </summary>
        public override void TimeProgress()
        {
            var array = this.UI.dragonAurasList.GetChildren();
            foreach (var child in array)
            {
                UIDragonAurasItem item = (UIDragonAurasItem)child;
                item.TimeProgress();
            }
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.DRAGON_SKILLS };
        }
    }
}
