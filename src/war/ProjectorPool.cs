/*
 * Keeps a stack of inactive ProjectorAction objects built from a prefab loaded from Resources. New
 * reuses these before it creates more, and Return either pools an object or destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace war
{
	public class ProjectorPool
	{
		private Stack < ProjectorAction >	_pool;
		private int 						_poolSize;
		private GameObject 					_prefab;
		private int 						_curSize;

		public ProjectorPool (int poolSize, string url)
		{
			_poolSize 							= poolSize;
			_prefab 							= Resources.Load<GameObject> (url);
			_pool 								= new Stack<ProjectorAction>();
		}
		
		public ProjectorAction New
		{
			get
			{
				if (_pool.Count > 0)
				{
					ProjectorAction spriteNode 	= _pool.Pop();
					spriteNode.gameObject.SetActive (true);
					return spriteNode;
				}
				else if (_curSize > _poolSize)
				{
					GameObject go 						= new GameObject ();
					go.name 							= "nopool";
					ProjectorAction action 				= go.AddComponent <ProjectorAction>();
					return action;
				}
				else if (_prefab != null)
				{
					GameObject go 						= GameObject.Instantiate(_prefab);
					go.name 							= "ppool";
					ProjectorAction spriteNode 			= go.GetComponent <ProjectorAction>();
					if (spriteNode == null)
					{ 
						spriteNode 						= go.AddComponent <ProjectorAction>();
					}
					_curSize 							+= 1;
					
					return spriteNode;
				}
				return null;
			}
		}
		
		public void Return(ProjectorAction action, bool immediately = true)
		{
			// Only prefab copies go back on the stack, and only while it has room. 'nopool'
			// objects and overflow are destroyed, after five seconds when immediately is false.
			if (_pool.Count < _poolSize && action.gameObject.name == "ppool")
			{
				action.gameObject.SetActive (false);
				_pool.Push (action);
			} 
			else 
			{
				if (immediately) 
				{
					GameObject.Destroy (action.gameObject);
				} 
				else 
				{
					GameObject.Destroy (action.gameObject, 5f);
				}
			}
		}
	}
}
