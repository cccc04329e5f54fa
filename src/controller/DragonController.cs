/*
 * Sends the dragon cave and dragon realm requests: recruiting, upgrading and appointing dragons,
 * upgrading and activating auras, paying tribute and attacking the evil dragon. Each public method
 * reads its inputs from a Params bag, builds the matching request message and passes its
 * serialized bytes with a message id to HandleProcess. The HandleProcess callback parses the reply
 * and, on success, drives the current UI by closing or opening windows and playing effects and
 * sounds. Local checks read the player's resources from data.Data and costs from config.Config,
 * and when a resource is lacking they also ask the open view to point a finger at what is missing.
 * Recruiting relies on RecruitPreConds, which reads requirement state from the recruit window's
 * own list rather than from data.
 */
using System;
using System.Linq;
using data;
using manager;
using UI;
using UI.components;
using UI.dragoncave;
using UI.main;
using nornera.proto;
using DG.Tweening;
using FairyGUI;
using UnityEngine;

namespace controller
{
    /// <summary>
    /// 龙界龙窟业务处理类
    /// </summary>
    public class DragonController : BaseController
    {
        /// <summary>
        /// Each public *Func method checks what the client can verify locally, reports a shortage
        /// through ReportNetError and returns before sending; the server response handler only
        /// reacts to RetCode.SUCCESS or reports the returned code.
        /// </summary>
        public DragonController()
        {
            
        }
        
        /// <summary>
        /// 召唤龙
        /// </summary>
        /// <param name="_params">_params.gid</param>
        public void RecruitDragonFunc(Params _params)
        {
            string _gid = _params.GetString("gid");

            // RecruitPreConds has already shown the player the first unmet requirement when it
            // returns false, so this method only has to stop before sending.
            if (!RecruitPreConds())
            {
                return;
            }
            RecruitDragonReq req = new RecruitDragonReq();
            req.gid = _gid;
            HandleProcess(MsgId.ID_RECRUIT_DRAGON, req.ToArray(), delegate(byte[] pbByteArray)
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    // The recruit window is closed first, so the detail view that opens next
                    // becomes the current window in its place.
                    CloseCurrent();
                    Params p = new Params();
                    // The new dragon's instance id is found by its gid in local data, so this
                    // lookup depends on that dragon being present there when the reply is handled;
                    // fromRecruit tells the detail view how it was opened.
                    p.Add("dragonId", data.Data.Inst.DragonByDid(_gid).id);
                    p.Add("fromRecruit", true);
                    OpenWindow<DragonDetailView>(p);
                    MusicUtils.PlaySound("hero_upgrade");
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// 强化龙
        /// </summary>
        /// <param name="_params">_params.dragonId</param>
        public void UpgradeDragonFunc(Params _params)
        {
            int _dragonId = _params.GetInt("dragonId");
            nornera.proto.Dragon dragon = data.Data.Inst.DragonById(_dragonId);

            var curLv = dragon.level;
            // Costs are only checked locally while the level is between 0 and max minus one; at
            // max level or below zero the request goes out unchecked and the server's code
            // decides.
            if (curLv >= 0 && curLv < DragonCommon.Inst.DragonUpgradeMaxLevel(dragon.gid))
            {
                var dragonView = UIManager.GetCurrentView<DragonDetailView>();
                // The config row at index curLv holds the cost of the next upgrade; for example, a
                // level 3 dragon reads row 3, the step from level 3 to 4.
                var upgrade = config.Config.Inst.DragonUpgradeHashList[dragon.gid][curLv];
                // Dragon soul is tested before crystal, so when both are short only the dragon
                // soul shortage is reported and hinted.
                if (data.Data.Inst.UserResource.dragonSoul < upgrade.DragonSoul)
                {
                    ReportNetError(RetCode.DRAGON_SOUL_SHORTAGE);
                    if (dragonView != null)
                        dragonView.ShowFingerWhenLack(RetCode.DRAGON_SOUL_SHORTAGE);
                    return;
                }
                else if (data.Data.Inst.City.crystal < upgrade.Crystal)
                {
                    ReportNetError(RetCode.CRYSTAL_SHORTAGE);
                    if (dragonView != null)
                        dragonView.ShowFingerWhenLack(RetCode.CRYSTAL_SHORTAGE);
                    return;
                }
            }

            UpgradeDragonReq req = new UpgradeDragonReq();
            req.dragonId = _dragonId;
            HandleProcess(MsgId.ID_UPGRADE_DRAGON, req.ToArray(), delegate(byte[] pbByteArray)
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    // The view is looked up again at reply time rather than reusing dragonView, so
                    // the effect only plays if the detail view is the current window when the
                    // reply arrives.
                    var dragonView = GetCurrentView<DragonDetailView>();
                    if (dragonView != null)
                        dragonView.RecruitOrUpgradeEffect();
                    MusicUtils.PlaySound("hero_upgrade");
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// 强化龙之力量技能
        /// </summary>
        /// <param name="_params">_params.auraId</param>
        public void UpgradeDragonAuraFunc(Params _params)
        {
            int _auraId = _params.GetInt("auraId");

            DragonSkill skill = data.Data.Inst.DragonSkillById(_auraId);

            
            // An aura id with no local skill sends nothing and shows nothing.
            if (skill != null)
            {
                var curLv = skill.level;
                if (curLv >= 0 && curLv < DragonCommon.Inst.AuraUpgradeMaxLevel(skill.sid))
                {
                    // As with the dragon upgrade, the row at index curLv is the cost of the next
                    // level, and obsidian is the only resource checked.
                    var upgrade = config.Config.Inst.DragonAuraUpgradeHashList[skill.sid][curLv];
                    if (data.Data.Inst.UserResource.obsidian < upgrade.Obsidian)
                    {
                        ReportNetError(RetCode.OBSIDIAN_SHORTAGE);
                        var view_ = UIManager.GetCurrentView<AuraUpgradeView>();
                        if (view_ != null)
                            view_.ShowFingerWhenLack(RetCode.OBSIDIAN_SHORTAGE);
                        return;
                    }
                }

                UpgradeDragonAuraReq req = new UpgradeDragonAuraReq();
                req.auraId = _auraId;
                HandleProcess(MsgId.ID_UPGRADE_DRAGON_AURA, req.ToArray(), delegate(byte[] pbByteArray)
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {

                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
        }


        /// <summary>
        /// 进贡
        /// </summary>
        /// <param name="_params"></param>
        public void DragonPayTributeFunc(Params _params)
        {
            // Tribute has no local check: goodsId and number go straight into the request.
            int _goodsId = _params.GetInt("goodsId");
            DragonPayTributeReq req = new DragonPayTributeReq();
            req.goodsId = _goodsId;
            req.number = _params.GetInt("number");
            HandleProcess(MsgId.ID_DRAGON_PAY_TRIBUTE, req.ToArray(), delegate(byte[] pbByteArray)
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    // The quantity popup is closed only when it is the current window. The tribute
                    // window is then searched for among all opened views, because it need not be
                    // the current one.
                    var numView = UIManager.GetCurrentView<TributeNumView>();
                    if (numView != null)
                        UIManager.CloseCurrent();

                    var view = UIManager.GetOpenedView<PayTributeView>();
                    if (view != null)
                    {
                        // The goods are looked up by instance id after the reply to get the gid
                        // that the reward animation needs.
                        string _gid = data.Data.Inst.GoodsById(_goodsId).gid;
                        view.PlayRewardAnimation(_gid);
                    }
                    MusicUtils.PlaySound("get_reward");
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// 任命龙
        /// </summary>
        /// <param name="_params">_params.position 龙的位置，_params.dragonId 龙的Id</param>
        public void AppointDragonFunc(Params _params)
        {
            // position is read as a boxed object and cast to the request's DragonPosition enum, so
            // the caller must store a value under position that unboxes to that enum.
            AppointDragonReq.DragonPosition position = (AppointDragonReq.DragonPosition)_params.GetObject("position");
            AppointDragonReq req = new AppointDragonReq();
            req.dragonId = _params.GetInt("dragonId");
            req.position = position;
            HandleProcess(MsgId.ID_APPOINT_DRAGON, req.ToArray(), delegate(byte[] pbByteArray)
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {

                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
        }

        /// <summary>
        /// 讨伐邪龙
        /// </summary>
        /// <param name="_params">_params.useArrow 是否使用精灵之箭</param>
        public void AttackEvilDragonFunc(Params _params)
        {
            bool _useArrow = _params.GetBool("useArrow");

            // Arrows are only counted when the attack uses them, and the required count comes from
            // config constants. For example, with a constant of 5 and 4 arrows held,
            // EVILARROW_SHORTAGE is reported and nothing is sent.
            if (_useArrow && data.Data.Inst.UserResource.elvenArrow < config.Config.Inst.Constants.AttackEvilDragonArrowNumber)
            {
                ReportNetError(RetCode.EVILARROW_SHORTAGE);
                return;
            }

            AttackEvilDragonReq req = new AttackEvilDragonReq();
            req.useArrow = _useArrow;
            HandleProcess(MsgId.ID_ATTACK_EVIL_DRAGON, req.ToArray(), delegate(byte[] pbByteArray)
            {
                // Unlike the other calls, this reply is a ThingsResp that carries dropped things
                // and an optional treasure pack id.
                ThingsResp resp = ProtoUtils.ParseFrom<ThingsResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    if (ObjectUtils.DragonCaveSceneLogic() != null)
                        ObjectUtils.DragonCaveSceneLogic().ShowAttackEffect();
                    // The cave main view is reached through the DragonCaveSceneUI component on the
                    // object named UIPanel, and its ui field is cast to DragonCaveMainView.
                    var ui_ = (GameObject.Find("UIPanel").GetComponent<DragonCaveSceneUI>());
                    if (ui_ != null && ui_.ui != null)
                    {
                        DragonCaveMainView view = (DragonCaveMainView)ui_.ui;
                        if (resp.things != null && resp.things.Count > 0)
                        {
                            view.GainDropThings(resp.things);
                        }

                        // A non-empty treasurePackId updates the cave view and also opens the
                        // reward window for that pack with the reward sound; plain drops only
                        // update the view.
                        if (!String.IsNullOrEmpty(resp.treasurePackId))
                        {
                            view.GainDropTreasurePack(resp.treasurePackId);
                            // 宝箱
                            Params p = new Params();
                            p.Add("treasurePackId", resp.treasurePackId);
                            UIManager.OpenWindow<CommonRewardView>(p);
                            MusicUtils.PlaySound("get_reward");
                        }
                    }
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// 激活龙之力量技能
        /// </summary>
        /// <param name="_params">_params.auraId 技能编号</param>
        public void ActiveDragonAuraFunc(Params _params)
        {
            int _auraId = _params.GetInt("auraId");

            // Ids of zero or below are rejected locally with a debug log and no message to the
            // player.
            if (_auraId > 0)
            {
                ActiveDragonAuraReq req = new ActiveDragonAuraReq();
                req.auraId = _auraId;
                HandleProcess(MsgId.ID_ACTIVE_DRAGON_AURA, req.ToArray(), delegate(byte[] pbByteArray)
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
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



        private bool RecruitPreConds()
        {
            // Requirements are read from the recruit window's list items; if that window is not
            // current, the check passes and the server decides.
            var view = GetCurrentView<DragonRecruitView>();
            if (view != null)
            {
                GObject[] listItems = view.UI.requireList.GetChildren();
                UIRequireItem item;
                GObject child;
                foreach (GObject child_ in listItems)
                {
                    child = child_;
                    item = child as UIRequireItem;

                    // Only the first lacked item is handled, because it returns false at once and
                    // later shortages go unreported. An item whose type matches none of the three
                    // branches still returns false, with no message.
                    if (item.Lacked)
                    {
                        if (item.type.Equals("preBuildings"))
                        {
                            view.ShowFingerWhenLack(RetCode.BUILDING_PRE_COND);
                            ReportNetError(RetCode.BUILDING_PRE_COND);
                        }
                        else if (item.type.Equals("preGoods"))
                        {
                            view.ShowFingerWhenLack(RetCode.GOODS_SHORTAGE);
                            ReportNetError(RetCode.GOODS_SHORTAGE);
                        }
                        else if (item.type.Equals("resources"))
                        {
                            // A resource requirement maps its resourcesId to the matching shortage
                            // RetCode, which is used both for the finger hint and for the error.
                            view.ShowFingerWhenLack(UICommon.Inst.GetResRetCodeById(item.resourcesId));
                            ReportNetError(UICommon.Inst.GetResRetCodeById(item.resourcesId));
                        }
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
