/*
 * Holds a plot's lock type and keeps a lock model above the plot. Setting any type other than NONE
 * creates the lock from the prefab 3 units above the plot, and setting NONE destroys it.
 */
using UnityEngine;

/// <summary>
/// 控制地块
/// </summary>
public class LandControl : MonoBehaviour
{
    GameObject lockPrefab;
    GameObject lockObject;
    LOCK_TYPE _lockType;
    public enum LOCK_TYPE
    {
        NONE,
        BARRACKS,
        HOSPITAL,
        RESOURCE
    }

    public LOCK_TYPE LockType
    {
        get
        {
            return _lockType;
        }
        set
        {
            _lockType = value;
            if (_lockType == LOCK_TYPE.NONE)
            {
                if (lockObject != null)
                {
                    Destroy(lockObject);
                }
            }
            else
            {
                // Switching between two non-NONE types keeps the existing lock object; the prefab
                // is loaded only when none exists.
                if (lockObject == null)
                {
                    lockObject = Instantiate(Resources.Load<GameObject>("Prefabs/Buildings/lock"));
                    lockObject.transform.position = transform.position + new Vector3(0, 3, 0);
                }
            }
        }
    }

    void Awake()
    {
        // Set directly through the field, so no lock object is created at start.
        _lockType = LOCK_TYPE.NONE;
    }


}
