/*
 * ScriptableObject asset that lists UI info for each multiplayer game mode and looks it up by
 * match type.
 */
using UnityEngine;

namespace Multiplayer {
	public class MultiplayerGameModeConfigurator : ScriptableObject {
		#region Members
		[SerializeField]
		private UIGameModeInfo[]	info;
		#endregion

		#region Public functions
		public UIGameModeInfo[] Info { get { return info; } }

		public int GetGameModeNum() {
			return info.Length;
		}

		/// <summary>
		/// Linear scan that returns the first entry whose type matches, or null when none does.
		/// </summary>
		public UIGameModeInfo GetGameModeInfo( MultiplayerMatchType matchType ) {
			for( int i = 0; i < info.Length; ++i ) {
				if( info[ i ].GameModeType == matchType ) {
					return info[ i ];
				}
			}

			return null;
		}
		#endregion
	}
}
