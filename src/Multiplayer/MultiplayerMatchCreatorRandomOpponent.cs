/*
 * Runs the flow for starting a multiplayer match against a random opponent. CreateMatch shows a
 * waiting popup and asks MultiplayerController for a match in the chosen mode. On success, the
 * match is stored and a gold invite stamp is shown. When the stamp finishes, onInvite removes the
 * popup and hands the stored match to the callback given at construction. On failure, the popup is
 * shown again with a not-found message and an OK button.
 */
using UnityEngine;
using FootballManagement;
namespace Multiplayer
{
public class MultiplayerMatchCreatorRandomOpponent : MultiplayerMatchCreator
{
	System.Action<Match> onRandomMatch;
	Match matchCreated;
	string mainMenuBarBGAtlas="MainMenuBarBGAtlas_0";
	string characterPressmanmale="character_pressmanmale";
	public MultiplayerMatchCreatorRandomOpponent(MultiplayerMatchType igameMode,System.Action<Match> onRandomMatchCreated)
	{
		onRandomMatch = onRandomMatchCreated;
			selectedGameMode = igameMode;
	}
	
	public override void CreateMatch ()
	{
		// The popup is identified by the hash of its content name. RemovePopup in onInvite uses
		// the same hash to close this popup.
		UIController.Menu.ShowPopup ("PopupContentChooseWithCharaMenu".GetHashCode (), new UIMenu.PopupMessageChooseParam ()
		{
			message = LanguageLabelManager.Instance().GetText("Multiplayer-SendingInviteOpponent"),
			atlasName=mainMenuBarBGAtlas,
			iconName=characterPressmanmale,
			labelName= LanguageLabelManager.Instance().GetText(characterPressmanmale)
		});
		// The mode enum is sent as its int value. Exactly one of the two callbacks below is
		// expected to answer.
		MultiplayerController.Instance.CreateMatchWithRandomOpponent((int)selectedGameMode,OnRandomMatchCreated,OnFailure);
	}
	private void OnRandomMatchCreated(Match match)
	{
		matchCreated = match;
		UIMenu.StampContent stamp = UIController.Menu.GetMenuContent<UIMenu.StampContent>("StampContent".GetHashCode ());	
		//Set the correct parameters to have a real stamp	
		stamp.SetColor (StaticConf.Game.UIColorPreset.stampGoldColor);			
		// Defers the final callback until the stamp animation reports that it has finished.
		stamp.OnFinished = onInvite;
		stamp.SetDescText (LanguageLabelManager.Instance().GetText("StampGameModeInviteKey").ToUpper());
		UIController.Menu.ShowContents(new int[]{"StampContent".GetHashCode ()});
		
	}
	private void OnFailure()
	{
		UIController.Menu.ShowPopup ("PopupContentChooseWithCharaMenu".GetHashCode (), new UIMenu.PopupMessageChooseParam ()
		{
			message = LanguageLabelManager.Instance().GetText("Multiplayer-NoPlayerFounded"),
			atlasName=mainMenuBarBGAtlas,
			iconName=characterPressmanmale,
			labelName= LanguageLabelManager.Instance().GetText(characterPressmanmale),
			yesLabel=LanguageLabelManager.Instance().GetText("OkMessage"),
			yesEnabled=true
		});
	}
	private void onInvite()
	{
		UIController.Menu.RemovePopup("PopupContentChooseWithCharaMenu".GetHashCode ());
	// A null callback means the created match is simply kept in matchCreated.
	if(onRandomMatch!=null)
			onRandomMatch(matchCreated);
	}
}


}
