using System;
using System.Collections.Generic;

namespace Multiplayer.OneVsOne {
	/// <summary>
	/// Fetches the player's matches from the server and hands the list to per-command and global
	/// listeners.
	/// </summary>
	public class OneVsOneMatchListCommand : MatchListCommand {
		// Registers the command publicly to enable matching the replies with the applications
		public const string PublicID = "OneVsOneMatchListCommand";

		/// <summary>
		/// Occurs when a command executes successfully, receiving a match list.
		/// Useful to alert all subscribers about this fact
		/// </summary>
		public static event Action<List<ServerMatch>> OnGlobalOneVsOneMatchListUpdate;
		/// <summary>
		/// Occurs when a command executes successfully, receiving a match list.
		/// Useful to alert those specific subscribers about this fact
		/// </summary>
		public event Action<List<ServerMatch>> OnOneVsOneMatchListUpdate;

		// Stores the auxiliar retrieved matches
		private List<ServerMatch> retrievedOneVsOneMatches;
		
		public OneVsOneMatchListCommand(AccountCredentials credentials, params CommandOpt[] options) : base(PublicID, credentials) {
			retrievedOneVsOneMatches = new List<ServerMatch>();

			SetOptions(options);
		}

		protected override ConverterError OnEncode() {
			ConverterError ret = base.OnEncode();
			if(ret == ConverterError.NoError) {
				ret = ConverterError.NoError;
			}
			return ret;
		}
		
		/// <summary>
		/// The matches decoded by the base are added onto this command's own list, so every decode
		/// of the same instance extends that list.
		/// </summary>
		protected override ConverterError OnDecode() {
			ConverterError ret = base.OnDecode ();
			if (ret == ConverterError.NoError) {
				retrievedOneVsOneMatches.AddRange(RetrievedMatches);
				ret = ConverterError.NoError;
			}
			return ret;
		}

		/// <summary>
		/// The specific and global events fire before the base callbacks, and only when decoding
		/// succeeded; the base callbacks run on every reply.
		/// </summary>
		protected override void OnReceiveCallbacks () {
			if (DecodingError == ConverterError.NoError) {
				this.RaiseEvent(OnOneVsOneMatchListUpdate, retrievedOneVsOneMatches);
				this.RaiseEvent(OnGlobalOneVsOneMatchListUpdate, retrievedOneVsOneMatches);
			}
			base.OnReceiveCallbacks ();
		}

		/// <summary>
		/// Only the per-command subscribers are cleared; the static global event keeps its
		/// subscribers.
		/// </summary>
		public override void Dispose () {
			OnOneVsOneMatchListUpdate = null;
			base.Dispose ();
		}

		public List<ServerMatch> RetrievedOneVsOneMatches {
			get {
				return retrievedOneVsOneMatches;
			}
		}

		public static OneVsOneMatchListCommand Create (AccountCredentials credentials, params CommandOpt[] options) {
			return new OneVsOneMatchListCommand(credentials, options);
		}
		
		public static void Execute (AccountCredentials credentials, params CommandOpt[] options) {
			Create(credentials, options).Execute();
		}

	}
}
