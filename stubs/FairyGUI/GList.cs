// Stand-in for FairyGUI.GList (FairyGUI UI library): items are children made from defaultItem (or
// itemProvider's URL) through a pool; setting numItems renders every index synchronously. Virtual lists
// are fully materialised, so item and child indexes are the same. A click on an item (item.onClick)
// selects it and fires onClickItem with data = the item.
using System.Collections.Generic;

namespace FairyGUI
{
    public delegate void ListItemRenderer(int index, GObject item);
    public delegate string ListItemProvider(int index);

    public class GList : GComponent
    {
        public string defaultItem;
        public ListItemRenderer itemRenderer;
        public ListItemProvider itemProvider;
        public bool scrollItemToViewOnClick = true;
        public int columnCount, columnGap, lineCount, lineGap;

        readonly Dictionary<string, Queue<GObject>> _pool = new Dictionary<string, Queue<GObject>>();
        readonly HashSet<GObject> _selection = new HashSet<GObject>();
        EventListener _onClickItem;

        public EventListener onClickItem { get { return _onClickItem ?? (_onClickItem = new EventListener(this)); } }

        public override GObject AddChildAt(GObject child, int index)
        {
            if (child.parent != this) child.onClick.AddInternal(OnItemClick);
            return base.AddChildAt(child, index);
        }

        public override GObject RemoveChildAt(int index, bool dispose = false)
        {
            var child = GetChildAt(index);
            child.onClick.RemoveInternal(OnItemClick);
            _selection.Remove(child);
            return base.RemoveChildAt(index, dispose);
        }

        public GObject GetFromPool(string url)
        {
            if (string.IsNullOrEmpty(url)) url = defaultItem;
            if (string.IsNullOrEmpty(url)) return null;
            string key = UIPackage.NormalizeURL(url) ?? url;
            Queue<GObject> q;
            if (_pool.TryGetValue(key, out q) && q.Count > 0) return q.Dequeue();
            var obj = UIPackage.CreateObjectFromURL(url);
            if (obj != null) obj.resourceURL = key;
            return obj;
        }

        public GObject AddItemFromPool() { return AddItemFromPool(null); }
        public GObject AddItemFromPool(string url)
        {
            var obj = GetFromPool(url);
            return obj != null ? AddChild(obj) : null;
        }

        void ReturnToPool(GObject obj)
        {
            if (obj.resourceURL == null) { obj.Dispose(); return; }
            Queue<GObject> q;
            if (!_pool.TryGetValue(obj.resourceURL, out q)) _pool[obj.resourceURL] = q = new Queue<GObject>();
            q.Enqueue(obj);
        }

        public void RemoveChildToPoolAt(int index) { ReturnToPool(RemoveChildAt(index)); }
        public void RemoveChildrenToPool() { while (numChildren > 0) RemoveChildToPoolAt(numChildren - 1); }

        public int numItems
        {
            get { return numChildren; }
            set
            {
                while (numChildren > value) RemoveChildToPoolAt(numChildren - 1);
                for (int i = 0; i < value; i++)
                {
                    string url = itemProvider != null ? itemProvider(i) ?? defaultItem : null;
                    if (i < numChildren)
                    {
                        string key = url != null ? UIPackage.NormalizeURL(url) ?? url : null;
                        if (key == null || GetChildAt(i).resourceURL == key) continue;
                        RemoveChildToPoolAt(i);
                    }
                    var obj = GetFromPool(url);
                    if (obj == null) return;
                    AddChildAt(obj, i);
                }
                RefreshVirtualList();
            }
        }

        public void RefreshVirtualList()
        {
            if (itemRenderer == null) return;
            for (int i = 0; i < numChildren; i++) itemRenderer(i, GetChildAt(i));
        }

        /// <summary>
        /// This is empty here, so every item stays a real child; FairyGUI makes the list virtual
        /// and creates only the items in view.
        /// </summary>
        public void SetVirtual() { }
        // a looping list (a carousel) keeps the index ScrollToView brought to its first place in view; it shows three items side
        // by side (one unit wide where the layout gives no size), laid from that first one on, the pane's position at the first
        bool _loop;
        int _firstInView;

        internal bool Loop(int first, bool notify)
        {
            if (!_loop || numChildren == 0) return false;
            _firstInView = (first % numChildren + numChildren) % numChildren;
            for (int i = 0; i < numChildren; i++)
            {
                GObject c = GetChildAt(i);
                if (c.width == 0) c.width = 1;
                c.x = (_firstInView + (i - _firstInView + numChildren) % numChildren) * c.width;
            }
            if (width == 0) width = 3 * GetChildAt(0).width;
            scrollPane.SetPos(_firstInView * GetChildAt(0).width, scrollPane.posY, notify);
            return true;
        }
        public void SetVirtualAndLoop() { _loop = true; }
        public int ChildIndexToItemIndex(int index) { return index; }
        public int ItemIndexToChildIndex(int index) { return index; }
        public int GetFirstChildInView() { return _loop ? _firstInView : 0; }
        /// <summary>
        /// This is always true here; FairyGUI checks the child against the scroll pane's view.
        /// </summary>
        public bool IsChildInView(GObject obj) { return true; }
        public GObject GetVisibleChild(string name)
        {
            foreach (var c in _children)
                if (c.visible && c.name == name) return c;
            return null;
        }

        /// <summary>
        /// This sums single-column heights plus lineGap, and ignores columns and layout, which
        /// FairyGUI's version follows.
        /// </summary>
        public void ResizeToFit(int itemCount)
        {
            float h = 0;
            for (int i = 0; i < itemCount && i < numChildren; i++)
                h += GetChildAt(i).height + (i > 0 ? lineGap : 0);
            height = h;
        }

        /// <summary>
        /// Outside a looping list nothing scrolls here, and ani and setFirst are ignored; FairyGUI
        /// moves the scroll pane to bring the item into view.
        /// </summary>
        public void ScrollToView(int index, bool ani = false, bool setFirst = false) { if (_loop && !Loop(index, false)) _firstInView = index; }

        public int selectedIndex
        {
            get
            {
                for (int i = 0; i < numChildren; i++)
                    if (IsSelected(GetChildAt(i))) return i;
                return -1;
            }
            set
            {
                ClearSelection();
                if (value >= 0 && value < numChildren) SetSelected(GetChildAt(value), true);
            }
        }

        /// <summary>
        /// scrollItToView is ignored, and earlier selections stay here; FairyGUI clears them first
        /// in single-selection mode and can scroll the item into view.
        /// </summary>
        public void AddSelection(int index, bool scrollItToView)
        {
            if (index >= 0 && index < numChildren) SetSelected(GetChildAt(index), true);
        }

        public void ClearSelection()
        {
            foreach (var o in GetChildren())
                if (IsSelected(o)) SetSelected(o, false);
        }

        bool IsSelected(GObject obj)
        {
            var b = obj as GButton;
            return b != null ? b.selected : _selection.Contains(obj);
        }

        void SetSelected(GObject obj, bool value)
        {
            if (value) _selection.Add(obj); else _selection.Remove(obj);
            var b = obj as GButton;
            if (b != null && b.selected != value) b.selected = value;
        }

        void OnItemClick(EventContext context)
        {
            var item = (GObject)context.sender;
            selectedIndex = GetChildIndex(item);
            var ctx = new EventContext { sender = this, data = item, inputEvent = context.inputEvent };
            onClickItem.Dispatch(ctx);
        }
    }
}
