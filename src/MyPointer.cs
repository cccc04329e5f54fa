using UnityEngine;
using DG.Tweening;

public class MyPointer : MonoBehaviour {

	private float offsetY = 1;
	private float duration = 0.5f;

	// Use this for initialization
	void Start () {
		// The bob is based on the local height at Start.
		float _param = transform.localPosition.y + offsetY;
		// Loops forever, moving up by offsetY and back every 0.5 seconds.
		transform.DOLocalMoveY (_param, duration).SetLoops (-1, LoopType.Yoyo);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
