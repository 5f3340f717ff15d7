/*
 * The renderer list is built in Start and can be rebuilt from the context menu. Update then writes
 * the rect every frame, so moving or resizing the rect takes effect in the next frame.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Writes its own world-space rect into the property blocks of child particle renderers, so the
/// shader can clip particles to this area.
/// </summary>
public class ParticleMask : MonoBehaviour
{
    private RectTransform m_RectTransform;
    private List<Renderer> m_Renderers = new List<Renderer>();
    private Vector3[] m_Corners = new Vector3[4];
    private MaterialPropertyBlock m_Block = new MaterialPropertyBlock();
    void Start()
    {
        m_RectTransform = transform as RectTransform;
        RefreshTargets();
    }
    [ContextMenu("Refresh Targets")]
    public void RefreshTargets()
    {
        m_Renderers.Clear();
        // Includes a ParticleSystem on this object itself; inactive children are skipped by
        // default.
        var targets = GetComponentsInChildren<ParticleSystem>();
        if (targets != null)
        {
            for (int i = 0; i < targets.Length; i++)
            {
                m_Renderers.Add(targets[i].GetComponent<Renderer>());
            }
        }
    }

    void Update()
    {
        if (m_RectTransform != null)
        {
            // For an unrotated rect, corner 0 is bottom-left and corner 2 is top-right, giving
            // (minX, minY, maxX, maxY).
            m_RectTransform.GetWorldCorners(m_Corners);
            var clip = new Vector4(m_Corners[0].x, m_Corners[0].y, m_Corners[2].x, m_Corners[2].y);
            for(int i=0;i<m_Renderers.Count;i++)
            {
                if(m_Renderers[i]!=null)
                {
                    // Reading the block first keeps the other properties already set on that
                    // renderer.
                    m_Renderers[i].GetPropertyBlock(m_Block);
                    m_Block.SetVector("_ClipRect", clip);
                    m_Renderers[i].SetPropertyBlock(m_Block);
                }
            }
        }
    }
}
