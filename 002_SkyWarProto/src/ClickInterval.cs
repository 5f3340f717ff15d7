/*
 * Throttles clicks: each click disables this object's Button and UITrigger, either of which may be
 * missing, then re-enables them after Delay seconds. Each click starts its own timer, so
 * overlapping clicks re-enable at the earliest timer's end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickInterval : MonoBehaviour,IPointerClickHandler
{
    public float Delay;

    private Button Btn;
    private UITrigger Tri;

    void Start()
    {
        Btn = GetComponent<Button>();
        Tri = GetComponent<UITrigger>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (Btn != null)
        {
            Btn.enabled = false;
        }
        if (Tri != null)
        {
            Tri.enabled = false;
        }
        StartCoroutine(DelayActive());
    }

    IEnumerator DelayActive()
    {
        yield return new WaitForSeconds(Delay);
        if (Btn != null)
        {
            Btn.enabled = true;
        }
        if (Tri != null)
        {
            Tri.enabled = true;
        }
    }

}
