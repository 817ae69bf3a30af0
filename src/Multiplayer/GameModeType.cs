/*
 * Game mode identifiers; Unknown is the zero default.
 */
using UnityEngine;

namespace Multiplayer
{
	public enum GameModeType
    {
        Unknown=0,
        OneVsOne=1
    }
}
