/*
 * Shows a searchable, paged list of unions the player can join. A search sends a SEARCH_UNIONS
 * command with the trimmed keyword, a language id and a start offset. RefreshData takes the reply:
 * at offset 0 it replaces the cached results, and at any other offset it merges another page into
 * them, keyed by union id. SetSearchUnions then copies the cache into unionList and redraws the
 * list. Pulling the list up asks for the next page until the server's total is reached, and
 * RefreshApplyData reloads a single cached union.
 */
using data;
using UnityEngine;
using manager;
using FairyGUI;
using System.Collections.Generic;
using nornera.proto;
using config;
using System;

/// <summary>
/// 加入联盟页面
/// </summary>
namespace UI.union
{
	public class UnionJoinView : BaseView<UIUnionJoin>
    {
		/// <summary>
		/// Flat copy of the cached search results that the list renderer indexes by row;
		/// SetSearchUnions rebuilds it on every redraw.
		/// </summary>
		private List<UnionInfo> unionList;

		// 搜索到的联盟暂存
		private Dictionary<int, nornera.proto.UnionInfo> _tempUnionDic;

		// 记录当前搜索页数
		private int _searchIndex;
		// 搜索查询到的联盟总数
		private int _totalUnionNumber;
        
        protected override UIUnionJoin InitUI()
        {
            return UIUnionJoin.CreateInstance();
        }

        protected override void Handle()
        {
            // Releasing a pull-up at the bottom of the list loads the next page of results.
            UI.unionList.scrollPane.onPullUpRelease.Add(OnPullUpToRefresh);

            UI.searchButton.onClick.Set(()=> {
				// A manual search always restarts at offset 0 and keeps the default no-result tip.
				DoSearchUnionCommand(0);
			});

        }

        protected override void BeforeData()
        {
            unionList = new List<UnionInfo>();
            // Binds the row renderer; the click handler is empty, so tapping a row does nothing
            // here.
            UIUitls.SetList(UI.unionList, RenderUnionListItem, (context) =>
            {
               
            }, false);
        }

        protected override void SetData()
        {
			// The first search on open uses offset 0 but suppresses the no-result tip, so an empty
			// list gives no popup.
			DoSearchUnionCommand (0, false);
        }

		/// <summary>
		/// _startIndex:  查询起始位置，用于搜索结果的分页显示
		/// </summary>
		private void DoSearchUnionCommand(int _startIndex, bool searchNullTip=true)
		{
			string strLanId = string.Empty;
			// The returned value, not the ref string, is what gets sent as the language filter.
			string uiLan = UnionCommon.Inst.FindDefaultLanguageId(ref strLanId);
			
            var p = new Params {
                {"keyWord", UI.keywordInput.text.Trim()},
                {"language", uiLan},
                {"startIndex", _startIndex},
                { "searchNullTip", searchNullTip}
            };
            SendCommand (CommandType.SEARCH_UNIONS, p);
		}

        public void RefreshData(SearchUnionsResp resp, int _startIndex, bool searchNullTip)
        {
            // Remembers the offset of this page so OnPullUpToRefresh can work out the next one.
            _searchIndex = _startIndex;
            if (_startIndex == 0)
            { //向服务器刷新数据
                // The total is taken only from the first page; later pages keep the value for the
                // paging check.
                _totalUnionNumber = resp.unionNumber;
                if (_totalUnionNumber > 0)
                {
                    if (_tempUnionDic == null)
                    {
                        _tempUnionDic = new Dictionary<int, nornera.proto.UnionInfo>();
                    }
                    else
                    {
                        _tempUnionDic.Clear();
                    }
                    foreach (UnionInfo uni in resp.unionInfos)
                    {
                        _tempUnionDic.Add(uni.unionId, uni);
                    }
                }
                else
                { //没搜索到联盟
                    // The cache is created only when a first page has results, so it may still be
                    // null here.
                    if (_tempUnionDic != null)
                    {
                        _tempUnionDic.Clear();
                    }
                    if (searchNullTip)
                    {
                        Tips(MessageKey.Common_noResult, GameTips.TIPSICON.ALERT, UI.keywordInput.text.Trim());
                    }
                }
            }
            else
            { //本地翻页
                // A non-zero offset is requested only when _totalUnionNumber > 0, and that total
                // is set together with creating the cache, so the cache exists here; ids already
                // cached are skipped so overlapping pages add no duplicate rows.
                foreach (UnionInfo uni in resp.unionInfos)
                {
                    if (!_tempUnionDic.ContainsKey(uni.unionId))
                    {
                        _tempUnionDic.Add(uni.unionId, uni);
                    }
                }
            }
            SetSearchUnions();
        }
        /// <summary>
        /// 设置刷新数据
        /// </summary>
        private void SetSearchUnions()
        {
            // Null and empty caches both count as zero results and show the empty placeholder.
            int total = (_tempUnionDic == null) ? 0 : _tempUnionDic.Count;
            UI.emptyCom.visible = (total == 0);
            unionList.Clear();
            if (_tempUnionDic != null)
            {
                unionList.AddRange(_tempUnionDic.Values);
            }
            // Dropping to 0 before setting the real count makes every row re-render even when the
            // count is unchanged.
            UI.unionList.numItems = 0;
            UI.unionList.numItems = total;
        }

        /// <summary>
        /// 渲染搜索联盟list每条数据
        /// </summary>
        private void RenderUnionListItem(int index, GObject obj)
        {
            var item = (UIJoinUnionItem)obj;
            // The index is always below unionList.Count, because numItems was set from the same
            // collection.
            var uni = unionList[index];
            item.InitWithUnion(uni);
        }

        /// <summary>
        /// 拖动继续查询
        /// </summary>
        private void OnPullUpToRefresh()
        {
            // Example with a page size of 20 and a total of 45: offsets 20 and 40 are requested,
            // then 60 is not below 45, so the no-more tip shows.
            int nextIndex = _searchIndex + config.Config.Inst.Constants.SearchUnionPageNumber;
            if (nextIndex < _totalUnionNumber)
            {
                DoSearchUnionCommand(nextIndex);
            }
            else
            { //没有更多数据了
                Tips(MessageKey.Common_noMore);
            }
        }

        /// <summary>
        /// 刷新申请联盟页面数据
        /// </summary>
        public void RefreshApplyData(int _unionId)
        {
            var req = new LoadUnionInfoReq();
            req.unionId = _unionId;
            HandleProcess(MsgId.ID_LOAD_UNION_INFO, req.ToArray(), (pbByteArray) =>
            {
                var resp = ProtoUtils.ParseFrom<LoadUnionInfoResp>(pbByteArray);
                if (resp.code == 0)
                {
                    // Only a union already in the results is replaced; the list is redrawn either
                    // way.
                    if(_tempUnionDic.ContainsKey(_unionId))
                    {
                        _tempUnionDic[_unionId] = resp.unionInfo;
                    }
                    SetSearchUnions();
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }
    }
}
