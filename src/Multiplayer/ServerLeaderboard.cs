/*
 * Stores one page of a leaderboard: each entry pairs credentials with an arbitrary data object.
 * The two lists grow together, so they keep the same length and index i refers to the same user in
 * both.
 */
using System.Collections.Generic;

namespace Multiplayer {
	public class ServerLeaderboard {
		private string id;
		private List<AccountCredentials> credentials;
		private List<object> usersData;

		private int offset;
		private int capacity;

		public ServerLeaderboard(string id) : this(id, 0, 0) { }

		public ServerLeaderboard(string id, int capacity) : this(id, capacity, 0) { }

		public ServerLeaderboard(string id, int capacity, int offset) {
			this.id = id;
			this.offset = offset;
			this.capacity = capacity;
			// Any capacity of zero or below means no limit; a positive capacity only reserves room
			// ahead of time.
			credentials = (capacity > 0 ? new List<AccountCredentials> (capacity) : new List<AccountCredentials> ());
			usersData = (capacity > 0 ? new List<object> (capacity) : new List<object> ());
		}

		public string Id {
			get { return id; }
		}

		public int Offset {
			get { return offset; }
		}

		public int Capacity {
			get { return capacity; }
		}

		public int Size {
			get { return credentials.Count; }
		}

		public void Add(AccountCredentials credential, object data) {
			// Entries past capacity are dropped without notice. With capacity 3, a fourth Add does
			// nothing; with capacity 0, every Add is stored.
			if (Capacity<=0 || (Capacity>0 && Size < Capacity)) {
				credentials.Add (credential);
				usersData.Add (data);
			}
		}

		public override string ToString () {
			return string.Format ("[Leaderboard: Id={0}, Offset={1}, Capacity={2}, Size={3}]", Id, Offset, Capacity, Size);
		}
	}
}
