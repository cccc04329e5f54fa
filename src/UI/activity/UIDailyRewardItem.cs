/*
 * Renders one day of the sign-in calendar: the day label, the reward icon and count, and
 * controller pages for sign state, size and text colour. DailyRewardView calls InitData from its
 * list renderer. InitData reads the view's static newTurn flag and the user's sign day count to
 * choose the sign state. When a re-render moves the day from claimable to signed, a short fill
 * animation plays on the check image.
 */
using UnityEngine;
using DG.Tweening;
using FairyGUI;
using UI.components;
using config;
using data;

namespace UI.activity {
    public class UIDailyRewardItem : GComponent {

        /// <summary>
        /// Updated only when no new round is starting.
        /// </summary>
        public bool canSign;
        public string tid;

        /// <summary>
        /// Kept so Dispose can stop a running fill animation.
        /// </summary>
        private Tweener _tweener;

        public Controller signState;
        public Controller sizeState;
        public Controller fontState;

        public GLabel thingIcon;
        public GTextField dayNum;
        public GTextField num;
        public GImage maskImg;
        public GImage rightImage;

        public const string URL = "ui://t5vm5jngh1pjd";

        public void InitData(int index, SignRoundAward reward, bool canSign) {
            // Captured before any page changes, so the transition check below can compare the old
            // and new sign state.
            string prevSelectPage = this.signState.selectedPage;
            //格式化
            UIUitls.Set(this.dayNum, Locale.Text(LocaleKey.DailyReward_day, index + 1));
            // The seventh day, index 6, uses the big layout.
            if(index == 6) {
                this.sizeState.SetSelectedPage("big");
            } else {
                this.sizeState.SetSelectedPage("normal");
            }
            
            if(DailyRewardView.newTurn) {
                if(index == 0) {
                    this.signState.SetSelectedPage("canSign");
                } else {
                    this.signState.SetSelectedPage("willSign");
                }
            } else {
                // Days before signDays count as signed, e.g. signDays 3 marks indices 0 to 2.
                bool signed = Data.Inst.UserPersonalData.signDays - 1 >= index;
                this.canSign = canSign;
                if(signed) {
                    this.signState.SetSelectedPage("signed");
                } else if(canSign) {
                    this.signState.SetSelectedPage("canSign");
                } else {
                    this.signState.SetSelectedPage("willSign");
                }
            }

            // Claimable days use yellow text; other days use blue on normal tiles and purple on
            // the big one.
            if(this.sizeState.selectedPage == "normal") {
                if(this.signState.selectedPage != "canSign") {
                    this.fontState.SetSelectedPage("blue");
                } else {
                    this.fontState.SetSelectedPage("yellow");
                }
            } else {
                if(this.signState.selectedPage != "canSign") {
                    this.fontState.SetSelectedPage("purple");
                } else {
                    this.fontState.SetSelectedPage("yellow");
                }
            }
            //播放签到动画
            if(prevSelectPage == "canSign" && this.signState.selectedPage == "signed") {
                // Tweens a local value from 0.1 to 1 over 0.3 s and copies it into the image fill
                // on each update.
                float amount = 0.1f;
                this.rightImage.fillAmount = 0.1f;
                this._tweener = DOTween.To(() => amount, x => {
                    amount = x;
                }, 1f, 0.3f).SetEase(Ease.Linear).OnUpdate(() => {
                    this.rightImage.fillAmount = amount;        
                });
            }
            // tid is read when the item is tapped, to open its info popup.
            this.tid = reward.ThingId;
            (this.thingIcon as UIThingIcon).InitWithTid(reward.ThingId);
            UIUitls.Set(this.num, "×" + reward.Number);
        }

        public override void Dispose() {
            if(this._tweener != null) {
                this._tweener.Kill();
            }
            base.Dispose();
        }

        public static UIDailyRewardItem CreateInstance() {
            manager.UIManager.Inst.AddPackage(typeof(UIDailyRewardItem).Namespace);
            return (UIDailyRewardItem)FairyGUI.UIPackage.CreateObject("activity", "DailyRewardItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
            base.ConstructFromXML(xml);
            
            signState = this.GetControllerAt(0);
            sizeState = this.GetControllerAt(1);
            fontState = this.GetControllerAt(2);
            
            thingIcon = (GLabel)this.GetChildAt(3);
            dayNum = (GTextField)this.GetChildAt(4);
            num = (GTextField)this.GetChildAt(5);
            maskImg = (GImage)this.GetChildAt(6);
            rightImage = (GImage)this.GetChildAt(7);
        }
    }
}
