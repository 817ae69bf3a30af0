using FootballManagement;
using Utils;

/// <summary>
/// Command to give the player a determined SKILL FAT prize (technique feat or power feat)
/// </summary>
public class ItemFeatPrizeCommandParam : PrizeCommandParam
{
	SkillType skill= SkillType.UNDEFINED;
		
		/// <summary>
		/// Type of the skill prize.
		/// </summary>
		/// <value>The type of skill gift.</value>
		public SkillType Skill {
				get {
						return skill;
				}
				set {
						skill = value;
				}
		}
}

/// <summary>
/// Command to give the player a determined SKILL FEAT prize (power, control or technique feat)
/// </summary>
public class ItemFeatPrizeCommand : PrizeCommand
{
	public override void Execute ()
	{
		// The cast throws InvalidCastException unless SetParam received an
		// ItemFeatPrizeCommandParam.
		ItemFeatPrizeCommandParam itemParam = (ItemFeatPrizeCommandParam)param;
		Player player = ManagementDataManager.GetInstance().MainPlayer;
		// Always grants 5 single uses whatever Amount holds. Skill types without a case, including
		// UNDEFINED, do nothing.
		switch(itemParam.Skill)
		{
		case SkillType.POWER_FEAT:
			player.GrantSingleUsePowerShot(5);
			break;
		case SkillType.CONTROL_FEAT:
			player.GrantSingleUseFocus(5);
			break;
		case SkillType.TECHNIQUE_FEAT:
			player.GrantSingleUseCurveShot(5);
			break;
		}
	}

}
