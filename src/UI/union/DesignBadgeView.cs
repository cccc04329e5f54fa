/*
 * Builds a union badge from three looping lists of parts: background shape, background colour and
 * totem. The part in each list's middle child slot is the chosen one and is copied into the
 * preview badge on every scroll. Children are scaled down by their distance from the list centre,
 * which marks that middle slot. SetUnionBadgePart turns a badge id of three comma-separated part
 * ids into list positions; it sets both the starting flag and the random result. The confirm
 * button either returns the id to the union creation view or, for a union member, sends an edit
 * command when the badge has changed.
 */
using UI.components;
using System;
using config;
using DG.Tweening;
using FairyGUI;
using manager;
using UnityEngine;
using FairyGUI.Utils;

namespace UI.union
{
    public class DesignBadgeView : BaseView<UIDesignBadge>
    {
        /// <summary>
        /// Badge id passed in on open; it sets the starting positions of the lists.
        /// </summary>
        private string _curUnionFlag;

        /// <summary>
        /// Child index of the middle slot. It is computed from shapeList alone but used for all
        /// three lists.
        /// </summary>
        private int midIndex = 0;
        private int _shape;
        private int _bcolor;
        private int _totem;

        public DesignBadgeView()
        {
        }

        protected override UIDesignBadge InitUI()
        {
            return UIDesignBadge.CreateInstance();
        }

        protected override void Handle()
        { 
            // A scroll in any one list rescales the children of all three.
            UI.shapeList.scrollPane.onScroll.Add(DoSpecialEffect);
            UI.totemList.scrollPane.onScroll.Add(DoSpecialEffect);
            UI.colorList.scrollPane.onScroll.Add(DoSpecialEffect);

            UI.randomButton.onClick.Add(delegate 
            { 
                string badgeString = UnionCommon.Inst.CreateRandomUnionBadge();
                SetUnionBadgePart(badgeString, true);
            });

            UI.okButton.onClick.Add(delegate 
            {
                string curUniobBadge = UI.unionBadge.BadgeId;

                // Closing first makes the view below current, and that view is then looked up; if
                // it is not a UnionCreateView, nothing receives the badge.
                UIManager.CloseCurrent();
                UnionCreateView view = UIManager.GetCurrentView<UnionCreateView>();
                if (view != null) { view.ChangeFlag(curUniobBadge); }
            });

            UI.changeButton.onClick.Add(delegate
            {
                string curUniobBadge = UI.unionBadge.BadgeId;

                // An unchanged badge only closes the view; no command is sent.
                if (!curUniobBadge.Equals(data.Data.Inst.Union.flag))
                {
                    Params param = new Params();
                    param.Add("unionFlag", curUniobBadge);

                    SendCommand(CommandType.EDIT_UNION_INFO, param);
                }
                else
                {
                    UIManager.CloseCurrent();
                }
            });

            UI.shapeList.scrollPane.onScroll.Add(delegate
            {
                // After each scroll step, reads the part now in the middle slot and applies it to
                // the preview badge.
                UIBadgeButton ui = UI.shapeList.GetChildAt(midIndex) as UIBadgeButton;
                UI.unionBadge.SetShape(ui.shapeId);
            });

            UI.colorList.scrollPane.onScroll.Add(delegate
            {
                UIBadgeButton ui = UI.colorList.GetChildAt(midIndex) as UIBadgeButton;
                UI.unionBadge.SetColor(ui.colorId);
            });

            UI.totemList.scrollPane.onScroll.Add(delegate
            {
                UIBadgeButton ui = UI.totemList.GetChildAt(midIndex) as UIBadgeButton;
                UI.unionBadge.SetTotem(ui.totemId);
            });

            UI.shapeList.onClickItem.Add(delegate { GoToIndex(UI.shapeList); });

            UI.colorList.onClickItem.Add(delegate { GoToIndex(UI.colorList); });

            UI.totemList.onClickItem.Add(delegate { GoToIndex(UI.totemList); });
        }

        private void GoToIndex(GList list)
        {
            int selectedIndex = list.selectedIndex;
            // selectedIndex is an item index, and in a looping virtual list the clicked item's
            // child position differs from it. It is therefore converted before it is compared with
            // midIndex.
            int selectedChildIndex = list.ItemIndexToChildIndex(selectedIndex);

            int diff = selectedChildIndex - midIndex;

            // A child to the right of the middle scrolls right by the difference; for example,
            // midIndex 2 and child 4 give diff 2.
            if (diff > 0)
            {
                list.scrollPane.ScrollRight(diff, true);
            }
            else if (diff < 0)
            {
                // Scrolling left mirrors the right-hand case; e.g. midIndex 2
                // and child 1 gives diff -1, scrolling 1.
                list.scrollPane.ScrollLeft(-diff, true);
            }
        }

        protected override void BeforeData()
        {
            _curUnionFlag = ViewParam.GetString("unionFlag");
            UI.unionBadge.SetBadge(_curUnionFlag);

            UIUitls.SetList(UI.shapeList, delegate (int index, GObject item)
            {
                UIBadgeButton ui = (UIBadgeButton)item;
                // The item index maps straight into UnionCommon's part lists, which need at least
                // as many entries as the config counts set as numItems below.
                ui.SetShape(UnionCommon.Inst.BackList[index]);
            }, delegate { }, false);

            UIUitls.SetList(UI.colorList, delegate (int index, GObject item)
            {
                UIBadgeButton ui = (UIBadgeButton)item;
                ui.SetBColor(UnionCommon.Inst.ColorList[index]);
            }, delegate { }, false);

            UIUitls.SetList(UI.totemList, delegate (int index, GObject item)
            {
                UIBadgeButton ui = (UIBadgeButton)item;
                ui.SetTotem(UnionCommon.Inst.TotemList[index]);
            }, delegate { }, false);

            UI.shapeList.SetVirtualAndLoop();
            UI.colorList.SetVirtualAndLoop();
            UI.totemList.SetVirtualAndLoop();

            // Item counts come from the config part tables for shape, colour and totem.
            UI.shapeList.numItems = Config.Inst.UnionFlagHashList[Config.Inst.UnionFlagIds.BackgroundShapeId].Array.Count;
            UI.colorList.numItems = Config.Inst.UnionFlagHashList[Config.Inst.UnionFlagIds.BackgroundColourId].Array.Count;
            UI.totemList.numItems = Config.Inst.UnionFlagHashList[Config.Inst.UnionFlagIds.BadgeId].Array.Count;

            UI.shapeList.scrollPane.decelerationRate = 0.98f;
            UI.colorList.scrollPane.decelerationRate = 0.98f;
            UI.totemList.scrollPane.decelerationRate = 0.98f;
            
            // After numItems is set, numChildren counts the rendered children. An odd count is
            // kept and an even one is lowered by one, then halved and floored, so 5 or 6 children
            // both give midIndex 2.
            int tempIndex = UI.shapeList.numChildren;
            tempIndex = tempIndex % 2 == 0 ? tempIndex - 1 : tempIndex;
            midIndex = Mathf.FloorToInt(tempIndex * 0.5f);
            // Jumps without animation to the starting flag, then scales every list once so the
            // first frame already shows the centred effect.
            SetUnionBadgePart(_curUnionFlag, false);
            DoEffect(UI.shapeList);
            DoEffect(UI.totemList);
            DoEffect(UI.colorList);
        }

        protected override void SetData()
        {
            // Only a user in a union edits an existing badge; otherwise the view serves union
            // creation and shows the OK button.
            if(data.Data.Inst.Union != null && data.Data.Inst.User.unionId > 0)
            {
                UI.okButton.visible = false;
                UI.changeButton.visible = true;

                var lbl = UI.changeButton.GetChild("title").asTextField;
                // A cost of zero or below shows the localized free label instead of a number.
                if (Config.Inst.Constants.ChangeUnionFlagDiamond > 0)
                {
                    UIUitls.Set(lbl, Config.Inst.Constants.ChangeUnionFlagDiamond);
                }
                else
                {
                    UIUitls.Set(lbl, LocaleText(LocaleKey.Common_free));
                }
                
            }
            else
            {
                UI.okButton.visible = true;
                UI.changeButton.visible = false;
            }
        }

        private void DoSpecialEffect()
        {
            DoEffect(UI.shapeList);
            DoEffect(UI.totemList);
            DoEffect(UI.colorList);
        }

        private void DoEffect(GList list)
        {
            // Centre of the viewport in content coordinates: the scroll offset plus half the
            // visible width.
            float mid = list.scrollPane.posX + list.viewWidth / 2;

            int count = list.numChildren;
            for (int i = 0; i < count; i++)
            {
                GObject obj = list.GetChildAt(i);
                // Distance from the child's horizontal centre to the viewport centre.
                float dist = Mathf.Abs(mid - obj.x - obj.width / 2);
                int direc = mid > (obj.x - obj.width * 0.5f) ? -1 : 1;
                // A child whose centre lies within half its width of the middle stays full size;
                // others shrink. For example, viewWidth 600 and dist 200 give 1 - 200/800 = 0.75.
                if (dist > obj.width * 0.5f)
                {
                    float scale = 1 - dist / (dist + list.viewWidth);
                    obj.SetScale(scale, scale);
                }
                else
                {
                    obj.SetScale(1, 1);
                }
            }
            // Called after rescaling so the list recomputes its bounds from the new sizes.
            list.EnsureBoundsCorrect();
        }

        private void SetUnionBadgePart(string badgeString, bool ani = true)
        {
            // Expects shape, totem and colour part ids in that order. Any other number of fields,
            // or an id that gives index -1, leaves the lists where they are.
            string[] sp = badgeString.Split(new char[] { ',' });
            if (sp.Length == 3)
            {
                int sIndex = UnionCommon.Inst.GetIndexByPartId(sp[0], BadgeType.BACK);
                int tIndex = UnionCommon.Inst.GetIndexByPartId(sp[1], BadgeType.TOTEM);
                int bIndex = UnionCommon.Inst.GetIndexByPartId(sp[2], BadgeType.COLOR);

                if (sIndex != -1 && tIndex != -1 && bIndex != -1)
                {
                    // Each list scrolls toward item (part index - midIndex), so the part lands
                    // midIndex slots later, in the middle slot. A negative result wraps by the
                    // item count: 10 items, midIndex 2 and part 1 give -1, which scrolls to item
                    // 9.
                    int shape = sIndex - midIndex;
                    int totem = tIndex - midIndex;
                    int color = bIndex - midIndex;

                    _shape = shape > 0 ? shape : UI.shapeList.numItems + shape;
                    _totem = totem > 0 ? totem : UI.totemList.numItems + totem;
                    _bcolor = color > 0 ? color : UI.colorList.numItems + color;

                    UI.shapeList.ScrollToView(_shape, ani);
                    UI.colorList.ScrollToView(_bcolor, ani);
                    UI.totemList.ScrollToView(_totem, ani);
                }
            }
        }

        public override BackgroundOption Background() { return BackgroundOption.DIAMOND; }
    }
}
