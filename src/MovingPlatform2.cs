using UnityEngine;

/// <summary>
/// Moves the platform through points in order by position, looping back to index 0 after the last
/// one.
/// </summary>
public class MovingPlatform2 : MonoBehaviour
{

    public GameObject platform;
    public float moveSpeed;
    public Transform currentPoint;
    public Transform[] points;
    public int pointSelection;
    public bool STOP;

    private void Start()
    {
        // pointSelection must be a valid index into points when the scene starts.
        currentPoint = points[pointSelection];
    }

    private void FixedUpdate()
    {
        if (!STOP)
        {
            // Exact equality below works because MoveTowards lands on the target exactly once it
            // is within one step. In FixedUpdate deltaTime is the physics step.
            platform.transform.position = Vector3.MoveTowards(platform.transform.position, currentPoint.position, moveSpeed * Time.deltaTime);

            if (platform.transform.position == currentPoint.position)
            {
                pointSelection++;
                if (pointSelection == points.Length)
                {
                    pointSelection = 0;
                }
                currentPoint = points[pointSelection];

            }
        }
    }
}
