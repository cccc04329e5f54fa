/*
 * Confirms the purchase of extra building queues. From the remaining build time passed in as
 * needTime, it works out how many queues are needed, shows the diamond price and a description,
 * and on purchase sends the activation command with that number.
 */
using UnityEngine;

namespace UI.main
{
    public class ExtraBuildingQueueAddView : BaseView<UIExtraBuildingQueueAdd>
    {
        /// <summary>
        /// Remaining build time, read from the "needTime" view parameter, in the same unit as
        /// BuyExtraBuildingQueueTime.
        /// </summary>
        private int _needTime;

        public ExtraBuildingQueueAddView()
        {
        }

        protected override UIExtraBuildingQueueAdd InitUI()
        {
            return UIExtraBuildingQueueAdd.CreateInstance();
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        protected override void SetData()
        {
        }

        /// <summary>
        /// Rounds up and never returns less than 1. Example: needTime 5000 with a queue time of
        /// 3600 gives 2.
        /// </summary>
        private int GetNeedMaster()
        {
            // 施工还需要的时间
            return Mathf.Max(1, Mathf.CeilToInt((float)_needTime/config.Config.Inst.Constants.BuyExtraBuildingQueueTime));
        }

        protected override void BeforeData()
        {
            _needTime = ViewParam.GetInt("needTime");

            int needMaster = GetNeedMaster();
            if(needMaster <= 1)
            {
                // 1队列解锁
                UI.countState.SetSelectedPage("onlyOne");
            }
            else
            {
                UI.countState.SetSelectedPage("oneMore");
                UIUitls.Set(UI.oneMoreDesc, LocaleText(LocaleKey.Main_extraQueueBuy, GameUtils.FormatLeftTime(_needTime), needMaster));
            }

            // The price scales linearly with the queue count.
            int diamond = config.Config.Inst.Constants.BuyExtraBuildingQueueDiamond * needMaster;
            UIUitls.Set(UI.buyBotton.GetChild("label").asTextField, GameUtils.FormatThousandNumber(diamond));

            // Integer division, so the queue duration is shown in whole hours.
            int hour = config.Config.Inst.Constants.BuyExtraBuildingQueueTime / 3600;
            string hourStr = LocaleText(LocaleKey.Common_hour, System.Convert.ToString(hour));
            UIUitls.Set(UI.descTxt, LocaleText(LocaleKey.Main_extraQueueAddDesc, needMaster, GameUtils.FormatThousandNumber(diamond), hourStr));
        }

        protected override void Handle()
        {
            UI.buyBotton.onClick.Set(() => {
                // Recomputed on click from the same parameter, so the number sent matches the
                // count shown.
                _needTime = ViewParam.GetInt("needTime");
                int needMaster = GetNeedMaster();
                CommandType commandType = CommandType.ACTIVE_EXTRA_BUILDING_QUEUE;
                Params _param = new Params();
                _param.Add("number", needMaster);
                SendCommand(commandType, _param);
            });
        }

        public override void TimeProgress()
        {
        }

    }
}
