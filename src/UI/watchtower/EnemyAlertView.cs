/*
 * Lists the current alerts, newest troop id first. BeforeData reads the highest watchtower level,
 * shows the filter button only from the configured open level, decides whether rows show time and
 * wires row clicks to open AlertDetailView with the alert and level. Each ALERT_CHANGE
 * notification reruns SetData to rebuild the list, and TimeProgress forwards every tick to each
 * row.
 */
using UI;
using FairyGUI;
using System.Collections.Generic;


using data;
using nornera.proto;

namespace UI.watchtower
{
    public class EnemyAlertView : BaseView<UIEnemyAlert>
    {
        /// <summary>
        /// Same value as the troop-time threshold used by the detail view.
        /// </summary>
        public const int SHOW_TIME_LEVEL = 7;//用于标志是否显示咋详情里面显示剩余时间
        private List<AlertInfo> alertInfos;
        private bool showTime;

        public EnemyAlertView()
        {
        }

        protected override UIEnemyAlert InitUI()
        {
            return UIEnemyAlert.CreateInstance();
        }

        public void AlertChange(Params _params)
        {
            SetData();
        }

        public override void Dispose()
        {
            GameNotification.Inst.RemoveObserver(AlertChange);
            base.Dispose();
        }

        protected override void Handle()
        {
            RegisterOpenWindow<AlertFilterView>(UI.filterButton);
        }

        protected override void BeforeData()
        {
			base.BeforeData ();
            UI.backImg.icon = UIUitls.LoadJpg("img_enemyAlert");
            showTime = false;
            // Removed again in Dispose, so the list stops refreshing once the view is gone.
            GameNotification.Inst.AddObserver(NotificationType.ALERT_CHANGE, AlertChange);
            var watchTowerLevel = BuildingCommon.Inst.GetBuildingMaxLevel(config.Config.Inst.BuildingIds.WatchTowerId);
            UI.filterButton.visible = watchTowerLevel >= config.Config.Inst.Constants.AlertFilterOpenLevel;
            showTime = watchTowerLevel >= SHOW_TIME_LEVEL;
            UIUitls.SetList (UI.alertList, RenderAlertListItem, (context) => {
                var alert = context.data as UIAlertItem;
                // Conflict alerts have no detail page, so clicks on them are ignored.
                if(alert.dataAlert.alertType != AlertType.CONFLICT) {
                    var param = new Params  {
                        {"alertInfo", alert.dataAlert},
                        {"level", watchTowerLevel}
                    };
                    UIManager.OpenFull<AlertDetailView>(param);    
                }
                
            },false);
        }

        protected override void SetData()
        {
            alertInfos = UICommon.Inst.GetAlertInfos();
            alertInfos.Sort((x, y) =>
            {
                // Sorts by troop id in descending order; ids 12, 30, 7 become 30, 12, 7.
                return  y.troopId - x.troopId;
            });
            var length = alertInfos.Count;
            UI.alertList.numItems = length;
            // The empty placeholder shows only when there are no alerts.
            UI.emptyCom.visible = length == 0;
        }

        void RenderAlertListItem (int index, GObject obj)
        {
            var item = obj as UIAlertItem;
            item.InitWithAlert(alertInfos[index], showTime);
        }

        public override void TimeProgress ()
        {
            // Every child of the list is treated as an alert row and ticked so its own countdown
            // updates.
            var items = UI.alertList.GetChildren();
            foreach (var it in items)
            {
                var alertItem = it as UIAlertItem;
                alertItem.TimeProgress();
            }
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }
    }
}
