using UnityEngine;
using Multiplayer;

namespace calveTec.Multiplayer
{
    /// <summary>
    /// This class implements a player match info
    /// </summary>
    public class PlayerSingleMatchInfo : MonoBehaviour
    {
        /// <summary>
        /// Unity player name label
        /// </summary>
        [SerializeField]
        private UILabel playerName;

        /// <summary>
        /// Unity player level label
        /// </summary>
        [SerializeField]
        private UILabel playerLevel;

        /// <summary>
        /// Unity player rank label
        /// </summary>
        [SerializeField]
        private UILabel playerRank;

        /// <summary>
        /// Unity club name label
        /// </summary>
        [SerializeField]
        private UILabel clubName;

        /// <summary>
        /// Unity match player result label
        /// </summary>
        [SerializeField]
        private UILabel matchPlayerResultLabel;

        /// <summary>
        /// Unity match opponent result label
        /// </summary>
        [SerializeField]
        private UILabel matchOpponentResultLabel;

        /// <summary>
        /// Unity profile picture
        /// </summary>
        [SerializeField]
        private UITexture profilePicture;

        /// <summary>
        /// Unity occasion label
        /// </summary>
        [SerializeField]
        private UILabel occasionLabel;

        /// <summary>
        /// Unity success label
        /// </summary>
        [SerializeField]
        private UILabel successLabel;

        /// <summary>
        /// Unity failure label
        /// </summary>
        [SerializeField]
        private UILabel failureLabel;

        /// <summary>
        /// Unity GameObject what contain occasion information
        /// </summary>
        [SerializeField]
        private GameObject occasion;

        /// <summary>
        /// Unity GameObject what contain success information
        /// </summary>
        [SerializeField]
        private GameObject success;

        /// <summary>
        /// Unity GameObject what contain failure information
        /// </summary>
        [SerializeField]
        private GameObject failure;

        /// <summary>
        /// Unity GameObject what contain match result information
        /// </summary>
        [SerializeField]
        private GameObject matchResult;

        /// <summary>
        /// Unity GameObject what contain score information
        /// </summary>
        [SerializeField]
        private GameObject score;

        /// <summary>
        /// Unity sprite indicate the player is playing an available match 
        /// </summary>
        [SerializeField]
        private UISprite hasPlayiedIcon;

        /// <summary>
        /// The picture loader
        /// </summary>
        [SerializeField]
        private FacebookPictureLoader pictureLoader;

        /// <summary>
        /// The facebook unique id of the player
        /// </summary>
        private string facebookId;

        /// <summary>
        /// Gets or sets the text of player name 
        /// </summary>
        public string PlayerNameText
        {
            set
            {
                playerName.text = value;
            }
        }

        /// <summary>
        /// Gets or sets the text of player level
        /// </summary>
        public string PlayerLevelText
        {
            set
            {
                playerLevel.text = value;
            }
        }

        /// <summary>
        /// Gets or sets the text of player rank
        /// </summary>
        public string PlayerRankText
        {
            set
            {
                playerRank.text = value;
            }
        }

        /// <summary>
        /// Gets or sets the text of club name
        /// </summary>
        public string ClubNameText
        {
            set
            {
                clubName.text = value;
            }
        }

        /// <summary>
        /// Gets or sets the text of match player result
        /// </summary>
        public string MatchPlayerResultText
        {
            set
            {
                matchPlayerResultLabel.text = value;
            }
        }

        /// <summary>
        /// Gets or sets the text of match opponent result
        /// </summary>
        public string MatchOpponentResultText
        {
            set
            {
                matchOpponentResultLabel.text = value;
            }
        }

        /// <summary>
        /// Gets or sets profile picture
        /// </summary>
        public Texture ProfilePicture
        {
            set
            {
                profilePicture.mainTexture = value;
            }
        }

        /// <summary>
        /// Gets or sets the text of player occasion
        /// </summary>
        public string PlayerOccasionText
        {
            set
            {
                occasionLabel.text = value;
            }
        }

        /// <summary>
        /// Gets or sets the text of player success
        /// </summary>
        public string PlayerSuccessText
        {
            set
            {
                successLabel.text = value;
            }
        }

        /// <summary>
        /// Gets or sets the text of player failure
        /// </summary>
        public string PlayerFailureText
        {
            set
            {
                failureLabel.text = value;
            }
        }

        /// <summary>
        /// Setting has Played 
        /// </summary>
        /// <param name="val">new value of has played flag</param>
        public void SetHasPlayied(bool val)
        {
            this.hasPlayiedIcon.enabled = val;
        }

        /// <summary>
        /// Loads the Facebook profile picture
        /// </summary>
        /// <param name="facebookID">The Facebook id</param>
        public void LoadPicutre(string facebookID)
        {
            if (pictureLoader != null)
            {
                this.pictureLoader.DownloadFacebookPicture(facebookID, null, false);
            }
        }

        /// <summary>
        /// Gets the facebook id of the player
        /// </summary>
        public string FacebookId
        {
            get
            {
                return this.facebookId;
            }
        }

        /// <summary>
        /// Reset the match info
        /// </summary>
        public void ResetInfo()
        {
            // The id is cleared as well as the labels, so FacebookId does not keep pointing at the
            // previous player after a reset.
            this.facebookId = string.Empty;
            // Placeholders match what FillInfo writes, keeping the "Level: " and "Rank: " prefixes
            // so the layout stays the same when no player is shown.
            this.PlayerNameText = "-";
            // Scores are blanked rather than set to "-", unlike the statistics labels below.
            this.MatchPlayerResultText = string.Empty;
            this.MatchOpponentResultText = string.Empty;
            this.ClubNameText = "-";
            this.PlayerLevelText = "Level: -";
            this.PlayerRankText = "Rank: -";
            this.PlayerOccasionText = "-";
            this.PlayerSuccessText = "-";
            this.PlayerFailureText = "-";
        }

        /// <summary>
        /// Fills the single match information for player
        /// </summary>
        /// <param name="player">Info to insert on the view</param>
        public void FillInfo(MultiplayerMatchTeamInfo player)
        {
            // Only profile fields are written here; scores and statistics come from FillResult, so
            // a card can show a player before any result exists.
            this.facebookId = player.playerInfo.FacebookID;
            this.PlayerNameText = player.playerInfo.PlayerCompleteName;
            this.ClubNameText = player.playerInfo.teamName;
            // The numeric level and rank are formatted with the same prefixes that ResetInfo uses.
            this.PlayerLevelText = "Level: " + player.playerInfo.level;
            this.PlayerRankText = "Rank: " + player.playerInfo.Rank;
        }

        /// <summary>
        /// Fills the single match information for result
        /// </summary>
        /// <param name="player">Info to insert on the view</param>
        public void FillResult(MultiplayerMatchTeamInfo player)
        {
            // Every statistic is written with ToString, so a zero is shown as "0" and not as "-".
            this.MatchPlayerResultText = player.statistics.PlayerGoal.ToString();
            this.MatchOpponentResultText = player.statistics.OpponentGoal.ToString();
            this.PlayerOccasionText = player.statistics.Occasion.ToString();
            this.PlayerSuccessText = player.statistics.Success.ToString();
            this.PlayerFailureText = player.statistics.Failure.ToString();
        }

        /// <summary>
        /// Sets the rank
        /// </summary>
        /// <param name="rank">Rank to insert on the view</param>
        public void SetRank(string rank)
        {
            // The string overload lets callers pass a placeholder such as "-" in place of a
            // number.
            this.PlayerRankText = "Rank: " + rank;
        }

        /// <summary>
        /// Sets the rank
        /// </summary>
        /// <param name="rank">Rank to insert on the view</param>
        public void SetRank(int rank)
        {
            this.PlayerRankText = "Rank: " + rank;
        }

        /// <summary>
        /// Enables the match information
        /// </summary>
        /// <param name="visible">True if the winfo must enabled, false otherwise</param>
        /// <param name="matchType">The math type, the match result must be visible only if the match is a internal match</param>
        public void SetResultInfoVisible(bool visible, MultiplayerMatchType matchType)
        {
            // The statistic and score groups follow the flag for every match type.
            this.occasion.SetActive(visible);
            this.success.SetActive(visible);
            this.failure.SetActive(visible);
            this.score.SetActive(visible);
            // The match result block is shown only when the view is visible and the type is
            // TypeMatch; other types hide it even when visible is true.
            this.matchResult.SetActive(matchType == MultiplayerMatchType.TypeMatch && visible);
        }
    }
}
