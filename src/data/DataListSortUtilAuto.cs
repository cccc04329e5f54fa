/*
 * Defines one IComparer per entity type, each ordering two entities by ascending id through the id
 * field's own CompareTo. The comparers hold no state, so one instance can be reused across any
 * number of sorts or searches. Equal ids compare as 0, so the relative order of such entries after
 * a sort depends on the sorting algorithm, not on these classes.
 */
using System;
using System.Collections.Generic;
using nornera.proto;
using data;

namespace data
{
class BuildingCompare : IComparer<Building> 
{
    public int Compare(Building entity1, Building entity2) 
    {
        // Example: entity1.id 3 against entity2.id 7 gives a negative result, which puts entity1
        // first. Equal ids give 0.
        return entity1.id.CompareTo(entity2.id);
    }
}


class ResourceProduceCompare : IComparer<ResourceProduce> 
{
    public int Compare(ResourceProduce entity1, ResourceProduce entity2) 
    {
        // Only id is compared, so two entries with the same id count as equal here even if every
        // other field differs.
        return entity1.id.CompareTo(entity2.id);
    }
}


class SoldierCompare : IComparer<Soldier> 
{
    public int Compare(Soldier entity1, Soldier entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class SoldierRecruitCompare : IComparer<SoldierRecruit> 
{
    public int Compare(SoldierRecruit entity1, SoldierRecruit entity2) 
    {
        // Neither argument is null-checked; a null entity1 or entity2 throws
        // NullReferenceException when its id is read.
        return entity1.id.CompareTo(entity2.id);
    }
}


class CityAppearanceCompare : IComparer<CityAppearance> 
{
    public int Compare(CityAppearance entity1, CityAppearance entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class CityOfficerCompare : IComparer<CityOfficer> 
{
    public int Compare(CityOfficer entity1, CityOfficer entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class GoodsCompare : IComparer<Goods> 
{
    public int Compare(Goods entity1, Goods entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class HeroCompare : IComparer<Hero> 
{
    public int Compare(Hero entity1, Hero entity2) 
    {
        // A list searched with BinarySearch using this comparer must already be sorted with the
        // same comparer, or the search result is undefined.
        return entity1.id.CompareTo(entity2.id);
    }
}


class TechnologyCompare : IComparer<Technology> 
{
    public int Compare(Technology entity1, Technology entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class HeroFragmentCompare : IComparer<HeroFragment> 
{
    public int Compare(HeroFragment entity1, HeroFragment entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class ArmorCompare : IComparer<Armor> 
{
    public int Compare(Armor entity1, Armor entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class GemCompare : IComparer<Gem> 
{
    public int Compare(Gem entity1, Gem entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


/// <summary>
/// Ascending id order. This is the nornera.proto Material type, because that is the namespace imported
/// here.
/// </summary>
class MaterialCompare : IComparer<Material> 
{
    /// <summary>
    /// Argument order matters: swapping entity1 and entity2 flips the sign of the result.
    /// </summary>
    public int Compare(Material entity1, Material entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class DragonCompare : IComparer<Dragon> 
{
    public int Compare(Dragon entity1, Dragon entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class SoldierHealCompare : IComparer<SoldierHeal> 
{
    public int Compare(SoldierHeal entity1, SoldierHeal entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class TreasureFragmentCompare : IComparer<TreasureFragment> 
{
    public int Compare(TreasureFragment entity1, TreasureFragment entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class TreasureCompare : IComparer<Treasure> 
{
    public int Compare(Treasure entity1, Treasure entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class TreasureLogCompare : IComparer<TreasureLog> 
{
    public int Compare(TreasureLog entity1, TreasureLog entity2) 
    {
        // Only ascending order is given; a descending view needs the arguments swapped or the
        // sorted list reversed.
        return entity1.id.CompareTo(entity2.id);
    }
}


class UserBuffCompare : IComparer<UserBuff> 
{
    public int Compare(UserBuff entity1, UserBuff entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class UserBuffTemporaryCompare : IComparer<UserBuffTemporary> 
{
    public int Compare(UserBuffTemporary entity1, UserBuffTemporary entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class UserLeaderBuffCompare : IComparer<UserLeaderBuff> 
{
    public int Compare(UserLeaderBuff entity1, UserLeaderBuff entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class MarketCompare : IComparer<Market> 
{
    public int Compare(Market entity1, Market entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class AdvanceMarketCompare : IComparer<AdvanceMarket> 
{
    public int Compare(AdvanceMarket entity1, AdvanceMarket entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class DragonSkillCompare : IComparer<DragonSkill> 
{
    public int Compare(DragonSkill entity1, DragonSkill entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class PrisonerCompare : IComparer<Prisoner> 
{
    public int Compare(Prisoner entity1, Prisoner entity2) 
    {
        // The result is whatever id's CompareTo returns, so its size beyond the sign carries no
        // meaning and only the sign should be read.
        return entity1.id.CompareTo(entity2.id);
    }
}


class GoodsShopLogCompare : IComparer<GoodsShopLog> 
{
    public int Compare(GoodsShopLog entity1, GoodsShopLog entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class RoleKillLogCompare : IComparer<RoleKillLog> 
{
    public int Compare(RoleKillLog entity1, RoleKillLog entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class RoleKilledByLogCompare : IComparer<RoleKilledByLog> 
{
    public int Compare(RoleKilledByLog entity1, RoleKilledByLog entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class ArmorMemoryCompare : IComparer<ArmorMemory> 
{
    public int Compare(ArmorMemory entity1, ArmorMemory entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class TroopsCompare : IComparer<Troops> 
{
    public int Compare(Troops entity1, Troops entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class UserTaskStatisticsCompare : IComparer<UserTaskStatistics> 
{
    public int Compare(UserTaskStatistics entity1, UserTaskStatistics entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class TalentCompare : IComparer<Talent> 
{
    public int Compare(Talent entity1, Talent entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class TalentMemoryCompare : IComparer<TalentMemory> 
{
    public int Compare(TalentMemory entity1, TalentMemory entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class TimeTaskCompare : IComparer<TimeTask> 
{
    public int Compare(TimeTask entity1, TimeTask entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class BarbarianGoodsCompare : IComparer<BarbarianGoods> 
{
    public int Compare(BarbarianGoods entity1, BarbarianGoods entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class TargetTroopsCompare : IComparer<TargetTroops> 
{
    public int Compare(TargetTroops entity1, TargetTroops entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class TaskCompare : IComparer<Task> 
{
    public int Compare(Task entity1, Task entity2) 
    {
        // Task here resolves within the imported namespaces. System.Threading.Tasks is not
        // imported, so that Task is not the one being compared.
        return entity1.id.CompareTo(entity2.id);
    }
}


class UserBlacklistCompare : IComparer<UserBlacklist> 
{
    public int Compare(UserBlacklist entity1, UserBlacklist entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class BookmarkCompare : IComparer<Bookmark> 
{
    public int Compare(Bookmark entity1, Bookmark entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class UserOfficerApplyCompare : IComparer<UserOfficerApply> 
{
    public int Compare(UserOfficerApply entity1, UserOfficerApply entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class UserPointEventCompare : IComparer<UserPointEvent> 
{
    public int Compare(UserPointEvent entity1, UserPointEvent entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class BattalionSaverCompare : IComparer<BattalionSaver> 
{
    public int Compare(BattalionSaver entity1, BattalionSaver entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class UserVassalTitleCompare : IComparer<UserVassalTitle> 
{
    public int Compare(UserVassalTitle entity1, UserVassalTitle entity2) 
    {
        // The comparer keeps no state between calls, so the same instance can serve several lists
        // at once.
        return entity1.id.CompareTo(entity2.id);
    }
}


class UserUnionGiftCompare : IComparer<UserUnionGift> 
{
    public int Compare(UserUnionGift entity1, UserUnionGift entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class NotificationDisabledCompare : IComparer<NotificationDisabled> 
{
    public int Compare(NotificationDisabled entity1, NotificationDisabled entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class EventAwardLogCompare : IComparer<EventAwardLog> 
{
    public int Compare(EventAwardLog entity1, EventAwardLog entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class GuideCompare : IComparer<Guide> 
{
    public int Compare(Guide entity1, Guide entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


/// <summary>
/// This comparer and the ones after it cover the same element types as the list properties on Data,
/// such as UnionPrivileges and Marquees. Sorting a list read while its backing field is null only
/// sorts a throwaway empty list.
/// </summary>
class UnionPrivilegeCompare : IComparer<UnionPrivilege> 
{
    public int Compare(UnionPrivilege entity1, UnionPrivilege entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class RallyTaskCompare : IComparer<RallyTask> 
{
    public int Compare(RallyTask entity1, RallyTask entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class UnionApplyCompare : IComparer<UnionApply> 
{
    public int Compare(UnionApply entity1, UnionApply entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class UnionTechnologyCompare : IComparer<UnionTechnology> 
{
    public int Compare(UnionTechnology entity1, UnionTechnology entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class UnionHelpCompare : IComparer<UnionHelp> 
{
    public int Compare(UnionHelp entity1, UnionHelp entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class ResourceNeedCompare : IComparer<ResourceNeed> 
{
    public int Compare(ResourceNeed entity1, ResourceNeed entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class ReinforceTaskCompare : IComparer<ReinforceTask> 
{
    public int Compare(ReinforceTask entity1, ReinforceTask entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class VortexCompare : IComparer<Vortex> 
{
    public int Compare(Vortex entity1, Vortex entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class UnionTerritoryCompare : IComparer<UnionTerritory> 
{
    public int Compare(UnionTerritory entity1, UnionTerritory entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class CommonEventCompare : IComparer<CommonEvent> 
{
    public int Compare(CommonEvent entity1, CommonEvent entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class KingdomBuffCompare : IComparer<KingdomBuff> 
{
    public int Compare(KingdomBuff entity1, KingdomBuff entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}


class MarqueeCompare : IComparer<Marquee> 
{
    public int Compare(Marquee entity1, Marquee entity2) 
    {
        // Comparing an entity with itself returns 0, as sorting algorithms expect.
        return entity1.id.CompareTo(entity2.id);
    }
}
}
