using UnityEngine;

/// <summary>
/// 摄像机拖动的惯性移动
/// </summary>
public class CameraMoveInertiaBehaviour : MonoBehaviour
{
    public delegate void OnInertiaMove(Vector3 offset);

    /// <summary>
    /// Receives an absolute world position, not a delta.
    /// </summary>
    public OnInertiaMove onInertiaMoveHandler;

    /// <summary>
    /// Whether to apply inertia when the item is let go.
    /// </summary>
    public bool m_Inertia = true;

	/// <summary>
	/// Velocity from 0-1.
	/// </summary>
	public float velocityLimit = 0.1f;

    /// <summary>
    /// Rate at which the item will slow down when inertia happens. Lower is quicker, higher is slower.
    /// </summary>
    float m_DecelerationRate = 0.135f;

    /// <summary>
    /// Holds the current velocity of the object being dragged.
    /// </summary>
    Vector2 m_Velocity;

    /// <summary>
    /// Whether the item is currently being dragged.
    /// </summary>
    public bool m_Dragging;

    /// <summary>
    /// The position of the item when you first started dragging it.
    /// </summary>
    Vector3 m_DragStartPosition;

    /// <summary>
    /// The position of the item between the previous frame and this frame.
    /// </summary>
    Vector3 m_PrevPosition;

    Vector3 m_DragStartScreenPos = Vector3.zero;

    /// <summary>
    /// Kill the element's current velocity. This can be useful if you quickly want to stop the element after it's been swiped.
    /// </summary>
    public virtual void StopMovement()
    {
        m_Velocity = Vector2.zero;
    }

    /// <summary>
    /// Begin dragging the item.
    /// </summary>
    public void OnBeginDrag(Vector3 screenPoint)
    {
        if (!enabled)
            return;
        m_Dragging = true;
        m_DragStartScreenPos = screenPoint;
        m_DragStartPosition = transform.position;

    }

    public void OnDrag(Vector3 screenPoint)
    {
        // The target is measured from where the drag began, not from the last frame, so it does
        // not drift. Subtracting the offset moves the camera against the finger, so the view
        // follows it.
        if (!enabled)
            return;
        Vector3 vDragStartPosition = Camera.main.ScreenToWorldPoint(m_DragStartScreenPos);
        Vector3 vDragPosition = Camera.main.ScreenToWorldPoint(screenPoint);

        Vector3 vOffset = vDragPosition - vDragStartPosition;

        Vector3 newPos = m_DragStartPosition - vOffset;

        SetPosition(newPos);
    }

    /// <summary>
    /// Not gated on enabled, so a drag always ends even if the component was disabled mid-drag.
    /// </summary>
    public void OnEndDrag(Vector3 screenPos)
    {
        m_Dragging = false;
    }

    /// <summary>
    /// Apply inertia and track the velocity every frame.
    /// </summary>

    void LateUpdate()
    {
        // Unscaled time keeps the glide going while Time.timeScale is 0.
        var deltaTime = Time.unscaledDeltaTime;
        Vector3 offset = transform.position;

        // Apply inertia if applicable
        if (!m_Dragging)
        {
            if (m_Velocity != Vector2.zero)
            {
                // Only x and y carry velocity; z is never moved.
                for (int i = 0; i < 2; i++)
                {
                    m_Velocity[i] *= Mathf.Pow(m_DecelerationRate, deltaTime);
                    // Snapping small components to zero is what ends the glide, since the loop
                    // only runs while velocity is nonzero.
                    if (Mathf.Abs(m_Velocity[i]) < velocityLimit)
                        m_Velocity[i] = 0f;
                    offset[i] += m_Velocity[i] * deltaTime;
                }

                SetPosition(offset);
            }
        }

        // Track the velocity while dragging
        if (m_Dragging && m_Inertia)
        {
            // This measures transform.position, so velocity only builds up if the handler actually
            // moves this transform.
            Vector3 newVelocity = (offset - m_PrevPosition) / deltaTime;
            // Smoothed toward the latest sample. At 0.016 s per frame the new sample weighs 0.16.
            m_Velocity = Vector3.Lerp((Vector3) m_Velocity, newVelocity, deltaTime * 10);

        }

        // Updated every frame, including while not dragging, so the first drag frame is compared
        // against the previous frame.
        m_PrevPosition = offset;
    }

    /// <summary>
    /// Move the item.
    /// </summary>
    private void SetPosition(Vector3 position)
    {
        if (onInertiaMoveHandler != null)
            onInertiaMoveHandler(position);
    }

    public void Reset()
    {
        StopMovement();
    }
}


/// <summary>
/// momentum巷器 针对摄像机移动采用的体验更简单的移动方式
/// </summary>
public class CameraMoveMomentumBehaviour : MonoBehaviour
{
    public delegate void OnMomentumMove(Vector3 offset);

    public OnMomentumMove onMomentumMoveHandler;

    /// <summary>
    /// cached transform
    /// </summary>
    private Transform mTrans;


    /// <summary>
    /// Momentum amount applied to scrollbar when releasing mouse/touch event.
    /// This is the amount of velocity gained per pixel of mouse/touch movement.
    /// </summary>
    public float momentumAmount = 35f;

    /// <summary>
    /// Dampening strength applied to the momentum.
    /// </summary>
    public float dampenStrength = 1f;


    public float moveFactor = 0.03f;

    /// <summary>
    /// Movement of the scrollbar as a result of touch gestures.
    /// </summary>
    private Vector3 mMomentum = Vector3.zero;

    /// <summary>
    /// Spring the scroll bar if it falls outside of its bounds.
    /// </summary>
    private float mScroll = 1f;

    /// <summary>
    /// Cache the transform.
    /// </summary>
    void Awake()
    {
        mTrans = transform;
    }

    /// <summary>
    /// Inertia move
    /// </summary>
    public void Activate(Vector2 screenDelta)
    {
        enabled = true;

        Vector3 vDelta = new Vector3(screenDelta.x, screenDelta.y, 0);

        // Calculate the new momentum
        mMomentum = Vector3.Lerp(mMomentum, mMomentum + vDelta * (0.01f * momentumAmount), 0.67f);
    }

    public void Deactivate()
    {
        enabled = false;
        // Nothing here sets mScroll back to 1, so the pull-back below only applies before the
        // first Deactivate.
        mScroll = 0;
        mMomentum = Vector3.zero;
    }

    /// <summary>
    /// Apply momentum, if possible.
    /// </summary>
    void LateUpdate()
    {
        float delta = Time.deltaTime;
        // Once momentum falls under this threshold the component disables itself, and LateUpdate
        // stops until Activate.
        if (mMomentum.magnitude > 0.0001f)
        {
            mMomentum -= mTrans.TransformDirection(new Vector3(mScroll * 0.05f, mScroll * 0.05f, 0));
            mScroll = UIMath.SpringLerp(mScroll, 0, 20f, delta);

            // A per-frame delta, unlike the absolute position sent by the inertia behaviour.
            Vector3 offset = UIMath.SpringDampen(ref mMomentum, dampenStrength, delta) * moveFactor;
            Move(offset);

        }
        else
        {
            Deactivate();
        }
    }

    /// <summary>
    /// Move the item.
    /// </summary>
    private void Move(Vector3 offset)
    {
        if (onMomentumMoveHandler != null)
            onMomentumMoveHandler(offset);
    }
}
