/*
 * Carries one notice's id, text, round count, interval and end time, all set by the constructor,
 * plus a lastScrollTime field left for callers to update.
 */
using UnityEngine;
using nornera.proto;
using Data = data.Data;

namespace UI.role
{
    public class GameNotice
    {
        public int round;
        public int interval;
        public int lastScrollTime;
        public int endtime;
        public string text;
        public int id;
        public GameNotice(int id,string t, int round, int interval, int endtime)
        {
            this.id = id;
            this.round = round;
            this.text = t;
            this.interval = interval;
            this.endtime = endtime;
        }
    }
}
