/*
 * Each LateUpdate, once the main camera's orthographic size differs from the last recorded size by
 * more than camSizeSensitivity, this moves the object to local (0, -size, 0) and records the new
 * size.
 */
using UnityEngine;

public class FixWorldHalo : MonoBehaviour
{
	public float camSizeSensitivity = 0.1f;

	private Camera mainCam;

	private float m_camOriginSize;

	private void Start()
	{
		mainCam = Camera.main;
		m_camOriginSize = mainCam.orthographicSize;
	}

	private void LateUpdate()
	{
		float curCamSize = mainCam.orthographicSize;
		float delta = Mathf.Abs(curCamSize - m_camOriginSize);
		if(delta > camSizeSensitivity)
		{
			Vector3 delatPos = new Vector3(0, -curCamSize, 10000);
			delatPos.z = 0;
			transform.localPosition = delatPos;
			m_camOriginSize = curCamSize;
		}
		
	}
}
