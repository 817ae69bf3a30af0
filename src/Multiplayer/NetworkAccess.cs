/*
 * Reports whether Unity sees internet reachability over a local network or a carrier data network;
 * NetworkAvailable is true when either one holds.
 */
using UnityEngine;

namespace Multiplayer
{
	public class NetworkAccess
	{
		public static bool NetworkAvailable { get { return (LanNetworkAvailable || MobileNetworkAvailable); } }
		public static bool LanNetworkAvailable { get { return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static bool MobileNetworkAvailable { get { return Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork; } }
	}
}
