/*
 * Behaviour used  to initialize goalkeeper position based on..
 * */

using UnityEngine;
using System.Collections.Generic;

namespace Schema
{
    /// <summary>
    /// Shifts the KeeperPos object sideways across the goal mouth, toward the ball's side, by an
    /// amount that grows with the ball's angle off the goal axis.
    /// </summary>
    public class GoalkeeperPositionBehaviour : SchemaBehaviour
    {
        [SerializeField]        // suscettibile a cambiare dipendendo dalla difficolt
        float angleParam = 45f;

        [SerializeField]
        string stadiumId_editorTime = "Stadio_street";

        /// <summary>
        /// Takes the goal centre and the two bottom posts from the side info passed in.
        /// </summary>
        void SetGoalInfo(Stadium.Info stadium, out Transform goalCenter, out Transform goalLeft, out Transform goalRight)
        {
            goalCenter  = stadium.goalCenter;
            goalLeft    = stadium.goalPostBL;
            goalRight   = stadium.goalPostBR;
        }

        void GoalkeeperPositionBehaviourAction(Dictionary<int, List<GameObject>> dictObjects, GameObject stadiumGO)
        {
            string BallKey = configuration["Ball"];
            Transform ballTarget = dictObjects[BallKey.GetHashCode()][0].transform;

            string KeeperPosKEY = configuration["KeeperPos"];
            Transform keeperPos = dictObjects[KeeperPosKEY.GetHashCode()][0].transform;

            Stadium stadium = stadiumGO.GetComponent<Stadium>();
            
            Transform goalCenter, goalLeft, goalRight;

            // Get Goal Info
            SetGoalInfo(stadium.side == Stadium.PlayerSide.North ? stadium.StadiumNorth : stadium.StadiumSouth, 
                out goalCenter, out goalLeft, out goalRight);

            Vector3 ballToGoal      = (ballTarget.position - goalCenter.position).normalized;
            // Axis from goal centre toward the stadium transform; the ball's angle is measured
            // against it.
            Vector3 goalToBrasilian = (stadium.transform.position - goalCenter.position).normalized;

            // Horizontal direction across the goal, perpendicular to that axis.
            Vector3 axisCross       = Vector3.Cross(Vector3.up, goalToBrasilian).normalized;

            float ballGoalAngle     = Vector3.Angle(ballToGoal, goalToBrasilian);
            // Uses the ball's offset from the goal to pick the side.
            float crossSign         = Mathf.Sign(Vector3.Dot(ballToGoal, axisCross));
               
            // With the ball 22.5° off axis and 45 as the parameter the ratio is 0.5; angles of 45°
            // or more clamp to 1.
            ballGoalAngle /= angleParam;
            ballGoalAngle = Mathf.Clamp01(ballGoalAngle);

            // With the posts 7.32 apart the maximum is 3.66, so a ratio of 0.5 shifts the keeper
            // 1.83 units.
            float maxDisplacement       = Vector3.Distance(goalLeft.position, goalRight.position) / 2f;
            float elementalDisplacement = maxDisplacement * ballGoalAngle;

            // The original facing is saved and restored around the shift.
            Vector3 forward     = keeperPos.forward;
            keeperPos.forward   = goalToBrasilian;
            keeperPos.position += crossSign * elementalDisplacement * axisCross;
            keeperPos.forward   = forward;
        }

        public override void Execute(string schemaName, Area schemaArea, Dictionary<int, List<GameObject>> args)
        {
            // The run-time overload releases the pooled stadium afterwards; the editor overload
            // looks it up by name.
            GameObject stadiumGO = MatchResourcesManager.Instance.GetObjectByID("Stadium");

            GoalkeeperPositionBehaviourAction(args, stadiumGO);

            MatchResourcesManager.Instance.ReleaseObject(stadiumGO);
        }

        public override void Execute(Dictionary<int, List<GameObject>> args)
        {
            GameObject stadiumGO = GameObject.Find(stadiumId_editorTime);

            GoalkeeperPositionBehaviourAction(args, stadiumGO);
        }
    }
}
