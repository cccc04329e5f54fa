/*
 * Provides a lazily created singleton that filters the shared resource-need list by expiry and
 * computes the embassy's transport limit grossed up for tax. A need is valid while its needTime
 * plus the configured expiry is later than the current UTC time.
 */
using nornera.proto;
using System.Collections.Generic;
using config;
using UnityEngine;
using data;
using buff;

public class EmbassyCommon
{
	private static EmbassyCommon _inst;

	public EmbassyCommon ()
	{
	}

	public static EmbassyCommon Inst {
		get {
			if (_inst == null) {
				_inst = new EmbassyCommon ();
			}
			return _inst;
		}
	}

	public List<ResourceNeed> GetValidResourceNeeds ()
	{
		var result = new List<ResourceNeed> ();
		foreach (var resourceNeed in Data.Inst.ResourceNeeds) {
			var expiredTime = resourceNeed.needTime + Config.Inst.Constants.ResourceNeedExpiredTime;
			if (expiredTime > GameUtils.NowUTC ()) {
				result.Add (resourceNeed);
			}
		}
		return result;
	}

	public bool ResourceNeedBelongMe (ResourceNeed resourceNeed)
	{
		return resourceNeed.needUid == Data.Inst.User.uid;
	}

	public ResourceNeed ValidResourceNeddByUid (int targetUid)
	{
		foreach (var resourceNeed in Data.Inst.ResourceNeeds) {
			var expiredTime = resourceNeed.needTime + Config.Inst.Constants.ResourceNeedExpiredTime;
			if (resourceNeed.needUid == targetUid && expiredTime > GameUtils.NowUTC ()) {
				return resourceNeed;
			}
		}
		return null;
	}

	public int TransportLimitBeforeTax ()
	{
		var maxLevel = BuildingCommon.Inst.GetBuildingMaxLevel (Config.Inst.BuildingIds.EmbassyId);
		// The upgrade list is indexed from zero by level, so level 1 reads entry 0; the embassy's
		// max level must be at least 1.
		var upgradeInfo = Config.Inst.EmbassyUpgradeList [maxLevel - 1];
		var transportLimit = MilitaryBuff.Inst.TransportCapacity (upgradeInfo.TransportLimit);
		float taxPercentage = upgradeInfo.TransportTax;
		// Divides the buffed limit by the share left after tax and rounds up: a limit of 900 with
		// a 10 percent tax gives 900 / 0.9 = 1000.
		return Mathf.CeilToInt (transportLimit / ((100f - taxPercentage) * 0.01f));
	}
}
