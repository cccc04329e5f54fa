/*
 * Shows the union technology screen as a four-item list: item 0 is the recommended group and items
 * 1 to 3 are groups by index, next to the union coin balance. BeforeData sets up the list and
 * caches how many technologies are recommended. SetData rebuilds the whole list only when that
 * count has changed; otherwise it asks each existing group to refresh in place. Time ticks are
 * passed to each group.
 */
using System;
using FairyGUI;
using config;

namespace UI.union
{
    public class UnionTechnologyView : BaseView<UIUnionTechnology>
    {
        /// <summary>
        /// Recommended technology count from the last check; _needClearAndReFresh compares it with
        /// the current count and updates it.
        /// </summary>
        int _recommendCount;

        protected override UIUnionTechnology InitUI()
        {
            return UIUnionTechnology.CreateInstance();
        }

        protected override void Handle()
        {
            UI.detailButton.onClick.Add(delegate (EventContext context) {
                GButton go = (GButton)context.sender;
                Popup(PopupKey.UnionTechnology_tips, go);
            });
        }

        protected override void BeforeData()
        {
            // Tapping an item does nothing, and with scrollItemToViewOnClick off a tap also does
            // not scroll the list.
            UIUitls.SetList(UI.techGroupList, RenderTechnologyListItem, delegate(EventContext context) {

            });

            UI.techGroupList.scrollItemToViewOnClick = false;
			UI.techGroupList.numItems = 4;
            (UI.unionCoinIcon as UIResourceIcon).InitWithRid(config.Config.Inst.ResourceIds.UnionCoinsId);

            _recommendCount = UnionCommon.Inst.GetRecommendUnionTechnologys().Count;
        }

        protected override void SetData()
        {
            UIUitls.Set(UI.unionCoinsLabel, data.Data.Inst.UserResource.unionCoins);

            if (_needClearAndReFresh())
            {
                // Setting numItems makes the list call RenderTechnologyListItem again for each
                // item, so a recommended group that grew or shrank is rebuilt.
                UI.techGroupList.numItems = 4;
            }
            else
            {
                GObject[] objs = UI.techGroupList.GetChildren();
                foreach (GObject go in objs)
                {
                    UITechnologyGroup item = (UITechnologyGroup)go;
                    item.RefreshTech();
                }
            }
        }

        bool _needClearAndReFresh()
        {
            // Has the side effect of storing the new count, so a second call returns false until
            // the count changes again.
            if (_recommendCount != UnionCommon.Inst.GetRecommendUnionTechnologys().Count)
            {
                _recommendCount = UnionCommon.Inst.GetRecommendUnionTechnologys().Count;
                return true;
            }

            return false;
        }

        void RenderTechnologyListItem(int index, GObject obj)
        {
            UITechnologyGroup item = (UITechnologyGroup)obj;
            // Index 0 holds the recommended technologies; any other index is passed on as the
            // group number.
            if (index == 0)
            {
                item.InitWithRecommend();
            }
            else
            {
                item.InitWithGroup(index);
            }
            item.EnsureBoundsCorrect();
        }

        public override void TimeProgress()
        {
            GObject[] objs = UI.techGroupList.GetChildren();
            foreach (GObject go in objs)
            {
                UITechnologyGroup item = (UITechnologyGroup)go;
                if(item != null) item.TimeProgress();
            }
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[]{
                DataType.UNION_TECHNOLOGYS
            };
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }
    }
}
