/*
 * Speed-up panel for a building queue, showing the remaining time, a progress bar, any free-time
 * allowance and a list of speed-up items. The first list entry completes the queue at once; the
 * rest are goods sorted by ownership, special status and effect size. SpeedBeforeData sets
 * SpeedType and QueueId and reads the free time. SetQueueData refreshes the queue times and then
 * the goods, and starts TimeProgress only once. TimeProgress refreshes each item and closes the
 * view when the remaining time is no more than the free time. BUILDINGS changes reload the queue
 * and the goods; GOODSS changes reload only the goods.
 */
using System.Collections.Generic;
using UI.components;
using manager;
using FairyGUI;
using config;
using nornera;
using buff;
using UnityEngine;
using data;
namespace UI.building
{
	public class BuildSpeedView:SpeedUpBaseView
	{
	 
		/// <summary>
		/// Free-time allowance, in the same units as StateEndTime; it is subtracted from the
		/// remaining time when choosing goods and when deciding to close.
		/// </summary>
		private int _freeTime;
		private List<Goods> _speedUpGoodsList;
		
		/// <summary>
		/// Makes sure SetQueueData calls TimeProgress directly only on its first run.
		/// </summary>
		private bool _initTimeTick;

		public BuildSpeedView () : base()
		{
									 
		}

		protected override void SpeedBeforeData ()
		{
			this.SpeedType="buildSpeedup";
			this.QueueId=ViewParam.GetInt("queueId");
			this._freeTime=BuildingCommon.Inst.GetBuildingFreeTime();
			if(_freeTime>0)
			{
				this.UI.freeTimeLabel.visible=true;
				UIUitls.Set(this.UI.freeTimeLabel,LocaleText(LocaleKey.Common_freeTime,GameUtils.FormatLeftTime(_freeTime)));
			}else
			{
				this.UI.freeTimeLabel.visible=false;
			}
		}
		
		override protected void RenderGoodsListItem (int index,GObject obj)
		{
			UISpeedUpGoodsItem item=(UISpeedUpGoodsItem)obj;
			// Row 0 is the complete-now entry and goods start at row 1, which is why index-1 is
			// used here and numItems is the count plus one.
			if(index==0)
			{
				item.InitWithComplete(QueueId,this.StateEndTime,SpeedType,SubSpeedType);
			}else
			{
				string gid=_speedUpGoodsList[index-1].Id;
				item.InitWithGoods(gid,QueueId,SpeedType,SubSpeedType,this.StateEndTime-_freeTime);
			}
		}
		
		override protected void SetData ()
		{
			SetQueueData();
		}
		
		override protected void SetQueueData ()
		{
			// CheckQueue runs first so that SetShopGoods reads the current StateEndTime.
			CheckQueue ();
			SetShopGoods();
			if(!_initTimeTick){
				this.TimeProgress();
				_initTimeTick=true;
			}
		}
		
		private void SetShopGoods ()
		{
			// Remaining time minus the free part, e.g. an end of 1000, now 400 and free 300 gives
			// 300.
			int stateLeftTime=StateEndTime-GameUtils.NowUTC()-this._freeTime;
			this._speedUpGoodsList=BagCommon.Inst.GetSpeedUpGoodsList(this.SpeedType,stateLeftTime);
			// Negating the bool comparisons puts owned goods, then special goods, first; ties are
			// broken by ascending EffectValue, with null counted as 0.
			this._speedUpGoodsList.Sort((Goods a,Goods b)=>
			                                {
				//排序
				int ret=-BagCommon.Inst.GoodsIsOwned(a.Id).CompareTo(BagCommon.Inst.GoodsIsOwned(b.Id));
				if(ret==0)
				{
						ret=-BagCommon.Inst.SpeedGoodsIsSpecial(a.Id).CompareTo(BagCommon.Inst.SpeedGoodsIsSpecial(b.Id));
						if(ret==0)
						{
							int ta=(Config.Inst.GoodsHash[a.Id].EffectValue??0);
							int tb=(Config.Inst.GoodsHash[b.Id].EffectValue??0);
							ret=ta.CompareTo(tb);
						}
				}
				return ret;
			});
			this.UI.goodsList.numItems=this._speedUpGoodsList.Count+1;
		}
		
		private void CheckQueue() {
            nornera.proto.Building b = data.Data.Inst.BuildingById(this.QueueId);
			if(b!=null)
			{
				// Progress is measured against originalEndTime, while remaining time uses the
				// current stateEndTime.
				this.TotalTime= b.originalEndTime - b.stateStartTime;
				this.StateEndTime= b.stateEndTime;
				SetTargetName(Config.Inst.BuildingHash[b.bid].Name);
			}else
			{
				// With no building, an end time of 0 makes the remaining time negative.
				this.StateEndTime=0;
			}
			
		}

		#region Guide Helpers


		public override GObject ObjectForGuide (string id)
		{
			if (id.StartsWith ("item")) {
				// Takes the text between the first five characters and the last one, e.g.
				// "item_600_" gives "600".
				string time = id.Substring (5, (id.Length - 6));
				LogUtils.D ("+++++++++++++++++=effectValue=" + time);
				int effectValue = 0;
				int.TryParse (time, out effectValue);
				// Returns the use button of the first child whose goods are owned and whose effect
				// time matches, scrolling to it; otherwise null.
				if (effectValue > 0) {
					for (int i = 0; i < this.UI.goodsList.numChildren; i++) {
						UISpeedUpGoodsItem child = (UISpeedUpGoodsItem)this.UI.goodsList.GetChildAt (i);
						nornera.proto.Goods g=data.Data.Inst.GoodsByGid(child.Gid);
						if(g!=null && g.number>0 && child.speedUpEffectTime==effectValue){
							this.UI.goodsList.ScrollToView (i);
							return child.useButton;
						}
					}
				}
			}
			return null;
		}

		#endregion
		override public void TimeProgress ()
		{
			// Diamond entries recompute their price from the end time; other entries get the
			// remaining time minus the free time.
			GObject[] items = this.UI.goodsList.GetChildren ();
			foreach (GObject go in items) {
				UISpeedUpGoodsItem child = (UISpeedUpGoodsItem)go;
				if(child.itemTag.Equals("Diamond")){
					child.SetDiamondNumber(this.StateEndTime,this.SpeedType,this.SubSpeedType);
				}else{
					child.SetLeftTime(StateEndTime-_freeTime);
				}
			}
			 
			int timeRemaining = this.StateEndTime - GameUtils.NowUTC ();  
			if (timeRemaining - _freeTime > 0) {
				// Percentage of TotalTime that has elapsed, clamped to 2–100; e.g. a total of 1000
				// with 250 remaining gives 75.
				float progress = 100.0f * (TotalTime - timeRemaining) / TotalTime;
				this.UI.timeProgress.value = Mathf.Clamp (progress,2, 100);
				UIUitls.Set (this.UI.leftTimeLabel, GameUtils.FormatLeftTime(timeRemaining));
			}else{
				// Closes only when the current view is a BuildSpeedView.
				BuildSpeedView bv=UIManager.GetCurrentView<BuildSpeedView>();
				if(bv!=null){
					UIManager.CloseCurrent();
				}
			}
		}
		
		#region  datachange
		override protected DataType[] DataInterests ()
		{
			return new DataType[] { 
				
				DataType.BUILDINGS,
				DataType.GOODSS
			};
		}
		override protected void HandleDataChange (DataType dataType)
		{
			switch (dataType) {
				 
			case DataType.BUILDINGS:
				RegisterDataHandler (SetQueueData);
				break;
			case DataType.GOODSS:
				RegisterDataHandler (SetShopGoods);
				break;
			case DataType.GOODS_SHOP_LOGS:
				RegisterDataHandler (SetShopGoods);
				break;
			default:
				RegisterDataHandler (SetData);
				break;
			}
		}
		#endregion
		
	}
}
