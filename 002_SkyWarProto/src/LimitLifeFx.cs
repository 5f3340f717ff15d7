/*
 * ActiveFx stores a callback and starts a timer. After life_time seconds the object is deactivated
 * and the callback runs once, then it is cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LimitLifeFx : FightFxBase
{
    System.Action m_callback;

    public float  life_time = 1.5f;


    public void ActiveFx(System.Action callback)
    {
        m_callback = callback;
        StartCoroutine(OnBlastDead());
    }
    IEnumerator OnBlastDead()
    {
        yield return new WaitForSeconds(life_time);

        // The object is already inactive when the callback runs.
        gameObject.SetActive(false);

        if (m_callback != null)
        {
            m_callback();
            m_callback = null;
        }
    }



}
