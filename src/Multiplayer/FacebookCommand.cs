/*
 * Base for remote commands that use the Facebook transport and protocol data. On completion it
 * raises the per-instance event and then the static event shared by every Facebook command.
 * Dispose drops the per-instance subscribers before base disposal.
 */
using System;

namespace Multiplayer
{
	public class FacebookCommand : RemoteCommand<FbProtocolTransport,FbProtocolData> 
	{
		// Constructor	
		public FacebookCommand(string id)
			: base(id)
		{				
		}
		
		// Events
		public static event Action<FacebookCommand>	OnGlobalFacebookCommandComplete; // globals
		public event 		 Action<FacebookCommand>	OnFacebookCommandComplete; // locals		

		// Raise Events		
		protected override void InternalComplete()
		{			
			RaiseEvent(OnFacebookCommandComplete, this);	
			RaiseEvent(OnGlobalFacebookCommandComplete, this);	
		}

        public override void Dispose()
        {
            OnFacebookCommandComplete = null;
            base.Dispose();
        }	

        /// <summary>
        /// Null delegates are skipped, so raising an event that has no subscribers does nothing.
        /// </summary>
        protected 	void 	RaiseEvent<TActionParam>( Action<TActionParam> action, TActionParam param)
		{
			if( action != null ) action(param);
		}    
	}
}
