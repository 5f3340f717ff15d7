/*
 * Inspector values on the main camera that CameraGestureHandler reads: zoom limits, zoom speed and
 * per-layer background speeds.
 */
using UnityEngine;

public class CameraGestureHandlerParamProvider : MonoBehaviour
{
    public Transform[] backgrounds;
    public float[] backgroundMoveSpeeds;
    public float zoomMin = 2.5f;
    public float zoomMax = 10;

    public float zoomSpeed = 1f;
    public float moveSpeed = 0.05f;
}
