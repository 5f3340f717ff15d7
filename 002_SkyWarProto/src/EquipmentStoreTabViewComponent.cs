using UnityEngine;

/// <summary>
/// Attached to a tab object; it has no behaviour of its own.
/// </summary>
public class EquipmentStoreTabViewComponent : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
