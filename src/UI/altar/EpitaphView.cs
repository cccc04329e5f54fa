/*
 * Shows the kill history on two tabs: players this user killed and players who killed this user.
 * Both tabs share one virtual list, and switching tabs swaps the list's renderer and item count.
 * SetData sorts both logs newest first and opens on the kill tab. Rows alternate a highlight page
 * by index.
 */
using System.Collections.Generic;
using nornera.proto;

namespace UI.altar
{
    class EpitaphView : BaseView<UIEpitaph>
    {
        private List<RoleKillLog> killList;
        private List<RoleKilledByLog> killedByList;

        #region setData

        protected override UIEpitaph InitUI()
        {
            return UIEpitaph.CreateInstance();
        }

        protected override void Handle()
        {
            UI.killButton.onClick.Set(() =>
            {
                SetTypeTabStyle();
                SetKillInfo();
            });
            UI.killedByButton.onClick.Set(() =>
            {
                SetTypeTabStyle();
                setKilledByInfo();
            });
        }

        private void SetTypeTabStyle()
        {
            // The selected tab title uses size 24 and the other uses 22.
            UI.killButton.titleFontSize = UI.killButton.selected ? 24 : 22;
            UI.killedByButton.titleFontSize = UI.killedByButton.selected ? 24 : 22;
        }

        private void SetKillInfo()
        {
            if (killList != null)
            {
                // Setting the renderer before numItems means the redraw uses the matching log; a
                // null log leaves the list unchanged.
                UI.list.itemRenderer = RenderListKillItem;
                UI.list.numItems = killList.Count;
                UI.emptyTip.visible = killList.Count == 0;
            }
        }

        private void setKilledByInfo()
        {
            if (killedByList != null)
            {
                UI.list.itemRenderer = RenderListKilledByItem;
                UI.list.numItems = killedByList.Count;
                UI.emptyTip.visible = killedByList.Count == 0;
            }
        }

        private void InitViewData()
        {
            killList = data.Data.Inst.RoleKillLogs;
            // Sorts in place with the newest killedTime first, since y minus x orders descending.
            killList.Sort((x, y) => y.killedTime - x.killedTime);
            killedByList = data.Data.Inst.RoleKilledByLogs;
            killedByList.Sort((x, y) => y.killedTime - x.killedTime);
            // A virtual list recycles row objects, so each renderer sets killState on both
            // branches.
            UI.list.SetVirtual();
            // The view opens on the kill tab.
            SetKillInfo();
        }


        private void RenderListKillItem(int index, FairyGUI.GObject obj)
        {
            UIKillDetail detail = obj as UIKillDetail;
            // Even rows get the highlight page and odd rows "none", which gives alternating rows.
            if (index % 2 == 0)
            {
                detail.killState.SetSelectedPage("kill");
            }
            else
            {
                detail.killState.SetSelectedPage("none");
            }
            detail.InitData(killList[index]);
        }

        private void RenderListKilledByItem(int index, FairyGUI.GObject obj)
        {
            UIKillDetail detail = obj as UIKillDetail;
            if (index % 2 == 0)
            {
                detail.killState.SetSelectedPage("killed");
            }
            else
            {
                detail.killState.SetSelectedPage("none");
            }

            detail.InitData(killedByList[index]);
        }

        protected override void SetData()
        {
            InitViewData();
        }

        protected override DataType[] DataInterests()
        {
            return new[] { DataType.ROLE_KILLED_BY_LOGS, DataType.ROLE_KILL_LOGS };
        }

        /// <summary>
        /// The view uses the diamond background option.
        /// </summary>
        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }


        #endregion
    }
}
