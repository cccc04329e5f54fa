/*
 * Notification settings list, built once in BeforeData, with one row per notification type.
 * GetNoticeDataList groups all notification settings under their type and returns the types
 * through cidList, so index i of cidList pairs with index i of noticeDataList. SetData does
 * nothing, so the list is not rebuilt when the view is refreshed.
 */
using System.Collections.Generic;
using config;

namespace UI.set
{
    /// 消息通知设置
    public class NotificationsInfoView : BaseView<UINotificationsInfo>
    {
        List<config.NotificationType> cidList;
        List<List<NotificationSettings>> noticeDataList;

        public NotificationsInfoView()
        { }

        protected override UINotificationsInfo InitUI()
        {
            return UINotificationsInfo.CreateInstance();
        }

        protected override void BeforeData()
        {
            cidList = new List<config.NotificationType>();
            noticeDataList = GetNoticeDataList(out cidList);
            // Clicking a row does not scroll the list to that row.
            UI.noticeList.scrollItemToViewOnClick = false;
            InitListData();
        }
        protected override void SetData()
        { }

        private void InitListData()
        {
            UI.noticeList.itemRenderer = (int index, FairyGUI.GObject obj) =>
            {
                var item = obj as UINotificationItem;
                item.InitData(cidList[index], noticeDataList[index]);
            };
            UI.noticeList.numItems = cidList.Count;
        }

        private List<List<NotificationSettings>> GetNoticeDataList(out List<config.NotificationType> cidList)
        {
            var dataList = new List<List<NotificationSettings>>();
            var nId = new List<config.NotificationType>();
            nId.AddRange(Config.Inst.NotificationTypeHash.Dict.Values);
            // Types are sorted by descending OrderNum, so higher values come first.
            nId.Sort((x, y) => { return y.OrderNum - x.OrderNum; });
            var notificationList = new List<NotificationSettings>();
            notificationList.AddRange(Config.Inst.NotificationSettingsHash.Values());
            // Settings are sorted the same way, so each type's group keeps descending OrderNum
            // order.
            notificationList.Sort((x, y) => { return y.OrderNum - x.OrderNum; });
            foreach (var itemId in nId)
            {
                var newN = new List<NotificationSettings>();
                foreach (var item in notificationList)
                {
                    // A type with no matching settings still gets a row with an empty group.
                    if (itemId.Id == item.Type)
                    {
                        newN.Add(item);
                    }
                }
                dataList.Add(newN);
            }
            cidList = nId;
            return dataList;
        }
    }
}
