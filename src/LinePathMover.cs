/*
 * Moves a shape along the points of a Line, spins it, or both, depending on the inspector motion
 * mode. Start drops the move part when no path is assigned and takes the travel direction from the
 * sign of speed. FixedUpdate then dispatches each physics step. Reaching a point advances the
 * index, and going past either end is handled by the virtual LoopPath or InvertPath hooks. When a
 * Rigidbody2D is assigned, all movement goes through it; otherwise the transform is moved
 * directly.
 */
using UnityEngine;

public class LinePathMover : MonoBehaviour
{
    [SerializeField] ObstacleMotion motion;
    [SerializeField] protected float speed = 5;
    [SerializeField] protected Transform shape;
    [SerializeField] protected Line path;
    [SerializeField] Rigidbody2D shapeRB;

    private int pathIndex;
    private bool traverseForward = false;

    protected void Start()
    {
        if (path == null)
        {
            if (motion == ObstacleMotion.MoveAndRotate)
            {
                motion = ObstacleMotion.Rotate;
            }
            else if (motion == ObstacleMotion.Move)
            {
                motion = ObstacleMotion.DoNothing;
            }
        }

        if (motion == ObstacleMotion.Move || motion == ObstacleMotion.MoveAndRotate)
        {
            // A negative speed means start at the last point and walk backwards. After this only
            // the magnitude is kept, so Rotate always spins the same way.
            traverseForward = speed > 0;
            speed = Mathf.Abs(speed);
            pathIndex = traverseForward ? 0 : path.PointsCount - 1;
        }

        if (motion == ObstacleMotion.Rotate || motion == ObstacleMotion.MoveAndRotate)
        {
            // For each axis whose world scale is negative, the local scale on that axis is
            // negated.
            if (transform.localScale != transform.lossyScale)
            {
                Vector3 scale = transform.localScale;
                if (transform.lossyScale.x < 0)
                {
                    scale.x = -scale.x;
                }
                if (transform.lossyScale.y < 0)
                {
                    scale.y = -scale.y;
                }
                transform.localScale = scale;
            }
        }
    }

    private void FixedUpdate()
    {
        if (motion == ObstacleMotion.DoNothing) return;

        switch (motion)
        {
            case ObstacleMotion.Rotate: Rotate(); break;
            case ObstacleMotion.Move: TraversePath(); break;
            case ObstacleMotion.MoveAndRotate: Rotate(); TraversePath(); break;
        }
    }

    void Rotate()
    {
        if (shapeRB == null)
        {
            // Speed is read as radians per second and converted to degrees for Transform.Rotate.
            shape.Rotate(0, 0, speed * Mathf.Rad2Deg * Timers.GameDT);
        }
        else
        {
            shapeRB.angularVelocity = speed * Mathf.Rad2Deg;
        }

    }

    void TraversePath ()
	{
        Vector2 targetPos = path.transform.TransformPoint(path.GetPoint(pathIndex).point);
        Vector2 pos;
        if (shapeRB == null)
        {
            pos = Vector3.MoveTowards(shape.position, targetPos, speed * Timers.GameDT);
        }
        else
        {
            pos = Vector3.MoveTowards(shapeRB.position, targetPos, speed * Timers.GameDT);
        }
		

		// Exact equality is reliable here because MoveTowards returns the target itself once it is
		// within the step distance.
		if (pos == targetPos)
		{
			if (traverseForward)
			{
				pathIndex++;
			}
			else
			{
				pathIndex--;
			}

			if (pathIndex < 0)
			{
                if (path.Loops)
				{
					LoopPath (false);
				}
				else
				{
					InvertPath (false);
				}
			}
			else if (pathIndex >= path.PointsCount)
			{
				if (path.Loops)
				{
					LoopPath (true);
				}
				else
				{
					InvertPath (true);
				}
			}

		}

		if (shapeRB == null)
		{
			shape.position = pos;
		}
		else
		{
			shapeRB.MovePosition(pos);
		}
	}
		
	protected virtual void LoopPath (bool atEnd)
	{
		// Wraps to the opposite end: past the last point goes back to index 0, and below 0 jumps
		// to the last point.
		pathIndex = atEnd ? pathIndex = 0 : pathIndex = path.PointsCount - 1;
	}

	protected virtual void InvertPath (bool atEnd)
	{
		traverseForward = !traverseForward;
		// Skips the point just reached. With 4 points, stepping forward past index 3 gives index
		// 4, and this reverses direction and resumes at index 2.
		pathIndex = atEnd ? path.PointsCount - 2 : 1;
	}

    /// <summary>
    /// Teleports the shape onto the current target point without interpolating.
    /// </summary>
    protected void SnapToTarget()
    {
        if (shapeRB == null)
        {
            shape.position = path.transform.TransformPoint(path.GetPoint(pathIndex).point);
        }
        else
        {
            shapeRB.MovePosition(path.transform.TransformPoint(path.GetPoint(pathIndex).point));
        }

    }

}
