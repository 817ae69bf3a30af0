using System;

namespace calveTec.Multiplayer
{
    /// <summary>
    /// Class defining the info of a player.
    /// </summary>
    public class MultiplayerPlayerInfo
    {
        /// <summary>
        /// Facebook ID.
        /// </summary>
        private string facebookID;
            
        /// <summary>
        /// Friendly facebook name.
        /// </summary>
        private string facebookName;
        
        /// <summary>
        /// Team name.
        /// </summary>
        private string m_teamName;

        /// <summary>
        /// The name of the player.
        /// </summary>
        private string playerName;

        /// <summary>
        /// The complete name of the player.
        /// </summary>
        private string playerCompleteName;

        /// <summary>
        /// The surname of the player.
        /// </summary>
        private string playerSurname;

        /// <summary>
        /// The profile id of the player.
        /// </summary>
        private string profileId;

        /// <summary>
        /// URL of the facebook profile picture.
        /// </summary>
        private string facebookPictureUrl;

        /// <summary>
        /// Level of the player. 
        /// </summary>
        private int m_level;

        /// <summary>
        /// Defines the rank of the player.
        /// </summary>
        private int rank;

        /// <summary>
        /// Initializes a new instance of the <see cref="MultiplayerPlayerInfo"/> class.
        /// </summary>
        /// <param name="i_facebookID">I_facebook I d.</param>
        /// <param name="i_facebookName">I_facebook name.</param>
        /// <param name="i_teamName">I_team name.</param>
        /// <param name="i_level">I_level.</param>
        /// <param name="irank">The player rank.</param>
        public MultiplayerPlayerInfo(string i_facebookID, string i_facebookName, string i_profileId, string i_teamName, int i_level, string iplayerName, string iplayerSurname, string ifacebookPictureUrl, int irank = 0)
        {
            this.facebookID = i_facebookID;
            // Names of more than two words keep only the first and last word, so "Ann Marie Lee"
            // is shown as "Ann Lee"; a null or empty name is stored as an empty string.
            this.facebookName = CalculateShortName(i_facebookName);
            this.m_teamName = i_teamName;
            this.m_level = i_level;
            this.rank = irank;
            this.playerName = iplayerName;
            this.playerSurname = iplayerSurname;
            this.profileId = i_profileId;
            this.facebookPictureUrl = ifacebookPictureUrl;
        }

        /// <summary>
        /// Gets the I ID.
        /// </summary>
        /// <value>The I ID.</value>
        public string FacebookID
        {
            get { return facebookID;}
        }

        /// <summary>
        /// Gets the name of the q shortfacebook.
        /// </summary>
        /// <value>The name of the q shortfacebook.</value>
        public string FacebookName
        {
            get { return facebookName;}
        }

        /// <summary>
        /// Gets the name of the team.
        /// </summary>
        /// <value>The name of the team.</value>
        public string teamName
        {
            // A blank team name is shown as "-" so the label is never empty; a null name here
            // would throw, because only the length is checked.
            get {return m_teamName.Length>0? m_teamName:"-";}
        }

        /// <summary>
        /// Gets the i level.
        /// </summary>
        /// <value>The i level.</value>
        public int level
        {
            get { return m_level; }
        }

        /// <summary>
        /// Gets the i rank.
        /// </summary>
        /// <value>The i rank.</value>
        public int Rank
        {
            get
            { 
                return rank;
            }
        }

        /// <summary>
        /// Gets the player name.
        /// </summary>
        /// <value>The player name.</value>
        public string PlayerName
        {
            get { return playerName; }
        }

        /// <summary>
        /// Gets the url of the fabook profile pic.
        /// </summary>
        /// <value>The url of the fabook profile pic.</value>
        public string FacebookPictureUrl
        {
            get { return facebookPictureUrl; }
        }

        /// <summary>
        /// Gets the player complete name.
        /// </summary>
        /// <value>The player complete name.</value>
        public string PlayerCompleteName
        {
            // If either part is present both are joined with one space, so a missing surname
            // leaves a trailing space ("Ann "); if both parts are empty, "-" is returned instead.
            get { return playerName.Length > 0 || playerSurname.Length > 0 ? playerName + " " + playerSurname : "-"; }
        }

        /// <summary>
        /// Gets the player surname.
        /// </summary>
        /// <value>The player surname.</value>
        public string PlayerSurname
        {
            get { return playerSurname; }
        }

        /// <summary>
        /// Gets the profile id.
        /// </summary>
        /// <value>The profile id.</value>
        public string ProfileId
        {
            get { return profileId; }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="MultiplayerPlayerInfo"/> class.
        /// </summary>
        ~MultiplayerPlayerInfo()
        {
            // Finalizer work only clears references and releases nothing outside the object.
            this.facebookID = null;
            this.facebookName = null;
            this.m_teamName = null;
        }

        private string CalculateShortName(string i_facebookCompleteName)
        {
            // Null is turned into an empty string so that Split can run; splitting an empty string
            // with RemoveEmptyEntries gives an empty array, and the name stays empty.
            string resultFbNameString = !string.IsNullOrEmpty(i_facebookCompleteName)
                ? i_facebookCompleteName
                : string.Empty;
            string[] resultFbNameSplittedString = resultFbNameString.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Names of one or two words pass through unchanged, and repeated spaces do not add to
            // the word count.
            if (resultFbNameSplittedString != null && resultFbNameSplittedString.Length > 2)
            {
                resultFbNameString = resultFbNameSplittedString[0] + " " + 
                                     resultFbNameSplittedString[resultFbNameSplittedString.Length - 1];
            }

            return resultFbNameString;
        }
    }
}
