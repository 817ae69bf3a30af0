/*
 * Places a ball at a level-dependent distance from a target and swings it around the target by a
 * random angle. It then backs the ball toward the target in fixed steps until it lies inside the
 * stadium game area, and restores its original pose if no step fits. The level comes from
 * whichever scheduled training is active, offset by trainingLevelDifficultyStartIndex, and is
 * wrapped by maxLevel. Schema name, difficulty and angle are kept between calls, so a repeated
 * schema at the same difficulty can reuse the previous angle.
 */
using UnityEngine;
using Utils;

using System.Collections.Generic;

namespace Schema
{
    public class FixedDistanceTargetBehaviour : SchemaBehaviour
    {
        string currentSchemaName = string.Empty;
        string lastUsedSchemaName = string.Empty;

        public bool increaseRotationRangeWhenMaxLevelReached = false;

        public float rotationRangeDeadZone;

        public bool useRotationRangeDeadZone;

        public FixedDistanceTargetBehaviour.FixedDistanceTargetBehaviourMaxLevelReachedBeahviour whenMaxLevelReached;

        [SerializeField]
        public float distanceBetweenTagerAndBall = 10.15f;

        [SerializeField]
        public float levelMultiplier = 1f;

        [SerializeField]
        public Vector2 rotationRange = new Vector2(-30, 30);

        [SerializeField]
        public Vector2 rotationRangeMax = new Vector2(-90, 90);

        [SerializeField]
        public Vector2 rotationRangeMaxLevelStep = new Vector2(-10, 10);

        [SerializeField]
        public float startDistance = 1f;

        [SerializeField]
        public int maxLevel = 10;

        [SerializeField]
        public bool ballLookAtTarget = true;

        [SerializeField]
        public bool targetLookAtBall = true;

        StadiumBorders stadiumBorders;

        private int currentDifficulty;
        private int lastUsedDifficulty;
        private float lastUsedAngle;
        public bool memorizeDifficultySettings;

        public int trainingLevelDifficultyStartIndex = 1;

        /// <summary>
        /// True only when memorization is on and both the schema name and the difficulty match what
        /// the previous run stored. It is re-evaluated on each read, so the read at the angle
        /// choice already sees lastUsedDifficulty updated for this run.
        /// </summary>
        bool useLastSettings
        {
            get
            {
                return memorizeDifficultySettings && lastUsedSchemaName == currentSchemaName && lastUsedDifficulty == currentDifficulty;
            }
        }

        void ExecuteFixedDistanceTarget(Dictionary<int, List<GameObject>> dictObjects)
        {
            int level = 0;

            // Challenge training takes precedence over enhanced training; with neither scheduled
            // the level stays 0 and the start index is not added.
            if (ScheduledChallengeTraining.Instance.IsScheduled)
            {
                level = ScheduledChallengeTraining.Instance.CurrentData.level + trainingLevelDifficultyStartIndex;
            }
            else if (ScheduledEnhancedTraining.Instance.IsScheduled)
            {
                level = ScheduledEnhancedTraining.Instance.CurrentData.level + trainingLevelDifficultyStartIndex;
            }

            // Keeps the modulo and division below away from zero, and keeps the dead zone below
            // the full range.
            maxLevel = Mathf.Max(1, maxLevel);
            rotationRangeDeadZone = Mathf.Clamp(rotationRangeDeadZone, 0, 0.95f);
            #region SET BEHAVIOUR COMPONENTS INFO
            currentDifficulty = level;

            string BallKEY = configuration["Ball"];
            string TargetKEY = configuration["Target"];

            //Ball Between
            Transform ball = dictObjects[BallKEY.GetHashCode()][0].transform;
            Transform target = dictObjects[TargetKEY.GetHashCode()][0].transform;

            LoadStadiumBorders();

            //Keep old KeyShot Info
            Vector3 ballPos = ball.position;
            Quaternion ballRot = ball.rotation;
            bool isKeyShotSucceeded = false;

            // The rotation centre sits on the target's vertical line at the ball's height, so
            // every move and rotation of the ball stays horizontal.
            Vector3 centerOfRotation = new Vector3(target.position.x, ball.position.y, target.position.z);

            //Which Difficulty Level(Schema) has been choosen.
            int zeroOffSet = level / maxLevel;

            int usedLevel = useLastSettings ? lastUsedDifficulty : level;

            // Clamp maps levels onto 1..maxLevel and Restart onto 0..maxLevel-1; with maxLevel 10,
            // level 13 gives 3 in both, while level 20 gives 10 under Clamp and 0 under Restart.
            switch (whenMaxLevelReached)
            {
                case FixedDistanceTargetBehaviourMaxLevelReachedBeahviour.Clamp:
                    {
                        usedLevel = level % maxLevel == 0 ? maxLevel : level % maxLevel;
                    }
                    break;
                case FixedDistanceTargetBehaviourMaxLevelReachedBeahviour.Restart:
                    usedLevel = level % maxLevel;
                    break;
            }

            lastUsedDifficulty = usedLevel;

            // zeroOffSet counts completed level cycles; with maxLevel 10, level 23 gives 2, so
            // (-30,30) plus 2 × (-10,10) widens to (-50,50).
            Vector2 maxRotationRange = increaseRotationRangeWhenMaxLevelReached ? rotationRange + rotationRangeMaxLevelStep * zeroOffSet : rotationRange;

            // Each bound is replaced by its rotationRangeMax counterpart when its magnitude is
            // larger; with max (-90,90), a widened (-100,100) becomes (-90,90).
            maxRotationRange.x = Mathf.Abs(maxRotationRange.x) <= Mathf.Abs(rotationRangeMax.x) ? maxRotationRange.x : rotationRangeMax.x;
            maxRotationRange.y = Mathf.Abs(maxRotationRange.y) <= Mathf.Abs(rotationRangeMax.y) ? maxRotationRange.y : rotationRangeMax.y;


            float distance = 0f;

            float randomRotation = useLastSettings ? lastUsedAngle : Random.Range(maxRotationRange.x, maxRotationRange.y);
            lastUsedAngle = randomRotation;

            // The dead zone pushes small angles outward by a fraction of each bound: range
            // (-30,30) with 0.5 gives ±15, so 10 becomes 25 and -5 becomes -20, while 20 and -20
            // are left as they are.
            if(useRotationRangeDeadZone)
            {
                float minDeadRange = maxRotationRange.x * rotationRangeDeadZone;
                float maxDeadRange = maxRotationRange.y * rotationRangeDeadZone;

                if (randomRotation >= 0 && randomRotation < maxDeadRange)
                {
                    randomRotation += maxDeadRange;
                }

                if (randomRotation < 0 && randomRotation > minDeadRange)
                {
                    randomRotation += minDeadRange;
                }
            }

            // Re-clamps after the dead-zone shift, so a pushed angle beyond a bound lands on that
            // bound.
            randomRotation = Mathf.Clamp(randomRotation, maxRotationRange.x, maxRotationRange.y);

            Vector3 dirFromTarget = ball.position - centerOfRotation;
            float magnitude = dirFromTarget.magnitude;

            //Ball on your close panel position
            Vector3 dirNorm = dirFromTarget / magnitude;

            // With the defaults 10.15, multiplier 1 and start 1, a used level of 3 gives 10.15 × 3
            // + 1 = 31.45 units from the centre.
            distance = distanceBetweenTagerAndBall * (levelMultiplier * usedLevel) + startDistance;

            //Ball Preposition
            Vector3 posInFrontTarget = centerOfRotation + dirNorm * distance;
            ball.position = posInFrontTarget;

            // Rotates about the vertical axis through the centre, which moves the ball as well as
            // turning it.
            ball.RotateAround(centerOfRotation, Vector3.up, randomRotation);

            isKeyShotSucceeded = stadiumBorders.GameAreaContains(ball.position);

            if (!isKeyShotSucceeded)
            {
                // Each pass shortens the distance by one level step along the rotated direction;
                // from 31.45 with a step of 10.15 it tries 21.3, then 11.15, then 1.0, and gives
                // up once the distance reaches zero or below.
                while (!isKeyShotSucceeded && distance > 0)
                {
                    dirFromTarget = ball.position - centerOfRotation;
                    magnitude = dirFromTarget.magnitude;

                    //Ball on your close panel position
                    dirNorm = dirFromTarget / magnitude;

                    distance -= distanceBetweenTagerAndBall * levelMultiplier;
                    if (distance <= 0)
                        break;

                    Vector3 posInFrontPlayer = centerOfRotation + dirNorm * distance;
                    ball.position = posInFrontPlayer;
                    isKeyShotSucceeded = stadiumBorders.GameAreaContains(ball.position);
                }
            }

            // Runs before the restore below, so a failed placement also discards this facing.
            if (ballLookAtTarget)
                ball.LookAt(centerOfRotation);

            ball.position = isKeyShotSucceeded ? ball.position : ballPos;
            ball.rotation = isKeyShotSucceeded ? ball.rotation : ballRot;

            // The target turns only about its vertical axis, toward the ball's final position.
            if (targetLookAtBall)
                target.LookAt(new Vector3(ball.position.x, target.position.y, ball.position.z));

            // Stored last, so the next run compares its name against this one.
            lastUsedSchemaName = currentSchemaName;
            #endregion
        }

        /// <summary>
        /// Reads the borders from the pooled stadium object and releases the object straight away;
        /// only the border reference is kept.
        /// </summary>
        void LoadStadiumBorders()
        {
            var stadiumGO = MatchResourcesManager.Instance.GetObjectByID("Stadium");

            var stadium = stadiumGO.GetComponent<Stadium>();

            stadiumBorders = stadium.StadiumBorder;

            MatchResourcesManager.Instance.ReleaseObject(stadium.gameObject);
        }

        /// <summary>
        /// Records the schema name for useLastSettings before running; the other overload keeps
        /// whatever name was recorded last.
        /// </summary>
        public override void Execute(string schemaName, Area schemaArea, Dictionary<int, List<GameObject>> args)
        {
            this.currentSchemaName = schemaName;
            this.ExecuteFixedDistanceTarget(args);
        }

        public override void Execute(Dictionary<int, List<GameObject>> args)
        {
            ExecuteFixedDistanceTarget(args);
        }

        public enum FixedDistanceTargetBehaviourMaxLevelReachedBeahviour
        {
            Clamp,
            Restart
        }
    }
}
