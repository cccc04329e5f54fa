/*
 * Lists the temple titles of a kingdom and who holds each one. BeforeData checks the title-award
 * privilege, sorts the configured title ids, wires the list, and picks the kingdom.
 * GetKingdomTitles loads the holders into _titleDataDict, and the row renderer reads that
 * dictionary by title id. When a target role is given, the list scrolls to that role's row once
 * the data arrives. RefreshVassalData clears the dictionary and loads it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FairyGUI;
using nornera.proto;

namespace UI.world
{
    public class TempleAppointView : BaseView<UITempleAppoint>
    {
	    private string _kingdom;
        /// <summary>
        /// Configured title ids in display order. Row index maps to title id through this list.
        /// </summary>
        private List<string> vassalTitleKeyList;
        /// <summary>
        /// Holder data from the server, keyed by title id. It holds only the titles the server
        /// returned.
        /// </summary>
        private Dictionary<string, nornera.proto.KingdomTitlesData> _titleDataDict;
        private bool _privilege;
        private UserInfo _targetRole;

        protected override UITempleAppoint InitUI()
        {
            return UITempleAppoint.CreateInstance();
        }

        protected override void BeforeData()
	    {
            _checkPrivilege();

            vassalTitleKeyList = config.Config.Inst.VassalTitleHash.Keys().ToList();
            // King first, queen second, then every other id in string order. For example, [b,
            // queen, a, king] becomes [king, queen, a, b].
            vassalTitleKeyList.Sort((a, b) =>
            {
                int result = _vTitlePriority(a).CompareTo(_vTitlePriority(b));
                if (result == 0)
                {
                    result = string.Compare(a, b);
                }
                return result;
            });

            _titleDataDict = new Dictionary<string, KingdomTitlesData>();

            UIUitls.SetList(UI.officerList, (int index, GObject item) =>
            {
                var vassalItem = item as UITempleAppointItem;
                var vid = vassalTitleKeyList[index];

                KingdomTitlesData titleData;
                // titleData stays null for any title with no entry, such as an unheld title or one
                // whose reply hasn't arrived, and the row gets that null.
                _titleDataDict.TryGetValue(vid,out titleData);
                
                vassalItem.Init(config.Config.Inst.VassalTitleHash[vid], _privilege, titleData);
            },context =>
            {
                var vassalItem = context.data as UITempleAppointItem;
                // Only rows with a holder (uid above 0) open that role's info view.
                if (vassalItem.vassalUid > 0)
                {
                    UIManager.OpenFull<role.RoleInfoView>(new Params().Add("roleUid", vassalItem.vassalUid));
                }
            });

            // The kingdom falls back to the player's own. A target role wins over a "kingdom"
            // parameter, and an empty "kingdom" parameter is ignored.
            _kingdom = data.Data.Inst.City.kingdom;

            if (ViewParam != null)
            {
                if (ViewParam.GetObject("targetRole") != null)
                {
                    TargetRole = (UserInfo)ViewParam.GetObject("targetRole");
                    _kingdom = TargetRole.userKingdom;
                }
                else
                {
                    var viewKingdom = ViewParam.GetString("kingdom");
                    if (!string.IsNullOrEmpty(viewKingdom))
                    {
                        _kingdom = viewKingdom;
                    }
                }
            }
	    }

        protected override void SetData()
        {
            GetKingdomTitles();
        }

        private void GetKingdomTitles()
        {
            var req = new GetKingdomTitlesReq
            {
                kingdom = _kingdom
            };
            HandleProcess((short)MsgId.ID_GET_KINGDOM_TITLES, req.ToArray(), (byte[] pbByteArray) =>
            {
                var resp = pbByteArray.ParseFrom<GetKingdomTitlesResp>();
                if (resp.code == 0)
                {
                    if (resp.kingdomTitlesDatas != null)
                    {
                        foreach (var itemData in resp.kingdomTitlesDatas)
                        {
                            nornera.proto.KingdomTitlesData oldValue;
                            // Replaces or adds, so when the reply repeats a tid, the later entry
                            // wins.
                            if (_titleDataDict.TryGetValue(itemData.tid, out oldValue))
                            {
                                _titleDataDict[itemData.tid] = itemData;
                            }
                            else
                            {
                                _titleDataDict.Add(itemData.tid, itemData);
                            }
                        }

                        // Setting numItems renders every row again with the merged data. This
                        // happens only when the reply carries a list.
                        UI.officerList.numItems = vassalTitleKeyList.Count;
                        if (TargetRole != null)
                        {
                            int index = 0;
                            // index counts the list's children in order and stops at the first row
                            // whose holder is the target role.
                            foreach (UITempleAppointItem child in UI.officerList.GetChildren())
                            {
                                if (child.vassalUid == TargetRole.uid)
                                {
                                    UI.officerList.ScrollToView(index);
                                    LogUtils.D("-----> find user in index=" + index);
                                    break;
                                }
                                index++;
                            }
                        }
                    }
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        private void _checkPrivilege()
        {
            // The result is passed to each row's Init, so it must be set before any row renders.
            _privilege = WorldCommon.Inst.CheckAwardTitlePrivilege(false);
        }

        public void RefreshVassalData()
        {
            // The merge only adds or replaces entries. Clearing first makes titles that lost their
            // holder render as empty instead of keeping stale data.
            _titleDataDict.Clear();
            GetKingdomTitles();
        }

        private int _vTitlePriority(string vid)
        {
            if (vid.Equals(config.Config.Inst.VassalTitleIds.KingId)) return 0;
            if (vid.Equals(config.Config.Inst.VassalTitleIds.QueenId)) return 1;
            return 2;
        }

        public UserInfo TargetRole
        {
            get { return _targetRole; }
            set { _targetRole = value; }
        }
    }
}
