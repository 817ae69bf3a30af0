using FootballManagement;
using Utils;

/// <summary>
/// Command to give the player a determined BONUN prize on its team properties (attack,defense or both)
/// </summary>
public class ItemStrongestTeamCommandParam : PrizeCommandParam
{
	ItemTeamProperty property;

		/// <summary>
		/// Gets or sets the property in which the team will be improved.
		/// </summary>
		/// <value>The property related with the prize.</value>
		public ItemTeamProperty Property {
				get {
						return property;
				}
				set {
						property = value;
				}
		}
}

/// <summary>
/// Command to give the player a determined BONUS prize on its team properties (attack,defense or both)
/// </summary>
public class ItemStrongestTeamCommand : PrizeCommand
{
	public override void Execute ()
	{
		// The cast requires an ItemStrongestTeamCommandParam; any other param throws.
		ItemStrongestTeamCommandParam itemParam = (ItemStrongestTeamCommandParam)param;
		Player player = ManagementDataManager.GetInstance().MainPlayer;
		switch(itemParam.Property)
		{
		case ItemTeamProperty.ATTACK:
				player.Club.GrantAttackBonus(itemParam.Amount);
			break;
		case ItemTeamProperty.DEFENSE:
				player.Club.GrantDefenseBonus(itemParam.Amount);
			break;
		// OVERALL applies the full Amount to both attack and defense, e.g. Amount 1 gives +1 to
		// each.
		case ItemTeamProperty.OVERALL:
				player.Club.GrantAttackBonus(itemParam.Amount);
				player.Club.GrantDefenseBonus(itemParam.Amount);
			break;
		}
	}

}
