/*
 * Orders MarchingTroops by ascending id; equal ids compare as 0, and a null argument throws when
 * its id is read.
 */
using System;
using System.Collections.Generic;
using nornera.proto;
using UnityEngine;
using data;

namespace data
{
class MarchingTroopsCompare : IComparer<MarchingTroops> 
{
    public int Compare(MarchingTroops entity1, MarchingTroops entity2) 
    {
        return entity1.id.CompareTo(entity2.id);
    }
}
}
