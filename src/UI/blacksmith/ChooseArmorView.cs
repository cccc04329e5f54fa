/*
 * Lets the player pick one idle armor of a given config id and hands the pick back to the forge
 * upgrade view. Armors are laid out four per board row, and the selected armor's buffs (base
 * addons plus inlaid gems) fill the attribute list. Before data is set, the view reads the aid and
 * the current armor id from its parameters. It lists ARMORS as its data interest, and on confirm
 * it closes itself and passes the selected id back.
 */
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using config;
using nornera.proto;
using manager;

namespace UI.blacksmith
{
    public class ChooseArmorView : BaseView<UIOriginArmorChoose>
    {
        private string _aid;
        private int _selectArmorId;
        private int _boardIndex;

        private List<nornera.proto.Armor> _tempArmors;

        public ChooseArmorView() {}

        protected override UIOriginArmorChoose InitUI()
        {
            return UIOriginArmorChoose.CreateInstance();
        }

        protected override void Handle()
        {
            // The view closes first so the forge upgrade view beneath it becomes current and can
            // be found; if a different view is current, the choice is not passed on.
            this.UI.chooseButton.onClick.Set(delegate() {
                UIManager.CloseCurrent();
                var forgeUpgradeView = UIManager.GetCurrentView<ForgeUpgradeView>();
                if (forgeUpgradeView != null)
                    forgeUpgradeView.ChangePreArmorId(_selectArmorId);
            });
        }

        public override void BeforeOpen()
        {
            this.UI.backImg.icon = UIUitls.LoadJpg("blacksmith", "storeroom");
        }

        protected override void BeforeData()
        {
            _tempArmors = new List<nornera.proto.Armor>();
            _aid = ViewParam.GetString("aid");
            // A value of 0 or below means no preselection, and SetData then falls back to the
            // first idle armor.
            _selectArmorId = ViewParam.GetInt("currentArmorId");   
            UIUitls.SetList(this.UI.armorsList, RenderArmorListItem, delegate(EventContext context) {
            }, true);
        }

        protected override void SetData()
        {
            _tempArmors.Clear();
            var allArmors = data.Data.Inst.ArmorsByAid(_aid);
            for (var i = 0; i < allArmors.Count; i++)
            {
                if (allArmors[i].state == nornera.proto.Armor.ArmorState.STATE_IDLE)
                {
                    _tempArmors.Add(allArmors[i]);
                }
            }
            // Rows hold four armors each, with a minimum of three rows. Example: 0 to 12 armors
            // give 3 rows, and 13 give 4.
            this.UI.armorsList.numItems = Mathf.Max(Mathf.CeilToInt(_tempArmors.Count * 1f / 4f), 3);
            
            if (_tempArmors.Count > 0)
            {
                int selectId = _selectArmorId > 0 ? _selectArmorId : _tempArmors[0].id;
                SetArmorAttrs(selectId);
                // _boardIndex was set by ClearSelection, called from SetArmorAttrs, to the row
                // that holds the selected armor.
                this.UI.armorsList.ScrollToView(_boardIndex);
            }
        }

        private void RenderArmorListItem(int index, GObject obj)
        {
            UIStoreBoardItem boardItem = (UIStoreBoardItem)obj;
            // Row index covers armors index*4 through index*4+3, with their ids joined by commas.
            // Example: with 6 armors, row 1 gets the ids of armors 4 and 5 and row 2 gets an empty
            // string.
            int tempIndex = index * 4;
            string padIds = string.Empty;
            for (var i = tempIndex; i < tempIndex + 4; i++)
            {
                if (i < _tempArmors.Count)
                {
                    padIds = padIds + _tempArmors[i].id + ",";
                }
            }
            padIds = padIds.TrimEnd(',');
            boardItem.InitWithTabType("armor", padIds, "chooseArmor");
        }

        /// <summary>
        /// Stores the choice, updates the highlights and the row index, then rebuilds the attribute
        /// list from the armor's combined buffs.
        /// </summary>
        public void SetArmorAttrs(int armorId)
        {
            _selectArmorId = armorId;
            ClearSelection();
            var addonDicList = BlacksmithCommon.Inst.GetArmorSumBuffDicList(_selectArmorId);
            UIUitls.SetList(this.UI.attrsList, delegate(int index, GObject item) {
                UI.components.UICommonAttrLabel label = item as UI.components.UICommonAttrLabel;
                
                Dictionary<string, object> dic = addonDicList[index];
                // The float cast matches the boxed float effectValue built by
                // GetArmorSumBuffDicList.
                label.InitWithAttr(dic["buff"].ToString(), (float)dic["effectValue"]);
            });
            this.UI.attrsList.numItems = addonDicList.Count;
        }

        /// <summary>
        /// Highlights the armor item whose armorId equals _selectArmorId and clears all other armor
        /// items; other child types on a board are skipped.
        /// </summary>
        public void ClearSelection()
        {
            var tempArr = this.UI.armorsList.GetChildren();
            for (var i = 0; i < tempArr.Length; i++)
            {
                UIStoreBoardItem boardItem = tempArr[i] as UIStoreBoardItem;
                var tempItems = boardItem.targetDataList.GetChildren();
                foreach (var item in tempItems)
                {
                    if (item is UI.components.UIStoreArmorItem)
                    {
                        UI.components.UIStoreArmorItem tempItem = item as UI.components.UIStoreArmorItem;
                        if (tempItem.armorId == _selectArmorId)
                        {
                            tempItem.SetHighLight(true);
                            // Records which row holds the selection, for the scroll in SetData.
                            _boardIndex = i;
                        }
                        else
                        {
                            tempItem.SetHighLight(false);
                        }
                    }
                }
            }
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] {
                DataType.ARMORS
            };
        }
    }
}
