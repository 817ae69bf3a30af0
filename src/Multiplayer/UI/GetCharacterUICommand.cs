/*
 * Retrieves an account's characters behind a lock screen and completes when the retrieval callback
 * fires; stopping does nothing beyond reporting NONE.
 */
using System.Collections.Generic;

namespace Multiplayer.UI {
	public class GetCharacterUICommand : AsyncUICommand {

		const string TITLE = "characters";
		const string MESSAGE = "retrieving";
		
		MultiplayerAccount account;
		
		public GetCharacterUICommand() : this(SoccerHeroSessions.LocalPlayerSession.Account){}
		/// <summary>
		/// Looks up a friend of the local session by index; if that yields null, StartUIOperation
		/// returns UNKNOWN_ERROR and nothing is retrieved.
		/// </summary>
		public GetCharacterUICommand(int friendIndex) : this(SoccerHeroSessions.LocalPlayerSession.Friends[friendIndex]){}
		
		public GetCharacterUICommand(MultiplayerAccount account) : base(
			"GetCharacterUICommand",
			TITLE,
			MESSAGE
		){
			this.account = account;
		}
		
		override protected AsyncCommandError StartUIOperation(){
			if(account != null){
				account.AccountCharacters.Retrieve(OnCharactersRetrieved);
				return AsyncCommandError.NONE;
			}
			return AsyncCommandError.UNKNOWN_ERROR;
		} 
		
		/// <summary>
		/// The character list itself is not used here.
		/// </summary>
		private void OnCharactersRetrieved(List<MultiplayerCharacter> characters){
			RaiseStartComplete();
		}
		
		override protected AsyncCommandError StopUIOperation(){
			return AsyncCommandError.NONE;
		}
		
		override protected void CompletedUIOperation(){}
		
		override protected void CanceledUIOperation(){}
		
	}
	
}
