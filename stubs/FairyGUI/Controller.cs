// Stand-in for FairyGUI.Controller (FairyGUI UI library): a named list of pages with a selected page.
// The property setters fire onChanged when the value changes; SetSelectedIndex/SetSelectedPage do not.
// An unknown page name or index is appended, since the layouts know only part of the pages. The buttons
// related to the controller follow its page.
using System.Collections.Generic;

namespace FairyGUI
{
    public class Controller
    {
        public string name;
        internal readonly List<string> _pages = new List<string>();
        int _selectedIndex;
        int _previousIndex = -1;
        EventListener _onChanged;
        internal readonly List<GButton> _buttons = new List<GButton>();

        internal Controller(string name, IEnumerable<string> pages)
        {
            this.name = name;
            _pages.AddRange(pages);
            if (_pages.Count == 0) _pages.Add("0");
        }

        public EventListener onChanged { get { return _onChanged ?? (_onChanged = new EventListener(this)); } }

        public int selectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (value == _selectedIndex) return;
                SetSelectedIndex(value);
                if (_onChanged != null) _onChanged.Call();
            }
        }

        public string selectedPage
        {
            get { return _pages[_selectedIndex]; }
            set { selectedIndex = PageIndex(value); }
        }

        public string previousPage { get { return _previousIndex >= 0 ? _pages[_previousIndex] : null; } }

        public void SetSelectedIndex(int value)
        {
            if (value < 0) return;
            while (_pages.Count <= value) _pages.Add(_pages.Count.ToString());
            if (value == _selectedIndex) return;
            _previousIndex = _selectedIndex;
            _selectedIndex = value;
            foreach (var b in _buttons.ToArray()) b.HandleControllerChanged(this);
        }

        public void SetSelectedPage(string page) { SetSelectedIndex(PageIndex(page)); }

        public string GetPageName(int index) { return _pages[index]; }
        public bool HasPage(string page) { return _pages.Contains(page); }

        int PageIndex(string page)
        {
            int i = _pages.IndexOf(page);
            if (i < 0)
            {
                if (page == null) return _selectedIndex;
                _pages.Add(page);
                i = _pages.Count - 1;
            }
            return i;
        }
    }
}
