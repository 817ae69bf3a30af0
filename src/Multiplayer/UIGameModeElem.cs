/*
 * Shows one selectable game mode card: its title, price/lock badge, icon, leaderboard and tinted
 * background. Pressing it reports the card's mode through the stored callback.
 */
using UnityEngine;

namespace Multiplayer
{
public class UIGameModeElem : MonoBehaviour
{
	[SerializeField]UILabel title;
	[SerializeField]UISprite icon;
	[SerializeField]UIGameModeBuyContainer  buyContainer;
	[SerializeField]UIGameModeLeaderboard 	leaderboard;
	[SerializeField]UITexture backgroundTexture;
	MultiplayerMatchType gameType;
		System.Action<MultiplayerMatchType> onGameModeSelected;
		
		public void SetInfo(UIGameModeInfo info,System.Action<MultiplayerMatchType> onSelected)
	{
		title.text=info.Title;
			// The buy container is visible only while the mode is locked.
			buyContainer.ActivatePrice(info.IsLock,info.Price);
			onGameModeSelected=onSelected;
			gameType=info.GameModeType;
			
			// Copies the material so that setting _MainColor tints only this card. A new copy is
			// made on every SetInfo, including each UpdateInfo.
			Material material = new Material(backgroundTexture.material);
			backgroundTexture.material=material;
			backgroundTexture.material.SetColor("_MainColor",info.ModeColor);
	}
	public void UpdateInfo(UIGameModeInfo info)
	{
		// An empty atlas name keeps the current icon. A null name is not equal to string.Empty, so
		// it enters the branch.
		if(info.IconAtlasName!=string.Empty)
		{
			icon.atlas = UIAtlasComponent.Instance.GetAtlas(info.IconAtlasName);
			icon.spriteName = info.IconSpriteName;
		}
		// Reuses the callback stored by the first SetInfo, so Initialize must have run first.
		SetInfo(info,onGameModeSelected);
		leaderboard.UpdateInfo(info);
	}
	public void OnPressed()
	{
		if(onGameModeSelected!=null)
			onGameModeSelected(gameType);
	}
	
}
}
