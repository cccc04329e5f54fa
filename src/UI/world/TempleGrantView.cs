/*
 * Lists the configured grant goods together with each good's grant state for one kingdom.
 * BeforeData reads the protection flag and kingdom, checks the king privilege and wires the row
 * renderer. SetData renders every row with no server data, then requests the grant state when any
 * goods exist. The reply is merged into _largessInfoDict by goods id and the rows render again.
 * RefreshGrantData clears the dictionary and requests again.
 */
using System.Collections.Generic;
using System.Linq;
using config;
using nornera.proto;

namespace UI.world
{
    /// <summary>
    /// 圣殿赏赐
    /// </summary>
    public class TempleGrantView : BaseView<UITempleGrant>
    {
        private bool _inProtected;
        private string _kingdom;
        /// <summary>
        /// Goods ids in the order Keys() yields them, unsorted. Row index maps to goods id through
        /// this list.
        /// </summary>
        private List<string> largessGoodsKeyList;
        /// <summary>
        /// Grant state from the server, keyed by goods id. A missing entry gives a null info to
        /// that row.
        /// </summary>
        private Dictionary<string, LargessInfo> _largessInfoDict;
        private bool _privilege;

        protected override UITempleGrant InitUI()
        {
            return UITempleGrant.CreateInstance();
        }

        protected override void BeforeData()
        {
            _inProtected = ViewParam.GetBool("inProtected");
            _kingdom = ViewParam.GetString("kingdom");

            _checkKingPrivilege();

            _largessInfoDict = new Dictionary<string, LargessInfo>();

            UIUitls.SetList(UI.rewardList, (int index, FairyGUI.GObject item) =>
            {
                var rewardItem = item as UITempleGrantItem;
                var largessGoodsKey = largessGoodsKeyList[index];
                var largessGoods = Config.Inst.LargessGoodsHash[largessGoodsKey];

                LargessInfo largessInfo;
                _largessInfoDict.TryGetValue(largessGoodsKey, out largessInfo);

                rewardItem.Init(largessGoods, _privilege, largessInfo, _inProtected);

            },null,false);
        }

        protected override void SetData()
        {
            largessGoodsKeyList = Config.Inst.LargessGoodsHash.Keys().ToList();
            // This first render happens before any reply, so every row gets null info.
            UI.rewardList.numItems = largessGoodsKeyList.Count;

            // With no configured goods, no request is sent.
            if (largessGoodsKeyList.Count > 0)
            {
                GetLargessInfos();
            }
        }

        private void GetLargessInfos()
        {
            var req = new LoadLargessInfoReq { kingdom = _kingdom };
            HandleProcess((short)MsgId.ID_LOAD_LARGESS_INFO, req.ToArray(), (byte[] pbByteArray) =>
            {
                var resp = pbByteArray.ParseFrom<LoadLargessInfoResp>();
                if (resp.code == 0)
                {
                    if (resp.largessInfos != null)
                    {
                        foreach (var info in resp.largessInfos)
                        {
                            LargessInfo oldValue;
                            // Replaces or adds, so when the reply repeats a gid, the later entry
                            // wins.
                            if (_largessInfoDict.TryGetValue(info.gid,out oldValue))
                            {
                                _largessInfoDict[info.gid] = info;
                            }
                            else
                            {
                                _largessInfoDict.Add(info.gid,info);
                            }
                        }

                        // Rows render again only when the reply carries a list.
                        UI.rewardList.numItems = largessGoodsKeyList.Count;
                    }
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        private void _checkKingPrivilege()
        {
            _privilege = WorldCommon.Inst.CheckKingPrivilege(false);
        }
        
        public void RefreshGrantData()
        {
            // Clearing first makes goods missing from the new reply fall back to null info instead
            // of keeping old state.
            _largessInfoDict.Clear();
            GetLargessInfos();
        }
    }
}
