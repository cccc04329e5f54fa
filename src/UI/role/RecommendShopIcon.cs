/*
 * Holds a purchase id and a remaining-time value given at construction; it has no other behaviour.
 */
using UnityEngine;
using nornera.proto;
using Data = data.Data;

namespace UI.role
{
    public class RecommendShopIcon
    {
        public string purchaseId;
        public int lefttime;
        public RecommendShopIcon(string pid, int leftTime)
        {
            this.purchaseId = pid;
            this.lefttime = leftTime;
        }
    }
}
