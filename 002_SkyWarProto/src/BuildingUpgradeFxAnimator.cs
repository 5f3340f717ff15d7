/*
 * Moves an upgrade robot between waypoints. Awake instantiates the robot prefab and treats every
 * child of this object as a waypoint. Play starts a looping coroutine that re-parents the robot to
 * the next waypoint every interval seconds. Stop halts it and hides the robot. Calling Play while
 * already playing stops and restarts it from the first waypoint. At least one child is needed,
 * because the loop indexes points[0] first.
 */
using UnityEngine;
using System.Collections;

public class BuildingUpgradeFxAnimator : MonoBehaviour
{
    private Transform m_machineTr;
    private Transform m_tr;
    private Transform[] points;
    public float interval = 2;
    void Awake()
    {
        m_tr = transform;
       

        var go =GameUtils. InstantiateGameObject("Prefab/Model/Building/shengjijiqiren001.prefab");
        m_machineTr = go.transform;


        points = new Transform[m_tr.childCount];

        for (int i = 0; i < m_tr.childCount; i++)
        {
            points[i] = m_tr.GetChild(i);
        }
    }


    IEnumerator _StartAnimation()
    {
        int pnt = 0;
        while (true)
        {
            var currPnt =points[pnt];
            SetParent(m_machineTr, currPnt);
            yield return new WaitForSeconds(interval);
            ++pnt;
            // After the last waypoint the loop wraps back to the first, for example 0, 1, 2, 0
            // with three children.
            if (pnt >= points.Length)
            {
                pnt = 0;
            }
        }
    }

    void SetParent(Transform objTr, Transform parent)
    {
        objTr.SetParent(parent);
        // Local offsets are reset so the robot sits slightly in front (z -1) of each waypoint, at
        // unit scale with no rotation.
        objTr.localPosition = new Vector3(0, 0, -1);
        objTr.localScale = Vector3.one;
        objTr.localRotation = Quaternion.identity;
    }

    bool m_isPlaying;
    public void Play()
    {
        if (m_isPlaying)
        {
            Stop();
        }
        m_machineTr .gameObject.SetActive(true);
        StartCoroutine(_StartAnimation());

        m_isPlaying = true;
    }

    public void Stop()
    {
        StopAllCoroutines();
        m_machineTr.gameObject.SetActive(false);
        m_isPlaying = false;
    }
}
