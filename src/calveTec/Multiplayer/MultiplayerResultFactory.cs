using UnityEngine;

namespace calveTec.Multiplayer
{
    /// <summary>
    /// Factory in charge of instantiating the right prefab for the match result.
    /// </summary>
    public class MultiplayerResultFactory : MonoBehaviour
    {
        /// <summary>
        /// Available states.
        /// </summary>
        public enum MatchResultEnum
        {
            /// <summary>
            /// The regular match state.
            /// </summary>
            REGULAR_MATCH,

            /// <summary>
            /// The penalty kick state.
            /// </summary>
            PENALTY_KICK,
        };

        /// <summary>
        /// Regular match prefab.
        /// </summary>
        [SerializeField]
        private GameObject m_resultRegularMatchPrefab;

        /// <summary>
        /// Penalty Kick prefab.
        /// </summary>
        [SerializeField]
        private GameObject m_resultPenaltyKickPrefab;

        /// <summary>
        /// Creates the specified instance with the right prefab.
        /// </summary>
        /// <param name="i_matchType">I_match type.</param>
        public GameObject Create(MatchResultEnum i_matchType)
        {
            // Each call creates a new instance, and the caller owns it and must destroy it.
            switch (i_matchType)
            {
                case MatchResultEnum.REGULAR_MATCH:
                    return Instantiate(m_resultRegularMatchPrefab) as GameObject;
                case MatchResultEnum.PENALTY_KICK:
                    return Instantiate(m_resultPenaltyKickPrefab) as GameObject;
            }

            // Any value outside the enum falls back to the regular match prefab, so the method
            // never returns without creating an object.
            return Instantiate(m_resultRegularMatchPrefab) as GameObject;
        }
    }
}
