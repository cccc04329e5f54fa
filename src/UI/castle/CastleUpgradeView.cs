/*
 * Shows the castle upgrade rewards for the level that GetBuildingMaxLevel returns for the castle,
 * and fires follow-up prompts and guide triggers when the view closes. SetData splits that level's
 * award list in two: items go to a horizontally scrolling list of UICastleRewardItem, and
 * resources go to a three-column grid of UIResReward. Clicking an item that sits partly outside
 * the visible scroll area delays its info popup. The click handler stores the item and turns off
 * touch, and the scroll-end handler registered in Handle opens the popup and turns touch back on.
 * _scrollPosX is updated on each touch end and serves as the left edge for the visibility check.
 */
namespace UI.castle
{
	using System.Collections.Generic;
	using UnityEngine;
	using FairyGUI;
	using manager;
	using config;
	using UI.components;
	using DG.Tweening;
	using data;


	/// <summary>
	/// CastleUpgradeView.
	/// </summary>
	public class CastleUpgradeView : BaseView<UICastleUpgradeReward>
	{
		/// <summary>
		/// Pending-popup state shared by the click handler in SetData and the scroll-end handler in
		/// Handle. It is set only when a clicked item is partly out of view.
		/// </summary>
		private bool _rewardNeedScrollOnClick;
		private string _rewardTidOnClick;
		private GObject _rewardObjOnClick;
		/// <summary>
		/// Scroll offset recorded at the last touch end. The click check treats it as the left edge
		/// of the visible area.
		/// </summary>
		private float _scrollPosX;

		/// <summary>
		/// Awards whose ThingId is not a resource. The item list renderer reads them by index.
		/// </summary>
		private List<CastleUpgradeAward> itemList = new List<CastleUpgradeAward>();
		/// <summary>
		/// Awards whose ThingId is in ResourceHash. They back the resource grid.
		/// </summary>
		private List<CastleUpgradeAward> resList = new List<CastleUpgradeAward>();

		public CastleUpgradeView()
		{

		}

		// Init UI.
		protected override UICastleUpgradeReward InitUI()
		{
			return UICastleUpgradeReward.CreateInstance();
		}

		// In this implement, you can register events to become active.
		protected override void Handle()
		{
			UI.itemList.onTouchEnd.Add(()=>{
				_scrollPosX = UI.itemList.scrollPane.posX;
			});
			// Opens the delayed info popup only if a click set the flag. The flag is cleared
			// first, and touch is restored afterwards.
			UI.itemList.scrollPane.onScrollEnd.Add(()=>{
				if (_rewardNeedScrollOnClick)
				{
					_rewardNeedScrollOnClick = false;

					this.PopupV(UIThingInfoPop.CreateInstance().InitWithTid(_rewardTidOnClick, true), _rewardObjOnClick);

					UI.itemList.touchable = true;
				}
			});
		}

		// Got Data to view.
		protected override void SetData()
		{
			int maxLevel = BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.CastleId);

			UIUitls.Set(UI.titleTxt, LocaleText(LocaleKey.Castle_upgradeReward, maxLevel));
			
			// The award table is keyed by the level written as a string.
			List<CastleUpgradeAward> awardList = Config.Inst.CastleUpgradeAwardHashList[maxLevel.ToString()].Array;

			bool goodsContainItem = false;
			foreach (CastleUpgradeAward award in awardList)
			{
				// Any award not found in ResourceHash, such as a soldier or a goods item, goes to
				// the item list.
				if (!Config.Inst.ResourceHash.Contains(award.ThingId))
				{
					itemList.Add(award);
					goodsContainItem = true;
				}
				else
				{
					resList.Add(award);
				}
			}

			UIUitls.SetList(UI.itemList, (int index, GObject item) => {
				var rewardItem = (UICastleRewardItem)item;
				var dataItem = itemList[index];

				rewardItem.InitWithData(dataItem.ThingId, dataItem.ThingNumber);
			}, (EventContext context) => {
				var rewardItem = (UICastleRewardItem)context.data;
				// The right edge of the visible area is the offset plus the view width. With
				// offset 300 and width 600 the edge is 900, so an item at x 850 with width 100
				// (right edge 950) counts as clipped, and its popup waits for onScrollEnd.
				float max = _scrollPosX + UI.itemList.scrollPane.viewWidth;
				if (rewardItem.x + rewardItem.width > max || (rewardItem.x < _scrollPosX))
				{
					_rewardNeedScrollOnClick = true;
					_rewardTidOnClick = rewardItem.Tid;
					_rewardObjOnClick = rewardItem;
					// Touch stays off until the scroll-end handler runs, so a second click cannot
					// replace the pending item.
					UI.itemList.touchable = false;
				}
				else
				{
					this.PopupV(UIThingInfoPop.CreateInstance().InitWithTid(rewardItem.Tid, true), rewardItem);
				}
			}, false);
			UI.itemList.numItems = itemList.Count;

			UI.resList.itemRenderer = (int index, GObject obj) => {
				UIResReward item = obj as UIResReward;
				
				item.InitRes(resList[index]);
			};
			UI.resList.columnCount = 3;
			// Rows are count divided by 3, rounded up. For example, 7 resources give 3 rows and 6
			// give 2.
			UI.resList.lineCount = Mathf.CeilToInt((resList.Count / 3.0f));
			UI.resList.numItems = resList.Count;

			// The "hasGoods" page is chosen when at least one non-resource award exists, otherwise
			// "noGoods".
			if (goodsContainItem)
			{
				UI.showState.SetSelectedPage("hasGoods");
			}
			else
			{
				UI.showState.SetSelectedPage("noGoods");
			}
		}

		public override void OnClose()
		{
			UIManager.CloseAll();
			
			// Reads the level of the first castle building returned. Each guide below is sent only
			// when this level exactly equals that feature's unlock level.
			int newLevel = Data.Inst.GetBuildingsByBid(Config.Inst.BuildingIds.CastleId)[0].level;
			
			// The rating window opens only at level 6, and only when the user has not scored yet
			// and the score switch is on.
			if (newLevel == 6 && !Data.Inst.UserFirstLog.score && Data.Inst.CommonSwitch.openScore)
			{//触发好评
				UIManager.OpenWindow<UI.set.FiveStarMarkView>(null);
			}

			int level = Config.Inst.CastleUnlockHash[Config.Inst.CastleUnlockIds.OpenSummonId].UnlockLevel;
			// True when city scene logic exists. It is passed as trigImmediately to the summon,
			// market and dragon guide triggers.
			bool immediate = ObjectUtils.CitySceneLogic() != null;
			
			if (newLevel == level)
			{
				GameNotification.Inst.SendNotifiaction(global::NotificationType.CHECK_TRIGGER_GUIDE, new Params {
					{"guideId", GuideDataRepo.TRIG_GUIDE_SUMMON_ID },
					{ "trigImmediately", immediate }
				});
			}

			level = Config.Inst.CastleUnlockHash[Config.Inst.CastleUnlockIds.OpenMarketId].UnlockLevel;
			if (newLevel == level)
			{
				GameNotification.Inst.SendNotifiaction(global::NotificationType.CHECK_TRIGGER_GUIDE, new Params {
					{"guideId", GuideDataRepo.TRIG_GUIDE_MARKET_ID },
					{ "trigImmediately", immediate }
				});
			}

			level = Config.Inst.CastleUnlockHash[Config.Inst.CastleUnlockIds.OpenDragonCaveId].UnlockLevel;
			if (newLevel == level)
			{
				GameNotification.Inst.SendNotifiaction(global::NotificationType.CHECK_TRIGGER_GUIDE, new Params {
					{"guideId", GuideDataRepo.TRIG_GUIDE_DRAGON_ID },
					{ "trigImmediately", immediate }
				});
			}

			// 只要有新的建筑序列可用，就触发新手指引
			if (buff.BuildingBuff.Inst.MaxBuildingQueue() >= 2)
			{
				// The second-build-queue guide is sent only when the main view exists. It always
				// triggers immediately and targets that view.
				var mainView = UIManager.MainView;
				if (mainView != null)
				{
					GameNotification.Inst.SendNotifiaction(global::NotificationType.CHECK_TRIGGER_GUIDE, new Params {
						{"guideId", GuideDataRepo.TRIG_GUIDE_SECOND_BUILD_QUEUE },
						{"trigImmediately", true },
						{"setView", mainView }
					});
				}
			}
		}
	}
}
