/*
 * Shows the things won from a lucky-wheel draw and offers buttons to draw again. The result list
 * arrives through the view parameter "list"; its size picks the spine animation and the one-or-ten
 * layout, and it drives a staggered reveal animation. Each draw-again button forwards the click to
 * the matching button of an open LuckyWheelView, then closes this view. Tweens on the backdrops
 * and list are killed in Dispose, and each item's tweens are killed when that item leaves the
 * stage.
 */
using System.Collections.Generic;
using UnityEngine;
using UI.components;
using FairyGUI;
using DG.Tweening;

namespace UI.activity {
    public class LuckyRewardThingsView : BaseView<UILuckyRewardThings> {

        /// <summary>
        /// Set from the view parameter before any rendering; a missing or differently typed entry
        /// leaves it null because of the as cast.
        /// </summary>
        private List<nornera.proto.ThingInfo> thingList;

        /// <summary>
        /// Step in seconds, used both as each tween's length and as the stagger between items.
        /// </summary>
        private const float DELTA_TIME = 0.1f;

        protected override UILuckyRewardThings InitUI() {
            return UILuckyRewardThings.CreateInstance();
        }

        protected override void BeforeData() {
            this.UI.MakeFullScreen();

            this.thingList = this.ViewParam.GetObject("list") as List<nornera.proto.ThingInfo>;

            GoWrapper spineGw =  SpineManager.Inst.AddSpine2UI(this.UI.spineHolder, "Spines/SummonBox", 70 * Vector3.one, new Vector3(80f, -140f, 1000f));
            if(spineGw != null) {
                // Clears the tracks first so that only the chosen animation plays, looping on
                // track 0.
                Spine.AnimationState animationState = spineGw.wrapTarget.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationState;
                animationState.ClearTracks();
                // More than one thing selects "jinse", a single thing "lanse".
                animationState.SetAnimation(0, (thingList.Count > 1 ? "jinse" : "lanse"), true);
            }


            // Any multi-item result uses the "ten" page, even when the count is not ten.
            this.UI.typeState.selectedPage = (this.thingList.Count > 1 ? "ten" : "one");

            // The list must be rendered before ListAnimation runs, because the animation reads the
            // list's children.
            this.InitListData();

            (this.UI.tenMoreButton.wheelIcon as UIThingIcon).InitWithTid(config.Config.Inst.GoodsIds.WheelCoinsGoodsId);
            (this.UI.oneButton.wheelIcon as UIThingIcon).InitWithTid(config.Config.Inst.GoodsIds.WheelCoinsGoodsId);
            // The batch button shows the configured batch cost and count; the single button shows
            // a cost of 1.
            UIUitls.Set(UI.tenMoreButton.GetChild("value").asTextField, config.Config.Inst.Constants.WheelBatchNeedCoins);
            UIUitls.Set(UI.tenMoreButton.GetChild("title").asTextField, Locale.Text(LocaleKey.Common_times, config.Config.Inst.Constants.WheelBatchTimes));
            UIUitls.Set(UI.oneButton.GetChild("title").asTextField, Locale.Text(LocaleKey.Common_time, 1));
            UIUitls.Set(UI.oneButton.GetChild("value").asTextField, 1);
        }


        protected override void SetData() {
        }


        protected override void Handle() {
            //关闭 + 在抽一次活动
            this.UI.tenMoreButton.onClick.Set((context) => {
                // Keeps the click from bubbling to parent components.
                context.StopPropagation();
                // Re-triggers the wheel view's ten-draw button as if it were pressed; with no
                // wheel view open, the view simply closes.
                LuckyWheelView luckyWheelView = UIManager.GetOpenedView<LuckyWheelView>();
                if(luckyWheelView != null) {
                    luckyWheelView.UI.tenMoreButton.onClick.Call();
                }
                UIManager.CloseCurrent();
            });
            this.UI.oneButton.onClick.Set((context) => {
                context.StopPropagation();
                // A single repeat is forwarded to the wheel view's free button.
                LuckyWheelView luckyWheelView = UIManager.GetOpenedView<LuckyWheelView>();
                if(luckyWheelView != null) {
                    luckyWheelView.UI.freeButton.onClick.Call();
                }
                UIManager.CloseCurrent();
            });
            this.UI.thingsList.onClickItem.Set((context) => {
                context.StopPropagation();
                UILuckyItem item = context.data as UILuckyItem;
                UI.components.UIThingInfoPop pop = global::UI.components.UIThingInfoPop.CreateInstance();
                pop.InitWithTid(item.tid, true);
                UIManager.PopupV(pop, item);
            });
        }

        private void InitListData() {
            this.UI.thingsList.itemRenderer = delegate (int index, GObject obj) {
                UILuckyItem item = obj as UILuckyItem;
                item.OnlyShowNumber(this.thingList[index].tid, this.thingList[index].number);

            };
            // Setting numItems renders the items, so they exist as children when ListAnimation
            // runs.
            this.UI.thingsList.numItems = this.thingList.Count;
            this.ListAnimation();
        }

        /// <summary>
        /// Reveals the items one after another, e.g. three items start at 0.2, 0.3 and 0.4 s; the
        /// enlarged backdrops and list shrink back to normal after the last delay, 0.4 s.
        /// </summary>
        private void ListAnimation() {
            // Makes sure the list has laid out its children before they are read.
            this.UI.thingsList.EnsureBoundsCorrect();
            GObject[] components = this.UI.thingsList.GetChildren();
            float num = DELTA_TIME;
            this.UI.backLeft.SetScale(1.1f, 1.1f);
            this.UI.backRight.SetScale(1.1f, 1.1f);
            this.UI.thingsList.SetScale(1.05f, 1.05f);
            for(int i = 0; i < components.Length; i++) {
                num += DELTA_TIME;
                this.ItemAni3(components[i], num, i);
            }
           
            Sequence s = DOTween.Sequence();
            s.Append(this.UI.backLeft.DoTweenScale(Vector2.one, DELTA_TIME).SetEase(Ease.OutSine));
            s.Join(this.UI.backRight.DoTweenScale(Vector2.one, DELTA_TIME).SetEase(Ease.OutSine));
            s.Join(this.UI.thingsList.DoTweenScale(Vector2.one, DELTA_TIME).SetEase(Ease.OutSine));
            s.SetDelay(num);
        }

        /// <summary>
        /// Each item fades in while shrinking from 1.3 to 1, then waits (numItems-1-index) steps so
        /// all items reach the bounce together, e.g. at 0.5 s for three items; the bounce dips to
        /// 0.95, rises to 1.05 and snaps to 1.
        /// </summary>
        private void ItemAni3(GObject obj, float delay, int index) {
            UILuckyItem item = obj as UILuckyItem;
            item.alpha = 0.001f;
            item.SetPivot(0.5f, 0.38f);
            item.SetScale(1.3f, 1.3f);
            Sequence s = DOTween.Sequence();
            s.Append(item.DoTweenFade(1f, DELTA_TIME).SetEase(Ease.OutSine));
            s.Join(item.DoTweenScale(new Vector2(1f, 1f), DELTA_TIME).SetEase(Ease.InCubic));
            s.AppendInterval((this.UI.thingsList.numItems - 1 - index) * DELTA_TIME);
            s.Append(item.DoTweenScale(new Vector2(0.95f, 0.95f), DELTA_TIME).SetEase(Ease.OutSine));
            s.Append(item.DoTweenScale(new Vector2(1.05f, 1.05f), DELTA_TIME).SetEase(Ease.InOutCubic));
            s.Append(item.DoTweenScale(Vector2.one, 0.001f).SetEase(Ease.InOutCubic));
            s.SetDelay(delay);
            // Kills the tweens targeting this item when it leaves the stage; Dispose only covers
            // the backdrops and list.
            item.onRemovedFromStage.Add(() => {
                DOTween.Kill(item);
            }); 
        }

        public override void Dispose() {
            DOTween.Kill(this.UI.backLeft);
            DOTween.Kill(this.UI.backRight);
            DOTween.Kill(this.UI.thingsList);
            base.Dispose();
        }

    }
}
