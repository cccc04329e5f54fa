/*
 * Keeps the client's cached lists in step with removals the server reports. Each typed collection
 * on Data is searched by id, pruned in place, and announced through the DataNotification
 * singleton, first per removed id and then once for the collection. Every block depends on its
 * collection having been kept sorted elsewhere in Data by the matching comparer, because lookup is
 * a binary search with a probe that holds only the id. The blocks share no state besides those
 * collections and the notifier. Moving a block changes only the order in which listeners hear
 * about each type.
 */
using System;
using nornera.proto;

namespace data
{
	public partial class Data
	{
        
        /// <summary>
        /// Applies one server delete message to the local collections, one block per data type, in
        /// a fixed order. A type is skipped, with no notifications, when either the local
        /// collection or the incoming id list is null or empty. For each type that passes, every id
        /// found is removed and announced on its own, then one change notice follows for the whole
        /// collection. Listeners of a later type can already see the removals from earlier blocks,
        /// and listeners of an earlier type see later types still unchanged.
        /// </summary>
        public void DataDelete(nornera.proto.DeleteListData deleteListData, short msgId)
        {
            // The Count check means an empty id list causes no change notice at all. Only a
            // non-empty list does.
            if (null != Buildings && null != deleteListData.buildingIds && deleteListData.buildingIds.Count > 0)
            {
                // A fresh comparer is built for each block. It must order exactly as the one that
                // sorted the list, or the search result has no meaning.
                BuildingCompare buildingCompare = new BuildingCompare();
                // The loop walks the ids in the order the server sent them. Each id gets its own
                // search in Buildings, so the incoming list need not be sorted. Count is read on
                // every pass, but nothing here changes the incoming list.
                for (int i = 0; i < deleteListData.buildingIds.Count; i++)
                {
                    // Ids are plain ints. Whether an id matches is decided only by BuildingCompare
                    // on the probe below, not by any equality between Building objects.
                    int id = deleteListData.buildingIds[i];
                    // A new probe is made for each id and is never stored, so no probe can end up
                    // inside Buildings. It is set only through id.
                    nornera.proto.Building keyData = new nornera.proto.Building () { id = id };
                    // BinarySearch only gives a correct answer while Buildings stays sorted by the
                    // same ordering BuildingCompare uses. Any code that adds to this list must
                    // insert at the sorted position, or ids here can be missed without any error.
                    // The key object carries nothing but the id, so a match is possible only when
                    // the comparer looks at id alone.
                    int findIndex = Buildings.BinarySearch(keyData, buildingCompare);
                    // A missing id comes back as a negative number, the bitwise complement of its
                    // insertion point. For example, searching for id 7 in ids 3, 5, 9 returns ~2,
                    // which is -3. Such ids are skipped silently. So an id the client never held,
                    // or one the same message lists twice, removes nothing and sends no delete
                    // notice.
                    if (findIndex >= 0 && findIndex < Buildings.Count)
                    {
                        // RemoveAt keeps the remaining elements in order, so the list stays sorted
                        // for the next id in this loop. It shifts every later element down by one,
                        // so the cost grows with the list size for each id.
                        Buildings.RemoveAt(findIndex);
                        // The delete notice is sent after the element has left the list. A
                        // listener that reads Buildings while handling it will not find that id.
                        DataNotification.Inst.SendDataDelete(DataType.BUILDINGS, id);
                    }
                }
                // This is sent once per message for this type, after all its ids have been
                // handled. It is sent even when none of the ids matched, as long as the incoming
                // list was non-empty.
                DataNotification.Inst.SendDataChange(DataType.BUILDINGS);
            }
            // An empty ResourceProduces list still passes this guard, unlike a null one. Then
            // every search returns ~0, which is -1, nothing is removed, and the change notice is
            // still sent.
            if (null != ResourceProduces && null != deleteListData.resourceProduceIds && deleteListData.resourceProduceIds.Count > 0)
            {
                // One comparer instance serves every id in this block. It is only read by the
                // searches, so reusing it across the loop does not affect results.
                ResourceProduceCompare resourceProduceCompare = new ResourceProduceCompare();
                // Worked trace: local ids 2, 4, 8 and incoming 4, 8. The first pass finds 4 at
                // index 1 and leaves 2, 8. The second finds 8 at index 1 and leaves 2. That gives
                // two delete notices, then one change notice.
                for (int i = 0; i < deleteListData.resourceProduceIds.Count; i++)
                {
                    int id = deleteListData.resourceProduceIds[i];
                    // The probe must have the element type of ResourceProduces, because the
                    // generic BinarySearch overload that takes a comparer requires it.
                    nornera.proto.ResourceProduce keyData = new nornera.proto.ResourceProduce () { id = id };
                    // This relies on ResourceProduces being kept sorted by ResourceProduceCompare.
                    // The probe holds only the id, so the comparer has to order by id alone for a
                    // hit.
                    int findIndex = ResourceProduces.BinarySearch(keyData, resourceProduceCompare);
                    // A negative result means the id is not held locally, and it is skipped
                    // without a notice.
                    if (findIndex >= 0 && findIndex < ResourceProduces.Count)
                    {
                        // Only one element goes per listed id. If two elements in the list
                        // compared equal, BinarySearch could return either one, and the other
                        // would stay.
                        ResourceProduces.RemoveAt(findIndex);
                        // Listeners for this notice run before the next id is searched. The list
                        // is still sorted at that point because RemoveAt kept the order.
                        DataNotification.Inst.SendDataDelete(DataType.RESOURCE_PRODUCES, id);
                    }
                }
                // This notice goes out even if no listed id matched, so listeners may refresh with
                // nothing changed.
                DataNotification.Inst.SendDataChange(DataType.RESOURCE_PRODUCES);
            }
            // A null Soldiers skips the whole block, change notice included, even when the server
            // listed soldier ids. deleteListData itself is read without a null check, so a null
            // message throws before any block runs.
            if (null != Soldiers && null != deleteListData.soldierIds && deleteListData.soldierIds.Count > 0)
            {
                SoldierCompare soldierCompare = new SoldierCompare();
                for (int i = 0; i < deleteListData.soldierIds.Count; i++)
                {
                    // The id is read once and used both for the probe and for the delete notice,
                    // so the notice carries the requested id.
                    int id = deleteListData.soldierIds[i];
                    nornera.proto.Soldier keyData = new nornera.proto.Soldier () { id = id };
                    // The Soldiers list must already be sorted by SoldierCompare, or an existing
                    // soldier can be reported as absent.
                    int findIndex = Soldiers.BinarySearch(keyData, soldierCompare);
                    // A non-negative BinarySearch result is always below Count, so only the sign
                    // decides between found and missing.
                    if (findIndex >= 0 && findIndex < Soldiers.Count)
                    {
                        // Removing by index keeps the sort order, so the next search in this loop
                        // stays valid.
                        Soldiers.RemoveAt(findIndex);
                        // Soldier delete notices go out one per removed id, in the listed order,
                        // all before the SOLDIERS change notice.
                        DataNotification.Inst.SendDataDelete(DataType.SOLDIERS, id);
                    }
                }
                // Nothing in this method catches exceptions. If a listener throws, the remaining
                // soldier ids and every later type in this message are left unprocessed.
                DataNotification.Inst.SendDataChange(DataType.SOLDIERS);
            }
            // After its last recruit is removed, SoldierRecruits is an empty list, not null, so a
            // later message with recruit ids still enters this block.
            if (null != SoldierRecruits && null != deleteListData.soldierRecruitIds && deleteListData.soldierRecruitIds.Count > 0)
            {
                SoldierRecruitCompare soldierRecruitCompare = new SoldierRecruitCompare();
                // Work per message grows with the number of ids times the list size, because each
                // RemoveAt shifts the tail. The searches themselves take logarithmic time.
                for (int i = 0; i < deleteListData.soldierRecruitIds.Count; i++)
                {
                    int id = deleteListData.soldierRecruitIds[i];
                    // Only id is set on this probe, so any other field that SoldierRecruitCompare
                    // might read would hold its default instead of the real element's value.
                    nornera.proto.SoldierRecruit keyData = new nornera.proto.SoldierRecruit () { id = id };
                    // SoldierRecruits must stay sorted by SoldierRecruitCompare for this lookup to
                    // hold.
                    int findIndex = SoldierRecruits.BinarySearch(keyData, soldierRecruitCompare);
                    if (findIndex >= 0 && findIndex < SoldierRecruits.Count)
                    {
                        // The removed recruit object is dropped from the list here and not handed
                        // to anyone. Listeners learn only its id.
                        SoldierRecruits.RemoveAt(findIndex);
                        DataNotification.Inst.SendDataDelete(DataType.SOLDIER_RECRUITS, id);
                    }
                }
                // There is one change notice per message, after all recruit ids have been
                // processed.
                DataNotification.Inst.SendDataChange(DataType.SOLDIER_RECRUITS);
            }
            // Whether this guard passes depends only on both lists being non-null and the id list
            // being non-empty. How many ids match has no bearing on whether the change notice is
            // sent.
            if (null != CityAppearances && null != deleteListData.cityAppearanceIds && deleteListData.cityAppearanceIds.Count > 0)
            {
                CityAppearanceCompare cityAppearanceCompare = new CityAppearanceCompare();
                for (int i = 0; i < deleteListData.cityAppearanceIds.Count; i++)
                {
                    int id = deleteListData.cityAppearanceIds[i];
                    // Worked miss: ids 10, 20, 30 are held and id 25 is asked for. The search
                    // returns ~2, which is -3, the block skips it, and CityAppearances keeps all
                    // three.
                    nornera.proto.CityAppearance keyData = new nornera.proto.CityAppearance () { id = id };
                    // This lookup relies on CityAppearances staying sorted by
                    // CityAppearanceCompare.
                    int findIndex = CityAppearances.BinarySearch(keyData, cityAppearanceCompare);
                    if (findIndex >= 0 && findIndex < CityAppearances.Count)
                    {
                        CityAppearances.RemoveAt(findIndex);
                        // Each appearance delete notice is sent right after its own removal, not
                        // batched. A listener sees the list with this id gone and any later listed
                        // ids still present.
                        DataNotification.Inst.SendDataDelete(DataType.CITY_APPEARANCES, id);
                    }
                }
                // Even when every listed appearance id missed, the message ends this block with
                // one CITY_APPEARANCES change notice.
                DataNotification.Inst.SendDataChange(DataType.CITY_APPEARANCES);
            }
            // Officer removals happen after appearances and before goods. Listeners of the
            // appearance notices still see every officer in place.
            if (null != CityOfficers && null != deleteListData.cityOfficerIds && deleteListData.cityOfficerIds.Count > 0)
            {
                CityOfficerCompare cityOfficerCompare = new CityOfficerCompare();
                // When an officer id is listed twice, the first pass removes it. The second search
                // then returns a negative value and produces no extra notice.
                for (int i = 0; i < deleteListData.cityOfficerIds.Count; i++)
                {
                    int id = deleteListData.cityOfficerIds[i];
                    nornera.proto.CityOfficer keyData = new nornera.proto.CityOfficer () { id = id };
                    // CityOfficers must be kept in CityOfficerCompare order for this to find
                    // existing ids.
                    int findIndex = CityOfficers.BinarySearch(keyData, cityOfficerCompare);
                    if (findIndex >= 0 && findIndex < CityOfficers.Count)
                    {
                        CityOfficers.RemoveAt(findIndex);
                        // The notice carries the id from the message. This equals the removed
                        // officer's id only in the sense that CityOfficerCompare judged the two
                        // equal.
                        DataNotification.Inst.SendDataDelete(DataType.CITY_OFFICERS, id);
                    }
                }
                DataNotification.Inst.SendDataChange(DataType.CITY_OFFICERS);
            }
            // Each collection has its own guard, so a null Goodss skips only the goods block. All
            // the blocks after it still run.
            if (null != Goodss && null != deleteListData.goodsIds && deleteListData.goodsIds.Count > 0)
            {
                GoodsCompare goodsCompare = new GoodsCompare();
                // With k goods ids and n held goods, the loop does k searches and up to k
                // removals, each removal shifting up to n elements.
                for (int i = 0; i < deleteListData.goodsIds.Count; i++)
                {
                    int id = deleteListData.goodsIds[i];
                    nornera.proto.Goods keyData = new nornera.proto.Goods () { id = id };
                    // Goodss must be kept sorted by GoodsCompare. Goods ids listed twice are
                    // removed once and announced once.
                    int findIndex = Goodss.BinarySearch(keyData, goodsCompare);
                    if (findIndex >= 0 && findIndex < Goodss.Count)
                    {
                        // After this removal, every later element sits one index lower. Any index
                        // into Goodss that was taken before this point now refers to a different
                        // element.
                        Goodss.RemoveAt(findIndex);
                        DataNotification.Inst.SendDataDelete(DataType.GOODSS, id);
                    }
                }
                // This notice follows the goods deletes and comes before any hero notice, because
                // of the fixed block order.
                DataNotification.Inst.SendDataChange(DataType.GOODSS);
            }
            // Heroes are pruned after goods and before technologies. A listener of the goods
            // notices still sees every hero about to be deleted.
            if (null != Heros && null != deleteListData.heroIds && deleteListData.heroIds.Count > 0)
            {
                HeroCompare heroCompare = new HeroCompare();
                // Each hero id costs one search, plus a shift of the later elements when it is
                // found. An id that is not held costs only the search.
                for (int i = 0; i < deleteListData.heroIds.Count; i++)
                {
                    int id = deleteListData.heroIds[i];
                    // Any field other than id takes no part in the match, as long as HeroCompare
                    // orders by id alone.
                    nornera.proto.Hero keyData = new nornera.proto.Hero () { id = id };
                    // Heros must be sorted by HeroCompare, or a held hero may stay in the list
                    // after its delete.
                    int findIndex = Heros.BinarySearch(keyData, heroCompare);
                    if (findIndex >= 0 && findIndex < Heros.Count)
                    {
                        Heros.RemoveAt(findIndex);
                        // Listeners get the hero id only. The removed object is no longer
                        // reachable through Heros.
                        DataNotification.Inst.SendDataDelete(DataType.HEROS, id);
                    }
                }
                // Sent once per message for heroes, after the loop. Listeners that only want the
                // final state can wait for this instead of handling each delete.
                DataNotification.Inst.SendDataChange(DataType.HEROS);
            }
            // Technology ids that arrive while Technologys is still null are ignored outright, not
            // kept for later. Nothing in this method retries them.
            if (null != Technologys && null != deleteListData.technologyIds && deleteListData.technologyIds.Count > 0)
            {
                TechnologyCompare technologyCompare = new TechnologyCompare();
                // Worked trace: held ids 1, 3, 6, 9 and incoming 9, 1. Removing 9 at index 3
                // leaves 1, 3, 6, and removing 1 at index 0 leaves 3, 6. Notices follow the order
                // 9, then 1.
                for (int i = 0; i < deleteListData.technologyIds.Count; i++)
                {
                    int id = deleteListData.technologyIds[i];
                    nornera.proto.Technology keyData = new nornera.proto.Technology () { id = id };
                    // Technologys must be kept sorted by TechnologyCompare for this lookup.
                    int findIndex = Technologys.BinarySearch(keyData, technologyCompare);
                    if (findIndex >= 0 && findIndex < Technologys.Count)
                    {
                        Technologys.RemoveAt(findIndex);
                        // A listener reading Technologys here sees the list shrunk by one and
                        // still sorted.
                        DataNotification.Inst.SendDataDelete(DataType.TECHNOLOGYS, id);
                    }
                }
                // The change notice follows all technology deletes, whether or not any id matched.
                DataNotification.Inst.SendDataChange(DataType.TECHNOLOGYS);
            }
            // Hero fragments come after technologies in the fixed order, and their notices come
            // after the technology change notice of the same message.
            if (null != HeroFragments && null != deleteListData.heroFragmentIds && deleteListData.heroFragmentIds.Count > 0)
            {
                HeroFragmentCompare heroFragmentCompare = new HeroFragmentCompare();
                for (int i = 0; i < deleteListData.heroFragmentIds.Count; i++)
                {
                    int id = deleteListData.heroFragmentIds[i];
                    // The probe object exists only for the search and is unreachable once this
                    // iteration ends.
                    nornera.proto.HeroFragment keyData = new nornera.proto.HeroFragment () { id = id };
                    // This relies on HeroFragments staying sorted by HeroFragmentCompare.
                    int findIndex = HeroFragments.BinarySearch(keyData, heroFragmentCompare);
                    if (findIndex >= 0 && findIndex < HeroFragments.Count)
                    {
                        HeroFragments.RemoveAt(findIndex);
                        // Each matched fragment id gets exactly one delete notice, because a
                        // matched element is gone before the next search.
                        DataNotification.Inst.SendDataDelete(DataType.HERO_FRAGMENTS, id);
                    }
                }
                // Listeners of HERO_FRAGMENTS get this single change notice per message that lists
                // fragment ids.
                DataNotification.Inst.SendDataChange(DataType.HERO_FRAGMENTS);
            }
            // An empty armorIds list fails the Count test, so a message that carries the field but
            // no ids sends no ARMORS notice at all.
            if (null != Armors && null != deleteListData.armorIds && deleteListData.armorIds.Count > 0)
            {
                ArmorCompare armorCompare = new ArmorCompare();
                // The loop bound is the id list's Count, not the armor list's, so the number of
                // passes never depends on how many armors are held.
                for (int i = 0; i < deleteListData.armorIds.Count; i++)
                {
                    int id = deleteListData.armorIds[i];
                    nornera.proto.Armor keyData = new nornera.proto.Armor () { id = id };
                    // Armors must be sorted by ArmorCompare so that the id-only key finds its
                    // element.
                    int findIndex = Armors.BinarySearch(keyData, armorCompare);
                    if (findIndex >= 0 && findIndex < Armors.Count)
                    {
                        // Removal shifts every later armor down by one, so an index kept by other
                        // code past this point would be off by one.
                        Armors.RemoveAt(findIndex);
                        DataNotification.Inst.SendDataDelete(DataType.ARMORS, id);
                    }
                }
                // Armor notices always finish before gem notices start, because each block runs to
                // its change notice before the next block's guard.
                DataNotification.Inst.SendDataChange(DataType.ARMORS);
            }
            // The gem block behaves like every other block. With a null Gems or no gem ids, no gem
            // notice of any kind is sent.
            if (null != Gems && null != deleteListData.gemIds && deleteListData.gemIds.Count > 0)
            {
                GemCompare gemCompare = new GemCompare();
                // Worked trace: one held gem with id 4 and incoming ids 4, 4. The first pass
                // removes it, the second search on the now empty list returns -1, and one delete
                // notice is sent.
                for (int i = 0; i < deleteListData.gemIds.Count; i++)
                {
                    int id = deleteListData.gemIds[i];
                    nornera.proto.Gem keyData = new nornera.proto.Gem () { id = id };
                    // Gems must be sorted by GemCompare for this lookup.
                    int findIndex = Gems.BinarySearch(keyData, gemCompare);
                    if (findIndex >= 0 && findIndex < Gems.Count)
                    {
                        Gems.RemoveAt(findIndex);
                        // The gem id goes out after removal, so a handler looking it up in Gems
                        // will not find it.
                        DataNotification.Inst.SendDataDelete(DataType.GEMS, id);
                    }
                }
                // The gem change notice follows even when the single listed gem was missing.
                DataNotification.Inst.SendDataChange(DataType.GEMS);
            }
            // Materials follow gems. Listeners of gem notices still see the materials this message
            // removes.
            if (null != Materials && null != deleteListData.materialIds && deleteListData.materialIds.Count > 0)
            {
                MaterialCompare materialCompare = new MaterialCompare();
                // Each material id is searched in the list as it stands after the removals of
                // earlier ids in the same loop.
                for (int i = 0; i < deleteListData.materialIds.Count; i++)
                {
                    int id = deleteListData.materialIds[i];
                    nornera.proto.Material keyData = new nornera.proto.Material () { id = id };
                    // Materials must be kept in MaterialCompare order.
                    int findIndex = Materials.BinarySearch(keyData, materialCompare);
                    if (findIndex >= 0 && findIndex < Materials.Count)
                    {
                        // Only the element at the found index goes. Its neighbours keep their
                        // relative order, which the next search needs.
                        Materials.RemoveAt(findIndex);
                        DataNotification.Inst.SendDataDelete(DataType.MATERIALS, id);
                    }
                }
                // The change notice closes the materials block before dragons are looked at.
                DataNotification.Inst.SendDataChange(DataType.MATERIALS);
            }
            // Dragons are pruned after materials. A dragon listener sees the material removals
            // from this same message already applied.
            if (null != Dragons && null != deleteListData.dragonIds && deleteListData.dragonIds.Count > 0)
            {
                DragonCompare dragonCompare = new DragonCompare();
                // Worked trace: held dragon ids 7, 12 and incoming 12. The search gives index 1,
                // the list becomes 7, and one delete notice and one change notice follow.
                for (int i = 0; i < deleteListData.dragonIds.Count; i++)
                {
                    int id = deleteListData.dragonIds[i];
                    nornera.proto.Dragon keyData = new nornera.proto.Dragon () { id = id };
                    // Dragons must be sorted by DragonCompare. Ids not held are skipped silently.
                    int findIndex = Dragons.BinarySearch(keyData, dragonCompare);
                    if (findIndex >= 0 && findIndex < Dragons.Count)
                    {
                        Dragons.RemoveAt(findIndex);
                        // The delete notice names the dragon id only. No dragon object is passed
                        // to listeners.
                        DataNotification.Inst.SendDataDelete(DataType.DRAGONS, id);
                    }
                }
                // Sent once, after every listed dragon id has been tried.
                DataNotification.Inst.SendDataChange(DataType.DRAGONS);
            }
            // Null SoldierHeals or an empty soldierHealIds list means no SOLDIER_HEALS notices for
            // this message.
            if (null != SoldierHeals && null != deleteListData.soldierHealIds && deleteListData.soldierHealIds.Count > 0)
            {
                SoldierHealCompare soldierHealCompare = new SoldierHealCompare();
                // Ids are tried one by one in message order. There is no batching, so each found
                // heal costs its own shift of the list tail.
                for (int i = 0; i < deleteListData.soldierHealIds.Count; i++)
                {
                    int id = deleteListData.soldierHealIds[i];
                    nornera.proto.SoldierHeal keyData = new nornera.proto.SoldierHeal () { id = id };
                    // SoldierHeals must stay sorted by SoldierHealCompare.
                    int findIndex = SoldierHeals.BinarySearch(keyData, soldierHealCompare);
                    if (findIndex >= 0 && findIndex < SoldierHeals.Count)
                    {
                        SoldierHeals.RemoveAt(findIndex);
                        // The heal is already gone from SoldierHeals when this notice fires.
                        DataNotification.Inst.SendDataDelete(DataType.SOLDIER_HEALS, id);
                    }
                }
                // This change notice is sent after the heal loop, matched ids or not.
                DataNotification.Inst.SendDataChange(DataType.SOLDIER_HEALS);
            }
            // Treasure fragments are pruned before treasures. A treasure listener running later in
            // this message sees the fragments already removed.
            if (null != TreasureFragments && null != deleteListData.treasureFragmentIds && deleteListData.treasureFragmentIds.Count > 0)
            {
                TreasureFragmentCompare treasureFragmentCompare = new TreasureFragmentCompare();
                // Worked trace: held fragment ids 5, 6 and incoming 6, 7. Id 6 is found at index 1
                // and removed, while id 7 returns ~1, which is -2, and is skipped.
                for (int i = 0; i < deleteListData.treasureFragmentIds.Count; i++)
                {
                    int id = deleteListData.treasureFragmentIds[i];
                    nornera.proto.TreasureFragment keyData = new nornera.proto.TreasureFragment () { id = id };
                    // TreasureFragments must be sorted by TreasureFragmentCompare for this lookup.
                    int findIndex = TreasureFragments.BinarySearch(keyData, treasureFragmentCompare);
                    if (findIndex >= 0 && findIndex < TreasureFragments.Count)
                    {
                        TreasureFragments.RemoveAt(findIndex);
                        // One delete notice per fragment actually removed. Skipped ids leave no
                        // trace at all.
                        DataNotification.Inst.SendDataDelete(DataType.TREASURE_FRAGMENTS, id);
                    }
                }
                // Sent even if the fragment loop removed nothing.
                DataNotification.Inst.SendDataChange(DataType.TREASURE_FRAGMENTS);
            }
            // Treasures come right after treasure fragments in the fixed order.
            if (null != Treasures && null != deleteListData.treasureIds && deleteListData.treasureIds.Count > 0)
            {
                TreasureCompare treasureCompare = new TreasureCompare();
                // Each treasure id is handled on its own, so a miss on one id does not stop the
                // ones after it.
                for (int i = 0; i < deleteListData.treasureIds.Count; i++)
                {
                    int id = deleteListData.treasureIds[i];
                    nornera.proto.Treasure keyData = new nornera.proto.Treasure () { id = id };
                    // Treasures must be sorted by TreasureCompare.
                    int findIndex = Treasures.BinarySearch(keyData, treasureCompare);
                    if (findIndex >= 0 && findIndex < Treasures.Count)
                    {
                        Treasures.RemoveAt(findIndex);
                        // Listeners get the treasure id after it has left Treasures.
                        DataNotification.Inst.SendDataDelete(DataType.TREASURES, id);
                    }
                }
                // Closes the treasure block with a single change notice.
                DataNotification.Inst.SendDataChange(DataType.TREASURES);
            }
            // Log entries are deleted by id like every other type. Nothing here trims logs by
            // count or by age.
            if (null != TreasureLogs && null != deleteListData.treasureLogIds && deleteListData.treasureLogIds.Count > 0)
            {
                TreasureLogCompare treasureLogCompare = new TreasureLogCompare();
                // Worked trace: held log ids 100, 200, 300 and incoming 200. The search gives
                // index 1 and the list becomes 100, 300.
                for (int i = 0; i < deleteListData.treasureLogIds.Count; i++)
                {
                    int id = deleteListData.treasureLogIds[i];
                    nornera.proto.TreasureLog keyData = new nornera.proto.TreasureLog () { id = id };
                    // TreasureLogs must stay sorted by TreasureLogCompare. The search does not
                    // check insertion order or time.
                    int findIndex = TreasureLogs.BinarySearch(keyData, treasureLogCompare);
                    if (findIndex >= 0 && findIndex < TreasureLogs.Count)
                    {
                        TreasureLogs.RemoveAt(findIndex);
                        // One delete notice per removed log id, sent before the next id is
                        // searched.
                        DataNotification.Inst.SendDataDelete(DataType.TREASURE_LOGS, id);
                    }
                }
                // Sent after the treasure log loop whether or not any entry matched.
                DataNotification.Inst.SendDataChange(DataType.TREASURE_LOGS);
            }
            // UserBuffs, UserBuffTemporarys and UserLeaderBuffs are separate collections with
            // separate guards and separate id lists. A buff id in one list never removes anything
            // from another.
            if (null != UserBuffs && null != deleteListData.userBuffIds && deleteListData.userBuffIds.Count > 0)
            {
                UserBuffCompare userBuffCompare = new UserBuffCompare();
                // Each buff id is looked up only in UserBuffs.
                for (int i = 0; i < deleteListData.userBuffIds.Count; i++)
                {
                    int id = deleteListData.userBuffIds[i];
                    nornera.proto.UserBuff keyData = new nornera.proto.UserBuff () { id = id };
                    // UserBuffs must be sorted by UserBuffCompare for the id lookup to find
                    // entries.
                    int findIndex = UserBuffs.BinarySearch(keyData, userBuffCompare);
                    if (findIndex >= 0 && findIndex < UserBuffs.Count)
                    {
                        UserBuffs.RemoveAt(findIndex);
                        // The buff id is announced after removal, in the order the ids were
                        // listed.
                        DataNotification.Inst.SendDataDelete(DataType.USER_BUFFS, id);
                    }
                }
                // A single USER_BUFFS change notice follows the whole loop.
                DataNotification.Inst.SendDataChange(DataType.USER_BUFFS);
            }
            // Temporary buffs have their own guard, so a null UserBuffTemporarys skips only this
            // block.
            if (null != UserBuffTemporarys && null != deleteListData.userBuffTemporaryIds && deleteListData.userBuffTemporaryIds.Count > 0)
            {
                UserBuffTemporaryCompare userBuffTemporaryCompare = new UserBuffTemporaryCompare();
                // Ids that the temporary buff list does not hold return a negative index and are
                // skipped without notice.
                for (int i = 0; i < deleteListData.userBuffTemporaryIds.Count; i++)
                {
                    int id = deleteListData.userBuffTemporaryIds[i];
                    nornera.proto.UserBuffTemporary keyData = new nornera.proto.UserBuffTemporary () { id = id };
                    // UserBuffTemporarys must stay in UserBuffTemporaryCompare order.
                    int findIndex = UserBuffTemporarys.BinarySearch(keyData, userBuffTemporaryCompare);
                    if (findIndex >= 0 && findIndex < UserBuffTemporarys.Count)
                    {
                        UserBuffTemporarys.RemoveAt(findIndex);
                        // Announced right after its removal, while later temporary ids are still
                        // pending.
                        DataNotification.Inst.SendDataDelete(DataType.USER_BUFF_TEMPORARYS, id);
                    }
                }
                // Change notice for temporary buffs, sent once per message that lists them.
                DataNotification.Inst.SendDataChange(DataType.USER_BUFF_TEMPORARYS);
            }
            // Leader buffs are handled after temporary buffs, so their notices come later in the
            // message.
            if (null != UserLeaderBuffs && null != deleteListData.userLeaderBuffIds && deleteListData.userLeaderBuffIds.Count > 0)
            {
                UserLeaderBuffCompare userLeaderBuffCompare = new UserLeaderBuffCompare();
                // The loop runs once per listed leader buff id, however many leader buffs are
                // held.
                for (int i = 0; i < deleteListData.userLeaderBuffIds.Count; i++)
                {
                    int id = deleteListData.userLeaderBuffIds[i];
                    nornera.proto.UserLeaderBuff keyData = new nornera.proto.UserLeaderBuff () { id = id };
                    // UserLeaderBuffs must be sorted by UserLeaderBuffCompare.
                    int findIndex = UserLeaderBuffs.BinarySearch(keyData, userLeaderBuffCompare);
                    if (findIndex >= 0 && findIndex < UserLeaderBuffs.Count)
                    {
                        UserLeaderBuffs.RemoveAt(findIndex);
                        // Sent only for a leader buff actually found and removed.
                        DataNotification.Inst.SendDataDelete(DataType.USER_LEADER_BUFFS, id);
                    }
                }
                // Sent after the loop even when no leader buff id matched.
                DataNotification.Inst.SendDataChange(DataType.USER_LEADER_BUFFS);
            }
            // Markets and AdvanceMarkets are separate lists with separate id fields. A market id
            // never touches AdvanceMarkets.
            if (null != Markets && null != deleteListData.marketIds && deleteListData.marketIds.Count > 0)
            {
                MarketCompare marketCompare = new MarketCompare();
                // Worked trace: held market ids 3, 8 and incoming 3. The search gives index 0 and
                // the list becomes 8.
                for (int i = 0; i < deleteListData.marketIds.Count; i++)
                {
                    int id = deleteListData.marketIds[i];
                    nornera.proto.Market keyData = new nornera.proto.Market () { id = id };
                    // Markets must be sorted by MarketCompare for this lookup.
                    int findIndex = Markets.BinarySearch(keyData, marketCompare);
                    if (findIndex >= 0 && findIndex < Markets.Count)
                    {
                        Markets.RemoveAt(findIndex);
                        // Listeners get the market id after it has left Markets.
                        DataNotification.Inst.SendDataDelete(DataType.MARKETS, id);
                    }
                }
                // Sent once after all market ids, matched or not.
                DataNotification.Inst.SendDataChange(DataType.MARKETS);
            }
            // Advance markets are pruned after markets and before dragon skills.
            if (null != AdvanceMarkets && null != deleteListData.advanceMarketIds && deleteListData.advanceMarketIds.Count > 0)
            {
                AdvanceMarketCompare advanceMarketCompare = new AdvanceMarketCompare();
                // Each advance market id is searched on its own against the current list.
                for (int i = 0; i < deleteListData.advanceMarketIds.Count; i++)
                {
                    int id = deleteListData.advanceMarketIds[i];
                    nornera.proto.AdvanceMarket keyData = new nornera.proto.AdvanceMarket () { id = id };
                    // AdvanceMarkets must be sorted by AdvanceMarketCompare.
                    int findIndex = AdvanceMarkets.BinarySearch(keyData, advanceMarketCompare);
                    if (findIndex >= 0 && findIndex < AdvanceMarkets.Count)
                    {
                        AdvanceMarkets.RemoveAt(findIndex);
                        // One delete notice per advance market removed.
                        DataNotification.Inst.SendDataDelete(DataType.ADVANCE_MARKETS, id);
                    }
                }
                // Closes the advance market block.
                DataNotification.Inst.SendDataChange(DataType.ADVANCE_MARKETS);
            }
            // DRAGON_SKILLS is the type SkillsActiveView names in DataInterests, and that view
            // looks skills up through DragonSkillBySid.
            if (null != DragonSkills && null != deleteListData.dragonSkillIds && deleteListData.dragonSkillIds.Count > 0)
            {
                DragonSkillCompare dragonSkillCompare = new DragonSkillCompare();
                // Worked trace: held skill ids 21, 34 and incoming 21. The search gives index 0,
                // the list becomes 34, and one delete notice and one change notice follow.
                for (int i = 0; i < deleteListData.dragonSkillIds.Count; i++)
                {
                    int id = deleteListData.dragonSkillIds[i];
                    nornera.proto.DragonSkill keyData = new nornera.proto.DragonSkill () { id = id };
                    // DragonSkills must be kept sorted by DragonSkillCompare.
                    int findIndex = DragonSkills.BinarySearch(keyData, dragonSkillCompare);
                    if (findIndex >= 0 && findIndex < DragonSkills.Count)
                    {
                        DragonSkills.RemoveAt(findIndex);
                        // The skill record is already gone from DragonSkills when this notice
                        // fires.
                        DataNotification.Inst.SendDataDelete(DataType.DRAGON_SKILLS, id);
                    }
                }
                // Sent once after every listed dragon skill id has been tried.
                DataNotification.Inst.SendDataChange(DataType.DRAGON_SKILLS);
            }
            // Prisoners follow dragon skills. Their notices come after the DRAGON_SKILLS change
            // notice.
            if (null != Prisoners && null != deleteListData.prisonerIds && deleteListData.prisonerIds.Count > 0)
            {
                PrisonerCompare prisonerCompare = new PrisonerCompare();
                // Each prisoner id is tried once, in the order listed.
                for (int i = 0; i < deleteListData.prisonerIds.Count; i++)
                {
                    int id = deleteListData.prisonerIds[i];
                    nornera.proto.Prisoner keyData = new nornera.proto.Prisoner () { id = id };
                    // Prisoners must be sorted by PrisonerCompare, or a held prisoner can survive
                    // its delete.
                    int findIndex = Prisoners.BinarySearch(keyData, prisonerCompare);
                    if (findIndex >= 0 && findIndex < Prisoners.Count)
                    {
                        Prisoners.RemoveAt(findIndex);
                        // The prisoner id is announced after its removal.
                        DataNotification.Inst.SendDataDelete(DataType.PRISONERS, id);
                    }
                }
                // The prisoner change notice closes the block even if no id matched.
                DataNotification.Inst.SendDataChange(DataType.PRISONERS);
            }
            // A shop log list that is null skips the block, and so does an empty id list.
            if (null != GoodsShopLogs && null != deleteListData.goodsShopLogIds && deleteListData.goodsShopLogIds.Count > 0)
            {
                GoodsShopLogCompare goodsShopLogCompare = new GoodsShopLogCompare();
                // Log ids missing from the list return negative indexes and are skipped one by
                // one.
                for (int i = 0; i < deleteListData.goodsShopLogIds.Count; i++)
                {
                    int id = deleteListData.goodsShopLogIds[i];
                    nornera.proto.GoodsShopLog keyData = new nornera.proto.GoodsShopLog () { id = id };
                    // GoodsShopLogs must stay sorted by GoodsShopLogCompare.
                    int findIndex = GoodsShopLogs.BinarySearch(keyData, goodsShopLogCompare);
                    if (findIndex >= 0 && findIndex < GoodsShopLogs.Count)
                    {
                        GoodsShopLogs.RemoveAt(findIndex);
                        // One notice for each shop log removed.
                        DataNotification.Inst.SendDataDelete(DataType.GOODS_SHOP_LOGS, id);
                    }
                }
                // Sent once per message that lists shop log ids.
                DataNotification.Inst.SendDataChange(DataType.GOODS_SHOP_LOGS);
            }
            // RoleKillLogs and RoleKilledByLogs are separate lists with separate id fields and
            // separate comparers.
            if (null != RoleKillLogs && null != deleteListData.roleKillLogIds && deleteListData.roleKillLogIds.Count > 0)
            {
                RoleKillLogCompare roleKillLogCompare = new RoleKillLogCompare();
                // Each kill log id is searched only in RoleKillLogs.
                for (int i = 0; i < deleteListData.roleKillLogIds.Count; i++)
                {
                    int id = deleteListData.roleKillLogIds[i];
                    nornera.proto.RoleKillLog keyData = new nornera.proto.RoleKillLog () { id = id };
                    // RoleKillLogs must be sorted by RoleKillLogCompare.
                    int findIndex = RoleKillLogs.BinarySearch(keyData, roleKillLogCompare);
                    if (findIndex >= 0 && findIndex < RoleKillLogs.Count)
                    {
                        RoleKillLogs.RemoveAt(findIndex);
                        // Announced after removal, before the next kill log id is tried.
                        DataNotification.Inst.SendDataDelete(DataType.ROLE_KILL_LOGS, id);
                    }
                }
                // Sent after the kill log loop, matched ids or not.
                DataNotification.Inst.SendDataChange(DataType.ROLE_KILL_LOGS);
            }
            // Killed-by logs follow kill logs. A listener of the kill log change notice still sees
            // these entries.
            if (null != RoleKilledByLogs && null != deleteListData.roleKilledByLogIds && deleteListData.roleKilledByLogIds.Count > 0)
            {
                RoleKilledByLogCompare roleKilledByLogCompare = new RoleKilledByLogCompare();
                // Each id in the killed-by list is searched only in RoleKilledByLogs.
                for (int i = 0; i < deleteListData.roleKilledByLogIds.Count; i++)
                {
                    int id = deleteListData.roleKilledByLogIds[i];
                    nornera.proto.RoleKilledByLog keyData = new nornera.proto.RoleKilledByLog () { id = id };
                    // RoleKilledByLogs must be sorted by RoleKilledByLogCompare.
                    int findIndex = RoleKilledByLogs.BinarySearch(keyData, roleKilledByLogCompare);
                    if (findIndex >= 0 && findIndex < RoleKilledByLogs.Count)
                    {
                        RoleKilledByLogs.RemoveAt(findIndex);
                        // One notice for each killed-by log removed.
                        DataNotification.Inst.SendDataDelete(DataType.ROLE_KILLED_BY_LOGS, id);
                    }
                }
                // Closes the killed-by log block.
                DataNotification.Inst.SendDataChange(DataType.ROLE_KILLED_BY_LOGS);
            }
            // Armor memories are separate from Armors. Deleting an armor earlier in this message
            // removes nothing here.
            if (null != ArmorMemorys && null != deleteListData.armorMemoryIds && deleteListData.armorMemoryIds.Count > 0)
            {
                ArmorMemoryCompare armorMemoryCompare = new ArmorMemoryCompare();
                // Each armor memory id is searched in ArmorMemorys as it stands after earlier
                // removals in this loop.
                for (int i = 0; i < deleteListData.armorMemoryIds.Count; i++)
                {
                    int id = deleteListData.armorMemoryIds[i];
                    nornera.proto.ArmorMemory keyData = new nornera.proto.ArmorMemory () { id = id };
                    // ArmorMemorys must stay in ArmorMemoryCompare order.
                    int findIndex = ArmorMemorys.BinarySearch(keyData, armorMemoryCompare);
                    if (findIndex >= 0 && findIndex < ArmorMemorys.Count)
                    {
                        ArmorMemorys.RemoveAt(findIndex);
                        // Announced after the element has left ArmorMemorys.
                        DataNotification.Inst.SendDataDelete(DataType.ARMOR_MEMORYS, id);
                    }
                }
                // Sent once after the armor memory loop.
                DataNotification.Inst.SendDataChange(DataType.ARMOR_MEMORYS);
            }
            // Troops are handled after most other types. Listeners reacting to earlier notices in
            // this message still see the troops that are about to go.
            if (null != Troopss && null != deleteListData.troopsIds && deleteListData.troopsIds.Count > 0)
            {
                // Troops and target troops use different comparers and different lists. A troops
                // id never reaches TargetTroopss.
                TroopsCompare troopsCompare = new TroopsCompare();
                // Worked trace: held troops ids 2, 5, 11 and incoming 5, 11. Id 5 is removed at
                // index 1, leaving 2, 11. Then 11 is removed at index 1, leaving 2.
                for (int i = 0; i < deleteListData.troopsIds.Count; i++)
                {
                    int id = deleteListData.troopsIds[i];
                    nornera.proto.Troops keyData = new nornera.proto.Troops () { id = id };
                    // Troopss must be sorted by TroopsCompare for this lookup.
                    int findIndex = Troopss.BinarySearch(keyData, troopsCompare);
                    if (findIndex >= 0 && findIndex < Troopss.Count)
                    {
                        Troopss.RemoveAt(findIndex);
                        // The troops id is announced after removal, in listed order.
                        DataNotification.Inst.SendDataDelete(DataType.TROOPSS, id);
                    }
                }
                // Sent after all troops ids have been tried.
                DataNotification.Inst.SendDataChange(DataType.TROOPSS);
            }
            // Task statistics are handled after troops and have their own guard.
            if (null != UserTaskStatisticss && null != deleteListData.userTaskStatisticsIds && deleteListData.userTaskStatisticsIds.Count > 0)
            {
                UserTaskStatisticsCompare userTaskStatisticsCompare = new UserTaskStatisticsCompare();
                // Each statistics id gets its own search.
                for (int i = 0; i < deleteListData.userTaskStatisticsIds.Count; i++)
                {
                    int id = deleteListData.userTaskStatisticsIds[i];
                    nornera.proto.UserTaskStatistics keyData = new nornera.proto.UserTaskStatistics () { id = id };
                    // UserTaskStatisticss must be sorted by UserTaskStatisticsCompare.
                    int findIndex = UserTaskStatisticss.BinarySearch(keyData, userTaskStatisticsCompare);
                    if (findIndex >= 0 && findIndex < UserTaskStatisticss.Count)
                    {
                        UserTaskStatisticss.RemoveAt(findIndex);
                        // One notice per statistics entry removed.
                        DataNotification.Inst.SendDataDelete(DataType.USER_TASK_STATISTICSS, id);
                    }
                }
                // Sent once after the statistics loop.
                DataNotification.Inst.SendDataChange(DataType.USER_TASK_STATISTICSS);
            }
            // Talents and TalentMemorys are separate collections with separate id lists.
            if (null != Talents && null != deleteListData.talentIds && deleteListData.talentIds.Count > 0)
            {
                TalentCompare talentCompare = new TalentCompare();
                // Each talent id is looked up only in Talents.
                for (int i = 0; i < deleteListData.talentIds.Count; i++)
                {
                    int id = deleteListData.talentIds[i];
                    nornera.proto.Talent keyData = new nornera.proto.Talent () { id = id };
                    // Talents must be sorted by TalentCompare.
                    int findIndex = Talents.BinarySearch(keyData, talentCompare);
                    if (findIndex >= 0 && findIndex < Talents.Count)
                    {
                        Talents.RemoveAt(findIndex);
                        // Announced after removal from Talents.
                        DataNotification.Inst.SendDataDelete(DataType.TALENTS, id);
                    }
                }
                // Sent after the talent loop, matched or not.
                DataNotification.Inst.SendDataChange(DataType.TALENTS);
            }
            // Talent memories come right after talents in the fixed order.
            if (null != TalentMemorys && null != deleteListData.talentMemoryIds && deleteListData.talentMemoryIds.Count > 0)
            {
                TalentMemoryCompare talentMemoryCompare = new TalentMemoryCompare();
                // Each talent memory id is searched against the list as already pruned by this
                // loop.
                for (int i = 0; i < deleteListData.talentMemoryIds.Count; i++)
                {
                    int id = deleteListData.talentMemoryIds[i];
                    nornera.proto.TalentMemory keyData = new nornera.proto.TalentMemory () { id = id };
                    // TalentMemorys must stay sorted by TalentMemoryCompare.
                    int findIndex = TalentMemorys.BinarySearch(keyData, talentMemoryCompare);
                    if (findIndex >= 0 && findIndex < TalentMemorys.Count)
                    {
                        TalentMemorys.RemoveAt(findIndex);
                        // One notice per talent memory removed.
                        DataNotification.Inst.SendDataDelete(DataType.TALENT_MEMORYS, id);
                    }
                }
                // Closes the talent memory block.
                DataNotification.Inst.SendDataChange(DataType.TALENT_MEMORYS);
            }
            // Time tasks are separate from Tasks, and each has its own id list and comparer.
            if (null != TimeTasks && null != deleteListData.timeTaskIds && deleteListData.timeTaskIds.Count > 0)
            {
                TimeTaskCompare timeTaskCompare = new TimeTaskCompare();
                // Worked trace: held time task ids 40, 41 and incoming 41, 99. Id 41 is removed at
                // index 1, and 99 returns ~1, which is -2, so it is skipped.
                for (int i = 0; i < deleteListData.timeTaskIds.Count; i++)
                {
                    int id = deleteListData.timeTaskIds[i];
                    nornera.proto.TimeTask keyData = new nornera.proto.TimeTask () { id = id };
                    // TimeTasks must be sorted by TimeTaskCompare for the id-only probe to match.
                    int findIndex = TimeTasks.BinarySearch(keyData, timeTaskCompare);
                    if (findIndex >= 0 && findIndex < TimeTasks.Count)
                    {
                        TimeTasks.RemoveAt(findIndex);
                        // Sent only for a time task actually removed.
                        DataNotification.Inst.SendDataDelete(DataType.TIME_TASKS, id);
                    }
                }
                // Sent once after the time task loop.
                DataNotification.Inst.SendDataChange(DataType.TIME_TASKS);
            }
            // Barbarian goods are separate from Goodss. A goods id earlier in this message never
            // removes anything here.
            if (null != BarbarianGoodss && null != deleteListData.barbarianGoodsIds && deleteListData.barbarianGoodsIds.Count > 0)
            {
                BarbarianGoodsCompare barbarianGoodsCompare = new BarbarianGoodsCompare();
                // Each barbarian goods id gets its own search.
                for (int i = 0; i < deleteListData.barbarianGoodsIds.Count; i++)
                {
                    int id = deleteListData.barbarianGoodsIds[i];
                    nornera.proto.BarbarianGoods keyData = new nornera.proto.BarbarianGoods () { id = id };
                    // BarbarianGoodss must be sorted by BarbarianGoodsCompare.
                    int findIndex = BarbarianGoodss.BinarySearch(keyData, barbarianGoodsCompare);
                    if (findIndex >= 0 && findIndex < BarbarianGoodss.Count)
                    {
                        BarbarianGoodss.RemoveAt(findIndex);
                        // Announced after removal, in listed order.
                        DataNotification.Inst.SendDataDelete(DataType.BARBARIAN_GOODSS, id);
                    }
                }
                // Closes the barbarian goods block.
                DataNotification.Inst.SendDataChange(DataType.BARBARIAN_GOODSS);
            }
            // Target troops are pruned after barbarian goods and well after Troopss.
            if (null != TargetTroopss && null != deleteListData.targetTroopsIds && deleteListData.targetTroopsIds.Count > 0)
            {
                TargetTroopsCompare targetTroopsCompare = new TargetTroopsCompare();
                // Each target troops id is searched only in TargetTroopss.
                for (int i = 0; i < deleteListData.targetTroopsIds.Count; i++)
                {
                    int id = deleteListData.targetTroopsIds[i];
                    nornera.proto.TargetTroops keyData = new nornera.proto.TargetTroops () { id = id };
                    // TargetTroopss must be sorted by TargetTroopsCompare.
                    int findIndex = TargetTroopss.BinarySearch(keyData, targetTroopsCompare);
                    if (findIndex >= 0 && findIndex < TargetTroopss.Count)
                    {
                        TargetTroopss.RemoveAt(findIndex);
                        // One notice for each target troops entry removed.
                        DataNotification.Inst.SendDataDelete(DataType.TARGET_TROOPSS, id);
                    }
                }
                // Sent after the target troops loop.
                DataNotification.Inst.SendDataChange(DataType.TARGET_TROOPSS);
            }
            // Tasks come after target troops. Task listeners see every earlier type in this
            // message already pruned.
            if (null != Tasks && null != deleteListData.taskIds && deleteListData.taskIds.Count > 0)
            {
                TaskCompare taskCompare = new TaskCompare();
                // Each task id is tried on its own, so a missing id does not stop the ones after
                // it.
                for (int i = 0; i < deleteListData.taskIds.Count; i++)
                {
                    int id = deleteListData.taskIds[i];
                    nornera.proto.Task keyData = new nornera.proto.Task () { id = id };
                    // Tasks must stay in TaskCompare order. Task ids the client does not hold are
                    // ignored.
                    int findIndex = Tasks.BinarySearch(keyData, taskCompare);
                    if (findIndex >= 0 && findIndex < Tasks.Count)
                    {
                        Tasks.RemoveAt(findIndex);
                        // The task id is announced after its removal.
                        DataNotification.Inst.SendDataDelete(DataType.TASKS, id);
                    }
                }
                // Sent once after all task ids.
                DataNotification.Inst.SendDataChange(DataType.TASKS);
            }
            // Blacklist entries are removed by their entry id, the one listed in userBlacklistIds.
            if (null != UserBlacklists && null != deleteListData.userBlacklistIds && deleteListData.userBlacklistIds.Count > 0)
            {
                UserBlacklistCompare userBlacklistCompare = new UserBlacklistCompare();
                // Each blacklist id is searched in the current, already pruned list.
                for (int i = 0; i < deleteListData.userBlacklistIds.Count; i++)
                {
                    int id = deleteListData.userBlacklistIds[i];
                    nornera.proto.UserBlacklist keyData = new nornera.proto.UserBlacklist () { id = id };
                    // UserBlacklists must be sorted by UserBlacklistCompare.
                    int findIndex = UserBlacklists.BinarySearch(keyData, userBlacklistCompare);
                    if (findIndex >= 0 && findIndex < UserBlacklists.Count)
                    {
                        UserBlacklists.RemoveAt(findIndex);
                        // One notice per blacklist entry removed.
                        DataNotification.Inst.SendDataDelete(DataType.USER_BLACKLISTS, id);
                    }
                }
                // Closes the blacklist block.
                DataNotification.Inst.SendDataChange(DataType.USER_BLACKLISTS);
            }
            // Bookmarks follow blacklists in the fixed order.
            if (null != Bookmarks && null != deleteListData.bookmarkIds && deleteListData.bookmarkIds.Count > 0)
            {
                BookmarkCompare bookmarkCompare = new BookmarkCompare();
                // Worked trace: held bookmark ids 9, 14, 15 and incoming 14. The search gives
                // index 1 and the list becomes 9, 15.
                for (int i = 0; i < deleteListData.bookmarkIds.Count; i++)
                {
                    int id = deleteListData.bookmarkIds[i];
                    nornera.proto.Bookmark keyData = new nornera.proto.Bookmark () { id = id };
                    // Bookmarks must be sorted by BookmarkCompare.
                    int findIndex = Bookmarks.BinarySearch(keyData, bookmarkCompare);
                    if (findIndex >= 0 && findIndex < Bookmarks.Count)
                    {
                        Bookmarks.RemoveAt(findIndex);
                        // Sent after the bookmark has left Bookmarks.
                        DataNotification.Inst.SendDataDelete(DataType.BOOKMARKS, id);
                    }
                }
                // Sent once after the bookmark loop.
                DataNotification.Inst.SendDataChange(DataType.BOOKMARKS);
            }
            // Officer applications have their own guard and list, separate from CityOfficers.
            if (null != UserOfficerApplys && null != deleteListData.userOfficerApplyIds && deleteListData.userOfficerApplyIds.Count > 0)
            {
                UserOfficerApplyCompare userOfficerApplyCompare = new UserOfficerApplyCompare();
                // Each application id gets its own search.
                for (int i = 0; i < deleteListData.userOfficerApplyIds.Count; i++)
                {
                    int id = deleteListData.userOfficerApplyIds[i];
                    nornera.proto.UserOfficerApply keyData = new nornera.proto.UserOfficerApply () { id = id };
                    // UserOfficerApplys must stay sorted by UserOfficerApplyCompare.
                    int findIndex = UserOfficerApplys.BinarySearch(keyData, userOfficerApplyCompare);
                    if (findIndex >= 0 && findIndex < UserOfficerApplys.Count)
                    {
                        UserOfficerApplys.RemoveAt(findIndex);
                        // One notice per application removed.
                        DataNotification.Inst.SendDataDelete(DataType.USER_OFFICER_APPLYS, id);
                    }
                }
                // Closes the officer application block.
                DataNotification.Inst.SendDataChange(DataType.USER_OFFICER_APPLYS);
            }
            // Point events follow officer applications in the fixed order.
            if (null != UserPointEvents && null != deleteListData.userPointEventIds && deleteListData.userPointEventIds.Count > 0)
            {
                UserPointEventCompare userPointEventCompare = new UserPointEventCompare();
                // Each point event id is looked up only in UserPointEvents.
                for (int i = 0; i < deleteListData.userPointEventIds.Count; i++)
                {
                    int id = deleteListData.userPointEventIds[i];
                    nornera.proto.UserPointEvent keyData = new nornera.proto.UserPointEvent () { id = id };
                    // UserPointEvents must be sorted by UserPointEventCompare.
                    int findIndex = UserPointEvents.BinarySearch(keyData, userPointEventCompare);
                    if (findIndex >= 0 && findIndex < UserPointEvents.Count)
                    {
                        UserPointEvents.RemoveAt(findIndex);
                        // Announced after removal.
                        DataNotification.Inst.SendDataDelete(DataType.USER_POINT_EVENTS, id);
                    }
                }
                // Sent once after the point event loop.
                DataNotification.Inst.SendDataChange(DataType.USER_POINT_EVENTS);
            }
            // Battalion savers have their own guard and comparer.
            if (null != BattalionSavers && null != deleteListData.battalionSaverIds && deleteListData.battalionSaverIds.Count > 0)
            {
                BattalionSaverCompare battalionSaverCompare = new BattalionSaverCompare();
                // Each saver id is tried in listed order.
                for (int i = 0; i < deleteListData.battalionSaverIds.Count; i++)
                {
                    int id = deleteListData.battalionSaverIds[i];
                    nornera.proto.BattalionSaver keyData = new nornera.proto.BattalionSaver () { id = id };
                    // BattalionSavers must be sorted by BattalionSaverCompare.
                    int findIndex = BattalionSavers.BinarySearch(keyData, battalionSaverCompare);
                    if (findIndex >= 0 && findIndex < BattalionSavers.Count)
                    {
                        BattalionSavers.RemoveAt(findIndex);
                        // One notice per saver removed.
                        DataNotification.Inst.SendDataDelete(DataType.BATTALION_SAVERS, id);
                    }
                }
                // Closes the battalion saver block.
                DataNotification.Inst.SendDataChange(DataType.BATTALION_SAVERS);
            }
            // Vassal titles follow battalion savers in the fixed order.
            if (null != UserVassalTitles && null != deleteListData.userVassalTitleIds && deleteListData.userVassalTitleIds.Count > 0)
            {
                UserVassalTitleCompare userVassalTitleCompare = new UserVassalTitleCompare();
                // Each title id is searched against the list as already pruned in this loop.
                for (int i = 0; i < deleteListData.userVassalTitleIds.Count; i++)
                {
                    int id = deleteListData.userVassalTitleIds[i];
                    nornera.proto.UserVassalTitle keyData = new nornera.proto.UserVassalTitle () { id = id };
                    // UserVassalTitles must be sorted by UserVassalTitleCompare.
                    int findIndex = UserVassalTitles.BinarySearch(keyData, userVassalTitleCompare);
                    if (findIndex >= 0 && findIndex < UserVassalTitles.Count)
                    {
                        UserVassalTitles.RemoveAt(findIndex);
                        // Announced after the title has left UserVassalTitles.
                        DataNotification.Inst.SendDataDelete(DataType.USER_VASSAL_TITLES, id);
                    }
                }
                // Sent once after the title loop.
                DataNotification.Inst.SendDataChange(DataType.USER_VASSAL_TITLES);
            }
            // Union gifts have their own guard and id list.
            if (null != UserUnionGifts && null != deleteListData.userUnionGiftIds && deleteListData.userUnionGiftIds.Count > 0)
            {
                UserUnionGiftCompare userUnionGiftCompare = new UserUnionGiftCompare();
                // Worked trace: held gift ids 1, 2 and incoming 2, 2. The first 2 is removed, and
                // the second search on the list 1 returns ~1, which is -2, so it is skipped.
                for (int i = 0; i < deleteListData.userUnionGiftIds.Count; i++)
                {
                    int id = deleteListData.userUnionGiftIds[i];
                    nornera.proto.UserUnionGift keyData = new nornera.proto.UserUnionGift () { id = id };
                    // UserUnionGifts must be sorted by UserUnionGiftCompare.
                    int findIndex = UserUnionGifts.BinarySearch(keyData, userUnionGiftCompare);
                    if (findIndex >= 0 && findIndex < UserUnionGifts.Count)
                    {
                        UserUnionGifts.RemoveAt(findIndex);
                        // One notice per gift actually removed.
                        DataNotification.Inst.SendDataDelete(DataType.USER_UNION_GIFTS, id);
                    }
                }
                // Sent once after the gift loop.
                DataNotification.Inst.SendDataChange(DataType.USER_UNION_GIFTS);
            }
            // Entries are removed from NotificationDisableds by id in the same way as every other
            // type.
            if (null != NotificationDisableds && null != deleteListData.notificationDisabledIds && deleteListData.notificationDisabledIds.Count > 0)
            {
                NotificationDisabledCompare notificationDisabledCompare = new NotificationDisabledCompare();
                // Each id is searched in NotificationDisableds in the order listed.
                for (int i = 0; i < deleteListData.notificationDisabledIds.Count; i++)
                {
                    int id = deleteListData.notificationDisabledIds[i];
                    nornera.proto.NotificationDisabled keyData = new nornera.proto.NotificationDisabled () { id = id };
                    // NotificationDisableds must stay in NotificationDisabledCompare order.
                    int findIndex = NotificationDisableds.BinarySearch(keyData, notificationDisabledCompare);
                    if (findIndex >= 0 && findIndex < NotificationDisableds.Count)
                    {
                        NotificationDisableds.RemoveAt(findIndex);
                        // Announced after removal.
                        DataNotification.Inst.SendDataDelete(DataType.NOTIFICATION_DISABLEDS, id);
                    }
                }
                // Closes this block before event award logs.
                DataNotification.Inst.SendDataChange(DataType.NOTIFICATION_DISABLEDS);
            }
            // Event award logs come second to last. Their listeners see every earlier type already
            // pruned.
            if (null != EventAwardLogs && null != deleteListData.eventAwardLogIds && deleteListData.eventAwardLogIds.Count > 0)
            {
                EventAwardLogCompare eventAwardLogCompare = new EventAwardLogCompare();
                // Each award log id gets its own search.
                for (int i = 0; i < deleteListData.eventAwardLogIds.Count; i++)
                {
                    int id = deleteListData.eventAwardLogIds[i];
                    nornera.proto.EventAwardLog keyData = new nornera.proto.EventAwardLog () { id = id };
                    // EventAwardLogs must be sorted by EventAwardLogCompare.
                    int findIndex = EventAwardLogs.BinarySearch(keyData, eventAwardLogCompare);
                    if (findIndex >= 0 && findIndex < EventAwardLogs.Count)
                    {
                        EventAwardLogs.RemoveAt(findIndex);
                        // One notice per award log removed.
                        DataNotification.Inst.SendDataDelete(DataType.EVENT_AWARD_LOGS, id);
                    }
                }
                // Sent once after the award log loop.
                DataNotification.Inst.SendDataChange(DataType.EVENT_AWARD_LOGS);
            }
            // Guides are the last type handled, so their notices arrive after those of every other
            // type in the same message.
            if (null != Guides && null != deleteListData.guideIds && deleteListData.guideIds.Count > 0)
            {
                // The last comparer built in this method, used only for the guide searches below.
                GuideCompare guideCompare = new GuideCompare();
                // Guide ids are tried in listed order, each against the list as pruned by earlier
                // passes.
                for (int i = 0; i < deleteListData.guideIds.Count; i++)
                {
                    int id = deleteListData.guideIds[i];
                    // A new probe is made for each guide id and is set only through id.
                    nornera.proto.Guide keyData = new nornera.proto.Guide () { id = id };
                    // Guides must be sorted by GuideCompare for this lookup.
                    int findIndex = Guides.BinarySearch(keyData, guideCompare);
                    if (findIndex >= 0 && findIndex < Guides.Count)
                    {
                        Guides.RemoveAt(findIndex);
                        // Each guide delete notice is sent after its removal and before the next
                        // guide id is searched.
                        DataNotification.Inst.SendDataDelete(DataType.GUIDES, id);
                    }
                }
                // This is the final change notice of the message. By the time it is sent, all
                // earlier collections have already been updated.
                DataNotification.Inst.SendDataChange(DataType.GUIDES);
            }
        }
	}
}
