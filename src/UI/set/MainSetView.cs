/*
 * Settings menu that opens the options, language, notification, blacklist and account views as
 * full views. The rank button opens rankings only when the castle's highest building level is at
 * least 6; otherwise it shows a tip.
 */
using data;
using manager;
using nornera.proto;
using UnityEngine;

namespace UI.set
{
    /// 设置入口
    public class MainSetView : BaseView<UIMainSet>
    {

        public MainSetView()
        { }

        protected override UIMainSet InitUI()
        {
            return UIMainSet.CreateInstance();
        }

        protected override void SetData()
        {
            // Shows the app's version string.
            UIUitls.Set(UI.versionNum, Application.version);
        }

        protected override void Handle()
        {
            var model = UI.optionButton;
            RegisterOpenFull<OptionsInfoView>(model, null, CloseOption.NONE);
            var message = UI.languageButton;
            RegisterOpenFull<LanguageInfoView>(message, null, CloseOption.NONE);
            var tip = UI.noticeButton;
            RegisterOpenFull<NotificationsInfoView>(tip, null, CloseOption.NONE);
            var time = UI.blackListButton;
            RegisterOpenFull<BlackListInfoView>(time, null, CloseOption.NONE);
            var mark = UI.accountButton;
            RegisterOpenFull<AccountInfoView>(mark, null, CloseOption.NONE);
            UI.rankButton.onClick.Set(() =>
            {
                var starLv = BuildingCommon.Inst.GetBuildingMaxLevel(config.Config.Inst.BuildingIds.CastleId);
                // Below level 6 the rank view stays closed and an alert tip is shown.
                if (starLv < 6)
                {
                    UIManager.Tips(MessageKey.Rankinfo_openTip, GameTips.TIPSICON.ALERT);
                }
                else
                {
                    UIManager.OpenFull<RankInfoView>();
                }
            });
        }
    }

}
