/*
 * Turns blacksmith UI requests into server calls. Each public method reads its arguments from a
 * Params bag. Most of them then check local preconditions against the cached player state in
 * Data.Inst and the static tables in config.Config.Inst before they build a protobuf request and
 * pass it to HandleProcess with a reply callback. Every callback parses a CommonResp: on SUCCESS
 * it may refresh the current view, show a tip or play a sound, and on any other code it passes the
 * code to ReportNetError. Paying diamonds to finish a forge, or buying a speed-up, first goes
 * through a cost confirmation. Forging from an armor that is in use asks for one more
 * confirmation. The private checks at the end report the problem to the player themselves and
 * return false, so the callers only need to return.
 */
using System;
using System.Collections.Generic;
using nornera.proto;
using UI;
using UI.blacksmith;
using UI.components;
using data;
using manager;


namespace controller
{
    /// <summary>
    /// Holds no fields. Every method works from its Params argument and from the shared Data.Inst
    /// and config.Config.Inst singletons, so calls do not depend on one another's order.
    /// </summary>
    public class BlacksmithController : BaseController
    {
        public BlacksmithController()
        {

        }

        //锻造打造装备、升级装备
        public void ForgeArmorFunc(Params _params)
        {
            // "aid" is the config key of the armor to produce and "armorId" is the owned armor
            // being upgraded. "immediately" selects paying diamonds instead of waiting.
            string _aid = _params.GetString("aid");
            int _preArmorId = _params.GetInt("armorId");
            bool _immediately = _params.GetBool("immediately");
            // The immediate path checks materials and then diamonds, and skips the building-state
            // check. The timed path first refuses while any blacksmith building is busy and then
            // checks materials. Each failing check has already shown its own message.
            if (_immediately)
            {
                if (!ForgePreConds(_aid, _preArmorId))
                {
                    return;
                }
                if (!FastForgePreConds())
                {
                    return;
                }
            }
            else
            {
                if (!CheckBuildingState())
                {
                    return;
                }
                if (!ForgePreConds(_aid, _preArmorId))
                {
                    return;
                }
            }

            // The view is fetched once here. It is switched off through Updatable, and its
            // needDiamondNum later supplies the cost shown in the confirmation.
            ForgeUpgradeView fgview = GetCurrentView<ForgeUpgradeView>();
            if (fgview != null)
            {
                fgview.Updatable = false;
            }

            ForgeArmorReq request = new ForgeArmorReq();
            request.aid = _aid;
            request.immediately = _immediately;
            request.armorId = _preArmorId;

            // The armor being upgraded is read before any dialog opens. When it is null or not in
            // use, the in-use confirmation below is skipped.
            nornera.proto.Armor dataArmor = Data.Inst.ArmorById(request.armorId);
            // The send is wrapped in a delegate so the same code can run at once or later from a
            // confirmation callback.
            Action action = () =>
            {
                HandleProcess((short)MsgId.ID_FORGE_ARMOR, request.ToArray(), (byte[] pbByteData) => {
                    var resp = pbByteData.ParseFrom<CommonResp>();
                    if (resp.code == RetCode.SUCCESS)
                    {
                        if (_immediately)
                        {

                            // After an immediate forge, the open forge view either moves on to the
                            // new armor or closes.
                            ForgeUpgradeView fguview = GetCurrentView<ForgeUpgradeView>();
                            if (fguview != null)
                            {
                                // This takes the last normal-state armor with the requested aid in
                                // the cached list as the freshly forged one.
                                var curArmor = Data.Inst.Armors.FindLast((armor) =>
                                    {
                                        return armor.aid == _aid && armor.state == nornera.proto.Armor.ArmorState.STATE_NORMAL;
                                    });
                                // An entry in nextArmorDict for this aid means a further upgrade
                                // exists. In that case the view is pointed at the new armor id so
                                // the player can keep upgrading. Otherwise the view closes and a
                                // success tip names the armor.
                                if (curArmor != null && config.Config.Inst.nextArmorDict.ContainsKey(_aid))
                                {//不是满级装备
                                    fguview.ChangeTargetArmor(null, curArmor.id);
                                }
                                else
                                {
                                    CloseCurrent();
                                    UIManager.Inst.Tips(MessageKey.Blacksmith_forgeSuccess, GameTips.TIPSICON.NORMAL, config.Config.Inst.ArmorHash[curArmor.aid].Name);
                                }
                            }

                            MusicUtils.PlaySound("complete_succ", 1f);
                        }
                        else
                        {
                            // A timed forge that the server accepts closes every open window, and
                            // no tip or sound is given here.
                            CloseAll();
                        }

                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            };


            //如果需要立刻完成锻造，则增加钻石花费确认界面
            if (_immediately)
            {
                // The cost passed to the confirmation is the view's needDiamondNum, or 0 when no
                // forge view is open. For an equipped armor the player therefore sees two
                // confirmations in order: the cost first, then the in-use warning.
                UICommon.Inst.CheckCostConfirm(CostConfirmType.FORGE, fgview != null ? fgview.needDiamondNum : 0, () =>
                {
                    if (dataArmor != null && dataArmor.@using)
                    {
                        Confirm(MessageKey.Blacksmith_armorInUse, action);
                    }
                    else
                    {
                        action();
                    }

                });
            }
            else
            {
                // A timed forge has no diamond cost, so only the in-use confirmation can come
                // before the send.
                if (dataArmor != null && dataArmor.@using)
                {
                    Confirm(MessageKey.Blacksmith_armorInUse, action);
                }
                else
                {
                    action();
                }
            }
        }

        public void CompleteForgeArmorFunc(Params _params)
        {
            int _armorId = _params.GetInt("armorId");
            // A non-positive id sends nothing and only writes a debug log.
            if (_armorId > 0)
            {
                // The remaining time is clamped at zero, so an overdue forge is priced at
                // ForgeRealDiamond(0). For example, endTime 1000 and a current time of 1060 give
                // leaveTime 0 rather than -60.
                int endTime = Data.Inst.ArmorById(_armorId).stateEndTime;
                int leaveTime = Math.Max(0, endTime - GameUtils.NowUTC());
                int diamond = BlacksmithCommon.Inst.ForgeRealDiamond(leaveTime);
                // The shortage is reported locally before any confirmation opens, so no request is
                // sent when the player cannot pay.
                if (diamond > Data.Inst.User.diamond)
                {
                    ReportNetError(RetCode.DIAMOND_SHORTAGE);
                    return;
                }
                // The request is built only inside the confirmation callback. Declining the cost
                // therefore sends nothing.
                UICommon.Inst.CheckCostConfirm(CostConfirmType.FORGE, diamond, () =>
                {
                    CompleteForgeArmorReq request = new CompleteForgeArmorReq
                    {
                        armorId = _armorId,
                    };

                    HandleProcess((short)MsgId.ID_COMPLETE_FORGE_ARMOR, request.ToArray(), (byte[] pbByteData) => {
                        var resp = pbByteData.ParseFrom<CommonResp>();
                        if (resp.code == RetCode.SUCCESS)
                        {
                            // The armor is looked up again after the reply to get its aid for the
                            // tip. If it is no longer in the cache, neither the tip nor the sound
                            // is played.
                            nornera.proto.Armor curArmor = Data.Inst.ArmorById(_armorId);
                            if (curArmor != null)
                            {
                                UIManager.Inst.Tips(MessageKey.Blacksmith_forgeSuccess, GameTips.TIPSICON.NORMAL, config.Config.Inst.ArmorHash[curArmor.aid].Name);
                                MusicUtils.PlaySound("complete_succ", 1f);
                            }
                        }
                        else
                        {
                            ReportNetError(resp.code);
                        }
                    });
                });
            }
            else
            {
                LogUtils.D("error");
            }

        }

        //锻造通讯
        public void CancelForgeFunc(Params _params)
        {
            int _armorId = _params.GetInt("armorId");
            // A non-positive id only logs. On success nothing is done on the client side, and
            // failures go to ReportNetError.
            if (_armorId > 0)
            {
                CancelForgeReq request = new CancelForgeReq
                {
                    armorId = _params.GetInt("armorId"),
                };

                HandleProcess((short)MsgId.ID_CANCEL_FORGE, request.ToArray(), (byte[] pbByteData) => {

                    var resp = pbByteData.ParseFrom<CommonResp>();
                    if (resp.code == RetCode.SUCCESS)
                    {

                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
            else
            {
                LogUtils.D("error");
            }

        }
        public void DismantleArmorFunc(Params _params)
        {
            // Dismantling has no local checks, so the id is sent as given. On success the current
            // window closes and a generic success is reported under the dismantle message id.
            DismantleArmorReq request = new DismantleArmorReq
            {
                armorId = _params.GetInt("armorId"),
            };

            HandleProcess((short)MsgId.ID_DISMANTLE_ARMOR, request.ToArray(), (byte[] pbByteData) => {

                CommonResp resp = pbByteData.ParseFrom<CommonResp>();
                if (resp.code == RetCode.SUCCESS)
                {
                    CloseCurrent();
                    UIManager.ReportNetSuccess(MsgId.ID_DISMANTLE_ARMOR);
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        public void FuseMaterialFunc(Params _params)
        {
            int _materialId = _params.GetInt("materialId");
            // Fusing needs the cached stack to hold at least CombineNum items. A missing stack is
            // reported with the same shortage code.
            nornera.proto.Material dataMaterial = Data.Inst.MaterialById(_materialId);
            if (dataMaterial != null)
            {
                string mid = dataMaterial.mid;
                config.Material cfgMaterial = config.Config.Inst.MaterialHash[mid];
                // A null CombineNum counts as 0, which lets any stack size pass. With CombineNum 3
                // and a stack of 2, the method reports FUSE_MATERIAL_SHORTAGE and sends nothing.
                int num = cfgMaterial.CombineNum ?? 0;
                if (dataMaterial.number < num)
                {
                    ReportNetError(RetCode.FUSE_MATERIAL_SHORTAGE);
                    return;
                }
            }
            else
            {
                ReportNetError(RetCode.FUSE_MATERIAL_SHORTAGE);
                return;
            }

            // fuseAll is passed through unchanged. The local check above only asks for enough
            // items for one combine.
            FuseMaterialReq request = new FuseMaterialReq
            {
                materialId = _materialId,
                fuseAll = _params.GetBool("fuseAll"),
            };

            HandleProcess((short)MsgId.ID_FUSE_MATERIAL, request.ToArray(), (byte[] pbByteData) =>
            {
                var resp = pbByteData.ParseFrom<CommonResp>();
                if (resp.code == RetCode.SUCCESS)
                {
                    MaterialView mv = GetCurrentView<MaterialView>();
                    if (mv != null)
                    {
                        // FuseDivideEffect gets false after a fuse and true after a divide. This
                        // is the only difference between the two success handlers, apart from the
                        // sound.
                        mv.FuseDivideEffect(false);
                    }
                    MusicUtils.PlaySound("material_fuse_succ", 1f);
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        public void DivideMaterialFunc(Params _params)
        {
            int _materialId = _params.GetInt("materialId");

            nornera.proto.Material dataMaterial = Data.Inst.MaterialById(_materialId);
            // Dividing only needs one item in the stack. A missing stack and an empty stack are
            // both reported as DIVIDE_MATERIAL_SHORTAGE.
            if (dataMaterial == null || (dataMaterial != null && dataMaterial.number < 1))
            {
                ReportNetError(RetCode.DIVIDE_MATERIAL_SHORTAGE);
                return;
            }

            DivideMaterialReq request = new DivideMaterialReq
            {
                materialId = _materialId,
                divideAll = _params.GetBool("divideAll"),
            };

            HandleProcess((short)MsgId.ID_DIVIDE_MATERIAL, request.ToArray(), (byte[] pbByteData) => {

                CommonResp resp = pbByteData.ParseFrom<CommonResp>();
                if (resp.code == RetCode.SUCCESS)
                {
                    MaterialView mv = GetCurrentView<MaterialView>();
                    if (mv != null)
                    {
                        mv.FuseDivideEffect(true);
                    }

                    MusicUtils.PlaySound("material_divide_succ", 1f);
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        public void FuseGemFunc(Params _params)
        {
            int _gemId = _params.GetInt("gemId");
            // Works the same way as the material fuse, but uses the gem tables and the CombinedNum
            // field. A null count again counts as 0.
            nornera.proto.Gem dataGem = Data.Inst.GemById(_gemId);
            if (dataGem != null)
            {
                string gid = dataGem.gid;
                config.Gem cfgGem = config.Config.Inst.GemHash[gid];
                int num = cfgGem.CombinedNum ?? 0;
                if (dataGem.number < num)
                {
                    ReportNetError(RetCode.FUSE_GEM_SHORTAGE);
                    return;
                }
            }
            else
            {
                ReportNetError(RetCode.FUSE_GEM_SHORTAGE);
                return;
            }

            FuseGemReq request = new FuseGemReq
            {
                gemId = _gemId,
                fuseAll = _params.GetBool("fuseAll"),
            };

            HandleProcess((short)MsgId.ID_FUSE_GEM, request.ToArray(), (byte[] pbByteData) =>
            {
                CommonResp resp = pbByteData.ParseFrom<CommonResp>();
                if (resp.code == RetCode.SUCCESS)
                {
                    GemView gv = GetCurrentView<GemView>();
                    if (gv != null)
                    {
                        gv.FuseDivideEffect(false);
                    }

                    MusicUtils.PlaySound("material_fuse_succ", 1f);
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        public void DivideGemFunc(Params _params)
        {
            int _gemId = _params.GetInt("gemId");

            nornera.proto.Gem dataGem = Data.Inst.GemById(_gemId);
            // A gem stack needs at least one item to be divided.
            if (dataGem == null || (dataGem != null && dataGem.number < 1))
            {
                ReportNetError(RetCode.DIVIDE_GEM_SHORTAGE);
                return;
            }

            DivideGemReq request = new DivideGemReq
            {
                gemId = _gemId,
                divideAll = _params.GetBool("divideAll"),
            };

            HandleProcess((short)MsgId.ID_DIVIDE_GEM, request.ToArray(), (byte[] pbByteData) => {

                CommonResp resp = pbByteData.ParseFrom<CommonResp>();
                if (resp.code == RetCode.SUCCESS)
                {
                    GemView gv = GetCurrentView<GemView>();
                    if (gv != null)
                    {
                        gv.FuseDivideEffect(true);
                    }

                    MusicUtils.PlaySound("material_divide_succ", 1f);
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        public void InlayGemFunc(Params _params)
        {
            int _gemId = _params.GetInt("gemId");
            int _armorId = _params.GetInt("armorId");
            // Both ids must be positive. Otherwise the method returns without any message or log.
            if (_gemId > 0 && _armorId > 0)
            {
                // The inlay is refused with an alert when the armor already carries a gem of the
                // same gid. The gid comes from the cached gem with the given id.
                if (BlacksmithCommon.Inst.GemIsInlayed(_armorId,Data.Inst.GemById(_gemId).gid))
                {
                    Tips(MessageKey.InlayGem_sameGem, GameTips.TIPSICON.ALERT);
                    return;
                }
                
                InlayGemReq request = new InlayGemReq
                {
                    gemId = _gemId,
                    armorId = _armorId,
                    gemPosition = _params.GetInt("gemPosition"),
                };

                HandleProcess((short)MsgId.ID_INLAY_GEM, request.ToArray(), (byte[] pbByteData) =>
                {

                    CommonResp resp = pbByteData.ParseFrom<CommonResp>();
                    if (resp.code == RetCode.SUCCESS)
                    {
                        // A successful inlay hides the popup instead of closing the current
                        // window.
                        UIManager.HidePopup();
                        MusicUtils.PlaySound("inlay_gem", 1f);
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }

                });
            }
        }
        public void ExtractGemFunc(Params _params)
        {
            //增加摘除宝石时的通用道具确认界面
            Params action = new Params();
            // The goods window is opened with the extract-gem goods id as its target. The actual
            // send is handed to it under the "action" key.
            action["type"] = "goods";
            action["targetId"] = config.Config.Inst.GoodsIds.ExtractGemGoodsId;

            Action extractGemAction = () =>
            {
                // The armor id and gem position are read from _params when the delegate runs, not
                // when the window opens. The request is sent only if UseGoodsView invokes it.
                ExtractGemReq request = new ExtractGemReq
                {
                    armorId = _params.GetInt("armorId"),
                    gemPosition = _params.GetInt("gemPosition"),
                };

                HandleProcess((short)MsgId.ID_EXTRACT_GEM, request.ToArray(), (byte[] pbByteData) =>
                {

                    CommonResp resp = pbByteData.ParseFrom<CommonResp>();
                    if (resp.code == RetCode.SUCCESS)
                    {
                        // A successful extraction closes the current window. If the goods window
                        // is still current at that point, that is the one closed.
                        CloseCurrent();
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            };
            action["action"] = extractGemAction;
            OpenWindow<UI.components.UseGoodsView>(action);

        }

        public void GetForgeArmorFunc(Params _params)
        {
            int _armorId = 0;
            // This scans every cached armor and keeps the id of the last one in the forging state,
            // so with several forging armors the last one wins. It stays 0 when none is forging,
            // and then only a log is written.
            foreach (var armor in Data.Inst.Armors)
            {
                if (armor.state == nornera.proto.Armor.ArmorState.STATE_FORGING)
                {
                    _armorId = armor.id;
                }
            }

            if (_armorId > 0)
            {
                getForgeArmorReq request = new getForgeArmorReq
                {
                    armorId = _armorId,
                };

                HandleProcess((short)MsgId.ID_GET_FORGE_ARMOR, request.ToArray(), (byte[] pbByteData) => {

                    CommonResp resp = pbByteData.ParseFrom<CommonResp>();
                    if (resp.code == RetCode.SUCCESS)
                    {
                        nornera.proto.Armor curArmor = Data.Inst.ArmorById(_armorId);
                        if (curArmor != null)
                        {
                            // A success tip naming the collected armor is shown when the armor is
                            // still in the cache.
                            UIManager.Inst.Tips(MessageKey.Blacksmith_forgeSuccess, GameTips.TIPSICON.NORMAL, config.Config.Inst.ArmorHash[curArmor.aid].Name);
                        }
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
            else
            {
                LogUtils.D("error");
            }
        }

        public void SpeedUpForgeFunc(Params _params)
        {
            int _armorId = _params.GetInt("armorId");
            int _goodsId = _params.GetInt("goodsId");
            int _number = _params.GetInt("number");

            // The armor id and goods id must be positive. The item count is sent without a local
            // check.
            if (_armorId > 0 && _goodsId > 0)
            {
                SpeedUpForgeReq request = new SpeedUpForgeReq
                {
                    armorId = _armorId,
                    goodsId = _goodsId,
                    number = _number,
                };

                HandleProcess((short)MsgId.ID_SPEED_UP_FORGE, request.ToArray(), (byte[] pbByteData) => {

                    CommonResp resp = pbByteData.ParseFrom<CommonResp>();
                    if (resp.code == RetCode.SUCCESS)
                    {
                        nornera.proto.Armor curArmor = Data.Inst.ArmorById(_armorId);
                        // The tip is shown only when the armor is back in the normal state after
                        // the reply, which means the items used were enough to finish the forge. A
                        // partial speed-up shows nothing and leaves the batch-use window open.
                        if (curArmor != null && curArmor.state == nornera.proto.Armor.ArmorState.STATE_NORMAL)
                        {
                            UIManager.Inst.Tips(MessageKey.Blacksmith_forgeSuccess, GameTips.TIPSICON.NORMAL, config.Config.Inst.ArmorHash[curArmor.aid].Name);
                            // The window is closed only when the current view is a BatchUseView,
                            // so other windows opened in the meantime are left alone.
                            BatchUseView currentView = GetCurrentView<UI.components.BatchUseView>();
                            if (currentView != null)
                            {
                               CloseCurrent();
                            }
                        }
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
            else
            {
                LogUtils.D("error");
            }
        }
        public void SpeedUpForgeWithBuyFunc(Params _params)
        {
            int _armorId = _params.GetInt("armorId");
            string _sid = _params.GetString("sid");

            if (_armorId > 0)
            {
                // The diamond price comes from the shop entry for the given sid. It is checked
                // against the cached balance before the BUY confirmation opens.
                int diamond = config.Config.Inst.ShopHash[_sid].Price;
                if(diamond>data.Data.Inst.User.diamond)
                {
                    ReportNetError(RetCode.DIAMOND_SHORTAGE);
                    return;
                }
                UICommon.Inst.CheckCostConfirm(CostConfirmType.BUY, diamond, () =>
                {
                    SpeedUpForgeWithBuyReq request = new SpeedUpForgeWithBuyReq
                    {
                        armorId = _armorId,
                        sid = _sid,
                    };

                    HandleProcess((short)MsgId.ID_SPEED_UP_FORGE_WITH_BUY, request.ToArray(), (byte[] pbByteData) => {

                        CommonResp resp = pbByteData.ParseFrom<CommonResp>();
                        if (resp.code == RetCode.SUCCESS)
                        {
                            nornera.proto.Armor curArmor = Data.Inst.ArmorById(_armorId);
                            // Like the item speed-up, the tip appears only when the purchase
                            // finished the forge.
                            if (curArmor != null && curArmor.state == nornera.proto.Armor.ArmorState.STATE_NORMAL)
                            {
                                UIManager.Inst.Tips(MessageKey.Blacksmith_forgeSuccess, GameTips.TIPSICON.NORMAL, config.Config.Inst.ArmorHash[curArmor.aid].Name);
                            }
                        }
                        else
                        {
                            ReportNetError(resp.code);
                        }
                    });
                });
            }
            else
            {
                LogUtils.D("error");
            }
        }

        /// <summary>
        /// 打金建筑是否正被锻造/熔铸
        /// </summary>
        private bool CheckBuildingState()
        {
            // Every building with the blacksmith building id is checked. If any one of them is in
            // a state other than normal, forging is blocked with an alert. An empty list passes.
            bool conflictState = false;
            List<nornera.proto.Building> buildings = Data.Inst.GetBuildingsByBid(config.Config.Inst.BuildingIds.BlacksmithId);
            foreach (var building in buildings)
            {
                if (building.state != nornera.proto.Building.BuildingState.STATE_NORMAL)
                {
                    conflictState = true;
                    break;
                }
            }
            if (conflictState)
            {
                Tips(MessageKey.Forge_buildingConflict, GameTips.TIPSICON.ALERT);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 打造装备前置条件判断
        /// </summary>
        private bool ForgePreConds(string aid, int preArmorId)
        {
            // A config armor with a non-empty ForgeArmor can only be produced by upgrading an
            // existing armor. Without a positive preArmorId, an error is reported and the forge
            // view is told to point the player at what is missing.
            config.Armor cfgArmor = config.Config.Inst.ArmorHash[aid];
            if (!string.IsNullOrEmpty(cfgArmor.ForgeArmor) && preArmorId <= 0)
            {
                ReportNetError(RetCode.FORGE_ARMOR_PRE_COND);

                ForgeUpgradeView fgview = UIManager.GetCurrentView<ForgeUpgradeView>();
                if (fgview != null)
                {
                    fgview.ShowFingerWhenLack(RetCode.FORGE_ARMOR_PRE_COND);
                }
                return false;
            }

            // Each forge row with a material key needs the cached stack for that key to hold at
            // least Number items. For example, a row asking for 5 when 4 are held fails with
            // FORGE_MATERIAL_PRE_COND. Rows without a material key are skipped.
            List<config.ArmorForge> cfgForgeList = config.Config.Inst.ArmorForgeHashList[aid].Array;
            foreach (var cfgForge in cfgForgeList)
            {
                if (!string.IsNullOrEmpty(cfgForge.Material))
                {
                    nornera.proto.Material dataMaterial = Data.Inst.MaterialByMid(cfgForge.Material);
                    if (dataMaterial == null || dataMaterial.number < cfgForge.Number)
                    {
                        ReportNetError(RetCode.FORGE_MATERIAL_PRE_COND);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 立刻完成时，钻石是否足够
        /// </summary>
        private bool FastForgePreConds()
        {
            // The diamonds are compared with the cost shown by the open forge view. When no such
            // view is open, the check passes and the send goes ahead.
            ForgeUpgradeView fgview = GetCurrentView<ForgeUpgradeView>();
            if (fgview != null && Data.Inst.User.diamond < fgview.needDiamondNum)
            {
                ReportNetError(RetCode.DIAMOND_SHORTAGE);
                return false;
            }
            return true;
        }
    }

}
