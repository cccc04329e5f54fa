/*
 * Lists the buildings that can be placed on a chosen land, marks those whose prerequisites are
 * unmet, and opens the build screen for the selection. SetData builds the list from the land's
 * allowed ids, or from every configured building, and skips ids that have reached their count
 * limit. It then sorts buildable ones first and auto-clicks the first row. Clicking a row stores
 * selectedBid, gates the build button for locked rows and previews the building on the land, and
 * OnClose removes that preview.
 */
using System.Collections.Generic;
using config;
using FairyGUI;
using UnityEngine;
using data;
using manager;

namespace UI.building
{
  public class BuildView: BaseView<UIBuild>
  {

  private string landId;
    private string selectedBid;
    private List<AllowBuildingInfo> allowBuildingList;

    public BuildView(): base()
    {
    }


    protected override void Handle()
    {
      UI.buildButton.onClick.Set(()=>
      {
          // fromSelection true makes BuildUpgradeView leave the land preview for this view to
          // clear.
          Params data = new Params ()
          {
            {"bid", selectedBid},
            {"landId", landId},
            {"type","build"},
            {"fromSelection",true}
          };

          UIManager.OpenFull<BuildUpgradeView>(data);

      });
        
    }
    
    protected override UIBuild InitUI()
    {
      return UIBuild.CreateInstance ();
    }
    
    protected override void BeforeData()
    {
      UIUitls.SetList(UI.buildingList,RenderBuildingListItem,(EventContext context)=>
      {
        // Selecting a row locks the build button when the row is locked and previews the building
        // on the land.
        UIBuildItem item=(UIBuildItem)context.data;
        selectedBid=item.bid;
        UI.buildButton.touchable=!item.locked;
        UI.buildButton.grayed=item.locked;
        ObjectUtils.CitySceneLogic().TemporaryAddBuildingObject(landId,selectedBid);
      });
        
    }

    public override BackgroundOption Background()
    {
      return BackgroundOption.BUILD;
    }

    /**显示建筑*/
    protected override void SetData()
    {
        landId=ViewParam.GetString("landId");
        allowBuildingList=new List<AllowBuildingInfo>();
        string allowBuildings=Config.Inst.LandHash[landId].AllowBuildings;
        HashSet<string> maxNumberBids=BuildingCommon.Inst.MaxNumberBuildings();
        // A null or empty AllowBuildings string lets every configured building be offered.
        if (allowBuildings != null && !allowBuildings.Equals(string.Empty)) {

           string[] arrays=allowBuildings.Split(',');
           foreach (string bid in arrays) {
              if (maxNumberBids.Contains(bid)) {
                continue;
              }
              allowBuildingList.Add(CheckPreConds(bid));
           }
        }else{
          foreach (string bid in Config.Inst.BuildingHash.Keys()) {
              if (maxNumberBids.Contains(bid)) {
                continue;
              }
              allowBuildingList.Add(CheckPreConds(bid));
           }
        }

        // List.Sort is not stable, so ties are ordered by original position in the list; IndexOf makes this
        // quadratic in the list size.
        List<AllowBuildingInfo> originalOrder=new List<AllowBuildingInfo>(allowBuildingList);
        allowBuildingList.Sort((AllowBuildingInfo a,AllowBuildingInfo b)=>{
          // bool.CompareTo ranks false below true, so negating it puts buildable rows first.
          // Example: buildable a, locked b gives -(true.CompareTo(false)) = -1, so a comes first.
          var result= -a.canBuild.CompareTo(b.canBuild);
          if(result==0)
          {
            int indexOfA=originalOrder.IndexOf(a);
            int indexOfB=originalOrder.IndexOf(b);
            result=indexOfA.CompareTo(indexOfB);
          }
          return result;
        });

        UI.buildingList.numItems=allowBuildingList.Count;
        if (allowBuildingList.Count > 0) {
          // Invoking the first row's click handler selects it, sets the button state and shows its
          // preview without user input.
          UI.buildingList.GetChildAt(0).onClick.Call();
        }

    }

    #region 检测前置条件
    private AllowBuildingInfo CheckPreConds(string bid)
    {
      
      AllowBuildingInfo result=new AllowBuildingInfo(){bid=bid,canBuild=true};
      // The castle level limit is checked first. Only when it passes are the level-1 building
      // requirements checked, and only the first unmet one is recorded. Example: castle limit 10
      // with castle max level 8 gives canBuild false, the castle as requireBid and requireLevel
      // 10.
      int castleLimitLv=BuildingCommon.Inst.CastleLevelLimitBuild(bid);

      int castlelv=BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.CastleId);
      
      if (castleLimitLv > 0 && castlelv  < castleLimitLv) //城堡等级限制建造
      {
        result.canBuild=false;
        result.requireBid=Config.Inst.BuildingIds.CastleId;
        result.requireLevel=castleLimitLv;
      }else{
        List<BuildingUpgrade> upgradeArray=Config.Inst.BuildingUpgradeHashList[bid].Array;
        if(upgradeArray.Count>0)
        {
          BuildingUpgrade buildUpgradeLv1=upgradeArray[0];
          if (!string.IsNullOrEmpty(buildUpgradeLv1.BuildingConds)) 
          {
            string[] bids=buildUpgradeLv1.BuildingConds.Split(',');
            // BuildingConds and BuildingLevelConds are matched by position, so the levels list
            // needs at least as many entries.
            string[] levels=buildUpgradeLv1.BuildingLevelConds.Split(',');
            for (int i = 0; i < bids.Length; i++)
            {
                int level=BuildingCommon.Inst.GetBuildingMaxLevel(bids[i]);
                int requireLv=int.Parse(levels[i]);
                // Example: a requirement of level 5 when the highest owned is 4 locks the row with
                // that bid and 5; later entries are not checked.
                if (level  < requireLv) 
                {
                  result.canBuild=false;
                  result.requireBid=bids[i];
                  result.requireLevel=requireLv;
                  break;
                }
            }
          }
        }
      }
      return result;
    }
    #endregion
    /**Item的渲染方法*/  
    private void RenderBuildingListItem( int index , GObject obj)
    {
      var item= obj as UIBuildItem;
      // Guards against the list not being set yet or being shorter than the index.
      if (allowBuildingList != null && index < allowBuildingList.Count) {
          AllowBuildingInfo buildInfo=allowBuildingList[index];
          item.InitWithBid(buildInfo);
      }
    }

    #region 指引相关
    public override void OnOpen()
    {
      base.OnOpen();
      string bid = ViewParam.GetString("pointBid");
      if (!string.IsNullOrEmpty(bid))
      {
        PointTo(bid);
      }
    }

    public void PointTo(string bid)
    {
      GObject[] array = UI.buildingList.GetChildren();
      for (int i = 0; i < array.Length; i++)
      {
        var gobj = array[i];
        var item = gobj as UIBuildItem;
        if (item != null && item.bid.Equals(bid))
        {
          // The first row is the one SetData already selects, so the pointer goes straight to the
          // build button. Later rows are scrolled into view, selected by invoking their click, and
          // then pointed at.
          if (i > 0)
          {
            UI.buildingList.ScrollToView(i, true);
            item.onClick.Call();
            Finger(item, Direct.RIGHT);
          }
          else{
            Finger(UI.buildButton, Direct.CENTER);
          } 
          break;
        }
      }
    }


    protected override DataType[] DataInterests()
    {
      return new DataType[]{DataType.BUILDINGS};
    }

    public override void OnClose()
    {
      base.OnClose();
      
      // The scene logic can be null, so the preview removal is guarded.
      CitySceneLogic logic =ObjectUtils.CitySceneLogic();
      if (logic != null) {
       
        logic.TemporaryAddBuildingObject(landId,null);
      }
    }
#endregion
  }
}
