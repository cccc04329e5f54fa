/*
 * While its camera is enabled, keeps this camera at offset (73, -73, -120) from the main camera in
 * LateUpdate. A static projector disables itself after each render, so it renders once until
 * REFRESH_STATIC_SHADOW re-enables it; the observer is removed on destroy.
 */
using UnityEngine;

public class MyShadowProjector : MonoBehaviour
{
    public bool isStatic;
    new Camera camera;
    Vector3 _offset = new Vector3(73f, -73, -120);

    // Use this for initialization
    void Start()
    {
        camera = GetComponent<Camera>();

        if (isStatic)
        {
            GameNotification.Inst.AddObserver(NotificationType.REFRESH_STATIC_SHADOW, _refreshShadow);
        }
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (camera.enabled)
        {
            transform.position = Camera.main.transform.position + _offset;
        }
    }

    void OnPostRender()
    {
        if (isStatic)
        {
            camera.enabled = false;
        }
    }

    void _refreshShadow(Params _param)
    {
        camera.enabled = true;
    }

    void OnDestroy()
    {
        GameNotification.Inst.RemoveObserver(_refreshShadow);
    }

}
