using System;

namespace Multiplayer.OneVsOne {
	public class OneVsOneCreateMatchCommand : CreateMatchCommand {
		// Registers the command publicly to enable matching the replies with the applications
		public const string PublicID = "OneVsOneCreateMatchCommand";

		/// <summary>
		/// Occurs when a command executes successfully, receiving a new match.
		/// Useful to alert all subscribers about this fact
		/// </summary>
		public static event Action<OneVsOneMatch> OnGlobalOneVsOneMatchCreate;
		/// <summary>
		/// Occurs when a command executes successfully, receiving a new match.
		/// Useful to alert those specific subscribers about this fact
		/// </summary>
		public event Action<OneVsOneMatch> OnOneVsOneMatchCreate;

		public OneVsOneMatch oneVsoneMatch { get; private set;}

		/// <summary>
		/// The command's own match and player fields are filled from the match, so the server
		/// request carries its current state and the local player's slot.
		/// </summary>
		public OneVsOneCreateMatchCommand(OneVsOneMatch match, AccountCredentials player) : base(PublicID, null, null) {

			this.oneVsoneMatch = match;
			match.Export(ref _match);
			_player = _match.GetPlayer(player);

		}

		protected override ConverterError OnEncode() {
			var ret = base.OnEncode();
			return ret;
		}

		/// <summary>
		/// On a successful decode the server's reply is imported back into the same match object
		/// the caller passed in, so listeners get that instance updated.
		/// </summary>
		protected override ConverterError OnDecode() {
			var ret = base.OnDecode();
			if(ret == ConverterError.NoError) {
				oneVsoneMatch.Import(_retrievedMatch);
				ret = ConverterError.NoError;
			}
			return ret;
		}

		/// <summary>
		/// The base callbacks run on every reply. The match events are raised only when decoding
		/// succeeded; the per-command event fires before the global one, and both follow the base
		/// callbacks.
		/// </summary>
		protected override void OnReceiveCallbacks () {
			base.OnReceiveCallbacks ();
			if (DecodingError == ConverterError.NoError) {
				this.RaiseEvent(OnOneVsOneMatchCreate, oneVsoneMatch);
				this.RaiseEvent(OnGlobalOneVsOneMatchCreate, oneVsoneMatch);
			}
		}

		public override void Dispose () {
			base.Dispose ();
		}

		public static OneVsOneCreateMatchCommand Create(OneVsOneMatch match, AccountCredentials player) {
			return new OneVsOneCreateMatchCommand(match, player);
		}

		public static void Execute (OneVsOneMatch match, AccountCredentials player) {
			Create(match, player).Execute();
		}
	}
}
