using UnityEngine;

/// <summary>
/// Loads the ball of a game (no art): an object "Ball", tagged Ball, with its collider, handed to
/// MatchResourcesManager as "Ball". It records which ball was asked for (a model or a type).
/// </summary>
public class BallLoaderAssistant
{
    static BallLoaderAssistant instance;

    public static BallLoaderAssistant Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new BallLoaderAssistant();
            }
            return instance;
        }
    }

    public void Load(StaticConf.Ball.BallType ballType)
    {
        Load(ballType.ToString());
    }

    public void Load(string ballId)
    {
        GameObject ball = new GameObject("Ball");
        ball.tag = "Ball";
        ball.AddComponent<BoxCollider>();
        ball.AddComponent<Rigidbody>();
        MatchResourcesManager.Instance.AddObject("Ball", ball);
        Debug.Log("BallLoaderAssistant: " + ballId + " loaded");
    }
}
