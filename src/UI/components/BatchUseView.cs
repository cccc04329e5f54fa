/*
 * Lets the player use an owned item in a chosen quantity. BeforeData reads the goods id, demand
 * flag, speed-up type and needed count from the view parameters. SetData looks up the owned stack
 * and its config to set the number slider's range and starting value. UpdateUseNumber stores the
 * slider count and refreshes the total-effect text each time the slider moves. The button handler
 * in Handle sends that count as a plain use, or as a speed-up command chosen from the speed-up
 * type, with a queue id from the view parameters.
 */
using nornera.proto;
using UnityEngine;
using data;
using config;
using System;
using manager;

namespace UI.components {
	public class BatchUseView : BaseView<UIBatchUse> {

		//背包里面数量的sid
		private int _goodsId;
		//需要的物品数量
		private long _needGoodsNumber;
		//是否需要显示小球之外的文本
		private bool _haveDemand;
		//加速类型
		private string _speedUpType;
		//使用的数量
		private int useNumber;
		//使用物品的效果值
		private int effectValue;
		//是否需要显示与需求之间的距离
		private bool _showOutNeed;


		protected override UIBatchUse InitUI () {
			return UIBatchUse.CreateInstance ();
		}
		
		protected override void Handle () {
			this.UI.batchUseButton.onClick.Set (delegate {
				Params paramData;
				// The base payload always carries the goods id and the slider count; each speed-up
				// branch below adds one queue-specific key to this same object.
				Params tempParams=new Params(){ {"goodsId",_goodsId},{"number",useNumber}};
				paramData=tempParams;
				if (!string.IsNullOrEmpty(_speedUpType)) {
					// queueId is read only when a speed-up type is set, so a plain item use does
					// not need that parameter.
					int queueId=Int32.Parse(ViewParam.GetInt("queueId").ToString());
					switch(_speedUpType){
					case "buildSpeedup":

						paramData["buildingId"]=queueId;
						SendCommand(CommandType.SPEEDUP_BUILDING,paramData);
						break;
					case "researchSpeedup":
						paramData["technologyId"]=queueId;
						SendCommand(CommandType.SPEEDUP_TECHNOLOGY,paramData);
						break;
					case "trainSpeedup":
						paramData["recruitId"]=queueId;
						SendCommand(CommandType.SPEEDUP_RECRUIT,paramData);
						break;
					case "healSpeedup":
						paramData["healId"]=queueId;
						SendCommand(CommandType.SPEEDUP_HEAL,paramData);
						break;
					case "troopSpeedup":
					// Troop and rally speed-ups share one command and the same troopId key.
					case "rallyTroopSpeedup":
						paramData["troopId"]=queueId;
						SendCommand(CommandType.SPEEDUP_TROOPS,paramData);
						break;
					case "digTreasureSpeedup":
						paramData["troopsId"]=queueId;
						SendCommand(CommandType.SPEED_UP_DIG_TREASURE,paramData);
						break;
					case "speedup":
						// For the generic speedup type a second parameter picks the command; a
						// value that matches none of the three branches sends nothing.
						var subSpeedUpType=(SubSpeedUpType)ViewParam.GetObject("subSpeedUpType");
						if(subSpeedUpType==SubSpeedUpType.FORGE){
							paramData["armorId"]=queueId;
							SendCommand(CommandType.SPEEDUP_FORGE,paramData);
						}else if(subSpeedUpType==SubSpeedUpType.IDENTIFY){
							// In the identify branch goodsId is overwritten with the queue id, and
							// the count is sent again under acceleratedNumber.
							paramData["acceleratedNumber"]=useNumber;
							paramData["goodsId"]=queueId;
							SendCommand(CommandType.SPEED_UP_BARBARIAN_GOODS,paramData);
						}
						else if(subSpeedUpType == SubSpeedUpType.TIME_TASK){
                            paramData["taskId"] = queueId;
                            SendCommand(CommandType.SPEEDUP_TIME_TASK,paramData);
						}
						break;
					}

				} else {
					//是物品直接使用
					SendCommand(CommandType.DIRECT_USE_GOODS,paramData);
				}
			});
		}
		protected override void BeforeData () {
			_goodsId = ViewParam.GetInt("goodsId");
			_haveDemand = ViewParam.GetBool("demand");
			_speedUpType = ViewParam.GetString ("speedUpType");
			object numberData = ViewParam.GetObject("needGoodsNumber");
			if (numberData != null) {
				int tempNumber;
				// The needed count may arrive as any boxed number. It is parsed from its string
				// form, first as int and then as long for larger values, and it is 0 if neither
				// parse succeeds.
				if(int.TryParse(numberData.ToString(),out tempNumber)){
					_needGoodsNumber=tempNumber;
				}else{
					long.TryParse(numberData.ToString(),out _needGoodsNumber);
				}

			}
		}
		
		protected override void SetData () {
			nornera.proto.Goods tempGoods = data.Data.Inst.GoodsById (_goodsId);
			// If the player no longer owns the goods, nothing is filled in and the slider is never
			// initialised.
			if (tempGoods == null) {
				return;
			}
			string gid = tempGoods.gid;
			config.Goods conifgGoods = Config.Inst.GoodsHash [gid];
			(this.UI.goodsIcon as UIGoodsIcon).InitWithGid (gid);

			UIUitls.Set (this.UI.goodsName, conifgGoods.Name);
			UIUitls.Set (this.UI.ownLabel, tempGoods.number);
			effectValue=conifgGoods.EffectValue??0;

				
			// Only speedup and resource items show the total-effect text in UpdateUseNumber.
			_showOutNeed = conifgGoods.Type.Equals("speedup") || conifgGoods.Type.Equals("resource");

			int canUseMaxNumber= tempGoods.number;
			//宝箱只能接受100个
			if (conifgGoods.Type.Equals ("chest")) {
				canUseMaxNumber=Mathf.Min(canUseMaxNumber,100);
			}

			int needMaxNeed=0;
			//计算需求数量
			if (_haveDemand) {
				//只有加速时数量需要+1
				if(!string.IsNullOrEmpty(_speedUpType)){
					// Worked example: owning 10 with a need of 3 gives a speed-up a slider maximum
					// of 4 and needMaxNeed 3. Without a speed-up type the maximum stays 10 and
					// needMaxNeed is still 3.
					canUseMaxNumber=(int)Mathf.Min(canUseMaxNumber,_needGoodsNumber+1);
				}
				needMaxNeed=(int)Mathf.Min(canUseMaxNumber,_needGoodsNumber);

			}

			//最少使用1个
			int minValue= Mathf.Min(1,canUseMaxNumber);
			//手动的时候最少使用多少个
			int needAtLeast=minValue;
			//最少的时候使用宝箱
			if (conifgGoods.Type.Equals ("chest")) {
				// Chests start the slider at the maximum, which is at most 100. Other items start
				// at the demanded count when one is set, otherwise at 1.
				needAtLeast=canUseMaxNumber;
			}else if (needMaxNeed > 0) {
				needAtLeast=Mathf.Max(needAtLeast,needMaxNeed);
			}
			this.UI.numberSlider.Init (canUseMaxNumber, minValue, needAtLeast, delegate {
				UpdateUseNumber();
			}, false);

			UpdateUseNumber();
		}

		private void UpdateUseNumber(){
			useNumber = this.UI.numberSlider.Number;
			//是否显示与需求之间的距离
			UIUitls.Set(this.UI.totalValueLabel,string.Empty);
			if (_showOutNeed) {
				if(useNumber>0){
					// The product goes to FormatLeftTime for speed-ups and to FormatThousandNumber
					// otherwise; for example, 5 items with an effect value of 60 give 300.
					int useValue=useNumber*effectValue;
					// A count only goes past the need when a demand was passed in. The controller
					// page is set to "true" or "false" from this flag.
					bool isOutNeed = _haveDemand && useNumber > _needGoodsNumber;
					this.UI.isOutNeed.selectedPage = isOutNeed.ToString ().ToLower ();
					LocaleKey needHint= isOutNeed?LocaleKey.BatchUse_outOfNeed:LocaleKey.BatchUse_useValue;
					if(!string.IsNullOrEmpty(_speedUpType)){
						UIUitls.Set(this.UI.totalValueLabel,LocaleText(needHint,GameUtils.FormatLeftTime(useValue)));
					}else{
						UIUitls.Set(this.UI.totalValueLabel,LocaleText(needHint,GameUtils.FormatThousandNumber(useValue)));
					}
				}
			}
		}
	}
}
