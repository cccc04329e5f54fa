/*
 * Runs the barracks screen for one building, where the player browses soldiers of four types in a
 * looping carousel and recruits them. Handle wires the buttons and scroll events. BeforeData picks
 * a starting type and scroll position for each type from the last training record, the cached
 * choice or the highest unlocked star. Scrolling rescales the items and sets selectSoldier to the
 * item after the first one in view. ControlStateShow then chooses the queue, unlock or recruit
 * panel, and the slider count drives the resource rows, the time and the diamond price. Data
 * changes refresh only the affected part, and Dispose stores the current type and index.
 */
namespace UI.military
{
  using System.Collections.Generic;
  using UI.components;
  using UnityEngine;
  using FairyGUI;
  using buff;
  using nornera.proto;
  using data;
  using config;
  using UI.quest;

  using UI.technology;
  using UI.castle;

  /// <summary>
  /// Recruit and cancel actions go out as commands keyed by buildingId, and the screen redraws from
  /// the data changes that follow.
  /// </summary>
  public class BarracksView : BaseView<UIMilitary>
  {
    /// <summary>
    /// Read from the view parameters in BeforeData; it keys the recruit queue lookup, the training
    /// limit and the local records.
    /// </summary>
    private int    buildingId;

    /// <summary>
    /// Used as the slider maximum and to clamp the default recruit number; it is zero when the
    /// slider is first created, until SetTrainingLimit sets the real value.
    /// </summary>
    private int    trainingLimit;
    /// <summary>
    /// Last slider value, sent as "number" by both recruit buttons.
    /// </summary>
    private int    trainCount;

    /// <summary>
    /// Child index (not item index) of the item nearest the viewport centre, set by DoSpecialEffect
    /// and compared with a clicked child's index to decide the scroll direction.
    /// </summary>
    private int    _curIndexInView;

    /// <summary>
    /// Cleared by SetData and rebuilt in SetTimeAndDiamond as the diamonds for the time plus the
    /// diamonds for any resource shortfall.
    /// </summary>
    private int    _needDiamondNum;

    /// <summary>
    /// Set only by UpdateSoldierInfo; most handlers dereference it, so DoSpecialEffect must have
    /// run before them.
    /// </summary>
    private config.Soldier selectSoldier;
    /// <summary>
    /// Soldier configs of the selected type; a list item index maps directly into it.
    /// </summary>
    private List<config.Soldier> configSoldierList;
    /// <summary>
    /// Per type, the index passed to ScrollToView when that type is shown; a negative value means
    /// the last item.
    /// </summary>
    private Dictionary<string, int> lastChooseFisrtIdxDict;

    public int needDiamondNum
    {
      get
      {
        return this._needDiamondNum;
      }
    }

    protected override UIMilitary InitUI()
    {
      return UIMilitary.CreateInstance();
    }

    protected override void Handle()
    {
      // Every scroll step rescales the items and reselects the soldier, while the panel below is
      // rebuilt only when scrolling ends.
      this.UI.soldierList.list.scrollPane.onScroll.Add(this.DoSpecialEffect);
      this.UI.soldierList.list.scrollPane.onScrollEnd.Add(this.ControlStateShow);
      this.UI.radioGroup.onChanged.Add(this.SoldierTypeOnClick);

      this.UI.leftArrow.onClick.Set(() =>
      {
        this.UI.soldierList.list.scrollPane.ScrollLeft(1, true);

      });

      this.UI.rightArrow.onClick.Set(() =>
      {
        this.UI.soldierList.list.scrollPane.ScrollRight(1, true);

      });

      // The normal and fast recruit buttons send the same command and differ only in the
      // "immediately" flag.
      this.UI.recruitButton.onClick.Set(() =>
      {
        Params _params = new Params();
        _params.Add("buildingId", buildingId);
        _params.Add("sid", this.selectSoldier.Id);
        _params.Add("number", this.trainCount);
        _params.Add("immediately", false);
        this.SendCommand(CommandType.RECRUIT_SOLDIER, _params);
      });

      this.UI.fastRecruitButton.onClick.Set(() =>
      {
        this.ClearFinger();

        Params _params = new Params();
        _params.Add("buildingId", buildingId);
        _params.Add("sid", this.selectSoldier.Id);
        _params.Add("number", this.trainCount);
        _params.Add("immediately", true);
        this.SendCommand(CommandType.RECRUIT_SOLDIER, _params);
      });

      // Cancels this building's queue; a confirmation carrying the return ratio is shown only when
      // StopRecruitReturnRatio is below 100, otherwise the cancel is sent at once.
      this.UI.redoButton.onClick.Set(() =>
      {
        SoldierRecruit _queue = Data.Inst.SoldierRecruitByBuildingId(buildingId);
        if (_queue != null)
        {
          Params _params = new Params();
          _params.Add("recruitId", _queue.id);
          if (Config.Inst.Constants.StopRecruitReturnRatio < 100)
          {
            this.Confirm(MessageKey.Barracks_cancel, () =>
            {
              this.SendCommand(CommandType.CANCEL_RECRUIT, _params);
            }, null, Config.Inst.Constants.StopRecruitReturnRatio);
          }
          else
          {
            this.SendCommand(CommandType.CANCEL_RECRUIT, _params);
          }
        }
      });

      this.UI.speedButton.onClick.Set(() =>
      {
        SoldierRecruit _queue = Data.Inst.SoldierRecruitByBuildingId(buildingId);
        if (_queue != null)
        {
          Params _params = new Params();
          _params.Add("queueId", _queue.id);
          UIManager.OpenFull<TrainSpeedView>(_params);
        }
      });

      this.UI.detailButton.onClick.Set(() =>
      {
        Params _params = new Params();
        _params.Add("sid", this.selectSoldier.Id);
        _params.Add("barracksView", this);
        UIManager.OpenWindow<SoldierDetailView>(_params);
      });

      // Only rendered children are searched, so nothing happens if the selected soldier has no
      // item on screen or its unlock tech has no technology type.
      this.UI.gotoButton.onClick.Set(() =>
      {
        UISoldierItem item = GetItemWithSid(this.selectSoldier.Id);
        if (item == null)
        {
          return;
        }

        string technologyType =  AcademyCommon.Inst.FindTechnologyType(item.unlockTech);

        if ( !string.IsNullOrEmpty(technologyType) )
        {
          Params _params = new Params();
          _params.Add("typeId", technologyType);
          _params.Add("pointTid", item.unlockTech);
          UICommon.Inst.GotoView<TechnologyTreeView>( _params );
        }
      });

      this.UI.armysButton.onClick.Set(( EventContext context )=>
      {
        GObject btn = context.sender as GObject;

        var popup = UIArmyInfoPopup.CreateInstance();
        popup.Init(null);
        this.Popup(popup, btn);
      });
    }

    protected override void BeforeData()
    {
      this.buildingId = this.ViewParam.GetInt("buildingId");

      // Virtual looping list: a child index and an item index differ, and only the visible items
      // exist as children.
      this.UI.soldierList.list.SetVirtualAndLoop();

      this.UI.soldierList.list.SetList(this.RenderSoldierListItem, ( EventContext context )=>
      {
        var item = context.data as UISoldierItem;
        var list = context.sender as GList;
        int itemIndex = list.GetChildIndex(item);
        // A click on a neighbour of the centred item scrolls one step toward it; a click on the
        // centred item does nothing.
        if (this._curIndexInView > itemIndex)
        {
          this.UI.soldierList.list.scrollPane.ScrollLeft(1, true);
        }
        else if (this._curIndexInView < itemIndex)
        {
          this.UI.soldierList.list.scrollPane.ScrollRight(1, true);
        }
      }, false);

      //设定每个兵种的加滚动位置信息
      string sid             = LocalData.Inst.GetBarracksSid(buildingId);//上次训练的兵种
      // Star - 2 is used as the first visible index, because the selected item is the one after
      // the first in view, so the soldier at index Star - 1 becomes selected.
      string lastTrainingSolideType = string.Empty;
      int lastTrainingIdx = -1;

      // The saved sid is used only when the local record belongs to the logged-in user.
      if (!string.IsNullOrEmpty(sid) && Data.Inst.User.uid == LocalData.Inst.LocalUid) // 必须是同一个账号，避免账号切换是不小心出错
      {
        lastTrainingSolideType = Config.Inst.SoldierHash[sid].Type;
        lastTrainingIdx = Config.Inst.SoldierHash[sid].Star - 2;
      }
      string lastRecordingType = LocalCache.Inst.BarracksSoldierType(buildingId);
      this.lastChooseFisrtIdxDict = new Dictionary<string, int>();
      string[] _soldierTypes = new string[] { "infantry", "cavalry", "master", "siege" };
      // For each type, _idx becomes the highest Star among soldiers that need no tech or whose
      // tech is in STATE_NORMAL, with a minimum of 1; for example, unlocked stars 1–3 give _idx 3,
      // a first index of 1 and a selected index of 2.
      foreach (string _type in _soldierTypes)
      {
        int _idx = 1;
        List<config.Soldier> soldierList;
        Config.Inst.soldierTypeDict.TryGetValue(_type, out soldierList);
        if (soldierList != null)
        {
          foreach (config.Soldier _soldier in soldierList)
          {
            if (!string.IsNullOrEmpty(_soldier.UnlockTech))
            {
              nornera.proto.Technology _tech = Data.Inst.TechnologyByTid(_soldier.UnlockTech);
              if (_tech != null && _tech.state == nornera.proto.Technology.TechnologyState.STATE_NORMAL)
              {
                _idx = Mathf.Max(_idx, _soldier.Star);
              }
            }
            else
            {
              _idx = Mathf.Max(_idx, _soldier.Star);
            }
          }
        }
        // Priority: the last trained type uses its trained index, the last viewed type uses the
        // cached index, and any other type uses the highest unlocked star.
        if (_type.Equals(lastTrainingSolideType))
        {
          this.lastChooseFisrtIdxDict[_type] = lastTrainingIdx;
        }
        else if (_type.Equals(lastRecordingType))
        {
          this.lastChooseFisrtIdxDict[_type] = LocalCache.Inst.BarracksSoldierFirstIdx(buildingId);
        }
        else
        {
          this.lastChooseFisrtIdxDict[_type] = _idx - 2;
        }
      }

      this.UI.infantryButton.InitWithType(_soldierTypes[0], buildingId);
      this.UI.cavalryButton.InitWithType(_soldierTypes[1], buildingId);
      this.UI.masterButton.InitWithType(_soldierTypes[2], buildingId);
      this.UI.instrumentButton.InitWithType(_soldierTypes[3], buildingId);

      // The same priority picks the opening tab, with infantry as the fallback.
      if (!string.IsNullOrEmpty(lastTrainingSolideType))
      {
        this.UI.radioGroup.SetSelectedPage(lastTrainingSolideType);
      }
      else if (!string.IsNullOrEmpty(lastRecordingType))
      {
        this.UI.radioGroup.SetSelectedPage(lastRecordingType);
      }
      else
      {
        this.UI.radioGroup.SetSelectedPage("infantry");
      }

      //判别是否要切换到指定兵种
      Params param = LocalCache.Inst.UIContextParams;
      // A pending TRAIN_SOLDIER context from another screen overrides the tab with the soldier's
      // type and is then cleared; other context types are left in place.
      if (param != null)
      {
        ContextType _type = (ContextType)param.GetObject("type");
        if (_type == ContextType.TRAIN_SOLDIER)
        {
          ContextValue _value = (ContextValue)param.GetObject("value");
          if (_value != null)
          {
            string _soldierType = Config.Inst.SoldierHash[_value.Id].Type;
            this.UI.radioGroup.SetSelectedPage(_soldierType);
          }
          LocalCache.Inst.ClearUIContextParams();
        }
      }

      // Each slider change runs UpdateTrainCount, which rebuilds the costs for the new count.
      this.UI.numberSlider.Init(this.trainingLimit, 1, 0, () =>
      {
        this.UpdateTrainCount();
      }, false, 60);

      this.SetTrainingLimit();
      // A null context skips saving the previous tab's scroll index, since no tab was shown
      // before.
      this.SoldierTypeOnClick(null);

      // Runs ControlStateShow once more, 0.1 seconds later.
      Timers.inst.Add(0.1f, 1, (_param)=>
      {
        this.ControlStateShow();
      });
    }

    protected override void SetData()
    {
      this.SetUserDiamond();
      // Cleared before the queue refresh so no stale price from a previous count remains.
      this._needDiamondNum = 0;
      this.SetSoldiersCount();
      this.SetSoldiersRecruit();
    }

    private void SetUserDiamond()
    {
      (this.UI.diamondLabel as UIDiamondLabel).Init();
    }

    /// <summary>
    /// City resources changed, so each cost row refreshes its current amount before the diamond
    /// price is recomputed from the rows.
    /// </summary>
    private void SetCityRes()
    {
      int childCount = this.UI.basicResList.numChildren;
      for (int i = 0; i < childCount; i++)
      {
        UIBasicResItem _item = (UIBasicResItem)this.UI.basicResList.GetChildAt(i);
        _item.RefreshCurValue();
      }
      this.SetTimeAndDiamond();
    }

    private void SetTrainingLimit()
    {
      trainingLimit = BarracksCommon.Inst.BarracksTrainingLimit(buildingId);
      this.UI.numberSlider.SetMaxNumber(trainingLimit);
    }

    private void SetSoldiersCount()
    {
      this.UI.infantryButton.UpdateCount();
      this.UI.cavalryButton.UpdateCount();
      this.UI.masterButton.UpdateCount();
      this.UI.instrumentButton.UpdateCount();

      this.SetSelectSoldierCount();
      this.UI.sumTroopsText.Set( BarracksCommon.Inst.GetTotalSoldierCount() );
    }

    private void SetSoldiersRecruit()
    {
      this.UI.infantryButton.UpdateQueue();
      this.UI.cavalryButton.UpdateQueue();
      this.UI.masterButton.UpdateQueue();
      this.UI.instrumentButton.UpdateQueue();
      this.ControlStateShow();
    }

    /// <summary>
    /// Called by the virtual list with an item index into configSoldierList; the GObject may be a
    /// reused child.
    /// </summary>
    private void RenderSoldierListItem(int index, GObject obj)
    {
      UISoldierItem item = (UISoldierItem)obj;
      config.Soldier _soldier = configSoldierList[index];
      item.InitWithSid(_soldier.Id);
    }

    /// <summary>
    /// On a real tab change, the outgoing tab's first child in view is stored so that returning to
    /// it restores its position.
    /// </summary>
    private void SoldierTypeOnClick(EventContext context)
    {
      //记录当前兵种第一个单位
      if (context != null)
      {
        this.lastChooseFisrtIdxDict[this.UI.radioGroup.previousPage] = this.UI.soldierList.list.GetFirstChildInView();
      }

      Config.Inst.soldierTypeDict.TryGetValue(this.UI.radioGroup.selectedPage, out this.configSoldierList);

      if (this.configSoldierList != null)
      {
        this.UI.ownCount.Set(0);
        this.UI.soldierList.list.numItems = this.configSoldierList.Count;
        var idx = this.lastChooseFisrtIdxDict[this.UI.radioGroup.selectedPage];
        // A negative index means the last item; in the looping list the selected item is then
        // (last + 1) % count = 0, so Star 1 ends up selected.
        if (idx < 0)
        {
          idx = this.UI.soldierList.list.numItems - 1;
        }

        this.UI.soldierList.list.ScrollToView(idx, false);
        this.DoSpecialEffect();
        this.ControlStateShow();
      }
    }

    /// <summary>
    /// Builds one row for each resource with a positive unit cost, adjusted through CostBuff and
    /// multiplied by baseCount; zero-cost resources get no row.
    /// </summary>
    private void SetResItems(int baseCount)
    {
      string[] ids = new string[]{
        Config.Inst.ResourceIds.FoodId,
        Config.Inst.ResourceIds.WoodId,
        Config.Inst.ResourceIds.RockId,
        Config.Inst.ResourceIds.IronId,
        Config.Inst.ResourceIds.CrystalId
      };

      float[] costs = new float[]{
        selectSoldier.Food, selectSoldier.Wood, selectSoldier.Rock, selectSoldier.Iron, selectSoldier.Crystal
      };

      this.UI.basicResList.RemoveChildrenToPool();

      for (int i = 0; i < costs.Length; i++)
      {
        if (costs[i] > 0)
        {
          UIBasicResItem item = (UIBasicResItem)this.UI.basicResList.AddItemFromPool();
          item.InitWithResType(ids[i], BarracksCommon.Inst.ResourceRealNum(this.selectSoldier.CostBuff, costs[i]), baseCount, BackgroundOption.WINDOW);
        }
      }

      ClearFinger();
    }

    private void DoSpecialEffect()
    {
      // Viewport centre in content coordinates, so it moves with the scroll position.
      float _halfWidth = this.UI.soldierList.list.scrollPane.posX + this.UI.soldierList.list.viewWidth / 2;

      int childCount = this.UI.soldierList.list.numChildren;
      for (int i = 0; i < childCount; i++)
      {
        var item = this.UI.soldierList.list.GetChildAt(i);

        float _distance = Mathf.Abs(_halfWidth - item.x - item.width / 2);
        // Scale is min(1 - (d/w - 1) * 0.25, 0.7): with width 200, items stay at 0.7 up to
        // distance 440, and at 500 they drop to 0.625; off-centre items also rise by up to 20 px,
        // fully at distance 250.
        if (_distance >= item.width / 2)
        {
          float _scale = Mathf.Min(1.0f - ((_distance / item.width - 1.0f)) * 0.25f, 0.7f);
          item.SetScale(_scale, _scale);
          UISoldierModelSmall model = (item as UISoldierItem).soldierModel as UISoldierModelSmall;
          model.SetStayStillScale();
          item.y = this.UI.soldierList.list.y - 20.0f * (Mathf.Min(_distance / 250.0f, 1.0f));
        }
        else
        {
          // Only an item whose centre lies within half its width of the viewport centre gets full
          // scale and becomes _curIndexInView.
          item.SetScale(1, 1);
          this._curIndexInView = i;
          UISoldierModelSmall model = (item as UISoldierItem).soldierModel as UISoldierModelSmall;
          model.ResetScale();
          item.y = this.UI.soldierList.list.y;
        }

      }

      this.UI.soldierList.list.EnsureBoundsCorrect();

      this.UI.ownCount.Set(0);
      // The selection is the item after the first one in view, wrapped; with 6 items and first
      // index 5 it is item 0.
      int _idx = (this.UI.soldierList.list.GetFirstChildInView() + 1) % this.UI.soldierList.list.numItems;
      this.UpdateSoldierInfo(_idx);
    }

    private void UpdateSoldierInfo(int idx)
    {
      this.selectSoldier = this.configSoldierList[idx];
      this.SetSelectSoldierCount();
    }

    private void SetSelectSoldierCount()
    {
      // A soldier with no owned record shows a count of 0.
      nornera.proto.Soldier _soldier = Data.Inst.SoldierBySid(this.selectSoldier.Id);
      int count = _soldier == null ? 0 : _soldier.count;
      this.UI.ownCount.Set(count);
    }

    private void UpdateTrainCount()
    {
      this.trainCount = this.UI.numberSlider.Number;
      this.SetResItems(this.trainCount);
      this.SetTimeAndDiamond();
    }

    /// <summary>
    /// Time is count times unit time, adjusted by soldier type; the price adds the diamonds for
    /// that time to the diamonds for the resources read from the cost rows, so SetResItems must
    /// already have run for the same count.
    /// </summary>
    private void SetTimeAndDiamond()
    {
      this.trainCount = this.UI.numberSlider.Number;

      int realTime = BarracksCommon.Inst.RecruitRealTime(this.trainCount * this.selectSoldier.Time, this.selectSoldier.Type);
      GTextField label = this.UI.recruitButton.GetChild("label") as GTextField;
      label.Set(GameUtils.FormatLeftTime(realTime));

      this._needDiamondNum = BarracksCommon.Inst.RecruitRealDiamond(realTime);

      long resValue1 = 0;
      long resValue2 = 0;
      long resValue3 = 0;
      long resValue4 = 0;
      long resValue5 = 0;

      int childCount = this.UI.basicResList.numChildren;
      for (int i = 0; i < childCount; i++)
      {
        var child = this.UI.basicResList.GetChildAt(i);
        UIBasicResItem _item = (UIBasicResItem)child;
        if (_item.resId.Equals(config.Config.Inst.ResourceIds.FoodId))
        {
          resValue1 = _item.NeedCount;
        }
        else if (_item.resId.Equals(config.Config.Inst.ResourceIds.WoodId))
        {
          resValue2 = _item.NeedCount;
        }
        else if (_item.resId.Equals(config.Config.Inst.ResourceIds.RockId))
        {
          resValue3 = _item.NeedCount;
        }
        else if (_item.resId.Equals(config.Config.Inst.ResourceIds.IronId))
        {
          resValue4 = _item.NeedCount;
        }
        else if (_item.resId.Equals(config.Config.Inst.ResourceIds.CrystalId))
        {
          resValue5 = _item.NeedCount;
        }
      }

      this._needDiamondNum += CommonBuff.Inst.CheckResourceToDiamond(resValue1, resValue2, resValue3, resValue4, resValue5);
      label = this.UI.fastRecruitButton.GetChild("label") as GTextField;
      // A zero price shows the localized free text instead of a number.
      if (this._needDiamondNum > 0)
      {
        label.Set(this._needDiamondNum);       
      }
      else
      {
        label.Set(LocaleText(LocaleKey.Common_free));
      }
    }

    /// <summary>
    /// Technology changed, so each rendered item rechecks its lock state before the panel is
    /// rebuilt.
    /// </summary>
    private void CheckAllLock()
    {
      var childrens = this.UI.soldierList.list.GetChildren();
      foreach (var child in childrens)
      {
        UISoldierItem item = (UISoldierItem)child;
        item.CheckLock();
      }
      this.ControlStateShow();
    }

    private void ControlStateShow()
    {
      // Lock state comes only from rendered children; if the selected soldier has none, it counts
      // as unlocked.
      this.UI.soldierName.Set(this.selectSoldier.Name);
      bool isLocked = false;
      string lockStr = string.Empty;
      var children = this.UI.soldierList.list.GetChildren();
      foreach (var child in children)
      {
        UISoldierItem item = (UISoldierItem)child;
        if (item.sid == this.selectSoldier.Id)
        {
          isLocked = item.isLocked;
          if ( isLocked )
          {
            lockStr = LocaleText(LocaleKey.Barracks_unlock, Config.Inst.TechnologyHash[item.unlockTech].Name);
            item.PlayModelAnimation(false);
          }
          else
          {
            item.PlayModelAnimation(true);
          }
        }
        else
        {
          item.PlayModelAnimation(false);
        }
      }

      this.ClearFinger();

      SoldierRecruit _queue = Data.Inst.SoldierRecruitByBuildingId(buildingId);
      // Panel priority: an active queue, then a locked soldier, then the recruit form.
      if (_queue != null)
      {
        this.UI.stateShow.SetSelectedPage("queue");
        SoldierProgress();

        string _soldierName = Config.Inst.SoldierHash[_queue.sid].Name;
        this.UI.queueCount.Set(LocaleText(LocaleKey.Barracks_recruiting, _soldierName, GameUtils.FormatThousandNumber(_queue.count)));
      }
      else if (isLocked)
      {
        this.UI.stateShow.SetSelectedPage("unlock");
        this.UI.unLockDesc.Set(lockStr);
        this.UI.lockGroup.EnsureBoundsCorrect();
      }
      else
      {
        this.UI.stateShow.SetSelectedPage("recruit");
        // The default amount is clamped to 0..trainingLimit, and the rows are built before the
        // slider is set.
        int num = BarracksCommon.Inst.DefaultRecruitNum(this.selectSoldier.Id);
        num = Mathf.Clamp(num, 0, this.trainingLimit);
        this.SetResItems(num);
        this.UI.numberSlider.Number = num;
      }
    }

    /// <summary>
    /// Forwards the timer tick to the four type buttons and the queue bar.
    /// </summary>
    public override void TimeProgress()
    {
      this.UI.infantryButton.TimeProgress();
      this.UI.cavalryButton.TimeProgress();
      this.UI.masterButton.TimeProgress();
      this.UI.instrumentButton.TimeProgress();

      this.SoldierProgress();
    }

    private void SoldierProgress()
    {
      SoldierRecruit _queue = Data.Inst.SoldierRecruitByBuildingId(buildingId);
      if (_queue != null)
      {
        // The percentage is elapsed over total: with a total of 600 and 150 left it shows 75; once
        // nothing is left, the top dialog and this view are closed.
        int _time = _queue.originalEndTime - _queue.stateStartTime;
        int _left = _queue.stateEndTime - GameUtils.NowUTC();
        if (_left > 0)
        {
          this.UI.queuePb.value = (float)(100 * (_time - _left)) / (float)_time;
          this.UI.queuePb.GetChild("value").text = GameUtils.FormatLeftTime(_left);
        }
        else
        {
          UIManager.CloseTopConfirmOrAlert();
          UIManager.CloseCurrent();
        }
      }
    }

    /// <summary>
    /// Searches only rendered children and returns null when the soldier has no item on screen.
    /// </summary>
    public UISoldierItem GetItemWithSid(string sid)
    {
      var childrens = this.UI.soldierList.list.GetChildren();
      foreach (var child in childrens)
      {
        UISoldierItem item = (UISoldierItem)child;
        if (item.sid == sid)
        {
          return item;
        }
      }
      return null;
    }

    /// <summary>
    /// 指向单位对应的加号按钮.
    /// </summary>
    public void ShowFingerWhenLack(string rid)
    {
      // Points the finger at the plus button of the first cost row whose resId matches rid;
      // clicking that row's icon removes it.
      var _childrens= this.UI.basicResList.GetChildren();
      foreach (var _child in _childrens)
      {
        UIBasicResItem item = _child as UIBasicResItem;
        if (item.resId.Equals(rid))
        {
          this.Finger(this.UI, item.plusButton, Direct.UP);
          (item.GetChild("icon").asLabel as GObject).onClick.Add(() =>
          {
            this.ClearFinger();
          });
          break;
        }
      }
    }
      
    public override void Dispose()
    {
      base.Dispose();
      // Stores "type,index - 1", which follows the first-in-view offset of lastChooseFisrtIdxDict;
      // a selected item 3 under cavalry gives "cavalry,2".
      UISoldierItem item = GetItemWithSid(this.selectSoldier.Id);
      int chilrenIdx = this.UI.soldierList.list.GetChildIndex(item);
      int itemIdx = this.UI.soldierList.list.ChildIndexToItemIndex(chilrenIdx);
      string lastChoose = this.UI.radioGroup.selectedPage + "," + (itemIdx - 1);
      LocalCache.Inst.SetBarracksRecord(buildingId, lastChoose);
    }

    protected override DataType[] DataInterests()
    {
      return new DataType[] { DataType.USER,
                              DataType.CITY,
                              DataType.BUILDINGS,
                              DataType.SOLDIERS,
                              DataType.SOLDIER_RECRUITS,
                              DataType.TECHNOLOGYS
                            };
    }

    /// <summary>
    /// Each data type refreshes only its own part, and any other type reruns the full SetData.
    /// </summary>
    protected override void HandleDataChange(DataType dataType)
    {
      switch (dataType)
      {
        case DataType.USER:
          this.RegisterDataHandler(this.SetUserDiamond);
          break;
        case DataType.CITY:
          this.RegisterDataHandler(this.SetCityRes);
          break;
        case DataType.BUILDINGS:
          this.RegisterDataHandler(this.SetTrainingLimit);
          break;
        case DataType.SOLDIERS:
          this.RegisterDataHandler(this.SetSoldiersCount);
          break;
        case DataType.SOLDIER_RECRUITS:
          this.RegisterDataHandler(this.SetSoldiersRecruit);
          break;
        case DataType.TECHNOLOGYS:
          this.RegisterDataHandler(this.CheckAllLock);
          break;
        default:
          this.RegisterDataHandler(this.SetData);
          break;
      }
    }

    /// <summary>
    /// Showing the list again rebuilds the state panel for the current selection.
    /// </summary>
    public void SoldierListVisible( bool visible )
    {
      this.UI.soldierList.visible = visible;
      if( visible)
      {
        ControlStateShow();
      }
    }

  }
}
