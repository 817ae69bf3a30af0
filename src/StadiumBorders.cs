using UnityEngine;

/// <summary>
/// The stadium's game area: a rectangle on the ground centred on this object, gameAreaSize.x along
/// its right axis (the pitch's length) and gameAreaSize.y along its forward axis (its width).
/// Heights don't count.
/// </summary>
public class StadiumBorders : MonoBehaviour
{
    public Vector2 gameAreaSize = new Vector2(105f, 68f);

    public bool GameAreaContains(Vector3 point)
    {
        Vector3 local = Quaternion.Inverse(transform.rotation) * (point - transform.position);

        return Mathf.Abs(local.x) <= gameAreaSize.x * 0.5f && Mathf.Abs(local.z) <= gameAreaSize.y * 0.5f;
    }

    /// <summary>
    /// Sets point to a random ground point of the game area kept displace away from its borders
    /// (the area's centre when displace leaves no room); point's height is kept.
    /// </summary>
    public void GetPointInGameArea(ref Vector3 point, float displace)
    {
        float halfWidth = Mathf.Max(0f, gameAreaSize.x * 0.5f - displace);
        float halfLength = Mathf.Max(0f, gameAreaSize.y * 0.5f - displace);

        Vector3 local = new Vector3(Random.Range(-halfWidth, halfWidth), 0f, Random.Range(-halfLength, halfLength));
        Vector3 world = transform.position + transform.rotation * local;

        point.x = world.x;
        point.z = world.z;
    }
}
