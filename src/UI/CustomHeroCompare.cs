/*
 * Sorts hero records so the strongest come first. Heroes are ordered by quality, then star, then
 * level, then the fragment count from HeroCommon, each step used only on a tie, and finally by
 * hid.
 */
using System.Collections.Generic;
using nornera;
using nornera.proto;
using config;

namespace UI
{
	public class CustomHeroCompare : IComparer<nornera.proto.Hero>
	{
		public CustomHeroCompare()
		{
		}

		public int Compare(nornera.proto.Hero entity1, nornera.proto.Hero entity2)
		{
			int result = -entity1.quality.CompareTo(entity2.quality);
			if (result == 0)
			{
				result = -entity1.star.CompareTo(entity2.star);
				if (result == 0)
				{
					result = -entity1.level.CompareTo(entity2.level);
					if (result == 0)
					{
                        result = -HeroCommon.Inst.HeroFragmentNumber(entity1.hid).CompareTo(HeroCommon.Inst.HeroFragmentNumber(entity2.hid));
                        if (result == 0)
                        {
                            // Ascending hid is the last tiebreak, so only heroes with equal hids
                            // compare as 0.
                            result = string.Compare(entity1.hid, entity2.hid);
                        }
					}
				}
			}
			return result;
		}
	}

}
