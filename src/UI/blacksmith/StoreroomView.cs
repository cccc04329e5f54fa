/*
 * Lists the player's armors, materials or gems in rows of four, switched by a tab controller, with
 * armor also filtered by body position. OnTabOptionsChange, or OnPartOptionsChange for armor,
 * rebuilds the matching temp list from data.Data, sorts it and sets the row count;
 * RenderStoreListItem then slices that list for each row. SetData restores the saved position page
 * and reruns the tab handler. Data changes rerun SetData, except user changes, which only refresh
 * the diamond label.
 */
using System.Collections.Generic;
using System.Linq;

using FairyGUI;
using nornera.proto;
using UnityEngine;

namespace UI.blacksmith
{
    public class StoreroomView : BaseView<UIStoreroom>
    {
        /// <summary>
        /// Initial tab name taken from the "type" view parameter.
        /// </summary>
        private string _tabType;
        /// <summary>
        /// Filtered and sorted copies rebuilt on each tab or position change and read by the row
        /// renderer.
        /// </summary>
        private List<Armor> _tempArmors;
        private List<nornera.proto.Material> _tempMaterials;
        private List<Gem> _tempGems;
        override protected UIStoreroom InitUI()
        {
            return UIStoreroom.CreateInstance();
        }

        override public BackgroundOption Background()
        {
            return BackgroundOption.NONE;
        }

        override protected void Handle()
        {
            UI.tabControl.onChanged.Add(OnTabOptionsChange);
            UI.partType.onChanged.Add(OnPartOptionsChange);
            UI.originButton.onClick.Set(()=>{
                Params param = new Params();
                // Passes the current tab name as "type" to GainOriginView.
                param["type"] = UI.tabControl.selectedPage;
                UIManager.OpenWindow<GainOriginView>(param);
            });
        }
        
        override public void BeforeOpen()
        {
            UI.backImg.icon = UIUitls.LoadJpg("blacksmith", "storeroom");
        }

        override protected void BeforeData()
        {
            _tabType = ViewParam.GetString("type");
            UI.tabControl.selectedPage = _tabType;
            // The lists are created here because SetData's handlers clear and fill them.
            _tempArmors = new List<Armor>();
            _tempMaterials = new List<nornera.proto.Material>();
            _tempGems = new List<Gem>();
            UIUitls.SetList(UI.storeList, RenderStoreListItem, (context)=>{}, true);
            SetUserDiamond();
        }

        override protected void SetData()
        {
            // Restores the position filter that OnPartOptionsChange saved in LocalCache.
            UI.partType.selectedPage = data.LocalCache.Inst.storePositionPage;
            OnTabOptionsChange(null);
        }

        void SetUserDiamond()
        {
            (UI.diamondLabel as UI.components.UIDiamondLabel).Init();
        }

        /// <summary>
        /// Row n covers entries 4n to 4n+3; with 9 materials, row 2 gets only entry 8, and rows
        /// past the data get an empty id string.
        /// </summary>
        void RenderStoreListItem(int index, GObject obj)
        {
            var tabName = UI.tabControl.selectedPage;
            var item = (UIStoreBoardItem)obj;
            var startInex = index * 4;
            var dataIds = string.Empty;

            if(tabName.Equals("armor")) {
                for(int i = startInex; i < startInex + 4; i++) {
                    if(i < _tempArmors.Count) {
                        dataIds += _tempArmors[i].id + ",";
                    }
                }
            }else if(tabName.Equals("material")) {
                for(int i = startInex; i < startInex + 4; i++) {
                    if(i < _tempMaterials.Count) {
                        dataIds += _tempMaterials[i].id + ",";
                    }
                }
            }else if(tabName.Equals("gem")) {
                for(int i = startInex; i < startInex + 4; i++) {
                    if(i < _tempGems.Count) {
                        dataIds += _tempGems[i].id + ",";
                    }
                }
            }
            // Removes the trailing comma, so ids reach the item as "a,b,c".
            dataIds = dataIds.TrimEnd(',');
            item.InitWithTabType(tabName, dataIds);
        }

        void OnTabOptionsChange(EventContext context)
        {
            var tabOpName = UI.tabControl.selectedPage;
            if(tabOpName.Equals("armor")) {
                _tempArmors.Clear();
                // The "default" page shows every configured armor; any other page is handled by
                // OnPartOptionsChange, which also saves the page.
                if(UI.partType.selectedPage.Equals("default")) {
                    foreach(var a in data.Data.Inst.Armors) {
				        // Entries without a config record are skipped.
				        if(!config.Config.Inst.ArmorHash.Contains(a.aid)) { continue; }
                        _tempArmors.Add(a);
                    }
                    SortTempArmors();
                    // At least three rows are always shown: 9 entries give ceil(2.25) = 3 rows, 13
                    // give 4, and 0 still give 3 empty rows.
                    UI.storeList.numItems = Mathf.Max(Mathf.CeilToInt(_tempArmors.Count / 4f), 3);
                }else {
                    OnPartOptionsChange(null);
                }
            }else if(tabOpName.Equals("material")) {
                _tempMaterials.Clear();
                foreach(var m in data.Data.Inst.Materials) {
				    if(!config.Config.Inst.MaterialHash.Contains(m.mid)) { continue; }
                    // Materials with a zero or negative count are hidden, as are gems below;
                    // armors are not filtered by count.
                    if(m.number <= 0) { continue; }
                    _tempMaterials.Add(m);
                }
                SortTempMaterials();
                UI.storeList.numItems = Mathf.Max(Mathf.CeilToInt(_tempMaterials.Count / 4f), 3);
            }else if(tabOpName.Equals("gem")) {
                var openLevel = config.Config.Inst.Constants.GemOpenLevel;
                var currentLevel = BuildingCommon.Inst.GetBuildingMaxLevel(config.Config.Inst.BuildingIds.BlacksmithId);
                // The gem tab opens only when the highest blacksmith level reaches GemOpenLevel;
                // otherwise the previous tab is restored, a tip shows the required level, and the
                // gem list is left unchanged.
                if(currentLevel >= openLevel) {
                    _tempGems.Clear();
                    foreach(var g in data.Data.Inst.Gems) {
                        if(!config.Config.Inst.GemHash.Contains(g.gid)) { continue; }
                        if(g.number <= 0) { continue; }
                        _tempGems.Add(g);
                    }
                    SortTempGems();
                    UI.storeList.numItems = Mathf.Max(Mathf.CeilToInt(_tempGems.Count / 4f), 3);
                }else {
                    UI.tabControl.selectedPage = UI.tabControl.previousPage;
                    Tips(MessageKey.Storeroom_gemLock, GameTips.TIPSICON.ALERT, openLevel);
                }
                
            }
            // Scrolls to the top only when a controller event triggered the change; SetData passes
            // null, so refreshes keep the scroll position.
            if(context != null && UI.storeList.numItems > 0) {
                UI.storeList.ScrollToView(0);
            }
        }

        void OnPartOptionsChange(EventContext context)
        {
            var page = UI.partType.selectedPage;
            // Saved so that SetData can restore this page later.
            data.LocalCache.Inst.storePositionPage = page;
            _tempArmors.Clear();
            if(page.Equals("default")) {
                foreach(var a in data.Data.Inst.Armors) {
				    if(!config.Config.Inst.ArmorHash.Contains(a.aid)) { continue; }
                    _tempArmors.Add(a);
                }
            }else {
                foreach(var a in data.Data.Inst.Armors) {
				    if(!config.Config.Inst.ArmorHash.Contains(a.aid)) { continue; }
				    var armorConfig = config.Config.Inst.ArmorHash[a.aid];
                    // Keeps armors whose configured Position equals the page name.
                    if(armorConfig.Position == page) {
                        _tempArmors.Add(a);
                    }
                }
            }
            SortTempArmors();
            UI.storeList.numItems = Mathf.Max(Mathf.CeilToInt(_tempArmors.Count / 4f), 3);
            if(context != null && UI.storeList.numItems > 0) {
                UI.storeList.ScrollToView(0);
            }
        }

        void SortTempArmors()
        {
            if(_tempArmors == null) { return; }
            _tempArmors.Sort(new CustomDataArmorCompare());
        }

        void SortTempMaterials()
        {
            if(_tempMaterials == null) { return; }
            _tempMaterials.Sort(new CustomDataMaterialCompare());
        }

        void SortTempGems()
        {
            if(_tempGems == null) { return; }
            _tempGems.Sort(new CustomDataGemCompare());
        }

        override protected DataType[] DataInterests()
        {
            return new DataType[] {
                DataType.BUILDINGS,
                DataType.ARMORS,
                DataType.MATERIALS,
                DataType.GEMS,
                DataType.USER
            };
        }

        /// <summary>
        /// A USER change only refreshes the diamond label; every other change passes SetData to
        /// RegisterDataHandler.
        /// </summary>
        override protected void HandleDataChange(DataType dataType)
        {
            if(dataType == DataType.USER) {
                RegisterDataHandler(SetUserDiamond);
            }else {
                RegisterDataHandler(SetData);
            }
        }
    }
}
