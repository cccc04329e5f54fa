/*
 * Spawns effect prefabs when an animator state is entered and hides them on exit, reusing the same
 * instances on later entries. Self prefabs are parented to the animator's object; each sub prefab
 * is parented to the descendant named by the text after the last underscore in the prefab's name.
 * New instances take a sorting order read once from the animator's renderers.
 */
using UnityEngine;

public class AnimSpecialBehavior : StateMachineBehaviour
{
	public GameObject[] selfPrefabs;
	public GameObject[] subPrefabs;

	private GameObject[] selfEffects;

	private Transform[] effectParents;
	private GameObject[] subEffects;
	/// <summary>
	/// -1 means not yet read; the first OnStateEnter replaces it, with 0 when no renderer is found.
	/// </summary>
	private int sortingOrder = -1;

	/// <summary>
	/// Depth-first below self, excluding self: each child is tested, then its subtree, before the
	/// next sibling; the first match wins, and null means no descendant has the name.
	/// </summary>
	private Transform _findEffectParent(Transform self, string pname)
	{
		for (int i = 0; i < self.childCount; i++)
		{
			Transform trans = self.GetChild(i);

			if (trans.name == pname)
			{
				return trans;
			}
			else
			{
				Transform etrans = _findEffectParent(trans, pname);

				if (etrans != null)
				{
					return etrans;
				}
			}
		}

		return null;
	}

	private void _setSortingOrder(GameObject go, int order)
	{
		Renderer[] renders = go.GetComponentsInChildren<Renderer>();

		for (int i = 0; i < renders.Length; i++)
		{
			renders[i].sortingOrder = order;	
		}
	}
	
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (sortingOrder == -1)
		{
			sortingOrder = 0;

			Renderer r = animator.GetComponent<Renderer>();

			if (r != null)
			{
				sortingOrder = r.sortingOrder;
			}
			else
			{
				r = animator.GetComponentInChildren<Renderer>();

				if (r != null)
				{
					sortingOrder = r.sortingOrder;
				}
			}
		}

		// 人物的特效
		if (selfPrefabs != null && selfPrefabs.Length > 0)
		{
			int len = selfPrefabs.Length;

			if (selfEffects == null)
			{
				selfEffects = new GameObject[len];
			}

			// Instances are created once per slot, so a later change to sortingOrder does not
			// reach existing ones.
			for (int i = 0; i < len; i++)
			{
				if (selfEffects[i] == null)
				{
					selfEffects[i] = GameObject.Instantiate<GameObject>(selfPrefabs[i], animator.transform);
					_setSortingOrder(selfEffects[i], sortingOrder);
				}
				else
				{
					selfEffects[i].SetActive(true);
				}
			}
		}

				
		// 部件的特效		
		if (subPrefabs != null && subPrefabs.Length > 0)
		{
			int len = subPrefabs.Length;

			if (effectParents == null)
			{
				effectParents = new Transform[len];
			}

			if (subEffects == null)
			{
				subEffects = new GameObject[len];
			}
			
			for (int i = 0; i < len; i++)
			{
				if (subEffects[i] == null)
				{
					if (effectParents[i] == null)
					{
						// For a prefab named "fx_Hand" the parent sought is "Hand"; a name with no
						// underscore is used whole.
						string[] words = subPrefabs[i].name.Split('_');

						if (words.Length > 0)
						{
							string pname = words[words.Length - 1];
							effectParents[i] = _findEffectParent(animator.transform, pname);
						}
					}
					
					// With no parent found the slot stays empty, so the search is retried on the
					// next entry.
					if (effectParents[i] != null)
					{
						subEffects[i] = GameObject.Instantiate<GameObject>(subPrefabs[i], effectParents[i]);
						_setSortingOrder(subEffects[i], sortingOrder);
					}
				}
				else
				{
					subEffects[i].SetActive(true);
				}
			}
		}
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (selfEffects != null)
		{
			for (int i = 0; i < selfEffects.Length; i++)
			{
				if (selfEffects[i] != null)
				{
					selfEffects[i].SetActive(false);
				}
			}
		}

		if (subEffects != null)
		{
			for (int i = 0; i < subEffects.Length; i++)
			{
				if (subEffects[i] != null)
				{
					subEffects[i].SetActive(false);
				}
			}
		}
	}
}
