/*
 * Sorts hero ids by values that HeroCommon looks up for each id. The criteria run in sequence, and
 * each is consulted only when all earlier ones tie: the fragment-reached flag, existence, the
 * quality grade, star, level and fragment count. Every one of these puts the greater value first.
 * The ids themselves are the final step, in ascending order, so the result is 0 only for equal
 * ids.
 */
using System.Collections.Generic;
using nornera;
using nornera.proto;
using config;

namespace UI
{
    public class CustomHidCompare : IComparer<string>
    {
        public CustomHidCompare()
        {
        }

        public int Compare(string entity1, string entity2)
        {
            // Negated like every step except the last, so the id whose value compares greater
            // sorts ahead.
            int result = -HeroCommon.Inst.HeroFragemntIsReach(entity1).CompareTo(HeroCommon.Inst.HeroFragemntIsReach(entity2));
            if(result == 0){
                result = -HeroCommon.Inst.HeroIsExist(entity1).CompareTo(HeroCommon.Inst.HeroIsExist(entity2));
                if(result == 0){
                    // HeroQuality gives each id's quality, and UICommon maps it to a grade before
                    // the two are compared.
                    result = -UICommon.Inst.GetQualityGrade(HeroCommon.Inst.HeroQuality(entity1)).CompareTo(UICommon.Inst.GetQualityGrade(HeroCommon.Inst.HeroQuality(entity2)));
                    if (result == 0)
                    {
                        result = -HeroCommon.Inst.HeroStar(entity1).CompareTo(HeroCommon.Inst.HeroStar(entity2));
                        if (result == 0)
                        {
                            result = -HeroCommon.Inst.HeroLevel(entity1).CompareTo(HeroCommon.Inst.HeroLevel(entity2));
                            if (result == 0)
                            {
                                result = -HeroCommon.Inst.HeroFragmentNumber(entity1).CompareTo(HeroCommon.Inst.HeroFragmentNumber(entity2));
                                if (result == 0)
                                {
                                    // This last step uses the culture-sensitive string.Compare,
                                    // ascending.
                                    result = string.Compare(entity1, entity2);
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }
    }
}
