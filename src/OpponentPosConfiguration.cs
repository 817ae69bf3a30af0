/// <summary>
/// Settings of OpponentPosBehaviour: the chance that a back or front teammate gets a marking
/// opponent, and where that opponent stands (a distance behind a back mate, a 0..1 ratio on the
/// ball-to-mirror line for a front mate, or a 0..1 ratio across the mate's sides).
/// </summary>
[System.Serializable]
public class OpponentPosConfiguration
{
    public float probMarkedBack;
    public float backDistanceOpponentMate;
    public float probMarkedFront;
    public float distanceOpponentMate;
    public float probMarkedRight;
    public float distanceOpponentMateRight;
    public float maxDistanceOpponentMateRightFact;
}
