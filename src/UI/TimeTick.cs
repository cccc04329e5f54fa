/*
 * Holds the condition that auto-advances a guide step: the type picks the check, tickKey names the
 * building or soldier id, and tickValue the level or count to reach.
 */
using UnityEngine;

namespace UI
{
    public class TimeTick
    {

        public enum TickType
        {
            BuildingComplete,
            Research,
            Training,
            BuildingToFree
        }

        public string tickKey;
        public int tickValue;
        public TickType tickType;
        public string nextStepId;

        public TimeTick(TickType tickType, string skipKey, int skipValue, string nextStepId = null)
        {
            tickKey = skipKey;
            tickValue = skipValue;
            this.tickType = tickType;
            this.nextStepId = nextStepId;
        }
    }
}
