using System;
using System.Collections.Generic;
using manager;
using UnityEngine;

/// <summary>
/// Owns the eight managers: they are components on this one object, which is kept across scene
/// loads. The first GameSystem creates them; a GameSystem that wakes while one exists (LoadScene
/// loaded again) destroys its own object, so there is never a second manager set or socket.
/// </summary>
public class GameSystem : MonoBehaviour
{
    private static GameSystem _inst;

    /// <summary>
    /// Filled on the main thread while the managers are added and only read afterwards, so worker
    /// threads (the socket thread) may look managers up.
    /// </summary>
    private readonly Dictionary<Type, Manager> _managers = new Dictionary<Type, Manager>();

    public static GameSystem Inst
    {
        get { return _inst; }
    }

    private void Awake()
    {
        if (_inst != null && _inst != this)
        {
            Destroy(gameObject);
            return;
        }
        _inst = this;
        DontDestroyOnLoad(gameObject);

        // Each Awake runs inside AddComponent, so the order follows what they ask for: GameManager
        // starts Loom and DOTween, LocalConfManager reads the prefab table, UIManager.InitUI reads
        // LocaleManager.Language, NetworkManager's NotificationController and UIManager's binders
        // come after the controllers. PurchaseManager.Init is called later by the loading view.
        _addManager<GameManager>();
        _addManager<LocalConfManager>();
        _addManager<LocaleManager>();
        _addManager<ControllerManager>();
        _addManager<NetworkManager>();
        _addManager<UIManager>();
        _addManager<GestureManager>();
        _addManager<PurchaseManager>();

        // Nothing else starts these two; NotificationService needs the NetworkManager.
        AnalyticsService.Inst.Init();
        NotificationService.Inst.Init();
    }

    private void _addManager<T>() where T : Manager
    {
        _managers[typeof(T)] = gameObject.AddComponent<T>();
    }

    /// <summary>
    /// Null for a manager that is not on this object. A manager asked for during its own Awake is
    /// not cached yet and is found on the object.
    /// </summary>
    public T GetManager<T>() where T : Manager
    {
        Manager manager;
        if (!_managers.TryGetValue(typeof(T), out manager))
        {
            manager = GetComponent<T>();
            if (manager != null)
            {
                _managers[typeof(T)] = manager;
            }
        }
        return (T)manager;
    }

    public void Quit()
    {
        Application.Quit();
    }
}
