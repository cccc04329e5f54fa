// ******************************************
// 描述: 世界模块控制类
// ******************************************

namespace controller
{
    using System;
    using manager;
    using nornera.proto;
    using data;
    using UnityEngine;
    using nornera;

    public class WorldController : BaseController
    {

        #region 网络命令

        /// <summary>
        /// 设置书签(ID_CREATE_BOOKMARK) 
        /// </summary>
        public void CreateBookmarkFunc(Params _params)
        {
            // The checks run in order (bookmark count, name validity, title length), and the first
            // failing check shows its message and returns without sending.
            string kingdom = _params.GetString("kingdom");
            int xy = _params.GetInt("xy");
            string title = _params.GetString("title");
            // The cast assumes "type" holds a boxed BookmarkType; any other
            // object throws.
            BookmarkType type = (BookmarkType)_params.GetObject("type");

            // Creation is refused with a tip once the stored bookmark count is greater than
            // MaxBookmarkNumber.
            if (Data.Inst.Bookmarks.Count > config.Config.Inst.Constants.MaxBookmarkNumber)
            {
                Tips(MessageKey.Bookmark_maxCount, GameTips.TIPSICON.ALERT);
                return;

            } 

            // GameUtils.IsValidName must accept the title before its length is checked.
            if (!GameUtils.IsValidName(title))
            {
                ReportNetError(RetCode.NAME_INVALID);
                return;
            }
            if (title.Length > config.Config.Inst.Constants.MaxBookmarkTitleLength)
            {
                // The tip is given the maximum title length as its argument.
                Tips(MessageKey.ChangeName_maxTip, GameTips.TIPSICON.ALERT, config.Config.Inst.Constants.MaxBookmarkTitleLength);
                return;
            }

            CreateBookmarkReq req = new CreateBookmarkReq()
            {
                kingdom = kingdom,
                xy = xy,
                title = title,
                type = type
            };

            // 1向服务器发送请求协议
            HandleProcess(MsgId.ID_CREATE_BOOKMARK, ProtoUtils.ToArray(req), delegate(byte[] pbByteArray)
                {
                    // 2接收到返回协议之后的处理
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        // On success the current window is closed.
                        CloseCurrent();
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
        }

        /// <summary>
        /// 编辑书签(ID_EDIT_BOOKMARK)
        /// </summary>
        public void EditBookmarkFunc(Params _params)
        {
            // Reads the same "type" object as creation, so it needs the same boxed BookmarkType.
            int bookmarkId = _params.GetInt("bookmarkId");
            string title = _params.GetString("title");
            BookmarkType type = (BookmarkType)_params.GetObject("type");

            // Title checks run before the id check, so a bad title is reported even when
            // bookmarkId is not positive.
            if (!GameUtils.IsValidName(title))
            {
                ReportNetError(RetCode.NAME_INVALID);
                return;
            }

            if (title.Length > config.Config.Inst.Constants.MaxBookmarkTitleLength)
            {
                Tips(MessageKey.ChangeName_maxTip, GameTips.TIPSICON.ALERT, config.Config.Inst.Constants.MaxBookmarkTitleLength);
                return;
            }

            // A non-positive id returns silently after the title checks pass.
            if (bookmarkId > 0)
            {
                EditBookmarkReq req = new EditBookmarkReq()
                {
                    bookmarkId = bookmarkId,
                    title = title,
                    type = type
                };

                // 1向服务器发送请求协议
                HandleProcess(MsgId.ID_EDIT_BOOKMARK, ProtoUtils.ToArray(req), delegate(byte[] pbByteArray)
                {
                    // 2接收到返回协议之后的处理
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        // On success the current window is closed.
                        CloseCurrent();
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
        }

        /// <summary>
        /// 删除书签(ID_DELETE_BOOKMARK)
        /// </summary>
        public void DeleteBookmarkFunc(Params _params)
        {
            int bookmarkId = _params.GetInt("bookmarkId");

            // Only positive ids are sent; others return silently.
            if (bookmarkId > 0)
            {
                DeleteBookmarkReq req = new DeleteBookmarkReq()
                {
                   bookmarkId = bookmarkId
                };

                // 1向服务器发送请求协议
                HandleProcess(MsgId.ID_DELETE_BOOKMARK, ProtoUtils.ToArray(req), delegate(byte[] pbByteArray)
                {
                    // 2接收到返回协议之后的处理
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
        }

        /// <summary>
        /// 移除矿脉点，防止被占领，即矿脉变更为空白区
        /// </summary>
        public void RemoveMineFunc(Params _params)
        {
            // Removes a mine point; a non-positive mineId does nothing.
            int _mineId = _params.GetInt("mineId");
            if (_mineId > 0)
            {
                // There are two ways to pay: with diamonds, when the caller supplies needDiamond
                // and sets buyAndUse, or with at least one owned shovel item.
                bool _buyAndUse = _params.GetBool("buyAndUse");
                if (_buyAndUse)
                {
                    int diamond = _params.GetInt("needDiamond");
                    // needDiamond is compared with the user's current diamonds; a shortage stops
                    // here.
                    if (diamond > Data.Inst.User.diamond)
                    {
                        ReportNetError(RetCode.DIAMOND_SHORTAGE);
                        return;
                    }
                }
                else
                {
                    int myCount = UI.UICommon.Inst.GetGoodsOwnCount(config.Config.Inst.GoodsIds.UnionShovelId);
                    // Without a shovel, a goods shortage is reported and nothing is sent.
                    if (myCount < 1)
                    {
                        ReportNetError(RetCode.GOODS_SHORTAGE);
                        return;
                    }
                }

                // The closure captures _mineId and _buyAndUse, so a send delayed behind the dialog
                // uses the checked values.
                Action sendAciton = delegate {
                    RemoveMineReq req = new RemoveMineReq()
                    {
                        mineId = _mineId,
                        buyAndUse = _buyAndUse
                    };

                    // 1向服务器发送请求协议
                    HandleProcess(MsgId.ID_REMOVE_MINE, ProtoUtils.ToArray(req), delegate(byte[] pbByteArray)
                    {
                        // 2接收到返回协议之后的处理
                        CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                        if (resp.code == RetCode.SUCCESS)
                        {
                            // Success is announced through UIManager with the message id, for
                            // whatever listens for that id.
                            UIManager.ReportNetSuccess(MsgId.ID_REMOVE_MINE);
                        }
                        else
                        {
                            ReportNetError(resp.code);
                        }
                    });
                };

                if (_buyAndUse)
                {
                    // The dialog reads needDiamond again under the same key, so the cost shown
                    // matches the one checked above.
                    UI.UICommon.Inst.CheckCostConfirm(UI.CostConfirmType.BUY, _params.GetInt("needDiamond"), sendAciton);
                }
                else
                {
                    // With the shovel path the request is sent immediately.
                    sendAciton();
                }
            }

        }

        #endregion
    }
}
