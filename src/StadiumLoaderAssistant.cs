using FootballManagement;
using UnityEngine;

/// <summary>
/// Loads the stadium of a game (no art): an object named after the stadium id, with the two goal
/// mouths and the game area as trigger areas, handed to MatchResourcesManager as "Stadium".
/// </summary>
public class StadiumLoaderAssistant
{
    static StadiumLoaderAssistant instance;

    public static StadiumLoaderAssistant Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new StadiumLoaderAssistant();
            }
            return instance;
        }
    }

    public void Load(StadiumConfiguration conf, bool unloadPrevious)
    {
        GameObject stadium = new GameObject(conf.StadiumId);
        stadium.AddComponent<Stadium>();
        AddArea(stadium, "Goal", GameEvent.Goal, false, false);
        AddArea(stadium, "OwnGoal", GameEvent.Goal, false, true);
        AddArea(stadium, "GameArea", GameEvent.OutOfPlay, true, false);
        MatchResourcesManager.Instance.AddObject("Stadium", stadium);
        Debug.Log("StadiumLoaderAssistant: " + conf.StadiumId + " loaded");
    }

    static void AddArea(GameObject stadium, string name, GameEvent gameEvent, bool onExit, bool byOpponent)
    {
        GameObject area = new GameObject(name);
        area.transform.SetParent(stadium.transform, false);
        area.AddComponent<BoxCollider>().isTrigger = true;
        BallTrigger trigger = area.AddComponent<BallTrigger>();
        trigger.gameEvent = gameEvent;
        trigger.onExit = onExit;
        trigger.byOpponent = byOpponent;
    }
}
