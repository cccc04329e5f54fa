/*
 * Turns raw touch input, read every frame in Update, into tap, pan and pinch-scale events. Each
 * kind goes to at most one registered callback. With one finger, a touch becomes a pan once any
 * move step exceeds 10 pixels on either axis; on release a pan reports a fling velocity, and
 * otherwise a tap ends. With two fingers, the scale is the ratio of the current finger distance to
 * the previous one. An idle timer, reset by touches or by ResetIdleTimeCount, sends a
 * LONG_TIME_IDLE notification after 50 seconds.
 */
using System;
using System.Collections.Generic;
using data;
using UnityEngine;

namespace manager
{
    //broadcast the event happens
    public class ScaleGesture
    {
        public float ScaleMultiplier { get; set; }
    }

    //broadcast the event happens
    public class PanGesture
    {
        public GestureState State { get; set; }

        public Vector2 Position { get; set; }

        public Vector2 DeltaPosition { get; set; }
        
        public Vector2 Velocity { get; set; }

    }

    public class TapGesture
    {
        public GestureState State { get; set; }

        public Vector2 Position { get; set; }

    }

    public class GestureManager : Manager
    {

        /// <summary>
        /// Holds one listener per gesture kind. Each setter replaces the previous listener, and a
        /// null listener means events of that kind are dropped.
        /// </summary>
        private Action<ScaleGesture> scaleCallback;
        private Action<PanGesture> panCallback;
        private Action<TapGesture> tapCallback;
        /// <summary>
        /// Created on first use and reused for every event, so a listener that stores the object
        /// sees its values overwritten by the next gesture.
        /// </summary>
        private ScaleGesture scaleGesture;
        private PanGesture panGesture;
        private TapGesture tapGesture;
        /// <summary>
        /// Seconds since the last one- or two-finger touch. When it passes 50, LONG_TIME_IDLE is
        /// sent and the count starts again.
        /// </summary>
        private float longIdleTimeCount;
        /// <summary>
        /// Holds per-move velocities in pixels per second, pushed during a pan. On release they are
        /// popped newest first when the release velocity is zero.
        /// </summary>
        private Stack<Vector2> velocityStack;
        /// <summary>
        /// Upper limit on how many stored velocities are popped while looking for a nonzero one.
        /// </summary>
        private const int velocityCheckNum = 10;
        /// <summary>
        /// Set when a one-finger move passes the 10-pixel threshold. It decides whether a release
        /// ends a pan or a tap.
        /// </summary>
        private bool isMoving;

        public void ResetIdleTimeCount()
        {
            longIdleTimeCount = 0;
        }
        
        public static GestureManager Inst
        {
            get { return GameSystem.Inst.GetManager<GestureManager>(); }
        }

        public void ScaleCallback(Action<ScaleGesture> _scaleCallback)
        {
            scaleCallback = _scaleCallback;
        }

        public void PanCallback(Action<PanGesture> _panCallback)
        {
            panCallback = _panCallback;
        }

        public void TapCallback(Action<TapGesture> _tapCallback)
        {
            tapCallback = _tapCallback;
        }

        /// <summary>
        /// Also resets the idle timer, so detaching the listeners counts as activity.
        /// </summary>
        public void RemoveCallbacks()
        {
            longIdleTimeCount = 0;
            scaleCallback = null;
            panCallback = null;
            tapCallback = null;
        }

        private void Awake()
        {
            velocityStack = new Stack<Vector2>();
        }

        private void Start()
        {
        }

        /// <summary>
        /// Fires POSSIBLE when a touch begins and ENDED on a release without a pan. A touch that
        /// turned into a pan never gets a tap ENDED.
        /// </summary>
        private void _callTap(GestureState state, Vector2 position)
        {
            if (tapGesture == null)
                tapGesture = new TapGesture();
            tapGesture.State = state;
            tapGesture.Position = position;

            if (tapCallback != null)
                tapCallback(tapGesture);
        }

        /// <summary>
        /// During a pan, velocity is zero and delta is the move step. At the end, delta is zero and
        /// velocity carries the fling speed.
        /// </summary>
        private void _callPan(GestureState state, Vector2 position, Vector2 deltaPosition, Vector2 velocity)
        {
            if (panGesture == null)
                panGesture = new PanGesture();
            panGesture.State = state;
            panGesture.Position = position;
            panGesture.DeltaPosition = deltaPosition;
            panGesture.Velocity = velocity;

            if (panCallback != null)
                panCallback(panGesture);
        }

        private void Update()
        {
            longIdleTimeCount += Time.deltaTime;
            // Example: at 30 frames per second, about 1500 untouched frames pass before the
            // notification.
            if (longIdleTimeCount > 50f)
            {
                longIdleTimeCount = 0;
                GameNotification.Inst.SendNotifiaction(NotificationType.LONG_TIME_IDLE, null);
            }

            // Only exactly one or two touches are handled. Three or more touches are ignored and
            // don't reset the idle timer.
            if (Input.touchCount == 1)
            {
                longIdleTimeCount = 0;
                var touch = Input.GetTouch(0);
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        isMoving = false;
                        _callTap(GestureState.POSSIBLE, touch.position);
                        break;
                    case TouchPhase.Moved:
                        //执行, 当deltaX or deltaY > 10
                        var deltaX = touch.deltaPosition.x;
                        var deltaY = touch.deltaPosition.y;
                        // Steps of 10 pixels or less on both axes are ignored, so small jitter
                        // neither starts nor moves a pan. Example: a step of (6, -12) passes
                        // because 12 > 10.
                        if (Math.Abs(deltaX) > 10 || Math.Abs(deltaY) > 10)
                        {
                            isMoving = true;
                            // Example: a step of (0, 20) pixels over a 0.05 second frame stores a
                            // velocity of (0, 400).
                            velocityStack.Push(touch.deltaPosition / touch.deltaTime);
                            _callPan(GestureState.EXECUTING, touch.position, touch.deltaPosition, Vector2.zero);
                        }
                        break;
                    case TouchPhase.Ended:
                        if (isMoving)
                        {
                            Vector2 velocity = touch.deltaPosition / touch.deltaTime;
                            //抬起时刻的速度可能为0，处理了速度为0的情况
                            for (var i = 0; Math.Abs(velocity.sqrMagnitude) < Single.Epsilon && velocityStack.Count > 0 && i < velocityCheckNum; ++i)
                            {
                                velocity = velocityStack.Pop();
                            }
                            // Emptied at every one-finger pan end, so stored velocities don't
                            // carry into the next pan.
                            velocityStack.Clear();
                            _callPan(GestureState.ENDED, touch.position, Vector2.zero, velocity);
                        }
                        else
                        {
                            _callTap(GestureState.ENDED, touch.position);
                        }
                        
                        break;
                }
            }
            else if(Input.touchCount == 2 && scaleCallback != null)
            {
                longIdleTimeCount = 0;
                Touch touchZero = Input.GetTouch(0);
                Touch touchOne = Input.GetTouch(1);
                // Rebuilds each finger's previous position from this frame's delta, so finger
                // spacing is compared across a single frame.
                Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
                Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

                float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
                float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

                if (scaleGesture == null)
                    scaleGesture = new ScaleGesture();


                // Example: fingers 200 pixels apart last frame and 220 now give a multiplier of
                // 1.1. A zero distance is skipped so there is no division by zero.
                if (prevTouchDeltaMag > 0 && touchDeltaMag > 0)
                {
                    scaleGesture.ScaleMultiplier = touchDeltaMag / prevTouchDeltaMag;
                    scaleCallback(scaleGesture);
                }

                //抬起一只手也需要将缓存清掉
                if (touchZero.phase == TouchPhase.Ended && isMoving)
                {
                    velocityStack.Clear();
                    _callPan(GestureState.ENDED, touchZero.position, Vector2.zero, touchZero.deltaPosition / touchZero.deltaTime);
                }
            }


          

        }

       
    }
}
