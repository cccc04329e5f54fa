/*
 * Drives a gem fuse/divide panel. BeforeData loads the gem named by the "gid" view parameter and
 * its same-family gems into a material list. SetData sizes that list and selects the quality tab
 * from the gem's level. Tab and quality changes both run through OnQualityChange, which takes the
 * list item at the selected quality index, shows it as the target with its attributes, and marks
 * one item as the origin, whose gid is kept in _originGid. The fuse buttons send that origin,
 * turned into the player's gem id, with a single or all flag. FuseDivideEffect plays a slide
 * transition and a Spine effect, then refreshes through SetData.
 */
using FairyGUI;
using System.Collections.Generic;
using config;
using manager;
using UnityEngine;
using Spine.Unity;
using Spine;

namespace UI.blacksmith
{
    public class GemView : BaseView<UIMaterial>
    {
        /// <summary>
        /// Gem config id passed in by the opener; it is read only in BeforeData.
        /// </summary>
        private string _gid;
        /// <summary>
        /// Config id of the item marked as origin; GetGemId turns it into the id sent with fuse and
        /// divide commands.
        /// </summary>
        private string _originGid;
        /// <summary>
        /// Level of the shown quality, kept equal to the quality index plus one.
        /// </summary>
        private int _level;

        private UIGemIcon targetGem;
        private List<Gem> gemList;
        private GoWrapper fuseWrapper;

        public GemView()
        {
        }

        protected override UIMaterial InitUI()
        {
            return UIMaterial.CreateInstance();
        }

        protected override void Handle()
        {
            UI.tabControl.onChanged.Add(OnTabChange);
            UI.qualityChange.onChanged.Add(OnQualityChange);
            // Fuse and fuse-all differ only in the fuseAll/divideAll flag. The command follows the
            // selected tab page, and a page other than fuse or divide sends nothing.
            UI.fuseButton.onClick.Set(delegate ()
            {
                // GetGemId yields 0 when no origin is set or the player holds no gem with that id,
                // and that 0 is still sent.
                int gid = this.GetGemId();
                Params parms = new Params();
                parms["gemId"] = gid;

                if (UI.tabControl.selectedPage.Equals("fuse"))
                {
                    parms["fuseAll"] = false;
                    this.SendCommand(CommandType.FUSE_GEM, parms);
                }
                else if (UI.tabControl.selectedPage.Equals("divide"))
                {
                    parms["divideAll"] = false;
                    this.SendCommand(CommandType.DIVIDE_GEM, parms);
                }
            });

            UI.fuseAllButton.onClick.Set(delegate ()
            {
                int gid = this.GetGemId();
                Params parms = new Params();
                parms["gemId"] = gid;

                if (UI.tabControl.selectedPage.Equals("fuse"))
                {
                    parms["fuseAll"] = true;
                    this.SendCommand(CommandType.FUSE_GEM, parms);
                }
                else if (UI.tabControl.selectedPage.Equals("divide"))
                {
                    parms["divideAll"] = true;
                    this.SendCommand(CommandType.DIVIDE_GEM, parms);
                }
            });
        }

        protected override void BeforeData()
        {
            _gid = ViewParam.GetString("gid");
            UI.titleControl.SetSelectedPage("gem_fuse");
            // The indexer is used directly, so the gid must exist in GemHash.
            Gem gem = Config.Inst.GemHash[_gid];
            _level = gem.Level;
            UI.gemAttrList.visible = true;
            targetGem = UI.targetGem as UIGemIcon;
            // The order of gemList decides which material item a quality index points to, since
            // CurrentGemItem reads child number selectedIndex.
            gemList = BlacksmithCommon.Inst.GetSameGems(gem);
            // The renderer binds each item to the gem at the same index in gemList; items appear
            // once SetData sets numItems.
            UIUitls.SetList(UI.materialList, delegate (int index, GObject item)
            {
                UIFuseDivideItem fdi = item as UIFuseDivideItem;
                fdi.InitWithGem(gemList[index].Id);
            }, null);
        }

        protected override void SetData()
        {
            // numItems must be set before the quality index, because OnQualityChange reads the
            // list children to find the current item.
            UI.materialList.numItems = gemList.Count;
            // Level 3, for example, selects index 2; OnTabChange then refreshes the target and
            // origin for the current tab.
            UI.qualityChange.selectedIndex = _level - 1;
            OnTabChange(null);
        }

        private void OnTabChange(EventContext context)
        {
            // Target and origin are refreshed before the title, so a tab switch recomputes which
            // item is the origin.
            OnQualityChange(null);
            string tab = UI.tabControl.selectedPage;
            if (tab.Equals("fuse"))
            {
                UI.titleControl.SetSelectedPage("gem_fuse");
            }
            else
            {
                UI.titleControl.SetSelectedPage("gem_divide");
            }
        }

        private void OnQualityChange(EventContext context)
        {
            // The item at the selected quality index, or null when the index lies outside the
            // list's children.
            UIFuseDivideItem currentGem = CurrentGemItem();
            int selectedIndex = UI.qualityChange.selectedIndex;
            string tab = UI.tabControl.selectedPage;
            // _level follows the quality index: index 0 is level 1.
            _level = selectedIndex + 1;
            if (tab.Equals("fuse"))
            {
                string originId = string.Empty;
                string currentGemGId = currentGem.gid;
                int needNum = 0;
                Gem tempGem;
                // nextGemDict is keyed by the current gid. When it holds an entry, that gem
                // becomes the origin and its CombinedNum is the count shown; otherwise the current
                // gem is its own origin with its own CombinedNum.
                Config.Inst.nextGemDict.TryGetValue(currentGemGId, out tempGem);
                if (tempGem != null)
                {
                    originId = tempGem.Id;
                    // A null CombinedNum counts as 1.
                    needNum = tempGem.CombinedNum ?? 1;
                }
                else
                {
                    originId = currentGem.gid;
                    needNum = Config.Inst.GemHash[currentGem.gid].CombinedNum ?? 1;
                }

                if (!string.IsNullOrEmpty(currentGemGId))
                {
                    SetTargetGem(currentGemGId);
                }
                if (!string.IsNullOrEmpty(originId))
                {
                    _originGid = originId;
                    SetGemOrigin(needNum);
                }
            }
            else if (tab.Equals("divide"))
            {
                string originId = string.Empty;
                string currentGemGId = currentGem.gid;
                // In divide mode the origin is the NextGemId of the current gem's entry in
                // gemList. Gems with no NextGemId are passed over, and without a match the current
                // gem stays its own origin.
                foreach (var gem in gemList)
                {
                    if (!string.IsNullOrEmpty(gem.NextGemId))
                    {
                        if (gem.Id == currentGemGId)
                        {
                            originId = gem.NextGemId;
                            break;
                        }
                    }
                }
                if (string.IsNullOrEmpty(originId))
                {
                    originId = currentGem.gid;
                }

                if (!string.IsNullOrEmpty(currentGemGId))
                {
                    SetTargetGem(currentGemGId);
                }
                if (!string.IsNullOrEmpty(originId))
                {
                    _originGid = originId;
                    // A divide shows a count of 1 on the origin.
                    SetGemOrigin(1);
                }
            }
        }

        private void SetTargetGem(string targetGid)
        {
            // Shows the gem's icon, its name and one attribute label per buff.
            Gem gem = Config.Inst.GemHash[targetGid];

            targetGem.InitWithGid(targetGid);
            UIUitls.Set(UI.materialName, gem.Name);

            // Pooled children are returned first so labels from the previous gem do not remain.
            UI.gemAttrList.RemoveChildrenToPool();
            if (!string.IsNullOrEmpty(gem.Buffs))
            {
                // Buffs and EffectValues are parallel comma lists paired by index. For example,
                // "atk,def" with "10,0.5" gives two labels, atk 10 and def 0.5. EffectValues needs
                // at least as many entries as Buffs.
                string[] buffs = gem.Buffs.Split(',');
                string[] effectValues = gem.EffectValues.Split(',');
                for (int i = 0; i < buffs.Length; i++)
                {
                    UI.components.UICommonAttrLabel attr = UI.gemAttrList.AddItemFromPool() as UI.components.UICommonAttrLabel;
                    // Invariant culture makes "0.5" parse with a dot whatever the device locale.
                    attr.InitWithAttr(buffs[i], float.Parse(effectValues[i], System.Globalization.CultureInfo.InvariantCulture));
                }
            }
        }

        private UIFuseDivideItem CurrentGemItem()
        {
            var children = UI.materialList.GetChildren();
            int idx = UI.qualityChange.selectedIndex;
            if (idx >= 0 && idx < children.Length)
            {
                return children[idx] as UIFuseDivideItem;
            }
            return null;
        }

        /// <summary>
        /// Flags the item whose gid equals _originGid as origin with combineNum and resets every
        /// other item to its usual look. With no match, all items are usual.
        /// </summary>
        private void SetGemOrigin(int combineNum)
        {
            var children = UI.materialList.GetChildren();
            foreach (var child in children)
            {
                UIFuseDivideItem fdi = child as UIFuseDivideItem;
                if (fdi.gid == _originGid)
                {
                    fdi.SetOrigin(combineNum);
                }
                else
                {
                    fdi.SetUsual();
                }
            }
        }

        private int GetGemId()
        {
            int gemId = 0;
            if (!string.IsNullOrEmpty(_originGid))
            {
                // Looks up the player's own gem record for the config id; its numeric id is what
                // the commands take.
                nornera.proto.Gem dataGem = data.Data.Inst.GemByGid(_originGid);
                if (dataGem != null)
                {
                    gemId = dataGem.id;
                }
            }
            return gemId;
        }

        /// <summary>
        /// Picks the item where the effect plays: the selected quality item, moved one step inward
        /// at an edge. With five items, divide at index 4 moves to 3 and fuse at index 0 moves to
        /// 1. Returns null if the result is out of range.
        /// </summary>
        private UIFuseDivideItem FindCurrentTargetItem(bool divide)
        {
            var children = UI.materialList.GetChildren();
            int idx = UI.qualityChange.selectedIndex;
            if (divide)
            {
                if(idx == (children.Length - 1))
                {
                    idx--;
                }
            }
            else
            {
                if(idx == 0)
                {
                    idx++;
                }
            }

            if(idx >= 0 && idx < children.Length)
            {
                return children[idx] as UIFuseDivideItem;
            }
            return null;
        }

        //是否是分解
        public void FuseDivideEffect(bool divide)
        {
            // Divide slides left and fuse slides right.
            Transition ts = null;
            if (divide)
            {
                ts = UI.divideTrans.moveLeft;
            }
            else
            {
                ts = UI.fuseTrans.moveRight;
            }

            if (ts != null)
            {
                // SetData runs only after the transition ends, while the Spine effect starts at
                // the same time. Without a transition, the view refreshes at once.
                ts.Play(delegate ()
                {
                    SetData();
                });
                PlayFuseOrDivideEffect(divide);
            }
            else
            {
                SetData();
            }
        }

        private void PlayFuseOrDivideEffect(bool divide)
        {
            // The Spine object is created on first use and reused afterwards; if creation returns
            // null, no effect plays.
            if(fuseWrapper == null)
            {
                fuseWrapper = SpineManager.Inst.AddSpine2UI(UI.fuseHolder, "Spines/LevelUpgrade/GemFuse", 90 * Vector3.one, new Vector3(58, -55, 1000));
            }

            if(fuseWrapper != null)
            {
                UIFuseDivideItem target = FindCurrentTargetItem(divide);
                if(target != null)
                {
                    // The holder lines up with the target item by adding the item's x inside the
                    // list to the list's x.
                    UI.fuseHolder.x = UI.materialList.x + target.x;
                }
                UI.fuseHolder.visible = true;
                fuseWrapper.wrapTarget.SetActive(true);
                SkeletonAnimation sa = fuseWrapper.wrapTarget.GetComponent<SkeletonAnimation>();

                Spine.AnimationState state = sa.AnimationState;
                // Clearing the tracks makes the single non-looping animation restart from its
                // beginning on each play.
                state.ClearTracks();
                state.SetAnimation(0, "animation", false);

                // When the animation completes, the holder is hidden and the Spine object is
                // deactivated until the next play.
                state.Complete += delegate (TrackEntry trackEntry)
                {
                    UI.fuseHolder.visible = false;
                    fuseWrapper.wrapTarget.SetActive(false);
                };
            }
        }

    }
}
