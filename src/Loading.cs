using System.Collections;
using CJM;
using UnityEngine;

namespace Loader
{
    /// <summary>
    /// The loading screen that shows tips while a game loads.
    /// </summary>
    public static class TipsBehaviour
    {
        public static readonly int BehaviourID = "TipsBehaviour".GetHashCode();
    }
}

/// <summary>
/// The loading screen between the menus and a game. SetBehaviour is what the owner (a game mode)
/// asks for: the screen's behaviour, the scene to load, its background, the FSM state that follows
/// and the menu contents that stay. The menu gives way to the game's configuration (ConfGame) with
/// the kept contents; once loaded (the next frame: no art is loaded here) the FSM goes on to the
/// next state.
/// </summary>
public static class Loading
{
    public static void SetBehaviour(int behaviourId, int owner, string scene, string background, string nextState, params int[] keepContentIds)
    {
        Debug.Log("Loading: " + scene + " (" + background + ") then " + nextState);
        UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfGame, keepContentIds);
        new CoroutineJob(Load(nextState)).Start(CoroutineJobManager.Instance.GetDefaultPersistentRunner(), false);
    }

    static IEnumerator Load(string nextState)
    {
        yield return null;
        FSM.Instance.ChangeState(nextState);
    }
}
