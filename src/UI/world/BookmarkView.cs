/*
 * Runs a dialog that creates or edits a bookmark. BeforeData reads the mode from the "type" param:
 * "edit" loads an existing bookmark by id, and any other value takes kingdom, xy, title and type
 * from the params. SetData shows the location, title and type tab, and tab changes update the
 * stored type index. Confirm sends EDIT_BOOKMARK with the id, or CREATE_BOOKMARK with the kingdom
 * and xy. Before creating, it asks first when a bookmark already exists at the same place.
 */
using UI;
using FairyGUI;
using nornera.proto;
using static nornera.proto.CreateBookmarkReq;

namespace UI.world
{
    public class BookmarkView: BaseView<UIBookmark>
    {
        /// <summary>
        /// "edit" selects the edit path; any other value means create.
        /// </summary>
        private string _type;
        private int _bookmarkId;
        private string _kingdom;
        private int _xy;
        private string _title;
        /// <summary>
        /// Controller index 0 to 2, turned into the enum by GetBookmarkTypeEnum.
        /// </summary>
        private int _bookmarkType;
        public BookmarkView ()
        {
        }

        protected override UIBookmark InitUI()
        {
            return UIBookmark.CreateInstance ();
        }

        protected override void Handle()
        {
            UI.typeControl.onChanged.Add(() =>
            {
                _bookmarkType = UI.typeControl.selectedIndex;
            });
            UI.confirmButton.onClick.Set(() =>  
            {
                // The title is trimmed, so "  Home " is sent as "Home".
                var _params = new Params{ { "title" ,UI.titleInput.text.Trim()},{ "type",GetBookmarkTypeEnum()}};
                if (_type.Equals("edit"))
                {
                    _params["bookmarkId"] = _bookmarkId;
                    SendCommand(CommandType.EDIT_BOOKMARK,_params);
                }
                else
                {
                    _params["kingdom"] = _kingdom;
                    _params["xy"] = _xy;
                    //先判断存不存在，给提示
                    var isExist = false;
                    // A duplicate means the same kingdom and the same xy; the title and type are
                    // not compared.
                    foreach (var myBookmark in data.Data.Inst.Bookmarks)
                    {
                        if (myBookmark.kingdom.Equals(_kingdom) && myBookmark.xy.Equals(_xy))
                        {
                            isExist = true;
                            break;
                        }
                    }
                    if (isExist)
                    {
                        // The create command goes out from the confirm callback only, after the
                        // player accepts.
                        Confirm(MessageKey.Bookmark_same, () => {
                            SendCommand(CommandType.CREATE_BOOKMARK, _params);
                        });
                    }
                    else
                    {
                        SendCommand(CommandType.CREATE_BOOKMARK,_params);
                    }
                }
            });
        }

        protected override void BeforeData()
        {
            _type = ViewParam.GetString("type");
            if(_type.Equals("edit"))
            {
                _bookmarkId = ViewParam.GetInt("bookmarkId");
                var bookmark = data.Data.Inst.BookmarkById(_bookmarkId);
                _kingdom = bookmark.kingdom;
                _xy = bookmark.xy;
                _title = bookmark.title;
                // The enum is stored as an int so it can drive the tab controller's index.
                _bookmarkType = (int)bookmark.type;
            }
            else
            {
                _kingdom = ViewParam.GetString("kingdom");
                _xy = ViewParam.GetInt("xy");
                _title = ViewParam.GetString("title");
                _bookmarkType = ViewParam.GetInt("bookmarkType");
            }
        }

        protected override void SetData()
        {
            UIUitls.Set(UI.locationLabel,GameUtils.xy2StringKingdom(_kingdom,_xy));
            UI.titleInput.text = _title;
            UI.typeControl.SetSelectedIndex(_bookmarkType);
        }


        /// <summary>
        /// Maps index 0, 1 and 2 to mark, friends and enemies; any other index falls back to
        /// TYPE_MARK.
        /// </summary>
        private BookmarkType GetBookmarkTypeEnum()
        {
            switch (_bookmarkType)
            {
                case 0:
                    return BookmarkType.TYPE_MARK;
                case 1:
                    return BookmarkType.TYPE_FRIENDS;
                case 2:
                    return BookmarkType.TYPE_ENEMIES;
                default:
                    return BookmarkType.TYPE_MARK;
            }
        }
    }
}
