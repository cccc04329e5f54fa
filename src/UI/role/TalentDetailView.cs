/*
 * Shows one talent of one group and spends points on it. SetData reads the talent's config,
 * current level and upgrade rows, then picks the "limit", "Normal" or "max" state. The buttons
 * send SET_TALENT_POINT for this talent, or through FindFirstLockedTalent for the talent it
 * depends on. Assigning TalentLeft also relights an open TalentConfigView, so each SetData keeps
 * the tree in step.
 */
using config;
using FairyGUI;
using nornera.proto;
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;

namespace UI.role
{
    public class TalentDetailView : BaseView<UITalentDetail>
    {
        private string tid;
        private int group;
        private int _talentLeft;

        /// <summary>
        /// Levels still to gain; set only in the unlocked branch of InitViewData and used by the
        /// max button.
        /// </summary>
        private int toMaxLevel;
        private List<TalentUpgrade> talentUpgradeList;
        private GoWrapper upgradeSpineWrapper;

        public TalentDetailView()
        {

        }
        /// <summary>
        /// Every assignment, even of an unchanged value, asks an open TalentConfigView to relight.
        /// </summary>
        private int TalentLeft
        {
            get { return _talentLeft; }
            set
            {
                _talentLeft = value;

                TalentConfigView configView = UIManager.GetOpenedView<TalentConfigView>();

                if (configView != null)
                {
                    configView.RefreshUI();
                }
            }
        }

        protected override UITalentDetail InitUI()
        {
            return UITalentDetail.CreateInstance();
        }

        protected override void BeforeData()
        {
            tid = ViewParam.GetString("tid");
            group = ViewParam.GetInt("group");
        }
        private void InitViewData()
        {
            UI.talent.InitData(tid, false);
            UI.talent.InitUI(RoleCommon.Inst.GetTalentLevel(tid, group), group);
            
            config.Talent talent = Config.Inst.TalentHash[tid];
            talentUpgradeList = Config.Inst.TalentUpgradeHashList[tid].Array;
            UIUitls.Set(UI.descriptionTxt, talent.Description);

            TalentLeft = RoleCommon.Inst.TalentPointLeft(group);
            UIUitls.Set(UI.talentAvailableTxt, TalentLeft);
            UIUitls.Set(UI.talentNameTxt, talent.Name);

            // Level of the talent this one depends on. A null DependTalentLevel means no
            // requirement, so the talent counts as unlocked.
            int dependTalent = RoleCommon.Inst.GetTalentLevel(talent.DependTalent, group);
            //下面判断是否解锁
            if (talent.DependTalentLevel != null && dependTalent < talent.DependTalentLevel)
            {
                UI.TalentState.SetSelectedPage("limit");
                config.Talent preTalent = Config.Inst.TalentHash[talent.DependTalent];   
                // {0} is the required level and {1} the required talent's name.
                UIUitls.Set(UI.limitTxt, GameUtils.FormatStr("[color=#d62401]{1}(Lv.{0})[/color]", talent.DependTalentLevel, preTalent.Name));      
            }
            else
            {
                int nowLevel = RoleCommon.Inst.GetTalentLevel(tid, group);
                // One upgrade row per level, so the row count is the max level and row k - 1 holds
                // the total effect at level k.
                int maxLevel = talentUpgradeList.Count;

                toMaxLevel = maxLevel - nowLevel;
                UI.progress.value = nowLevel;
                UI.progress.max = maxLevel;  
                UIUitls.Set(UI.levelNowTxt, "Lv." + nowLevel);
                config.UserBuff buff = Config.Inst.UserBuffHash[talent.Buff];

                if (nowLevel + 1 <= maxLevel)
                {
                    this.UI.TalentState.selectedPage = "Normal";
                    UIUitls.Set(UI.levelNextTxt, "Lv." + (nowLevel + 1));
                    // At level 0 the current effect is 0 and "next" shows the first row; above it
                    // "next" shows only the gain. Example: rows 5, 12, 20 at level 1 show 5 now
                    // and 7 next.
                    if (nowLevel == 0)
                    {
                        
                        UIUitls.Set(UI.buffEffectValueNowTxt, RoleCommon.Inst.Value(buff.Type, 0, false));
                        UIUitls.Set(UI.buffEffectNextTxt, RoleCommon.Inst.Value(buff.Type, talentUpgradeList[nowLevel].EffectValue, false));

                    }
                    else
                    {
                        UIUitls.Set(UI.buffEffectValueNowTxt, RoleCommon.Inst.Value(buff.Type, talentUpgradeList[nowLevel - 1].EffectValue, false));
                        UIUitls.Set(UI.buffEffectNextTxt, RoleCommon.Inst.Value(buff.Type, talentUpgradeList[nowLevel].EffectValue - talentUpgradeList[nowLevel - 1].EffectValue, false));
                    }
                }
                else
                {
                    // At max level the last row's total is shown.
                    UIUitls.Set(UI.maxValueTxt, RoleCommon.Inst.Value(buff.Type, talentUpgradeList[nowLevel - 1].EffectValue, false));                 
                    this.UI.TalentState.selectedPage = "max";
                }
            }
        }

        protected override void SetData()
        {
            InitViewData();

        }
        public override BackgroundOption Background()
        {
            return BackgroundOption.WINDOW;
        }

        protected override void Handle()
        {
            //天赋效果详情
            UI.talentDetailButton.onClick.Set(delegate
            {
                Params param = new Params();
                param["tid"] = tid;
                param["group"] = group;
                UIManager.OpenWindow<TalentEffectView>(param);
            });
            //升级
            UI.upgradeButton.onClick.Set(delegate
            {
                if (TalentLeft > 0)
                {
                    PlayUpgrageEffect();
                    Params param = new Params();
                    param["tid"] = tid;
                    param["addPoint"] = 1;
                    param["talentGroup"] = group;
                    SendCommand(CommandType.SET_TALENT_POINT, param);
                }
                else
                {
                    ReportNetError(RetCode.TALENT_POINT_SHORTAGE);
                }
            });
            //升到满级
            UI.MaxButton.onClick.Set(delegate
            {
                if (TalentLeft > 0)
                {
                    PlayUpgrageEffect();
                    Params param = new Params();
                    param["tid"] = tid;
                    // Spends as many points as are both available and needed. Example: 3 left with
                    // 5 levels to go sends 3.
                    param["addPoint"] = Mathf.Min(TalentLeft, toMaxLevel);
                    param["talentGroup"] = group;
                    SendCommand(CommandType.SET_TALENT_POINT, param);
                }
                else
                {
                    ReportNetError(RetCode.TALENT_POINT_SHORTAGE);
                }
            });
            //激活前一个天赋
            UI.unlockButton.onClick.Set(delegate
            {
                config.Talent talent = Config.Inst.TalentHash[tid];
                // Acts only when this talent is the first locked one in its chain, and then puts
                // exactly the missing levels into the dependency: required 3 at level 1 sends 2.
                // If an earlier link is locked too it shows a tip instead; with no locked link it
                // does nothing.
                config.Talent lockedTalent = FindFirstLockedTalent();
                if (lockedTalent != null)
                {
                    if (lockedTalent.Id.Equals(talent.Id))
                    {
                        int level = RoleCommon.Inst.GetTalentLevel(talent.DependTalent, group);
                        int levelToLock = talent.DependTalentLevel == null ? 0 : (int)talent.DependTalentLevel;
                        int needPoint = levelToLock - level;

                        if (TalentLeft >= needPoint)
                        {
                            PlayUpgrageEffect();
                            Params param = new Params();
                            param["tid"] = talent.DependTalent;
                            param["addPoint"] = needPoint;
                            param["talentGroup"] = group;
                            SendCommand(CommandType.SET_TALENT_POINT, param);
                        }
                        else
                        {
                            ReportNetError(RetCode.TALENT_POINT_SHORTAGE);
                        }
                    }
                    else
                    {
                        UIManager.PlainTips(LocaleText(LocaleKey.Talent_unlockPreTid), GameTips.TIPSICON.ALERT);
                        return;
                    }
                }
            });
        }

        /// <summary>
        /// Walks up the DependTalent chain from this talent, remembering each talent whose
        /// dependency is below its required level; the first met requirement ends the walk. Returns
        /// the last talent remembered in that run, or null when this talent's own requirement is
        /// met. Example: C needs B, B needs A. If B is short but A suffices, C is returned; if A is
        /// short too and has no dependency, B is returned.
        /// </summary>
        private config.Talent FindFirstLockedTalent()
        {
            config.Talent fomerTalent = null;
            for (config.Talent talent = Config.Inst.TalentHash[this.tid]; !string.IsNullOrEmpty(talent.DependTalent); talent = Config.Inst.TalentHash[talent.DependTalent])
            {
                int level = RoleCommon.Inst.GetTalentLevel(talent.DependTalent, group);
                int levelToLock = talent.DependTalentLevel == null ? 0 : (int)talent.DependTalentLevel;
                if (level >= levelToLock)
                {
                    return fomerTalent;
                }
                fomerTalent = talent;
            }
            return fomerTalent;
        }

        /// <summary>
        /// Plays the sound and replays the non-looping upgrade animation from a cleared track,
        /// creating the Spine wrapper on first use. A Complete handler hides the animation again.
        /// It plays before the command is sent, not on its result.
        /// </summary>
        private void PlayUpgrageEffect()
        {
            MusicUtils.PlaySound("hero_upgrade");
            if (upgradeSpineWrapper == null)
            {
                upgradeSpineWrapper = SpineManager.Inst.AddSpine2UI(UI.mcUpgrade, "Spines/LevelUpgrade/Talent", 70 * Vector3.one, new Vector3(53, -53, 1000));
            }

            if (upgradeSpineWrapper != null)
            {
                UI.mcUpgrade.visible = true;
                upgradeSpineWrapper.wrapTarget.SetActive(true);

                Spine.AnimationState spineAnimationState = upgradeSpineWrapper.wrapTarget.GetComponent<SkeletonAnimation>().AnimationState;
                spineAnimationState.ClearTracks();

                spineAnimationState.SetAnimation(0, "shengji_play", false);

                spineAnimationState.Complete += delegate (Spine.TrackEntry trackEntry)
                {
                    UI.mcUpgrade.visible = false;
                    upgradeSpineWrapper.wrapTarget.SetActive(false);
                };
            }
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[]{DataType.TALENTS};
        }
    }
}
