/*
 * Shows the player's union gifts in a virtual list, lets them open or delete gifts one at a time
 * or all at once, and displays gift level experience and big-gift key energy. BeforeData copies
 * Data.Inst.UserUnionGifts into a local sorted list, and the list renderer reads from that list.
 * Later data changes go through RefreshData, which reconciles the local list with the store and
 * holds back newly arrived gifts for one second. After a delete, DeleteGiftCallBack marks the
 * removed gifts, and a short tween shrinks their rows before _completeEffect rebuilds the list.
 * Open results arrive in OpenGiftCallBack, which plays reward and flying-text effects from the
 * screen centre or from the opened item.
 */
using data;
using UnityEngine;
using FairyGUI;
using static GameTips;
using config;
using nornera.proto;
using System.Collections.Generic;
using System;
using DG.Tweening;
using UI.components;
namespace UI.union
{
    public class UnionGiftView : BaseView<UIUnionGift>
    {
        /// <summary>
        /// Row height multiplier for gifts in deleteList. TweenEffect tweens it from 1 down to
        /// 0.001, and the list renderer reads it on each tween update.
        /// </summary>
        private float deleteEffectValue = 0;
        /// <summary>
        /// Gifts found missing after a delete response. Their rows stay in the list, hidden and
        /// shrinking, until _completeEffect clears this list.
        /// </summary>
        private List<UserUnionGift> deleteList = new List<UserUnionGift>();
        /// <summary>
        /// Local copy of the gifts in display order, indexed directly by the list renderer. It
        /// deliberately lags the data store so that new and deleted gifts can be animated.
        /// </summary>
        private List<UserUnionGift> _tempUnionGifts;
        /// <summary>
        /// Shared by all instances, created fresh in BeforeData and released in Dispose.
        /// </summary>
        public static UIThingInfoPop tempPop;
        public UnionGiftView() { }
        /// <summary>
        /// Static flag raised while the delete shrink tween runs, and lowered in _completeEffect
        /// and BeforeData.
        /// </summary>
        public static bool deleting = false;
        protected override UIUnionGift InitUI()
        {
            return UIUnionGift.CreateInstance();
        }
        protected override void Handle()
        {
            UI.detailButton.onClick.Add((context) =>
            {
                var button = context.sender as GButton;
                Popup(PopupKey.UnionGift_tips, button);
            });
            // Delete-all needs at least one gift that is expired or already opened (non-empty
            // thingId). If no gift qualifies, a tip is shown and no command is sent.
            UI.deleteAllButton.onClick.Add(() =>
            {
                if (_tempUnionGifts.Count == 0)
                {
                    Tips(MessageKey.UnionGift_emptyDelete, TIPSICON.ALERT);
                    return;
                }
                bool check = false;
                int now = GameUtils.NowUTC();
                foreach (var ug in _tempUnionGifts)
                {
                    if (ug.expiredTime < now || ug.thingId != string.Empty)
                    {
                        check = true;
                        break;
                    }
                }
                if (!check)
                {
                    Tips(MessageKey.UnionGift_deleteAll, TIPSICON.ALERT);
                    return;
                }
                // Updatable is switched off before sending and is switched back on only in
                // _completeEffect, once the delete animation has finished.
                Updatable = false;
                var p = new Params();
                // giftId 1 together with the deleteAll flag selects the bulk operation.
                // OpenGiftCallBack treats giftId 1 as the open-all case in the same way.
                p.Add("giftId", 1);
                p.Add("deleteAll", true);
                SendCommand(CommandType.DELETE_UNION_GIFT, p);
            });
            UI.giftTip.onClick.Set(() =>
            {
                Popup(PopupKey.UnionGift_giftLevel, UI.giftTip);
            });
            UI.bigGiftIcon.onClick.Set(() =>
            {
                Popup(PopupKey.UnionGift_bigGift, UI.bigGiftIcon);
            });
            // Open-all mirrors delete-all but requires at least one gift that is unexpired and
            // unopened, which is the reverse of the delete condition.
            UI.openAllButton.onClick.Add(() =>
            {
                if (_tempUnionGifts.Count == 0)
                {
                    Tips(MessageKey.UnionGift_emptyOpen, TIPSICON.ALERT);
                    return;
                }
                bool check = false;
                int now = GameUtils.NowUTC();
                foreach (var ug in _tempUnionGifts)
                {
                    if (ug.expiredTime > now && ug.thingId == string.Empty)
                    {
                        check = true;
                        break;
                    }
                }
                if (!check)
                {
                    Tips(MessageKey.UnionGift_emptyOpen, TIPSICON.ALERT);
                    return;
                }
                var p = new Params();
                p.Add("giftId", 1);
                p.Add("openAll", true);
                SendCommand(CommandType.OPEN_UNION_GIFT, p);
            });
        }

        /// <summary>
        /// Resets per-open state before FirstInData builds the list. The VIP page is switched only
        /// when the unlock id exists in config; otherwise it keeps its current page.
        /// </summary>
        protected override void BeforeData()
        {
            deleting = false;
            UI.imgBack.icon = UIUitls.LoadJpg("union", "img_unionGift");
            deleting = false;
            UI.giftList.scrollItemToViewOnClick = false;
            deleteList = new List<UserUnionGift>();
            _tempUnionGifts = new List<UserUnionGift>();
            string key = Config.Inst.VIPUnlockIds.OpenAllUnionGiftsId;
            if (Config.Inst.VIPUnlockHash.Contains(key))
            {
                int level = Config.Inst.VIPUnlockHash[key].UnlockLevel;
                if (Data.Inst.User.vipLevel >= level)
                {
                    UI.vipState.SetSelectedPage("show");
                }
                else
                {
                    UI.vipState.SetSelectedPage("hide");
                }
            }
            tempPop = UIThingInfoPop.CreateInstance();
            tempPop.visible = false;
            FirstInData();
        }
        protected override void SetData()
        {
            InitUIData();
        }

        void FirstInData()
        {
            _tempUnionGifts.Clear();
            Data.Inst.UserUnionGifts.ForEach((x) =>
           {
               _tempUnionGifts.Add(x);
           });
            int now = GameUtils.NowUTC();
            // Unopened gifts (empty thingId) sort before opened ones. Within equal thingIds, two
            // unexpired gifts ascend by expiry, and any other pair descends. Example with now =
            // 1000: unopened gifts expiring at 1100 and 1050 order as 1050, 1100, and an opened
            // gift sorts after both.
            _tempUnionGifts.Sort((UserUnionGift x, UserUnionGift y) =>
           {
               if (x.thingId == y.thingId)
               {
                   if (x.expiredTime > now && y.expiredTime > now)
                       return x.expiredTime - y.expiredTime;
                   else
                       return y.expiredTime - x.expiredTime;
               }
               return x.thingId != string.Empty ? 1 : -1;
           });
            UI.emptyTip.visible = _tempUnionGifts.Count == 0;
            InitListData();
        }

        /// <summary>
        /// The batch path runs when giftId is 1 (the open-all request) or more than one thing is
        /// returned. It shows up to six thing ids through GetRewards, and key energy and gift
        /// experience fly from the screen centre to their counters. A single thing instead flies
        /// from the icon of the list item whose GiftId matches.
        /// </summary>
        public void OpenGiftCallBack(OpenUnionGiftResp resp, int giftId)
        {
            var items = UI.giftList.GetChildren();
            if (resp.things.Count > 1 || giftId == 1)
            {
                var ids = new List<string>();
                resp.things.ForEach((x) =>
                {
                    if (ids.Count < 6)
                        ids.Add(x.tid);
                });
                GetThing.Inst.GetRewards(ids);

                Vector2 startEffPos = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
                if (resp.keyEnergy > 0)
                {
                    UIEffect.Inst.TextFly(GameUtils.FormatThousandNumber(resp.keyEnergy),
                    UI, startEffPos, UI.scoreRatio.xy, UI.scoreRatio);
                }
                if (resp.giftExp > 0)
                {
                    var icon = UI.giftExpPb.GetChild("value");
                    var end = UI.giftExpPb.TransformPoint(icon.xy, UI);
                    UIEffect.Inst.TextFly(GameUtils.FormatThousandNumber(resp.giftExp),
                    UI, startEffPos, end, icon);
                }
            }
            else if (resp.things.Count == 1)
            {
                UIGiftItem target = null;
                // Only the list's current children are searched. In a virtual list, a gift
                // scrolled out of view has no item, so the effects are skipped.
                foreach (var item in items)
                {
                    var gift = item as UIGiftItem;
                    if (gift.GiftId == giftId)
                    {
                        target = gift;
                    }
                }

                if (target == null)
                    return;
                // Top-left of the item's icon in view coordinates. The flying text starts here,
                // while the reward starts from the icon centre computed by the offsets below.
                var point = target.thingIcon.TransformPoint(Vector2.zero, UI);

                if (resp.keyEnergy > 0)
                {
                    UIEffect.Inst.TextFly(GameUtils.FormatThousandNumber(resp.keyEnergy),
                    UI, point, UI.scoreRatio.xy, UI.scoreRatio);
                }
                if (resp.giftExp > 0)
                {
                    var icon = UI.giftExpPb.GetChild("value");
                    var end = UI.giftExpPb.TransformPoint(icon.xy, UI);
                    UIEffect.Inst.TextFly(GameUtils.FormatThousandNumber(resp.giftExp),
                    UI, point, end, icon);
                }

                point.x += target.thingIcon.actualWidth * 0.5f;
                point.y += target.thingIcon.actualHeight * 0.5f;
                GetThing.Inst.GetReward(resp.things[0].tid, point, target.thingIcon.actualWidth, target.thingIcon.actualHeight);
            }
        }
        /// <summary>
        /// Reconciles the local list with the store. BinarySearch with SearchCompare needs
        /// Data.Inst.UserUnionGifts sorted in the order SearchCompare defines. Found entries are
        /// replaced by the store's current objects, and missing ones are removed only after the
        /// loop so indices stay valid while iterating.
        /// </summary>
        private void RefreshData()
        {
            var deletes = new List<UserUnionGift>();
            for (int i = 0; i < _tempUnionGifts.Count; i++)
            {
                var temp = _tempUnionGifts[i];
                int index = Data.Inst.UserUnionGifts.BinarySearch(temp, new SearchCompare());
                if (index >= 0 && index < Data.Inst.UserUnionGifts.Count)
                {
                    _tempUnionGifts[i] = Data.Inst.UserUnionGifts[index];
                }
                else
                {
                    deletes.Add(temp);
                }
            }
            // Store gifts not yet in the local list are inserted only after a one-second timer.
            // The local entries were just swapped for the store's own objects, so the second
            // RefreshData run from AddNewGift finds them present and schedules nothing more.
            var adds = new List<UserUnionGift>();
            foreach (var ug in Data.Inst.UserUnionGifts)
            {
                if (!_tempUnionGifts.Contains(ug))
                {
                    adds.Add(ug);
                }
            }
            if (adds.Count > 0)
            {
                Timers.inst.Add(1f, 1, AddNewGift, adds);
            }
            foreach (var d in deletes)
            {
                _tempUnionGifts.Remove(d);
            }
            UI.emptyTip.visible = _tempUnionGifts.Count == 0;
            InitListData();
            InitUIData();
        }

        /// <summary>
        /// Puts the new gifts at the top and reruns the reconciliation so rows and counters update.
        /// It then removes the timer callback.
        /// </summary>
        void AddNewGift(object param)
        {
            var list = param as List<UserUnionGift>;
            _tempUnionGifts.InsertRange(0, list);
            RefreshData();
            Timers.inst.Remove(AddNewGift);
        }
        void InitUIData()
        {
            SetGiftExp();
            SetBigGift();
        }
        void InitListData()
        {
            // Each recycled row is reset to its initial height before visibility is decided. A
            // virtual list reuses items, so a shrunk height would otherwise carry over to another
            // gift.
            UI.giftList.itemRenderer = (index, obj) =>
            {
                var gift = obj as UIGiftItem;
                gift.height = gift.initHeight;
                gift.InitWithData(_tempUnionGifts[index]);
                // Rows of deleted gifts are hidden and their height is scaled by
                // deleteEffectValue. For example, at a tween value of 0.5 a row with initial
                // height 120 becomes 60 tall.
                if (deleteList.Count > 0 && deleteList.Contains(_tempUnionGifts[index]))
                {
                    gift.visible = false;
                    gift.height *= deleteEffectValue;
                }
                else
                {
                    gift.visible = true;
                }
            };
            UI.giftList.SetVirtual();
            UI.giftList.numItems = _tempUnionGifts.Count;
        }
        void SetGiftExp()
        {
            UIUitls.Set(UI.giftLevel, GameUtils.FormatStr("Lv.{0}", Data.Inst.Union.giftLevel));
            int exp = Data.Inst.Union.giftExp;
            // GetGiftMaxExp receives exp by reference and may change it before the bar reads it.
            // The clamp below affects only the label text; the bar value uses the unclamped
            // number.
            int maxExp = UnionCommon.Inst.GetGiftMaxExp(ref exp, Data.Inst.Union.giftLevel);
            UI.giftExpPb.value = exp;
            UI.giftExpPb.max = maxExp;
            exp = exp > maxExp ? maxExp : exp;
            var label = UI.giftExpPb.GetChild("value").asTextField;
            UIUitls.Set(label, GameUtils.FormatStr("{0}/{1}",
               GameUtils.FormatThousandNumber(exp),
               GameUtils.FormatThousandNumber(maxExp)));
            // Shows how many gifts are in the local list against the configured maximum.
            UIUitls.Set(UI.dailyLimitLabel, GameUtils.FormatStr("{0}/{1}",
            _tempUnionGifts.Count, Config.Inst.Constants.MaxUnionGiftNumber));
        }

        /// <summary>
        /// Forwards the timer tick to each rendered gift item so its countdown updates. Children
        /// that are not UIGiftItem are skipped.
        /// </summary>
        public override void TimeProgress()
        {
            base.TimeProgress();
            var items = UI.giftList.GetChildren();
            foreach (var item in items)
            {
                var gift = item as UIGiftItem;
                if (gift != null)
                    gift.TimeProgress();
            }
        }
        /// <summary>
        /// Falls back to the configured initial big gift when the union has none. Name and icon are
        /// set only when the id resolves in config, but the key-energy counter is refreshed
        /// regardless.
        /// </summary>
        void SetBigGift()
        {
            string id = Data.Inst.UnionBigGift.gid;
            if (string.IsNullOrEmpty(id))
            {
                id = Config.Inst.Constants.InitialUnionBigGift;
            }
            config.UnionBigGift unionBigGift;
            Config.Inst.UnionBigGiftHash.Dict.TryGetValue(id, out unionBigGift);
            if (unionBigGift != null)
            {
                UIUitls.Set(UI.bigGiftname, unionBigGift.Name);
                UnionGift gift;
                if (Config.Inst.UnionGiftHash.Dict.TryGetValue(unionBigGift.UnionGift, out gift))
                {
                    UI.bigGiftIcon.icon = UIUitls.IconPath("UnionBigGift", gift.IconLabel);
                }
            }
            int max = Config.Inst.Constants.UnionBigGiftKeyEnergy;
            int cur = Data.Inst.UnionBigGift.keyEnergy;
            UIUitls.Set(UI.scoreRatio, GameUtils.FormatStr("{0}/{1}",
            GameUtils.FormatThousandNumber(cur), GameUtils.FormatThousandNumber(max)));
        }
        /// <summary>
        /// Compares the local list with the store by id after a delete response. Gifts no longer in
        /// the store go into deleteList so they can shrink before removal.
        /// </summary>
        public void DeleteGiftCallBack()
        {
            var targets = Data.Inst.UserUnionGifts;
            foreach (var tempGift in _tempUnionGifts)
            {
                bool check = true;
                foreach (var target in targets)
                {
                    if (tempGift.id == target.id)
                    {
                        check = false;
                        break;
                    }
                }
                if (check)
                {
                    deleteList.Add(tempGift);
                }
            }
            TweenEffect();
        }
        /// <summary>
        /// Finishes a delete animation: clears the marks, re-enables updates and rebuilds from the
        /// store. The scroll position is saved first because RefreshData resets the item count,
        /// then restored afterwards.
        /// </summary>
        void _completeEffect()
        {
            deleteList.Clear();
            var lastListY = UI.giftList.scrollPane.posY;
            Updatable = true;
            RefreshData();
            deleting = false;
            UI.giftList.scrollPane.SetPosY(lastListY, false);
        }
        Tweener _listTweener;
        void TweenEffect()
        {
            // If a previous shrink is still running, it is killed and completed at once before a
            // new one starts, so only one tweener drives deleteEffectValue.
            if (_listTweener != null && _listTweener.IsPlaying())
            {
                _listTweener.Kill();
                _completeEffect();
                _listTweener = null;
            }
            deleting = true;
            deleteEffectValue = 1f;
            // Tweens deleteEffectValue from 1 to 0.001 over 0.2 seconds. Each update reassigns
            // numItems, which forces the renderer to redraw rows at the new height.
            // SetRecyclable(false) stops DOTween from reusing this tweener object.
            _listTweener = DOTween.To(() => deleteEffectValue, x => deleteEffectValue = x, 0.001f, 0.2f)
           .SetRecyclable(false)
           .SetEase(Ease.OutCubic)
           .OnUpdate(() =>
           {
               UI.giftList.numItems = _tempUnionGifts.Count;
           })
           .OnComplete(() =>
           {
               _completeEffect();
           }).SetAutoKill();
        }
        protected override DataType[] DataInterests()
        {
            return new DataType[] {
                DataType.UNION,
                DataType.UNION_BIG_GIFT,
                DataType.USER_UNION_GIFTS
            };
        }
        protected override void HandleDataChange(DataType dataType)
        {
            // Each data type maps to the narrowest refresh: big gift to SetBigGift, union to
            // SetGiftExp, and the gift list to RefreshData.
            switch (dataType)
            {
                case DataType.UNION_BIG_GIFT:
                    RegisterDataHandler(SetBigGift);
                    break;
                case DataType.UNION:
                    RegisterDataHandler(SetGiftExp);
                    break;
                case DataType.USER_UNION_GIFTS:
                    RegisterDataHandler(RefreshData);
                    break;
            }
        }
        /// <summary>
        /// Disposes the static tempPop and kills any running shrink tween so its callbacks stop
        /// driving the list.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            tempPop.Dispose();
            if (_listTweener != null)
            {
                _listTweener.Kill();
            }
        }
    }
}
