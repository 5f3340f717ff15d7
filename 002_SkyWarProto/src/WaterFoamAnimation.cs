/*
 * Animates a water foam mesh every frame. Each vertex is shifted along x by a sine wave plus
 * Perlin noise, measured from the positions copied on the first Update. A slow oscillation then
 * drives the main texture scale and offset, the tint alpha and the alpha texture offset. Start
 * must capture the base scale and tint before that.
 */
using UnityEngine;

public class WaterFoamAnimation : MonoBehaviour {
	Vector2 size;
	Vector4 col;
	Vector3[] baseHeight;
	public float scale = 1.0f;
	public float speed = 1.0f;
	public float noiseStrength = 1.0f;

	void Start () {
		size = GetComponent<Renderer>().material.GetTextureScale ("_MainTex");
		col = GetComponent<Renderer>().material.GetColor ("_TintColor");
	}

	void Update () {
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		// The positions are copied once so that each frame offsets from the originals instead of
		// adding onto last frame's result.
		if (baseHeight == null)
			baseHeight = mesh.vertices;
		
		Vector3[] verts = new Vector3[baseHeight.Length];
		for (int i = 0; i < verts.Length; i++)
		{
			Vector3 vertex = baseHeight[i];
			vertex.x += Mathf.Sin(Time.time * speed + baseHeight[i].x + baseHeight[i].y + baseHeight[i].z) * scale;
			vertex.x += Mathf.PerlinNoise(baseHeight[i].x, baseHeight[i].y + Mathf.Sin(Time.time * 0.1f)) * noiseStrength;
			verts[i] = vertex;
		}
		mesh.vertices = verts;
		mesh.RecalculateNormals();
		// a swings from 0 to 1 over about 12.6 seconds. At a = 1 the tint alpha is 1.0, and at a =
		// 0 it is 0.5.
		float a = 0.5f + Mathf.Sin (Time.time / 2) / 2;
		
		Vector2 new_size = new Vector2 (size.x, size.y + a);
		col.w = 0.5f + a / 2.0f;
		
		GetComponent<Renderer>().material.SetTextureScale ("_MainTex", new_size);
		GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", new Vector2 (0.0f,a));
		GetComponent<Renderer>().material.SetColor ("_TintColor", col);
		
		GetComponent<Renderer>().material.SetTextureOffset ("_AlphaTex", new Vector2 (0.0f, a/50));
	}
}
