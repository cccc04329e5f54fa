/*
 * A row for one dragon showing its image and aura buttons. On the first InitWithData call it
 * builds the aura config list, per-aura unlock levels, the click handler and the lock controller
 * state. Every call sets the aura count and resizes the list to its tallest button. TimeProgress
 * forwards timer ticks to the aura buttons.
 */
using System.Collections.Generic;
using UI.components;
using UnityEngine;
namespace UI.dragoncave
{
    public class UIDragonAurasItem : FairyGUI.GLabel
    {
        private string Did;
        /// <summary>
        /// Once set, later InitWithData calls skip setup, so a row keeps the first dragon it was
        /// given.
        /// </summary>
        private bool _initStatic;
        private List<global::config.DragonAura> auraConfigList;
        private Dictionary<string, int> auraUnlockDict;
        public FairyGUI.Controller unlock;
        public FairyGUI.GLabel dragonImg;
        public FairyGUI.GList auraList;

        public const string URL = "ui://wx6twwzzm0l1m";

        public UIDragonAurasItem()
        {
        }

        public void InitWithData(global::config.Dragon cfgDragon)
        {
            if (!_initStatic)
            {
                Did = cfgDragon.Id;
                ((UIDragonIcon)dragonImg).InitWithImgGid(Did);
                var gpDragon = global::data.Data.Inst.DragonByDid(Did);
                // The dragon image is greyed when the player has no such dragon.
                dragonImg.grayed = gpDragon == null;
                UIUitls.SetList(auraList, RenderAuraListItem, (context) =>
                {
                    var gridItem = context.data as UIButtonAura;
                    // A locked aura opens an info popup anchored to its icon; an unlocked one
                    // opens the upgrade window for that aura id.
                    if (gridItem.Lock)
                    {
                        var aurasTips = UIAuraPopup.CreateInstance();
                        aurasTips.InitWithAura(gridItem.Aid, cfgDragon.Name, gridItem.UnlockLevel);
                        manager.UIManager.Inst.PopupV(aurasTips, gridItem.auraIcon);
                    }
                    else
                    {
                        manager.UIManager.Inst.OpenWindow<AuraUpgradeView>(new Params() { { "aid", gridItem.Aid } });
                    }
                });

                if (!string.IsNullOrEmpty(cfgDragon.Auras))
                {
                    auraConfigList = new List<global::config.DragonAura>();
                    auraUnlockDict = new Dictionary<string, int>();
                    string[] auras = cfgDragon.Auras.Split(',');
                    for (int i = 0; i < auras.Length; i++)
                    {
                        var auraId = auras[i];
                        auraConfigList.Add(global::config.Config.Inst.DragonAuraHash[auraId]);
                        // Unlock levels are assigned by position: the i-th aura gets the i-th
                        // unlock list entry. Auras past the list's length get no entry, so
                        // RenderAuraListItem reads 0 for them through TryGetValue.
                        if (i < global::config.Config.Inst.DragonAuraUnlockList.Array.Count)
                        {
                            var auraUnlockLv = global::config.Config.Inst.DragonAuraUnlockList[i].UnlockLevel;
                            auraUnlockDict.Add(auraId, auraUnlockLv);
                        }
                    }
                }

                //init lock state
                if (gpDragon != null)
                {
                    int unlockCount = 0;
                    // auraIds is comma-separated and "0" marks an empty slot. The count of other
                    // entries, minus one and clamped to 0..2, becomes the controller index.
                    // Example: "7,0,0" gives 1 and index 0; four filled entries give 4 and index
                    // 2.
                    string[] auras = gpDragon.auraIds.Split(',');
                    foreach (var auraStr in auras)
                    {
                        if (!auraStr.Equals("0"))
                        {
                            unlockCount++;
                        }
                    }
                    unlock.selectedIndex = Mathf.Clamp(unlockCount - 1, 0, 2);
                }

                _initStatic = true;
            }

            // The list stays null when the dragon config has no auras, and the item count is then
            // left unchanged.
            if (auraConfigList != null)
            {
                auraList.numItems = auraConfigList.Count;
            }

            // Starts at 126 and raises to the tallest button's actual height, then sets the list 6
            // below that. Example: a tallest button of 140 gives a list height of 134.
            float unlockHeight = 126f; //default height
            foreach (var child in auraList.GetChildren())
            {
                UIButtonAura button = child as UIButtonAura;
                if (button.actualHeight > unlockHeight)
                {
                    unlockHeight = button.actualHeight;
                }
            }
            auraList.SetSize(auraList.width, unlockHeight - 6);
            this.EnsureBoundsCorrect();
        }

        private void RenderAuraListItem(int index, FairyGUI.GObject obj)
        {
            UIButtonAura item = obj as UIButtonAura;
            global::config.DragonAura cfgDragonAura = auraConfigList[index];
            int unlockLv;
            auraUnlockDict.TryGetValue(cfgDragonAura.Id, out unlockLv);
            item.InitWithData(cfgDragonAura, unlockLv);
        }

        public void TimeProgress()
        {
            foreach (var child in auraList.GetChildren())
            {
                UIButtonAura button = child as UIButtonAura;
                button.TimeProgress();
            }
        }

        public static UIDragonAurasItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIDragonAurasItem).Namespace);
            return (UIDragonAurasItem)FairyGUI.UIPackage.CreateObject("dragoncave", "DragonAurasItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            unlock = this.GetControllerAt(0);
            dragonImg = (FairyGUI.GLabel)this.GetChildAt(1);
            auraList = (FairyGUI.GList)this.GetChildAt(6);
        }
    }
}
