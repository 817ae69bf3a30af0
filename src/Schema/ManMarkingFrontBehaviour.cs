using Schema;
using System.Collections.Generic;
using UnityEngine;

namespace Schema
{
    public class ManMarkingFrontBehaviour : SchemaBehaviour
    {
        [System.Serializable]
        public class ManMarkingInfo
        {
            [SerializeField]
            string areaId;

            [SerializeField][Range (0.0f, 1.0f)]
            float[] distanceMateBall;

            [SerializeField][Range(0.0f, 1.0f)]
            float[] distanceMateRight;

            [SerializeField]
            float maxDistancePlayerRight = 20;

            public string AreaId
            {
                get
                {
                    return areaId;
                }
            }

            public float[] DistanceMateBall
            {
                get
                {
                    return distanceMateBall;
                }
            }

            public float[] DistanceMateRight
            {
                get
                {
                    return distanceMateRight;
                }
            }

            public float MaxDistancePlayerRight
            {
                get
                {
                    return maxDistancePlayerRight;
                }
            }
        }

        [SerializeField]
        List<ManMarkingInfo> manMarkingInfo;

        /// <summary>
        /// For each teammate area listed in the static configuration, takes opponents off the end
        /// of the list and lines them up around every teammate found in that area.
        /// </summary>
        void ManMarkingFront(Dictionary<int, List<GameObject>> dictObjects)
        {
            string ballName = configuration["Ball"];
            Transform ball = dictObjects[ballName.GetHashCode()][0].transform;
            string opponentName = configuration["Opponent"];
            List<GameObject> opponents = dictObjects[opponentName.GetHashCode()];
            
            int opponentAmount = opponents.Count;
            List<GameObject> opponentBuffer = new List<GameObject>();

            /* Get the areas ids declared in the schema */
            foreach (string areaName in StaticConf.SchemaBehaviorConfID.ManMarkingBehaviour.teamMates.Keys)
            {
                int areaId = areaName.GetHashCode();

                // Once every opponent has been used, the remaining areas and teammates are
                // skipped.
                if (opponentAmount > 0 && dictObjects.ContainsKey(areaId))
                {
                    List<GameObject> mates = dictObjects[areaId];
                                    
                    for (int individualElem = 0; individualElem < mates.Count; individualElem++)
                    {
                        Transform currTeamMate = mates[individualElem].transform;
                        
                        /* Get the reference of man marking for each area */
                        ManMarkingInfo manMarkingList = GetManMarkingList(areaName);
                        
                        /* First reposition man marking */
                        SetOpponentList(ref opponentBuffer, opponents, ref opponentAmount, manMarkingList.DistanceMateBall.Length);
                        RepositionOpponentFromMateBall(currTeamMate, opponentBuffer, manMarkingList, ball);
                        // The buffer is reused, so clearing it keeps the next placement from
                        // moving the same opponents again.
                        opponentBuffer.Clear();

                        /* Left - Right reposition */
                        SetOpponentList(ref opponentBuffer, opponents, ref opponentAmount, manMarkingList.DistanceMateRight.Length);
                        RepositionOpponentFromMateRight(currTeamMate, opponentBuffer, manMarkingList, ball);
                        opponentBuffer.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Using the value put on the xml, the oppoenents will be repositioned
        /// in a straight line between the team mate and the ball
        /// </summary>
        void RepositionOpponentFromMateBall(Transform teamMate, List<GameObject> opponents, ManMarkingInfo manMarkingInfo, Transform ball)
        {
            for (int individualElem = 0, markingElem = 0;
                  individualElem < opponents.Count && markingElem < manMarkingInfo.DistanceMateBall.Length;
                  individualElem++, markingElem++)
            {
                /* Set the initial position of the opponents and get the opposite direction of teamMate and ball */
                Transform currOpp = opponents[individualElem].transform;
                Vector3 currPositionOpp = currOpp.position;
                Vector3 reverseDirect = (ball.position - teamMate.position).normalized;
                currOpp.forward = reverseDirect;
                // This point lies as far behind the teammate as the ball is in front of it.
                Vector3 rightOfTeamMate = teamMate.transform.position + reverseDirect * -Vector3.Distance(ball.position, teamMate.position);

                /* Set the position of opponents with the value manMarkings selection dividing the distance between ball and mate */
                currPositionOpp = rightOfTeamMate * manMarkingInfo.DistanceMateBall[markingElem] + ball.position * (1.0f - manMarkingInfo.DistanceMateBall[markingElem]);
                // Height is forced to zero regardless of the original opponent height.
                currPositionOpp.y = 0.0f;

                currOpp.position = currPositionOpp;
            }
        }

        /// <summary>
        /// Using the value put on the xml, the oppoenents will be repositioned
        /// at the right between the teammate and its right
        /// </summary>
        void RepositionOpponentFromMateRight(Transform teamMate, List<GameObject> opponents, ManMarkingInfo manMarkingInfo, Transform ball)
        {
            for (int individualElem = 0, markingElem = 0;
                  individualElem < opponents.Count && markingElem < manMarkingInfo.DistanceMateRight.Length;
                  individualElem++, markingElem++)
            {
                /* Set the initial position of the opponents */
                Transform currOpp = opponents[individualElem].transform;
                Vector3 currPositionOpp = currOpp.position;
                // This facing is overwritten at the end of the loop body.
                currOpp.forward = teamMate.forward;
                Vector3 leftRightTeamMate = teamMate.position + (teamMate.right * -manMarkingInfo.MaxDistancePlayerRight);
                Vector3 rightLeftTeamMate = teamMate.position + (teamMate.right * manMarkingInfo.MaxDistancePlayerRight);

                /* Set the position of opponents with the value manMarkings selection dividing the distance between left and right of the mate */
                currPositionOpp = leftRightTeamMate * manMarkingInfo.DistanceMateRight[markingElem] + rightLeftTeamMate * (1.0f - manMarkingInfo.DistanceMateRight[markingElem]);
                currPositionOpp.y = 0.0f;

                /* Set the position of the opponents facing the ball directly */
                currOpp.position = currPositionOpp;
                Vector3 reverseDirect = (ball.position - teamMate.position).normalized;
                currOpp.forward = reverseDirect;
            }
        }

        /// <summary>
        /// Returns the ManMarkingInfo of the given area
        /// </summary>
        ManMarkingInfo GetManMarkingList(string areaId)
        {
            for (int manMarkingElem = 0; manMarkingElem < manMarkingInfo.Count; manMarkingElem ++)
            {
                if (manMarkingInfo[manMarkingElem].AreaId == areaId)
                {
                    return manMarkingInfo[manMarkingElem];
                }
            }

            return null;
        }

        /// <summary>
        /// This method allow to get n opponent from the parameter gameObject list
        /// </summary>
        void SetOpponentList(ref List<GameObject> opponentBuffer, List<GameObject> opponentList, ref int opponentAmount, int opponentAmountRequested)
        {
            int opponentToTake = (opponentAmountRequested > opponentAmount) ? opponentAmount : opponentAmountRequested;

            // Walks downwards, so the buffer holds the taken opponents in reverse list order.
            for (int opponentElem = opponentAmount - 1; opponentElem >= opponentAmount - opponentToTake; opponentElem --)
            {
                opponentBuffer.Add(opponentList[opponentElem]);
            }

            opponentAmount -= opponentToTake;
        }

        public override void Execute(string schemaName, Area schemaArea, Dictionary<int, List<GameObject>> args)
        {
            ManMarkingFront(args);
        }

        public override void Execute(Dictionary<int, List<GameObject>> args)
        {
            ManMarkingFront(args);
        }
    }
}
