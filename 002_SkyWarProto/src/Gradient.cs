/*
 * Mesh effect that recolours a UI graphic's vertices with a vertical gradient, from bottomColor at
 * the lowest vertex to topColor at the highest.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
	public Color32 topColor = Color.white;
	public Color32 bottomColor = Color.black;
	/// <summary>
	/// 给UI进行竖直方向上的渐变处理
	/// </summary>
	/// <param name="helper"></param>
	public override void ModifyMesh(VertexHelper helper)
	{
		if (!IsActive() || helper.currentVertCount == 0)
		{
			return;
		}

		List<UIVertex> UIvertex = new List<UIVertex>(); 
		helper.GetUIVertexStream(UIvertex);
		float bottomY, topY;
		bottomY = UIvertex[0].position.y;
		topY = UIvertex[0].position.y;

		// Scans the vertex stream for the lowest and highest y; the first vertex seeds both
		// bounds.
		for (int i = 1; i < UIvertex.Count; i++)
		{
			float y = UIvertex[i].position.y;
			if (y > topY)
			{
				topY = y;
			}
			else if (y < bottomY)
			{
				bottomY = y;
			}
		}

		float uiElementHeight = topY - bottomY;
		UIVertex vertex = new UIVertex();
		for (int i = 0; i < helper.currentVertCount; i++)
		{
			helper.PopulateUIVertex(ref vertex, i);
			// The blend factor is the vertex's height above the bottom over the full height: with
			// bottomY 0 and topY 50, a vertex at y 25 gets 0.5, the midpoint colour.
			vertex.color = Color32.Lerp(bottomColor, topColor, (vertex.position.y - bottomY) / uiElementHeight);
			helper.SetUIVertex(vertex, i);
		}
	}
}
