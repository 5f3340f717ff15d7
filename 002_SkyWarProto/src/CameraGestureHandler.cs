/*
 * Handles pinch and swipe gestures for the main camera. Pinching changes the orthographic size
 * within the provider's limits. Swipes are forwarded to CameraMoveInertiaBehaviour, which sends
 * camera positions back through its onInertiaMoveHandler callback. After every zoom or position
 * change, RestrictViewportToSceneBounds pushes the view back inside the bounds given to SetBounds
 * and shifts background layers by the camera's displacement. m_PreviousCameraPosition is the
 * shared reference for that displacement. m_EnablePinch and m_EnableMove decide which gesture is
 * active, and a swipe cannot start while a pinch is enabled.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;

// 接管Camera的移动与缩放
public class CameraGestureHandler : IPinchGestureHandler, ISwipeGestureHandler
{
    const float MoveMinValue = 1f;
    CameraMoveInertiaBehaviour inertiaBehaviour;

    public Bounds SceneBound { get; set; }

    /// <summary>
    /// Clamping is skipped until SetBounds has been called; this flag separates "not set" from a
    /// default Bounds value.
    /// </summary>
    bool m_hasSetBounds;
    Bounds m_bounds;

    public CameraGestureHandler()
    {
        // Camera.main must exist and carry a CameraMoveInertiaBehaviour when this handler is
        // constructed, or the subscription below dereferences null.
        inertiaBehaviour = Camera.main.GetComponent<CameraMoveInertiaBehaviour>();
        inertiaBehaviour.onInertiaMoveHandler += OnInertiaUpdatePosition;
    }

    /// <summary>
    /// Receives each position the inertia behaviour computes. The position is applied first and
    /// clamped afterwards, so backgrounds move by the clamped displacement.
    /// </summary>
    void OnInertiaUpdatePosition(Vector3 pos)
    {
        MainCamera.transform.position = pos;
        RestrictViewportToSceneBounds();

        // Recorded after clamping, so the next background shift is measured from where the camera
        // actually ended up.
        m_PreviousCameraPosition = MainCamera.transform.position;
    }

    public void SetBounds(Bounds bounds)
    {
        m_hasSetBounds = true;
        m_bounds = bounds;
    }
    Camera MainCamera
    {
        get
        {
            return Camera.main;
        }
    }

    CameraGestureHandlerParamProvider m_param;
    /// <summary>
    /// The component is looked up lazily and cached. If it is missing, an error is logged, null is
    /// returned, and every later access repeats the lookup.
    /// </summary>
    public CameraGestureHandlerParamProvider Param
    {
        get
        {
            if (m_param == null)
            {
                m_param = MainCamera.GetComponent<CameraGestureHandlerParamProvider>();
                if (m_param == null)
                {
                    Debug.LogError("CameraGestureHandlerParamProvider doesnt exist in MainCamera object");
                }
            }
            return m_param;
        }
    }

    /// <summary>
    /// Any touch outside the GUI stops the current inertia, so a tap halts a coasting camera.
    /// </summary>
    public void OnTouchStart(Gesture gesture)
    {
        Debug.Log(">>OnTouchStart");
        if (gesture.isOverGui == false)
        {
            var behaviour = Camera.main.GetComponent<CameraMoveInertiaBehaviour>();
            if (behaviour != null)
            {
                Debug.Log(">>StopMovement");
                behaviour.StopMovement();
            }
        }
    }

    bool m_EnablePinch = false;
    public void OnTouchStart2Fingers(Gesture gesture)
    {
        // A pinch is allowed only if the two-finger touch starts outside the GUI. Resetting the
        // reference position means that any clamp correction made during the zoom is the only
        // displacement passed on to the backgrounds.
        m_EnablePinch = !gesture.isOverGui;
        m_PreviousCameraPosition = MainCamera.transform.position;
    }

    public void OnTouchUp2Fingers(Gesture gesture)
    {
        m_EnablePinch = false;
    }

    public void OnPinchIn(Gesture gesture)
    {
        if (m_EnablePinch == false)
            return;
        // For example, deltaPinch 20 × deltaTime 0.02 × zoomSpeed 1 gives 0.4, which is added to
        // orthographicSize here and subtracted in OnPinchOut.
        float pinchDiff = Time.deltaTime * gesture.deltaPinch * Param.zoomSpeed;

        MainCamera.orthographicSize += pinchDiff;
        // The size is clamped to the range zoomMin..zoomMax (2.5..10 by default). The position is
        // then clamped again, because a larger view can now reach past the scene bounds.
        MainCamera.orthographicSize = Mathf.Clamp(MainCamera.orthographicSize, Param.zoomMin, Param.zoomMax);
        RestrictViewportToSceneBounds();

        m_PreviousCameraPosition = MainCamera.transform.position;
    }

    public void OnPinchOut(Gesture gesture)
    {
        if (m_EnablePinch == false)
            return;
        float pinchDiff = Time.deltaTime * gesture.deltaPinch * Param.zoomSpeed;

        MainCamera.orthographicSize -= pinchDiff;
        MainCamera.orthographicSize = Mathf.Clamp(MainCamera.orthographicSize, Param.zoomMin, Param.zoomMax);
        RestrictViewportToSceneBounds();

        m_PreviousCameraPosition = MainCamera.transform.position;
    }

    public void OnPinchEnd(Gesture gesture)
    {
        m_EnablePinch = false;
    }

    bool m_EnableMove = true;

    public void OnSwipeStart(Gesture gesture)
    {
        // If the swipe starts over the GUI or during a pinch, the flag stays false and OnSwipe and
        // OnSwipeEnd ignore the rest of this swipe.
        m_EnableMove = !gesture.isOverGui && !m_EnablePinch;
        Debug.Log(">>OnSwipeStart:" + gesture.position + ", enableMove:" + m_EnableMove + ", m_EnablePinch:" + m_EnablePinch);
        if (m_EnableMove == false)
        {
            return;
        }

        //handle camera position
        m_PreviousCameraPosition = MainCamera.transform.position;
        // Only the start point is handed over here; the camera itself is moved later by
        // OnInertiaUpdatePosition.
        inertiaBehaviour.OnBeginDrag(gesture.position);

        var evt = GameEvents.Get<CameraStartMoveEvent>();
        TCoreSystem<EventSys>.Instance.Publish(evt);
    }

    public void OnSwipe(Gesture gesture)
    {
        Debug.Log(">>OnSwipe:m_EnableMove:" + m_EnableMove + ", pos:" + gesture.position);

        if (m_EnableMove == false)
        {
            return;
        }
        inertiaBehaviour.OnDrag(gesture.position);
    }

    public void OnSwipeEnd(Gesture gesture)
    {
        Debug.Log(">>OnSwipeEnd, pos:" + gesture.position);
        if (m_EnableMove == false)
        {
            return;
        }
        // The final point is fed as a drag before ending, so the last segment counts. Clearing the
        // flag first means a repeated end event is ignored.
        inertiaBehaviour.OnDrag(gesture.position);
        m_EnableMove = false;

        inertiaBehaviour.OnEndDrag(gesture.position);

        var evt = GameEvents.Get<CameraMovedEvent>();
        TCoreSystem<EventSys>.Instance.Publish(evt);
    }

    /// <summary>
    /// Worked example: a camera at x 0 with aspect 1.5 and size 4 has halfWidth 6, so the view
    /// spans -6..6. With bounds.min.x at -5, offset.x becomes 1 and the camera moves to x 1. The
    /// max checks run after the min checks, so when the view is wider than the bounds, the max edge
    /// wins.
    /// </summary>
    void RestrictViewportToSceneBounds()
    {
        if (m_hasSetBounds == false)
            return;

        var cam = MainCamera;
        // Restrict viewpoiont to scene bounds
        var campos = cam.transform.position;

        // For an orthographic camera, orthographicSize is half the view height, and half the width
        // is that value times aspect.
        float halfWidth = cam.aspect * cam.orthographicSize;
        var minX = campos.x - halfWidth;
        var maxX = campos.x + halfWidth;

        var minY = campos.y - cam.orthographicSize;
        var maxY = campos.y + cam.orthographicSize;

        Vector3 offset = Vector3.zero;
        if (minX < m_bounds.min.x)
        {
            offset.x = m_bounds.min.x - minX;
        }
        if (minY < m_bounds.min.y)
        {
            offset.y = m_bounds.min.y - minY;
        }

        if (maxX > m_bounds.max.x)
        {
            offset.x = m_bounds.max.x - maxX;
        }
        if (maxY > m_bounds.max.y)
        {
            offset.y = m_bounds.max.y - maxY;
        }

        campos += offset;
        cam.transform.position = campos;

        // Each background moves by this displacement times its speed: a speed of 1 keeps the layer
        // fixed on screen, and 0 leaves it fixed in the world. The backgroundMoveSpeeds array must
        // be at least as long as backgrounds.
        var diff = campos - m_PreviousCameraPosition;

        if (diff.magnitude > 0)
        {

            for (int i = 0; i < Param.backgrounds.Length; i++)
            {
                Transform background = Param.backgrounds[i];
                float moveSpeed = Param.backgroundMoveSpeeds[i];
                var bgPos = background.transform.position;
                background.transform.position = bgPos + diff * moveSpeed;
            }
        }
    }

    /// <summary>
    /// Starts at the origin until a two-finger start, a swipe start, a zoom or an inertia update
    /// records a real position.
    /// </summary>
    Vector3 m_PreviousCameraPosition = Vector3.zero;
}
