// Stand-in for DOTween's path (DG.Tweening.Plugins.Core.PathCore.Path), not the real library: the
// tweened object's position when the tween starts, then the given waypoints, joined by straight lines and
// walked at constant speed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Plugins.Core.PathCore
{
    public class Path
    {
        public PathType type;
        public Vector3[] wps;
        public float length;

        Vector3[] points;      // start + waypoints
        float[] lengths;       // running length at each point

        public Path(PathType type, Vector3[] waypoints)
        {
            this.type = type;
            wps = waypoints;
        }

        /// <summary>Builds the path from the start position through the waypoints.</summary>
        internal void Build(Vector3 start)
        {
            var controls = new List<Vector3> { start };
            controls.AddRange(wps);
            points = controls.ToArray();
            lengths = new float[points.Length];
            for (int i = 1; i < points.Length; i++)
            {
                lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
            }
            length = lengths[lengths.Length - 1];
        }

        /// <summary>The point at fraction t of the path's length.</summary>
        internal Vector3 Evaluate(float t)
        {
            if (points.Length == 1 || length <= 0f) return points[points.Length - 1];
            float d = Math.Clamp(t, 0f, 1f) * length;
            for (int i = 1; i < points.Length; i++)
            {
                if (d <= lengths[i] || i == points.Length - 1)
                {
                    float seg = lengths[i] - lengths[i - 1];
                    float f = seg <= 0f ? 1f : (d - lengths[i - 1]) / seg;
                    return points[i - 1] + (points[i] - points[i - 1]) * f;
                }
            }
            return points[points.Length - 1];
        }
    }
}
