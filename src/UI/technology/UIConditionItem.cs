/*
 * Shows one requirement row in the technology UI: a queue timer, a prerequisite building level, a
 * prerequisite technology level or a resource amount. Each Init method stores the row's type and
 * its owned and needed values, fills the icon and labels, and calls ControlStateShow to pick the
 * button page and the met or unmet page. It then binds the one button that page shows.
 * ControlStateShow, TimeProgress and IsNotMeet all read the type field, so an Init method has to
 * run first; on a fresh row that field is null and those calls throw. Queue rows refresh their
 * countdown only when a caller invokes TimeProgress again.
 */
using manager;
using config;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.technology
{
    public class UIConditionItem : GLabel
    {
        public Controller buttonShow;
        public Controller isMeet;
        public GLabel curValue;
        public GTextField sqeLine;
        public GLabel needValue;
        public GButton gotoButton;
        public GButton plusButton;
        public GButton speedButton;
        /// <summary>
        /// This is the same address technologyBinder registers for this class, which lets
        /// UIPackage.CreateObject build a UIConditionItem instead of a plain label.
        /// </summary>
        public const string URL = "ui://v1cs421mg47wr";

        /// <summary>
        /// Holds one of "queue", "preBuildings", "preTechnologys" or "resources", set by the Init
        /// methods and compared as exact strings by ControlStateShow and TimeProgress.
        /// </summary>
        public string type;
        public string resourcesId;
        int queueTechId;
        /// <summary>
        /// Holds the owned amount or level. It is a long so resource totals fit, is compared
        /// against needData, and is cast back to int only for the building jump.
        /// </summary>
        long ownData;
        int needData;

        public static UIConditionItem CreateInstance()
        {
            // The package is added before the object is created; the cast below holds only after
            // BindAll has mapped this component's URL to the class.
            UIManager.Inst.AddPackage(typeof(UIConditionItem).Namespace);
            return (UIConditionItem)UIPackage.CreateObject("technology", "ConditionItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Controllers and children are taken by their position in the designed component, so
            // reordering them in the editor breaks these casts.
            buttonShow = GetControllerAt(0);
            isMeet = GetControllerAt(1);
            curValue = (GLabel)GetChildAt(2);
            sqeLine = (GTextField)GetChildAt(3);
            needValue = (GLabel)GetChildAt(4);
            gotoButton = (GButton)GetChildAt(5);
            plusButton = (GButton)GetChildAt(6);
            speedButton = (GButton)GetChildAt(7);
        }

        public void InitWithQueue(string key, int technologyId)
        {
            type = "queue";

            // Kept in a field so the speed button and TimeProgress read the id when they run.
            queueTechId = technologyId;
            ((UIBuildNeedIcon)GetChild("icon")).InitWithPreQueue();
            title = key;
            UIUitls.Set(sqeLine, string.Empty);
            UIUitls.Set(needValue, string.Empty);

            // The label shows the remaining time once here; later refreshes need further
            // TimeProgress calls.
            TimeProgress();
            ControlStateShow();

            // Set rather than Add: calling this twice on one row replaces the handler, so one tap
            // opens the speed view only once.
            speedButton.onClick.Set(() =>
            {
                Params parems = new Params();
                parems.Add("queueId", queueTechId);
                UIManager uiM = GameSystem.Inst.GetManager<UIManager>();
                uiM.OpenFull<ResearchSpeedView>(parems);
            });
        }

        public void InitWithPreBuilding(string bid, int level)
        {
            type = "preBuildings";
            // The highest level among owned buildings with this id becomes the owned value
            // compared with the required level.
            ownData = BuildingCommon.Inst.GetBuildingMaxLevel(bid);
            needData = level;
            ((UIBuildNeedIcon)GetChild("icon")).InitWithPreBuilding();
            Building building = Config.Inst.BuildingHash[bid];
            title = building.Name;
            UIUitls.Set(sqeLine, string.Empty);
            UIUitls.Set(needValue, string.Empty);
            // The current-value label shows the required level, not the owned one; the met or
            // unmet page carries the comparison.
            UIUitls.Set(curValue, "Lv. " + level);
            ControlStateShow();

            gotoButton.onClick.Set((EventContext context) =>
            {
                UICommon.Inst.GoSceneCallBack(() =>
                {
                    // ownData is read when the button is pressed, so this passes the level stored
                    // by the latest init, cast from long to int.
                    ObjectUtils.CitySceneLogic().GotoBuild((int)ownData, bid);
                }, SceneType.CITY);
            });
        }

        public void InitWithPreTech(string tid, int level, string typeId)
        {
            type = "preTechnologys";
            ownData = AcademyCommon.Inst.GetTechnologyLevel(tid);
            needData = level;
            ((UIBuildNeedIcon)GetChild("icon")).InitWithPreTechnology();
            Technology technology = Config.Inst.TechnologyHash[tid];
            title = technology.Name;
            UIUitls.Set(sqeLine, string.Empty);
            UIUitls.Set(needValue, string.Empty);
            UIUitls.Set(curValue, "Lv. " + level);

            ControlStateShow();

            gotoButton.onClick.Set(() =>
            {
                // Nothing happens when no type is found for the prerequisite (null or empty id).
                string preTypeId = AcademyCommon.Inst.FindTechnologyType(tid);
                if (!string.IsNullOrEmpty(preTypeId))
                {
                    // When the prerequisite has the same type as this row's tree, the current view
                    // is closed. If a tree view is then current it is reused and scrolled to the
                    // prerequisite; otherwise a new tree is opened for that type.
                    if (preTypeId.Equals(typeId))
                    {
                        UIManager.Inst.CloseCurrent();

                        TechnologyTreeView view = UIManager.Inst.GetCurrentView<TechnologyTreeView>();
                        if (view != null)
                        {
                            view.PointTo(tid);
                        }
                        else
                        {
                            Params parems = new Params();
                            parems.Add("typeId", preTypeId);
                            TechnologyTreeView st = UICommon.Inst.GotoView<TechnologyTreeView>(parems);
                            if (st != null)
                            {
                                st.PointTo(tid);
                            }
                        }
                        
                    }
                    else
                    {
                        // For a different type, CloseOpenedViews(2) is called when a tree view is
                        // open, otherwise only the current view closes. Then a tree for the
                        // prerequisite's type is opened and pointed at it.
                        TechnologyTreeView view = UIManager.Inst.GetOpenedView<TechnologyTreeView>();
                        if (view != null)
                        {
                            UIManager.Inst.CloseOpenedViews(2);
                        }
                        else
                        {
                            UIManager.Inst.CloseCurrent();
                        }

                        Params parems = new Params();
                        parems.Add("typeId", preTypeId);
                        TechnologyTreeView st = UICommon.Inst.GotoView<TechnologyTreeView>(parems);
                        if (st != null)
                        {
                            st.PointTo(tid);
                        }
                    }
                }
            });
        }

        public void InitWithRes(string resId, int count)
        {
            type = "resources";
            resourcesId = resId;
            // The owned amount is the city's stock at the moment the row is built and does not
            // update by itself.
            ownData = UICommon.Inst.GetCityResById(resId);
            needData = count;
            ((UIBuildNeedIcon)GetChild("icon")).InitWithResource(resourcesId);
            title = Config.Inst.ResourceHash[resId].Name;
            // Resource rows show owned and needed with a separator, e.g. "800 / 1200", while the
            // level rows leave the separator empty.
            UIUitls.Set(sqeLine, "/");
            UIUitls.Set(curValue, ownData);
            UIUitls.Set(needValue, needData);

            ControlStateShow();

            plusButton.onClick.Set(() =>
            {
                // needData is read at click time, so the quick-buy view gets the full required
                // count from the latest init, not the shortfall.
                UICommon.Inst.OpenQuickBuyView(resId, needData, BackgroundOption.DIAMOND);
            });
        }

        public void ControlStateShow()
        {
            // Queue rows always show the speed button and always count as unmet, so IsNotMeet
            // returns true for them.
            if (type.Equals("queue"))
            {
                buttonShow.selectedPage = "speed";
                isMeet.selectedPage = "unmeeted";
            }
            else if (type.Equals("preBuildings") || type.Equals("preTechnologys"))
            {
                // A row is met when owned reaches needed. Owning 3 with 5 needed gives "goto" and
                // "unmeeted"; owning 5 with 5 needed gives "inital" and "meeted".
                buttonShow.selectedPage = ownData >= needData ? "inital" : "goto";
                isMeet.selectedPage = ownData >= needData ? "meeted" : "unmeeted";
            }
            else
            {
                // Every other type, resources included, uses the plus button when short.
                buttonShow.selectedPage = ownData >= needData ? "inital" : "plus";
                isMeet.selectedPage = ownData >= needData ? "meeted" : "unmeeted";
            }
        }

        public bool IsNotMeet()
        {
            // Reads the page set by ControlStateShow, so the answer reflects the values from the
            // last init or state refresh.
            return isMeet.selectedPage.Equals("unmeeted");
        }

        public void TimeProgress()
        {
            // Only queue rows have a timer; other types leave the label untouched.
            if (type.Equals("queue"))
            {
                nornera.proto.Technology technology = global::data.Data.Inst.TechnologyById(queueTechId);
                if (technology != null)
                {
                    // expend is the full span from state start to original end, and the remaining
                    // time is clamped into 0..expend. Start 1000, original end 1600, state end
                    // 1500 and now 1200 give expend 600 and left 300; at now 1700, left becomes 0.
                    int expend = technology.originalEndTime - technology.stateStartTime;
                    int left = technology.stateEndTime - GameUtils.NowUTC();
                    left = left < 0 ? 0 : left;
                    if (left > expend)
                    {
                        left = expend;
                    }
                    UIUitls.Set(curValue, GameUtils.FormatLeftTime(left));
                }
            }
        }
    }
}
