/*
 * A drop target that recolours its own Image to match the Image of whatever object is dropped on
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class DemoDroppable : MonoBehaviour, IDroppable
{
    public Image icon;

    void Start()
    {
        // Replaces any icon assigned in the Inspector with this object's own Image.
        icon = GetComponent<Image>();
    }

    public void Drop(GameObject draggingObject, object sender)
    {
        Color img = draggingObject.GetComponent<Image>().color;
        icon.color = img;
    }
}
