/*
 * Runs the castle appearance screen: a list with one UIAppearanceItem per configured appearance,
 * plus buy, change and default buttons. Clicking a list item stores its appearance key and id and
 * shows its price on the buy button. The buttons send BUY_CASTLE_APPEARANCE with the key,
 * CASTLE_APPEARANCE with the id, or CASTLE_APPEARANCE with 0. On data load the list is sized from
 * config, and the item matching the city's current appearance, or else the first item, is clicked
 * in code so a selection exists whenever the list has items.
 */
using System.Linq;
using FairyGUI;
using nornera.proto;

namespace UI.castle
{
    /// <summary>
    /// 外观界面
    /// </summary>
    public class AppearanceView : BaseView<UIAppearance>
    {
        /// <summary>
        /// Config key of the selected item, sent with the buy command.
        /// </summary>
        private string _chooseAppearance;
        /// <summary>
        /// Owned-record id of the selected item; 0 when that item never had an owned record.
        /// </summary>
        private int _chooseApearanceId;

        protected override UIAppearance InitUI()
        {
            return UIAppearance.CreateInstance();
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        protected override void Handle()
        {
            UI.buyButton.onClick.Add(() =>
            {
                Params p = new Params();
                p.Add("appearance", this._chooseAppearance);
                SendCommand(CommandType.BUY_CASTLE_APPEARANCE, p);
            });
            UI.changeButton.onClick.Add(() =>
            {
                // Id 0 means no owned appearance is selected, so the change is refused with a tip;
                // the default button sends 0 on purpose.
                if (this._chooseApearanceId == 0)
                {
                    Tips(MessageKey.Appearance_choose, GameTips.TIPSICON.ALERT);
                    return;
                }
                Params p = new Params();
                p.Add("appearanceId", this._chooseApearanceId);
                SendCommand(CommandType.CASTLE_APPEARANCE, p);
            });
            UI.defaultButton.onClick.Add(() =>
            {
                Params p = new Params();
                p.Add("appearanceId", 0);
                SendCommand(CommandType.CASTLE_APPEARANCE, p);
            });
        }

        protected override void BeforeData()
        {
            UIUitls.SetList(UI.appearanceList, RenderAppearanceListItem, context =>
            {
                UIAppearanceItem item = (UIAppearanceItem)context.data;
                _chooseAppearance = item.Appearance;
                _chooseApearanceId = item.AppearanceId;
                // Shows the selected item's price on the buy button's "label" child.
                UIUitls.Set(UI.buyButton.GetChild("label").asTextField, item.Price);
            });
        }

        protected override void SetData()
        {
            this.SetCity();
            this.SetCityAppearances();
        }

        private void SetCity()
        {
            UI.cityAppearanceIcon.icon = string.Empty;
        }

        private void SetCityAppearances()
        {
            int num = config.Config.Inst.AppearanceHash.Keys().Count;
            // Setting numItems renders the items through RenderAppearanceListItem before the
            // current one is looked for.
            this.UI.appearanceList.numItems = num;
            UIAppearanceItem item = this.FindCurrentAppearance();
            if (item != null)
            {
                // Call runs the list's click handler as a real click would, updating the selection
                // fields and price.
                item.onClick.Call();
            }
            else if(num > 0)
            {
                this.UI.appearanceList.GetChildAt(0).onClick.Call();
            }
        }

        /// <summary>
        /// 设置建筑外观列表项
        /// </summary>
        /// <param name="index">列表项箱数</param>
        /// <param name="obj">列表项</param>
        private void RenderAppearanceListItem(int index, GObject obj)
        {
            UIAppearanceItem item = (UIAppearanceItem)obj;
            // The item index maps to the position in config key order, the same source used for
            // the item count.
            string appearance = config.Config.Inst.AppearanceHash.Keys().ToList()[index];
            item.InitWithAppearance(appearance);
        }

        private UIAppearanceItem FindCurrentAppearance()
        {
            foreach (var item in this.UI.appearanceList.GetChildren())
            {
                UIAppearanceItem appearanceItem = (UIAppearanceItem)item;
                // Matches an item's config key against the city's current castleAppearance.
                if (appearanceItem.Appearance == data.Data.Inst.City.castleAppearance)
                {
                    return appearanceItem;
                }
            }
            return null;
        }
        #region 事件处理
        protected override DataType[] DataInterests()
        {
            return new DataType[] {DataType.CITY, DataType.CITY_APPEARANCES};
        }

        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.CITY_APPEARANCES:
                    // Appearance changes refresh only the list; city changes rerun the full
                    // SetData.
                    RegisterDataHandler(this.SetCityAppearances);
                    break;
                default:
                    RegisterDataHandler(this.SetData);
                    break;
            }
        }
        #endregion
    }
}
