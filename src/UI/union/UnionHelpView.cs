/*
 * Union help screen that splits the union's help requests into the player's own requests and the
 * ally requests the player can still help. It shows both lists and sends help for every listed
 * ally request at once. SetData rebuilds the lists and then loads the allies' user infos from the
 * server; the ally list is filled only when that reply succeeds, while the player's own list is
 * shown immediately. A progress bar tracks today's union coins earned from helping against the
 * daily limit. Changes to help requests rerun SetData, while help-log changes refresh only that
 * bar.
 */
using FairyGUI;
using UnityEngine;
using nornera.proto;
using manager;
using config;
using System.Collections.Generic;
using data;
using static GameTips;
using System;
namespace UI.union
{
    /// <summary>
    /// Holds a text's translated and source strings and whether the translation is shown. Init
    /// restores all three to their defaults.
    /// </summary>
    class Translation
    {
        public bool showTranslation = false;
        public string translation = string.Empty;
        public string original = string.Empty;
        public void Init()
        {
            showTranslation = false;
            translation = string.Empty;
            original = string.Empty;
        }
    }
    public class UnionHelpView : BaseView<UIUnionHelp>
    {
        private List<UnionHelp> _myUnionHelps;
        private List<UnionHelp> _allyUnionHelps;
        private List<UserInfo> _allyUserInfos;
        private List<int> _allyUids;
        public UnionHelpView() { }
        protected override UIUnionHelp InitUI()
        {
            return UIUnionHelp.CreateInstance();
        }

        /// <summary>
        /// The target is the centre of the union coin icon. coinNumer is passed to the reward
        /// effect together with the coin resource id.
        /// </summary>
        public void CoinFlyEffect(Vector2 startPos, int coinNumer)
        {
            var end = UI.unionCoinIcon.xy;
            end.x += UI.unionCoinIcon.width / 2;
            end.y += UI.unionCoinIcon.height / 2;
            UIEffect.Inst.GetReward(Config.Inst.ResourceIds.UnionCoinsId, UI, startPos, end, UI.unionCoinIcon, coinNumer);
            MusicUtils.PlaySound("get_cointhings", 1f);
        }
        protected override void Handle()
        {
            UI.detailButton.onClick.Add((context) =>
            {
                var button = context.sender as GButton;
                Popup(PopupKey.UnionHelp_tips, button, GameUtils.FormatThousandNumber(
                    Config.Inst.Constants.UnionHelpUnionCoins),
                    GameUtils.FormatThousandNumber(Config.Inst.Constants.UnionHelpUnionCoinsLimit)
                );
            });
            // Sends help for every ally request currently listed, then plays the coin effect from
            // the button's centre using the request count.
            UI.helpAllButton.onClick.Add(() =>
            {
                var ids = new List<int>();
                foreach (var uid in _allyUnionHelps)
                {
                    ids.Add(uid.id);
                }
                var p = new Params();
                p.Add("helpIds", ids);
                var mgr = GameSystem.Inst.GetManager<ControllerManager>();
                mgr.SendCommand(CommandType.DO_UNION_HELP, p);
                var effPos = UI.helpAllButton.xy;
                effPos.x += UI.helpAllButton.width / 2;
                effPos.y += UI.helpAllButton.height / 2;
                CoinFlyEffect(effPos, ids.Count);
            });
        }
        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }
        protected override void BeforeData()
        {
            // Binds each list to its renderer once, before SetData sets the item counts.
            UIUitls.SetList(UI.myHelpList, RenderMyHelpListItem, (context) => { }, false);
            UIUitls.SetList(UI.allyHelpList, RenderAllyHelpListItem, (context) => { }, false);
            (UI.unionCoinIcon as UIResourceIcon).InitWithRid(Config.Inst.ResourceIds.UnionCoinsId);
            SetHelpLog();
        }
        protected override void SetData()
        {
            if (_myUnionHelps == null)
                _myUnionHelps = new List<UnionHelp>();
            else
                _myUnionHelps.Clear();
            if (_allyUserInfos == null)
                _allyUserInfos = new List<UserInfo>();
            else
                _allyUserInfos.Clear();
            if (_allyUnionHelps == null)
            {
                _allyUnionHelps = new List<UnionHelp>();
            }
            else
                _allyUnionHelps.Clear();
            if (_allyUids == null)
            {
                _allyUids = new List<int>();
            }
            else
                _allyUids.Clear();
            // The player's own requests always go to the first list. An ally request is listed
            // only if the player's uid is not among its comma-separated helpUids and its helper
            // count is below maxHelpNumber.
            foreach (var unionHelp in Data.Inst.UnionHelps)
            {
                var hIds = unionHelp.helpUids.Split(new char[] { ',' });
                // Splitting an empty string yields one empty entry, so the count is forced to 0 in
                // that case. For example, "3,7" gives 2 helpers, and with maxHelpNumber 2 that
                // request is full.
                int len = string.IsNullOrEmpty(unionHelp.helpUids) ? 0 : hIds.Length;
                if (unionHelp.uid == Data.Inst.User.uid)
                {
                    _myUnionHelps.Add(unionHelp);
                }
                else
                {
                    bool canHelp = true;
                    foreach (var helpUid in hIds)
                    {
                        if (helpUid.Equals(Data.Inst.User.uid.ToString()))
                        {
                            canHelp = false;
                            break;
                        }
                    }
                    if (canHelp && len < unionHelp.maxHelpNumber)
                    {
                        _allyUnionHelps.Add(unionHelp);
                        _allyUids.Add(unionHelp.uid);
                    }
                }
            }

            // User infos are requested for the ally uids in list order, one per listed request, so
            // the same uid can appear more than once.
            var req = new LoadUsersInfoReq();
            foreach (int uid in _allyUids)
            {
                req.searchUids.Add(uid);
            }
            // Only this reply shows the ally list. On failure the error is reported and
            // SetAllyUnionHelps is not called.
            HandleProcess((short)MsgId.ID_LOAD_USERS_INFO, ProtoUtils.ToArray(req),
            (byte[] pbByteArray) =>
            {
                LoadUsersInfoResp resp = ProtoUtils.ParseFrom<LoadUsersInfoResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    if (resp.userInfos != null)
                    {
                        foreach (var info in resp.userInfos)
                        {
                            _allyUserInfos.Add(info);
                        }
                        SetAllyUnionHelps();
                    }
                }
                else
                    ReportNetError(resp.code);
            });
            SetMyUnionHelps();
        }

        /// <summary>
        /// Coins count only when the log's helpDay matches today's UTC day. An older or missing log
        /// shows 0 against the daily limit.
        /// </summary>
        void SetHelpLog()
        {
            int cur = 0;
            if (Data.Inst.UserHelpLog != null &&
            Data.Inst.UserHelpLog.helpDay.Equals(GameUtils.TodayUTC()))
            {
                cur = Data.Inst.UserHelpLog.unionCoins;
            }
            int max = Config.Inst.Constants.UnionHelpUnionCoinsLimit;
            UI.unionCoinsPb.value = cur;
            UI.unionCoinsPb.max = max;
            var label = UI.unionCoinsPb.GetChild("value").asTextField;
            UIUitls.Set(label, GameUtils.FormatThousandNumber(cur) + "/" +
            GameUtils.FormatThousandNumber(max));
        }

        /// <summary>
        /// The own list is 40 high per row, so 3 requests give 120. The empty tip is scaled by the
        /// ally list's current height over its initial height, matching that list's resized area.
        /// </summary>
        void SetMyUnionHelps()
        {
            int num = _myUnionHelps.Count;
            UI.myHelpList.numItems = num;
            UI.myHelpList.SetSize(UI.myHelpList.width, num * 40);
            float baseHeight = UI.allyHelpList.height;
            float s_Scale = baseHeight / UI.allyHelpList.initHeight;
            UI.emptyTip.SetScale(s_Scale, s_Scale);
        }
        void SetAllyUnionHelps()
        {
            UI.state.SetSelectedPage("show");
            int num = _allyUnionHelps.Count;
            UI.allyHelpList.numItems = num;
            UI.emptyTip.visible = num == 0;
            UI.helpAllButton.visible = num > 0;
        }

        void RenderMyHelpListItem(int index, GObject obj)
        {
            var item = (UIMyHelpItem)obj;
            int unionHelpId = _myUnionHelps[index].id;
            item.InitWithHelp(unionHelpId);
        }

        /// <summary>
        /// Reads _allyUserInfos at the same index as _allyUnionHelps. It therefore relies on user
        /// infos arriving in the order and count of the requested uids.
        /// </summary>
        void RenderAllyHelpListItem(int index, GObject obj)
        {
            var item = (UIAllyHelpItem)obj;
            int unionHelpId = _allyUnionHelps[index].id;
            var info = _allyUserInfos[index];
            item.InitWithHelp(unionHelpId, info);
        }

        public override void Dispose()
        {
            base.Dispose();
        }
        protected override DataType[] DataInterests()
        {
            return new DataType[] {
                DataType.UNION_HELPS,
                DataType.USER_HELP_LOG
            };
        }
        protected override void HandleDataChange(DataType dataType)
        {
            // Help-log changes refresh only the coin bar. Any other interest, such as help
            // requests, reruns the whole SetData.
            switch (dataType)
            {
                case DataType.USER_HELP_LOG:
                    RegisterDataHandler(SetHelpLog);
                    break;
                default:
                    RegisterDataHandler(SetData);
                    break;
            }
        }
    }
}
