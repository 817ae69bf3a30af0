/*
 * Retrieves the local session's friends behind a lock screen and completes when the retrieval
 * callback fires; canceling only logs a message.
 */
using UnityEngine;
using Multiplayer.UI;
using System.Collections.Generic;

namespace Multiplayer.UI {
	public class GetFriendsUICommand : AsyncUICommand {
		
		public GetFriendsUICommand() : base(
			"GetFriendsUICommand", 
			"friends",
			"retrieving friends"
		){}
		
		override protected AsyncCommandError StartUIOperation(){
			// Reports NONE as soon as the retrieval is requested; completion waits for
			// OnFriendsRetrieved.
			SoccerHeroSessions.LocalPlayerSession.Friends.Retrieve(OnFriendsRetrieved);
			return AsyncCommandError.NONE;
		}
		
		private void OnFriendsRetrieved(List<AccountCredentials> friends){
			RaiseStartComplete();
		}
		
		override protected AsyncCommandError StopUIOperation(){
			Debug.Log("friends retrieve canceled");
			return AsyncCommandError.NONE;
		}
		
		override protected void CompletedUIOperation(){}
		
		override protected void CanceledUIOperation(){}
		
	}
	
}
