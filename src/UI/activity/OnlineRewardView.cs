/*
 * Shows the online reward pack: the item and count to claim, a countdown to when it can be
 * claimed, and a tip on how many claims remain before the critical one. BeforeData prepares a
 * hidden info popup and starts the gift animation, SetData fills the texts, TimeProgress refreshes
 * the countdown, and the claim button sends RECEIVE_ONLINE_PACK, after which GetRewardCallBack
 * closes the view.
 */
using FairyGUI;
using UI;
using data;
using manager;
using nornera.proto;
using config;
using UI.components;
using UnityEngine;

namespace UI.activity
{
    public class OnlineRewardView : BaseView<UIOnlineReward>
    {

        private Transition shakeGiftTra;

        private Transition rewardTra;

        /// <summary>
        /// Never shown; InitRewardDate only reads the item title from it, and Dispose releases it.
        /// </summary>
        private UIThingInfoPop tempObj;

        /// <summary>
        /// Cleared once the receive time has passed, after which __initData returns at once on
        /// every tick.
        /// </summary>
        private bool timeTick = true;

        private string _thingId;
        private int _thingNumber;


        public OnlineRewardView()
        {

        }

        protected override UIOnlineReward InitUI()
        {
            return UIOnlineReward.CreateInstance();
        }

        protected override void BeforeData()
        {
            tempObj = UIThingInfoPop.CreateInstance();
            tempObj.visible = false;
            shakeGiftTra = UI.GetTransition("t0");
            rewardTra = UI.GetTransition("t1");
            if (!shakeGiftTra.playing)
            {
                // A times value of -1 loops the shake animation without end.
                shakeGiftTra.Play(-1, 0, ()=>{});
            }
        }

        public override void OnClose()
        {

        }

        protected override void SetData()
        {
            string timeDesc = "[size=30][color=#c136f3]{0}[/color][/size]";
            // When the claim count is one short of the crit frequency the critical tip is shown;
            // otherwise the tip gives the claims left, e.g. frequency 5 and 2 claims give 3.
            if(data.Data.Inst.UserPersonalData.onlineReceiveNumber == Config.Inst.Constants.OnlinePackCritFrequency - 1)
                UIUitls.Set(UI.tipTxt, Locale.Text(LocaleKey.OnlineReward_openCritical, GameUtils.FormatStr(timeDesc,Config.Inst.Constants.OnlinePackCritRate)));
            else
                UIUitls.Set(UI.tipTxt, Locale.Text(LocaleKey.OnlineReward_timesTip, GameUtils.FormatStr(timeDesc,Config.Inst.Constants.OnlinePackCritFrequency - data.Data.Inst.UserPersonalData.onlineReceiveNumber), GameUtils.FormatStr(timeDesc,Config.Inst.Constants.OnlinePackCritRate)));
            InitRewardDate();

        }

        private void InitRewardDate(){
            (UI.reward as UIThingIcon).InitWithTid(data.Data.Inst.UserPersonalData.onlineThingId);
            tempObj.InitWithTid(data.Data.Inst.UserPersonalData.onlineThingId, true);
            UIUitls.Set(UI.descTxt, tempObj.title.text);
            UIUitls.Set(UI.rewardNum, "×" + data.Data.Inst.UserPersonalData.onlineThingNumber);
            UI.nameGp.EnsureBoundsCorrect();
        }

        private void __initData() {
            if (!timeTick)
            {
                return;
            }
            if (data.Data.Inst.UserPersonalData.onlineReceiveTime < GameUtils.NowUTC())
            {
                timeTick = false;
                UI.state.SetSelectedPage("timeOut");
                UIUitls.Set(UI.timeTxt, GameUtils.FormatLeftTime(0));
                return;
            }

            UI.state.SetSelectedPage("timeIn");
            // The time passed to FormatLeftTime is receive time minus now, e.g. 1000 and 940 give
            // 60.
            UIUitls.Set(UI.timeTxt, GameUtils.FormatLeftTime(-GameUtils.NowUTC() + data.Data.Inst.UserPersonalData.onlineReceiveTime));
        }

        protected override void Handle()
        {
            UI.claimButton.onClick.Set(delegate
            {
                // Keeps the thing id and count as they were at click time, before the command is
                // sent.
                _thingId = data.Data.Inst.UserPersonalData.onlineThingId;
                _thingNumber = data.Data.Inst.UserPersonalData.onlineThingNumber;
                SendCommand(CommandType.RECEIVE_ONLINE_PACK);
            });

            UI.reward.onClick.Set(delegate
            {
                // A fresh popup per tap, separate from the hidden tempObj field.
                UIThingInfoPop tempObj = UIThingInfoPop.CreateInstance();
                tempObj.InitWithTid(data.Data.Inst.UserPersonalData.onlineThingId, true);
                PopupV(tempObj, UI.reward);
            });

            UI.okButton.onClick.Set(delegate
            {
                // Runs whatever handler the close button has instead of closing directly.
                UI.closeButton.onClick.Call();
            });
        }

        public void GetRewardCallBack()
        {
            // Works out the centre of the reward icon in root coordinates before closing the
            // current view.
            Vector2 v = UI.reward.LocalToRoot(Vector2.zero, GRoot.inst);
            v.x += UI.reward.width/2;
            v.y += UI.reward.height/2;
            manager.UIManager.Inst.CloseCurrent();
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] {};
        }

        public override void TimeProgress()
        {
            __initData();
        }

        public override void Dispose()
        {
            base.Dispose();
            // tempObj is never added to this view's UI here, so it is disposed on its own after
            // the base.
            if (tempObj != null)
            {
                tempObj.Dispose();
            }
        }
    }
}
