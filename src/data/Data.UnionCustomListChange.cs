/*
 * Merges partial updates from a union list payload and a custom list payload into sorted lists
 * held on Data, then raises one change notification for each list that got items. Every list uses
 * the same upsert pattern: a binary search with a type-specific comparer finds either an equal
 * entry, which is replaced, or the insertion point that keeps the list in order. Entries absent
 * from the payload stay in place, since nothing is removed here. A list is touched only when both
 * the cached list and the incoming list exist and the incoming list is non-empty.
 */
using nornera.proto;
using System.Linq;
namespace data
{
public partial class Data {
	/// <summary>
	/// The nine blocks below are independent. A null or empty section in the payload, or a null
	/// cached list, leaves that list unchanged and sends no notification for it, while the other
	/// sections still merge.
	/// </summary>
	public void DataChange(UnionListData unionListData) {
		if (UnionPrivileges != null && unionListData.unionPrivileges != null && unionListData.unionPrivileges.Count > 0)
		{
			// BinarySearch gives meaningful results only if UnionPrivileges is already sorted by
			// this same comparer. Each insert below lands at the sorted position, so a merge
			// leaves the list ready for the next one.
			var cmp = new UnionPrivilegeCompare();
			// If the payload holds two items that compare equal, the first is inserted and the
			// second then finds it and replaces it, so the later one wins.
			for (int i = 0, len = unionListData.unionPrivileges.Count; i < len; i ++) {
				var data = unionListData.unionPrivileges[i];
				// A match returns its index. A miss returns the bitwise complement of the
				// insertion point. For example, with entries ordered 2, 5, 9, an item ordered as 5
				// returns 1, and one ordered as 7 returns -3.
				int index = UnionPrivileges.BinarySearch(data, cmp);
				if (index >= 0 && index < UnionPrivileges.Count) {
					UnionPrivileges[index] = data;
				} else {
					// The complement turns a miss back into its insertion point: ~(-3) is 2, so
					// the item ordered as 7 goes between 5 and 9. An item ordering past every
					// entry gets Count and is appended.
					UnionPrivileges.Insert(~index, data);
				}
			}
			// Sent once after the whole loop rather than per item, so listeners see a single
			// change for the batch.
			DataNotification.Inst.SendDataChange(DataType.UNION_PRIVILEGES);
		}
		if (RallyTasks != null && unionListData.rallyTasks != null && unionListData.rallyTasks.Count > 0)
		{
			var cmp = new RallyTaskCompare();
			for (int i = 0, len = unionListData.rallyTasks.Count; i < len; i ++) {
				var data = unionListData.rallyTasks[i];
				// Same upsert as above, keyed by RallyTaskCompare. RallyTasks must already be
				// sorted by that comparer.
				int index = RallyTasks.BinarySearch(data, cmp);
				if (index >= 0 && index < RallyTasks.Count) {
					RallyTasks[index] = data;
				} else {
					RallyTasks.Insert(~index, data);
				}
			}
			// Each list raises its own DataType, so a listener for one list is not triggered by
			// updates to another.
			DataNotification.Inst.SendDataChange(DataType.RALLY_TASKS);
		}
		if (UnionApplys != null && unionListData.unionApplys != null && unionListData.unionApplys.Count > 0)
		{
			var cmp = new UnionApplyCompare();
			for (int i = 0, len = unionListData.unionApplys.Count; i < len; i ++) {
				var data = unionListData.unionApplys[i];
				int index = UnionApplys.BinarySearch(data, cmp);
				if (index >= 0 && index < UnionApplys.Count) {
					UnionApplys[index] = data;
				} else {
					UnionApplys.Insert(~index, data);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.UNION_APPLYS);
		}
		if (UnionTechnologys != null && unionListData.unionTechnologys != null && unionListData.unionTechnologys.Count > 0)
		{
			var cmp = new UnionTechnologyCompare();
			for (int i = 0, len = unionListData.unionTechnologys.Count; i < len; i ++) {
				var data = unionListData.unionTechnologys[i];
				int index = UnionTechnologys.BinarySearch(data, cmp);
				if (index >= 0 && index < UnionTechnologys.Count) {
					UnionTechnologys[index] = data;
				} else {
					UnionTechnologys.Insert(~index, data);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.UNION_TECHNOLOGYS);
		}
		if (UnionHelps != null && unionListData.unionHelps != null && unionListData.unionHelps.Count > 0)
		{
			var cmp = new UnionHelpCompare();
			for (int i = 0, len = unionListData.unionHelps.Count; i < len; i ++) {
				var data = unionListData.unionHelps[i];
				int index = UnionHelps.BinarySearch(data, cmp);
				if (index >= 0 && index < UnionHelps.Count) {
					UnionHelps[index] = data;
				} else {
					UnionHelps.Insert(~index, data);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.UNION_HELPS);
		}
		if (ResourceNeeds != null && unionListData.resourceNeeds != null && unionListData.resourceNeeds.Count > 0)
		{
			var cmp = new ResourceNeedCompare();
			for (int i = 0, len = unionListData.resourceNeeds.Count; i < len; i ++) {
				var data = unionListData.resourceNeeds[i];
				int index = ResourceNeeds.BinarySearch(data, cmp);
				if (index >= 0 && index < ResourceNeeds.Count) {
					ResourceNeeds[index] = data;
				} else {
					ResourceNeeds.Insert(~index, data);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.RESOURCE_NEEDS);
		}
		if (ReinforceTasks != null && unionListData.reinforceTasks != null && unionListData.reinforceTasks.Count > 0)
		{
			var cmp = new ReinforceTaskCompare();
			for (int i = 0, len = unionListData.reinforceTasks.Count; i < len; i ++) {
				var data = unionListData.reinforceTasks[i];
				int index = ReinforceTasks.BinarySearch(data, cmp);
				if (index >= 0 && index < ReinforceTasks.Count) {
					ReinforceTasks[index] = data;
				} else {
					ReinforceTasks.Insert(~index, data);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.REINFORCE_TASKS);
		}
		if (Vortexs != null && unionListData.vortexs != null && unionListData.vortexs.Count > 0)
		{
			var cmp = new VortexCompare();
			for (int i = 0, len = unionListData.vortexs.Count; i < len; i ++) {
				var data = unionListData.vortexs[i];
				int index = Vortexs.BinarySearch(data, cmp);
				if (index >= 0 && index < Vortexs.Count) {
					Vortexs[index] = data;
				} else {
					Vortexs.Insert(~index, data);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.VORTEXS);
		}
        // Territories follow the same pattern. An equal entry is overwritten with the incoming
        // object rather than having its fields merged.
        if (UnionTerritorys != null && unionListData.unionTerritorys != null && unionListData.unionTerritorys.Count > 0)
        {
            var cmp = new UnionTerritoryCompare();
            for (int i = 0, len = unionListData.unionTerritorys.Count; i < len; i++)
            {
                var data = unionListData.unionTerritorys[i];
                int index = UnionTerritorys.BinarySearch(data, cmp);
                if (index >= 0 && index < UnionTerritorys.Count)
                {
                    UnionTerritorys[index] = data;
                }
                else
                {
                    UnionTerritorys.Insert(~index, data);
                }
            }
            // Raised only when the territory section had items, after all of them are merged.
            DataNotification.Inst.SendDataChange(DataType.UNION_TERRITORYS);
        }
    }
	//UnionListData end..

	public void DataChange(CustomListData customListData) {
		// The custom payload's three lists use the same upsert pattern, each with its own comparer
		// and notification.
		if (CommonEvents != null && customListData.commonEvents != null && customListData.commonEvents.Count > 0)
		{
			var cmp = new CommonEventCompare();
			for (int i = 0, len = customListData.commonEvents.Count; i < len; i ++) {
				var data = customListData.commonEvents[i];
				// CommonEvents must be kept in CommonEventCompare order for this search and the
				// insert below to stay correct.
				int index = CommonEvents.BinarySearch(data, cmp);
				if (index >= 0 && index < CommonEvents.Count) {
					CommonEvents[index] = data;
				} else {
					CommonEvents.Insert(~index, data);
				}
			}
			DataNotification.Inst.SendDataChange(DataType.COMMON_EVENTS);
		}
		if (KingdomBuffs != null && customListData.kingdomBuffs != null && customListData.kingdomBuffs.Count > 0)
		{
			var cmp = new KingdomBuffCompare();
			for (int i = 0, len = customListData.kingdomBuffs.Count; i < len; i ++) {
				var data = customListData.kingdomBuffs[i];
				int index = KingdomBuffs.BinarySearch(data, cmp);
				if (index >= 0 && index < KingdomBuffs.Count) {
					KingdomBuffs[index] = data;
				} else {
					KingdomBuffs.Insert(~index, data);
				}
			}
			// Fired after every buff in the payload has been merged into KingdomBuffs.
			DataNotification.Inst.SendDataChange(DataType.KINGDOM_BUFFS);
		}
		if (Marquees != null && customListData.marquees != null && customListData.marquees.Count > 0)
		{
			var cmp = new MarqueeCompare();
			for (int i = 0, len = customListData.marquees.Count; i < len; i ++) {
				var data = customListData.marquees[i];
				int index = Marquees.BinarySearch(data, cmp);
				if (index >= 0 && index < Marquees.Count) {
					Marquees[index] = data;
				} else {
					Marquees.Insert(~index, data);
				}
			}
			// Sent last, after the other custom lists have been merged and notified.
			DataNotification.Inst.SendDataChange(DataType.MARQUEES);
		}
	}
	//CustomListData end..
}
}
