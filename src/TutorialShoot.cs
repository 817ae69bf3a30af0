/// <summary>
/// Tutorial shoot action that runs two batch programs: a minigame program that initialises the
/// game, sets up the environment and a regular shoot, and a post-game program that cleans up.
/// </summary>
public class TutorialShoot : ActionShoot {

	private const int _PROGRAM_MINIGAME = 0;
	private const int _PROGRAM_POSTGAME = 1;

	public TutorialShoot () : base (StaticConf.ActionHandlers.TutorialShoot) {
	}

	public static TutorialShoot Create () {
		return new TutorialShoot ();
	}

	/// <summary>
	/// Only the two setup batches get init callbacks to fill their parameters from inOutParam; the
	/// other batches are added without one.
	/// </summary>
	public override void ConfigureBatchPrograms () {
		batchPrograms.AddProgram (_PROGRAM_MINIGAME);
		batchPrograms.AddProgram (_PROGRAM_POSTGAME);

		batchPrograms.AddBatch (_PROGRAM_MINIGAME, StaticConf.BatchID.InitGame);
		batchPrograms.AddBatch (_PROGRAM_MINIGAME, StaticConf.BatchID.SetupEnvironment, InitBatch_SetupEnvironment);
		batchPrograms.AddBatch (_PROGRAM_MINIGAME, StaticConf.BatchID.SetupRegularShoot, InitBatch_Shoot);
		batchPrograms.AddBatch (_PROGRAM_MINIGAME, StaticConf.BatchID.RegularShoot);

		batchPrograms.AddBatch (_PROGRAM_POSTGAME, StaticConf.BatchID.PostGame);
		batchPrograms.AddBatch (_PROGRAM_POSTGAME, StaticConf.BatchID.CleanEnvironment);

		interruptProgramIndex = _PROGRAM_POSTGAME; // Como se prepara despues del comienzo no es correcto interrumpir en el ultimo batch de minijuego
	}

	public override void DisposeBatchPrograms () {}

	/// <summary>
	/// Both init callbacks cast batch.parameters to their batch's own parameter type and copy the
	/// same three schema fields. So inOutParam must hold schema load and bind info before these
	/// batches start.
	/// </summary>
	private void InitBatch_SetupEnvironment (BaseCommandsBatch batch) {
		var param = (SetupEnvironmentParam)batch.parameters;
		param.schemaLoadInfo = inOutParam.schemaLoadInfo;
		param.schemaType = inOutParam.schemaBindInfo.schemaType;
		param.schemaLogicType = inOutParam.schemaBindInfo.schemaLogicType;
	}

	private void InitBatch_Shoot (BaseCommandsBatch batch) {
		ShootParam param = (ShootParam)batch.parameters;
		param.schemaLoadInfo = inOutParam.schemaLoadInfo;
		param.schemaType = inOutParam.schemaBindInfo.schemaType;
		param.schemaLogicType = inOutParam.schemaBindInfo.schemaLogicType;
	}

	#region Stateful hooks

	/// <summary>
	/// Switches the FSM to the "action" state when the action starts; EndingAction leaves the state
	/// unchanged.
	/// </summary>
	public override void StartingAction () {
		FSM.Instance.ChangeState ("action");
	}

	public override void EndingAction () {

	}

	#endregion
}
