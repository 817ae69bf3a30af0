using UnityEngine;

namespace Multiplayer {
	public class Connector {
		
		private bool _initialized = false;
		
		public Connector(){} //Default constructor
		
		#region Public Methods
		
		/// <summary>
		/// A failed OnInit leaves _initialized false, so a later Init call tries again.
		/// </summary>
		public void Init(){
			if(!_initialized){
				_initialized = OnInit();
			}
		}
		
		/// <summary>
		/// Dispose stores the negation of OnDispose's result, so the connector only counts as
		/// uninitialized when OnDispose returns true.
		/// </summary>
		public void Dispose(){
			if(_initialized){
				_initialized = !OnDispose();
			}
		}
		
		#endregion
		
		#region Public properties
		
		public bool Initialized { 
			get { return _initialized; }
		}
		
		#endregion
		
		#region Virtual Methods
		
		virtual protected bool OnInit(){
			return true;
		}
		
		virtual protected bool OnDispose(){
			return true;
		}
		
		virtual protected bool Active { 
			get { return _initialized; }
		}
		
		#endregion
		
	}
	
}
