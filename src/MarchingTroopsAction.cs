using UnityEngine;
using nornera.proto;

/// <summary>
/// A troop model on the world map. A marching troop walks the line from its source to its
/// target, placed each frame by the server times: at speed cells per second it is
/// speed * timeLeft cells short of the target. A battle troop stands one cell before its target
/// for the 8 seconds of the battle and then removes itself.
/// </summary>
public class MarchingTroopsAction : MonoBehaviour {

	private const int BATTLE_SECONDS = 8;
	private const float CELL_SIZE = 10f;

	public MarchingTroops troopsData;

	private Vector3 sourceLocation;
	private Vector3 targetLocation;
	private float totalDistance;
	private bool isBattle;

	public void InitMarchingTroops(MarchingTroops troops, Vector3 from, Vector3 to){
		troopsData = troops;
		sourceLocation = from;
		targetLocation = to;
		// Distance in cells, measured from the anchor corner of 4-grid ends as the footprint does.
		Vector2 sourceGrid = GameUtils.DecodeLocation (troops.xy);
		Vector2 targetGrid = GameUtils.DecodeLocation (troops.targetXy);
		if (troops.source4Grid)
			sourceGrid -= new Vector2 (0.5f, 0.5f);
		if (troops.target4Grid)
			targetGrid -= new Vector2 (0.5f, 0.5f);
		totalDistance = Vector2.Distance (sourceGrid, targetGrid);
		transform.position = _marchPosition ();
		transform.LookAt (targetLocation);
	}

	public void InitBattleTroops(WorldBattle battle){
		isBattle = true;
		// The battle fields are kept as troop data so a tap on the model finds its target.
		troopsData = new MarchingTroops {
			id = battle.id,
			uid = battle.uid,
			xy = battle.xy,
			targetXy = battle.targetXy,
			soldiers = battle.soldiers,
			source4Grid = battle.source4Grid,
			target4Grid = battle.target4Grid,
			battleStartTime = battle.battleStartTime,
			state = MarchingTroops.TroopState.STATE_STAY
		};
		sourceLocation = GameUtils.Location2Point (battle.xy, battle.source4Grid);
		targetLocation = GameUtils.Location2Point (battle.targetXy, battle.target4Grid);
		Vector3 toSource = sourceLocation - targetLocation;
		transform.position = toSource.sqrMagnitude > 0 ? targetLocation + toSource.normalized * CELL_SIZE : targetLocation;
		transform.LookAt (targetLocation);
	}

	private Vector3 _marchPosition(){
		long endTimeMills = troopsData.endTime * 1000L - GameUtils.NowMillUTC ();
		if (endTimeMills <= 0 || totalDistance <= 0) {
			return targetLocation;
		}
		float percent = Mathf.Min (1f, troopsData.speed * endTimeMills / 1000f / totalDistance);
		return Vector3.Lerp (targetLocation, sourceLocation, percent);
	}

	void Update () {
		if (troopsData == null) {
			return;
		}
		if (isBattle) {
			if (GameUtils.NowUTC () - troopsData.battleStartTime > BATTLE_SECONDS) {
				WorldSceneLogic logic = ObjectUtils.WorldSceneLogic ();
				if (logic != null) {
					logic.RemoveBattleTroops (troopsData.id);
				}
				Destroy (gameObject);
			}
			return;
		}
		transform.position = _marchPosition ();
	}
}
