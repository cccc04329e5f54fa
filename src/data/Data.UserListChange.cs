/*
 * Merges an incremental server update of the player's list data into the matching locally held
 * sorted lists, handling each list type in a fixed order. For every list type that is present and
 * non-empty in the update and already exists locally, each incoming entry is found by binary
 * search with that type's comparer. A match is overwritten in place; otherwise the entry is
 * inserted where it keeps the list sorted. Every overwrite or insert is preceded by a
 * before-change notification, each touched type gets one change notification after its loop, and
 * one end notification closes the call. Nothing is ever removed from any list here.
 */
using UnityEngine;
using System;

namespace data
{
	public partial class Data
	{
		#region 数据变化
		
		/***********************数据变化**************************/
		public void DataChange(nornera.proto.UserListData userListData, short msgId)
		{
		
		// 用户建筑物
		if (Buildings != null && userListData.buildings != null && userListData.buildings.Count > 0) {
			// A type is processed only when both the stored list and the incoming list exist and
			// the incoming one has entries. If the stored Buildings list is null, incoming
			// buildings are dropped with no notification, so the list must exist before updates
			// arrive. The comparer has to order entries exactly as Buildings is already sorted,
			// because BinarySearch assumes sorted input and can otherwise miss a stored entry and
			// insert a duplicate.
			BuildingCompare cp = new BuildingCompare();
			// Entries are applied in arrival order. If one key appears twice in the same update,
			// the second copy finds the first already stored and replaces it, so the last copy
			// wins and listeners see the first copy as original.
			int count = userListData.buildings.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.Building tp = userListData.buildings[i];
				// BinarySearch returns the index of an equal entry, or the bitwise complement of
				// the index where the entry belongs. Example: stored keys 3, 7, 9 and incoming key
				// 8 give ~2, which is -3; the else branch computes ~(-3) = 2 and inserts between 7
				// and 9. If several stored entries compare equal, any one of them may be returned.
				int index = Buildings.BinarySearch(tp, cp);
				// A non-negative result means the comparer found an equal entry, so the whole
				// stored object is replaced by the incoming one rather than merged field by field.
				if (index >= 0 && index < Buildings.Count) {
					// The event goes out before the assignment so original still refers to the
					// entry being overwritten; swapping the two steps would hand listeners the new
					// entry twice.
					DataNotification.Inst.SendBeforeDataChange(DataType.BUILDINGS, new Params ().Add ("msgId", msgId).Add ("original", Buildings[index]).Add ("current", tp));
					// 更新
					Buildings[index] = tp;
				} else {
					// Insert events carry msgId and current but no original, which is how a
					// listener tells an insert from an update.
					DataNotification.Inst.SendBeforeDataChange(DataType.BUILDINGS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					Buildings.Insert(~index, tp);
				}
			}
			// Sent once after the whole batch for this type, not per entry, and only when the
			// update held at least one building.
			DataNotification.Inst.SendDataChange(DataType.BUILDINGS);
		}

		// 资源生产
		if (ResourceProduces != null && userListData.resourceProduces != null && userListData.resourceProduces.Count > 0) {
			// Each block builds its own comparer for its own element type; its ordering must match
			// how ResourceProduces is kept sorted for the search below to find existing entries.
			ResourceProduceCompare cp = new ResourceProduceCompare();
			int count = userListData.resourceProduces.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.ResourceProduce tp = userListData.resourceProduces[i];
				// A lookup costs O(log n), but each insert shifts every later element, so many new
				// entries landing near the front of a long list cost time proportional to its
				// length for each insert.
				int index = ResourceProduces.BinarySearch(tp, cp);
				if (index >= 0 && index < ResourceProduces.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.RESOURCE_PRODUCES, new Params ().Add ("msgId", msgId).Add ("original", ResourceProduces[index]).Add ("current", tp));
					// 更新
					ResourceProduces[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.RESOURCE_PRODUCES, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					ResourceProduces.Insert(~index, tp);
				}
			}
			// This event does not say which entries changed or whether they were inserts or
			// updates; only the before-change events raised in the loop carry that detail.
			DataNotification.Inst.SendDataChange(DataType.RESOURCE_PRODUCES);
		}

		// 用户士兵
		if (Soldiers != null && userListData.soldiers != null && userListData.soldiers.Count > 0) {
			SoldierCompare cp = new SoldierCompare();
			int count = userListData.soldiers.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.Soldier tp = userListData.soldiers[i];
				// The list searched here already includes entries inserted by earlier iterations
				// of this same loop, so later incoming soldiers are positioned relative to those
				// as well.
				int index = Soldiers.BinarySearch(tp, cp);
				if (index >= 0 && index < Soldiers.Count) {
					// msgId is passed through unchanged, so every event raised during one
					// DataChange call carries the same message id.
					DataNotification.Inst.SendBeforeDataChange(DataType.SOLDIERS, new Params ().Add ("msgId", msgId).Add ("original", Soldiers[index]).Add ("current", tp));
					// 更新
					Soldiers[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.SOLDIERS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					Soldiers.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.SOLDIERS);
		}

		// 征兵
		if (SoldierRecruits != null && userListData.soldierRecruits != null && userListData.soldierRecruits.Count > 0) {
			SoldierRecruitCompare cp = new SoldierRecruitCompare();
			int count = userListData.soldierRecruits.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.SoldierRecruit tp = userListData.soldierRecruits[i];
				int index = SoldierRecruits.BinarySearch(tp, cp);
				// The index from the search is used both for original in the event and for the
				// assignment right after it, so the list must not change between those two steps.
				if (index >= 0 && index < SoldierRecruits.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.SOLDIER_RECRUITS, new Params ().Add ("msgId", msgId).Add ("original", SoldierRecruits[index]).Add ("current", tp));
					// 更新
					SoldierRecruits[index] = tp;
				} else {
					// A recruit entry missing locally is always added; nothing here limits the
					// list's length or rejects an entry.
					DataNotification.Inst.SendBeforeDataChange(DataType.SOLDIER_RECRUITS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					SoldierRecruits.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.SOLDIER_RECRUITS);
		}

		// 城池外观
		if (CityAppearances != null && userListData.cityAppearances != null && userListData.cityAppearances.Count > 0) {
			CityAppearanceCompare cp = new CityAppearanceCompare();
			int count = userListData.cityAppearances.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.CityAppearance tp = userListData.cityAppearances[i];
				// Because every insert lands at the complemented search index, a list that only
				// changes through this method stays sorted from one call to the next, which keeps
				// later searches valid.
				int index = CityAppearances.BinarySearch(tp, cp);
				if (index >= 0 && index < CityAppearances.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.CITY_APPEARANCES, new Params ().Add ("msgId", msgId).Add ("original", CityAppearances[index]).Add ("current", tp));
					// 更新
					CityAppearances[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.CITY_APPEARANCES, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					CityAppearances.Insert(~index, tp);
				}
			}
			// Events follow the block order of this method, so within one update city appearance
			// changes are announced after soldier recruit changes and before city officer changes.
			DataNotification.Inst.SendDataChange(DataType.CITY_APPEARANCES);
		}

		// 用户战将
		if (CityOfficers != null && userListData.cityOfficers != null && userListData.cityOfficers.Count > 0) {
			CityOfficerCompare cp = new CityOfficerCompare();
			int count = userListData.cityOfficers.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.CityOfficer tp = userListData.cityOfficers[i];
				// On an empty stored list the search returns ~0, which is -1; the else branch
				// turns that into index 0, so the first officer entry becomes the list's only
				// element.
				int index = CityOfficers.BinarySearch(tp, cp);
				if (index >= 0 && index < CityOfficers.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.CITY_OFFICERS, new Params ().Add ("msgId", msgId).Add ("original", CityOfficers[index]).Add ("current", tp));
					// 更新
					CityOfficers[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.CITY_OFFICERS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					CityOfficers.Insert(~index, tp);
				}
			}
			// If the comparer throws during this loop, the exception leaves DataChange: officers
			// already replaced or inserted stay changed, and neither this event nor any later
			// block nor the end event is sent.
			DataNotification.Inst.SendDataChange(DataType.CITY_OFFICERS);
		}

		// 用户道具
		if (Goodss != null && userListData.goodss != null && userListData.goodss.Count > 0) {
			GoodsCompare cp = new GoodsCompare();
			int count = userListData.goodss.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.Goods tp = userListData.goodss[i];
				// An entry that sorts after every stored entry gets ~Count back; with 4 stored
				// goods that is ~4, which is -5, and the else branch appends it at index 4.
				int index = Goodss.BinarySearch(tp, cp);
				if (index >= 0 && index < Goodss.Count) {
					// One before-change event is raised per incoming goods entry, so an update
					// carrying 10 goods entries raises 10 before-change events followed by a
					// single GOODSS change event.
					DataNotification.Inst.SendBeforeDataChange(DataType.GOODSS, new Params ().Add ("msgId", msgId).Add ("original", Goodss[index]).Add ("current", tp));
					// 更新
					Goodss[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.GOODSS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					Goodss.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.GOODSS);
		}

		// 英雄
		if (Heros != null && userListData.heros != null && userListData.heros.Count > 0) {
			// Every block repeats the same sequence of comparer, loop, replace or insert, then one
			// change event; altering that sequence for heroes does not affect any other type, so a
			// rule change has to be made in each block.
			HeroCompare cp = new HeroCompare();
			int count = userListData.heros.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.Hero tp = userListData.heros[i];
				int index = Heros.BinarySearch(tp, cp);
				if (index >= 0 && index < Heros.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.HEROS, new Params ().Add ("msgId", msgId).Add ("original", Heros[index]).Add ("current", tp));
					// 更新
					Heros[index] = tp;
				} else {
					// The new hero is announced before the insert, so at that moment it is not yet
					// in Heros.
					DataNotification.Inst.SendBeforeDataChange(DataType.HEROS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					Heros.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.HEROS);
		}

		// 英雄科技
		if (Technologys != null && userListData.technologys != null && userListData.technologys.Count > 0) {
			TechnologyCompare cp = new TechnologyCompare();
			int count = userListData.technologys.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.Technology tp = userListData.technologys[i];
				// When the stored list holds two entries that compare equal, only the one the
				// search lands on is replaced and the other stays as it was.
				int index = Technologys.BinarySearch(tp, cp);
				if (index >= 0 && index < Technologys.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.TECHNOLOGYS, new Params ().Add ("msgId", msgId).Add ("original", Technologys[index]).Add ("current", tp));
					// 更新
					Technologys[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.TECHNOLOGYS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					Technologys.Insert(~index, tp);
				}
			}
			// Raised only for types that had incoming entries, so a listener on TECHNOLOGYS hears
			// nothing for an update that carries no technologies.
			DataNotification.Inst.SendDataChange(DataType.TECHNOLOGYS);
		}

		// 英雄碎片
		if (HeroFragments != null && userListData.heroFragments != null && userListData.heroFragments.Count > 0) {
			HeroFragmentCompare cp = new HeroFragmentCompare();
			int count = userListData.heroFragments.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.HeroFragment tp = userListData.heroFragments[i];
				// Search, before-change event and write happen one entry at a time, so when the
				// third incoming fragment is searched, the list already holds the first two.
				int index = HeroFragments.BinarySearch(tp, cp);
				if (index >= 0 && index < HeroFragments.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.HERO_FRAGMENTS, new Params ().Add ("msgId", msgId).Add ("original", HeroFragments[index]).Add ("current", tp));
					// 更新
					HeroFragments[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.HERO_FRAGMENTS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					HeroFragments.Insert(~index, tp);
				}
			}
			// Listeners cannot use this event to learn that an update was processed at all;
			// DATA_CHANGE_END at the end of the method is the one event every completed call
			// raises.
			DataNotification.Inst.SendDataChange(DataType.HERO_FRAGMENTS);
		}

		// Armors follow the same guard as every other type: the stored list must exist and the
		// update's armors must be non-null with at least one entry.
		if (Armors != null && userListData.armors != null && userListData.armors.Count > 0) {
			ArmorCompare cp = new ArmorCompare();
			int count = userListData.armors.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.Armor tp = userListData.armors[i];
				// Matching is decided only by ArmorCompare; two armor objects it ranks as equal
				// are treated as the same entry, whatever their other fields hold.
				int index = Armors.BinarySearch(tp, cp);
				if (index >= 0 && index < Armors.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.ARMORS, new Params ().Add ("msgId", msgId).Add ("original", Armors[index]).Add ("current", tp));
					// 更新
					Armors[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.ARMORS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					Armors.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.ARMORS);
		}

		// 宝石
		if (Gems != null && userListData.gems != null && userListData.gems.Count > 0) {
			GemCompare cp = new GemCompare();
			int count = userListData.gems.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.Gem tp = userListData.gems[i];
				// Example: stored gems the comparer ranks as 2 and 5, incoming 5 then 1. Gem 5 is
				// found at index 1 and overwritten; gem 1 gives ~0, which is -1, and is inserted
				// at 0, leaving 1, 2, 5.
				int index = Gems.BinarySearch(tp, cp);
				if (index >= 0 && index < Gems.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.GEMS, new Params ().Add ("msgId", msgId).Add ("original", Gems[index]).Add ("current", tp));
					// 更新
					Gems[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.GEMS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					Gems.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.GEMS);
		}

		// 用户材料
		if (Materials != null && userListData.materials != null && userListData.materials.Count > 0) {
			// The comparer is created once per block, reused for every incoming material, and
			// dropped when the block ends.
			MaterialCompare cp = new MaterialCompare();
			// The loop count is read once before iterating; the incoming list is only read here,
			// never changed, so the count stays accurate through the loop.
			int count = userListData.materials.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.Material tp = userListData.materials[i];
				int index = Materials.BinarySearch(tp, cp);
				if (index >= 0 && index < Materials.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.MATERIALS, new Params ().Add ("msgId", msgId).Add ("original", Materials[index]).Add ("current", tp));
					// 更新
					Materials[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.MATERIALS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					Materials.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.MATERIALS);
		}

		// 战龙
		if (Dragons != null && userListData.dragons != null && userListData.dragons.Count > 0) {
			DragonCompare cp = new DragonCompare();
			int count = userListData.dragons.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.Dragon tp = userListData.dragons[i];
				// A found index is always within the list, so the assignment overwrites an
				// existing dragon rather than growing the list; only the else branch changes
				// Count.
				int index = Dragons.BinarySearch(tp, cp);
				if (index >= 0 && index < Dragons.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.DRAGONS, new Params ().Add ("msgId", msgId).Add ("original", Dragons[index]).Add ("current", tp));
					// 更新
					Dragons[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.DRAGONS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					Dragons.Insert(~index, tp);
				}
			}
			// Dragon listeners get this event after all dragon entries in the update are applied,
			// and before anything for the later types such as soldier heals is touched.
			DataNotification.Inst.SendDataChange(DataType.DRAGONS);
		}

		// 伤兵治疗
		if (SoldierHeals != null && userListData.soldierHeals != null && userListData.soldierHeals.Count > 0) {
			// SoldierHealCompare is separate from SoldierCompare, so heal entries and soldier
			// entries are ordered and matched independently.
			SoldierHealCompare cp = new SoldierHealCompare();
			int count = userListData.soldierHeals.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.SoldierHeal tp = userListData.soldierHeals[i];
				// A heal entry the comparer ranks equal to a stored one replaces it entirely; a
				// stored heal entry that the update does not mention is left unchanged.
				int index = SoldierHeals.BinarySearch(tp, cp);
				if (index >= 0 && index < SoldierHeals.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.SOLDIER_HEALS, new Params ().Add ("msgId", msgId).Add ("original", SoldierHeals[index]).Add ("current", tp));
					// 更新
					SoldierHeals[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.SOLDIER_HEALS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					SoldierHeals.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.SOLDIER_HEALS);
		}

		// Treasure fragments use the same merge rule with their own comparer and their own
		// TREASURE_FRAGMENTS events.
		if (TreasureFragments != null && userListData.treasureFragments != null && userListData.treasureFragments.Count > 0) {
			TreasureFragmentCompare cp = new TreasureFragmentCompare();
			int count = userListData.treasureFragments.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.TreasureFragment tp = userListData.treasureFragments[i];
				int index = TreasureFragments.BinarySearch(tp, cp);
				if (index >= 0 && index < TreasureFragments.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.TREASURE_FRAGMENTS, new Params ().Add ("msgId", msgId).Add ("original", TreasureFragments[index]).Add ("current", tp));
					// 更新
					TreasureFragments[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.TREASURE_FRAGMENTS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					TreasureFragments.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.TREASURE_FRAGMENTS);
		}

		// 宝库
		if (Treasures != null && userListData.treasures != null && userListData.treasures.Count > 0) {
			TreasureCompare cp = new TreasureCompare();
			int count = userListData.treasures.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.Treasure tp = userListData.treasures[i];
				int index = Treasures.BinarySearch(tp, cp);
				if (index >= 0 && index < Treasures.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.TREASURES, new Params ().Add ("msgId", msgId).Add ("original", Treasures[index]).Add ("current", tp));
					// 更新
					Treasures[index] = tp;
				} else {
					// The before-change event for an insert is raised while Treasures still has
					// its old Count, so the list is one entry shorter at that point than after the
					// insert.
					DataNotification.Inst.SendBeforeDataChange(DataType.TREASURES, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					Treasures.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.TREASURES);
		}

		// 宝库日志
		if (TreasureLogs != null && userListData.treasureLogs != null && userListData.treasureLogs.Count > 0) {
			TreasureLogCompare cp = new TreasureLogCompare();
			int count = userListData.treasureLogs.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.TreasureLog tp = userListData.treasureLogs[i];
				// Log entries are merged, not appended blindly: an incoming log the comparer ranks
				// equal to a stored one overwrites it, and any stored log the update omits is
				// kept.
				int index = TreasureLogs.BinarySearch(tp, cp);
				if (index >= 0 && index < TreasureLogs.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.TREASURE_LOGS, new Params ().Add ("msgId", msgId).Add ("original", TreasureLogs[index]).Add ("current", tp));
					// 更新
					TreasureLogs[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.TREASURE_LOGS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					TreasureLogs.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.TREASURE_LOGS);
		}

		// 用户buff
		if (UserBuffs != null && userListData.userBuffs != null && userListData.userBuffs.Count > 0) {
			UserBuffCompare cp = new UserBuffCompare();
			int count = userListData.userBuffs.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.UserBuff tp = userListData.userBuffs[i];
				int index = UserBuffs.BinarySearch(tp, cp);
				// Only a non-negative search result is an update; any negative result, whatever
				// its size, is the complement of an insertion point and goes to the else branch.
				if (index >= 0 && index < UserBuffs.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.USER_BUFFS, new Params ().Add ("msgId", msgId).Add ("original", UserBuffs[index]).Add ("current", tp));
					// 更新
					UserBuffs[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.USER_BUFFS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					UserBuffs.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.USER_BUFFS);
		}

		// 玩家临时buff
		if (UserBuffTemporarys != null && userListData.userBuffTemporarys != null && userListData.userBuffTemporarys.Count > 0) {
			UserBuffTemporaryCompare cp = new UserBuffTemporaryCompare();
			int count = userListData.userBuffTemporarys.Count;
			for (int i = 0; i < count; i++) {
				// Nothing here looks at expiry or time; a temporary buff stays in the list after
				// this call until something removes it.
				nornera.proto.UserBuffTemporary tp = userListData.userBuffTemporarys[i];
				int index = UserBuffTemporarys.BinarySearch(tp, cp);
				if (index >= 0 && index < UserBuffTemporarys.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.USER_BUFF_TEMPORARYS, new Params ().Add ("msgId", msgId).Add ("original", UserBuffTemporarys[index]).Add ("current", tp));
					// 更新
					UserBuffTemporarys[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.USER_BUFF_TEMPORARYS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					UserBuffTemporarys.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.USER_BUFF_TEMPORARYS);
		}

		// 玩家首领buff
		if (UserLeaderBuffs != null && userListData.userLeaderBuffs != null && userListData.userLeaderBuffs.Count > 0) {
			UserLeaderBuffCompare cp = new UserLeaderBuffCompare();
			int count = userListData.userLeaderBuffs.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.UserLeaderBuff tp = userListData.userLeaderBuffs[i];
				// Leader buffs, like every type here, are searched in the stored list rather than
				// the incoming one, so the incoming list need not be sorted for entries to land in
				// order.
				int index = UserLeaderBuffs.BinarySearch(tp, cp);
				if (index >= 0 && index < UserLeaderBuffs.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.USER_LEADER_BUFFS, new Params ().Add ("msgId", msgId).Add ("original", UserLeaderBuffs[index]).Add ("current", tp));
					// 更新
					UserLeaderBuffs[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.USER_LEADER_BUFFS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					UserLeaderBuffs.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.USER_LEADER_BUFFS);
		}

		// 玩家商城购买记录
		if (Markets != null && userListData.markets != null && userListData.markets.Count > 0) {
			// Purchase records are matched by MarketCompare alone; a new record it ranks equal to
			// a stored one replaces the stored record rather than being added beside it.
			MarketCompare cp = new MarketCompare();
			int count = userListData.markets.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.Market tp = userListData.markets[i];
				int index = Markets.BinarySearch(tp, cp);
				if (index >= 0 && index < Markets.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.MARKETS, new Params ().Add ("msgId", msgId).Add ("original", Markets[index]).Add ("current", tp));
					// 更新
					Markets[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.MARKETS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					Markets.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.MARKETS);
		}

		// 玩家vip商城购买记录
		if (AdvanceMarkets != null && userListData.advanceMarkets != null && userListData.advanceMarkets.Count > 0) {
			// AdvanceMarkets and Markets are separate lists with separate comparers and events, so
			// merging one never touches the other.
			AdvanceMarketCompare cp = new AdvanceMarketCompare();
			int count = userListData.advanceMarkets.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.AdvanceMarket tp = userListData.advanceMarkets[i];
				// Example with three stored records: a record ranking between the first and second
				// gives ~1, which is -2, and is inserted at index 1, pushing the old second and
				// third records to indices 2 and 3.
				int index = AdvanceMarkets.BinarySearch(tp, cp);
				if (index >= 0 && index < AdvanceMarkets.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.ADVANCE_MARKETS, new Params ().Add ("msgId", msgId).Add ("original", AdvanceMarkets[index]).Add ("current", tp));
					// 更新
					AdvanceMarkets[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.ADVANCE_MARKETS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					AdvanceMarkets.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.ADVANCE_MARKETS);
		}

		// dragon技能
		if (DragonSkills != null && userListData.dragonSkills != null && userListData.dragonSkills.Count > 0) {
			DragonSkillCompare cp = new DragonSkillCompare();
			int count = userListData.dragonSkills.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.DragonSkill tp = userListData.dragonSkills[i];
				int index = DragonSkills.BinarySearch(tp, cp);
				if (index >= 0 && index < DragonSkills.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.DRAGON_SKILLS, new Params ().Add ("msgId", msgId).Add ("original", DragonSkills[index]).Add ("current", tp));
					// 更新
					DragonSkills[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.DRAGON_SKILLS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					DragonSkills.Insert(~index, tp);
				}
			}
			// DRAGON_SKILLS is an event separate from DRAGONS, and the two are raised at different
			// points of the method, with every type in between processed first.
			DataNotification.Inst.SendDataChange(DataType.DRAGON_SKILLS);
		}

		// 任务俘虏
		if (Prisoners != null && userListData.prisoners != null && userListData.prisoners.Count > 0) {
			PrisonerCompare cp = new PrisonerCompare();
			int count = userListData.prisoners.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.Prisoner tp = userListData.prisoners[i];
				int index = Prisoners.BinarySearch(tp, cp);
				if (index >= 0 && index < Prisoners.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.PRISONERS, new Params ().Add ("msgId", msgId).Add ("original", Prisoners[index]).Add ("current", tp));
					// 更新
					Prisoners[index] = tp;
				} else {
					// The insert position comes straight from the search, so the comparer must
					// tell different prisoners apart; if it ranks two different prisoners as
					// equal, the second is treated as an update of the first.
					DataNotification.Inst.SendBeforeDataChange(DataType.PRISONERS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					Prisoners.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.PRISONERS);
		}

		// 城市赏赐日志
		if (GoodsShopLogs != null && userListData.goodsShopLogs != null && userListData.goodsShopLogs.Count > 0) {
			GoodsShopLogCompare cp = new GoodsShopLogCompare();
			int count = userListData.goodsShopLogs.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.GoodsShopLog tp = userListData.goodsShopLogs[i];
				int index = GoodsShopLogs.BinarySearch(tp, cp);
				if (index >= 0 && index < GoodsShopLogs.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.GOODS_SHOP_LOGS, new Params ().Add ("msgId", msgId).Add ("original", GoodsShopLogs[index]).Add ("current", tp));
					// 更新
					GoodsShopLogs[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.GOODS_SHOP_LOGS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					GoodsShopLogs.Insert(~index, tp);
				}
			}
			// Raised once for GOODS_SHOP_LOGS even if every incoming log simply overwrote an
			// identical stored one; contents are not compared to skip no-op updates.
			DataNotification.Inst.SendDataChange(DataType.GOODS_SHOP_LOGS);
		}

		// 击杀日志
		if (RoleKillLogs != null && userListData.roleKillLogs != null && userListData.roleKillLogs.Count > 0) {
			RoleKillLogCompare cp = new RoleKillLogCompare();
			int count = userListData.roleKillLogs.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.RoleKillLog tp = userListData.roleKillLogs[i];
				// Kill logs and killed-by logs are kept in separate lists with separate comparers,
				// so an entry merged here never affects RoleKilledByLogs.
				int index = RoleKillLogs.BinarySearch(tp, cp);
				if (index >= 0 && index < RoleKillLogs.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.ROLE_KILL_LOGS, new Params ().Add ("msgId", msgId).Add ("original", RoleKillLogs[index]).Add ("current", tp));
					// 更新
					RoleKillLogs[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.ROLE_KILL_LOGS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					RoleKillLogs.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.ROLE_KILL_LOGS);
		}

		// 被击杀日志
		if (RoleKilledByLogs != null && userListData.roleKilledByLogs != null && userListData.roleKilledByLogs.Count > 0) {
			RoleKilledByLogCompare cp = new RoleKilledByLogCompare();
			int count = userListData.roleKilledByLogs.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.RoleKilledByLog tp = userListData.roleKilledByLogs[i];
				int index = RoleKilledByLogs.BinarySearch(tp, cp);
				if (index >= 0 && index < RoleKilledByLogs.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.ROLE_KILLED_BY_LOGS, new Params ().Add ("msgId", msgId).Add ("original", RoleKilledByLogs[index]).Add ("current", tp));
					// 更新
					RoleKilledByLogs[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.ROLE_KILLED_BY_LOGS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					RoleKilledByLogs.Insert(~index, tp);
				}
			}
			// When both log types are in one update, ROLE_KILL_LOGS is raised first and
			// ROLE_KILLED_BY_LOGS second.
			DataNotification.Inst.SendDataChange(DataType.ROLE_KILLED_BY_LOGS);
		}

		// ArmorMemorys are handled well after Armors, so armor listeners are notified before any
		// armor memory entry changes in the same update.
		if (ArmorMemorys != null && userListData.armorMemorys != null && userListData.armorMemorys.Count > 0) {
			ArmorMemoryCompare cp = new ArmorMemoryCompare();
			int count = userListData.armorMemorys.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.ArmorMemory tp = userListData.armorMemorys[i];
				int index = ArmorMemorys.BinarySearch(tp, cp);
				if (index >= 0 && index < ArmorMemorys.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.ARMOR_MEMORYS, new Params ().Add ("msgId", msgId).Add ("original", ArmorMemorys[index]).Add ("current", tp));
					// 更新
					ArmorMemorys[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.ARMOR_MEMORYS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					ArmorMemorys.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.ARMOR_MEMORYS);
		}

		// 玩家军队
		if (Troopss != null && userListData.troopss != null && userListData.troopss.Count > 0) {
			TroopsCompare cp = new TroopsCompare();
			int count = userListData.troopss.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.Troops tp = userListData.troopss[i];
				// The search and the assignment act on the same list, so a troop entry the
				// comparer finds is replaced at that position with no change to the order of the
				// others.
				int index = Troopss.BinarySearch(tp, cp);
				if (index >= 0 && index < Troopss.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.TROOPSS, new Params ().Add ("msgId", msgId).Add ("original", Troopss[index]).Add ("current", tp));
					// 更新
					Troopss[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.TROOPSS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					Troopss.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.TROOPSS);
		}

		// 任务统计
		if (UserTaskStatisticss != null && userListData.userTaskStatisticss != null && userListData.userTaskStatisticss.Count > 0) {
			UserTaskStatisticsCompare cp = new UserTaskStatisticsCompare();
			int count = userListData.userTaskStatisticss.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.UserTaskStatistics tp = userListData.userTaskStatisticss[i];
				// An updated task statistics entry keeps its index, since replacement does not
				// move it; an insert shifts every later entry up by one.
				int index = UserTaskStatisticss.BinarySearch(tp, cp);
				if (index >= 0 && index < UserTaskStatisticss.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.USER_TASK_STATISTICSS, new Params ().Add ("msgId", msgId).Add ("original", UserTaskStatisticss[index]).Add ("current", tp));
					// 更新
					UserTaskStatisticss[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.USER_TASK_STATISTICSS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					UserTaskStatisticss.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.USER_TASK_STATISTICSS);
		}

		// 角色天赋
		if (Talents != null && userListData.talents != null && userListData.talents.Count > 0) {
			// Talents and TalentMemorys are separate lists with separate events; merging one never
			// touches the other.
			TalentCompare cp = new TalentCompare();
			int count = userListData.talents.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.Talent tp = userListData.talents[i];
				int index = Talents.BinarySearch(tp, cp);
				if (index >= 0 && index < Talents.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.TALENTS, new Params ().Add ("msgId", msgId).Add ("original", Talents[index]).Add ("current", tp));
					// 更新
					Talents[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.TALENTS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					Talents.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.TALENTS);
		}

		// 角色天赋
		if (TalentMemorys != null && userListData.talentMemorys != null && userListData.talentMemorys.Count > 0) {
			TalentMemoryCompare cp = new TalentMemoryCompare();
			int count = userListData.talentMemorys.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.TalentMemory tp = userListData.talentMemorys[i];
				int index = TalentMemorys.BinarySearch(tp, cp);
				if (index >= 0 && index < TalentMemorys.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.TALENT_MEMORYS, new Params ().Add ("msgId", msgId).Add ("original", TalentMemorys[index]).Add ("current", tp));
					// 更新
					TalentMemorys[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.TALENT_MEMORYS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					TalentMemorys.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.TALENT_MEMORYS);
		}

		// 任务产生时间
		if (TimeTasks != null && userListData.timeTasks != null && userListData.timeTasks.Count > 0) {
			TimeTaskCompare cp = new TimeTaskCompare();
			int count = userListData.timeTasks.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.TimeTask tp = userListData.timeTasks[i];
				// Inserting into a list of n time tasks at index k moves n - k entries; for 100
				// entries and k = 0, that is 100 moves.
				int index = TimeTasks.BinarySearch(tp, cp);
				if (index >= 0 && index < TimeTasks.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.TIME_TASKS, new Params ().Add ("msgId", msgId).Add ("original", TimeTasks[index]).Add ("current", tp));
					// 更新
					TimeTasks[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.TIME_TASKS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					TimeTasks.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.TIME_TASKS);
		}

		// 北蛮商店
		if (BarbarianGoodss != null && userListData.barbarianGoodss != null && userListData.barbarianGoodss.Count > 0) {
			BarbarianGoodsCompare cp = new BarbarianGoodsCompare();
			int count = userListData.barbarianGoodss.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.BarbarianGoods tp = userListData.barbarianGoodss[i];
				int index = BarbarianGoodss.BinarySearch(tp, cp);
				if (index >= 0 && index < BarbarianGoodss.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.BARBARIAN_GOODSS, new Params ().Add ("msgId", msgId).Add ("original", BarbarianGoodss[index]).Add ("current", tp));
					// 更新
					BarbarianGoodss[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.BARBARIAN_GOODSS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					BarbarianGoodss.Insert(~index, tp);
				}
			}
			// Listeners on BARBARIAN_GOODSS are separate from those on GOODSS; the two lists are
			// merged and announced independently.
			DataNotification.Inst.SendDataChange(DataType.BARBARIAN_GOODSS);
		}

		// 目标兵力
		if (TargetTroopss != null && userListData.targetTroopss != null && userListData.targetTroopss.Count > 0) {
			TargetTroopsCompare cp = new TargetTroopsCompare();
			int count = userListData.targetTroopss.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.TargetTroops tp = userListData.targetTroopss[i];
				int index = TargetTroopss.BinarySearch(tp, cp);
				if (index >= 0 && index < TargetTroopss.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.TARGET_TROOPSS, new Params ().Add ("msgId", msgId).Add ("original", TargetTroopss[index]).Add ("current", tp));
					// 更新
					TargetTroopss[index] = tp;
				} else {
					// Insert events here, as elsewhere, are raised before the list grows, and the
					// position the entry will take is not part of the event.
					DataNotification.Inst.SendBeforeDataChange(DataType.TARGET_TROOPSS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					TargetTroopss.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.TARGET_TROOPSS);
		}

		// 任务数据
		if (Tasks != null && userListData.tasks != null && userListData.tasks.Count > 0) {
			TaskCompare cp = new TaskCompare();
			int count = userListData.tasks.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.Task tp = userListData.tasks[i];
				int index = Tasks.BinarySearch(tp, cp);
				if (index >= 0 && index < Tasks.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.TASKS, new Params ().Add ("msgId", msgId).Add ("original", Tasks[index]).Add ("current", tp));
					// 更新
					Tasks[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.TASKS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					Tasks.Insert(~index, tp);
				}
			}
			// TASKS is announced near the end of the method, after almost every other type in the
			// update has been merged.
			DataNotification.Inst.SendDataChange(DataType.TASKS);
		}

		// Blacklist entries only get added or replaced here; removing an entry from the stored
		// blacklist cannot happen through this method.
		if (UserBlacklists != null && userListData.userBlacklists != null && userListData.userBlacklists.Count > 0) {
			UserBlacklistCompare cp = new UserBlacklistCompare();
			int count = userListData.userBlacklists.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.UserBlacklist tp = userListData.userBlacklists[i];
				int index = UserBlacklists.BinarySearch(tp, cp);
				if (index >= 0 && index < UserBlacklists.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.USER_BLACKLISTS, new Params ().Add ("msgId", msgId).Add ("original", UserBlacklists[index]).Add ("current", tp));
					// 更新
					UserBlacklists[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.USER_BLACKLISTS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					UserBlacklists.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.USER_BLACKLISTS);
		}

		// 玩家版签
		if (Bookmarks != null && userListData.bookmarks != null && userListData.bookmarks.Count > 0) {
			// BookmarkCompare is used both to find and to place entries, so the same ordering
			// decides whether a bookmark counts as new and where it goes.
			BookmarkCompare cp = new BookmarkCompare();
			int count = userListData.bookmarks.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.Bookmark tp = userListData.bookmarks[i];
				int index = Bookmarks.BinarySearch(tp, cp);
				if (index >= 0 && index < Bookmarks.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.BOOKMARKS, new Params ().Add ("msgId", msgId).Add ("original", Bookmarks[index]).Add ("current", tp));
					// 更新
					Bookmarks[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.BOOKMARKS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					Bookmarks.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.BOOKMARKS);
		}

		// 战将投递记录
		if (UserOfficerApplys != null && userListData.userOfficerApplys != null && userListData.userOfficerApplys.Count > 0) {
			UserOfficerApplyCompare cp = new UserOfficerApplyCompare();
			int count = userListData.userOfficerApplys.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.UserOfficerApply tp = userListData.userOfficerApplys[i];
				int index = UserOfficerApplys.BinarySearch(tp, cp);
				if (index >= 0 && index < UserOfficerApplys.Count) {
					// For an application that already exists, the event carries the stored object
					// as original and the incoming one as current, so a listener can compare old
					// and new states.
					DataNotification.Inst.SendBeforeDataChange(DataType.USER_OFFICER_APPLYS, new Params ().Add ("msgId", msgId).Add ("original", UserOfficerApplys[index]).Add ("current", tp));
					// 更新
					UserOfficerApplys[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.USER_OFFICER_APPLYS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					UserOfficerApplys.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.USER_OFFICER_APPLYS);
		}

		// 玩家积分
		if (UserPointEvents != null && userListData.userPointEvents != null && userListData.userPointEvents.Count > 0) {
			UserPointEventCompare cp = new UserPointEventCompare();
			int count = userListData.userPointEvents.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.UserPointEvent tp = userListData.userPointEvents[i];
				// Point entries are replaced as whole objects, so a listener wanting the change in
				// points must compute it from original and current itself.
				int index = UserPointEvents.BinarySearch(tp, cp);
				if (index >= 0 && index < UserPointEvents.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.USER_POINT_EVENTS, new Params ().Add ("msgId", msgId).Add ("original", UserPointEvents[index]).Add ("current", tp));
					// 更新
					UserPointEvents[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.USER_POINT_EVENTS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					UserPointEvents.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.USER_POINT_EVENTS);
		}

		// 军营回血
		if (BattalionSavers != null && userListData.battalionSavers != null && userListData.battalionSavers.Count > 0) {
			BattalionSaverCompare cp = new BattalionSaverCompare();
			int count = userListData.battalionSavers.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.BattalionSaver tp = userListData.battalionSavers[i];
				int index = BattalionSavers.BinarySearch(tp, cp);
				if (index >= 0 && index < BattalionSavers.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.BATTALION_SAVERS, new Params ().Add ("msgId", msgId).Add ("original", BattalionSavers[index]).Add ("current", tp));
					// 更新
					BattalionSavers[index] = tp;
				} else {
					// An updated entry stays at the same index, but an insert shifts later
					// entries, so an index into BattalionSavers held from before this call can
					// point at a different entry afterwards.
					DataNotification.Inst.SendBeforeDataChange(DataType.BATTALION_SAVERS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					BattalionSavers.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.BATTALION_SAVERS);
		}

		// 用户官衔
		if (UserVassalTitles != null && userListData.userVassalTitles != null && userListData.userVassalTitles.Count > 0) {
			UserVassalTitleCompare cp = new UserVassalTitleCompare();
			int count = userListData.userVassalTitles.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.UserVassalTitle tp = userListData.userVassalTitles[i];
				// The two branches differ only in the original key and in replace versus insert;
				// both raise USER_VASSAL_TITLES events.
				int index = UserVassalTitles.BinarySearch(tp, cp);
				if (index >= 0 && index < UserVassalTitles.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.USER_VASSAL_TITLES, new Params ().Add ("msgId", msgId).Add ("original", UserVassalTitles[index]).Add ("current", tp));
					// 更新
					UserVassalTitles[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.USER_VASSAL_TITLES, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					UserVassalTitles.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.USER_VASSAL_TITLES);
		}

		// 玩家加入王国联盟商店领取
		if (UserUnionGifts != null && userListData.userUnionGifts != null && userListData.userUnionGifts.Count > 0) {
			UserUnionGiftCompare cp = new UserUnionGiftCompare();
			int count = userListData.userUnionGifts.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.UserUnionGift tp = userListData.userUnionGifts[i];
				// With no stored gifts and three incoming, each search runs on the list as filled
				// so far, giving a sorted list of three at the end whatever the arrival order.
				int index = UserUnionGifts.BinarySearch(tp, cp);
				if (index >= 0 && index < UserUnionGifts.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.USER_UNION_GIFTS, new Params ().Add ("msgId", msgId).Add ("original", UserUnionGifts[index]).Add ("current", tp));
					// 更新
					UserUnionGifts[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.USER_UNION_GIFTS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					UserUnionGifts.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.USER_UNION_GIFTS);
		}

		// 通知开关
		if (NotificationDisableds != null && userListData.notificationDisableds != null && userListData.notificationDisableds.Count > 0) {
			NotificationDisabledCompare cp = new NotificationDisabledCompare();
			int count = userListData.notificationDisableds.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.NotificationDisabled tp = userListData.notificationDisableds[i];
				int index = NotificationDisableds.BinarySearch(tp, cp);
				if (index >= 0 && index < NotificationDisableds.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.NOTIFICATION_DISABLEDS, new Params ().Add ("msgId", msgId).Add ("original", NotificationDisableds[index]).Add ("current", tp));
					// 更新
					NotificationDisableds[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.NOTIFICATION_DISABLEDS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					NotificationDisableds.Insert(~index, tp);
				}
			}
			// Raised only when the update holds notification switch entries, and before
			// EVENT_AWARD_LOGS and GUIDES are processed.
			DataNotification.Inst.SendDataChange(DataType.NOTIFICATION_DISABLEDS);
		}

		// 事件领奖日志
		if (EventAwardLogs != null && userListData.eventAwardLogs != null && userListData.eventAwardLogs.Count > 0) {
			EventAwardLogCompare cp = new EventAwardLogCompare();
			int count = userListData.eventAwardLogs.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.EventAwardLog tp = userListData.eventAwardLogs[i];
				int index = EventAwardLogs.BinarySearch(tp, cp);
				if (index >= 0 && index < EventAwardLogs.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.EVENT_AWARD_LOGS, new Params ().Add ("msgId", msgId).Add ("original", EventAwardLogs[index]).Add ("current", tp));
					// 更新
					EventAwardLogs[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.EVENT_AWARD_LOGS, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					EventAwardLogs.Insert(~index, tp);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.EVENT_AWARD_LOGS);
		}

		// 用户引导表
		if (Guides != null && userListData.guides != null && userListData.guides.Count > 0) {
			// Guides are the last list merged, so guide listeners are notified when every earlier
			// type in the same update has already been applied.
			GuideCompare cp = new GuideCompare();
			int count = userListData.guides.Count;
			for (int i = 0; i < count; i++) {
				nornera.proto.Guide tp = userListData.guides[i];
				int index = Guides.BinarySearch(tp, cp);
				if (index >= 0 && index < Guides.Count) {
					DataNotification.Inst.SendBeforeDataChange(DataType.GUIDES, new Params ().Add ("msgId", msgId).Add ("original", Guides[index]).Add ("current", tp));
					// 更新
					Guides[index] = tp;
				} else {
					DataNotification.Inst.SendBeforeDataChange(DataType.GUIDES, new Params ().Add ("msgId", msgId).Add ("current", tp));
					// 插入
					Guides.Insert(~index, tp);
				}
			}
			// GUIDES is the last per-type event; the only event after it is the end event.
			DataNotification.Inst.SendDataChange(DataType.GUIDES);
		}


		// Raised unconditionally once all blocks finish, even when the update carried nothing any
		// block could apply, so it is the one event a listener can wait for to act on the whole
		// update at once.
		DataNotification.Inst.SendDataChange(DataType.DATA_CHANGE_END);
		}
		#endregion
	}
}
