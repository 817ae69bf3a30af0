/*
 * Places the ball on the line through the target, at a distance that grows with the scheduled
 * training level, with a random sideways offset. Ball and target are then turned to face each
 * other. The level comes from whichever scheduled training is active. Ball and target are fetched
 * by the hash codes of their configured names, and the stadium borders are loaded so each attempt
 * can be checked against the game area. Each failed attempt retries closer to the target; if none
 * fits, the ball goes back to its starting pose.
 */
using Schema;
using System.Collections.Generic;
using UnityEngine;

namespace Schema
{
    public class LineDistanceTargetBehaviour : SchemaBehaviour
    {
        private StadiumBorders stadiumBorders;

        public float distanceBetweenTagerAndBall = 10.15f;
        public float levelMultiplier = 1.0f;
        public Vector2 linePositionRange = new Vector2(-15, 15);
        public float startDistance = 1.0f;

        public int maxLevel = 10;

        void ExecuteLineDistanceTarget(Dictionary<int, List<GameObject>> dictObjects)
        {
            // Level stays 0 when neither training is scheduled. The challenge training takes
            // priority if both are scheduled.
            int level = 0;
            if (ScheduledChallengeTraining.Instance.IsScheduled)
            {
                level = ScheduledChallengeTraining.Instance.CurrentData.level + 1;
            } else if (ScheduledEnhancedTraining.Instance.IsScheduled)
            {
                level = ScheduledEnhancedTraining.Instance.CurrentData.level + 1;
            }

            string ballName = configuration["Ball"];
            string targetName = configuration["Target"];

            Transform goBall = dictObjects[ballName.GetHashCode()][0].transform;
            Transform goTarget = dictObjects[targetName.GetHashCode()][0].transform;
            LoadStadiumBorders();

            /* save the initial values  */
            Vector3 initialPositionBall = goBall.position;
            Quaternion initialRotationBall = goBall.rotation;

            bool correctPos = false;
            Vector3 targetPosition = new Vector3(goTarget.position.x, goBall.position.y, goTarget.position.z);

            // The level cycles through 1..maxLevel: level 3 gives 3 trials, level 13 also 3, and
            // levels 0 and 10 give 10.
            int trials = (level 
                % maxLevel == 0 ? maxLevel : level % maxLevel); // The trial are circular between 1 and maxLevel 
            float distance = 0;

            do
            {
                // The pose is reset on every attempt, so offsets do not build up and goBall.right
                // is always the starting orientation's right.
                goBall.position = initialPositionBall;
                goBall.rotation = initialRotationBall;

                /* Creation of the reverse position respect to the target, normalized with positive offset */

                Vector3 dirBallTarget = goBall.position - targetPosition;
                float dist = dirBallTarget.magnitude;
                // A unit vector from the target toward the ball, so the ball is pushed out along
                // its existing line.
                Vector3 reverseDirect = dirBallTarget / dist;

                /* Calculating the new position */
                distance = distanceBetweenTagerAndBall * (levelMultiplier * trials) + startDistance;
                // With the defaults and trials 3, the distance is 10.15 * 3 + 1 = 31.45. trials
                // drops after each attempt, so a retry uses 21.3.
                Vector3 newPositionBall = targetPosition + reverseDirect * distance;            

                /* Random position on the line */
                goBall.position = newPositionBall;
                // The sideways offset lies along the ball's right axis, between
                // linePositionRange.x and .y (−15 to 15 by default).
                goBall.position += goBall.right * Random.Range(linePositionRange.x, linePositionRange.y);
                trials--;

                // The loop runs at least once. It stops at the first position inside the game
                // area, or when trials reaches 0.
                correctPos = stadiumBorders.GameAreaContains(goBall.position);

            }
            while (!correctPos && trials > 0);

            // When no attempt landed inside the area, both position and rotation fall back to the
            // saved start.
            goBall.position = (correctPos) ? goBall.position : initialPositionBall;
            goBall.rotation = (correctPos) ? goBall.rotation : initialRotationBall;

            /* Look at the target */
            goBall.LookAt(new Vector3(goTarget.position.x, goBall.position.y, goTarget.position.z));
            // Each object looks at the other at its own height, so both turn only about the
            // vertical axis.
            goTarget.LookAt(new Vector3(goBall.position.x, goTarget.position.y, goBall.position.z));
        }

        void LoadStadiumBorders()
        {
            GameObject stadiumGameObject = MatchResourcesManager.Instance.GetObjectByID("Stadium");
            Stadium stadium = stadiumGameObject.GetComponent<Stadium>();
            stadiumBorders = stadium.StadiumBorder;
            MatchResourcesManager.Instance.ReleaseObject(stadiumGameObject);
        }

        public override void Execute(string schemaName, Area schemaArea, Dictionary<int, List<GameObject>> args)
        {
            ExecuteLineDistanceTarget(args);
        }

        public override void Execute(Dictionary<int, List<GameObject>> args)
        {
            ExecuteLineDistanceTarget(args);
        }
    }
}
