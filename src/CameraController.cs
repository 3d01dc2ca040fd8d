/*
 * Eases the camera toward the player on each axis once the gap exceeds Margin, then clamps it so
 * the whole orthographic view stays inside the Bounds collider.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

    public Transform Player;
    public Vector2 Margin, Smoothing;
    public BoxCollider2D Bounds;
    public bool isFollowing { get; set; }

    /// <summary>
    /// Corners of Bounds, copied once in Start, so later moves of the collider are not seen.
    /// </summary>
    private Vector3 _min, _max;

    public void Start()
    {
        _min = Bounds.bounds.min;
        _max = Bounds.bounds.max;
        isFollowing = true;
    }

    public void Update()
    {
        var x = transform.position.x;
        var y = transform.position.y;

        if (isFollowing)
        {
            // Lerp by Smoothing times deltaTime closes a fraction of the gap each frame; e.g.
            // Smoothing.x 5 at 0.02 s moves 10% of the way.
            if (Mathf.Abs(x - Player.position.x) > Margin.x)
                x = Mathf.Lerp(x, Player.position.x, Smoothing.x * Time.deltaTime);

            if (Mathf.Abs(y - Player.position.y) > Margin.y)
                y = Mathf.Lerp(y, Player.position.y, Smoothing.y * Time.deltaTime);
        }
        // orthographicSize is half the view height; times the screen aspect ratio it gives half
        // the width.
        var cameraHalfWidth = Camera.main.orthographicSize * ((float)Screen.width / Screen.height);

        x = Mathf.Clamp(x, _min.x + cameraHalfWidth, _max.x - cameraHalfWidth);
        y = Mathf.Clamp(y, _min.y + Camera.main.orthographicSize, _max.y - Camera.main.orthographicSize);

        transform.position = new Vector3(x, y, transform.position.z);
    }

}
