/*
 * Sorts reward strings by the order number UICommon assigns to each, smallest first. Ties fall
 * back to comparing the strings themselves, so only equal strings return 0.
 */
using System.Collections.Generic;
using nornera;
using nornera.proto;
using config;

namespace UI
{
    public class CustomRewardCompare : IComparer<string>
    {
        public CustomRewardCompare()
        {
        }

        public int Compare(string entity1, string entity2)
        {
            int result = UICommon.Inst.GetRewardOrderNum(entity1).CompareTo(UICommon.Inst.GetRewardOrderNum(entity2));
            if (result == 0)
            {
                result = string.Compare(entity1, entity2);
            }
            return result;
        }
    }
}
