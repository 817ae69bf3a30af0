using System;
using System.Collections.Generic;
using UnityEngine;

namespace Multiplayer {
	/// <summary>
	/// Holds this mode's matches keyed by ID, without duplicates.
	/// </summary>
	public abstract class GameMode {
		public readonly GameModeType Type;

		private List<Match> matches;

		public GameMode(GameModeType type) {
			Type = type;
			matches = new List<Match>();
		}

		/// <summary>
		/// Add the match to the list of matches
		/// </summary>
		/// <returns>void</returns>
		/// <param name="match">Match.</param>
		protected void AddMatch(Match match) {
			// A match whose ID is already present is not added, and the stored one is not
			// replaced.
			if(!MatchExists(match)) {
				matches.Add (match);
			}
		}

		/// <summary>
		/// Removes the match from the list of matches
		/// </summary>
		/// <returns>void</returns>
		/// <param name="match">Match.</param>
		protected void RemoveMatch(Match match) {
			RemoveMatch (match.ID);
		}

		/// <summary>
		/// Removes the match given by id, if found
		/// </summary>
		/// <returns>void</returns>
		/// <param name="matchId">Match identifier.</param>
		protected void RemoveMatch(string matchId) {
			int index = GetMatchIndex(matchId);
			if(index >= 0) {
				matches.RemoveAt(index);
			}
		}

		/// <summary>
		/// Gets the index of the match in the list of matches
		/// </summary>
		/// <returns>int, the match index</returns>
		/// <param name="match">Match.</param>
		protected int GetMatchIndex(Match match) {
			return GetMatchIndex(match.ID);
		}

		/// <summary>
		/// Gets the index of the match, given by id, in the list of matches
		/// </summary>
		/// <returns> int, the match index </returns>
		/// <param name="matchId">Match identifier.</param>
		protected int GetMatchIndex(string matchId) {
			for(int i = 0; i < matches.Count; i++) {
				if(matches[i].ID == matchId) {
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Retrieves the match given the id or
		/// null if no match with given id is found
		/// </summary>
		/// <returns>The match that matches the id.</returns>
		/// <param name="id">Match id.</param>
		/// <typeparam name="TMatchType">Concrete Match type.</typeparam>
		public TMatchType GetMatchById<TMatchType> (string id) where TMatchType : Match {
			// Returns null both when the ID is missing and when the stored match has another type.
			for (int i = 0; i < matches.Count; i++) {
				if (matches [i].ID == id) {
					return matches [i] as TMatchType;
				}
			}
			return null;
		}

		public TMatchType GetMatchByIndex<TMatchType> (int index) where TMatchType : Match {
			// A negative index is not caught here and makes the list throw.
			if (index < matches.Count) {
				return matches [index] as TMatchType;
			}
			return null;
		}

		public bool MatchExists (Match match) {
			return MatchExists (match.ID);
		}

		public bool MatchExists (string id) {
			return GetMatchById<Match> (id) != null;
		}

		public int MatchCount{
			get{ return matches.Count; }
		}
	}
}
