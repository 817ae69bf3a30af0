/*
 * Moves opponents beside teammates so they mark them, deciding at random, per teammate, whether
 * and how each is marked. MarkingPlayer reads the ball, the opponents and the optional MateBack
 * and Mate groups by the hash codes of those fixed names. It hands out opponents in list order
 * through one running index, so each opponent marks at most one teammate and any left over are not
 * moved. MateBack teammates may get an opponent directly behind them. Mate teammates may get one
 * on the ball line, or, if that roll fails, one to the side.
 */
using Schema;
using System.Collections.Generic;
using UnityEngine;

namespace Schema
{
    public class OpponentPosBehaviour : SchemaBehaviour
    {
        /// <summary>
        /// Holds the marking probabilities and distances read by every placement below.
        /// </summary>
        [SerializeField]
        OpponentPosConfiguration localConf;

        void MarkingPlayer(Dictionary<int, List<GameObject>> dictObjects)
        {
            string ballName = "Ball";
            Transform ball = dictObjects[ballName.GetHashCode()][0].transform;

            string opponentName = "Opponents";
            List<GameObject> opponents = dictObjects[opponentName.GetHashCode()];

            // Shared by both groups. MateBack teammates are served first, and Mate teammates take
            // the opponents that remain.
            int opponentIndex = 0;
            if (dictObjects.ContainsKey("MateBack".GetHashCode()))
            {
                List<GameObject> mateBack = dictObjects["MateBack".GetHashCode()];

                for (int i = 0; i < mateBack.Count; i++)
                {
                    if (opponentIndex < opponents.Count)
                    {
                        Transform currTeamMate = mateBack[i].transform;

                        // A teammate is marked when the roll is below the configured probability.
                        // A probability of 0 therefore never marks.
                        float prob = UnityEngine.Random.Range(0f, 1.0f);
                        if (prob < localConf.probMarkedBack)
                        {
                            RepositionOpponentFromMateBallBack(currTeamMate, opponents[opponentIndex].transform, ball, localConf.backDistanceOpponentMate);

                            opponentIndex++;
                        }
                    }
                }
            }

            if (dictObjects.ContainsKey("Mate".GetHashCode()))
            {
                List<GameObject> mate = dictObjects["Mate".GetHashCode()];

                for (int i = 0; i < mate.Count; i++)
                {
                    if (opponentIndex < opponents.Count)
                    {
                        Transform currTeamMate = mate[i].transform;

                        float prob = UnityEngine.Random.Range(0f, 1.0f);
                        if (prob < localConf.probMarkedFront)
                        {
                            RepositionOpponentFromMateBall(currTeamMate, opponents[opponentIndex].transform, ball, localConf.distanceOpponentMate);

                            opponentIndex++;
                        }
                        else
                        {
                            // Side marking uses a second, independent roll only after front
                            // marking failed. With probMarkedFront 0.5 and probMarkedRight 0.4, a
                            // teammate is side-marked about 0.5 * 0.4 = 0.2 of the time.
                            if (opponentIndex < opponents.Count)
                            {
                                float prob2 = UnityEngine.Random.Range(0f, 1.0f);
                                if (prob2 < localConf.probMarkedRight)
                                {
                                    RepositionOpponentFromMateRight(currTeamMate, opponents[opponentIndex].transform, ball);

                                    opponentIndex++;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Places the opponent dist units behind the teammate, on the side away from the ball,
        /// facing the ball.
        /// </summary>
        void RepositionOpponentFromMateBallBack(Transform teamMate, Transform opponent, Transform ball, float dist)
        {
            Vector3 newOppPos = opponent.position;

            /* Get the direction from the teammate to the ball */
            Vector3 reverseDirect = (ball.position - teamMate.position).normalized;

            // The vector points from the teammate toward the ball, despite its name.
            opponent.forward = reverseDirect;

            /* Get the point behind the teammate */
            newOppPos = teamMate.transform.position - reverseDirect * dist;
            // The opponent is put on the ground at height 0.
            newOppPos.y = 0.0f;
            opponent.position = newOppPos;
        }

        /// <summary>
        /// The mirror of the ball through the teammate is computed, and dist interpolates from the
        /// ball (0) through the teammate (0.5) to the mirror (1). With the ball at (0,0,0) and the
        /// teammate at (10,0,0), the mirror is (20,0,0). A dist of 0.25 then gives (5,0,0), between
        /// ball and teammate.
        /// </summary>
        void RepositionOpponentFromMateBall(Transform teamMate, Transform opponent, Transform ball, float dist)
        {
            Vector3 newOppPos = opponent.position;

            /* Get the direction from the teammate to the ball */
            Vector3 reverseDirect = (ball.position - teamMate.position).normalized;

            opponent.forward = reverseDirect;

            /* Get the point on the opposite side of the teammate from the ball */
            Vector3 rightOfTeamMate = teamMate.transform.position + reverseDirect * -Vector3.Distance(ball.position, teamMate.position);

            /* Get the point of the distance between ball and tm*/
            newOppPos = rightOfTeamMate * dist + ball.position * (1.0f - dist);
            newOppPos.y = 0.0f;

            opponent.position = newOppPos;
        }

        /// <summary>
        /// The opponent is placed on the teammate's right axis, between
        /// maxDistanceOpponentMateRightFact to the left (dist 1) and the same to the right (dist
        /// 0). With a factor of 4 and dist 0.25, the result is the teammate position plus 2 *
        /// right.
        /// </summary>
        void RepositionOpponentFromMateRight(Transform teamMate, Transform opponent, Transform ball)
        {
            float dist = localConf.distanceOpponentMateRight;

            Vector3 newOppPos = opponent.position;

            opponent.forward = teamMate.forward;

            Vector3 leftRightTeamMate = teamMate.transform.position + (teamMate.right * -localConf.maxDistanceOpponentMateRightFact);
            Vector3 rightLeftTeamMate = teamMate.transform.position + (teamMate.right * localConf.maxDistanceOpponentMateRightFact);

            /* Get the point of the distance between left and right */
            newOppPos = leftRightTeamMate * dist + rightLeftTeamMate * (1.0f - dist);
            newOppPos.y = 0.0f;

            opponent.position = newOppPos;

            Vector3 reverseDirect = (ball.position - teamMate.position).normalized;
            // The final facing is from the teammate toward the ball, replacing the teammate's
            // forward set earlier.
            opponent.forward = reverseDirect;
        }

        public override void Execute(string schemaName, Area schemaArea, Dictionary<int, List<GameObject>> args)
        {
            MarkingPlayer(args);
        }

        public override void Execute(Dictionary<int, List<GameObject>> args)
        {
            MarkingPlayer(args);
        }
    }
}
