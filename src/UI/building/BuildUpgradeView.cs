/*
 * Shows the cost, time and benefit screen for either placing a new building on a land ("build") or
 * raising an existing one ("upgrade"), and sends the start command. BeforeData reads the view
 * parameters into the id fields. SetData then derives the level and refills both lists, and the
 * list render callbacks read the lists those fills store, so SetBenefitDatas and SetUpgradeDatas
 * must run before the lists draw. The normal build button passes through CheckExtraQueue before
 * sending, while the instant button sends at once. Data-change events rerun either the full fill
 * or only the cost part.
 */
using System.Collections.Generic;
using config;
using nornera.proto;
using FairyGUI;
using buff;
using UnityEngine;
using data;
using manager;
using UnityEngine.UI;

namespace UI.building
{
  public class BuildUpgradeView: BaseView<UIBuildUpgrade>
  {
    public BuildUpgradeView(): base()
    {

    }

    /// <summary>
    /// Set only in upgrade mode, from the "buildingId" parameter; in build mode it keeps its
    /// default value of 0.
    /// </summary>
    private int _buildingId;
    /** 类型*/
    private string _bid;
    /** 土地ID*/
    private string _landId;
    /** 页面类型*/
    private string _type;
    /** 需要快速建造的钻石数量*/
    private int _needDiamondNum;
    /** 等级*/
    private int _level;
    /** 当前显示的benifit列表*/
    private System.Collections.Generic.List<BuildingBenifitData> _currBenifitList;
    /** 显示的升级消耗列表*/
    private System.Collections.Generic.List<BuildingUpgradeData> _upgradeDataList;


    /// <summary>
    /// Diamond cost of instant completion as last computed by SetTimeAndDiamond; SetData resets it
    /// to 0, and it stays 0 when the building is already at max level.
    /// </summary>
    public int needDiamondNum
    {
      get{ return _needDiamondNum; }
    }

    protected override UIBuildUpgrade InitUI()
    {
      return UIBuildUpgrade.CreateInstance();
    }

    public override BackgroundOption Background()
    {
      return BackgroundOption.BUILD;
    }

    /// <summary>
    /// onClick.Set replaces earlier handlers, so calling Handle again does not stack clicks. The
    /// normal-build lambdas read the fields at click time, but the instant-build parameter
    /// dictionaries are filled now, when Handle runs.
    /// </summary>
    protected override void Handle()
    {
      
      if(_type.Equals("build")){
        UI.buildButton.onClick.Set((EventContext context )=>{
          if(!CheckExtraQueue()){
            return;
          }
           Params data=new Params(){
            {"landId",_landId},
            {"bid",_bid},
            {"immediately",false},
           };

          SendCommand(CommandType.START_BUILDING,data);
        });
         
         // The instant path is registered with immediately set to true and without the
         // CheckExtraQueue gate.
         var data2=new Params(){
            {"landId",_landId},
            {"bid",_bid},
            {"immediately",true},
          };
         RegisterButton(UI.fastBuildButton,CommandType.START_BUILDING,data2);
      }
      else if(_type.Equals("upgrade"))
      {
        UI.buildButton.onClick.Set((EventContext context)=>{
          if(!CheckExtraQueue()){
            return;
          }
            Params data=new Params()
            {
                {"buildingId",_buildingId},
                {"immediately",false},
            };
            // Upgrades identify the building by its id, not by land and bid.
            SendCommand (CommandType.UPGRADE,data);
        });
         
        var _data=new Params(){
            {"buildingId",_buildingId},
            {"immediately",true},
        };

        RegisterButton(UI.fastBuildButton,CommandType.UPGRADE,_data);
        
      }

    }

    /** 检查 扩展队列 条件*/
    private bool CheckExtraQueue(){
      /** 用户当前是否已经开启扩展队列
      **/
      string vipId = config.Config.Inst.VIPUnlockIds.ExtraBuildQueueId;
      // Players whose VIP level reaches the unlock level of the extra build queue skip the rest of
      // the check and may always send.
      int level = config.Config.Inst.VIPUnlockHash[vipId].UnlockLevel;
      //是否足够vip等级
      if(Data.Inst.User.vipLevel >= level){
        return true;
      }

      // Counts the active queue entries and looks for one already running on the extra queue.
      List<nornera.proto.Building> lists = BuildingCommon.Inst.GetBuildingQueues();
      int queueLength = lists.Count;
      int maxQueue = BuildingBuff.Inst.MaxBuildingQueue();

      bool hasUnlock = false;
      foreach (var item in lists)
      {
          if (item.queue == nornera.proto.Building.BuildingQueue.QUEUE_EXTRA)
          {
              hasUnlock = true;
              break;
          }
      }

      // The build time is compared with the time left on the extra queue only when at least one
      // building is queued, the count sits exactly one below the buffed maximum, and nothing uses
      // the extra queue yet. Example: max 2, one queued, adjusted time 300 s, extra queue ends in
      // 200 s: 301 > 200, so the purchase window opens with needTime 300 and no command is sent.
      if(queueLength > 0 && queueLength == maxQueue - 1 && !hasUnlock){

        // Uses the row at the current level, the same row SetTimeAndDiamond prices.
        BuildingUpgrade buildLvUpgrade=Config.Inst.BuildingUpgradeHashList[_bid][_level];
        int time =BuildingCommon.Inst.BuildingRealTime(buildLvUpgrade.Time);
        if ( time + 1  >  Data.Inst.City.extraBuildQueueEndTime - GameUtils.NowUTC() )
        {
          Params data = new Params(){
            {"needTime" , time },
          };
          manager.UIManager.Inst.OpenWindow<UI.main.ExtraBuildingQueueAddView>(data);
          return false;
        }
      }
      return true;
    }

    protected override void BeforeData()
    {
      MusicUtils.SetButtonSound(UI.buildButton,"forge",false);
      MusicUtils.SetButtonSound(UI.fastBuildButton,"forge",false);
      // Build mode takes bid and land from the parameters; upgrade mode resolves bid from the
      // owned building. Any other type leaves both unset.
      _type=ViewParam.GetString("type");
      if(_type.Equals("build"))
      {
        _bid=ViewParam.GetString("bid");
        _landId=ViewParam.GetString("landId");
      }
      else if(_type.Equals("upgrade"))
      {
        _buildingId=ViewParam.GetInt("buildingId");
        nornera.proto.Building building= data.Data.Inst.BuildingById(_buildingId);
        _bid=building.bid;
      }
      // Both lists get click handlers that do nothing; the rows act only through their own
      // buttons.
      UIUitls.SetList(UI.benefitList,RenderBenefitListItem,(EventContext context)=>
      {
        return;
      });
      UIUitls.SetList(UI.requireList,RenderUpgradeListItem,(EventContext context)=>
      {
        return;
      });
    }

    protected override void SetData()
    {
       this._needDiamondNum=0;

       // The page must be set to the view type before SetBenefitDatas, which branches on
       // selectedPage. SetUpgradeDatas may later switch it to "maxLevel".
       UI.type.SetSelectedPage(_type);
       nornera.proto.Building building= data.Data.Inst.BuildingById(_buildingId);
        // _level updates only when a building is found; otherwise it keeps its earlier value,
        // which is 0 on a fresh view.
        if (building!=null) {
           _level=building.level;
        }
       SetBenefitDatas();
       SetUpgradeDatas();
    }
    
    /** 设置权益的list*/
    private void  SetBenefitDatas (){

      // Build mode lists level-1 values as they would be once built; upgrade mode lists the
      // current level with next-level values.
      if(UI.type.selectedPage.Equals("build"))
      {
        _currBenifitList=BuildingCommon.Inst.GetBenefitsList(_bid,1);
      }
      else{
        _currBenifitList=BuildingCommon.Inst.GetBenefitsList(_bid,_level);
      }

      // Walks backward so RemoveAt does not shift entries not yet visited. It drops the
      // wounded-capacity field and every entry whose change is zero. Examples: upgrade with value
      // 10 and nextValue 12 gives 2 and is kept; a null nextValue gives 0 and is dropped; build
      // with value 5 gives 5 and is kept.
      for (int i = _currBenifitList.Count-1; i >=0 ; i--)
      {
        var item=_currBenifitList[i];
        if (item.field.Equals(Config.Inst.BuildingDetailFuncIds.WoundedTotalCapacityId)) {
            _currBenifitList.RemoveAt(i);
            continue;
        }
        float diffValue = 0;
        if (UI.type.selectedPage.Equals("build"))
        {
          diffValue=float.Parse(item.value.ToString());
        }
        else if(item.nextValue!=null)
        {
          diffValue=float.Parse(item.nextValue.ToString())-float.Parse(item.value.ToString());
        }

        // Both comparisons together hold only when diffValue equals zero.
        if (diffValue >=0 && diffValue <= 0) {
          _currBenifitList.RemoveAt(i);
        }
      }

      UI.benefitList.numItems=_currBenifitList.Count;

      // The text benefit is always taken for the next level, _level + 1.
      string wordBenefit=BuildingCommon.Inst.GetWordBenefit(_bid,_level+1);
      UI.otherBenefitDesc.title=wordBenefit;
      UI.benefitGp.EnsureBoundsCorrect();
      
    }

    /** 设置升级 消耗*/

    private void SetUpgradeDatas()
    {

      // At or above max level, the page switches, the requirement list empties, and cost and time
      // are not computed, so the diamond count stays at the 0 SetData set.
      if (_level >= BuildingCommon.Inst.GetBuildingUpgradeMaxLevel(_bid)) {

        UI.type.selectedPage="maxLevel";
        UI.requireList.numItems=0;
        return;
      }

      _upgradeDataList=BuildingCommon.Inst.GetBuildingUpgradeList(_bid,_level);
      // Setting numItems runs RenderUpgradeListItem for each row, which reads _upgradeDataList, so
      // the list must be assigned first.
      UI.requireList.numItems=_upgradeDataList.Count;
      SetTimeAndDiamond();
      // Removes any guide pointer left by ShowFingerWhenQueueFull.
      ClearFinger();
    }
    
    /**Benefit item的渲染方法*/  
    private void RenderBenefitListItem( int index , GObject obj)
    {
      var item= obj as UIBenefitItem;
      var benefit= _currBenifitList[index];
      
      // Uses the same rule as SetBenefitDatas, so every drawn row has a nonzero change.
      float diffValue = 0;
      if (UI.type.selectedPage.Equals("build"))
      {
        diffValue=float.Parse(benefit.value.ToString());
      }
      else if(benefit.nextValue!=null)
      {
        diffValue=float.Parse(benefit.nextValue.ToString())-float.Parse(benefit.value.ToString());
      }

      item.InitWithBenift(benefit,diffValue);
    }

    /**Upgrade item的渲染方法*/  
    private void RenderUpgradeListItem( int index , GObject obj)
    {
      var item= obj as UIUpgradeItem;
      var upgradeData= _upgradeDataList[index];
      // The type string picks the item initializer. queue, preGoods and resources parse the value
      // as an int, and preBuildings passes it as text. A row of any other type is left as it was.
      if(upgradeData.type.Equals("queue")){
        int value=int.Parse(upgradeData.value.ToString());
        item.InitWithQueue(upgradeData.key,value);
      }else if( upgradeData.type.Equals("preBuildings")){
        string value=upgradeData.value.ToString();
        item.InitWithPreBuilding(upgradeData.key,value);
      }else if( upgradeData.type.Equals("preGoods")){
        int value=int.Parse(upgradeData.value.ToString());
        item.InitWithPreGoods(upgradeData.key,value);
      }else if( upgradeData.type.Equals("resources")){
        int value=int.Parse(upgradeData.value.ToString());
        item.InitWithRes(upgradeData.key,value);
      }

    }

    /** 设置时间以及快速建造所需钻石*/
    private void SetTimeAndDiamond()
    {
      #region 钻石计算
      /** 先要做 计算钻石的逻辑*/
      BuildingUpgrade result=Config.Inst.BuildingUpgradeHashList[_bid][_level];
      // The instant cost adds three parts: diamonds for the buff-adjusted build time, diamonds for
      // the adjusted food, wood, rock and iron via CheckResourceToDiamond, and a conversion for
      // each required goods item.
      long food=(long)BuildingCommon.Inst.ResourceRealNum(result.Food);
      long wood=(long)BuildingCommon.Inst.ResourceRealNum(result.Wood);
      long rock=(long)BuildingCommon.Inst.ResourceRealNum(result.Rock);
      long iron=(long)BuildingCommon.Inst.ResourceRealNum(result.Iron);
      int buildTime=BuildingCommon.Inst.BuildingRealTime(result.Time);

      _needDiamondNum=BuildingCommon.Inst.BuildingRealDiamond(buildTime);

      int resourceNeedDiamond=CommonBuff.Inst.CheckResourceToDiamond(food,wood,rock,iron,0);
      _needDiamondNum+=resourceNeedDiamond;

      string goodsConds=result.GoodsConds;
      string goodsNumConds=result.GoodsNumConds;

      // GoodsConds and GoodsNumConds are comma lists matched by position. The count comes from the
      // goods list, so the number list needs at least as many entries. Example: two goods with
      // counts 3 and 1 give two CheckGoodsToDiamond calls, with 3 and with 1, both added to the
      // total.
      string[] goodsConditions= string.IsNullOrEmpty(goodsConds)?null:goodsConds.Split(',');
      string[] goodsNumConditions= string.IsNullOrEmpty(goodsNumConds)?null:goodsNumConds.Split(',');
      var gCount= string.IsNullOrEmpty(goodsConds)?0:goodsConditions.Length;

      for (int i = 0; i < gCount; i++)
      {
          _needDiamondNum+=CommonBuff.Inst.CheckGoodsToDiamond(goodsConditions[i],int.Parse(goodsNumConditions[i]));
      }

      GTextField diamLabel = (UI.fastBuildButton as GComponent).GetChild("label") as GTextField;
      // A total of zero or less shows the localized "free" text instead of a number.
      if (_needDiamondNum > 0)
      {
        UIUitls.Set (diamLabel, _needDiamondNum);
      }
      else
      {
        UIUitls.Set (diamLabel, LocaleText(LocaleKey.Common_free));
      }
      #endregion

      #region 时间labels  快速建造/建造按钮 
      // When BuildingCanFastBuild is false, both buttons are disabled and grayed together.
      bool canBuild= BuildingCommon.Inst.BuildingCanFastBuild(_bid,_level);
      UI.fastBuildButton.touchable=canBuild;
      UI.fastBuildButton.grayed=!canBuild;
      UI.buildButton.touchable=canBuild;
      UI.buildButton.grayed=!canBuild;

      GTextField buildLabel = (UI.buildButton as GComponent).GetChild("label") as GTextField;
      if (canBuild) {
        // The original-time label shows only when buffs changed the time. Example: config 600,
        // adjusted 540: the label shows 600 formatted, and the button shows 540.
        UI.originBuildTime.visible=!(buildTime==result.Time);
        UIUitls.Set (UI.originBuildTime,LocaleText(LocaleKey.Common_original,GameUtils.FormatLeftTime(result.Time)));
        UIUitls.Set (buildLabel,GameUtils.FormatLeftTime(buildTime));
      }else{
        UI.originBuildTime.visible=false;
        UIUitls.Set(buildLabel,"??");
      }
      #endregion

    }

    public void ShowFingerWhenQueueFull(RetCode code)
    {
      // Maps the failure code to the requirement type string that UIUpgradeItem.type uses. The
      // four resource shortages and the crystal shortage all map to "resources"; any other code
      // leaves type null, and nothing is pointed at.
      string type = null;
      if (code == RetCode.BUILDING_QUEUE_FULL)
      {
        type = "queue";
      }
      else if (code == RetCode.BUILDING_PRE_COND)
      {
        type = "preBuildings";
      }
      else if (code == RetCode.GOODS_PRE_COND)
      {
        type = "preGoods";
      }
      else if (code == RetCode.FOOD_SHORTAGE || code == RetCode.WOOD_SHORTAGE 
      || code == RetCode.ROCK_SHORTAGE || code == RetCode.IRON_SHORTAGE || code == RetCode.CRYSTAL_SHORTAGE)
      {
        type = "resources";
      }

      LogUtils.D(">>>>>>>>>>>>>>>>>>>type="+type);


      GObject[] array = UI.requireList.GetChildren();

      if (type != null)
      {
        int index = 0;
        // Stops at the first row of that type whose condition is unmet. For queue rows it points
        // at the free button when visible, else at the speed button.
        foreach (var obj in array)
        {
          var item = (UIUpgradeItem)obj;

          if (item.type.Equals(type) && item.IsConditionNotMeet())
          {
            if (type == "queue")
            {
              if (item.freeButton.visible)
              {
                Finger(UI, item.freeButton, Direct.UP);
              }
              else if (item.speedButton.visible)
              {
                Finger(UI, item.speedButton, Direct.UP);
              }
            }
            else if (type == "preBuildings")
            {
              Finger(UI, item.gotoButton, Direct.UP);
              // Halves the item's horizontal scale while the pointer is shown.
              item.scaleX = 0.5f;
            }
            else if (type == "preGoods")
            {
              Finger(UI, item.plusButton, Direct.UP);
            }
            else if (type == "resources")
            {
              Finger(UI, item.plusButton, Direct.UP);
            }

            // A one-shot timer after 4 seconds clears the pointer and restores scaleX to 1 on the
            // captured item.
            Timers.inst.Add(4, 1, delegate(object param) { ClearFinger(); item.scaleX = 1f; });

            

            break;
          }
          index++;
        }
      }
    }

    /// <summary>
    /// Forwards the periodic tick to every requirement row so their timers advance; it is skipped
    /// while UI is null.
    /// </summary>
    public override void TimeProgress()
    {
      if (UI != null)
      {
        GObject[] array = UI.requireList.GetChildren();

        foreach (var obj in array)
        {
          var item = (UIUpgradeItem)obj;
          
          item.TimeProgress();
        }
      }
    }

    public override void OnClose()
    {
      base.OnClose();
      // Clears the temporary building preview on the land only for a build opened directly. When
      // opened from BuildView, fromSelection is true and BuildView's own OnClose clears it.
      if(_landId!=null && !ViewParam.GetBool("fromSelection")){
        
       CitySceneLogic logic =ObjectUtils.CitySceneLogic();
        if (logic != null) {
        
          logic.TemporaryAddBuildingObject(_landId,null);
        }
      }
    }

    protected override DataType[] DataInterests()
    {
      return new DataType[]{DataType.BUILDINGS,DataType.CITY,DataType.GOODSS};
    }

    protected override void HandleDataChange(DataType dataType)
    {
      // All changes are ignored once the building at _buildingId is at max level. City and goods
      // changes refill only the requirement rows and costs, and building changes rerun the full
      // SetData.
      if (BuildingCommon.Inst.BuildingIsMaxLevel(data.Data.Inst.BuildingById(_buildingId)))
      {
        return;
      }
      switch (dataType)
      {
      case DataType.CITY:
        RegisterDataHandler(SetUpgradeDatas);
        break;
      case DataType.GOODSS:
        RegisterDataHandler(SetUpgradeDatas);
        break;
      default:
        RegisterDataHandler(this.SetData);
        break;
      }
    
    }

   
}
}
