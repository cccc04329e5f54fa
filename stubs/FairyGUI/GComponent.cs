// Stand-in for FairyGUI.GComponent (FairyGUI UI library): children, controllers and transitions, built
// from the package layout by ConstructFromResource, then bound by the generated ConstructFromXML overrides.
using System.Collections.Generic;
using FairyGUI.Utils;

namespace FairyGUI
{
    public class GComponent : GObject
    {
        internal readonly List<GObject> _children = new List<GObject>();
        internal readonly List<Controller> _controllers = new List<Controller>();
        internal readonly List<Transition> _transitions = new List<Transition>();
        ScrollPane _scrollPane;

        public bool fairyBatching;
        public ChildrenRenderOrder childrenRenderOrder;

        public int numChildren { get { return _children.Count; } }

        public GObject AddChild(GObject child) { return AddChildAt(child, _children.Count); }

        public virtual GObject AddChildAt(GObject child, int index)
        {
            if (child.parent == this)
            {
                SetChildIndex(child, index);
                return child;
            }
            child.RemoveFromParent();
            _children.Insert(index, child);
            child.parent = this;
            if (onStage) child.FireStageEvent(true);
            return child;
        }

        public GObject RemoveChild(GObject child, bool dispose = false)
        {
            int i = _children.IndexOf(child);
            if (i >= 0) RemoveChildAt(i, dispose);
            return child;
        }

        public virtual GObject RemoveChildAt(int index, bool dispose = false)
        {
            var child = _children[index];
            bool wasOnStage = onStage;
            _children.RemoveAt(index);
            child.parent = null;
            if (wasOnStage) child.FireStageEvent(false);
            if (dispose) child.Dispose();
            return child;
        }

        public GObject GetChild(string name)
        {
            foreach (var c in _children)
                if (c.name == name) return c;
            return null;
        }

        public GObject GetChildAt(int index) { return _children[index]; }
        public GObject[] GetChildren() { return _children.ToArray(); }
        public int GetChildIndex(GObject child) { return _children.IndexOf(child); }

        /// <summary>
        /// A child that is not in this component is ignored here, where FairyGUI throws; an index
        /// past the end is clamped in both.
        /// </summary>
        internal void SetChildIndex(GObject child, int index)
        {
            int old = _children.IndexOf(child);
            if (old < 0) return;
            _children.RemoveAt(old);
            if (index > _children.Count) index = _children.Count;
            _children.Insert(index < 0 ? 0 : index, child);
        }

        public List<Controller> Controllers { get { return _controllers; } }
        public Controller GetController(string name) { return _controllers.Find(c => c.name == name); }
        public Controller GetControllerAt(int index) { return _controllers[index]; }
        public Transition GetTransition(string name) { return _transitions.Find(t => t.name == name); }
        public Transition GetTransitionAt(int index) { return _transitions[index]; }

        /// <summary>
        /// This is created on first read here, so every component has one; FairyGUI gives null for
        /// a component that does not scroll.
        /// </summary>
        public ScrollPane scrollPane { get { return _scrollPane ?? (_scrollPane = new ScrollPane(this)); } }
        /// <summary>
        /// This is the plain width here, with no margins or scroll bar taken off as FairyGUI does.
        /// </summary>
        public float viewWidth { get { return width; } }

        /// <summary>
        /// Both methods do nothing here; FairyGUI recomputes bounds that are out of date and drops
        /// the relation to target.
        /// </summary>
        public void EnsureBoundsCorrect() { }
        public void RemoveRelation(GObject target, RelationType relationType) { }

        /// <summary>Builds children, controllers and transitions from the package item, then binds them
        /// through ConstructFromXML.</summary>
        public virtual void ConstructFromResource()
        {
            if (packageItem != null) UIPackage.BuildContent(this, packageItem);
            ConstructFromXML(new XML(string.Empty));
        }

        public virtual void ConstructFromXML(XML xml) { }

        public override void Dispose()
        {
            if (_disposed) return;
            foreach (var t in _transitions) t.Stop();
            base.Dispose();
            foreach (var c in _children.ToArray())
            {
                c.parent = null;
                c.Dispose();
            }
            _children.Clear();
        }
    }
}
