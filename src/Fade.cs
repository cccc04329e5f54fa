/*
 * Endlessly yoyo-tweens the material alpha: DOFade takes the target value and then the duration,
 * so startAlpha is the target alpha and endAlpha is the duration in seconds.
 */
using DG.Tweening;
using UnityEngine;

public class Fade : MonoBehaviour {

    public float startAlpha;
    public float endAlpha;
	// Use this for initialization
	void Awake () {
        var renderer = GetComponent<Renderer>();
        renderer.material.DOFade(startAlpha, endAlpha).SetLoops(-1, LoopType.Yoyo);
	}
}
