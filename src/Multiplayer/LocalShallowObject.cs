/*
 * Stores and returns the very server object it was given, so changes made through either reference
 * are visible to both.
 */
namespace Multiplayer
{
    public abstract class LocalShallowObject<T> : LocalObject<T> where T : ServerObject<T>
    {
        public LocalShallowObject(T obj) : base(obj)
        {

        }

        protected override void ImportObject(T obj)
        {
            serverObject = obj;
        }

        protected override T ExportObject()
        {
            return serverObject;
        }
    }

}
