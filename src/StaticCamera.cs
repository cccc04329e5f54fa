/*
 * Scales the main camera's field of view by 16:9 over the current aspect. A 2160x1080 screen gives
 * 2.0, a rate of 0.889, and a 60 fov becomes 53.3. A non-positive originalFov is logged but still
 * applied.
 */
using UnityEngine;

/// <summary>
/// 在不同分辨率的机型下， 保持渲染纹理效果一致
/// </summary>
public class StaticCamera : MonoBehaviour {

    const float originalRatio = 16f / 9f;

    public float originalFov;

    // Use this for initialization
    void Start () {
        if (originalFov <= 0)
        {
            LogUtils.E("original fov should be greater than 0");
        }

        float currentRatio = (Screen.width * 1f) / Screen.height;

        float rate = originalRatio / currentRatio;

        Camera.main.fieldOfView = (originalFov * rate);
	}
}
