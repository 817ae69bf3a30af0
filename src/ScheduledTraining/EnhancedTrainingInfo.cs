/// <summary>
/// Settings of an enhanced training: the extra shot it grants (extra time or extra kicks).
/// </summary>
public class EnhancedTrainingInfo
{
    public enum ExtraShootType
    {
        NONE,
        EXTRATIME,
        EXTRAKICK
    }

    public ExtraShootType extraShoot;
    public float ExtraTime;
    public int ExtraKicksNum;
}

/// <summary>
/// A vision training: the ball must bounce on the areas numBounce times.
/// </summary>
public class VisionInfo : EnhancedTrainingInfo
{
    public int numBounce;
}

/// <summary>
/// A points training: the shots score points on the board.
/// </summary>
public class PointsInfo : EnhancedTrainingInfo
{
}
