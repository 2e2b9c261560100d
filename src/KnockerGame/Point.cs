/*
 * A serializable pair of enemy and gold counts; + builds a new Point from field-wise sums, e.g.
 * (2,10)+(1,5) gives (3,15).
 */
using System;
using UnityEngine;
namespace KnockerGame
{
    [Serializable]
    public class Point
    {
        public int enemyNumber;
        public int goldNumber;
        public Point(int enemyNumber, int goldNumber)
        {
            this.enemyNumber = enemyNumber;
            this.goldNumber = goldNumber;
        }

        public static Point operator + (Point p1, Point p2)
        { 
            return new Point(p1.enemyNumber + p2.enemyNumber, p1.goldNumber + p2.goldNumber);
        }
    }
}
