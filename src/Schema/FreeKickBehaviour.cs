/*
 * Arranges a free kick around the ball. It reads the goal posts and corner flags for the side the
 * player attacks and, if set, pushes the ball out of the penalty area. It then places the keeper
 * toward the far post, the kicker just behind the ball facing goal centre, and a wall of barrier
 * objects between the ball and the near post. Objects come from the dictionary under the hash of
 * the configured key names. Wall members are placed one after another from index 0, each offset
 * along the previous member's right axis.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Schema
{
    public class FreeKickBehaviour : SchemaBehaviour
    {
        [SerializeField]
        private float displaceFromGoalPost = 0f; // from near goal post center

        [SerializeField]
        private float stepBallPlayerDistance = 0f;

        [SerializeField]
        private float stepDisplaceFromGoalPost = 0f;

        [SerializeField]
        private float stepDisplaceBetweenPlayers = 0f;

        [SerializeField]
        private int difficultyLevel = 0;

        /// <summary>
        /// Distance from the ball toward the wall aim point that fixes how far the wall stands from
        /// the near post.
        /// </summary>
        public float distanceBetweenBallAndPlayer = 10.15f;

        /// <summary>
        /// Spacing between consecutive wall members along their right axis; its sign is chosen per
        /// near post.
        /// </summary>
        [SerializeField]
        private float displaceBetweenPlayers = 0.85f;

        [SerializeField]
        private float maxBallPlayerDistance = 20f;

        [SerializeField]
        private float maxDisplaceFromGoalPost = 1f;

        [SerializeField]
        private float maxDisplaceBetweenPlayers = 1f;

        /// <summary>
        /// When set, the ball is moved straight away from goal centre until it leaves the penalty
        /// area rectangle.
        /// </summary>
        [SerializeField]
        private bool keepBallOutsidePenaltyArea = false;

        public FreeKickBehaviour() : base()
        {
        }

        void ExecuteFreeKick(Dictionary<int, List<GameObject>> dictObjects)
        {
            string BallKEY = configuration["Ball"];
            string PlayerKEY = configuration["Player"];
            string KeeperKEY = configuration["Keeper"];
            string BarrierKEY = configuration["Barrier"];

            Transform ball = dictObjects[BallKEY.GetHashCode()][0].transform;

            var stadiumGO = MatchResourcesManager.Instance.GetObjectByID("Stadium");

            var _stadium = stadiumGO.GetComponent<Stadium>();

            MatchResourcesManager.Instance.ReleaseObject(stadiumGO);

            #region SET BEHAVIOUR COMPONENTS INFO

            Vector3 goalPostTL = Vector3.zero;
            Vector3 goalPostTR = Vector3.zero;

            Vector3 cornerFlagNear_L = Vector3.zero;
            Vector3 cornerFlagNear_R = Vector3.zero;

            Vector3 cornerFlagFar_R = Vector3.zero;
            Vector3 cornerFlagFar_L = Vector3.zero;

            float m_side = 0;

            // On the South side the left and right posts and flags are taken crosswise, so the
            // names below stay relative to the attacking player's view.
            if (_stadium.side == Stadium.PlayerSide.South)
            {
                goalPostTL = _stadium.StadiumSouth.goalPostTR.position;
                goalPostTR = _stadium.StadiumSouth.goalPostTL.position;

                cornerFlagNear_L = _stadium.StadiumSouth.cornerFlagL.position;
                cornerFlagNear_R = _stadium.StadiumSouth.cornerFlagR.position;

                cornerFlagFar_R = _stadium.StadiumNorth.cornerFlagL.position;
                cornerFlagFar_L = _stadium.StadiumNorth.cornerFlagR.position;

                // Gives ±1 from the x direction of the goal's depth; Mathf.Sign returns 1 for
                // zero, so a zero difference yields -1 after the minus.
                m_side = -Mathf.Sign(_stadium.StadiumSouth.goalPostDepthBR.position.x - _stadium.StadiumSouth.goalPostBR.position.x);
            }
            else
            {
                goalPostTL = _stadium.StadiumNorth.goalPostTL.position;
                goalPostTR = _stadium.StadiumNorth.goalPostTR.position;

                cornerFlagNear_L = _stadium.StadiumNorth.cornerFlagR.position;
                cornerFlagNear_R = _stadium.StadiumNorth.cornerFlagL.position;

                cornerFlagFar_R = _stadium.StadiumSouth.cornerFlagR.position;
                cornerFlagFar_L = _stadium.StadiumSouth.cornerFlagL.position;

                m_side = -Mathf.Sign(_stadium.StadiumNorth.goalPostDepthBR.position.x - _stadium.StadiumNorth.goalPostBR.position.x);
            }

            // Flattening the posts to ball height keeps the goal centre, the distances and the
            // LookAt calls horizontal.
            goalPostTL.y = ball.position.y;
            goalPostTR.y = ball.position.y;

            //Get Goal center
            Vector3 goalCenter = Vector3.Lerp(goalPostTL, goalPostTR, 0.5f);

            // penalty area
            float penaltyAreaLength     = _stadium.penaltyAreaLength;
            float penaltyAreaDepth      = _stadium.penaltyAreaDepth;
            float areaRotation          = 0f;
            float maxBallDistanceToArea = 0f;

            Vector3 areaC   = Vector3.zero;
            Vector3 areaL   = Vector3.zero;
            Vector3 areaR   = Vector3.zero;
            Vector3 areaT   = Vector3.zero;

            Rect areaRect = new Rect();

            Vector2 ballPos2d = new Vector2(ball.position.x, ball.position.z);

            // Of the values filled by reference, only areaRect is read here; it is tested against
            // the ball's x and z.
            CalculatePenaltyArea(penaltyAreaLength, penaltyAreaDepth, cornerFlagNear_L, cornerFlagNear_R, cornerFlagFar_R, cornerFlagFar_L,
                ref areaC, ref areaL, ref areaR, ref areaT, ref areaRotation, ref maxBallDistanceToArea, ref areaRect);

            GameObject player = dictObjects[PlayerKEY.GetHashCode()][0];

            GameObject keeper = dictObjects[KeeperKEY.GetHashCode()][0];


            // get a correct position for the ball outside of the penalty area (if needed)
            Vector3 realBallPos = ball.position;

            Vector3 centerBall3d    = new Vector3(goalCenter.x, ball.position.y, goalCenter.z);
            // The direction is fixed once, so the ball slides along a single ray from goal centre
            // and keeps its height.
            Vector3 dirBallPenalty  = (ball.position - centerBall3d).normalized;

            // Moves the ball outward from the goal centre in 0.1 steps until it leaves the penalty
            // area. realBallPos is refreshed after this loop so the later placement uses the final
            // ball position.
            while (keepBallOutsidePenaltyArea && areaRect.Contains(ballPos2d))
            {
                #region CORRECT BALL POSITION
                float dist = (ball.position - centerBall3d).magnitude;

                ball.position = centerBall3d + dirBallPenalty * (dist + 0.1f);

                ballPos2d.x = ball.position.x;
                ballPos2d.y = ball.position.z;
                #endregion
            }

            realBallPos = ball.position;

            float cornerDistL = Vector3.Distance(realBallPos, goalPostTL);
            float cornerDistR = Vector3.Distance(realBallPos, goalPostTR);

            // lato piu vicino
            Vector3 nearSideGoal = Vector3.zero;

            // lato lontano
            Vector3 farSideGoal = Vector3.zero;

            // The nearer post decides which half of the goal the wall covers; on a tie the TR post
            // counts as near.
            if (cornerDistL < cornerDistR)
            {
                nearSideGoal = goalPostTL;
                farSideGoal = goalPostTR;
            }
            else
            {
                nearSideGoal = goalPostTR;
                farSideGoal = goalPostTL;
            }

            // The wall aims at the midpoint between the near post and goal centre.
            Vector3 wallPosition = Vector3.Lerp(nearSideGoal, goalCenter, 0.5f);

            Vector3 keeperPos = keeper.transform.position;
            // The keeper sits three quarters of the way from the far post to goal centre, plus the
            // x offset; its height is kept.
            keeperPos.x = Vector3.Lerp(farSideGoal, goalCenter, 0.75f).x + displaceFromGoalPost * m_side;
            keeperPos.z = Vector3.Lerp(farSideGoal, goalCenter, 0.75f).z;

            keeper.transform.position = keeperPos;

            #region PLAYER TARGET POSITION
            // The ball faces goal centre; the kicker below copies this rotation.
            ball.LookAt(goalCenter);
            #endregion

            #region PLAYER POSITION
            Vector3 playerPosition = player.transform.position;

            float originalPlayerYPos = player.transform.position.y;

            playerPosition.x = ball.position.x;
            playerPosition.z = ball.position.z;

            player.transform.position = playerPosition;

            // The kicker takes the ball's facing and then steps 1.25 units back along it, so it
            // stands behind the ball looking at goal; its original height is restored afterwards.
            player.transform.rotation = ball.rotation;

            // viene distanziata dal player..
            player.transform.position += -player.transform.forward * 1.25f;

            playerPosition = player.transform.position;

            playerPosition.y = originalPlayerYPos;

            player.transform.position = playerPosition;

            // The keeper turns to face the ball's final position.
            keeper.transform.LookAt(ball);

            // opponents bests position
            //Get Barrier objects
            List<GameObject> walls = dictObjects[BarrierKEY.GetHashCode()];
            int index = 0;

            // Unit direction from the ball to the wall aim point.
            Vector3 ballToGoal = (wallPosition - realBallPos).normalized;

            Vector3 ballToPeopleAtDistance = realBallPos + distanceBetweenBallAndPlayer * ballToGoal;

            // The wall stands on the line from the near post through the ball, at the same
            // distance from the post as the point distanceBetweenBallAndPlayer along ballToGoal;
            // its height comes from its SchemaPivot child.
            Vector3 distBetweenPeopleAndCorner = ballToPeopleAtDistance - nearSideGoal;
            float distanceFromFlag = distBetweenPeopleAndCorner.magnitude;
            Vector3 directionFromFlag = (realBallPos - nearSideGoal).normalized;


            Vector3 localPos = Utils.Tools.FindTransform(walls[index].transform, "SchemaPivot").transform.position;

            Vector3 pos = Vector3.right   * (nearSideGoal.x + directionFromFlag.x * distanceFromFlag) +
                          Vector3.up      * (localPos.y) +
                          Vector3.forward * (nearSideGoal.z + directionFromFlag.z * distanceFromFlag);
            
            walls[index].transform.position = pos;

            // The wall faces back toward the ball; this must come before MoveBarrier, which reads
            // this member's right axis.
            walls[index].transform.forward = -ballToGoal;


            // Negative spacing when the near post is TL makes the wall extend the opposite way
            // along the right axis.
            if (nearSideGoal == goalPostTL)
            {
                MoveBarrier(walls, index, pos, -displaceBetweenPlayers, ballToGoal, realBallPos);
            }
            else
            {
                MoveBarrier(walls, index, pos, displaceBetweenPlayers, ballToGoal, realBallPos);
            }
            #endregion

            #endregion
        }

        /// <summary>
        /// Places each member after firstIndexOpponent by offsetting from the previous member along
        /// that member's right axis; with spacing 0.85 the members lie at 0, 0.85 and 1.70 from the
        /// first. Each keeps its own SchemaPivot height.
        /// </summary>
        private void MoveBarrier(List<GameObject> opponents, int firstIndexOpponent, Vector3 firstOpponentPos, float displace, Vector3 direction, Vector3 ballPosition)
        {
            Vector3 nextOpponentPos = firstOpponentPos + opponents[firstIndexOpponent].transform.right * displace;

            for (int opp = firstIndexOpponent + 1; opp < opponents.Count; opp++)
            {
                Vector3 localPos = Utils.Tools.FindTransform(opponents[opp].transform, "SchemaPivot").transform.position;

                localPos.x = nextOpponentPos.x;
                localPos.z = nextOpponentPos.z;

                opponents[opp].transform.position = localPos;
                // Facing is set before the next offset is computed, so the next step uses this
                // member's right axis.
                opponents[opp].transform.forward = -direction;

                nextOpponentPos = opponents[opp].transform.position + opponents[opp].transform.right * displace;
            }
        }

        /// <summary>
        /// Turns every barrier object in the list on or off.
        /// </summary>
        private void SetBarrierActive(List<GameObject> opponents, bool active)
        {
            for (int opp = 0; opp < opponents.Count; opp++)
            {
                opponents[opp].SetActive(active);
            }
        }

        /// <summary>
        /// Both overloads behave the same; the schema name and area are not used.
        /// </summary>
        public override void Execute(string schemaName, Area schemaArea, Dictionary<int, List<GameObject>> args)
        {
            ExecuteFreeKick(args);
        }

        public override void Execute(Dictionary<int, List<GameObject>> args)
        {
            ExecuteFreeKick(args);
        }
    }
}
