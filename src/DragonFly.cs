using DG.Tweening;
using UnityEngine;

/// <summary>
/// Flies a dragon model in a straight line to a point at a steady speed, facing its way, and
/// removes it on arrival (the story flight over the city).
/// </summary>
public class DragonFly : MonoBehaviour {

	private const float SPEED = 30f;

	public void JustUseFly(GameObject go, Vector3 to){
		Transform t = go.transform;
		t.LookAt (to);
		float duration = Vector3.Distance (t.position, to) / SPEED;
		t.DOMove (to, duration).SetEase (Ease.Linear).OnComplete (() => {
			Destroy (go);
		});
	}
}
