/*
 * Keeps matches in a static in-memory list looked up by match id; Init must run before SetMatch,
 * GetMatch or GetMatches, since the list is null until then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Multiplayer {
	
	public static class FakeServerRepository {
			
		public static List<ServerMatch> matches = null;
		private static bool initialized = false;
		private static ServerMatch lastModifiedMatch;
		
		public static void Init(){
			if(!initialized){
				matches = new List<ServerMatch>();
				initialized = true;
			}
		}
		
		public static void SetMatch(ServerMatch match){
			// Unity's integer Random.Range excludes its upper bound, so generated ids run from
			// 1000 to 99999.
			string matchId =  match.HasId ? match.ID : UnityEngine.Random.Range(1000, 100000).ToString();
			if(!match.HasId){
				Debug.Log("FakeServerRepository generated match id: " + matchId);
			}
			// A new ServerMatch is stored under the chosen id, and that object, not the argument,
			// is what GetLastModifiedMatch later returns.
			ServerMatch matchToStore = new ServerMatch(matchId, match);
			int index = GetMatchIndex(matchToStore.ID);
			if(index > -1){
				Debug.Log("FakeServerRepository set match: " + matchToStore.ID);
				matches[index] = matchToStore;
			} else {
				Debug.Log("FakeServerRepository added match: " + matchToStore.ID);
				matches.Add(matchToStore);
			}
			lastModifiedMatch = matchToStore;
		}
		
		private static int GetMatchIndex(string matchId){
			for(int match = 0; match < matches.Count; match ++){
				if(matches[match].ID == matchId) {
					return match;
				}
			}
			return -1;
		}
		
		public static ServerMatch GetMatch(string id){
			int index = GetMatchIndex(id);
			return index > -1 && index < matches.Count ? matches[index] : null;
		}
		public static ServerMatch GetLastModifiedMatch(){
			return lastModifiedMatch;
		}
		
		public static List<ServerMatch> GetMatches(){
			// Returns a new list holding the same match objects, so adding or removing entries
			// does not touch the repository.
			List<ServerMatch> ret = new List<ServerMatch>(matches);
			return ret;
		}
	}
	
}
