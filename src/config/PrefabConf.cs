/*
 * A lazily created single instance holds a key-to-name table read from the Datas/Prefab text
 * resource, one key=value pair per line. Init must run before the indexer or Contains, because the
 * table is created only there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace config
{
    public class PrefabConf
    {
        private static PrefabConf _instance;
        
        private Dictionary<string, string> _prefabDict;

        public static PrefabConf Inst
        {
            get
            {
                if(_instance == null)
                {
                    _instance = new PrefabConf();
                }
                return _instance;
            }
        }

        public void Init()
        {
            _prefabDict = new Dictionary<string, string>();
            TextAsset textAsset = Resources.Load<TextAsset>("Datas/Prefab");

            // Splitting on '\n' leaves any trailing '\r' on a line; Trim below removes it from the
            // value.
            string[] lines = textAsset.text.Split('\n');
            foreach (string item in lines)
            {
                if (String.IsNullOrEmpty(item))
                {
                    continue;
                }
                string[] setting = item.Split('=');
                // Lines without exactly one '=' are skipped, and a later line with the same key
                // overwrites the earlier one.
                if (setting.Length == 2)
                {
                    string key = setting[0].Trim();
                    string value = setting[1].Trim();
                    _prefabDict[key] = value;
                }
            }
        }

        public string this[string key]
        {
            get
            {
                string name;
                if (_prefabDict.TryGetValue(key, out name))
                {
                    return name;
                }
                // A missing key gives an empty string instead of throwing.
                return String.Empty;
            }
        }

        public bool Contains(string key)
        {
            return _prefabDict.ContainsKey(key);
        }
    }
}
