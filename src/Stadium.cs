using UnityEngine;

/// <summary>
/// The loaded stadium: the two goal ends with their reference points, the side the player
/// attacks, the borders of the game area and the size of the penalty areas.
/// </summary>
public class Stadium : MonoBehaviour
{
    public enum PlayerSide
    {
        North,
        South
    }

    /// <summary>
    /// The reference points of one goal end: the goal's centre, its posts (T top, B bottom), the
    /// back of the bottom-right post, and the corner flags of that end. On both ends the L posts
    /// are on the stadium's +z side and the L flag on its -z side.
    /// </summary>
    [System.Serializable]
    public class Info
    {
        public Transform goalCenter;
        public Transform goalPostTL;
        public Transform goalPostTR;
        public Transform goalPostBL;
        public Transform goalPostBR;
        public Transform goalPostDepthBR;
        public Transform cornerFlagL;
        public Transform cornerFlagR;
    }

    // The pitch the stadium's prefab lays out (metres): it runs along x, North at +x.
    const float pitchLength = 105f;
    const float pitchWidth = 68f;
    const float goalWidth = 7.32f;
    const float goalHeight = 2.44f;
    const float goalDepth = 2f;

    /// <summary>
    /// The end whose goal the player attacks.
    /// </summary>
    public PlayerSide side = PlayerSide.North;

    public Info StadiumNorth = new Info();

    public Info StadiumSouth = new Info();

    public StadiumBorders StadiumBorder;

    public float penaltyAreaLength = 40.32f;

    public float penaltyAreaDepth = 16.5f;

    /// <summary>
    /// An end whose points aren't set gets them at the pitch's measures, as children of the
    /// stadium.
    /// </summary>
    void Awake()
    {
        if (StadiumNorth.goalCenter == null)
        {
            LayOutEnd(StadiumNorth, "North", 1f);
        }

        if (StadiumSouth.goalCenter == null)
        {
            LayOutEnd(StadiumSouth, "South", -1f);
        }
    }

    void LayOutEnd(Info end, string endName, float sign)
    {
        float goalLine = sign * pitchLength * 0.5f;
        float postZ = goalWidth * 0.5f;

        end.goalCenter = Point(endName + "GoalCenter", goalLine, 0f, 0f);
        end.goalPostTL = Point(endName + "GoalPostTL", goalLine, goalHeight, postZ);
        end.goalPostTR = Point(endName + "GoalPostTR", goalLine, goalHeight, -postZ);
        end.goalPostBL = Point(endName + "GoalPostBL", goalLine, 0f, postZ);
        end.goalPostBR = Point(endName + "GoalPostBR", goalLine, 0f, -postZ);
        end.goalPostDepthBR = Point(endName + "GoalPostDepthBR", goalLine + sign * goalDepth, 0f, -postZ);
        end.cornerFlagL = Point(endName + "CornerFlagL", goalLine, 0f, -pitchWidth * 0.5f);
        end.cornerFlagR = Point(endName + "CornerFlagR", goalLine, 0f, pitchWidth * 0.5f);
    }

    Transform Point(string pointName, float x, float y, float z)
    {
        GameObject point = new GameObject(pointName);
        point.transform.SetParent(transform, false);
        point.transform.localPosition = new Vector3(x, y, z);
        return point.transform;
    }
}
