using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses copies of one prefab from Resources. New hands out a pooled copy (activated again) or
/// makes a new one; Return keeps up to poolSize copies made here, deactivated, and destroys the
/// rest. Callers rename the copies, so the pool remembers its own copies instead of a name tag.
/// </summary>
public class GameObjectPool
{
	private Stack<GameObject> _pool;
	private HashSet<GameObject> _created;
	private int _poolSize;
	private GameObject _prefab;

	public GameObjectPool(int poolSize, string url)
	{
		_poolSize = poolSize;
		_prefab = Resources.Load<GameObject>(url);
		_pool = new Stack<GameObject>();
		_created = new HashSet<GameObject>();
	}

	public GameObject New
	{
		get
		{
			while (_pool.Count > 0)
			{
				GameObject go = _pool.Pop();
				// Copies destroyed with their scene (the map pools outlive the world scene) are
				// skipped.
				if (go != null)
				{
					go.SetActive(true);
					return go;
				}
				_created.Remove(go);
			}
			// Null when the prefab failed to load.
			if (_prefab == null)
			{
				return null;
			}
			GameObject copy = GameObject.Instantiate(_prefab);
			_created.Add(copy);
			return copy;
		}
	}

	/// <summary>
	/// An object not made here, or one the full pool has no room for, is destroyed: at once, or
	/// after five seconds so attached effects can finish.
	/// </summary>
	public void Return(GameObject go, bool immediately = true)
	{
		if (_pool.Count < _poolSize && _created.Contains(go))
		{
			go.SetActive(false);
			_pool.Push(go);
		}
		else
		{
			_created.Remove(go);
			if (immediately)
			{
				GameObject.Destroy(go);
			}
			else
			{
				GameObject.Destroy(go, 5f);
			}
		}
	}

	/// <summary>
	/// Destroys the pooled copies; copies in use stay with their users.
	/// </summary>
	public void Clear()
	{
		while (_pool.Count > 0)
		{
			GameObject go = _pool.Pop();
			_created.Remove(go);
			if (go != null)
			{
				GameObject.Destroy(go);
			}
		}
	}
}
