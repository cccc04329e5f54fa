// Stand-in-only driver of the DOTween stand-in (like DOTween's hidden "[DOTween]" object): a MonoBehaviour on a
// lazily created DontDestroyOnLoad GameObject that advances every running top-level tween each frame by
// Time.deltaTime. Re-created if destroyed; tweens of a destroyed driver (e.g. after EngineLoop.Reset) are dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal sealed class TweenDriver : MonoBehaviour
    {
        static TweenDriver driver;
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (driver == null)
            {
                tweens.Clear();
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                driver = go.AddComponent<TweenDriver>();
            }
            tweens.Add(t);
        }

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || t.parent != null) continue;
                if (t.TargetGone) { t.KillNow(); continue; }
                if (!t.playing) continue;
                try { t.Advance(Time.deltaTime); }
                catch (Exception e)
                {
                    Debug.LogWarning("DOTween: a tween was killed after an error in its update: " + e);
                    t.KillNow();
                }
            }
            tweens.RemoveAll(t => !t.active || t.parent != null);
        }
    }
}
