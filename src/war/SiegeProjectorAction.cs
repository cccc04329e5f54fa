/*
 * Fires siege projectiles along a gravity arc toward the wall or toward the ground at the sender's
 * target, using a pool built like ProjectorPool. Send fixes the horizontal velocity and solves for
 * a vertical launch speed that reaches the wanted height after the estimated flight time. Update
 * applies gravity each frame. Once the shot falls below that height, it explodes for cannon and
 * catapult types, damages the wall or each living sibling of the target within 8 units, and hands
 * itself back. Each projectile keeps its own explosion and cannon muzzle effects, reused across
 * sends and destroyed with it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace war
{
	/// <summary>
	/// Same pooling rules as ProjectorPool: up to poolSize + 1 prefab copies, then bare 'nopool'
	/// objects that Return always destroys.
	/// </summary>
	public class SiegeProjectorPool
	{
		private Stack <SiegeProjectorAction>	_pool;
		private int 							_poolSize;
		private GameObject 						_prefab;
		private int 							_curSize;
		
		public SiegeProjectorPool (int poolSize, string url)
		{
			_poolSize 							= poolSize;
			_prefab 							= Resources.Load<GameObject> (url);
			_pool 								= new Stack<SiegeProjectorAction>();
		}
		
		public SiegeProjectorAction New
		{
			get
			{
				if (_pool.Count > 0)
				{
					SiegeProjectorAction spriteNode 	= _pool.Pop();
					spriteNode.gameObject.SetActive (true);
					return spriteNode;
				}
				else if (_curSize > _poolSize)
				{
					GameObject go 						= new GameObject ();
					go.name 							= "nopool";
					SiegeProjectorAction action 		= go.AddComponent <SiegeProjectorAction>();
					return action;
				}
				else if (_prefab != null)
				{
					GameObject go 						= GameObject.Instantiate(_prefab);
					go.name 							= "ppool";
					SiegeProjectorAction spriteNode 	= go.GetComponent <SiegeProjectorAction>();
					if (spriteNode == null)
					{ 
						spriteNode 						= go.AddComponent <SiegeProjectorAction>();
					}
					_curSize 							+= 1;
					
					return spriteNode;
				}
				return null;
			}
		}
		
		public void Return(SiegeProjectorAction action, bool immediately = true)
		{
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
	
	public class SiegeProjectorAction : MonoBehaviour
	{
		/// <summary>
		/// Horizontal speed in units per second; it stays constant for the whole flight.
		/// </summary>
		private const float speed		= 40;
		/// <summary>
		/// Downward acceleration applied to upVelocity every frame.
		/// </summary>
		private const float g			= 20;
		/// <summary>
		/// Height a wall shot aims to reach at the end of its flight.
		/// </summary>
		private const float wallHeight 	= 10;
		
		public string sid;
		private Vector3 targetPosition;
		private Vector3 upVelocity;
		private Vector3 velocity;
		private float timeLast;
		private GameObject explode;
		private GameObject cannonAttack;
		private bool attackDone	= false;
		
		private SoldierAction sender;
		private int turn;
		private string prefabName;
		private WallAction wallAction;
		
		private WarSceneLogic logic;
		
		private Transform _tranform;
		
		void Awake()
		{
			// Each projectile owns one explosion effect, created once and stopped here so it plays
			// only when _explode moves it.
			explode 				= GameObject.Instantiate (Resources.Load<GameObject> ("Prefabs/Soldiers/Projectors/shitou_baozha"));
			_playParticle (explode, false);
			
			_tranform				= transform;
		}
		
		public void Send(WarSceneLogic _logic, SoldierAction _sender)
		{
			logic 					= _logic;
			sender 					= _sender;
			sid 					= _sender.sid;
			attackDone 				= false;
			turn					= logic.currentTurn;
			velocity				= Vector3.zero;
			// The prefab name, looked up by sid, selects the spawn offset and which effects play.
			prefabName				= config.PrefabConf.Inst[sid];
			
			if (sender.transform != null)
			{
				Vector3 pos;
				// The projectile is moved to a point in the sender's space only when an offset is
				// stored for this prefab name. Either way it ends up under logic.projectors with
				// its world position kept.
				if (logic.siegeProjectorPosDict.TryGetValue(prefabName, out pos))
				{
					_tranform.parent 	= sender.transform;
					_tranform.localPosition = pos;
				}
				transform.parent		= logic.projectors.transform;
			}
			
			if (prefabName == "Cannon" || prefabName == "AdvCannon")
			{
				// The muzzle effect is created on the first cannon shot; on later shots it is
				// moved to the new spawn point and replayed.
				if (cannonAttack == null)
				{
					cannonAttack 					= GameObject.Instantiate (Resources.Load<GameObject> ("Prefabs/Soldiers/Projectors/paoche_atk"));
					cannonAttack.transform.position = transform.position;
					cannonAttack.transform.forward 	= transform.forward;
				}
				else
				{
					cannonAttack.transform.position = transform.position;
					cannonAttack.transform.forward 	= transform.forward;
					_playParticle(cannonAttack, true);
				}
			}
			
			if (_sender.isAttackWall)
			{
				wallAction									= logic.wallAction;
				targetPosition 								= new Vector3(transform.position.x, 
				                                                          wallHeight,
				                                  				  		  sender.TargetPosition.z);
				
				Vector3 distVec 							= targetPosition - new Vector3 (transform.position.x, wallHeight, transform.position.z);
				velocity 									= distVec.normalized * speed;
				timeLast 									= distVec.magnitude / speed;
				// Solves y0 + upV*T - g*T²/2 = wallHeight for upV. E.g. 80 units away gives T = 2,
				// and from y0 = 12, upV = 20 - 1 = 19, which lands at 12 + 38 - 40 = 10.
				float upV 									= g * timeLast / 2f - (transform.position.y - wallHeight) / timeLast;
				upVelocity 									= new Vector3 (0, upV, 0);
			}
			else
			{
				wallAction									= null;
				targetPosition 								= new Vector3(sender.TargetPosition.x, 
				                                                          0f,
				                                  				  		  sender.TargetPosition.z);
				Vector3 distVec 							= targetPosition - new Vector3 (transform.position.x, 0, transform.position.z);
				velocity 									= distVec.normalized * speed;

				Vector3 velAdd								= sender.target == null ? Vector3.zero : sender.target.velocity;
				// Flight time uses the closing speed with half the target's velocity subtracted.
				// The vertical speed below then aims for ground level at that time; e.g. a still
				// target 40 units away gives T = 1, and from y0 = 2, upV = 10 - 2 = 8.
				timeLast 									= distVec.magnitude / (velocity - velAdd / 2f).magnitude;
				float upV 									= g * timeLast / 2f - transform.position.y / timeLast;
				upVelocity 									= new Vector3 (0, upV, 0);
			}
		}
		
		void Start () 
		{
			
		}
		
		void Update () 
		{
			if (!attackDone)
			{
				timeLast 													= timeLast - Time.deltaTime;
				
				// Impact is tested only while falling, so a shot that starts below its aim height
				// climbs first instead of hitting at once.
				if (upVelocity.y < 0)
				{
					if (transform.position.y < targetPosition.y)
					{
						attackDone 											= true;
						if (prefabName == "Cannon" || 
							prefabName == "AdvCannon" ||
							prefabName == "Catapult")
						{
							_explode ();
						}
						_attack ();
						HideProjector ();
						return;
					}
				}
				// Gravity acts only on the vertical part; the horizontal velocity stays as Send
				// set it.
				upVelocity -= new Vector3(0, g, 0)  * Time.deltaTime;
				Vector3 V 																= velocity + upVelocity;
				
				// Facing the combined velocity keeps the projectile pointed along its arc.
				_tranform.forward 														= V;
				_tranform.position 														+= V * Time.deltaTime;
			}
		}
		
		private void HideProjector ()
		{
			if (sender != null) 
			{
				sender.EndProjectorTurn (turn);
			}
			
			if (logic != null) 
			{
				logic.HideSiegeProjector (this, sid);
			} 
			else 
			{
				Destroy (gameObject);
			}
		}
		
		private void _attack ()
		{
			if (wallAction != null && !wallAction.IsDie)
				wallAction.BeAttack ();
			
			if (sender.target != null)
			{
				for (int i = 0; i < sender.target.Siblings().Length; i ++) 
				{
					SoldierAction obj 	= sender.target.Siblings()[i];
					// The blast centre is the projectile's ground point; the sibling's own height
					// still counts in the distance.
					Vector3 objVec 		= new Vector3(transform.position.x, 0f, transform.position.z);
					
					if (obj.isDie) continue;
					
					float sqrMagnitude 	= (obj.transform.position - objVec).sqrMagnitude;
					// 64 is a squared radius, so only siblings within 8 units are hit.
					if (sqrMagnitude > 64f) continue;

					obj.BeAttack ();
				}
			}
		}
		
		void OnDestroy ()
		{
			// The effects sit outside the projectile's hierarchy, so they are removed here after 3
			// seconds, which lets a playing effect finish.
			if (explode != null)
			{
				GameObject.Destroy(explode, 3f);
			}
			
			if (cannonAttack != null)
			{
				GameObject.Destroy(cannonAttack, 3f);
			}
		}
		
		private void _explode ()
		{
			if (explode != null)
			{
				explode.transform.position 	= new Vector3(transform.position.x, 
				                                          Mathf.Max (0.1f, transform.position.y),
				                                          transform.position.z);
				_playParticle (explode, true);
			}
		}
		
		private void _playParticle (GameObject go, bool isPlay)
		{
			if (go != null)
			{
				// Covers every particle system in the effect's hierarchy, including its root.
				ParticleSystem[] pss = go.GetComponentsInChildren<ParticleSystem>();
				foreach (ParticleSystem ps in pss)
				{
					if (isPlay) {
						ps.Play ();
					}
					else {
						ps.Stop ();
					}
				}
			}
		}
	}
}
