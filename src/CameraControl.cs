/*
 * Drives the main camera from the gestures registered with GestureManager. A pinch changes the
 * field of view within fixed bounds. A pan either drags the object being placed or slides the
 * camera over the XZ plane inside the configured limits. On release, the pan speed becomes a
 * velocity that Update decays frame by frame; once it reaches zero, Update sends PAN_GESTURE_DONE
 * and shows the hidden UI again. Other code can tween the camera with GotoPosition,
 * AdjustCameraPosition and FocusCamera. UnFocusCamera returns to the position and field of view
 * saved by FocusCamera, so the two are used as a pair. After each camera change the world UI is
 * repositioned through UIManager.ResetWorldUIPosition.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using manager;
using UnityEngine;
using FairyGUI;
using UnityEngine.SceneManagement;
using UI;
using UI.main;

public class CameraControl : MonoBehaviour
{
    //视野fov 大=视野大=建筑小
    private const float maxFov = 24.0f;
    /// <summary>
    /// These bounds apply to pinch zoom only. SetFieldOfView and FocusCamera can set values outside
    /// them.
    /// </summary>
    private const float minFov = 10.0f;
    //相机可移动的区域
    public Vector2 maxPosition;
    /// <summary>
    /// The x component limits world x and the y component limits world z. When both vectors are
    /// zero, CheckCameraPosRange skips clamping.
    /// </summary>
    public Vector2 minPosition;
    /// <summary>
    /// Field of view used when focusing on these building ids. Any other id uses focusFov.
    /// </summary>
    private Dictionary<string, float> focusFovDict;
    /// <summary>
    /// Absolute camera positions for focusing on these ids. Any other id is offset from the target
    /// by focusPositionOffset.
    /// </summary>
    private Dictionary<string, Vector3> focusPositionDict;
    private const float focusFov = 6.0f;
    //拖动减速
    private float cameraDeceleration = 10.0f;
    /// <summary>
    /// In world units per second. It is set on pan release and decayed in Update.
    /// </summary>
    private Vector3 cameraVelocity;// 相机移动速度

    //屏幕居中的世界坐标点offset
    private Vector2 centerPositionOffset = new Vector2(-97.0f, 165.0f);
    // 屏幕中心focus点offset
    private Vector3 focusPositionOffset = new Vector3(-75, 116, 111);

    private manager.UIManager UIManager;
    private UnityEngine.SceneManagement.Scene currentScene;

    public BaseSceneUI sceneUI;
    public UIPanel worldUIPanel;

    /// <summary>
    /// Camera position saved by FocusCamera and restored by UnFocusCamera.
    /// </summary>
    private Vector3 normalCameraPosition;
    /// <summary>
    /// The field of view that UnFocusCamera returns to. It is kept current by pinch and by
    /// SetFieldOfView.
    /// </summary>
    private float normalFieldOfView;

    /// <summary>
    /// Makes UnFocusCamera act only once after each FocusCamera.
    /// </summary>
    private bool isFocus = false;

    /// <summary>
    /// Set on pan release. While true, Update clamps the camera each frame; it is cleared once the
    /// momentum ends, which is when the completion notification is sent.
    /// </summary>
    bool doMove = false;

    /// <summary>
    /// Set while a drag moves the placed object, so its release gives the camera no momentum.
    /// </summary>
    private bool movedPlacement = false;

    private void Awake()
    {
        UIManager = GameSystem.Inst.GetManager<manager.UIManager>();

        focusFovDict = new Dictionary<string, float>() {
            { config.Config.Inst.BuildingIds.CastleId, 19.0f },
            { config.Config.Inst.BuildingIds.WallId, 11.0f },
            { config.Config.Inst.BuildingIds.WatchTowerId, 12.0f },
            { config.Config.Inst.BuildingIds.BatteryId, 12.0f },
            { config.Config.Inst.BuildingIds.MassId, 8.0f }
        };

        focusPositionDict = new Dictionary<string, Vector3>() {
            { config.Config.Inst.BuildingIds.CastleId, new Vector3(-20.3f, 151.847f, -133.3f) },
            { config.Config.Inst.BuildingIds.WallId, new Vector3(-28.2f, 155.32f, -23.3f) }
        };
    }

    void Start()
    {
        cameraVelocity = Vector3.zero;
        InitGesture();
        currentScene = SceneManager.GetActiveScene();
        normalFieldOfView = Camera.main.fieldOfView;
    }

    /// <summary>
    /// Ignored while a view or the guide is open. Dividing by the scale multiplier means spreading
    /// the fingers (multiplier above 1) zooms in: 20 / 1.25 = 16.
    /// </summary>
    private void ScaleGestureCallback(ScaleGesture gesture)
    {
        if (UIManager.Inst.HasOpenedView() || UI.Guide.Inst.IsOpen)
        {
            return;
        }

        float fov = Camera.main.fieldOfView;
        fov /= gesture.ScaleMultiplier;
        Camera.main.fieldOfView = Mathf.Clamp(fov, minFov, maxFov);
        normalFieldOfView = Camera.main.fieldOfView;

        if (UIManager)
        {
            UIManager.ResetWorldUIPosition();
        }

        GameNotification.Inst.SendNotifiaction(NotificationType.SCALE_GESTURE_DONE, null);
    }

    /// <summary>
    /// Skipped when the touch lands on FairyGUI UI or while the guide is open.
    /// </summary>
    private void PanGestureCallback(PanGesture gesture)
    {
        if(Stage.isTouchOnUI || UI.Guide.Inst.IsOpen)
        {
            return;
        }

        //拖动--控制摄像机移动
        if (gesture.State == GestureState.EXECUTING)
        {
            _enableMainUI(false);

            // A drag first tries to move the placed object. The camera moves only when that fails.
            movedPlacement = _movePlacement(gesture.Position.x, gesture.Position.y);
            if (!movedPlacement)
            {
                Vector3 target = Camera.main.transform.position + _deltaCameraVector(gesture.DeltaPosition.x, gesture.DeltaPosition.y);
                //相机移动范围做限制
                CheckCameraPosRange(ref target);
                Camera.main.transform.position = target;

                UIManager.ResetWorldUIPosition();

                var worldSceneLogic = ObjectUtils.WorldSceneLogic();
                if (worldSceneLogic != null)
                {
                    worldSceneLogic.SetCenterPos();
                }
            }

        }

        //抬起--摄像机移动停止
        if (gesture.State == GestureState.ENDED)
        {
            _endMovePlacement();

            GameNotification.Inst.SendNotifiaction(NotificationType.PAN_GESTURE_DONE, null);

            // The release speed goes through the same screen-to-world mapping as drag deltas.
            cameraVelocity = movedPlacement ? Vector3.zero : _deltaCameraVector(gesture.Velocity.x, gesture.Velocity.y);
            movedPlacement = false;
            doMove = true;
        }
    }

    //计算世界坐标下移动向量
    private Vector3 _deltaCameraVector(float deltaX, float deltaY)
    {
        // Rotates the screen delta by 67 degrees (PI / (180 / 67) in radians) and scales each axis
        // separately. The result is then multiplied by fov / 18, so the same swipe moves the
        // camera further when zoomed out: 1.33x at fov 24, 0.56x at fov 10.
        float sin = Mathf.Sin(Mathf.PI / (180.0f / 67.0f));
        float cos = Mathf.Cos(Mathf.PI / (180.0f / 67.0f));
        float sX = deltaX * sin - deltaY * cos;
        float sY = deltaX * cos + deltaY * sin;

        return new Vector3(sX / 16.8f, 0.0f, sY / 10.95f) * (Camera.main.fieldOfView / 18);
    }

    /// <summary>
    /// Returns true only when placement mode is active, the touch ray hits a collider, and
    /// MovePlacement accepts the hit point flattened to y = 0.
    /// </summary>
    private bool _movePlacement(float focusX, float focusY)
    {
        var worldSceneLogic = ObjectUtils.WorldSceneLogic();
        if (worldSceneLogic != null && worldSceneLogic.placeMode != PlaceMode.NONE)
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(new Vector3(focusX, focusY, 0));
            if (Physics.Raycast(ray, out hit))
            {
                return worldSceneLogic.MovePlacement(new Vector3(hit.point.x, 0.0f, hit.point.z));
            }
        }
        return false;
    }

    private void _endMovePlacement()
    {
        var worldSceneLogic = ObjectUtils.WorldSceneLogic();
        if (worldSceneLogic != null && worldSceneLogic.placeMode != PlaceMode.NONE)
        {
            worldSceneLogic.EndMovePlacement();
        }
    }

    //相机位置再调整
    public void AdjustCameraPosition(Vector2 min, Vector2 max)
    {
        float leftPadding = 50.0f;
        float rightPadding = 50.0f;
        float topPadding = 200.0f;
        float deltaX = 0.0f;
        float deltaY = 0.0f;
        float tabPadding = 100.0f;
        float minPadding = 30.0f;

        //左下角出去了
        if (min.x < leftPadding && min.y < tabPadding)
        {
            deltaX = leftPadding - min.x + minPadding;
            deltaY = -(tabPadding - min.y + tabPadding);
        }
        //右下角出去了
        else if (max.x > GRoot.inst.width - rightPadding && min.y < tabPadding)
        {
            deltaX = GRoot.inst.width - rightPadding - max.x - minPadding;
            deltaY = -(tabPadding - min.y + tabPadding);
        }
        //右上角出去了
        else if (max.x > GRoot.inst.width - rightPadding && max.y > GRoot.inst.height - topPadding)
        {
            deltaX = GRoot.inst.width - rightPadding - max.x - minPadding;
            deltaY = -(GRoot.inst.height - topPadding - max.y - tabPadding);
        }
        //左上角出去了
        else if (min.x < leftPadding && max.y > GRoot.inst.height - topPadding)
        {
            deltaX = leftPadding - min.x + minPadding;
            deltaY = -(GRoot.inst.height - topPadding - max.y) + tabPadding;
        }
        else
        {
            //左侧全超出
            if (min.x < 0)
            {
                deltaX = 0.0f - min.x + minPadding;
            }
            //右侧超出
            else if (max.x > GRoot.inst.width)
            {
                deltaX = GRoot.inst.width - max.x - minPadding;
            }

            //底部超出
            if (min.y < 0)
            {
                deltaY = min.y - tabPadding;
            }
            //顶部超出
            else if (max.y > GRoot.inst.height - 200)
            {
                deltaY = -(GRoot.inst.height - 200 - max.y) + tabPadding;
            }
        }

        //相机位置移动
        if (Math.Abs(deltaX) > float.Epsilon || Math.Abs(deltaY) > float.Epsilon)
        {
            Vector3 pos = Camera.main.transform.position;
            Vector3 posFrom = _local2world(new Vector2(min.x / 2 + max.x / 2, min.y / 2 + max.y / 2));
            Vector3 posTo = _local2world(new Vector2(min.x / 2 + max.x / 2, min.y / 2 + max.y / 2) + new Vector2(deltaX, -deltaY));
            // Keeps the camera height and shifts x and z by the world-space difference between the
            // rectangle's centre before and after the screen offset.
            Vector3 target = new Vector3(pos.x + posFrom.x - posTo.x, pos.y, pos.z + posFrom.z - posTo.z);
            Camera.main.transform.DOMove(target, 0.5f).OnComplete(() =>
            {
                GameNotification.Inst.SendNotifiaction(NotificationType.PAN_GESTURE_DONE, null);
            }).OnUpdate(() =>
            {
                if (UIManager)
                {
                    UIManager.ResetWorldUIPosition();
                }
            });
        }
    }

    //屏幕坐标转换成世界坐标
    private Vector3 _local2world(Vector2 pos)
    {
        // FairyGUI's origin is top-left and Unity's screen origin is bottom-left, hence the y
        // flip. z is the distance from the camera used for the unprojection.
        Vector3 point = GRoot.inst.LocalToGlobal(pos);
        point.z = 250;
        point.y = Screen.height - point.y;
        Vector3 world = Camera.main.ScreenToWorldPoint(point);

        return world;
    }

    //手势相关
    private void InitGesture()
    {
        //拖动
        GestureManager.Inst.PanCallback(PanGestureCallback);
        //双指缩放
        GestureManager.Inst.ScaleCallback(ScaleGestureCallback);
    }

    //计算摄像机看向中心落点坐标
    private Vector3 _centerPosition(Vector3 position)
    {
        // Uses the target's height to shift x up and z down, and keeps the camera's current
        // height.
        return new Vector3(position.x + centerPositionOffset.x + position.y, Camera.main.transform.position.y, position.z + centerPositionOffset.y - position.y);
    }

    //计算摄像机看向focus的坐标
    private Vector3 _focusPosition(Vector3 position)
    {
        return new Vector3(position.x + focusPositionOffset.x, position.y + focusPositionOffset.y, position.z + focusPositionOffset.z);
    }

    //跳转到position并居中
    public void GotoPosition(Vector3 position, TweenCallback callback = null)
    {
        Vector3 centerPosition = _centerPosition(position);
        // The duration comes from distance / 200. Under 0.01 (about 2 units) the camera jumps;
        // otherwise it is clamped to 0.1–0.5 s, so 60 units takes 0.3 s and 150 units takes 0.5 s.
        float weight = Vector3.Distance(centerPosition, Camera.main.transform.position) / 200.0f;
        if (weight < 0.01f)
        {
            Camera.main.transform.position = centerPosition;
            _enableWorldUI(true);
            if (callback != null)
                callback();
        }
        else
        {
            Sequence s = DOTween.Sequence();
            weight = Mathf.Clamp(weight, 0.1f, 0.5f);
            _enableWorldUI(false);
            s.Append(Camera.main.transform.DOMove(centerPosition, weight).SetEase(Ease.OutCubic));
            s.AppendCallback(() =>
            {
                _enableWorldUI(true);
                if (callback != null)
                    callback();
            });
        }
    }

    public float NormalFov
    {
        get
        {
            return normalFieldOfView;
        }
    }

    /// <summary>
    /// Not clamped to the pinch bounds. It also becomes the value UnFocusCamera restores.
    /// </summary>
    public void SetFieldOfView(float fieldOfView)
    {
        Camera.main.fieldOfView = fieldOfView;
        normalFieldOfView = Camera.main.fieldOfView;
    }

    /// <summary>
    /// Kills any running move tween on the camera first so the jump is not overridden. The field of
    /// view starts 0.5 above its target and eases down over 0.5 s.
    /// </summary>
    public void FocusCamera(Vector3 position, string bid = null, TweenCallback callback = null)
    {
        DOTween.Kill(Camera.main.transform);
        BlurCamera(false);

        normalCameraPosition = Camera.main.transform.position;
        Vector3 focusPosition;
        if (bid == null || !focusPositionDict.TryGetValue(bid, out focusPosition))
        {
            focusPosition = _focusPosition(position);
        }

        Camera.main.transform.position = focusPosition;

        Sequence s = DOTween.Sequence();
        float fov;
        if (bid == null || !focusFovDict.TryGetValue(bid, out fov))
        {
            fov = focusFov;
        }
        Camera.main.fieldOfView = fov + 0.5f;
        isFocus = true;
        s.Append(Camera.main.DOFieldOfView(fov, 0.5f).SetEase(Ease.OutQuad).OnUpdate(_resetWorldUI));
        s.AppendCallback(() =>
        {
            if (callback != null)
                callback();
        });
    }

    /// <summary>
    /// Does nothing unless focused. The animated path starts 0.5 below the saved field of view and
    /// runs the callback after the tween.
    /// </summary>
    public void UnFocusCamera(bool immediately, TweenCallback callback = null)
    {
        if (isFocus)
        {
            isFocus = false;
            if (immediately)
            {
                Camera.main.transform.position = normalCameraPosition;
                Camera.main.fieldOfView = normalFieldOfView;
                if (UIManager)
                {
                    UIManager.ResetWorldUIPosition();
                }
                if (callback != null)
                    callback();
            }
            else
            {
                Camera.main.transform.position = normalCameraPosition;
                Camera.main.fieldOfView = normalFieldOfView - 0.5f;
                Sequence s = DOTween.Sequence();
                s.Append(Camera.main.DOFieldOfView(normalFieldOfView, 0.5f).SetEase(Ease.OutQuad).OnUpdate(_resetWorldUI));
                s.AppendCallback(() =>
                {
                });
                if (callback != null)
                {
                    s.AppendCallback(callback);
                }
            }
        }
    }

    public void BlurCamera(bool blur)
    {
    }

    /// <summary>
    /// Each frame subtracts cameraDeceleration from the speed and keeps the direction. A release
    /// speed of 100 therefore stops after 10 frames.
    /// </summary>
    void Update()
    {
        float velocity = cameraVelocity.magnitude;
        if(velocity > float.Epsilon)
        {
            Vector3 target = Camera.main.transform.position + cameraVelocity * Time.deltaTime;
            Camera.main.transform.position = target;

            //速度递减
            velocity -= cameraDeceleration;
            velocity = Mathf.Max(0.0f, velocity);
            cameraVelocity = cameraVelocity.normalized * velocity;
        }
        else
        {
            //速度为0
            if (doMove)
            {
                doMove = false;
                GameNotification.Inst.SendNotifiaction(NotificationType.PAN_GESTURE_DONE, null);
                _enableMainUI(true);
            }
        }

        //不管有没有缓冲速度 拖动结束时位置能超出边界范围 缓冲结束重新调整边界
        if (doMove)
        {
            Vector3 target = Camera.main.transform.position;
            //相机移动范围做限制
            CheckCameraPosRange(ref target);
            Camera.main.transform.position = target;
        }
    }

    private void _touchMove()
    {
        if (Input.touchCount == 1)
        {
            LogUtils.D("test touch");
            
        }
    }

    /**
     * @brief
     * 根据节点是否显示 
     * 隐藏mainUI
     */
    private void _enableMainUI(bool enable)
    {
        if (sceneUI != null)
        {
            IView view = sceneUI.ui;
            view.GetUI().visible = enable;
            if (view is WorldMainView)
            {
                ((WorldMainView)view).LDTouchabel(enable);
            }
        }
        _enableWorldUI(enable);
    }

    /// <summary>
    /// Positions are recomputed before showing, because the camera may have moved while the UI was
    /// hidden.
    /// </summary>
    private void _enableWorldUI(bool enable)
    {
        if (worldUIPanel != null)
        {
            //设置true时重新计算万一角度变化了呢？
            if (enable)
            {
                UIManager.ResetWorldUIPosition();
            }
            worldUIPanel.ui.visible = enable;
        }
    }

    /// <summary>
    /// Called on every update of the field-of-view tweens. It is skipped while the world UI is
    /// hidden.
    /// </summary>
    private void _resetWorldUI()
    {
        //摄像机缩放时
        if(worldUIPanel != null && UIManager != null && worldUIPanel.ui.visible)
        {
            UIManager.ResetWorldUIPosition();
        }
    }

    /// <summary>
    /// Clamps x to the x limits and z to the y limits of minPosition and maxPosition. The height is
    /// left untouched.
    /// </summary>
    private void CheckCameraPosRange(ref Vector3 target)
    {
        if (maxPosition == Vector2.zero && minPosition == Vector2.zero)
        {
            return;
        }

        target.x = Mathf.Max(target.x, minPosition.x);
        target.x = Mathf.Min(target.x, maxPosition.x);
        target.z = Mathf.Max(target.z, minPosition.y);
        target.z = Mathf.Min(target.z, maxPosition.y);
    }

    /// <summary>
    /// Removes the gesture callbacks so GestureManager no longer calls into a destroyed camera
    /// controller.
    /// </summary>
    protected void OnDestroy()
    {
        if(GestureManager.Inst != null)
        {
            GestureManager.Inst.RemoveCallbacks();
        }
    }
}
