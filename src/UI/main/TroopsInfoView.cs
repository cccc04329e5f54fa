/*
 * Lists the player's troops outside the city and shows, next to each one, the map element at that
 * troop's other coordinate. Rendering a row looks the coordinate up in a cache, and any miss is
 * queued. SetData then sends one request for all queued coordinates, fills the cache from every
 * element list in the reply, and pushes the results into the rows already drawn. The cache and the
 * queue are fields created in BeforeData, so they must exist before SetData runs. They persist
 * between refreshes, so known coordinates are not requested again. Data changes for troops or
 * rally tasks rebuild the list, and user changes only refresh the queue count.
 */
using System.Collections.Generic;
using FairyGUI;
using nornera.proto;

namespace UI.main
{
    public class TroopsInfoView : BaseView<UITroopsInfo>
    {
        /// <summary>
        /// Snapshot from GetOutCityTroops. Row index i in the list draws tempTroopsList[i].
        /// </summary>
        List<Troops> tempTroopsList;
        /// <summary>
        /// Keyed by encoded map coordinate. Values are the reply's element objects, or the string
        /// "Blank" for a coordinate the server returned nothing for.
        /// </summary>
        Dictionary<int, object> mapElementDict;
        /// <summary>
        /// Coordinates that row rendering could not resolve. RenderTroopsListItem adds to it, and
        /// the successful reply clears it.
        /// </summary>
        List<int> xyRequests;


        protected override UITroopsInfo InitUI()
        {
            return UITroopsInfo.CreateInstance();
        }

        protected override void BeforeData()
        {
            mapElementDict = new Dictionary<int, object>();
            xyRequests = new List<int>();
            // Rows are drawn by RenderTroopsListItem, and the click handler is empty.
            UIUitls.SetList(UI.troopsList,RenderTroopsListItem, delegate (EventContext context) { });
        }
        protected override void SetData()
        {

            tempTroopsList = TroopsCommon.Inst.GetOutCityTroops();
            // Setting numItems runs the item renderer for the rows, which is what fills
            // xyRequests. The check below therefore has to come after this line.
            this.UI.troopsList.numItems = tempTroopsList.Count;
            SetTroopsQueueNumber();

            // A request is sent only when at least one row missed the cache. With every coordinate
            // already known, SetData ends here.
            if (xyRequests.Count > 0)
            {
                GetPureMapElementsReq req = new GetPureMapElementsReq() { kingdom = data.Data.Inst.City.kingdom };
                foreach (var xy in xyRequests)
                {
                    req.xys.Add(xy);
                }

                HandleProcess((short)MsgId.ID_GET_PURE_MAP_ELEMENTS, req.ToArray<GetPureMapElementsReq>(),
                                delegate (byte[] pbByteArray)
                                {
                                    GetPureMapElementsResp resp = pbByteArray.ParseFrom<GetPureMapElementsResp>();
                                    // Each non-empty list in the reply writes its elements under
                                    // their xy key. A later list overwrites an earlier one at the
                                    // same coordinate.
                                    if (resp.code == RetCode.SUCCESS)
                                    {
                                        if (resp.worldCastles != null && resp.worldCastles.Count > 0)
                                        {
                                            foreach (var castle in resp.worldCastles)
                                            {
                                                mapElementDict[castle.xy] = castle;
                                            }
                                        }
                                        if (resp.worldMines != null && resp.worldMines.Count > 0)
                                        {
                                            foreach (var mine in resp.worldMines)
                                            {
                                                mapElementDict[mine.xy] = mine;
                                            }
                                        }
                                        if (resp.worldMonsters != null && resp.worldMonsters.Count > 0)
                                        {
                                            foreach (var monster in resp.worldMonsters)
                                            {
                                                mapElementDict[monster.xy] = monster;
                                            }
                                        }
                                        if (resp.worldBarbarians != null && resp.worldBarbarians.Count > 0)
                                        {
                                            foreach (var barbarian in resp.worldBarbarians)
                                            {
                                                mapElementDict[barbarian.xy] = barbarian;
                                            }
                                        }
                                        if (resp.worldTreasures != null && resp.worldTreasures.Count > 0)
                                        {
                                            foreach (var treasure in resp.worldTreasures)
                                            {
                                                mapElementDict[treasure.xy] = treasure;
                                            }
                                        }
                                        if (resp.worldUnionCastles != null && resp.worldUnionCastles.Count > 0)
                                        {
                                            foreach (var uc in resp.worldUnionCastles)
                                            {
                                                mapElementDict[uc.xy] = uc;
                                            }
                                        }
										if (resp.worldVortexs != null && resp.worldVortexs.Count > 0)
										{
											foreach (var vortex in resp.worldVortexs)
											{
												mapElementDict[vortex.xy] = vortex;
											}
										}
										if (resp.worldTemples != null && resp.worldTemples.Count > 0)
										{
											foreach (var temple in resp.worldTemples)
											{
												// Temples are keyed by the X and Y from their config
												// entry, found through tid, and encoded with
												// EncodeLocation, not by a xy field on the reply.
												var templeConfig = config.Config.Inst.TempleHash[temple.tid];
												var xy = GameUtils.EncodeLocation(templeConfig.X, templeConfig.Y);
												mapElementDict[xy] = temple;
											}
										}
										if (resp.worldOccupyTroops != null && resp.worldOccupyTroops.Count > 0)
                                        {
                                            foreach (var occupyTroop in resp.worldOccupyTroops)
                                            {
                                                mapElementDict[occupyTroop.xy] = occupyTroop;
                                            }
                                        }

                                        // A requested coordinate missing from every list gets the
                                        // "Blank" marker. Rendering then finds a non-null entry
                                        // and stops re-requesting it.
                                        foreach (var xy in xyRequests)
                                        {
                                            object element;
                                            mapElementDict.TryGetValue(xy, out element);
                                            if (element == null)
                                            {
                                                mapElementDict[xy] = "Blank";
                                            }
                                        }

                                        // The queue is cleared only on success. After an error it
                                        // keeps its coordinates, so they are sent again on the
                                        // next SetData.
                                        xyRequests.Clear();
                                        SetElementInfo();
                                    }
                                    else
                                    {
                                        this.ReportNetError(resp.code);
                                    }
                                }
                );
            }
        }


        /// <summary>
        /// Null troops are skipped. A mine with carry 0 is queued again even when it is already
        /// cached, so its data is refetched on each SetData. Any other cached element is shown at
        /// once.
        /// </summary>
        private void RenderTroopsListItem(int index, GObject obj)
        {
            UITroopsInfoItem item = (UITroopsInfoItem)obj;
            Troops troops = tempTroopsList[index];
            if (troops != null)
            {
                item.InitWithData(troops);
                int xy = TroopsCommon.Inst.FindMyTroopsOtherXy(troops);
                object element;
                mapElementDict.TryGetValue(xy, out element);
                if (element != null)
                {
                    if (element is WorldMine)
                    {
                        WorldMine mine = element as WorldMine;
                        if (mine.carry == 0)
                        {
                            xyRequests.Add(xy);
                        }
                        else
                        {
                            item.SetElementInfo(element);
                        }
                    }
                    else
                    {
                        item.SetElementInfo(element); 
                    }
                }
                else
                {
                    // No cache entry means the coordinate is unknown, so it is queued for the next
                    // request.
                    xyRequests.Add(xy);
                }
            }
        }

        /// <summary>
        /// Walks the rows already drawn, not tempTroopsList, and finds each row's coordinate from
        /// its MyTroops. Rows with no cache entry keep what they show.
        /// </summary>
        private void SetElementInfo()
        {
            GObject[] objs = this.UI.troopsList.GetChildren();
            foreach (var item in objs)
            {
                UITroopsInfoItem troopsItem = (UITroopsInfoItem)item;
                int xy = TroopsCommon.Inst.FindMyTroopsOtherXy(troopsItem.MyTroops);
                object element;
                mapElementDict.TryGetValue(xy, out element);
                if (element != null)
                {
                    troopsItem.SetElementInfo(element);
                }
            }
        }

        private void SetTroopsQueueNumber()
        {
            int maxNumber = TroopsCommon.Inst.MaxTroopQueue();
            // For example, 3 troops out and a maximum of 5 gives "3/5".
            UIUitls.Set(UI.queueCountLabel, tempTroopsList.Count + "/" + maxNumber);
        }

        public override void TimeProgress()
        {
            // With no troops left, the current window closes, but the children loop below still
            // runs on this tick.
            if (tempTroopsList.Count==0)
            {
                UIManager.CloseCurrent();
            }
            GObject[] objs = this.UI.troopsList.GetChildren();
            foreach (var item in objs)
            {
                UITroopsInfoItem troopsItem = (UITroopsInfoItem)item;
                troopsItem.TimeProgress();
            }
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.TROOPSS, DataType.RALLY_TASKS, DataType.USER };
        }

        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.TROOPSS:
                    // TROOPSS, RALLY_TASKS and any unlisted type re-run the full SetData, which
                    // may send another map request.
                    this.RegisterDataHandler(SetData);
                    break;
                case DataType.RALLY_TASKS:
                    this.RegisterDataHandler(SetData);
                    break;
                case DataType.USER:
                    // USER changes only redraw the count label, leaving the rows and the cache
                    // untouched.
                    this.RegisterDataHandler(SetTroopsQueueNumber);
                    break;
                default:
                    this.RegisterDataHandler(SetData);
                    break;
            }
        }
    }
}
