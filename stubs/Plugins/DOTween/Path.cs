// Stand-in for the DOTween asset (DG.Tweening.Plugins.Core.PathCore.Path): waypoints walked at constant speed. Not DOTween itself.
using System.Collections.Generic;
using DG.Tweening.Plugins;
using UnityEngine;

namespace DG.Tweening.Plugins.Core.PathCore
{
    public class Path
    {
        readonly PathType m_Type;
        readonly Vector3[] m_Waypoints;
        readonly int m_Resolution;
        List<Vector3> m_Samples;
        List<float> m_Lengths;
        Vector3 m_SampledFrom;

        public Path(PathType type, Vector3[] waypoints, int subdivisionsXSegment)
        {
            m_Type = type;
            m_Waypoints = waypoints;
            m_Resolution = subdivisionsXSegment < 1 ? 1 : subdivisionsXSegment;
        }

        /// <summary>The point at a fraction of the path's length, the path starting at start and going through the waypoints.</summary>
        public Vector3 GetPoint(Vector3 start, float perc)
        {
            // Unlike DOTween's Path.GetPoint(perc, convertToConstantPerc), this stub takes the
            // start point itself, samples the path again whenever that point changes, and always
            // maps perc by distance along the path.
            if (m_Samples == null || m_SampledFrom.x != start.x || m_SampledFrom.y != start.y || m_SampledFrom.z != start.z)
                Sample(start);
            float total = m_Lengths[m_Lengths.Count - 1];
            if (total <= 0)
                return m_Samples[m_Samples.Count - 1];
            float d = Mathf.Clamp01(perc) * total;
            for (int i = 1; i < m_Lengths.Count; i++)
            {
                if (d <= m_Lengths[i])
                {
                    float seg = m_Lengths[i] - m_Lengths[i - 1];
                    return Vector3.Lerp(m_Samples[i - 1], m_Samples[i], seg > 0 ? (d - m_Lengths[i - 1]) / seg : 1f);
                }
            }
            return m_Samples[m_Samples.Count - 1];
        }

        void Sample(Vector3 start)
        {
            m_SampledFrom = start;
            var points = new List<Vector3> { start };
            points.AddRange(m_Waypoints);
            m_Samples = new List<Vector3> { start };
            for (int i = 0; i < points.Count - 1; i++)
            {
                for (int s = 1; s <= m_Resolution; s++)
                {
                    float t = (float)s / m_Resolution;
                    m_Samples.Add(m_Type == PathType.CatmullRom ? PathPlugin.CatmullRom(points, i, t) : Vector3.Lerp(points[i], points[i + 1], t));
                }
            }
            m_Lengths = new List<float> { 0 };
            for (int i = 1; i < m_Samples.Count; i++)
                m_Lengths.Add(m_Lengths[i - 1] + Vector3.Distance(m_Samples[i - 1], m_Samples[i]));
        }
    }
}
