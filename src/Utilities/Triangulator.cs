/*
 * Triangulate returns index triples into the input array, at most n-2 of them, each wound
 * counter-clockwise in x/y with z ignored; fewer than three points give an empty array. It first
 * orders the outline counter-clockwise. It then repeatedly records and removes the first remaining
 * vertex whose corner is convex and holds no other remaining vertex, until two are left.
 */
using System.Collections.Generic;
using UnityEngine;

// Ear clipping of a simple polygon (its outline in order) into triangles, on the x/y plane
public static class Triangulator
{
    public static int[] Triangulate(Vector3[] points)
    {
        List<int> indices = new List<int>();
        int n = points.Length;
        if (n < 3)
            return indices.ToArray();

        List<int> remaining = new List<int>();
        // The shoelace area is positive for a counter-clockwise outline; a clockwise one is walked
        // backwards, e.g. four points give the order 3, 2, 1, 0.
        bool counterClockwise = Area(points) > 0;
        for (int i = 0; i < n; i++)
            remaining.Add(counterClockwise ? i : n - 1 - i);

        // guard counts passes without an ear and is reset to 2n after each ear is found. When it
        // runs out, the triangles found so far are returned, fewer than n-2.
        int guard = 2 * n;
        while (remaining.Count > 2 && guard-- > 0)
        {
            for (int i = 0; i < remaining.Count; i++)
            {
                int a = remaining[(i + remaining.Count - 1) % remaining.Count];
                int b = remaining[i];
                int c = remaining[(i + 1) % remaining.Count];
                if (!IsEar(points, remaining, a, b, c))
                    continue;

                indices.Add(a);
                indices.Add(b);
                indices.Add(c);
                remaining.RemoveAt(i);
                guard = 2 * n;
                break;
            }
        }

        return indices.ToArray();
    }

    static float Area(Vector3[] points)
    {
        float area = 0;
        for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
            area += points[j].x * points[i].y - points[i].x * points[j].y;
        return area * 0.5f;
    }

    static float Cross(Vector3 a, Vector3 b, Vector3 c)
    {
        return (b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x);
    }

    static bool IsEar(Vector3[] points, List<int> remaining, int a, int b, int c)
    {
        if (Cross(points[a], points[b], points[c]) <= 0f)
            return false;

        foreach (int p in remaining)
        {
            if (p == a || p == b || p == c)
                continue;
            if (Cross(points[a], points[b], points[p]) >= 0 && Cross(points[b], points[c], points[p]) >= 0 && Cross(points[c], points[a], points[p]) >= 0)
                return false;
        }
        return true;
    }
}
