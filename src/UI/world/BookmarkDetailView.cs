/*
 * Lists the player's bookmarks filtered by tab. Tab 0 shows all of them, and tab n above 0 shows
 * bookmarks whose type value is n-1. OnTabChanged rebuilds the filtered copy, restyles the tabs,
 * sets the empty state and the list count and scrolls to the top. It runs on tab change, from
 * SetData and when bookmark data changes.
 */
using System.Collections.Generic;
using FairyGUI;
using data;
using nornera.proto;
using UI.components;

namespace UI.world
{
    public class BookmarkDetailView: BaseView<UIBookmarkDetail>
    {
        private GButton[] _typeTabs;
        private List<Bookmark> _tempBookmarkList;
        public BookmarkDetailView ()
        {
        }

        protected override UIBookmarkDetail InitUI()
        {
            return UIBookmarkDetail.CreateInstance ();
        }

        protected override void Handle()
        {
            UI.tabControl.onChanged.Add(OnTabChanged);
        }

        protected override void BeforeData()
        {
            // The four tab buttons are looked up by child name so their font size can follow
            // selection.
            _typeTabs = new GButton[]
            {
                UI.GetChild("n1").asButton,
                UI.GetChild("n2").asButton,
                UI.GetChild("n3").asButton,
                UI.GetChild("n4").asButton
            };
            _tempBookmarkList = new List<Bookmark>();
            // Row clicks get an empty handler, so the list itself does nothing on click.
            UIUitls.SetList(UI.bookmarkList, RenderBookmarkListItem, (EventContext context) => { }, false);
        }

        protected override void SetData()
        {
            OnTabChanged();
        }

        private void OnTabChanged ()
        {
            SetTypeTabStyle();
            // The filtered copy is rebuilt from scratch on each call, so rows always match the
            // current tab and data.
            _tempBookmarkList.Clear();
            var type = UI.tabControl.selectedIndex;
            if (type>0)
            {
                foreach (var info in Data.Inst.Bookmarks)
                {
                    var infoType = (int)info.type;
                    // Example: tab 2 keeps bookmarks whose type value is 1.
                    if (infoType == type-1)   
                    {
                        _tempBookmarkList.Add(info);
                    }
                }
            }
            else
            {
                foreach (var myBookmark in Data.Inst.Bookmarks)
                {
                    _tempBookmarkList.Add(myBookmark);
                }
            }
            var length = _tempBookmarkList.Count;
            // Empty-state page names are "true" or "false".
            UI.isEmpty.selectedPage = (length <= 0).ToString().ToLower();
            UI.bookmarkList.numItems = length;
            if (length >0)
            {
                // Returns to the first row whenever the filter or data changes.
                UI.bookmarkList.ScrollToView(0);
            }
        }

        private void SetTypeTabStyle()
        {
            for (var i = 0 ;i<_typeTabs.Length;i++)
            {
                var typeTab = _typeTabs[i];
                // The selected tab uses font size 24 and the others 22.
                typeTab.titleFontSize = typeTab.selected?24:22;
            }
        }

        private void RenderBookmarkListItem(int index,GObject obj)
        {
            var item = obj as UIBookmarkItem;
            var bookmark = _tempBookmarkList[index];
            // A null entry leaves the pooled row as it was.
            if (bookmark != null)
            {
                item.InitWithData(bookmark);
            }
        }

        protected override DataType[] DataInterests()
        {
            return new []{DataType.BOOKMARKS};
        }

        /// <summary>
        /// Bookmark changes rebuild through OnTabChanged, so the current tab is kept; any other
        /// data type reruns SetData.
        /// </summary>
        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.BOOKMARKS:
                {
                    RegisterDataHandler(OnTabChanged);
                    break;
                }
                default:
                {
                    RegisterDataHandler(SetData);
                    break;
                }
            }
        }
    }
}
