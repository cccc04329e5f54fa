/*
 * Moves a pooled homing projectile from a soldier toward the wall or toward that soldier's target,
 * and applies one hit when it arrives. Call Send after each activation to reset its state and aim.
 * Update then steers it every frame until it arrives, then calls _attack and HideProjector.
 * HideProjector ends the sender's projectile turn and hands the object back to the scene logic, or
 * destroys it when there is none.
 */
using UnityEngine;

namespace war
{
	public class ProjectorAction : MonoBehaviour
	{
		private float speed										= 30;
		private Vector3 velocity;
		private Vector3 OFFSET_V 								= new Vector3 (0, 2.5f, 0);
		private Vector3 targetPosition;
		
		public string sid;
		private SoldierAction sender;
		private float sqrLenMin;
		private float timeLast;
		
		private bool attackDone									= false;
		
		private SoldierAction target								= null;
		private int turn;
		
		private WallAction wallAction							= null;
		private WarSceneLogic logic;
		
		private Transform _cacheTransform;
		private Transform _cacheTargetTransform;
		
		void Awake()
		{
			_cacheTransform 									= transform;
		}
		
		public void Send (WarSceneLogic _logic, SoldierAction _sender)
		{
			logic 												= _logic;
			attackDone 											= false;
			sender 												= _sender;
			sid 												= _sender.sid;
			turn												= logic.currentTurn;
			velocity 											= Vector3.zero;

			// Parenting to the sender first puts the spawn offset in the sender's local space;
			// reassigning the parent right after keeps that world position.
			_cacheTransform.parent								= sender.transform;
			_cacheTransform.localPosition 						= new Vector3 (0, 0.2f, 0.55f);
			
			_cacheTransform.parent 								= logic.projectors.transform;
			
			if (_sender.isAttackWall)
			{
				target											= null;
				wallAction										= logic.wallAction;
				targetPosition 									= new Vector3 (transform.position.x, transform.position.y + 1, sender.TargetPosition.z);
				// A squared range of 25 means the wall counts as reached within 5 units.
				sqrLenMin 										= 25;
			}
			else
			{
				wallAction										= null;
				target 											= sender.target;
				if (target != null)
				{
					targetPosition 								= target.transform.position + new Vector3 (0, 2.5f, 0);
					// Arrival distance is the target's beRange, kept squared so it can be compared
					// with sqrMagnitude.
					sqrLenMin 									= target.beRange * target.beRange;
					
					_cacheTargetTransform						= target.transform;
				}
				else
				{
					sqrLenMin 									= 10;
				}
			}
			// Estimated flight time at full speed; e.g. a target 60 units away gives 2 seconds.
			timeLast 											= (targetPosition - transform.position).magnitude / speed;
		}
		
		Vector3 Seek()
		{
			Vector3 desiredVelocity 							= (targetPosition - _cacheTransform.position).normalized * speed;
			return (desiredVelocity - velocity);
		}
		
		void Update()
		{
			if (!attackDone)
			{
				timeLast 										= timeLast - Time.deltaTime;

				if (sender == null || !sender.isAttackWall)
				{
					if (target != null)
					{
						targetPosition 							= _cacheTargetTransform.position + OFFSET_V;
					}
				}
				
				float sqrLen 									= (_cacheTransform.position - targetPosition).sqrMagnitude;
				// Flight goes on until both the time estimate has run out and the projectile is
				// inside sqrLenMin, so a moving target is chased past the estimate.
				if (timeLast >= 0 || sqrLen > sqrLenMin)
				{
					_cacheTransform.LookAt (targetPosition);

					// Adding desired minus current velocity makes velocity equal the desired one,
					// so each frame the projectile heads straight at the target at full speed.
					velocity 									+= Seek ();
					_cacheTransform.position 					+= velocity * Time.deltaTime;
				}
				else
				{
					attackDone 									= true;
					// Damage is applied before HideProjector, which may pool or destroy this
					// object.
					_attack ();
					HideProjector ();
				}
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
				logic.HideProjector (this, sid);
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
			
			if (target != null)
			{
				target.BeAttack ();
			}
		}
	}
}
