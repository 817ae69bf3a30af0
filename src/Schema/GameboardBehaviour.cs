/*
 * Serializable records describe moving gameboard objects, each with a target name, two points, a
 * duration and a visibility flag, and composites group them. GameboardBehaviour moves the board
 * object to the goal on the player's side and turns it toward the stadium's origin. It then
 * initializes the board's TrainingManagedPianoPunteggio and passes it the composite chosen from
 * the training level.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GameboardBehaviourInfoCompoment
{
    public string tagertName;
    public Vector3 PointA;
    public Vector3 PointB;
    public float duration;
    public bool isVisible = true;
}

[System.Serializable]
public class GameboardBehaviourInfoComposite
{
    [SerializeField]
    List<GameboardBehaviourInfoCompoment> components;

    public List<GameboardBehaviourInfoCompoment> Components
    {
        get
        {
            return components;
        }
    }

    public void AddComponent(GameboardBehaviourInfoCompoment component)
    {
        components.Add(component);
    }

    public void RemoveComponent(GameboardBehaviourInfoCompoment component)
    {
        components.Remove(component);
    }
}

namespace Schema
{ 
    public class GameboardBehaviour : SchemaBehaviour
    {
        /// <summary>
        /// One composite per difficulty band, indexed by level / 10.
        /// </summary>
        [SerializeField]
        List<GameboardBehaviourInfoComposite> gameboardComponent;

        [SerializeField]
        string stadiumId_editorTime = "Stadio_indoor";

        void GameboardBehaviourAction(Dictionary<int, List<GameObject>> dictObjects, GameObject stadiumGO)
        {
            string GameboardBehaviourKEY = configuration["EnduranceGameBoard"];

            GameObject gameboardGO = dictObjects[GameboardBehaviourKEY.GetHashCode()][0];

            gameboardGO.transform.position = Vector3.zero;

            Stadium stadium = stadiumGO.GetComponent<Stadium>();

            //Get Goal center

            Transform goal = null;

            if (stadium.side == Stadium.PlayerSide.North)
            {
                goal = stadium.StadiumNorth.goalCenter;
            }
            else
            {
                goal = stadium.StadiumSouth.goalCenter;
            }

            // Direction from the goal toward the stadium transform's position, used as the board's
            // forward.
            Vector3 newLookAt = (stadium.transform.position - goal.position).normalized;

            gameboardGO.transform.position = goal.transform.position;
            gameboardGO.transform.forward = newLookAt;

            var trainingManagedPunteggioInstance = gameboardGO.GetComponent<TrainingManagedPianoPunteggio>();

            // Init runs before the moving-object info is set and the objects are enabled.
            trainingManagedPunteggioInstance.Init();

            int level = 0;

            if (ScheduledChallengeTraining.Instance.IsScheduled)
            {
                level = ScheduledChallengeTraining.Instance.CurrentData.level;
            }
            else if (ScheduledEnhancedTraining.Instance.IsScheduled)
            {
                level = ScheduledEnhancedTraining.Instance.CurrentData.level;
            }

            // Levels 0–9 use entry 0, 10–19 use entry 1, and so on; level 23 picks entry 2, so the
            // list needs an entry for every band reached.
            int difficulty = level / 10;

            trainingManagedPunteggioInstance.SetEnduranceGameMovingObjectInfo(gameboardComponent[difficulty]);
            trainingManagedPunteggioInstance.EnableMovingObjects(true);
        }

        public override void Execute(string schemaName, Area schemaArea, Dictionary<int, List<GameObject>> args)
        {
            // At run time the stadium comes from the resources manager and is released after use;
            // the editor overload finds it by stadiumId_editorTime and releases nothing.
            GameObject stadiumGO = MatchResourcesManager.Instance.GetObjectByID("Stadium");

            GameboardBehaviourAction(args, stadiumGO);

            MatchResourcesManager.Instance.ReleaseObject(stadiumGO);
        }

        public override void Execute(Dictionary<int, List<GameObject>> args)
        {
            GameObject stadiumGO = GameObject.Find(stadiumId_editorTime);

            GameboardBehaviourAction(args, stadiumGO);
        }
    }
}
