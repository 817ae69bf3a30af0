/*
 * Holds debugging references: Start fetches the CommandScheduler on the object named
 * GameplayManager, the batch repository is assigned in the inspector, and OnDestroy clears both.
 */
using UnityEngine;
using Schema;

public class DebugScheme : MonoBehaviour
{
    // Use this for initialization
	void Start () {
        gameplayManager = GameObject.Find("GameplayManager").GetComponent<CommandScheduler>();
	}

    void OnDestroy()
    {
        gameplayManager = null;
        commandsBatchContainer = null;
    }

    #region INSPECTOR PUBLIC FIELDS

    [HideInInspector]
    public CommandScheduler gameplayManager = null;

    public BatchRepository commandsBatchContainer = null;

    #endregion
}
