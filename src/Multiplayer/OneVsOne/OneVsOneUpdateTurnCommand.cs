using System;

namespace Multiplayer.OneVsOne {
	public class OneVsOneUpdateTurnCommand : UpdateTurnCommand {
		// Registers the command publicly to enable matching the replies with the applications
		public const string PublicID = "OneVsOneUpdateTurnCommand";
		
		/// <summary>
		/// Occurs when a command executes successfully, receiving the updated match.
		/// Useful to alert all subscribers about this fact
		/// </summary>
		public static event Action<ServerMatch> OnGlobalOneVsOneTurnUpdate;
		/// <summary>
		/// Occurs when a command executes successfully, receiving the updated match.
		/// Useful to alert those specific subscribers about this fact
		/// </summary>
		public event Action<ServerMatch> OnOneVsOneTurnUpdate;
		
		/// <summary>
		/// The match is exported into the command so the request carries its current turn data,
		/// including any scores set beforehand.
		/// </summary>
		public OneVsOneUpdateTurnCommand(OneVsOneMatch match, AccountCredentials player, params UpdateTurnOption[] options)
			: base(PublicID, null, null, options) {
			
			match.Export(ref _match);
			_player = _match.GetPlayer(player);
			
		}
		
		protected override ConverterError OnEncode() {
			ConverterError ret = base.OnEncode();
			if(ret == ConverterError.NoError) {
				ret = ConverterError.NoError;
			}
			return ret;
		}
		
		protected override ConverterError OnDecode() {
			ConverterError ret = base.OnDecode ();
			if (ret == ConverterError.NoError) {

				ret = ConverterError.NoError;
			}
			return ret;
		}
		
		/// <summary>
		/// Listeners receive the server match returned by the reply, not the local match object.
		/// </summary>
		protected override void OnReceiveCallbacks () {
			if (DecodingError == ConverterError.NoError) {
				this.RaiseEvent(OnOneVsOneTurnUpdate, _retrievedMatch);
				this.RaiseEvent(OnGlobalOneVsOneTurnUpdate, _retrievedMatch);
			}
			base.OnReceiveCallbacks ();
		}

		public static OneVsOneUpdateTurnCommand Create(OneVsOneMatch match, AccountCredentials player, params UpdateTurnCommand.UpdateTurnOption[] options) {
			return new OneVsOneUpdateTurnCommand(match, player, options);
		}

		public static void Execute (OneVsOneMatch match, AccountCredentials player, params UpdateTurnCommand.UpdateTurnOption[] options) {
			Create(match, player, options).Execute();
		}
	}
}
