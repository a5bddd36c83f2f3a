// Stand-in for Simple Waypoint System (SWS, Rebound Games): PathManager holds a path's waypoints; the
// movers hoMove and iMove move their object along pathContainer.waypoints over frames, from where it
// stands to waypoint currentPoint and on through the following ones to the last, in straight lines
// (currentPoint counts on as each is reached). As the project's callers use them, hoMove.speed is the time in seconds for
// the whole path (ChangeSpeed sets another time; originSpeed keeps the first), iMove.speed is units a second.
using UnityEngine;

public class PathManager : MonoBehaviour
{
    public Transform[] waypoints = new Transform[0];
}

public abstract class SwsMover : MonoBehaviour
{
    public PathManager pathContainer;
    public float speed;
    public int currentPoint;
    public bool moveToPath;
    public bool onStart = true;

    protected bool moving;
    protected bool paused;

    // Unity calls it before the first Update as well; starts the move when onStart is set.
    public void Start()
    {
        if (onStart)
            StartMove();
    }

    public virtual void StartMove()
    {
        moving = pathContainer != null && pathContainer.waypoints.Length > 0;
        paused = false;
    }

    public void Stop()
    {
        moving = false;
    }

    protected virtual Vector3 Waypoint(int index)
    {
        return pathContainer.waypoints[index].position;
    }

    // The length of the whole path.
    protected float PathLength()
    {
        float length = 0f;
        for (int i = 1; i < pathContainer.waypoints.Length; i++)
            length += (Waypoint(i) - Waypoint(i - 1)).magnitude;
        return length;
    }

    // How far the object goes this frame.
    protected abstract float Step();

    private void Update()
    {
        if (!moving || paused || pathContainer == null)
            return;
        float left = Step();
        while (currentPoint < pathContainer.waypoints.Length)
        {
            Vector3 position = transform.position;
            Vector3 goal = Waypoint(currentPoint);
            float distance = (goal - position).magnitude;
            if (distance > left)
            {
                transform.position = position + (goal - position) * (left / distance);
                return;
            }
            transform.position = goal;
            left -= distance;
            if (currentPoint == pathContainer.waypoints.Length - 1)
                break;
            currentPoint++;
        }
        moving = false;
    }
}

public class hoMove : SwsMover
{
    public float originSpeed;
    public int reCurrentPoint;

    private float pathTime;
    private float pathLength;

    public override void StartMove()
    {
        base.StartMove();
        if (!moving) return;
        originSpeed = pathTime = speed;
        pathLength = PathLength();
    }

    public void ChangeSpeed(float value)
    {
        pathTime = value;
    }

    public void Pause()
    {
        paused = true;
    }

    public void Resume()
    {
        paused = false;
    }

    public void Reset()
    {
        Stop();
        currentPoint = 0;
        if (pathContainer != null && pathContainer.waypoints.Length > 0)
            transform.position = Waypoint(0);
    }

    protected override float Step()
    {
        return pathTime > 0f ? pathLength / pathTime * Time.deltaTime : pathLength;
    }
}

public class iMove : SwsMover
{
    // Moves the whole path sideways by this much.
    public float sizeToAdd_x;

    protected override Vector3 Waypoint(int index)
    {
        return base.Waypoint(index) + new Vector3(sizeToAdd_x, 0f, 0f);
    }

    protected override float Step()
    {
        return speed * Time.deltaTime;
    }
}
