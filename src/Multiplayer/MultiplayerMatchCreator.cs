/*
 * Base for match creators, which hold the chosen game mode.
 */
using UnityEngine;
using UIMenu;

namespace Multiplayer
{
	public abstract class MultiplayerMatchCreator{

		protected MultiplayerMatchType selectedGameMode;

		public abstract void CreateMatch();
	}
}
