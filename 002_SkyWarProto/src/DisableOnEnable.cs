/*
 * Deactivates its own GameObject whenever it becomes enabled, so it stays inactive.
 */
using UnityEngine;

public class DisableOnEnable : MonoBehaviour 
{
    private void OnEnable()
    {
        gameObject.SetActive(false);
    }
}
