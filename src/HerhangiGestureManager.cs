/*
 * Turns raw touch input into tap, finger down, finger up, drag and swipe events, delivered through
 * static events. Adding any handler runs AdditionControl, which creates a single persistent
 * manager object if none exists. Each frame Update reads every touch, keeps per-finger state in
 * _touchDatum from the Began phase until release, and raises events through the Fire methods. The
 * Direction field picks whether swipes are judged on the x or the y axis.
 */
using System.Collections.Generic;
using UnityEngine;

public class HerhangiGestureManager : MonoBehaviour
{
    /// <summary>
    /// The one manager object; Awake sets it and destroys any later copy.
    /// </summary>
    private static GameObject _instance;

    /// <summary>
    /// Axis used for swipe direction, swipe failure and swipe velocity; drags themselves are
    /// reported on both axes.
    /// </summary>
    public Directions Direction;

    // EVENTS
    public delegate void TapEventHandler(int fingerId, Vector2 fingerPos);
    public delegate void DragBeginEventHandler(int fingerId, Vector2 fingerPos, Vector2 startPos);
    public delegate void DragMoveEventHandler(int fingerId, Vector2 fingerPos, Vector2 delta);
    public delegate void DragEndEventHandler(int fingerId, Vector2 fingerPos);
    public delegate void SwipeEventHandler(int fingerId, Vector2 startPos, SwipeDirection direction, float velocity);

    /// <summary>
    /// Private backing events; the public accessors below add to them and make sure a manager
    /// exists.
    /// </summary>
    private static event TapEventHandler OnTapEvent;
    private static event TapEventHandler OnFingerDownEvent;
    private static event TapEventHandler OnFingerUpEvent;
    private static event DragBeginEventHandler OnDragBeginEvent;
    private static event DragMoveEventHandler OnDragMoveEvent;
    private static event DragEndEventHandler OnDragEndEvent;
    private static event SwipeEventHandler OnSwipeEvent;

    public static event TapEventHandler OnTap
    {
        // Subscribing is what brings the manager into being, so callers only have to subscribe;
        // removing a handler leaves the manager running.
        add { OnTapEvent += value; AdditionControl(); }
        remove { OnTapEvent -= value; }
    }

    public static event TapEventHandler OnFingerDown
    {
        add { OnFingerDownEvent += value; AdditionControl(); }
        remove { OnFingerDownEvent -= value; }
    }

    public static event TapEventHandler OnFingerUp
    {
        add { OnFingerUpEvent += value; AdditionControl(); }
        remove { OnFingerUpEvent -= value; }
    }

    public static event DragBeginEventHandler OnDragBegin
    {
        add { OnDragBeginEvent += value; AdditionControl(); }
        remove { OnDragBeginEvent -= value; }
    }

    public static event DragMoveEventHandler OnDragMove
    {
        add { OnDragMoveEvent += value; AdditionControl(); }
        remove { OnDragMoveEvent -= value; }
    }

    public static event DragEndEventHandler OnDragEnd
    {
        add { OnDragEndEvent += value; AdditionControl(); }
        remove { OnDragEndEvent -= value; }
    }

    public static event SwipeEventHandler OnSwipe
    {
        add { OnSwipeEvent += value; AdditionControl(); }
        remove { OnSwipeEvent -= value; }
    }

    private void FireOnTapEvent(int fingerId, Vector2 fingerPos)
    {
        // The null check covers an event with no subscribers.
        if (OnTapEvent != null)
            OnTapEvent(fingerId, fingerPos);
    }

    private void FireOnFingerDownEvent(int fingerId, Vector2 fingerPos)
    {
        if (OnFingerDownEvent != null)
            OnFingerDownEvent(fingerId, fingerPos);
    }

    private void FireOnFingerUpEvent(int fingerId, Vector2 fingerPos)
    {
        if (OnFingerUpEvent != null)
            OnFingerUpEvent(fingerId, fingerPos);
    }

    private void FireOnDragBeginEvent(int fingerId, Vector2 fingerPos, Vector2 startPos)
    {
        if (OnDragBeginEvent != null)
            OnDragBeginEvent(fingerId, fingerPos, startPos);
    }

    private void FireOnDragMoveEvent(int fingerId, Vector2 fingerPos, Vector2 delta)
    {
        if (OnDragMoveEvent != null)
            OnDragMoveEvent(fingerId, fingerPos, delta);
    }

    private void FireOnDragEndEvent(int fingerId, Vector2 fingerPos)
    {
        if (OnDragEndEvent != null)
            OnDragEndEvent(fingerId, fingerPos);
    }

    private void FireOnSwipeEvent(int fingerId, Vector2 startPos, SwipeDirection direction, float velocity)
    {
        if (OnSwipeEvent != null)
            OnSwipeEvent(fingerId, startPos, direction, velocity);
    }

    private static void AdditionControl()
    {
        // AddComponent runs Awake at once, which sets _instance, so the check after this one sees
        // the new object.
        if (_instance == null)
        {
            GameObject managerObject = new GameObject("_HerhangiGestureManager");
            managerObject.AddComponent<HerhangiGestureManager>();
        }

        // Reactivates the manager object in case it was deactivated.
        if (_instance != null)
            _instance.SetActive(true);
    }

    private void Awake()
    {
        if (_instance != null)
        {
            // A second manager removes itself so only one reads touches.
            DestroyImmediate(gameObject);
            return;
        }

        _instance = gameObject;
        // Survives scene loads so the static events keep a source.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Per-finger gesture state keyed by the touch's fingerId; an entry lives from Began until
    /// Ended or Canceled.
    /// </summary>
    private readonly Dictionary<int, HerhangiGestureManagerTouch> _touchDatum = new Dictionary<int, HerhangiGestureManagerTouch>();

    private void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);

            int fingerId = touch.fingerId;

            // A touch not yet tracked is only picked up in its Began phase; otherwise it is
            // ignored.
            if (_touchDatum.ContainsKey(fingerId))
            {
                HerhangiGestureManagerTouch gestureTouch = _touchDatum[fingerId];

                gestureTouch.TouchPoint = touch.position;
                // DeltaMove is measured from PrevPoint, which only advances when a drag event
                // fires, so before a drag it is the whole offset from the start point.
                gestureTouch.DeltaMove = gestureTouch.TouchPoint - gestureTouch.PrevPoint;

                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    gestureTouch.IsTouchDown = false;

                    // A touch that never passed the move threshold counts as a tap at its start
                    // point; one that did ends a drag and may also be a swipe.
                    if (gestureTouch.IsMoved)
                    {
                        FireOnDragEndEvent(fingerId, gestureTouch.TouchPoint);

                        // A swipe needs no reversal and a movement within 1 s of release. Velocity
                        // is travel along the chosen axis over total touch time: 300 px in 0.5 s
                        // gives 600.
                        if (!gestureTouch.IsSwipeFailed && Time.time - gestureTouch.LastMoveTime <= 1f)
                            FireOnSwipeEvent(fingerId, gestureTouch.StartPoint, gestureTouch.SwipeDirection, (Direction == Directions.Horizontal ? gestureTouch.TouchPoint.x - gestureTouch.StartPoint.x : gestureTouch.TouchPoint.y - gestureTouch.StartPoint.y) / (Time.time - gestureTouch.StartTime));
                    }
                    else
                        FireOnTapEvent(fingerId, gestureTouch.StartPoint);

                    // Finger up fires after the tap or drag end for every released touch, and the
                    // entry is then dropped so the fingerId can be reused.
                    FireOnFingerUpEvent(fingerId, gestureTouch.TouchPoint);

                    _touchDatum.Remove(fingerId);

                    // The remaining touches of this frame are still handled.
                    continue;
                }

                if (!gestureTouch.IsMoved)
                {
                    // Move threshold: squared distance 40, about 6.3 px. A move of (5, 5) gives 50
                    // and begins a drag; (4, 4) gives 32 and does not.
                    if (gestureTouch.DeltaMove.sqrMagnitude >= 40f)
                    {
                        // The swipe direction is fixed from the sign of this first movement on the
                        // chosen axis; a zero x on the horizontal axis counts as Left.
                        if (Direction == Directions.Horizontal)
                            gestureTouch.SwipeDirection = gestureTouch.DeltaMove.x > 0f ? SwipeDirection.Right : SwipeDirection.Left;
                        else
                            gestureTouch.SwipeDirection = gestureTouch.DeltaMove.y > 0f ? SwipeDirection.Up : SwipeDirection.Down;

                        gestureTouch.LastMoveTime = Time.time;
                        FireOnDragBeginEvent(fingerId, gestureTouch.TouchPoint, gestureTouch.StartPoint);
                        gestureTouch.PrevPoint = gestureTouch.TouchPoint;
                        gestureTouch.IsMoved = true;
                    }
                }
                else
                {
                    // After a drag begins, every frame with any movement fires a drag move,
                    // whether or not the swipe has failed.
                    if (gestureTouch.DeltaMove.sqrMagnitude > 0f)
                    {
                        if (!gestureTouch.IsSwipeFailed)
                        {
                            if (Direction == Directions.Horizontal)
                            {
                                // Moving back against the swipe direction, or pausing more than 1
                                // s between moves, fails the swipe for good while the drag
                                // continues.
                                if ((gestureTouch.SwipeDirection == SwipeDirection.Right && gestureTouch.DeltaMove.x < 0f)
                                    || (gestureTouch.SwipeDirection == SwipeDirection.Left && gestureTouch.DeltaMove.x > 0f)
                                    || Time.time - gestureTouch.LastMoveTime > 1f)
                                    gestureTouch.IsSwipeFailed = true;
                            }
                            else if (Direction == Directions.Vertical)
                            {
                                if ((gestureTouch.SwipeDirection == SwipeDirection.Up && gestureTouch.DeltaMove.y < 0f)
                                    || (gestureTouch.SwipeDirection == SwipeDirection.Down && gestureTouch.DeltaMove.y > 0f)
                                    || Time.time - gestureTouch.LastMoveTime > 1f)
                                    gestureTouch.IsSwipeFailed = true;
                            }

                            // Only updated while the swipe is still possible, since a failed swipe
                            // no longer checks the gap.
                            gestureTouch.LastMoveTime = Time.time;
                        }

                        FireOnDragMoveEvent(fingerId, gestureTouch.TouchPoint, gestureTouch.DeltaMove);
                        gestureTouch.PrevPoint = gestureTouch.TouchPoint;
                    }
                }
            }
            else if (touch.phase == TouchPhase.Began)
            {
                // A new touch starts at rest, not moved and swipe not failed, with PrevPoint at
                // the start so the first DeltaMove is the offset from it.
                HerhangiGestureManagerTouch gestureTouch = new HerhangiGestureManagerTouch();
                gestureTouch.StartTime = Time.time;
                gestureTouch.StartPoint = touch.position;
                gestureTouch.PrevPoint = touch.position;
                gestureTouch.IsSwipeFailed = false;
                gestureTouch.IsTouchDown = true;
                gestureTouch.IsMoved = false;
                _touchDatum.Add(fingerId, gestureTouch);
                FireOnFingerDownEvent(fingerId, gestureTouch.StartPoint);
            }
        }
    }

    /// <summary>
    /// Mutable per-finger record; being a class, edits through the dictionary lookup change the
    /// stored entry.
    /// </summary>
    private class HerhangiGestureManagerTouch
    {
        public Vector2 StartPoint;
        public Vector2 PrevPoint;
        public Vector2 TouchPoint;
        public Vector2 DeltaMove;

        public bool IsTouchDown;
        public bool IsMoved;

        /// <summary>
        /// Chosen once when a drag begins; IsSwipeFailed latches true once the swipe rule breaks.
        /// </summary>
        public SwipeDirection SwipeDirection;
        public bool IsSwipeFailed;

        /// <summary>
        /// Times come from Time.time in seconds; LastMoveTime is the last frame a movement counted
        /// toward the swipe.
        /// </summary>
        public float StartTime;
        public float LastMoveTime;
    }
}
