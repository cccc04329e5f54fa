/*
 * Adds to the partial Data class getters for union-related lists, a CommonSwitch and marquees.
 * Each getter hands back a new empty object when its backing field is null, so callers never get
 * null from it. Three on-demand groups (user, union and custom) each pair a data object and a list
 * object with a request flag. Each group's Reset method replaces the two objects with fresh ones
 * and clears the flag.
 */
using System.Collections.Generic;
using nornera.proto;

namespace data
{
    public partial class Data
    {
        
        /// <summary>
        /// When _unionPrivileges is null, each read builds a new empty list, so items added to that
        /// result are not kept and two reads return different objects. Every list property below
        /// follows this same pattern.
        /// </summary>
        public List<UnionPrivilege> UnionPrivileges 
        {
            get 
            {
                if (_unionPrivileges == null)
                {
                    return new List<UnionPrivilege>();
                }
                return _unionPrivileges;
            }
            // With a private setter, only code inside Data can replace the list; outside callers
            // can only change the list they read.
            private set
            {
                _unionPrivileges = value; 
            }
        } 
        public List<RallyTask> RallyTasks 
        {
            get 
            {
                if (_rallyTasks == null)
                {
                    return new List<RallyTask>();
                }
                return _rallyTasks;
            }
            private set
            {
                _rallyTasks = value; 
            }
        } 
        public List<UnionApply> UnionApplys 
        {
            get 
            {
                if (_unionApplys == null)
                {
                    return new List<UnionApply>();
                }
                return _unionApplys;
            }
            private set
            {
                _unionApplys = value; 
            }
        } 
        public List<UnionTechnology> UnionTechnologys 
        {
            get 
            {
                if (_unionTechnologys == null)
                {
                    return new List<UnionTechnology>();
                }
                return _unionTechnologys;
            }
            private set
            {
                _unionTechnologys = value; 
            }
        } 
        public List<UnionHelp> UnionHelps 
        {
            get 
            {
                if (_unionHelps == null)
                {
                    return new List<UnionHelp>();
                }
                return _unionHelps;
            }
            private set
            {
                _unionHelps = value; 
            }
        } 
        public List<ResourceNeed> ResourceNeeds 
        {
            get 
            {
                if (_resourceNeeds == null)
                {
                    return new List<ResourceNeed>();
                }
                return _resourceNeeds;
            }
            private set
            {
                _resourceNeeds = value; 
            }
        } 
        public List<ReinforceTask> ReinforceTasks 
        {
            get 
            {
                if (_reinforceTasks == null)
                {
                    return new List<ReinforceTask>();
                }
                return _reinforceTasks;
            }
            private set
            {
                _reinforceTasks = value; 
            }
        } 
        /// <summary>
        /// Vortexs keeps the same fallback; a caller that sorts or fills the returned list while
        /// _vortexs is null works on a throwaway copy.
        /// </summary>
        public List<Vortex> Vortexs 
        {
            get 
            {
                if (_vortexs == null)
                {
                    return new List<Vortex>();
                }
                return _vortexs;
            }
            private set
            {
                _vortexs = value; 
            }
        } 
        public List<UnionTerritory> UnionTerritorys 
        {
            get 
            {
                if (_unionTerritorys == null)
                {
                    return new List<UnionTerritory>();
                }
                return _unionTerritorys;
            }
            private set
            {
                _unionTerritorys = value; 
            }
        } 
        /// <summary>
        /// CommonSwitch gets the same fallback as the lists: each read makes a new default
        /// CommonSwitch while _commonSwitch is null, so changes made to that object are dropped.
        /// </summary>
        public CommonSwitch CommonSwitch 
        {
            get 
            {
                if (_commonSwitch == null)
                {
                    return new CommonSwitch();
                }
                return _commonSwitch;
            }
            private set
            {
                _commonSwitch = value; 
            }
        } 
        public List<CommonEvent> CommonEvents 
        {
            get 
            {
                if (_commonEvents == null)
                {
                    return new List<CommonEvent>();
                }
                return _commonEvents;
            }
            private set
            {
                _commonEvents = value; 
            }
        } 
        public List<KingdomBuff> KingdomBuffs 
        {
            get 
            {
                if (_kingdomBuffs == null)
                {
                    return new List<KingdomBuff>();
                }
                return _kingdomBuffs;
            }
            private set
            {
                _kingdomBuffs = value; 
            }
        } 
        public List<Marquee> Marquees 
        {
            get 
            {
                if (_marquees == null)
                {
                    return new List<Marquee>();
                }
                return _marquees;
            }
            private set
            {
                _marquees = value; 
            }
        } 
        /// <summary>
        /// These auto-properties have no null fallback, so they read null until assigned, for
        /// example by ResetOnDemand.
        /// </summary>
        public OnDemandUserData OnDemandUserData { get; private set; }
        public OnDemandUserListData OnDemandUserListData { get; private set; }
        public bool OnDemandRequest { get; private set; }

        public void ResetOnDemand()
        {
            // The flag is cleared together with replacing both data objects, so after a reset
            // nothing from the earlier objects is reachable through these properties.
            OnDemandRequest = false;
            OnDemandUserData = new OnDemandUserData();
            OnDemandUserListData = new OnDemandUserListData();
        }
		public OnDemandUnionData OnDemandUnionData { get; private set; }
        public OnDemandUnionListData OnDemandUnionListData { get; private set; }
        public bool OnDemandUnionRequest { get; private set; }

        /// <summary>
        /// This works the same way as ResetOnDemand for the union group. The three groups are
        /// independent, so resetting one leaves the other two untouched.
        /// </summary>
        public void ResetOnDemandUnion()
        {
            OnDemandUnionRequest = false;
            OnDemandUnionData = new OnDemandUnionData();
            OnDemandUnionListData = new OnDemandUnionListData();
        }
		public OnDemandCustomData OnDemandCustomData { get; private set; }
        public OnDemandCustomListData OnDemandCustomListData { get; private set; }
        public bool OnDemandCustomRequest { get; private set; }

        /// <summary>
        /// This is the custom-group counterpart. The flag is cleared first and both objects are
        /// then replaced, exactly as in the other two Reset methods.
        /// </summary>
        public void ResetOnDemandCustom()
        {
            OnDemandCustomRequest = false;
            OnDemandCustomData = new OnDemandCustomData();
            OnDemandCustomListData = new OnDemandCustomListData();
        }
    }
}
