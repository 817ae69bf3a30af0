using FootballManagement;
using Utils;

/// <summary>
/// Command to give the player a determined SKILL BONUS prize (Control, endurance,powe, tech or vision)
/// </summary>
public class ItemSkillPrizeCommandParam : PrizeCommandParam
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
/// Command to give the player a determined SKILL BONUS prize (Control, endurance,powe, tech or vision)
/// </summary>
public class ItemSkillPrizeCommand : PrizeCommand
{
	public override void Execute ()
	{
		// The cast requires an ItemSkillPrizeCommandParam; any other param throws.
		ItemSkillPrizeCommandParam itemParam = (ItemSkillPrizeCommandParam)param;
		Player player = ManagementDataManager.GetInstance().MainPlayer;
		// Only the five skill types below grant a bonus. UNDEFINED and the feat types are silently
		// ignored.
		switch(itemParam.Skill)
		{
		case SkillType.CONTROL:
			player.GrantControlBonus(itemParam.Amount);
			break;
		case SkillType.ENDURANCE:
			player.GrantEnduranceBonus(itemParam.Amount);
			break;
		case SkillType.POWER:
			player.GrantPowerBonus(itemParam.Amount);
			break;
		case SkillType.TECHNIQUE:
			player.GrantTechniqueBonus(itemParam.Amount);
			break;
		case SkillType.VISION:
			player.GrantVisionBonus(itemParam.Amount);
			break;
		}
	}

}
