/*
 * Holds one event's reward record: the event and award ids, a list of thing id and count pairs
 * that AddThingInfo appends to, and a flag for whether it was received.
 */
using FairyGUI;
using data;
using config;
using manager;
using nornera;
using nornera.proto;
using System;
using System.Collections.Generic;

namespace UI.activity
{
    public class EventAwardData
    {
        public string eid;
        public string awardId;
        public List<ThingInfo> awardList;
        public Boolean recieveAward;

        public EventAwardData()
        {
            eid = null;
            awardId = null;
            awardList = new List<ThingInfo>();
            recieveAward = false;
        }

        public void AddThingInfo(string thingId, int thingNumber)
        {
            awardList.Add(new ThingInfo{ tid = thingId, number = thingNumber});
        }
    }
}
