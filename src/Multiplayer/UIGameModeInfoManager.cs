/*
 * Keeps references to the configurator's game mode infos and looks them up by index or by mode
 * type. Because UIGameModeInfo is a class, later changes to price or lock state are seen through
 * both the configurator and this manager.
 */
using UnityEngine;
using FootballManagement;

namespace Multiplayer
{
public class UIGameModeInfoManager
{
	UIGameModeInfo[] info;
	public UIGameModeInfoManager(MultiplayerGameModeConfigurator iConfigurator)
	{
		int gameModeNum = iConfigurator.GetGameModeNum();
		info = new UIGameModeInfo[gameModeNum];
		// Copies only the first GetGameModeNum entries. Throws if Info holds fewer.
		for(int index=0;index<gameModeNum;++index)
			info[index]=iConfigurator.Info[index];
	}
	public UIGameModeInfo GetInfo(int index)
	{
		return info[index];
	}
	/// <summary>
	/// Linear search that returns the first entry of that type, or null if none matches.
	/// </summary>
	public UIGameModeInfo GetInfo(MultiplayerMatchType gameModeType)
	{
		UIGameModeInfo resultInfo = null;
		for(int i=0;i<info.Length;i++)
		{
			UIGameModeInfo gameMode = info[i];
			if(gameMode.GameModeType == gameModeType)
			{
				resultInfo = gameMode;
				break;
			}
		}
		return resultInfo;
	}
	public int numGameMode()
	{
		return info.Length;
	}
	public void SetLeaderboardInfo()
	{		
	}
	~UIGameModeInfoManager()
	{
		info=null;
	}
}
}
