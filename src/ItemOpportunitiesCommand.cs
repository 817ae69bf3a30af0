using FootballManagement;
using Utils;

/// <summary>
/// Command to give the player a determined OPPORTUNITIES prize (attack,defense or play)
/// </summary>
public class ItemOpportunitiesCommandParam : PrizeCommandParam
{
	ItemTeamProperty property;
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
/// Command to give the player a determined opportunities prize (attack,defense or play)
/// </summary>
public class ItemOpportunitiesCommand : PrizeCommand
{
	public override void Execute ()
	{
		// The cast requires an ItemOpportunitiesCommandParam; any other param throws.
		ItemOpportunitiesCommandParam itemParam = (ItemOpportunitiesCommandParam)param;
		Player player = ManagementDataManager.GetInstance ().MainPlayer;
		// OVERALL maps to the overall opportunities grant. Other values do nothing.
		switch(itemParam.Property)
		{
			case ItemTeamProperty.ATTACK:
			player.GrantOpportunitiesAttack(itemParam.Amount);
			break;
			case ItemTeamProperty.DEFENSE:
			player.GrantOpportunitiesDefense(itemParam.Amount);
			break;
			case ItemTeamProperty.OVERALL:
			player.GrantOpportunitiesOverall(itemParam.Amount);
			break;
		}		
	}
}
