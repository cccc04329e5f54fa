// Stand-in for DG.Tweening.ShortcutExtensions (DOTween): the shortcut tweens the code starts on engine objects.
// Each tween's target is the object, so DOTween.Kill(object) and DOKill find it; snapping is ignored headless.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return DOTween.To(() => target.color, c => target.color = c, endValue, duration).SetTarget(target);
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return DOTween.To(() => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration).SetTarget(target);
        }

        public static Tweener DOFieldOfView(this Camera target, float endValue, float duration)
        {
            return DOTween.To(() => target.fieldOfView, v => target.fieldOfView = v, endValue, duration).SetTarget(target);
        }

        // moves to endValue while rising and falling numJumps times (jumpPower high) over the duration
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            int jumps = Math.Max(numJumps, 1);
            Tweener move = DOTween.To(() => { from = target.position; return 0f; }, f =>
            {
                // Each hop is a parabola: with 2 jumps at f = 0.25, hop is 0.5 and the lift is
                // jumpPower * 4 * 0.25 = jumpPower. DOTween instead builds the hops from eased up
                // and down tweens inside the sequence.
                float hop = f * jumps % 1f;
                target.position = from + (endValue - from) * f + Vector3.up * (jumpPower * 4f * hop * (1f - hop));
            }, 1f, duration).SetTarget(target);
            return DOTween.Sequence().Append(move).SetTarget(target);
        }

        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, true, 0, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, true, 1, endValue, duration);
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, true, 2, endValue, duration);
        }

        // turns the transform to face towards, as seen from where it is when called
        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration)
        {
            // The direction is fixed at the call here, while DOTween works it out when the tween
            // starts, so a transform that moves during a delay ends up facing another way in this
            // stub.
            Vector3 dir = towards - target.position;
            Quaternion end = dir.sqrMagnitude > 0f ? Quaternion.LookRotation(dir) : target.rotation;
            return Rotation(target, end, duration);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.position, p => target.position = p, endValue, duration).SetTarget(target);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, false, 1, endValue, duration);
        }

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, false, 2, endValue, duration);
        }

        // endValue: euler angles in degrees, reached the shortest way
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return Rotation(target, Quaternion.Euler(endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.localScale, s => target.localScale = s, endValue, duration).SetTarget(target);
        }

        static Tweener Axis(Transform target, bool local, int axis, float endValue, float duration)
        {
            return DOTween.To(() => (local ? target.localPosition : target.position)[axis], v =>
            {
                Vector3 p = local ? target.localPosition : target.position;
                p[axis] = v;
                if (local) target.localPosition = p;
                else target.position = p;
            }, endValue, duration).SetTarget(target);
        }

        static Tweener Rotation(Transform target, Quaternion endValue, float duration)
        {
            return new ValueTweener<Quaternion>(() => target.rotation, r => target.rotation = r, endValue, duration, Quaternion.Slerp).SetTarget(target);
        }
    }
}
