/*
 * Builds an intercept drill. Two opponents are placed facing each other across a random point in
 * the stadium's game area, along a random horizontal direction. Every other opponent and teammate
 * inside the rectangle around that pair is then hidden. Execute first sets stadiumGameObject,
 * either from the match resource manager or by name lookup in the scene. SetupTheInterceptScene
 * then reads the Stadium component from it and fills the shared point and direction fields.
 * PrepareLines turns those fields into the rectangle's corners, and IntersectThePath tests each
 * remaining object against them. That order matters, because each step reads fields the previous
 * one wrote.
 */
using Schema;
using System.Collections.Generic;
using UnityEngine;

namespace Schema
{
    public class InterceptSetupBehaviour : SchemaBehaviour
    {
        [SerializeField]
        string stadiumId_editorTime = "Stadio_street";
        
        /// <summary>
        /// The opponents sit at a random half-separation between these two bounds along the chosen
        /// direction. With 3 and 6, a draw of 4 places them 8 units apart.
        /// </summary>
        [SerializeField]
        float minMidDistanceBetweenOpponent;

        [SerializeField]
        float maxMidDistanceBetweenOpponent;

        [SerializeField]
        float displaceField;
        
        [SerializeField]
        float halfWidthOfIntersect;

        /// <summary>
        /// The rectangle reaches halfWidthOfIntersect to each side of the opponents' line. It
        /// extends halfHeightOfIntersect past each opponent along that line.
        /// </summary>
        [SerializeField]
        float halfHeightOfIntersect;

        GameObject stadiumGameObject;
        Stadium stadiumBehaviour;

        /// <summary>
        /// Per-call working state shared by the three private methods. The Vector2 fields hold
        /// world X in x and world Z in y, so the tests run on the ground plane.
        /// </summary>
        Vector3 pointInField;
        Vector2 line1Point1;
        Vector2 line1Point2;
        Vector2 line2Point1;
        Vector2 line2Point2;
        Vector2 pointToCheck;
        Vector3 direction;
        Vector3 pointOpp1;
        Vector3 pointOpp2;

        Vector3 perpedicularVector = Vector3.zero;

        void SetupTheInterceptScene(Dictionary<int, List<GameObject>> dictObjects)
        {
            // The object groups in the dictionary are keyed by the hash codes of the configured
            // Opponent and Teammate names.
            int opponentHashCode = configuration["Opponent"].GetHashCode();
            int teammateHashCode = configuration["Teammate"].GetHashCode();

            // Must follow Execute's assignment of stadiumGameObject, because the Stadium component
            // is read from it here.
            GetStadiumComponent();

            List<GameObject> opponentGameObjList;
            // If there is no opponent group, nothing is moved or hidden, and teammates are left
            // untouched as well.
            if (dictObjects.TryGetValue(opponentHashCode, out opponentGameObjList))
            {
                /* Get a position in the field */

                stadiumBehaviour.StadiumBorder.GetPointInGameArea(ref pointInField, displaceField);
                // pointInField is passed by ref, with displaceField, to GetPointInGameArea. Its
                // height is then replaced by the first opponent's height, so both opponents keep
                // that height.
                pointInField.y = opponentGameObjList[0].transform.position.y;

                /* Get a random direction on the plane */

                direction = Random.onUnitSphere;
                direction.y = 0f;
                // Flattening the random sphere point and renormalising gives a unit direction on
                // the horizontal plane.
                direction.Normalize();

                /* Get the perpendicular vector */

                GeometryTool.PerpendicularVector(direction, ref perpedicularVector);

                /* Get a random distance from the middle of the opponents */

                float distMid = Random.Range(minMidDistanceBetweenOpponent, maxMidDistanceBetweenOpponent);

                /* Settings opponents */

                pointOpp1 = pointInField + direction * distMid;
                // The two opponents are placed symmetrically about pointInField, 2 * distMid
                // apart.
                pointOpp2 = pointInField + (-direction) * distMid;

                /* Preparing lines */
                PrepareLines();

                // Only the first two opponents are moved. Those from index 2 onward, and all
                // teammates, are just tested against the rectangle.
                opponentGameObjList[0].transform.position = pointOpp1;
                opponentGameObjList[1].transform.position = pointOpp2;

                Debug.DrawLine(opponentGameObjList[0].transform.position, opponentGameObjList[1].transform.position, Color.blue, 5.0f);

                /* For every other opponent and team mate check if the position is between two lines and according this, disable or not */
                for (int individualElem = 2; individualElem < opponentGameObjList.Count; individualElem++)
                {
                    IntersectThePath(opponentGameObjList[individualElem]);
                }

                List<GameObject> teammateGameObjList;
                if (dictObjects.TryGetValue(teammateHashCode, out teammateGameObjList))
                {
                    for (int individualElem = 0; individualElem < teammateGameObjList.Count; individualElem++)
                    {
                        IntersectThePath(teammateGameObjList[individualElem]);
                    }
                }
            }
        }

        void PrepareLines()
        {
            /* First line */

            line1Point1.x = pointOpp1.x + perpedicularVector.x * halfWidthOfIntersect + (direction.x * halfHeightOfIntersect);
            line1Point1.y = pointOpp1.z + perpedicularVector.z * halfWidthOfIntersect + (direction.z * halfHeightOfIntersect);

            line1Point2.x = pointOpp2.x + perpedicularVector.x * halfWidthOfIntersect + ((-direction.x) * halfHeightOfIntersect);
            line1Point2.y = pointOpp2.z + perpedicularVector.z * halfWidthOfIntersect + ((-direction.z) * halfHeightOfIntersect);

            /* Second line */
            line2Point1.x = pointOpp1.x + (-perpedicularVector.x) * halfWidthOfIntersect + (direction.x * halfHeightOfIntersect);
            line2Point1.y = pointOpp1.z + (-perpedicularVector.z) * halfWidthOfIntersect + (direction.z * halfHeightOfIntersect);

            line2Point2.x = pointOpp2.x + (-perpedicularVector.x) * halfWidthOfIntersect + ((-direction.x) * halfHeightOfIntersect);
            line2Point2.y = pointOpp2.z + (-perpedicularVector.z) * halfWidthOfIntersect + ((-direction.z) * halfHeightOfIntersect);

            Debug.DrawLine(new Vector3(line1Point1.x, 0, line1Point1.y), new Vector3(line1Point2.x, 0, line1Point2.y), Color.magenta, 5.0f);
            Debug.DrawLine(new Vector3(line2Point1.x, 0, line2Point1.y), new Vector3(line2Point2.x, 0, line2Point2.y), Color.magenta, 5.0f);
            Debug.DrawLine(new Vector3(line1Point1.x, 0, line1Point1.y), new Vector3(line2Point1.x, 0, line2Point1.y), Color.magenta, 5.0f);
            Debug.DrawLine(new Vector3(line1Point2.x, 0, line1Point2.y), new Vector3(line2Point2.x, 0, line2Point2.y), Color.magenta, 5.0f);
        }

        void IntersectThePath(GameObject obj)
        {
            // Only X and Z are taken, so an object's height plays no part in the test.
            pointToCheck.x = obj.transform.position.x;
            pointToCheck.y = obj.transform.position.z;

            // Checks both pairs of opposite sides, once per axis of the rectangle, and hides the
            // object only if both checks report it between them.
            bool isBetween =    GeometryTool.BetweenTwoLine(line1Point1, line2Point1, line1Point2, line2Point2, pointToCheck) &&
                                GeometryTool.BetweenTwoLine(line1Point1, line1Point2, line2Point1, line2Point2, pointToCheck);

            // Objects outside the rectangle are set active, which also brings back any that were
            // hidden before.
            obj.SetActive(!isBetween);
        }

        void GetStadiumComponent()
        {
            stadiumBehaviour = stadiumGameObject.GetComponent<Stadium>();
        }

        public override void Execute(string schemaName, Area schemaArea, Dictionary<int, List<GameObject>> args)
        {
            // The runtime overload takes the stadium from the match resource manager by the
            // "Stadium" ID. It releases the stadium right away but keeps the reference for the
            // component lookup.
            stadiumGameObject = MatchResourcesManager.Instance.GetObjectByID("Stadium");
            MatchResourcesManager.Instance.ReleaseObject(stadiumGameObject);

            SetupTheInterceptScene(args);
        }

        public override void Execute(Dictionary<int, List<GameObject>> args)
        {
            // This overload finds the stadium in the scene by the serialized name in
            // stadiumId_editorTime.
            stadiumGameObject = GameObject.Find(stadiumId_editorTime);
            SetupTheInterceptScene(args);
        }
    }
}
