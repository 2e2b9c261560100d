using System;
using UnityEngine;

namespace KnockerGame
{
    /// <summary>
    /// Adds up the Points of the round's hits and reports the new total to OnPointChanged.
    /// </summary>
    public class ScoreManager : InstanceManager<ScoreManager>
    {
        public Action<Point> OnPointChanged;

        private Point point = new Point(0, 0);

        public Point Point
        {
            get { return point; }
        }

        public void AddPoint(Point p)
        {
            point += p;
            if (OnPointChanged != null)
            {
                OnPointChanged(point);
            }
        }
    }
}
