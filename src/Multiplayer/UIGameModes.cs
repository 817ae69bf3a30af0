/*
 * Builds the scrollable list of game mode cards. Initialize adds one card per mode, wires the
 * selection callback, centers the view on the first child and repositions the grid. SetInfo
 * refreshes the cards by index, so it needs Initialize first and a manager with no more modes than
 * were created.
 */
using UnityEngine;
namespace Multiplayer
{
public class UIGameModes : UIGridFiller
{
	UIGameModeElem[] gameMode;
	[SerializeField]UIViewChild centerOnChild;
		
	public void Initialize(UIGameModeInfoManager iGameMode,System.Action<MultiplayerMatchType> iOnButtonPressed)
	{
		gameMode= new UIGameModeElem[iGameMode.numGameMode()];
		
		for(int index=0;index<iGameMode.numGameMode();++index){
		// AddElem comes from UIGridFiller. The added element must carry a UIGameModeElem
		// component.
		UIGameModeElem daGameMode = AddElem().GetComponent<UIGameModeElem>();
			gameMode[index]=daGameMode;
			daGameMode.SetInfo(iGameMode.GetInfo(index),iOnButtonPressed);
		}
		centerOnChild.typeOfCenter=UIViewChild.CenterOn.Min;
		// Requires at least one child under this transform, or GetChild(0) fails.
		centerOnChild.CenterTo(transform.GetChild(0));
		Reposition();
	}
	public void SetInfo(UIGameModeInfoManager iGameMode)
	{
		for(int index=0;index<iGameMode.numGameMode();++index)
		{
			// Indexes the cards built in Initialize, so a larger mode count than at creation
			// overruns the array.
			UIGameModeElem daGameMode=gameMode[index];
			daGameMode.UpdateInfo(iGameMode.GetInfo(index));
		}	
	}
}
}
