/*
 * Holds one team's match settings and scene references as a serializable Unity data class with no
 * behaviour of its own; the HideInInspector fields are still serialized but are not shown for
 * editing.
 */
using UnityEngine;
using FootballManagement.PlayerData;

[System.Serializable]
public class TeamInfo
{
    public string name;

    [HideInInspector]
    public Stadium.Info stadiumSide;
    [HideInInspector]
    public StadiumBorders stadiumBorders;
    [HideInInspector]
    public GameObject[] playerGameObject;
    [HideInInspector]
    public GameObject goalkeeper;

    public GameObject humanPlayer;

    public AnimationCurve accelerationCurve;

    public MatchDataConverter.FootballTeamSkillData skills;
    public float moveDelay;

    public float goalSizeReduction;
    public float maxSpeedReduction = 1.0f;

    [HideInInspector]
    public SkillAdequacy skillAdequacy;
    /// <summary>
    /// Nullable value type, so it stays null until a skill is assigned.
    /// </summary>
    public PlayerFootballSkill? worstSkill;
}
