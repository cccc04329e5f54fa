/*
 * A scrolling notice bar. StartScroll gets notice noticeIndex from RoleCommon and slides its text
 * leftward, then advances the index and calls itself when the tween completes. A one-second
 * repeating timer calls CheckNotice, which restarts scrolling whenever no tween is running.
 * Dispose kills the tween and removes the timer.
 */
#define UNITY_4_6

using DG.Tweening;
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UI.role;
using UnityEngine;

namespace UI.main
{
    public class UIScrollNotice : GComponent
    {
        public GImage bg;
        public GGraph maskArea;
        public GTextField noticeText;
        public GButton closeBtn;
        public const string URL = "ui://cw6b9otjl4f15a";

        /// <summary>
        /// True while a scroll tween runs; CheckNotice reads it so a second scroll is not started.
        /// </summary>
        private bool _noticeAction;
        /// <summary>
        /// Makes the repeating timer get registered only once, on the first StartScroll.
        /// </summary>
        private bool _initTimer;
        /// <summary>
        /// Index of the next notice. It is reset to 0 when no notice exists there, so the next
        /// timer tick starts again from the first notice.
        /// </summary>
        private int noticeIndex;

        public UIScrollNotice()
        {
        }
        public static UIScrollNotice CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIScrollNotice).Namespace);
            return (UIScrollNotice)(UIPackage.CreateObject("main", "ScrollNotice"));
        }
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            bg = (GImage)GetChildAt(0);
            maskArea = (GGraph)GetChildAt(1);
            noticeText = (GTextField)GetChildAt(2);
            closeBtn = (GButton)GetChildAt(3);
        }

        public bool NoticeAction
        {
            get { return _noticeAction; }
            set { _noticeAction = value; }
        }

        private void CheckNotice(object param)
        {
            if (!NoticeAction)
            {
                this.StartScroll();
            }
        }
        public void StartScroll()
        {
            if (!_initTimer)
            {
                // Repeat count 0 keeps the one-second timer running until Dispose removes it.
                Timers.inst.Add(1, 0, CheckNotice);
                _initTimer = true;
            }
            var notice = RoleCommon.Inst.AGameNotice(this.noticeIndex);
            if (notice == null)
            {
                this.visible = false;
                noticeIndex = 0;
                return;
            }
            // onClick.Set replaces any earlier handler, so setting it for each notice does not
            // stack listeners. Closing only hides the bar; the tween keeps running and the next
            // notice makes the bar visible again.
            this.closeBtn.onClick.Set((EventContext context) =>
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent)) return;
                this.visible = false;
            });
            this.visible = true;
            this.noticeText.text = notice.text;
            // The text starts with its right edge at the component's right edge.
            this.noticeText.x = this.width - noticeText.width;
            NoticeAction = true;
            // Ends when the text's right edge reaches maskArea.x. On completion the flag clears,
            // the index advances and the next notice starts at once.
            noticeText.DoTweenMoveX(maskArea.x - noticeText.width, 10).OnComplete(() =>
            {
                NoticeAction = false;
                noticeIndex++;
                this.StartScroll();
            });
        }

        public override void Dispose()
        {
            // Kills the tween and removes the timer before disposing, so neither one calls into
            // this component afterwards.
            DOTween.Kill(noticeText);
            Timers.inst.Remove(CheckNotice);
            base.Dispose();
        }

    }
}
