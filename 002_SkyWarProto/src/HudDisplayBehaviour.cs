/*
 * Forwards Unity's LateUpdate to subscribers, so a non-MonoBehaviour system can run after each
 * frame's updates.
 */
using UnityEngine;

public class HudDisplayBehaviour : MonoBehaviour
{
    public delegate void OnLateUpdate();
    public event OnLateUpdate onLateUpdate;

    private void LateUpdate()
    {
        if (onLateUpdate != null)
            onLateUpdate();
    }
}
