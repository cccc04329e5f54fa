/*
 * Keeps three registries of callbacks keyed by DataType: plain change observers, before-change
 * observers that also get a Params, and delete observers that also get an int id. Callers register
 * one action under several types at once with an Add method and unregister it from every type with
 * the matching Remove method. A Send method fires only the callbacks of the single type it is
 * given. All registrations live in the one shared instance reached through Inst.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace data
{
    public class DataNotification
    {
        private static DataNotification _instance;
        /// <summary>
        /// Each map goes from a DataType to its callbacks in registration order. A key exists only
        /// while its list is non-empty, because the Add methods add right after creating a list and
        /// the Remove methods drop lists that become empty.
        /// </summary>
        private readonly Dictionary<DataType, List<Action<DataType>>> notifyMap;
        private readonly Dictionary<DataType, List<Action<DataType, Params>>> beforeChangeMap;
        private readonly Dictionary<DataType, List<Action<DataType, int>>> deleteNotMap;

        DataNotification()
        {
            notifyMap = new Dictionary<DataType, List<Action<DataType>>>();
            beforeChangeMap = new Dictionary<DataType, List<Action<DataType, Params>>>();
            deleteNotMap = new Dictionary<DataType, List<Action<DataType, int>>>();
        }

        /// <summary>
        /// The instance is created on the first read of Inst. The constructor has no access
        /// modifier and so is private, which makes Inst the only way to get an instance.
        /// </summary>
        public static DataNotification Inst
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DataNotification();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Adds the action once for each listed type. Registering the same action twice for a type
        /// stores it twice, and the matching Send then calls it twice.
        /// </summary>
        public void AddBeforeChangeObservers(DataType[] dataTypes, Action<DataType, Params> action)
        {
            foreach (var dataType in dataTypes)
            {
                if (!beforeChangeMap.TryGetValue(dataType, out var actions))
                {
                    actions = new List<Action<DataType, Params>>();
                    beforeChangeMap[dataType] = actions;
                }

                actions.Add(action);
            }
        }

        public void AddObservers(DataType[] dataTypes, Action<DataType> action)
        {
            foreach (var dataType in dataTypes)
            {
                if (!notifyMap.TryGetValue(dataType, out var actions))
                {
                    actions = new List<Action<DataType>>();
                    notifyMap[dataType] = actions;
                }

                actions.Add(action);
            }
        }

        public void AddDeleteNotObservers(DataType[] dataTypes, Action<DataType, int> action)
        {
            foreach (var dataType in dataTypes)
            {
                if (!deleteNotMap.TryGetValue(dataType, out var actions))
                {
                    actions = new List<Action<DataType, int>>();
                    deleteNotMap[dataType] = actions;
                }

                actions.Add(action);
            }
        }

        /// <summary>
        /// Removes the action from every type's list, not only the types it was added under.
        /// List.Remove drops only the first match, so an action added twice needs two calls.
        /// Matching uses delegate equality, so a lambda rebuilt by the caller will not match an
        /// earlier one.
        /// </summary>
        public void RemoveBeforeChangeObserver(Action<DataType, Params> action)
        {
            var keys = new List<DataType>();
            foreach (var kv in beforeChangeMap)
            {
                kv.Value.Remove(action);
                if (!kv.Value.Any())
                {
                    keys.Add(kv.Key);
                }
            }

            // Emptied keys are removed only after the loop, because removing from a Dictionary
            // while enumerating it throws InvalidOperationException.
            foreach (var key in keys)
            {
                beforeChangeMap.Remove(key);
            }
        }

        /// <summary>
        /// This is the same removal as RemoveBeforeChangeObserver, applied to plain change
        /// observers.
        /// </summary>
        public void RemoveObserver(Action<DataType> action)
        {
            var keys = new List<DataType>();
            foreach (var kv in notifyMap)
            {
                kv.Value.Remove(action);
                if (!kv.Value.Any())
                {
                    keys.Add(kv.Key);
                }
            }

            foreach (var key in keys)
            {
                notifyMap.Remove(key);
            }
        }

        public void RemoveDeleteObserver(Action<DataType, int> action)
        {
            var keys = new List<DataType>();
            foreach (var kv in deleteNotMap)
            {
                kv.Value.Remove(action);
                if (!kv.Value.Any())
                {
                    keys.Add(kv.Key);
                }
            }

            foreach (var key in keys)
            {
                deleteNotMap.Remove(key);
            }
        }

        public void SendDataChange(DataType dataType)
        {
            if (notifyMap.TryGetValue(dataType, out var actions))
            {
                if (actions.Count > 0)
                {
                    // The loop runs over a ToArray snapshot, so a callback may add or remove
                    // observers without breaking the enumeration. An observer removed during
                    // dispatch is still called in this round. An exception in one callback stops
                    // the callbacks after it.
                    foreach (var form in actions.ToArray())
                    {
                        form.Invoke(dataType);
                    }
                }
            }
        }

        public void SendBeforeDataChange(DataType dataType, Params _params)
        {
            if (beforeChangeMap.TryGetValue(dataType, out var actions))
            {
                if (actions.Count > 0)
                {
                    foreach (var form in actions.ToArray())
                    {
                        form.Invoke(dataType, _params);
                    }
                }
            }
        }

        /// <summary>
        /// Passes the id unchanged to each delete observer of the type; a type with no observers is
        /// silently ignored.
        /// </summary>
        public void SendDataDelete(DataType dataType, int id)
        {
            if (deleteNotMap.TryGetValue(dataType, out var actions))
            {
                if (actions.Count > 0)
                {
                    foreach (var form in actions.ToArray())
                    {
                        
                        form.Invoke(dataType,id);
                       
                    }
                }
            }
        }
    }
}
