/*
 * Sends a turn update for a server match and reports what the reply covered. The options given at
 * construction become four flags, which SetEncodingMask folds into the inherited bit mask. Each
 * flag setter rebuilds the mask, so flags and mask stay consistent. On receipt, if a match came
 * back, the turn-update events fire, followed by the player, turn-complete and match-complete
 * events for whichever flags are set, each local event before its global twin.
 */
using System;
using Actions;
using HTTP;
using Time;

namespace Multiplayer
{
   public class UpdateTurnCommand : MatchCommand
    {
 	 	// Constants   
		public const string PublicID = "UpdateTurnCommand";
		
		public static event Action<ServerMatch>		OnGlobalTurnUpdate; // globals
		public static event Action<ServerMatch>		OnGlobalPlayerUpdate; // globals       
        public static event Action<ServerMatch>		OnGlobalTurnComplete; // globals       
        public static event Action<ServerMatch>		OnGlobalMatchComplete; // globals
        
        public event Action<ServerMatch> 			OnTurnUpdate; // locals
        public event Action<ServerMatch> 			OnPlayerUpdate; // locals
        public event Action<ServerMatch> 			OnTurnComplete; // locals
        public event Action<ServerMatch> 			OnMatchComplete; // locals
        
        /// <summary>
        /// Each value turns on one flag, and several values may be passed together.
        /// </summary>
        public enum UpdateTurnOption
        {
			UpdateSlot,
			UpdatePlayer,
	        ConcludeTurn,
	        ConcludeMatch
        }

        private bool _updateSlot;
        private bool _updatePlayer;
        private bool _concludeTurn;
        private bool _concludeMatch;
        
		// Constructors	
		public UpdateTurnCommand(ServerMatch match, ServerPlayer player, params UpdateTurnOption[] options)
			: this( PublicID, match, player, options )
		{
		}
		
		public UpdateTurnCommand(string commandId, ServerMatch match, ServerPlayer player, params UpdateTurnOption[] options)
			: base( commandId, match, player, 0 )
		{	
            // Passing no options means a slot update, so a call with no options still requests
            // one.
            _updateSlot = HasOption(options, UpdateTurnOption.UpdateSlot) || options.Length == 0;
            _updatePlayer = HasOption(options, UpdateTurnOption.UpdatePlayer);
            _concludeTurn = HasOption(options, UpdateTurnOption.ConcludeTurn);
            _concludeMatch = HasOption(options, UpdateTurnOption.ConcludeMatch);
            
            SetEncodingMask();
        }
        
        /// <summary>
        /// A linear scan over the options; a null array counts as having none.
        /// </summary>
        private bool HasOption(UpdateTurnOption[] options, UpdateTurnOption option)
        {
            if (options != null)
            {
	            for (int optionIndex = 0; optionIndex < options.Length; optionIndex++)
	            {
	                if (options[optionIndex] == option)
	                {
	                    return true;
	                }
	            }
            }
            
            return false;
        }
        

        private void SetEncodingMask()
        {
            // The mask is rebuilt from zero, so clearing a flag also removes its bits. For
            // example, UpdatePlayer with ConcludeTurn gives 24 | 33 = 57, and no options gives 4.
            _encMask = 0;
	        _encMask |= (_updateSlot		? 4		: 0);
	        _encMask |= (_updatePlayer		? 24	: 0);
	        _encMask |= (_concludeTurn		? 33	: 0);
	        // ConcludeTurn and ConcludeMatch share the bit worth 1, so that bit stays set while
	        // either flag is true.
	        _encMask |= (_concludeMatch		? 65	: 0);
        }

        public bool UpdateSlot
        {
            get { return _updateSlot; }
            // Setting any flag rebuilds the whole mask from all four flags.
            set { _updateSlot = value; SetEncodingMask(); }
        }

        public bool UpdatePlayer
        {
            get { return _updatePlayer; }
            set { _updatePlayer = value; SetEncodingMask(); }
        }

        public bool ConcludeTurn
        {
            get { return _concludeTurn; }
            set { _concludeTurn = value; SetEncodingMask(); }
        }

		public bool ConcludeMatch 
		{
			get { return _concludeMatch; }
			set { _concludeMatch = value; SetEncodingMask(); }
		}

		
		
		// Overrides
	    protected override void InternalReceive()
	    {
	        base.InternalReceive();

	        // A reply that brings back no match raises none of the events.
	        if( _retrievedMatch != null )
	        {	
	            RaiseEvent(OnTurnUpdate,  _retrievedMatch);
	            RaiseEvent(OnGlobalTurnUpdate,  _retrievedMatch);
	            
	            // The flags are read at receive time, so changes made through the setters after
	            // construction also decide which events fire.
	            if( _updatePlayer == true )
	            {	
	                RaiseEvent(OnPlayerUpdate,  _retrievedMatch);
	                RaiseEvent(OnGlobalPlayerUpdate,  _retrievedMatch);
	            }
	        	            
	            if( _concludeTurn == true )
	            {
	                RaiseEvent(OnTurnComplete,  _retrievedMatch);
	                RaiseEvent(OnGlobalTurnComplete,  _retrievedMatch);
	            } 
				if( _concludeMatch == true )
	            {
	                RaiseEvent(OnMatchComplete,  _retrievedMatch);
	                RaiseEvent(OnGlobalMatchComplete,  _retrievedMatch);
	            } 
	        }
	    }
    
        // factory method
        public static UpdateTurnCommand Create(ServerMatch match, ServerPlayer player, params UpdateTurnOption[] options)
        {
            return new UpdateTurnCommand(match, player, options);
        }

        public static void Execute(ServerMatch match, ServerPlayer player, params UpdateTurnOption[] options)
        {
            Create(match, player, options).Execute();
        }
    }
}
