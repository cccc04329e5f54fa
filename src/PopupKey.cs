// 可以弹出的大window，值为界面名称,注意首字母大写

public enum PopupKey
{
    /// <summary>
    /// None has value 0, so an unset PopupKey field or default(PopupKey) reads as None rather than
    /// as a real popup.
    /// </summary>
    None,
    /// <summary>
    /// Values are implicit and follow declaration order, so adding a member in the middle shifts
    /// the number of every later key.
    /// </summary>
    BarbarianGood_tips,
    CollectSpeed_tips,
    DonateRank_tips,
    DragonDetail_tips,
    DragonPower_tips,
    DragonRecruit_tips,
    ForgeUpgrade_suitBonus,
    ForgeUpgrade_tips,
    HeroDetail_attr,
    HeroPower_tips,
    LeaderShip_tips,
    LuckyWheel_tips,
    MainQuest_quality,
    MainRole_bounty,
    MainRole_killTips,
    MainRole_power,
    MainRole_ransom,
    MainRole_unionPos,
    MarchCarry_tips,
    MarchSpeed_tips,
    Monster_atkTimesTips,
    PointAward_tips,
    ReportScoutLeader_tips,
    Task_power,
    UnionGift_bigGift,
    UnionGift_giftLevel,
    UnionGift_shopTip,
    UnionGift_tips,
    UnionHelp_tips,
    UnionTask_giftPoint,
    UnionTask_vortex,
    UnionTask_vortexEnergy,
    UnionTechnology_tips,
    UpgradeQuality_tips,
    Vassaltitle_tips,
    WallDefence_tips,
}
