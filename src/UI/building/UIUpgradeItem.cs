/*
 * Shows one requirement row in a building upgrade list, in one of four modes set by type: a
 * construction queue, a required building level, an item or a resource. Each Init method records
 * the type and the owned and needed amounts, fills the icon, title and value labels, and then
 * calls ControlStateShow. ControlStateShow picks the button page and the met/unmet page by
 * comparing ownData with needData. Button handlers are bound with onClick.Set, which replaces
 * earlier handlers on a reused row. Queue rows show a countdown instead, refreshed by
 * TimeProgress.
 */
using System;
using FairyGUI;
using nornera.proto;
namespace UI.building
{
    public class UIUpgradeItem : GLabel
    {
        /// <summary>
        /// One of "queue", "preBuildings", "preGoods" or "resources"; ControlStateShow and
        /// TimeProgress branch on it, so it must be set before they run.
        /// </summary>
        public string type;
        public string resourcesId;
        private int queueBuildingId;
        /// <summary>
        /// Held as long so resource amounts fit; compared against the int needData.
        /// </summary>
        private long ownData;
        private int needData;
        /// <summary>
        /// Remaining-time threshold, read from BuildingCommon, below which the free-completion
        /// button replaces speed-up.
        /// </summary>
        private int freeTime;
        public Controller buttonShow;
        public Controller isMeet;
        public GLabel needIcon;
        public GLabel curValue;
        public GTextField seqLine;
        public GLabel needValue;
        public GButton gotoButton;
        public GButton plusButton;
        public GButton speedButton;
        public GButton freeButton;
        public const string URL = "ui://ckpnh6tdbkqbd";

        public UIUpgradeItem() : base()
        {
        }

        public void InitWithQueue(string key, int buildingId)
        {
            this.type = "queue";
            this.queueBuildingId = buildingId;
            (this.needIcon as UIBuildNeedIcon).InitWithPreQueue();
            // Queue rows show the key as title, leave the need columns empty, and put the
            // countdown in curValue.
            this.title = key;
            this.freeTime = BuildingCommon.Inst.GetBuildingFreeTime();
            UIUitls.Set(this.seqLine, string.Empty);
            UIUitls.Set(this.needValue, string.Empty);
            this.TimeProgress();
            this.ControlStateShow();
            // Speed-up opens BuildSpeedView with the queued building's id; free sends
            // UPGRADE_COMPLETE for the same id.
            this.speedButton.onClick.Set(
             () =>
             {
                 Params p = new Params();
                 p.Add("queueId", this.queueBuildingId);
                 GameSystem.Inst.GetManager<manager.UIManager>().OpenFull<BuildSpeedView>(p);
             }
         );
            this.freeButton.onClick.Set(
            () =>
            {
                Params p = new Params();
                p.Add("buildingId", this.queueBuildingId);
                GameSystem.Inst.GetManager<manager.ControllerManager>().SendCommand(CommandType.UPGRADE_COMPLETE, p);
            }
        );
        }
        public void InitWithPreBuilding(string bid, string level)
        {
            this.type = "preBuildings";
            // ownData is the highest level reached by building bid; the goto button passes it as
            // an int to GotoBuild.
            this.ownData = BuildingCommon.Inst.GetBuildingMaxLevel(bid);
            // int.Parse throws if level is not numeric.
            this.needData = int.Parse(level);
            (this.needIcon as UIBuildNeedIcon).InitWithPreBuilding();
            config.Building bd = config.Config.Inst.BuildingHash[bid];
            this.title = bd.Name;
            UIUitls.Set(this.seqLine, string.Empty);
            UIUitls.Set(this.needValue, string.Empty);
            // For this type curValue shows the required level, not the owned one.
            UIUitls.Set(this.curValue, "Lv. " + level);
            this.ControlStateShow();
            this.gotoButton.onClick.Set((EventContext context) =>
            {
                ObjectUtils.CitySceneLogic().GotoBuild((int)this.ownData, bid);
            });
        }
        public void InitWithPreGoods(string gid, int count)
        {
            this.type = "preGoods";
            (this.needIcon as UIBuildNeedIcon).InitWithPreGoods(gid);
            config.Goods goods = config.Config.Inst.GoodsHash[gid];
            this.title = goods.Name;
            this.ownData = UICommon.Inst.GetGoodsOwnCount(gid);
            this.needData = count;
            // Goods and resources show "own / need" across curValue, seqLine and needValue.
            UIUitls.Set(this.curValue, this.ownData);
            UIUitls.Set(this.seqLine, "/");
            UIUitls.Set(this.needValue, this.needData);
            this.ControlStateShow();
            this.plusButton.onClick.Set(
                 () =>
                 {
                     // The quick-buy view is opened with the full needed amount, not the
                     // shortfall.
                     UICommon.Inst.OpenQuickBuyView(gid, (int)this.needData);
                 }
             );
        }
        public void InitWithRes(string resId, int count)
        {
            this.type = "resources";
            this.resourcesId = resId;
            this.ownData = UICommon.Inst.GetCityResById(resId);
            this.needData = count;
            (this.needIcon as UIBuildNeedIcon).InitWithResource(resId);
            this.title = config.Config.Inst.ResourceHash[resId].Name;
            UIUitls.Set(this.curValue, this.ownData);
            UIUitls.Set(this.seqLine, "/");
            UIUitls.Set(this.needValue, this.needData);
            this.ControlStateShow();
            this.plusButton.onClick.Set(
                 () =>
                 {
                     UICommon.Inst.OpenQuickBuyView(resId, (int)this.needData);
                 }
             );
        }

        public void ControlStateShow()
        {
            // Queue rows always show "speed" and "unmeeted", so IsConditionNotMeet is true for
            // every queue row.
            if (this.type.Equals("queue"))
            {
                this.buttonShow.selectedPage = "speed";
                this.isMeet.selectedPage = "unmeeted";
            }
            else
            {
                // The free button applies only to queue rows.
                this.freeButton.visible = false;
                if (this.type.Equals("preBuildings"))
                {
                    // Building requirements offer "goto" when unmet; goods and resources offer
                    // "plus" instead.
                    this.buttonShow.selectedPage = this.ownData >= this.needData ? "inital" : "goto";
                    this.isMeet.selectedPage = this.ownData >= this.needData ? "meeted" : "unmeeted";
                }
                else
                {
                    // Example: owning 500 of a resource with 800 needed selects "plus" and
                    // "unmeeted"; owning 800 selects "inital" and "meeted".
                    this.buttonShow.selectedPage = this.ownData >= this.needData ? "inital" : "plus";
                    this.isMeet.selectedPage = this.ownData >= this.needData ? "meeted" : "unmeeted";
                }
            }

        }

        public bool IsConditionNotMeet()
        {
            return this.isMeet.selectedPage.Equals("unmeeted");
        }

        public bool IsResouceNotMeet()
        {
            // True only for resource rows, so unmet building or goods requirements don't count
            // here.
            return (this.type.Equals("resources") && this.isMeet.selectedPage.Equals("unmeeted"));
        }

        public void TimeProgress()
        {
            // Only queue rows with an existing building and time left are updated; at zero or
            // below the last text stays.
            if (this.type.Equals("queue"))
            {
                Building building = global::data.Data.Inst.BuildingById(this.queueBuildingId);
                if (building != null)
                {
                    // For example, end time 1000 and now 900 give lt 100; with freeTime 300, free
                    // is shown and speed-up hidden.
                    int lt = building.stateEndTime - GameUtils.NowUTC();
                    if (lt > 0)
                    {
                        // Visibility is changed only while both buttons still have display game
                        // objects.
                        if (this.freeButton.displayObject.gameObject != null &&
                            this.speedButton.displayObject.gameObject != null)
                        {
                            bool show = lt <= freeTime;
                            this.freeButton.visible = show;
                            this.speedButton.visible = !show;
                        }
                        UIUitls.Set(this.curValue, GameUtils.FormatLeftTime(lt));
                    }
                }
            }
        }

        public static UIUpgradeItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIUpgradeItem).Namespace);
            return (UIUpgradeItem)UIPackage.CreateObject("building", "UpgradeItem");
        }

        override public void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Binds controls by child index; child 1 is not bound to a field.
            this.buttonShow = this.GetControllerAt(0);
            this.isMeet = this.GetControllerAt(1);
            this.needIcon = (GLabel)this.GetChildAt(0);
            this.curValue = (GLabel)this.GetChildAt(2);
            this.seqLine = (GTextField)this.GetChildAt(3);
            this.needValue = (GLabel)this.GetChildAt(4);
            this.gotoButton = (GButton)this.GetChildAt(5);
            this.plusButton = (GButton)this.GetChildAt(6);
            this.speedButton = (GButton)this.GetChildAt(7);
            this.freeButton = (GButton)this.GetChildAt(8);
        }
    }
}
