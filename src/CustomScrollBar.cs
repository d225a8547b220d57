/*
 * Drives a scroll bar made of a background and a foreground UISprite. It keeps a 0–1 scroll value
 * and a 0–1 bar size, and lays out the foreground inside the background to match them. Setters
 * that affect layout set a dirty flag, and Update checks it each frame to run ForceUpdate, so
 * several changes in one frame cost one layout pass. Start hooks press and drag handlers onto each
 * sprite that has a collider; they cast the touch onto the bar's plane, turn the hit into a scroll
 * value through CenterOnPos, and forward the event to an optional ScrollBarReceiveEvent.
 */
using UnityEngine;

/// <summary>
/// This is an example script that can be attached to scroll bars.
/// </summary>

[ExecuteInEditMode]
public class CustomScrollBar : MonoBehaviour
{
    public enum Direction
    {
        Horizontal,
        Vertical,
    }

    public delegate void OnScrollBarChange(CustomScrollBar sb);
    public delegate void OnDragFinished();

    /// <summary>
    /// These are serialized but hidden from the Inspector; change them through the properties so
    /// the dirty flag gets set.
    /// </summary>
    [SerializeField][HideInInspector] private UISprite mBG;
    [SerializeField][HideInInspector] private UISprite mFG;
    [HideInInspector][SerializeField] private Direction mDir = Direction.Horizontal;
    [SerializeField][HideInInspector] private bool mInverted = false;
    [SerializeField][HideInInspector] private float mSize = 1f;
    [SerializeField][HideInInspector] private float mScroll = 0f;

    private Transform mTrans;
    /// <summary>
    /// Setters raise this when the layout is stale; ForceUpdate lowers it again.
    /// </summary>
    private bool mIsDirty = false;
    private Camera mCam;
    /// <summary>
    /// Screen position of the foreground's center, taken when the foreground is pressed. Drags add
    /// the touch's total delta to it, so the bar moves by the drag distance instead of snapping its
    /// center to the finger.
    /// </summary>
    private Vector2 mScreenPos = Vector2.zero;
    /// <summary>
    /// Receives every press and drag after this script handles it; Start looks it up on this
    /// GameObject when it is left unassigned.
    /// </summary>
    public ScrollBarReceiveEvent eventClassObj;
    /// <summary>
    /// Notification sent out when the scroll bar's value changes.
    /// </summary>

    public OnScrollBarChange onChange;
    /// <summary>
    /// Fires when a press on either sprite is released.
    /// </summary>
    public OnDragFinished onDragFinished;

    /// <summary>
    /// Convenience function that caches the transform.
    /// </summary>

    public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

    /// <summary>
    /// Convenience function that caches the camera.
    /// </summary>

    public Camera cachedCamera { get { if (mCam == null) mCam = NGUITools.FindCameraForLayer(gameObject.layer); return mCam; } }

    /// <summary>
    /// Background widget.
    /// </summary>

    public UISprite background { get { return mBG; } set { if (mBG != value) { mBG = value; mIsDirty = true; } } }

    /// <summary>
    /// Foreground widget.
    /// </summary>

    public UISprite foreground { get { return mFG; } set { if (mFG != value) { mFG = value; mIsDirty = true; } } }

    /// <summary>
    /// Direction the bar will fill in.
    /// </summary>

    public Direction direction
    {
        get
        {
            return mDir;
        }
        // A new direction swaps the background's x and y scale when its long side doesn't match,
        // e.g. a 200×20 background set to Vertical becomes 20×200. A square background is left
        // alone.
        set
        {
            if (mDir != value)
            {
                mDir = value;
                mIsDirty = true;

                if (mBG != null)
                {
                    Transform t = mBG.cachedTransform;
                    Vector3 scale = t.localScale;

                    if (mDir == Direction.Vertical && scale.x > scale.y ||
                        mDir == Direction.Horizontal && scale.x < scale.y)
                    {
                        float x = scale.x;
                        scale.x = scale.y;
                        scale.y = x;
                        t.localScale = scale;
                        // Lays out the foreground at once against the reshaped background.
                        ForceUpdate();

                        // Colliders are rebuilt only on sprites that already have one, so their
                        // hit areas follow the swapped scale.
                        if (mBG.collider != null) NGUITools.AddWidgetCollider(mBG.gameObject);
                        if (mFG.collider != null) NGUITools.AddWidgetCollider(mFG.gameObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Invert the scroll bar's value.
    /// </summary>

    public bool inverted { get { return mInverted; } set { if (mInverted != value) { mInverted = value; mIsDirty = true; } } }

    /// <summary>
    /// Scroll bar's current value.
    /// </summary>

    public float scrollValue
    {
        get
        {
            return mScroll;
        }
        set
        {
            // The value is clamped before the comparison, so setting 1.5 while already at 1
            // changes nothing and fires no onChange.
            float val = Mathf.Clamp01(value);

            if (mScroll != val)
            {
                mScroll = val;
                mIsDirty = true;
                if (onChange != null) onChange(this);
            }
        }
    }

    /// <summary>
    /// Size of the foreground bar, 0-1 range.
    /// </summary>

    public float barSize
    {
        get
        {
            return mSize;
        }
        set
        {
            // Uses the same clamp and change test as scrollValue, and a real change also notifies
            // onChange listeners.
            float val = Mathf.Clamp01(value);

            if (mSize != val)
            {
                mSize = val;
                mIsDirty = true;
                if (onChange != null) onChange(this);
            }
        }
    }

    /// <summary>
    /// Adjust the scroll bar's alpha, affecting both foreground and background automatically.
    /// </summary>

    public float alpha
    {
        get
        {
            // The foreground's alpha is read first, then the background's, and 0 is returned when
            // neither sprite is set.
            if (mFG != null) return mFG.alpha;
            if (mBG != null) return mBG.alpha;
            return 0f;
        }
        set
        {
            if (mFG != null)
            {
                mFG.alpha = value;
                // A sprite is deactivated once its alpha is 0.001 or lower, and reactivated when
                // the alpha is raised above that.
                NGUITools.SetActiveSelf(mFG.gameObject, mFG.alpha > 0.001f);
            }

            if (mBG != null)
            {
                mBG.alpha = value;
                NGUITools.SetActiveSelf(mBG.gameObject, mBG.alpha > 0.001f);
            }
        }
    }

    /// <summary>
    /// Center the scroll bar on the specified local position.
    /// </summary>
    void CenterOnPos(Vector2 localPos)
    {
        // Both sprites are needed to measure the track the foreground can travel.
        if (mBG == null || mFG == null) return;

        Bounds bgBounds = NGUIMath.CalculateRelativeInnerBounds(cachedTransform, mBG);
        Bounds fgBounds = NGUIMath.CalculateRelativeInnerBounds(cachedTransform, mFG);

        if (mDir == Direction.Horizontal)
        {
            // front is how far the foreground can travel, and min is the leftmost position of its
            // center. For a background 200 wide centered at 100 with a 50-wide foreground, front
            // is 150 and min is 25. A touch at x 100 then gives (100-25)/150 = 0.5, and touches
            // past either end are clamped by scrollValue.
            float front = bgBounds.size.x - fgBounds.size.x;
            float offset = front * 0.5f;
            float min = bgBounds.center.x - offset;

            // When the foreground fills the whole track, front is 0 and the value is forced to 0
            // instead of dividing by zero.
            float val = (front > 0f) ? (localPos.x - min) / front : 0f;
            scrollValue = mInverted ? 1f - val : val;
        }
        else
        {
            float front = bgBounds.size.y - fgBounds.size.y;
            float offset = front * 0.5f;
            float min = bgBounds.center.y - offset;

            // The vertical value is flipped, so a touch at the top end of the track gives 0 and
            // one at the bottom end gives 1.
            float val = (front > 0f) ? 1f - (localPos.y - min) / front : 0f;
            scrollValue = mInverted ? 1f - val : val;
        }
    }

    /// <summary>
    /// Reposition the scroll bar.
    /// </summary>

    void Reposition(Vector2 screenPos)
    {
        Transform trans = cachedTransform;
        // The plane has the bar's backward-facing normal and passes through the bar. The camera
        // ray from the screen point is cast onto it and the hit is converted into this transform's
        // local space. If the ray misses, for example when it is parallel to the plane, the value
        // is left unchanged.
        Plane plane = new Plane(trans.rotation * Vector3.back, trans.position);
        float dist;
        Ray ray = cachedCamera.ScreenPointToRay(screenPos);

        if (plane.Raycast(ray, out dist))
        {
            CenterOnPos(trans.InverseTransformPoint(ray.GetPoint(dist)));
        }
    }

    /// <summary>
    /// Handle the press event.
    /// </summary>

    void OnPressBackground(GameObject go, bool isPressed)
    {
        // Press and release both move the bar to the touch, and only the release fires
        // onDragFinished.
        mCam = UICamera.currentCamera;
        Reposition(UICamera.lastTouchPosition);


        if (!isPressed && onDragFinished != null)
        {
            onDragFinished();
        }

        if (eventClassObj != null)
        {
            eventClassObj.OnPressBarBG(go, isPressed);
        }

    }

    /// <summary>
    /// Drag the scroll bar.
    /// </summary>

    void OnDragBackground(GameObject go, Vector2 delta)
    {
        mCam = UICamera.currentCamera;
        Reposition(UICamera.lastTouchPosition);
        if (eventClassObj != null)
        {
            eventClassObj.OnDragBarBG(go, delta);
        }
    }

    /// <summary>
    /// Handle the press event.
    /// </summary>

    void OnPressForeground(GameObject go, bool isPressed)
    {
        if (isPressed)
        {
            mCam = UICamera.currentCamera;
            // Only the grab point is recorded here; unlike the background, pressing the foreground
            // does not move the bar.
            Bounds b = NGUIMath.CalculateAbsoluteWidgetBounds(mFG.cachedTransform);
            mScreenPos = mCam.WorldToScreenPoint(b.center);
        }
        else if (onDragFinished != null)
        {
            onDragFinished();
        }

        if (eventClassObj != null)
        {
            eventClassObj.OnPressBarHK(go, isPressed);
        }
    }

    /// <summary>
    /// Drag the scroll bar.
    /// </summary>

    void OnDragForeground(GameObject go, Vector2 delta)
    {
        mCam = UICamera.currentCamera;
        // The drag is applied from the grab point, e.g. grabbed at (300, 40) and dragged 50 right
        // gives (350, 40).
        Reposition(mScreenPos + UICamera.currentTouch.totalDelta);

        if (eventClassObj != null)
        {
            eventClassObj.OnDragBarHK(go, delta);
        }
    }

    /// <summary>
    /// Register the event listeners.
    /// </summary>

    void Start()
    {
        if (eventClassObj == null)
        {
            eventClassObj = GetComponent<ScrollBarReceiveEvent>();
        }

        // Handlers are attached only to sprites that carry a collider, because UIEventListener
        // gets its input through colliders.
        if (background != null && background.collider != null)
        {
            UIEventListener bg = UIEventListener.Get(background.gameObject);
            bg.onPress += OnPressBackground;
            bg.onDrag += OnDragBackground;
        }

        if (foreground != null && foreground.collider != null)
        {
            UIEventListener fg = UIEventListener.Get(foreground.gameObject);
            fg.onPress += OnPressForeground;
            fg.onDrag += OnDragForeground;
        }

        // Lays the bar out once at startup without waiting for the dirty flag.
        ForceUpdate();
    }

    /// <summary>
    /// Update the graphics.
    /// </summary>

    void Update()
    {
        if (mIsDirty) ForceUpdate();
    }

    /// <summary>
    /// Immediately update the position of the graphical elements whether the OnChange event was fired or not.
    /// </summary>

    public void ForceUpdate()
    {
        // The flag is cleared up front. The layout below writes fields directly rather than
        // through setters, so it neither raises the flag again nor fires onChange.
        mIsDirty = false;

        if (mBG != null && mFG != null)
        {
            // The fields are clamped here as well, because serialized values can arrive without
            // passing through the setters.
            mSize = Mathf.Clamp01(mSize);
            mScroll = Mathf.Clamp01(mScroll);
            Vector4 bgPad = mBG.border;
            Vector4 fgPad = mFG.border;
            // bgPadding is the background's inner size: its scale minus the x and z borders, and
            // minus the y and w borders, never below 0. For example, a 200×20 scale with borders
            // of 4 gives 192×12.
            Vector2 bgPadding = new Vector2(Mathf.Max(0f, mBG.cachedTransform.localScale.x - bgPad.x - bgPad.z),
                                            Mathf.Max(0f, mBG.cachedTransform.localScale.y - bgPad.y - bgPad.w));

            // val is the effective scroll position after inversion and drives the foreground
            // offset below.
            float val = mInverted ? 1f - mScroll : mScroll;

            if (mDir == Direction.Horizontal)
            {
                // The foreground keeps the full inner height and takes mSize of the inner width;
                // with 192×12 inner and mSize 0.25, it is 48×12.
                Vector2 fgSize = new Vector2(bgPadding.x * mSize, bgPadding.y);

                mFG.pivot = UIWidget.Pivot.Left;  //加这2行，修复主角血条位置问题 
                mBG.pivot = UIWidget.Pivot.Left;
                // The background sits at the origin. The foreground's x then starts at the
                // background's inner edge and moves by the slack times val: with 192 inner, a
                // 48-wide bar, val 0.5 and equal borders, it sits 72 in.
                mBG.cachedTransform.localPosition = Vector3.zero;

                // Foreground bar - should be slightly smaller than the background bar
                mFG.cachedTransform.localPosition = new Vector3(bgPad.x - fgPad.x + (bgPadding.x - fgSize.x) * val, 0f);
                // The foreground's own borders are added back to its scale so that its inner area
                // equals fgSize.
                mFG.cachedTransform.localScale = new Vector3(fgSize.x + fgPad.x + fgPad.z,
                                                    fgSize.y + fgPad.y + fgPad.w, 1f);

                // MakePixelPerfect is skipped when val lies within 0.001 of either end.
                if (val < 0.999f && val > 0.001f)
                {
                    mFG.MakePixelPerfect();
                }
            }
            else
            {
                // Vertical layout mirrors the horizontal one: full inner width, mSize of the inner
                // height, top pivots, and the foreground moves downward as val grows.
                Vector2 fgSize = new Vector2(bgPadding.x, bgPadding.y * mSize);

                mFG.pivot = UIWidget.Pivot.Top;  //加这2行，修复主角血条位置问题 
                mBG.pivot = UIWidget.Pivot.Top;
                mBG.cachedTransform.localPosition = Vector3.zero;

                // Foreground bar - should be slightly smaller than the background bar
                mFG.cachedTransform.localPosition = new Vector3(0f, -bgPad.y + fgPad.y - (bgPadding.y - fgSize.y) * val);
                mFG.cachedTransform.localScale = new Vector3(fgSize.x + fgPad.x + fgPad.z,
                                                    fgSize.y + fgPad.y + fgPad.w, 1f);

                if (val < 0.999f && val > 0.001f)
                {
                    mFG.MakePixelPerfect();
                }
            }
        }
    }
}
