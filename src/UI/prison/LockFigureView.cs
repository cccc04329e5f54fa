/*
 * Lets the player pick a locked figure for a prisoner and send LOCK_PRISONER_FIGURE with the
 * chosen figure id. List items come from the keys of LockedUserFigureHash in index order. Clicking
 * an item stores its fid in _selectFid and sets the use button's label to 0 for the prisoner's
 * current figure or 1 for any other. SetData fills the list and then fires the click handler of
 * the item that matches the figure passed in, so it starts out selected. Goods changes refresh the
 * owned-count label, and prisoner changes close the view once the prisoner is gone.
 */
using FairyGUI;
using System.Linq;

namespace UI.prison
{
    public class LockFigureView : BaseView<UILockFigure>
    {
        private int _prisonerUid;
        /// <summary>
        /// Null until an item is clicked; the use button shows a tip while it is empty.
        /// </summary>
        private string _selectFid;
        /// <summary>
        /// The figure the prisoner had when the view opened, taken from the "lockedFigure"
        /// parameter.
        /// </summary>
        private string _initFid;
        /// <summary>
        /// Last owned count that was shown; it starts at 0, so the first GoodsOwn call always
        /// writes the label.
        /// </summary>
        private int originGoodsCount;

        protected override UILockFigure InitUI()
        {
            return UILockFigure.CreateInstance();
        }

        protected override void Handle()
        {
            UI.useButton.onClick.Set(()=> {
                // Nothing chosen shows a tip. The current figure chosen closes the view without a
                // command, because nothing would change. Any other figure sends the lock command.
                if (string.IsNullOrEmpty(_selectFid))
                {
                    Tips(MessageKey.LockFigure_choose, GameTips.TIPSICON.ALERT);
                } else if (_selectFid.Equals(_initFid))
                {
                    UIManager.CloseCurrent();
                }
                else
                {
                    Params commandParams = new Params();
                    commandParams.Add("prisonerUid", _prisonerUid);
                    commandParams.Add("fid", _selectFid);
                    SendCommand(CommandType.LOCK_PRISONER_FIGURE, commandParams);
                }
            });
        }

        protected override void BeforeData()
        {
            _prisonerUid = ViewParam.GetInt("prisonerUid");
            _initFid = ViewParam.GetString("lockedFigure");

            UIUitls.SetList(UI.figureList, RenderFigureListItem, (context) =>
            {
                GButton btn = (GButton)context.data;
                _selectFid = ((UIPlayerIcon)btn.GetChild("icon")).LockFid;
                GTextField label = (GTextField)UI.useButton.GetChild("label");
                // The label shows 0 for the already-locked figure and 1 for any other figure,
                // updated on each pick.
                if (_selectFid.Equals(_initFid))
                {
                    UIUitls.Set(label, 0);
                } else
                {
                    UIUitls.Set(label, 1);
                }
            }, false);
        }

        protected override void SetData()
        {
            string goodsId = config.Config.Inst.GoodsIds.LockPrisonerFigureGoodsId;
            (UI.goodsIcon as UIThingIcon).InitWithTid(goodsId);
            ((UIThingIcon)UI.useButton.GetChild("icon")).InitWithTid(goodsId);
            GoodsOwn();
            GTextField label = (GTextField)UI.useButton.GetChild("label");
            UIUitls.Set(label, 0);

            // Setting numItems makes the list call RenderFigureListItem once for each index from 0
            // to count-1.
            var count = config.Config.Inst.LockedUserFigureHash.Keys().Count;
            UI.figureList.numItems = count;

            
            // Preselection runs only when items exist and an initial figure was given.
            // onClick.Call runs the same handler a tap would, setting _selectFid and the label,
            // and the loop stops at the first match.
            if (count>0 && !string.IsNullOrEmpty(_initFid))
            {
                foreach (GObject child in UI.figureList.GetChildren())
                {
                    GButton btn = (GButton)child;
                    string fid = ((UIPlayerIcon)btn.GetChild("icon")).LockFid;
                    if (fid.Equals(_initFid))
                    {
                        btn.onClick.Call();//选中
                        break;
                    }
                }
            }
        }

        private void RenderFigureListItem(int index, GObject obj)
        {
            GButton btn = (GButton)obj;
            // Builds a fresh list of the keys for every item and picks the entry at this index.
            string fid = config.Config.Inst.LockedUserFigureHash.Keys().ToList()[index];
            ((UIPlayerIcon)btn.GetChild("icon")).InitWithLockFigure(fid);
        }

        private void GoodsOwn()
        {
            string thingId = config.Config.Inst.GoodsIds.LockPrisonerFigureGoodsId;
            // The label is only rewritten when the owned count is at least the last value shown.
            // For example, if 5 is shown, a count of 6 updates the label to 6, but a count of 3
            // leaves 5 on screen.
            if (UICommon.Inst.GetGoodsOwnCount(thingId) >= originGoodsCount)
            {
                originGoodsCount = UICommon.Inst.GetGoodsOwnCount(thingId);
                UIUitls.Set(UI.ownLabel, LocaleText(LocaleKey.Common_have, new object[] { GameUtils.FormatNumber(originGoodsCount) }));
            }
        }

        private void CheckPrisoner()
        {
            // A prisoner that has vanished from the data store closes this window.
            var prisoner = data.Data.Inst.PrisonerByUid(_prisonerUid);
            if (prisoner == null)
            {
                UIManager.CloseCurrent();                
            }
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.GOODSS,DataType.PRISONERS };
        }

        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.GOODSS:
                    // Both updates go through RegisterDataHandler instead of being called
                    // directly.
                    RegisterDataHandler(GoodsOwn);
                    break;
                case DataType.PRISONERS:
                    RegisterDataHandler(CheckPrisoner);
                    break;
                default:
                    break;
            }

        }
    }
}
