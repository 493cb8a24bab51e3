using System;
using System.Collections.Generic;
using UnityEngine;

// A wall outline or an obstacle's path: points in the line's local space
public class Line : MonoBehaviour
{
    [Serializable]
    public class Point
    {
        public Vector2 point;
    }

    [SerializeField]
    private List<Point> points = new List<Point>();
    [SerializeField]
    private bool loops;

    public int PointsCount
    {
        get { return points.Count; }
    }

    public bool Loops
    {
        get { return loops; }
    }

    public Point GetPoint(int index)
    {
        return points[index];
    }
}
