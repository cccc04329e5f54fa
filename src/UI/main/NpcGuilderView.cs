/*
 * Lists the NPC guide's tips, covering activities and queues the player can act on, each with a go
 * button that leaves this view and navigates there. BeforeData places the guide spine, builds a
 * TipClient for each configured tip that RoleCommon returns runtime extras for, sorts the tips and
 * binds the list renderer. SetData then sets the item count, and the list calls RenderListItem for
 * each row. For tips tied to a building, the button stores a quest context in LocalCache before
 * moving to the building. MenuView._highLight reads that context when the building's menu opens
 * and points at the matching entry.
 */
using System;
using System.Collections.Generic;
using UI.role;
using UnityEngine;
using FairyGUI;
using Object = UnityEngine.Object;
using nornera.proto;
using config;

namespace UI.main
{
    public class NpcGuilderView : BaseView<UINpcGuider>
    {
        /// <summary>
        /// Combines a tip's config fields with its runtime state from RoleCommon: title parameters,
        /// whether the queue or daily count is full with an optional description, and the building
        /// the tip points to.
        /// </summary>
        private class TipClient
        {
            public string Id { get; private set; }
            public string Title { get; private set; }
            public string TipText { get; private set; }
            public int IsNormalTip { get; private set; }

            public object[] TitleParam { get; set; }
            public bool IsQueueFull { get; set; }
            public string QueueFullDescript { get; set; }

            public nornera.proto.Building refBuilding { get; set; }

            public TipClient(config.NPCTip tip)
            {
                Id = tip.Id;
                Title = tip.Title;
                TipText = tip.TipText;
                IsNormalTip = tip.IsNormalTip;
                this.IsQueueFull = false;
            }
        }
        public NpcGuilderView()
        {

        }
        protected override UINpcGuider InitUI()
        {
            return UINpcGuider.CreateInstance();
        }

        protected override void Handle()
        {


        }
        List<TipClient> dataList;


        protected override void BeforeData()
        {
            SpineManager.Inst.AddSpine2UI(UI.npcHolder, "Spines/Npc/Guider", new Vector3(80, 80, 80), new Vector3(102, -480, 1000));
            dataList = new List<TipClient>();
            // Tips for which RoleCommon returns no extras are left out of the list entirely.
            foreach (config.NPCTip item in config.Config.Inst.NPCTipHash.Values())
            {
                UI.role.RoleCommon.TipExtraClient tipClient = global::UI.role.RoleCommon.Inst.NpcTipExtraClient(item.Id);
                if (tipClient != null)
                {
                    TipClient tclient = new TipClient(item);
                    tclient.TitleParam = tipClient.TitleParam;
                    tclient.IsQueueFull = tipClient.IsQueueFull;
                    tclient.QueueFullDescript = tipClient.QueueFullDescript;
                    tclient.refBuilding = tipClient.refBuilding;
                    dataList.Add(tclient);
                }
            }
            // Tips with a larger IsNormalTip value come first. Ties are ordered by Id using
            // string.CompareTo.
            dataList.Sort((a, b) =>
            {
                if (!a.IsNormalTip.Equals(b.IsNormalTip))
                {
                    return -a.IsNormalTip.CompareTo(b.IsNormalTip);
                }

                return a.Id.CompareTo(b.Id);
            });

            UIUitls.SetList(UI.tipList, RenderListItem, null, false);
        }

        protected override void SetData()
        {
            UI.tipList.numItems = dataList.Count;
        }

        /// <summary>
        /// Returns the highest-level building with the given bid. On equal levels it keeps the
        /// first one found; with no such building it returns null.
        /// </summary>
        nornera.proto.Building SelectABuilding(string bid)
        {
            List<nornera.proto.Building> buildings = data.Data.Inst.GetBuildingsByBid(bid);


            nornera.proto.Building building = null;


            foreach (nornera.proto.Building item in buildings)
            {
                if (building == null)
                {
                    building = item;
                }
                else if (building.level < item.level)
                {
                    building = item;
                }
            }


            return building;
        }




        void RenderListItem(int index, GObject item)
        {
            UIGuideItem listItem = (UIGuideItem)item;

            TipClient tip = dataList[index];

            // The config title is a format string, filled in with TitleParam.
            UIUitls.Set(listItem.tipTitle, GameUtils.FormatStr(tip.Title, tip.TitleParam));
            UIUitls.Set(listItem.tipDes, tip.TipText);

            // Donation and hero summon tips are limited by count, so their full state shows the
            // "timesFull" page; other tips show "queueFull". The queue-full text is replaced only
            // when RoleCommon supplies a description.
            if (tip.IsQueueFull)
            {
                if (tip.Id == config.Config.Inst.NPCTipIds.DonateUnionTechnologyId || tip.Id == config.Config.Inst.NPCTipIds.SummonHeroId)
                {
                    listItem.stateControl.SetSelectedPage("timesFull");
                }
                else
                {
                    listItem.stateControl.SetSelectedPage("queueFull");
                }

                if (!string.IsNullOrEmpty(tip.QueueFullDescript))
                {
                    listItem.queueFullTip.text = tip.QueueFullDescript;
                }
            }
            else
            {
                listItem.stateControl.SetSelectedPage("queueIdle");
            }

            // The type icon is looked up under "NpcHelps" by the tip Id.
            listItem.typeIcon.url = UIUitls.IconPath("NpcHelps", tip.Id);

            listItem.goButton.onClick.Set(() =>
            {


                // The guide view is closed first in every branch, including tips that match no
                // branch or have no building.
                UIManager.CloseCurrent();

                if (tip.Id == config.Config.Inst.NPCTipIds.DonateUnionTechnologyId)
                {
                    UIManager.OpenFull<union.UnionHomeView>();
                }
                else if (tip.Id == config.Config.Inst.NPCTipIds.TroopsQueueId)
                {
                    UICommon.Inst.GotoMap();
                }
                else if (tip.Id == config.Config.Inst.NPCTipIds.BuildingQueueId)
                {
                    MainCommon.Inst.QueueGotoBuild();
                }

                else if (tip.Id == config.Config.Inst.NPCTipIds.SummonHeroId)
                {
                    var citySceneLogic = ObjectUtils.CitySceneLogic();
                    if (citySceneLogic != null)
                    {
                        citySceneLogic.GotoStaticBuild(config.Config.Inst.BuildingIds.SummonId);
                    }
                }
                else if (tip.Id == config.Config.Inst.NPCTipIds.GetAFKAwardId)
                {
                    // The AFK award context is stored in LocalCache before GotoChallenge is
                    // called.
                    Params contextParams = new Params();
                    contextParams.Add("type", quest.ContextType.GET_AFK_AWARD);
                    data.LocalCache.Inst.UIContextParams = contextParams;
                    UICommon.Inst.GotoChallenge(true);
                }
                else if (tip.Id == config.Config.Inst.NPCTipIds.StaminaFullId)
                {
                    UICommon.Inst.GotoMap();
                }
                else
                {
                    // Remaining tips move the city view to their building. The contexts set here
                    // are the ones MenuView._highLight maps to a menu entry, for example
                    // TRAIN_SOLDIER to "train" in the barracks and HEALING to "heal" in the
                    // hospital. Other tips in this branch move to the building without a context,
                    // and nothing happens when refBuilding is null.
                    if (tip.refBuilding != null)
                    {
                        var citySceneLogic = ObjectUtils.CitySceneLogic();
                        if (citySceneLogic != null)
                        {
                            if (tip.Id == config.Config.Inst.NPCTipIds.TechnologyQueueId)
                            {
                                Params contextParams = new Params();
                                contextParams.Add("type", quest.ContextType.UPGRADE_TECHNIC);
                                data.LocalCache.Inst.UIContextParams = contextParams;

                            }
                            else if (tip.Id == config.Config.Inst.NPCTipIds.RecruitSoldierId)
                            {
                                Params contextParams = new Params();
                                contextParams.Add("type", quest.ContextType.TRAIN_SOLDIER);
                                data.LocalCache.Inst.UIContextParams = contextParams;

                            }
                            else if (tip.Id == config.Config.Inst.NPCTipIds.AppointHeroId)
                            {
                                Params contextParams = new Params();
                                contextParams.Add("type", quest.ContextType.APPOINT_HERO);
                                data.LocalCache.Inst.UIContextParams = contextParams;

                            }
                            else if (tip.Id == config.Config.Inst.NPCTipIds.HealWoundedSoldierId)
                            {
                                Params contextParams = new Params();
                                contextParams.Add("type", quest.ContextType.HEALING);
                                data.LocalCache.Inst.UIContextParams = contextParams;

                            }
                            else if (tip.Id == config.Config.Inst.NPCTipIds.ArmorUpgradeId)
                            {
                                Params contextParams = new Params();
                                contextParams.Add("type", quest.ContextType.UPGRADE_ARMOR_OR_FUSE_GEM);
                                data.LocalCache.Inst.UIContextParams = contextParams;

                            }
                            citySceneLogic.GotoBuild(tip.refBuilding.level, tip.refBuilding.bid, tip.refBuilding.id, false);
                        }
                    }
                }

            });
        }
    }
}
