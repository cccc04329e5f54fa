/*
 * A component whose only work is calling PrefabConf.Inst.Init once in Awake; Start and Update are
 * empty.
 */
using UnityEngine;
using config;

namespace manager
{
    public class LocalConfManager: Manager
    {
        void Start()
        {
        }

        void Awake()
        {
            PrefabConf.Inst.Init();
        }

        void Update()
        {

        }
    }
}
