/*
 * Process-wide registry that maps integer ids to SoccerHeroSession objects and is created lazily
 * on first access to Instance or Sessions. A session can be added from credentials, which are
 * first wrapped in a new MultiplayerAccount with its own connector, or from an existing account.
 * Lookups by id use the dictionary indexer, so an unknown id throws KeyNotFoundException. Lookups
 * by account compare credentials with Equals and give -1 when none match. LocalPlayerSession reads
 * id 0, so a session must be added under that id before it is used.
 */
using UnityEngine;
using Multiplayer;
using System.Collections.Generic;
using Multiplayer.OneVsOne;

namespace Multiplayer
{
    public class SoccerHeroSessions
    {
    	public const int INVALID_SESSION_ID = -1;
    	public const int LOCAL_PLAYER_SESSION = 0;
    	
        private static SoccerHeroSessions instance = null;

        private Dictionary<int, SoccerHeroSession> sessions = null;

        private SoccerHeroSessions()
        {
            sessions = new Dictionary<int,SoccerHeroSession>();           
        }

        public static SoccerHeroSessions Instance
        {
            get{
                if(instance == null)
                {
                    instance = new SoccerHeroSessions();
                }
                return instance;
            }
        }

        public static SoccerHeroSessions Sessions { get { return Instance; } }
        
        public void AddSession(int sessionId, AccountCredentials credentials )
        {
            MultiplayerAccount account = new MultiplayerAccount(credentials, new MultiplayerConnector());
            AddSession(sessionId, account);
        }
        
        public void AddSession(int sessionId, MultiplayerAccount account )
        {
            SoccerHeroSession session = new SoccerHeroSession(account);
            // Dictionary.Add throws ArgumentException for an id already present, and by then the
            // session and its connectors have already been constructed.
            sessions.Add(sessionId, session);
        }
        
        public SoccerHeroSession GetSession(int sessionId)
        {
            return sessions[sessionId];
        }
        
        public bool SessionExists(MultiplayerAccount account)
        {
            return GetSessionId(account) != SoccerHeroSessions.INVALID_SESSION_ID;
        }
        
        public bool SessionExists(int sessionId)
        {
            // A linear scan over every key that gives the same answer as ContainsKey.
            foreach(KeyValuePair<int, SoccerHeroSession> session in sessions)
            {
                if(session.Key == sessionId)
                    return true;
            }
            return false;
        }
        
        private int GetSessionId(MultiplayerAccount account)
        {
            foreach(KeyValuePair<int, SoccerHeroSession> session in sessions)
            {
                // If several sessions hold equal credentials, the first one in dictionary
                // enumeration order decides the returned id.
                if(session.Value.Account.Credentials.Equals(account.Credentials))
                    return session.Key;
            }
            return SoccerHeroSessions.INVALID_SESSION_ID;
        }
        
        public SoccerHeroSession this[int sessionId] {  get { return GetSession(sessionId); } }

        public static SoccerHeroSession LocalPlayerSession { get { return SoccerHeroSessions.Sessions[SoccerHeroSessions.LOCAL_PLAYER_SESSION]; } }
    }
}
