/*
 * Drives the dragon cave screen. It shows the elven arrow count, the dragon's health bar with a
 * floating damage number, the free or paid attack option, a crit counter, and a strip of recent
 * drops where newly won items animate into place. Drops live in a static history list that
 * outlives each view instance. BeforeData snapshots that history into a render list;
 * GainDropThings or GainDropTreasurePack then set a pending batch, refresh the strip and append
 * the batch to the history. Changes to resources or the dragon log rerun SetElvenArrow or
 * SetEvilDragonLog. ArrowOutAni is refused until the health animation has finished, and when
 * health wraps back to full the scene logic is told to bring in a new dragon and, once the
 * animation ends, to play the last attack.
 */
using System.Collections.Generic;
using UnityEngine;
using nornera.proto;
using DG.Tweening;
using FairyGUI;
using UI.components;

namespace UI.main
{
    public class DragonCaveMainView : BaseView<UIDragonCaveMain>
    {
        /// <summary>
        /// Static so the drop history survives closing and reopening the view; GetDropThingsRefresh
        /// trims it to about eight entries.
        /// </summary>
        private static List<ThingInfo> _dropThingList;
        /// <summary>
        /// Snapshot of the history taken before a new batch is appended; RenderDropListItem fills
        /// slots from it, so the slots past its end are the ones that get animated.
        /// </summary>
        private List<ThingInfo> _dropTempThingList;
        /// <summary>
        /// Pending batch of newly gained items; a slot's index minus the snapshot count picks the
        /// batch entry for that slot.
        /// </summary>
        private List<ThingInfo> _addThingList;

        private const int SHOW_REWARD_COUNT = 8;
        /// <summary>
        /// Health percent shown last time; SetBlood compares the new percent with it to size the
        /// damage number, and updates it only when a reduction is shown.
        /// </summary>
        private float lastPercent;
        /// <summary>
        /// Resting y of the damage label, captured on the first animation; 0 means it has not been
        /// captured yet.
        /// </summary>
        private float bloodNumberInitY;
        /// <summary>
        /// Grows by 0.3 for each item animation started and is reset to 0 at each refresh.
        /// </summary>
        private float itemAniDelay;

        /// <summary>
        /// False while the damage number is animating; ArrowOutAni returns early until it is true
        /// again.
        /// </summary>
        private bool aniCompleted;
        /// <summary>
        /// Idle counter for the finger hint: it counts up while the screen is idle, and -1 turns
        /// the hint off for this view.
        /// </summary>
        private float showFingerTime;

        /// <summary>
        /// Set when health wraps to 100, so that the end of the damage animation can trigger the
        /// scene's last attack.
        /// </summary>
        private bool lastAttack;

        public DragonCaveMainView()
        {
            
        }

        protected override UIDragonCaveMain InitUI()
        {
            // The view binds to the component already hosted by the scene's "UIPanel" object
            // instead of creating one, so that object must exist when the view opens.
            GameObject obj = GameObject.Find("UIPanel");
            UIPanel panel = obj.GetComponent<UIPanel>();
            return (UIDragonCaveMain)panel.ui;
        }

        protected override void Handle()
        {
            UI.closeButton.onClick.Set(() => {
                UICommon.Inst.GotoCity(null);
            });

            UI.plusButton.onClick.Set(() => {
                UICommon.Inst.OpenQuickBuyView(
                    config.Config.Inst.ResourceIds.ElvenArrowId,
                    config.Config.Inst.Constants.AttackEvilDragonArrowNumber,
                    BackgroundOption.DIAMOND
                );
            });
        }

        public string StagePage
        {
            // Reads "free" or "goods", as chosen in SetEvilDragonLog.
            get { return UI.state.selectedPage; }
        }

        protected override void BeforeData()
        {
            //setting background
            GameNotification.Inst.AddObserver(NotificationType.MAIN_BACKGROUND, SetBackground);

            _dropTempThingList = new List<ThingInfo>();
            // On first use there is no history yet; otherwise the snapshot starts as a copy of it,
            // so earlier drops render at once.
            if (_dropThingList == null) _dropThingList = new List<ThingInfo>();
            else foreach(ThingInfo ti in _dropThingList) _dropTempThingList.Add(ti);

            (UI.elvenArrowIcon as UIResourceIcon).InitWithRid(config.Config.Inst.ResourceIds.ElvenArrowId);
            (UI.arrowAniIcon.arrow1 as UIResourceIcon).InitWithRid(config.Config.Inst.ResourceIds.ElvenArrowId);
            (UI.arrowAniIcon.arrow2 as UIResourceIcon).InitWithRid(config.Config.Inst.ResourceIds.ElvenArrowId);
            //drop thing list init
            UIUitls.SetList(
                UI.dropThingsList,
                RenderDropListItem, 
                (EventContext context) => {
                    UIDropThingItem item = context.data as UIDropThingItem;
                    // Empty slots are initialised with an empty id, so clicking them opens
                    // nothing.
                    if (!string.IsNullOrEmpty(item.ThingId))
                        PopupV(UIThingInfoPop.CreateInstance().InitWithTid(item.ThingId), item.rewardItem);
                }
            );
            // Eight slots at rest, with blank placeholders for unused ones.
            UI.dropThingsList.numItems = SHOW_REWARD_COUNT;

            //killing dragon log init
            lastPercent = (float)data.Data.Inst.EvilDragonLog.percent;
            //setting progress bar ani
            aniCompleted = true;

            // The counter starts at 0, so the hint appears after five idle ticks unless it is
            // cleared first.
            showFingerTime = 0;
        }

        protected override void SetData()
        {
            SetElvenArrow();
            SetEvilDragonLog();
        }

        //render dropThings list
        private void RenderDropListItem(int index, GObject obj)
        {
            UIDropThingItem item = (UIDropThingItem)obj;
            // Slots inside the snapshot show stored drops; later slots start blank and may be
            // filled by an animation.
            if (index < _dropTempThingList.Count)
            {
                ThingInfo ti = _dropTempThingList[index];
                item.Init(ti.tid, ti.number);
            }
            else
            {
                item.Init(string.Empty, 0);
                // Once the list has grown past eight, GetDropThingsRefresh starts the animations
                // itself with outRange set, so rendering must not start a second one.
                if (UI.dropThingsList.numItems > SHOW_REWARD_COUNT) return;
                // Example: with 3 stored and 2 gained, slots 3 and 4 take batch entries 0 and 1,
                // and slots 5 to 7 stay blank.
                if (_addThingList != null && (index - _dropTempThingList.Count < _addThingList.Count))
                {
                    ItemAddToAni(item, index);
                }
            }
        }

        //add item ani
        private void ItemAddToAni(UIDropThingItem target, int index, bool outRange = false)
        {
            //item add AniPosition
            int aniAddtionalIndex = index - _dropTempThingList.Count;
            // A temporary copy of the gained item flies from just right of screen centre to its
            // slot while the slot pops from 0.82 to full size; then the item is written into the
            // slot and the copy is disposed.
            ThingInfo ti = _addThingList[aniAddtionalIndex];
            //items animation
            UIDropThingItem tempItem = UIDropThingItem.CreateInstance();
            tempItem.Init(ti.tid, ti.number);
            tempItem.xy = new Vector2(GRoot.inst.width / 2f + 60, GRoot.inst.height / 2f);
            GRoot.inst.AddChild(tempItem);

            Vector2 aniPos = Vector2.zero;
            if (outRange)
            {
                Vector2 pBasePos = UI.dropThingsList.LocalToRoot(Vector2.zero, GRoot.inst);
                // With the list scrolled fully right, the first visible slot is numItems minus
                // eight, and each slot is taken as 80 pixels wide. Example: 11 items gives
                // showIndex 3, so index 9 lands 480 pixels right of the list origin.
                int showIndex = UI.dropThingsList.numItems - SHOW_REWARD_COUNT;
                aniPos =
                    pBasePos + new Vector2((index - showIndex) * 80, 0);
            }
            else
            {
                // Inside the visible range, the slot's own root position is used.
                aniPos = target.LocalToRoot(Vector2.zero, GRoot.inst);
            }

            target.SetPivot(0.5f, 0.5f);
            target.scale = new Vector2(0.82f, 0.82f);
            Sequence seq = DOTween.Sequence();
            seq.SetDelay(itemAniDelay);
            seq.Append(target.DoTweenScale(new Vector2(1, 1), 0.3f).SetEase(Ease.OutBounce));
            seq.Join(tempItem.DoTweenMove(aniPos, 0.3f).SetDelay(0.1f));

            seq.SetDelay(0.1f);
            seq.AppendCallback(()=> {
                // The slot gets its real content only once the copy arrives, so it looks empty
                // until then.
                target.Init(ti.tid, ti.number);
                tempItem.RemoveFromParent();
                tempItem.Dispose();
            });
            seq.SetAutoKill().Play();

            //ani sequence
            itemAniDelay += 0.3f;
        }

        private void SetElvenArrow()
        {
            UIUitls.Set(UI.elvenArrowLabel, data.Data.Inst.UserResource.elvenArrow);
        }

        private void SetEvilDragonLog()
        {
            SetBlood();
            // Defaults to the full free count, which is what shows when the last free attack was
            // on an earlier UTC day.
            int freeTime = config.Config.Inst.Constants.EvilDragonFreeTimes;
            string utc = GameUtils.TodayUTC();
            // Used counts apply only if they were recorded today in UTC. Example: 3 free attacks a
            // day with 1 used today shows "2/3".
            if (utc.Equals(data.Data.Inst.EvilDragonLog.freeAttackDay))
            {
                freeTime = config.Config.Inst.Constants.EvilDragonFreeTimes - data.Data.Inst.EvilDragonLog.freeAttackTimes;

                if (freeTime > 0)
                {
                    UI.state.selectedPage = "free";
                    UIUitls.Set(UI.freeTimesLabel, LocaleText(LocaleKey.Common_leftFreeTimes,
                        GameUtils.FormatStr("[size=24]{0}/{1}[/size]", freeTime, config.Config.Inst.Constants.EvilDragonFreeTimes)));
                }
                else
                {
                    // No free attacks are left today, so the page switches to the arrow cost.
                    UI.state.selectedPage = "goods";
                    UIUitls.Set(UI.costGoodsLabel, LocaleText(LocaleKey.EvlenDragon_costGoods, config.Config.Inst.Constants.AttackEvilDragonArrowNumber));
                }
            }
            else {
                UI.state.selectedPage = "free";
                UIUitls.Set(UI.freeTimesLabel, LocaleText(LocaleKey.Common_leftFreeTimes,
                        GameUtils.FormatStr("[size=24]{0}/{1}[/size]", freeTime, config.Config.Inst.Constants.EvilDragonFreeTimes)));
            }

            // The page names are the lowercase strings "true" and "false".
            UI.showCrit.selectedPage = (data.Data.Inst.EvilDragonLog.critTimes > 0).ToString().ToLower();
            if (data.Data.Inst.EvilDragonLog.critTimes > 0)
            {
                UIUitls.Set(UI.critTimesLabel, "x" + data.Data.Inst.EvilDragonLog.critTimes);
            }
        }

        //set blood
        private void SetBlood()
        {
            UI.bloodPb.max = 100;
            float reduce = 0;
            // A lower percent is ordinary damage, and the label shows the difference. Example: 80
            // to 65 shows -15.
            if (data.Data.Inst.EvilDragonLog.percent < lastPercent)
            {
                reduce = lastPercent - data.Data.Inst.EvilDragonLog.percent;
                UI.bloodPb.value = data.Data.Inst.EvilDragonLog.percent;
            }
            else
            {
                // A jump back to 100 from below means the dragon died and a fresh one took over.
                // The remaining health is shown as damage (example: 30 to 100 shows -30) and the
                // bar empties.
                if (data.Data.Inst.EvilDragonLog.percent == 100 && lastPercent < 100)
                {
                    reduce = lastPercent;
                    lastAttack = true;
                    DragonCaveSceneLogic dcs = ObjectUtils.DragonCaveSceneLogic();
                    if (dcs != null)
                    {
                        dcs.MoveToNewDragon();
                    }
                    UI.bloodPb.value = 0;
                }
                else
                {
                    UI.bloodPb.value = data.Data.Inst.EvilDragonLog.percent;
                }
            }

            // Only a visible reduction updates lastPercent and plays the animation; an equal or
            // higher value just sets the bar.
            if (reduce > 0)
            {
                aniCompleted = false;
                UIUitls.Set(UI.reduceBloodLabel, "-" + reduce);
                //ani
                lastPercent = data.Data.Inst.EvilDragonLog.percent;
                BloodReduceAni();
            }
        }

        //reset blood
        public void ResetBlood()
        {
            // Sets the bar straight from the current percent, without touching lastPercent or the
            // damage animation.
            UI.bloodPb.value = data.Data.Inst.EvilDragonLog.percent;
            UI.bloodPb.max = 100;
        }

        private void BloodReduceAni()
        {
            UI.reduceBloodLabel.alpha = 1;
            UI.reduceBloodLabel.visible = true;
            // Captured once, so later runs reset to the original y rather than a mid-animation
            // position.
            if(bloodNumberInitY.Equals(0))
                bloodNumberInitY = UI.reduceBloodLabel.y;
            Sequence seq = DOTween.Sequence();
            // After 0.6 s the label rises 100 pixels over 0.6 s, fading out during the last 0.3 s.
            seq.SetDelay(0.6f);
            seq.Append(UI.reduceBloodLabel.DoTweenMoveY(bloodNumberInitY - 100, 0.6f).SetEase(Ease.OutQuad));
            seq.Join(UI.reduceBloodLabel.DoTweenFade(0, 0.3f).SetDelay(0.3f));
            // Restores the label for reuse and reopens ArrowOutAni; the scene's last attack waits
            // until this point so it follows the damage number.
            seq.OnComplete(() => {
                UI.reduceBloodLabel.y = bloodNumberInitY;
                UI.reduceBloodLabel.alpha = 1;
                UI.reduceBloodLabel.visible = false;
                aniCompleted = true;
                if (lastAttack)
                {
                    lastAttack = false;
                    DragonCaveSceneLogic dcs = ObjectUtils.DragonCaveSceneLogic();
                    if (dcs != null)
                    {
                        dcs.LastAttack();
                    }
                }
            });
            seq.SetAutoKill().Play();
        }

        //set background
        private void SetBackground(Params _params)
        {
            // Called through the MAIN_BACKGROUND notification; any option other than NORMAL or
            // NONE selects "other".
            switch ((BackgroundOption)_params.GetObject("backgroundOption"))
            {
                case BackgroundOption.NORMAL : UI.background.selectedPage = "normal";break;
                case BackgroundOption.NONE: UI.background.selectedPage = "none"; break;
                default: UI.background.selectedPage = "other"; break;
            }
        }

        public void ArrowOutAni(TweenCallback callBack)
        {
            // Refused while the damage number is animating or an arrow is already in flight, and
            // the callback is not invoked in that case.
            if (!aniCompleted || UI.arrowAniIcon.visible) return;

            UI.arrowAniIcon.isCrit.selectedPage = (data.Data.Inst.EvilDragonLog.critTimes > 0).ToString().ToLower();
            UI.arrowAniIcon.visible = true;
            UI.arrowAniIcon.rotation = 130;
            Vector2 p0 = new Vector2(UI.arrowAniIcon.x, UI.arrowAniIcon.y);
            Vector2 p2 = new Vector2(GRoot.inst.width / 2 - 80, GRoot.inst.height / 2 - 8);
            // The control point sits 40 pixels left of the start and is raised by a third of the
            // vertical distance to the target, which gives an upward arc.
            Vector2 p1 = new Vector2(p0.x - 40, UI.arrowAniIcon.y - Mathf.Abs(p2.y - p0.y) / 3);
            Sequence seq = DOTween.Sequence();
            float t = 0;
            // t eases from 0 to 1 over 0.65 s, and each update places the arrow on the quadratic
            // Bezier curve through p0, p1 and p2.
            seq.Append(DOTween.To(() => { return t; }, x => { t = x; }, 1, 0.65f).SetEase(Ease.OutQuad).OnUpdate(() => {
                Vector2 pos = new Vector2();
                pos.x = (1 - t) * (1 - t) * p0.x + 2 * t * (1 - t) * p1.x + t * t * p2.x;
                pos.y = (1 - t) * (1 - t) * p0.y + 2 * t * (1 - t) * p1.y + t * t * p2.y;
                UI.arrowAniIcon.xy = pos;
            }).SetAutoKill());
            // The turn from 130 to 200 degrees lasts 0.65/1.5 ≈ 0.43 s and starts after 0.65/3 ≈
            // 0.22 s, so it ends when the flight ends.
            seq.Join(UI.arrowAniIcon.DoTweenRotate(200, 0.65f / 1.5f).SetEase(Ease.OutQuad).SetDelay(0.65f / 3));
            seq.SetDelay(0.1f);
            seq.AppendCallback(()=> {
                UI.arrowAniIcon.visible = false;
                UI.arrowAniIcon.rotation = 130;
                // Returns the arrow to its fixed resting spot, which is where the next flight
                // reads its start point from.
                UI.arrowAniIcon.xy = new Vector2(GRoot.inst.width / 2 - 216, GRoot.inst.height - 85);
                if(callBack != null)
                    callBack();

            });
            seq.SetAutoKill().Play();
        }

        public void ClearIdleFinger()
        {
            // Only the first call clears the tip; the value -1 also stops TimeProgress from
            // counting.
            if (showFingerTime >= 0)
            {
                showFingerTime = -1f;
                UICommon.Inst.ClearIdleFingerTip();
            }
                
        }

        //show get drop Thing
        public void GainDropThings(List<ThingInfo> thingsList)
        {
            // A null or empty batch is ignored, with no refresh and no sound.
            if(thingsList != null && thingsList.Count > 0)
            {
                _addThingList = thingsList;
                GetDropThingsRefresh();
                MusicUtils.PlaySound("get_reward");
            }
        }

        //show get packageThings
        public void GainDropTreasurePack(string treasurePackId)
        {
            // Empty or unknown pack ids are ignored.
            if(!string.IsNullOrEmpty(treasurePackId)  && 
                config.Config.Inst.TreasurePackHashList.Contains(treasurePackId))
            {
                List<config.TreasurePack> configPackages = config.Config.Inst.TreasurePackHashList[treasurePackId].Array;
                // Treasure-pack items form a fresh batch, since earlier batches are already
                // shown and stored.
                _addThingList = new List<ThingInfo>();
                foreach (var c in configPackages)
                {
                    ThingInfo tf = new ThingInfo();
                    tf.tid = c.ThingId;
                    tf.number = c.Number;
                    _addThingList.Add(tf);
                }

                // A pack with no entries skips the refresh.
                if(_addThingList.Count > 0)
                    GetDropThingsRefresh();
            }
        }

        //update drop things ani
        private void GetDropThingsRefresh()
        {
            // Reset so that the delays for this batch count up from 0.
            itemAniDelay = 0;
            // The snapshot is rebuilt before the batch joins the history, so the rendered slots
            // beyond it are exactly the new items.
            _dropTempThingList.Clear();
            foreach (var dti in _dropThingList)
                _dropTempThingList.Add(dti);
            // Example: 5 stored plus 2 gained keeps 8 slots, while 7 stored plus 3 gained makes
            // 10.
            int totalCount = Mathf.Max(SHOW_REWARD_COUNT,_dropThingList.Count + _addThingList.Count);
            UI.dropThingsList.numItems = totalCount;
            if (totalCount > SHOW_REWARD_COUNT)
            {
                // Scrolls to the right end so the new items are in view, then animates each new
                // slot with outRange set, because those slots' own positions may be off screen.
                UI.dropThingsList.scrollPane.SetPercX(1, false);
                for (int i = _dropThingList.Count; i < totalCount; i++)
                {
                    UIDropThingItem target = UI.dropThingsList.GetChildAt(i) as UIDropThingItem;
                    ItemAddToAni(target, i, true);
                }
            }

            // Trims the oldest stored drops so that, after the new items are appended, the history
            // holds at most 8, unless the new batch alone exceeds 8. Example: 6 stored plus 4 new
            // gives removeCount 2, leaving 4 old and 4 new.
            if (_dropThingList.Count + _addThingList.Count > 8)
            {
                int removeCount = Mathf.Min(_dropThingList.Count, _dropThingList.Count - (8 - _addThingList.Count));
                if (removeCount > 0)
                {
                    for (int i = removeCount - 1; i >= 0; i--)
                    {
                        _dropThingList.RemoveAt(i);
                    }
                }
            }
            foreach (var dti in _addThingList)
                _dropThingList.Add(dti);
        }

        public override void TimeProgress()
        {
            // Counts only while no other view is open. After five counts, the hint shows once at
            // screen centre and the counter is turned off.
            if (showFingerTime >= 0 && !UIManager.HasOpenedView())
            {
                showFingerTime+=1f;
                if(showFingerTime >= 5f)
                {
                    UICommon.Inst.FingerTipShow(new Vector2(GRoot.inst.width / 2, GRoot.inst.height / 2), LocaleText(LocaleKey.IdleTip_evilDragon), Direct.DOWN);
                    showFingerTime = -1;
                }
            }
        }

        protected override DataType[] DataInterests()
        {
            // Changes to these two data types are routed to HandleDataChange.
            return new DataType[2] {
                DataType.USER_RESOURCE, DataType.EVIL_DRAGON_LOG
            };
        }
        public override void Dispose()
        {
            // Undoes the subscription made in BeforeData and removes any hint still on screen.
            GameNotification.Inst.RemoveObserver(SetBackground);
            UICommon.Inst.ClearIdleFingerTip();
            RemoveObserver();
        }

        protected override void HandleDataChange(DataType dataType)
        {
            // Each data type reruns only the setter for its own labels.
            switch(dataType)
            {
                case DataType.USER_RESOURCE: RegisterDataHandler(SetElvenArrow); break;
                case DataType.EVIL_DRAGON_LOG: RegisterDataHandler(SetEvilDragonLog); break;
            }
        }
    }
}
