/*
 * Sends the hero requests: summoning a hero from fragments and raising a hero's level, star and
 * quality. Before sending, each upgrade method looks up the hero in Data.Inst and checks limits
 * and costs from config. The first failure is reported through ReportNetError, or for quality it
 * opens quick-buy, while an unknown hero id only logs. The HandleProcess callbacks play the
 * upgrade effect and sound on success and report any other code. The star upgrade also coordinates
 * with HeroDetailView through its Updatable flag and a short DOTween delay.
 */
using System;
using data;
using manager;
using UI;
using UI.hero;
using nornera.proto;
using DG.Tweening;

namespace controller
{
    /// <summary>
    /// 英雄业务处理类
    /// </summary>
    public class HeroController : BaseController
    {
        public HeroController()
        {
        }

        /// <summary>
        /// 领取英雄
        /// </summary>
        /// <param name="_params">_params.fragmentId 英雄碎片id</param>
        public void GetHero(Params _params)
        {
            int _fragmentId = _params.GetInt("fragmentId");
            string _HeroGid = string.Empty;
            var _hero = Data.Inst.HeroFragmentById(_fragmentId);
            if(_hero != null)
            {
                _HeroGid = _hero.hid;
            }
           
            // Summoning has no local check; only the fragment id is sent.
            SummonHeroReq req = new SummonHeroReq();
            req.fragmentId = _fragmentId;
            HandleProcess(MsgId.ID_SUMMON_HERO, req.ToArray(), delegate (byte[] pbByteArray)
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    // -1 is passed to PlayUpgradeEffect here, as in the level upgrade, whereas the
                    // star upgrade passes a sub-star index.
                    var view = GetCurrentView<HeroDetailView>();
                    if (view != null)
                        view.PlayUpgradeEffect(-1);

                    MusicUtils.PlaySound("hero_upgrade");
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// 强化英雄
        /// </summary>
        /// <param name="_params">_params.heroId 英雄实例id</param>
        public void UpgradeHeroFunc(Params _params)
        {
            int _heroId = _params.GetInt("heroId");
            var hero = Data.Inst.HeroById(_heroId);
            if (hero != null)
            {
                string gid = hero.hid;
                // Checks run in order: the hero's max level, then the cap set by the player's
                // level, then hero soul. Only the first check that fails is reported.
                if (hero.level >= HeroCommon.Inst.HeroUpgradeMaxLevel(gid))    // 满级
                {
                    ReportNetError(RetCode.HERO_LEVEL_MAX);
                    return;
                }
                // The player's level indexes UserUpgradeList from zero; for example, a level 5
                // player reads entry 4 and its HeroLevelLimit.
                if (hero.level >= config.Config.Inst.UserUpgradeList[Data.Inst.User.level - 1].HeroLevelLimit) 
                {
                    ReportNetError(RetCode.HERO_LEVEL_LIMIT);
                    return;
                }

                long needHeroSoul = 0;
                long userHeroSoul = Data.Inst.UserResource.heroSoul;
                // Max level has already returned above, so this range only skips a negative level,
                // which leaves the needed soul at 0 and lets the check pass.
                if (hero.level >= 0 && hero.level < HeroCommon.Inst.HeroUpgradeMaxLevel(gid))
                {
                    // The row at the hero's current level holds the cost of the next level.
                    var upgrade = config.Config.Inst.HeroUpgradeHashList[gid].Array[hero.level];
                    needHeroSoul = upgrade.HeroSoul;
                }
                if (needHeroSoul > userHeroSoul) //英魂不足
                {
                    ReportNetError(RetCode.HERO_SOUL_SHORTAGE);
                    return;
                }

                UpgradeHeroReq req = new UpgradeHeroReq();
                req.heroId = _heroId;
                HandleProcess(MsgId.ID_UPGRADE_HERO, req.ToArray(), delegate (byte[] pbByteArray)
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        var view = UIManager.GetCurrentView<HeroDetailView>();
                        if (view != null)
                            view.PlayUpgradeEffect(-1);
                        MusicUtils.PlaySound("hero_upgrade");
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
            else
                LogUtils.D("error");
        }

        /// <summary>
        /// 提升英雄星级
        /// </summary>
        /// <param name="_params">_params.heroId 英雄实例id</param>
        public void UpgradeHeroStarFunc(Params _params)
        {
            int _heroId = _params.GetInt("heroId");

            var hero = Data.Inst.HeroById(_heroId);
            if (hero != null)
            {
                string gid = hero.hid;
                if (HeroCommon.Inst.HeroStarIsFull(gid))    // 满星级
                {
                    ReportNetError(RetCode.HERO_STAR_MAX);
                    return;
                }

                int needStoneNum = 0;
                // Star upgrades spend this hero's own fragments, counted by gid.
                int userStoneNum = HeroCommon.Inst.HeroFragmentNumber(gid);
                // The sub-star steps of the current star form a list indexed by subStar, so
                // subStar 2 needs the third step's FragmentNum. A subStar outside the list leaves
                // the need at 0.
                var upGradeList = HeroCommon.Inst.HeroUpSubStarByStar(gid, hero.star);
                if (hero.subStar >= 0 && hero.subStar < upGradeList.Count)
                {
                    var upgrade = upGradeList[hero.subStar];
                    needStoneNum = upgrade.FragmentNum;
                }
                
                if (needStoneNum > userStoneNum) //碎片不足
                {
                    ReportNetError(RetCode.HERO_FRAGMENT_SHORTAGE);
                    return;
                }

                // Updates to the view are paused during the request so the star animation is not
                // overwritten. They resume in both success branches and on error.
                var heroView = GetCurrentView<HeroDetailView>();
                if (heroView != null)
                {
                    heroView.Updatable = false;
                }
                UpgradeHeroStarReq req = new UpgradeHeroStarReq();
                req.heroId = _heroId;
                HandleProcess(MsgId.ID_UPGRADE_HERO_STAR, req.ToArray(), delegate(byte[] pbByteArray)
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        heroView = GetCurrentView<HeroDetailView>();
                        if (heroView != null)
                        {
                            Hero newHeroData = Data.Inst.HeroById(_heroId);
                            // After success the hero is read again from Data. A star above 1 with
                            // subStar 0 means a whole star was just completed: the integral star
                            // is shown, and after a 0.3 second delay UpgradeStarView opens and
                            // updates resume.
                            if (newHeroData.star > 1 && newHeroData.subStar == 0)
                            {
                                heroView.UpIntegralStar(newHeroData);
                                Sequence sequence = DOTween.Sequence();
                                sequence.SetDelay(0.3f);
                                sequence.AppendCallback(delegate ()
                                {
                                    Params p = new Params();
                                    p.Add("heroId", _heroId);
                                    UIManager.OpenWindow<UpgradeStarView>(p);
                                    heroView.Updatable = true;
                                });
                                sequence.Play();
                            }
                            else
                            {
                                // Otherwise one sub-star was gained and its zero-based index,
                                // subStar minus 1, is passed; for example, reaching subStar 3
                                // plays the effect for slot 2.
                                heroView.Updatable = true;
                                heroView.PlayUpgradeEffect(newHeroData.subStar - 1);
                            }
                        }

                        
                        MusicUtils.PlaySound("hero_upgrade_star");
                    }
                    else
                    {
                        // heroView here is still the view captured before the request, because
                        // only the success branch reassigns it.
                        if (heroView != null)
                        {
                            heroView.Updatable = true;
                        }
                        ReportNetError(resp.code);
                    }
                });
            }
            else
                LogUtils.D("error");
        }

        /// <summary>
        /// 提升英雄品质
        /// </summary>
        /// <param name="_params">_params.heroId 英雄实例id</param>
        public void UpgradeHeroQualityFunc(Params _params)
        {
            int _heroId = _params.GetInt("heroId");

            var hero = Data.Inst.HeroById(_heroId);
            if (hero != null)
            {
                // Quality upgrades consume one fixed goods item set in config, and the needed
                // count comes from the hero's config entry.
                string gotId = config.Config.Inst.GoodsIds.HeroQualityGoodsId;
                int own = UICommon.Inst.GetGoodsOwnCount(gotId);
                int need = config.Config.Inst.HeroHash[hero.hid].QualityUpgradeNum;

                // A shortage opens quick-buy for that item with the full needed count instead of
                // reporting an error, and nothing is sent.
                if (own < need)
                {
                    UICommon.Inst.OpenQuickBuyView(gotId, need, BackgroundOption.WINDOW);
                    return;
                }

                UpgradeHeroQualityReq req = new UpgradeHeroQualityReq();
                req.heroId = _heroId;
                HandleProcess(MsgId.ID_UPGRADE_HERO_QUALITY, req.ToArray(), delegate (byte[] pbByteArray)
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        // On success the current window is closed.
                        CloseCurrent();
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
            else
                LogUtils.D("error");
        }
    }
}
