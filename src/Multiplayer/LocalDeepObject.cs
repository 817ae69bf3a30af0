/*
 * Keeps a deep clone of the server object on import and returns another clone on export, so
 * neither side sees the other's later changes.
 */
namespace Multiplayer
{

    public abstract class LocalDeepObject<T> :
        LocalObject<T> where T : ServerObject<T>
    {

        public LocalDeepObject(T obj)
            :
            base(obj)
        {

        }

        protected override void ImportObject(T obj)
        {
            serverObject = obj.DeepClone();
        }

        protected override T ExportObject()
        {
            return serverObject.DeepClone();
        }

    }

}
