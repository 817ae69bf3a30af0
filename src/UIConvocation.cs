using UnityEngine;
using FootballManagement;

/// <summary>
/// The language keys of the reasons why the main player is left out of a match or put in reserve.
/// </summary>
public class UIConvocation : MonoBehaviour
{
	[SerializeField] string lowEnergyKey = "LowEnergyUnconvocability";
	[SerializeField] string injuredKey = "InjuredUnconvocability";
	[SerializeField] string lowCoachRelationKey = "LowCoachRelationUnconvocability";
	[SerializeField] string reserveLowCoachRelationKey = "LowCoachRelationReserve";

	public string GetInfo(PlayerUnconvocabilityReason reason)
	{
		switch (reason)
		{
		case PlayerUnconvocabilityReason.UnconvocableLowEnergy: return lowEnergyKey;
		case PlayerUnconvocabilityReason.UnconvocableInjuried: return injuredKey;
		default: return lowCoachRelationKey;
		}
	}

	public string GetInfo(PlayerReserveReason reason)
	{
		return reserveLowCoachRelationKey;
	}
}
