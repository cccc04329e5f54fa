// Stand-in for FairyGUI.GRoot (FairyGUI UI library): the stage root, sized like the screen; popups are
// children added and removed on demand, the modal layer is a graph the code places itself. No audio.
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public class GRoot : GComponent
    {
        static GRoot _inst;
        readonly List<GObject> _popups = new List<GObject>();
        GGraph _modalLayer;

        public static GRoot inst { get { return _inst ?? (_inst = new GRoot()); } }
        /// <summary>
        /// This is fixed at 1 here; FairyGUI returns the UIContentScaler's scale factor.
        /// </summary>
        public static float contentScaleFactor { get { return 1; } }

        public float soundVolume = 1;

        GRoot()
        {
            name = "GRoot";
            SetSize(Screen.width, Screen.height);
        }

        public GGraph modalLayer
        {
            get
            {
                if (_modalLayer == null)
                {
                    _modalLayer = new GGraph();
                    _modalLayer.name = "ModalLayer";
                    _modalLayer.SetSize(width, height);
                }
                return _modalLayer;
            }
        }

        public void SetChildIndexBefore(GObject child, int index)
        {
            int old = GetChildIndex(child);
            SetChildIndex(child, old >= 0 && old < index ? index - 1 : index);
        }

        public bool hasAnyPopup { get { return _popups.Count > 0; } }

        public void TogglePopup(GObject popup, GObject target = null)
        {
            if (_popups.Contains(popup)) HidePopup(popup);
            else ShowPopup(popup, target);
        }

        void ShowPopup(GObject popup, GObject target)
        {
            // popups that do not contain the target close, as a tap elsewhere would close them
            foreach (var p in _popups.ToArray())
                if (!IsAncestor(p, target)) HidePopup(p);
            _popups.Add(popup);
            AddChild(popup);
            if (target != null)
            {
                var pt = target.LocalToRoot(new Vector2(0, target.height), this);
                popup.SetXY(pt.x, pt.y);
            }
            else
                popup.Center();
        }

        static bool IsAncestor(GObject a, GObject o)
        {
            for (; o != null; o = o.parent)
                if (o == a) return true;
            return false;
        }

        public void HidePopup() { foreach (var p in _popups.ToArray()) HidePopup(p); }

        public void HidePopup(GObject popup)
        {
            if (!_popups.Remove(popup)) return;
            if (popup.parent == this) RemoveChild(popup);
        }

        public override GObject RemoveChildAt(int index, bool dispose = false)
        {
            _popups.Remove(GetChildAt(index));
            return base.RemoveChildAt(index, dispose);
        }

        /// <summary>
        /// This is silent here; FairyGUI plays the clip, scaled by soundVolume.
        /// </summary>
        public void PlayOneShotSound(AudioClip clip, float volumeScale = 1) { }
    }
}
