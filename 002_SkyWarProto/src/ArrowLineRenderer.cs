/*
 * Draws a straight textured strip from a start point to a target point by rewriting the four
 * vertices of the mesh on the attached MeshFilter. Init builds a unit quad once, hides the object,
 * and is guarded so that Show can call it before Start has run. Show stores both points, calls
 * Refresh and then activates the object. Refresh places the object at the start point, builds a
 * quad of the set width along local up, tiles the texture by length and turns local up toward the
 * target.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArrowLineRenderer : MonoBehaviour
{
	public float width = 1.0f;
	public float fac = 1.0f;

	private Vector2 m_startPos;
	private Vector2 m_targetPos;

	Vector3[] m_vertices;
	Mesh mesh;

	MeshRenderer r
	{
		get { return GetComponent<MeshRenderer>(); }
	}

	MeshFilter filter
	{
		get { return GetComponent<MeshFilter>(); }
	}

	public Material m
	{
		get { return r.material; }
	}

	private void Start()
	{
		Init();
	}

	private bool isInitialized = false;

	private void Init()
	{
		if (isInitialized)
		{
			return;
		}
		mesh = filter.mesh;

		m_vertices = new Vector3[4];

		m_vertices[0] = new Vector3(-0.5f, -0.5f);
		m_vertices[1] = new Vector3(0.5f, 0.5f);
		m_vertices[2] = new Vector3(0.5f, -0.5f);
		m_vertices[3] = new Vector3(-0.5f, 0.5f);

		for (int i = 0; i < 4; i++)
		{
			Vector3 v = m_vertices[i];
			Debug.Log("v" +  i  + ":" + v);
		}

		mesh.vertices = m_vertices;

		mesh.RecalculateBounds();

		// The arrow stays hidden after setup until Show activates it.
		gameObject.SetActive(false);

		isInitialized = true;
	}

	private Vector3 ConvertWorldPosToModelPos(Vector3 worldPos)
	{
		Vector3 result = transform.InverseTransformPoint(worldPos);
		return result;
	}

	public void Show(Vector2 startPos, Vector2 targetPos, float radius = 2f)
	{
		Init();

		m_startPos = startPos;
		m_targetPos = targetPos;

		Refresh();

		gameObject.SetActive(true);
	}

	[ContextMenu("Refresh")]
	public void Refresh()
	{
		transform.position = m_startPos;

		float distance = Vector2.Distance(m_startPos, m_targetPos);

		float halfWidth = width * 0.5f;
		// The quad's base is centred on the start point and its far edge sits `distance` units up
		// the local Y axis, so the rotation below only has to turn local up toward the target.
		m_vertices[0] = new Vector3(-halfWidth, 0);
		m_vertices[3] = new Vector3(halfWidth, 0);
		m_vertices[2] = new Vector2(-halfWidth, distance);
		m_vertices[1] = new Vector2(halfWidth, distance);

		mesh.vertices = m_vertices;

		mesh.RecalculateBounds();

		// Texture tiling grows with length, so the pattern keeps its spacing; for example, width
		// 1, fac 1 and distance 10 give an X scale of 10 / 1 * 0.5 * 1 = 5.
		m.mainTextureScale = new Vector2(distance / width * 0.5f * fac, 1.0f);

		transform.localRotation = Quaternion.FromToRotation(Vector3.up, (m_targetPos - m_startPos).normalized);
	}
}
