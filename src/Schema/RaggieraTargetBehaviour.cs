/*
 * Places the ball at a level-dependent distance from the target and swings it around the target by
 * a level-dependent angle. The swing direction switches between odd and even levels. The target is
 * then turned toward the ball. The scheduled level gives a trial count within a cycle of maxLevel
 * levels. The whole number of completed cycles, divided by maxDifficulty, gives a difficulty tier
 * that raises the base distance and the per-trial step. Each attempt is checked against the
 * stadium's game area and retried closer; if none fits, the ball returns to its starting pose.
 */
using Schema;
using System.Collections.Generic;
using UnityEngine;

namespace Schema
{
    public class RaggieraTargetBehaviour : SchemaBehaviour
    {
        private StadiumBorders stadiumBorders;

        public float startLevelMultiplier = 1.2f;
        public float endLevelMultiplier = 2.5f;
        public float rotationRange = 45;
        public float initialStartDistance = 10.0f;
        public float endStartDistance = 15.0f;

        public int maxDifficulty = 4;
        public int maxLevel = 10;

        void ExecuteFixedDistanceTarget(Dictionary<int, List<GameObject>> dictObjects)
        {
            int level = 0;
            if (ScheduledChallengeTraining.Instance.IsScheduled)
            {
                level = ScheduledChallengeTraining.Instance.CurrentData.level + 1;
            }
            else if (ScheduledEnhancedTraining.Instance.IsScheduled)
            {
                level = ScheduledEnhancedTraining.Instance.CurrentData.level + 1;
            }

            string ballName = configuration["Ball"];
            string targetName = configuration["Target"];

            Transform goBall = dictObjects[ballName.GetHashCode()][0].transform;
            Transform goTarget = dictObjects[targetName.GetHashCode()][0].transform;

            Debug.DrawLine(goBall.position, goTarget.position, Color.blue, 60);

            LoadStadiumBorders();

            /* save the initial values  */
            Vector3 initialPositionBall = goBall.position;
            Quaternion initialRotationBall = goBall.rotation;

            bool correctPos = false;
            Vector3 targetPosition = new Vector3(goTarget.position.x, goBall.position.y, goTarget.position.z);

            // The trials cycle through 1..maxLevel: level 3 gives 3, level 0 or 10 gives 10.
            int trials = (level 
                % maxLevel == 0 ? maxLevel : level % maxLevel); // The trial are circular between 1 and maxLevel
            // Integer division. With the defaults, levels 0–39 give tier 0, levels 40–79 give tier
            // 1, and level 80 gives tier 2.
            int difficulty = (level / maxLevel) / maxDifficulty; // The distance increment dipends on the level difficulty
            // Computed once, so the swing angle stays the same on every retry even though trials
            // decreases.
            float levelMultiplier = ((float)trials / (float)maxLevel); // Percentage of the rotation in relation of the level
            float distance = 0;

            // Tier 0 gives the initial values, 10 and 1.2. Tier 1 gives the end values, 15 and
            // 2.5. Tier 2 goes past them, to 20 and 3.8.
            float startDistanceGoBallGoTarget = initialStartDistance + (endStartDistance - initialStartDistance) * difficulty; // startDistance + difficulty
            float currentMultiplierDistance = startLevelMultiplier + (endLevelMultiplier - startLevelMultiplier) * difficulty; // multiplier + difficulty

            do
            {
                goBall.position = initialPositionBall;
                goBall.rotation = initialRotationBall;

                /* Creation of the reverse position respect to the target, normalized with positive offset */
                Vector3 dirBallTarget = goBall.position - targetPosition;
                float dist = dirBallTarget.magnitude;
                Vector3 reverseDirect = dirBallTarget / dist;

                /* Calculating the new position */
                distance = currentMultiplierDistance * trials + startDistanceGoBallGoTarget;
                // For level 3 (tier 0), the distance is 1.2 * 3 + 10 = 13.6. A retry with trials 2
                // uses 12.4.
                Vector3 newPositionBall = targetPosition + reverseDirect * distance;

                // For level 3, the swing is +1 * 45 * 0.3 = 13.5 degrees about the vertical axis
                // through the target. RotateAround also turns the ball itself.
                goBall.position = newPositionBall;

                /* Rotate around of a quantity of range
                 * If it's a difficult level, going trough the different trial,
                 * the range of the rotations will increase of levelMultiplier percentage */
                goBall.RotateAround(targetPosition, Vector3.up, SignSwitch(level) * rotationRange * levelMultiplier);
                trials--;

                // The loop runs at least once and ends on the first position inside the game area,
                // or when trials reaches 0.
                correctPos = stadiumBorders.GameAreaContains(goBall.position);

            } while (!correctPos && trials > 0);

            // If no attempt fitted, position and rotation return to the saved start.
            goBall.position = (correctPos) ? goBall.position : initialPositionBall;
            goBall.rotation = (correctPos) ? goBall.rotation : initialRotationBall;

            /* Look at the target */
            goTarget.LookAt(new Vector3(goBall.position.x, goTarget.position.y, goBall.position.z));
        }
        
        /// <summary>
        /// Returns +1 for odd values and −1 for even values, including 0.
        /// </summary>
        int SignSwitch(int difficulty)
        {
            return -1 + 2 * (difficulty % 2);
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
            ExecuteFixedDistanceTarget(args);
        }

        public override void Execute(Dictionary<int, List<GameObject>> args)
        {
            ExecuteFixedDistanceTarget(args);
        }
    }
}
