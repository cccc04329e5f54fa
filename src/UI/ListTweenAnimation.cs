/*
 * Rebuilds FairyGUI list items and can animate them in with DOTween, through one lazily created
 * shared instance. Before setting numItems, each rebuild kills every child's tweens with
 * completion and removes and disposes the children, so the list builds fresh items, then
 * recomputes its bounds with EnsureBoundsCorrect. DoListAnimation then staggers a slide and a fade
 * over the leading visible items.
 */
using DG.Tweening;
using FairyGUI;

namespace UI
{
    public class ListTweenAnimation
    {
        static ListTweenAnimation _instance;        
        private ListTweenAnimation() { }
        public static ListTweenAnimation Inst
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ListTweenAnimation();
                }
                return _instance;
            }
        }

        public void SetListNumItems(GList list, int glistNewNumItems, float setNewDealy = 0f)
        {
            // A delay of exactly zero applies the rebuild now; any other value runs it once later
            // through FairyGUI Timers.
            if (setNewDealy.Equals(0f))
            {
                this._stopListItemAnimation(list);
                list.numItems = glistNewNumItems;
                list.EnsureBoundsCorrect();
            }
            else
            {
                Timers.inst.Add(setNewDealy, 1, (param)=>{
                    if (list != null)
                    {
                        this._stopListItemAnimation(list);
                        list.numItems = glistNewNumItems;
                        list.EnsureBoundsCorrect();
                    }
                });
            }
        }


        void _justKillTween(GList list)
        {
            if (list != null)
            {
                // Kills with complete set to true, so each tween jumps to its end values while the
                // children stay in place.
                for (int i = list.numChildren - 1; i >= 0; i--)
                {
                    var child = list.GetChildAt(i);
                    DOTween.Kill(child, true);
                }
            }
        }

        public void DoListAnimation(GList list, int glistNewNumItems, float yOffset = 0f)
        {
            // Each call adds another handler; on removal from the stage it finishes any tweens
            // still running on the children.
            list.onRemovedFromStage.Add(()=>{
                _justKillTween(list);
            });
            this._stopListItemAnimation(list);
            list.numItems = glistNewNumItems;
            list.EnsureBoundsCorrect();
            var delay = 0f;
            for (int i = 0; i < list.numChildren; i++)
            {
                var child = list.GetChildAt(i);
                // Stops at the first child outside the view, so only the leading visible run is
                // animated.
                if (!list.IsChildInView(child))
                {
                    break;
                }
                var cachegPos = child.y;
                child.y = child.y + yOffset;
                child.alpha = 0f;
                // The delay grows by 0.1 s per item: the first item starts at 0.1 s and the third
                // at 0.3 s; the move lasts 0.5 s and the fade 0.2 s.
                delay += 0.1f;
                child.DoTweenMoveY(cachegPos, 0.5f)
                    .SetEase(Ease.OutBack)
                    .SetDelay(delay);
                child.DoTweenFade(1f, 0.2f)
                    .SetDelay(delay);
            }
        }

        private void _stopListItemAnimation(GList list)
        {
            // Walks backwards so removing a child doesn't shift the indices still to visit.
            for (int i = list.numChildren - 1; i >= 0; i--)
            {
                var child = list.GetChildAt(i);
                DOTween.Kill(child, true);
                list.RemoveChild(child, true);
            }
        }
    }
}
