/*
 * Stores a 2D waypoint and a speed. The constructor sets both, and they can be read and changed
 * through properties over private fields.
 */
using UnityEngine;

public class WayPointData
{
    private Vector2 mPoint;

    public Vector2 Points
    {
        get { return mPoint; }
        set { mPoint = value; }
    }

    private float mSpeed;

    public float Speed
    {
        get { return mSpeed; }
        set { mSpeed = value; }
    }

    public WayPointData(Vector2 _Points, float _Speed)
    {
        mPoint = _Points;
        mSpeed = _Speed;
    }
}
