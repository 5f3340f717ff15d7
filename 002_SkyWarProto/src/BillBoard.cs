/*
 * Turns this object toward an assigned camera, at most once per interval instead of every frame,
 * so it faces the view in steps.
 */
using UnityEngine;

//广告牌
public class BillBoard : MonoBehaviour
{
    public Camera m_camera;

    public float m_updateInterval;

    private float m_expendTime;

    private void Start()
    {
        m_expendTime = 0.0f;
        // Start overwrites any Inspector value with one second.
        m_updateInterval = 1.0f;
    }

    private void Update()
    {
        m_expendTime += Time.deltaTime;
        if (m_expendTime < m_updateInterval) 
        {
            return;
        }
        m_expendTime = 0.0f;

        //注意这里的相机变量是摄像机的实例（m_camera）
        transform.LookAt(m_camera.transform);
    }
}
