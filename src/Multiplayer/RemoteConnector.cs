/*
 * Adds network reachability to the connector's activity check, so commands run only when it is
 * initialized and the device reports LAN or carrier-data reachability.
 */
using UnityEngine;

namespace Multiplayer {
	public class RemoteConnector : Connector {
		
		public RemoteConnector() : base(){} //Default constructor
		
		#region Public properties
		
		/// <summary>
		/// False only when Unity reports NotReachable.
		/// </summary>
		public bool NetworkAvailable { get { return LanNetworkAvailable || MobileNetworkAvailable; } }
		public bool LanNetworkAvailable { get { return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public bool MobileNetworkAvailable { get { return Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork; } }
			
		#endregion
		
		#region Overrides
		
		override protected bool Active { 
			get { return base.Active && NetworkAvailable; }
		}
		
		#endregion
		
	}
	
}
