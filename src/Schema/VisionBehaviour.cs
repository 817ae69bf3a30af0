/*
 * Lays out a vision drill along world X, starting from the goal chosen by the stadium's side. It
 * places a rectangle of four cones, an optional pair of poles, the ball and the player, with
 * distances taken from animation curves scaled by maximum values. Two normalised inputs drive the
 * curves: the trial within a cycle of maxLevel levels, and the overall level over totalLevel. Each
 * piece is placed relative to the one before: goal midpoint, then cone rectangle, then focal
 * point, then ball, then player. Changing one distance therefore shifts everything placed after
 * it.
 */
using Schema;
using System.Collections.Generic;
using UnityEngine;

namespace Schema
{
    public class VisionBehaviour : SchemaBehaviour
    {
        //Animation Curve public
        public AnimationCurve m_distanceCenterConesFromGoalCurve;
        /// <summary>
        /// Each curve is sampled with a fraction and multiplied by its m_max value. The
        /// cone-from-goal and horizontal-displacement curves take the trial fraction; the others
        /// take level / totalLevel.
        /// </summary>
        public AnimationCurve m_distancePolesFromConesCurve;
        public AnimationCurve m_distanceBetweenPolesCurve;
        public AnimationCurve m_distanceBallFromPolesCurve;    
        public AnimationCurve m_horizontalConesAreaDisplacementCurve;
        public AnimationCurve m_areaConesCurve;

        //Max Range Values
        public float m_maxDistanceCenterConesFromGoal = 20.0f;
        public float m_maxDistancePolesFromCones = 25.0f;
        public float m_maxDistanceBetweenPoles = 9.0f;
        public float m_maxDistanceBallFromPoles = 35.0f;
        public float m_maxHorizontalConesAreaDisplacement = 5.0f;
        public float m_maxAreaConesLength = 12.0f;
        public float m_maxAreaConesWidth = 12.0f;

        /// <summary>
        /// Used unscaled, as the fixed gap behind the ball where the player stands.
        /// </summary>
        public float distancePlayerFromBall = 2.0f;

        /// <summary>
        /// Poles appear only when the level is strictly greater than this value, so level 10 hides
        /// them and level 11 shows them.
        /// </summary>
        public int levelToShowPoles = 10;

        public int maxLevel = 10;
        public int totalLevel = 40;

        //Values
        private float _distanceCenterConesFromGoal;
        /// <summary>
        /// Working values rewritten on every run. Nothing carries over between calls.
        /// </summary>
        private float _distancePolesFromCones;
        private float _distanceBetweenPoles;
        private float _distanceBallFromPoles;
        private float _areaConesLength;
        private float _areaConesWidth;
        private float _distancePlayerFromBall;
        private float _horizontalConesAreaDisplacement;

        void ExecuteVisionBehaviour(Dictionary<int, List<GameObject>> dictObjects)
        {
            int level = 0;
            // Level stays 0 when neither training is scheduled, and the challenge training takes
            // priority.
            if (ScheduledChallengeTraining.Instance.IsScheduled)
            {
                level = ScheduledChallengeTraining.Instance.CurrentData.level + 1;
            }
            else if (ScheduledEnhancedTraining.Instance.IsScheduled)
            {
                level = ScheduledEnhancedTraining.Instance.CurrentData.level + 1;
            }

            string ballName = configuration["Ball"];
            string playerName = configuration["Player"];
            string coneAreaName = configuration["ConeArea"];
            string poleName = configuration["Pole"];

            Transform goBall = dictObjects[ballName.GetHashCode()][0].transform;
            Transform goPlayer = dictObjects[playerName.GetHashCode()][0].transform;

            // These counts decide placement later. Cones are placed only when there are exactly
            // four, and poles only when there are exactly two.
            int cAmount = dictObjects[coneAreaName.GetHashCode()].Count;
            int pAmount = dictObjects[poleName.GetHashCode()].Count;

            Transform[] coneAreas = new Transform[cAmount];
            Transform[] poles = new Transform[pAmount];

            for (int individualElem = 0; individualElem < cAmount; individualElem++)
            {
                coneAreas[individualElem] = dictObjects[coneAreaName.GetHashCode()][individualElem].transform;
            }

            for (int individualElem = 0; individualElem < pAmount; individualElem++)
            {
                poles[individualElem] = dictObjects[poleName.GetHashCode()][individualElem].transform;
            }

            Stadium currentStadium = null;
            GameObject stadiumGameObject = MatchResourcesManager.Instance.GetObjectByID("Stadium");

            currentStadium = stadiumGameObject.GetComponent<Stadium>();
            MatchResourcesManager.Instance.ReleaseObject(stadiumGameObject);

            /* Calculating the trial as a circullar sequence of (1, 2 .... maxLevel) */
            int trial = level % maxLevel;
            // Level 13 gives trial 3 and level 20 gives 10. Level 0 stays at trial 0, so those
            // curves are sampled at 0.
            if (trial == 0 && level > 0)
            {
                trial = maxLevel;
            }

            float iD = trial;
            float currentLevel = level;
            float levelPerTrial = maxLevel;
            float maxTotalLevel = totalLevel;

            _distancePlayerFromBall = distancePlayerFromBall;
            // For trial 3, this curve is sampled at 3 / 10 = 0.3 and multiplied by 20.
            _distanceCenterConesFromGoal = m_maxDistanceCenterConesFromGoal * m_distanceCenterConesFromGoalCurve.Evaluate(iD / levelPerTrial);

            _horizontalConesAreaDisplacement = m_maxHorizontalConesAreaDisplacement * m_horizontalConesAreaDisplacementCurve.Evaluate(iD / levelPerTrial);

            // The displacement is positive on odd levels and negative on even levels, alternating
            // the cone rectangle's side.
            _horizontalConesAreaDisplacement *= -1 + (level % 2) * 2;

            // Level 20 of 40 samples this and the following curves at 0.5.
            _distanceBetweenPoles = m_maxDistanceBetweenPoles * m_distanceBetweenPolesCurve.Evaluate(currentLevel / maxTotalLevel);

            _areaConesLength = m_maxAreaConesLength * m_areaConesCurve.Evaluate(currentLevel / maxTotalLevel);
            // Length and width share one curve, so the rectangle keeps its length-to-width ratio
            // as the level changes.
            _areaConesWidth = m_maxAreaConesWidth * m_areaConesCurve.Evaluate(currentLevel / maxTotalLevel);

            _distancePolesFromCones = m_maxDistancePolesFromCones * m_distancePolesFromConesCurve.Evaluate(currentLevel / maxTotalLevel);
            _distanceBallFromPoles = m_maxDistanceBallFromPoles * m_distanceBallFromPolesCurve.Evaluate(currentLevel / maxTotalLevel);        

            Vector3 point1 = Vector3.zero;
            Vector3 point2 = Vector3.zero;

            /* Recovering the goal side */
            if (currentStadium.side == Stadium.PlayerSide.South)
            {
                // The midpoint below does not depend on which post is taken first.
                point1 = currentStadium.StadiumSouth.goalPostTR.position;
                point2 = currentStadium.StadiumSouth.goalPostTL.position;
            }
            else
            {
                point1 = currentStadium.StadiumNorth.goalPostTL.position;
                point2 = currentStadium.StadiumNorth.goalPostTR.position;
            }

            //Calculate position of the point from a middle of a goal
            Vector3 pointBetweenGoal = (point1 + point2) * 0.5f;
            pointBetweenGoal.y = 0.0f;

            // Moves toward lower X by the cone distance. The drill is laid out on that side of the
            // goal.
            pointBetweenGoal.x -= _distanceCenterConesFromGoal;
            // Z is forced to 0, so the layout is centred on world Z = 0 whatever the goal's Z.
            pointBetweenGoal.z = 0.0f;        
            
            // The rectangle is centred at Z = −displacement and spans length along X and width
            // along Z. With X 30, length and width 12, and displacement 2, the corners are (36,4),
            // (36,−8), (24,−8) and (24,4).
            if (cAmount == 4)
            {
                Vector3 p1 = new Vector3(pointBetweenGoal.x, 0, pointBetweenGoal.z - _horizontalConesAreaDisplacement + _areaConesWidth * 0.5f); // LeftRight
                Vector3 p2 = new Vector3(pointBetweenGoal.x + _areaConesLength * 0.5f, 0, pointBetweenGoal.z - _horizontalConesAreaDisplacement); // Far

                Vector3 p3 = new Vector3(pointBetweenGoal.x, 0, pointBetweenGoal.z - _horizontalConesAreaDisplacement - _areaConesWidth * 0.5f); // RightLeft
                Vector3 p4 = new Vector3(pointBetweenGoal.x - _areaConesLength * 0.5f, 0, pointBetweenGoal.z - _horizontalConesAreaDisplacement); // Close

                Vector3 leftRightFar = new Vector3(p2.x, 0, p1.z);
                Vector3 leftRightClose = new Vector3(p2.x, 0, p3.z);
                Vector3 rightLeftClose = new Vector3(p4.x, 0, p3.z);
                Vector3 rightLeftFar = new Vector3(p4.x, 0, p1.z);
                
                // Cones are assigned corners in this fixed order around the rectangle, so the
                // order of the ConeArea list decides which cone lands where.
                coneAreas[0].position = leftRightFar;
                coneAreas[1].position = leftRightClose;
                coneAreas[2].position = rightLeftClose;
                coneAreas[3].position = rightLeftFar;
            }

            // The focal point lies half a cone length past the rectangle's near edge, plus the
            // poles distance. It is on Z = 0, not shifted by the displacement.
            Vector3 focalPoint = new Vector3(pointBetweenGoal.x - _areaConesLength - _distancePolesFromCones, 0, pointBetweenGoal.z);

            if (pAmount == 2 && level > levelToShowPoles)
            {
                for (int individualElem = 0; individualElem < pAmount; individualElem++)
                {
                    poles[individualElem].gameObject.SetActive(true);
                }

                // Poles keep their own height. They sit at ±half the pole spacing across Z from
                // the focal point.
                Vector3 pole1Pos = poles[0].position;
                pole1Pos.x = focalPoint.x;
                pole1Pos.z = focalPoint.z + _distanceBetweenPoles * 0.5f;
                poles[0].position = pole1Pos;

                Vector3 pole2Pos = poles[1].position;
                pole2Pos.x = focalPoint.x;
                pole2Pos.z = focalPoint.z - _distanceBetweenPoles * 0.5f;
                poles[1].position = pole2Pos;

                // The midpoint has the focal point's X and Z, so only its height changes, to the
                // poles' average. The ball's height is set to 0 below anyway.
                focalPoint = (pole1Pos + pole2Pos) * 0.5f;
            }
            else
            {
                for (int individualElem = 0; individualElem < pAmount; individualElem++)
                {
                    // When the level is too low, or there are not exactly two poles, every pole
                    // object is deactivated.
                    poles[individualElem].gameObject.SetActive(false);
                }
            }

            // The ball goes _distanceBallFromPoles further toward lower X from the focal point, on
            // the focal point's Z.
            Vector3 ballPosition = new Vector3(focalPoint.x - _distanceBallFromPoles, 0, focalPoint.z);

            goBall.position = ballPosition;
            // pointBetweenGoal now holds the shifted point at the cone distance with Z 0, so the
            // ball faces that point rather than the goal mouth.
            goBall.LookAt(pointBetweenGoal);

            Vector3 playerPosition = goPlayer.position;
            playerPosition.z = goBall.position.z;
            // The player stands on the ball's Z, a fixed gap further toward lower X, and keeps its
            // own height.
            playerPosition.x = goBall.position.x - _distancePlayerFromBall;
            goPlayer.position = playerPosition;
        }

        public override void Execute(string schemaName, Area schemaArea, Dictionary<int, List<GameObject>> args)
        {
            ExecuteVisionBehaviour(args);
        }

        public override void Execute(Dictionary<int, List<GameObject>> args)
        {
            ExecuteVisionBehaviour(args);
        }
    }
}
