/*
 * A toast label that can be marked obsolete, keeps a small counter for its icon animation, and
 * slides smoothly to a new vertical position when other toasts push it.
 */
using System;
using DG.Tweening;

namespace UI.components
{
    public class UITips : FairyGUI.GLabel
    {
        private int _iconAnimate;
        private bool _obsolete;
        public FairyGUI.Transition move;

        /** sometimes we need update the position of position (for ex: while a toast just shows, and after 20ms, another much bigger toast show up, need update the position of the first toast*/
        private DG.Tweening.Tweener moveYTweener;
        private float _endMoveY;

        public const string URL = "ui://p6z618ofgy1v3";

        public UITips()
        {
        }

        public bool Obsolete
        {
            get { return _obsolete; }
            set { _obsolete = value; }
        }

        /// <summary>
        /// Targets within 0.001 of the last target are ignored so repeated calls do not restart the
        /// slide. Otherwise any running tween is killed and a new 0.2 s tween starts from the
        /// current y, writing each step back into y through the local curY.
        /// </summary>
        public void SetMoveY(float yy)
        {
            if (Math.Abs(yy - _endMoveY) < 0.001)
            {
                return;
            }

            if (moveYTweener != null)
            {
                DG.Tweening.DOTween.Kill(moveYTweener);
                moveYTweener = null;
            }

            var curY = y;
            _endMoveY = yy;
            moveYTweener = DG.Tweening.DOTween.To(() => curY, (xx) => curY = xx, _endMoveY, 0.2f)
                .OnUpdate(() => { y = curY; });
        }

        /// <summary>
        /// An obsolete toast never matches, so a new toast with the same text is shown instead of
        /// being merged into one that is going away.
        /// </summary>
        public bool IsSameTip(string t)
        {
            return title.Equals(t) && !_obsolete;
        }

        public int IconAnimate
        {
            get { return _iconAnimate; }
            set { _iconAnimate = value; }
        }

        public void IncIconAnimate()
        {
            // Only increments while the value is at most 3, so increments alone stop at 4.
            if (_iconAnimate <= 3)
            {
                _iconAnimate++;
            }
        }

        public void DecIconAnimate()
        {
            _iconAnimate--;
        }

        public static UITips CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UITips).Namespace);
            return (UITips)FairyGUI.UIPackage.CreateObject("components", "Tips");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            move = this.GetTransitionAt(0);
        }
    }
}
