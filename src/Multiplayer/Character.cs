/*
 * Gives every multiplayer character an id that is fixed at construction and exposed through ID via
 * the overridable GetId, so a subclass can supply a different value.
 */
namespace Multiplayer
{
	public abstract class Character
	{
		// Protected
		protected		readonly	string		id					= null;
		
		// Constructor
		public 	Character( string id )
		{
			this.id		= id;
		}
		
		// Public Accessors
		public 		string			ID
		{
			get
			{
				return GetId();
			}			
		}
		
		// Protected Accessors
		protected		virtual		string		GetId( )
		{
			return id;
		}
		
		// Overrides
		public override string ToString ()
		{
			return string.Format ("[Character: ID={0}]", ID);
		}		
	}
}
