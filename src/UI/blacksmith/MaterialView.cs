/*
 * Shows a fuse and divide screen for one family of materials. BeforeData reads the material id and
 * a "fixed" flag from the view parameters, then fills the list from
 * BlacksmithCommon.GetSameMaterials; when the flag is set it also picks the fuse or divide tab.
 * SetData sizes the list, selects the quality page stored in _quality and runs OnTabChange, which
 * runs OnQualityChange to show the target material and mark the origin item. The two buttons send
 * FUSE_MATERIAL or DIVIDE_MATERIAL with the id GetMaterialId derives from _originMid, so that id
 * depends on OnQualityChange having run. FuseDivideEffect plays a transition and a Spine effect,
 * then rebuilds the view through SetData.
 */
using System.Collections.Generic;

using FairyGUI;
using nornera.proto;
using UnityEngine;

namespace UI.blacksmith
{
    public class MaterialView : BaseView<UIMaterial>
    {
        /// <summary>
        /// Material config id read from the "mid" view parameter; it is the key into MaterialHash
        /// and nextMaterialDict.
        /// </summary>
        private string _mid;
        /// <summary>
        /// Config id of the item marked as origin by OnQualityChange; GetMaterialId reads it when
        /// either button is clicked.
        /// </summary>
        private string _originMid;
        /// <summary>
        /// Page name of the quality controller, first taken from the configured material's Quality
        /// and then updated on each quality change.
        /// </summary>
        private string _quality;
        private bool _targetIsFixed;

        private UIMaterialIcon targetMaterial;
        private List<config.Material> materialList;
        /// <summary>
        /// Created on the first effect and reused afterwards.
        /// </summary>
        private GoWrapper fuseWrapper;

        override protected UIMaterial InitUI()
        {
            return UIMaterial.CreateInstance();
        }

        override protected void Handle()
        {
            UI.tabControl.onChanged.Add(OnTabChange);
            UI.qualityChange.onChanged.Add(OnQualityChange);
            // Both buttons build the same parameters and differ only in sending false or true for
            // fuseAll/divideAll; on a tab other than "fuse" or "divide" nothing is sent.
            UI.fuseButton.onClick.Set(()=>{
                var originMid = GetMaterialId();
                Params param = new Params();
                param["materialId"] = originMid;
                if(UI.tabControl.selectedPage.Equals("fuse")) {
                    param["fuseAll"] = false;
                    SendCommand(CommandType.FUSE_MATERIAL, param);
                }else if(UI.tabControl.selectedPage.Equals("divide")) {
                    param["divideAll"] = false;
                    SendCommand(CommandType.DIVIDE_MATERIAL, param);
                }
            });
            UI.fuseAllButton.onClick.Set(()=>{
                var originMid = GetMaterialId();
                Params param = new Params();
                param["materialId"] = originMid;
                if(UI.tabControl.selectedPage.Equals("fuse")) {
                    param["fuseAll"] = true;
                    SendCommand(CommandType.FUSE_MATERIAL, param);
                }else if(UI.tabControl.selectedPage.Equals("divide")) {
                    param["divideAll"] = true;
                    SendCommand(CommandType.DIVIDE_MATERIAL, param);
                }
            });
        }

        override protected void BeforeData()
        {
            _mid = ViewParam.GetString("mid");
            _targetIsFixed = ViewParam.GetBool("fixed");
            var mt = config.Config.Inst.MaterialHash[_mid];
            _quality = mt.Quality;
            UI.materialDesc.visible = true;
            targetMaterial = UI.targetMaterial as UIMaterialIcon;
            // CurrentMaterialItem picks list children by the quality controller's index, so this
            // list's order must match the quality page order.
            materialList = BlacksmithCommon.Inst.GetSameMaterials(mt, 1);
            UIUitls.SetList(UI.materialList, (index, item)=> {
                var _item = item as UIFuseDivideItem;
                _item.InitWithMaterial(materialList[index].Id);
                // Only the material passed in is highlighted, and only when the view was opened
                // with the fixed flag.
                var isLight = _targetIsFixed && _item.mid == _mid;
                _item.SetLight(isLight);
            });
            // 指定某个材料，从指定材料开始选择该界面tab选项和属性选项
            if(_targetIsFixed) {
                var currentFuseNum = BlacksmithCommon.Inst.FuseMaterialCount(_mid);
                var currentDivideNum = BlacksmithCommon.Inst.DivideMaterialCount(_mid);
                config.Material nextMaterial = null;
                config.Config.Inst.nextMaterialDict.TryGetValue(_mid, out nextMaterial);
                // Divide is chosen when the material has no next tier, or when no fuse is possible
                // but a divide is; for example a next tier exists, fuse count 0 and divide count 2
                // gives "divide", while fuse count 1 gives "fuse".
                if(nextMaterial == null || (currentFuseNum == 0 && currentDivideNum > 0)) {
                    UI.tabControl.SetSelectedPage("divide");
                    UI.titleControl.SetSelectedPage("material_divide");
                }else {
                    UI.tabControl.SetSelectedPage("fuse");
                    UI.titleControl.SetSelectedPage("material_fuse");
                }
            }
        }
        
        override protected void SetData()
        {
            UI.materialList.numItems = materialList.Count;
            UI.qualityChange.selectedPage = _quality;
            // Called directly so markers and title refresh even when the tab did not change.
            OnTabChange(null);
        }

        void OnTabChange(EventContext context)
        {
            OnQualityChange(null);
            var tab = UI.tabControl.selectedPage;
            if(tab.Equals("fuse")) {
                UI.titleControl.SetSelectedPage("material_fuse");
            }else {
                UI.titleControl.SetSelectedPage("material_divide");
            }
        }

        void OnQualityChange(EventContext context)
        {
			// The item comes from the quality controller's index, not from a list selection.
			var _item = CurrentMaterialItem();
            _quality = UI.qualityChange.selectedPage;
            var tab = UI.tabControl.selectedPage;
            if(tab.Equals("fuse")) {
				var originMid = string.Empty;
                var targetFuseNum = 0;
				var mid = _item.mid;
                config.Material nextMaterial = null;
                config.Config.Inst.nextMaterialDict.TryGetValue(mid, out nextMaterial);
                // In fuse mode the origin is the next-tier material, and its CombineNum (1 when
                // unset) is the number shown; if that tier's CombineNum is 3, SetMaterialOrigin(3)
                // is called.
                if(nextMaterial != null) {
                    originMid = nextMaterial.Id;
                    targetFuseNum = nextMaterial.CombineNum.HasValue? nextMaterial.CombineNum.Value: 1;
                }else {
                    // Without a next tier the material itself is the origin, with its own
                    // CombineNum.
                    originMid = mid;
                    targetFuseNum = config.Config.Inst.MaterialHash[mid].CombineNum.HasValue? config.Config.Inst.MaterialHash[mid].CombineNum.Value: 1;
                }
                if(!string.IsNullOrEmpty(mid)) {
                    SetTargetMaterial(mid);
                }
                if(!string.IsNullOrEmpty(originMid)) {
                    _originMid = originMid;
                    SetMaterialOrigin(targetFuseNum);
                }
            }else if(tab.Equals("divide")) {
				var originMid = string.Empty;
				var mid = _item.mid;
                // In divide mode the origin is the NextMaterial of the list entry whose Id
                // matches, falling back to the material itself, and the count is always 1.
                foreach(var mt in materialList) {
                    if(!string.IsNullOrEmpty(mt.NextMaterial) && mt.Id == mid) {
                        originMid = mt.NextMaterial;
                        break;
                    }
                }
                if(string.IsNullOrEmpty(originMid)) {
                    originMid = mid;
                }
                if(!string.IsNullOrEmpty(mid)) {
                    SetTargetMaterial(mid);
                }
                if(!string.IsNullOrEmpty(originMid)) {
                    _originMid = originMid;
                    SetMaterialOrigin(1);
                }
            }
        }
        void SetTargetMaterial(string mid)
        {
            var mt = config.Config.Inst.MaterialHash[mid];
            targetMaterial.InitWithMaterial(mid);
            UIUitls.Set(UI.materialName, mt.Name);
            UIUitls.Set(UI.materialDesc, mt.Description);            
        }

        /// <summary>
        /// Returns null when the quality index lies outside the list's children.
        /// </summary>
        UIFuseDivideItem CurrentMaterialItem()
        {
            var children = UI.materialList.GetChildren();
            var selectedIndex = UI.qualityChange.selectedIndex;
            if(selectedIndex >= 0 && selectedIndex < children.Length) {
                return children[selectedIndex] as UIFuseDivideItem;
            }
            return null;
        }

        /// <summary>
        /// Items whose mid equals _originMid get SetOrigin and every other item is reset, which
        /// clears any earlier marker.
        /// </summary>
        void SetMaterialOrigin(int combineNum)
        {
            var children = UI.materialList.GetChildren();
            foreach(var _item in children ){
                var item = _item as UIFuseDivideItem;
                if(item.mid == _originMid) {
                    item.SetOrigin(combineNum);
                }else {
                    item.SetUsual();
                }
            }
        }

        /// <summary>
        /// Maps the config id to the id of the player's material record; returns 0 when no origin
        /// is set or no record is found.
        /// </summary>
        int GetMaterialId()
        {
            var materialId = 0;
            if(!string.IsNullOrEmpty(_originMid)) {
                var material = data.Data.Inst.MaterialByMid(_originMid);
                if(material != null) {
                    materialId = material.id;
                }
            }
            return materialId;
        }
        /// <summary>
        /// Shifts the index inward at the ends: with 4 children, divide at index 3 gives 2 and fuse
        /// at index 0 gives 1; other indices stay as they are.
        /// </summary>
        UIFuseDivideItem FindCurrentTargetItem(bool divide)
        {
            var children = UI.materialList.GetChildren();
            var selectedIndex = UI.qualityChange.selectedIndex;
            if(divide) {
                if(selectedIndex == children.Length - 1) {
                    selectedIndex--;
                }
            }else {
                if(selectedIndex == 0) {
                    selectedIndex++;
                }
            }
            
            if(selectedIndex >= 0 && selectedIndex < children.Length) {
                return children[selectedIndex] as UIFuseDivideItem;
            }
            return null;
        }
        /// <summary>
        /// The view is rebuilt after the transition finishes, or at once when the transition is
        /// missing; the Spine effect plays only when the transition exists.
        /// </summary>
        public void FuseDivideEffect(bool divide)
        {
            Transition _trans = null;
            if(divide) {
                _trans = UI.divideTrans.moveLeft;
            }else {
                _trans = UI.fuseTrans.moveRight;
            }
            if(_trans != null) {
                _trans.Play(()=> {
                    SetData();
                });
                PlayFuseOrDivideEffect(divide);
            }else {
                SetData();
            }
        }

        void PlayFuseOrDivideEffect(bool divide) {
            if(fuseWrapper == null) {
                // Attached to fuseHolder once with scale 90 and a fixed offset; later calls reuse
                // the wrapper.
                fuseWrapper = SpineManager.Inst.AddSpine2UI(UI.fuseHolder, "Spines/LevelUpgrade/GemFuse", 90f * Vector3.one, new Vector3(58f, -55f, 1000f));
                
            }
            if(fuseWrapper != null) {
                var item = FindCurrentTargetItem(divide);
                if(item != null) {
                    // Places the effect over the target item by adding its x to the list's x.
                    UI.fuseHolder.x = UI.materialList.x + item.x;
                }

                UI.fuseHolder.visible = true;
                fuseWrapper.wrapTarget.SetActive(true);
            
                var animationState = fuseWrapper.wrapTarget.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationState;
                // Clearing the tracks first restarts the non-looping animation from its beginning.
                animationState.ClearTracks();
                animationState.SetAnimation(0, "animation", false);
                // Hides the holder and deactivates the effect object when the animation completes.
                animationState.Complete += delegate(Spine.TrackEntry trackEntry) {
                    UI.fuseHolder.visible = false;
                    fuseWrapper.wrapTarget.SetActive(false);
                };
            }
            
        }
    }
}
