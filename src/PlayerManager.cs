/*
 * Every caller reaches the same instance through Instance, which creates it on first read and
 * holds four readonly helpers, one for each look: height, hair, shirt and skin. The setters of
 * these helpers only write a log line. The shirt helper alone reads data: the main player's club
 * colours, taken from ManagementDataManager.
 */
using FootballManagement;
using UnityEngine;

/// <summary>
/// The looks of the players on the pitch (no art): height, hair, shirts and skin of the teammates,
/// the opponents and the goalkeepers. It records what is set.
/// </summary>
public class PlayerManager
{
    public class HeightManager
    {
        public void SetTeammatesHeight() { Debug.Log("PlayerManager: teammates height"); }
        public void SetOpponentsHeight() { Debug.Log("PlayerManager: opponents height"); }
    }

    public class HairManager
    {
        public void SetTeammatesHair() { Debug.Log("PlayerManager: teammates hair"); }
        public void SetOpponentsHair() { Debug.Log("PlayerManager: opponents hair"); }
    }

    public class ShirtManager
    {
        public void SetTeamShirt() { Debug.Log("PlayerManager: team shirt"); }
        /// <summary>
        /// The team must not be null, since its Data.Name is read for the log line.
        /// </summary>
        public void SetOpponentShirt(Team team) { Debug.Log("PlayerManager: opponent shirt " + team.Data.Name); }
        public void SetGoalkeepersShirt() { Debug.Log("PlayerManager: goalkeepers shirt"); }
        /// <summary>The colours of the main player's club.</summary>
        public void GetCurrentTeamColors(ref Color first, ref Color second, ref Color third)
        {
            Color[] colors = ManagementDataManager.GetInstance().MainPlayer.Club.Data.Colors;
            // The club needs at least three colours; the first three go to first, second and third
            // in order, and any more are ignored.
            first = colors[0]; second = colors[1]; third = colors[2];
        }
    }

    public class SkinManager
    {
        public void SetTeammatesSkin() { Debug.Log("PlayerManager: teammates skin"); }
        public void SetOpponentsSkin() { Debug.Log("PlayerManager: opponents skin"); }
    }

    static PlayerManager instance;

    /// <summary>
    /// The helpers are made with the instance and never replaced.
    /// </summary>
    public readonly HeightManager Height = new HeightManager();
    public readonly HairManager Hair = new HairManager();
    public readonly ShirtManager Shirt = new ShirtManager();
    public readonly SkinManager Skin = new SkinManager();

    public static PlayerManager Instance
    {
        get
        {
            // The first read creates the instance; every later read returns that same object.
            if (instance == null)
            {
                instance = new PlayerManager();
            }
            return instance;
        }
    }
}
