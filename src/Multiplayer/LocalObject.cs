/*
 * Base for local wrappers around a server object. It gives each instance a uid and fixes the order
 * of the import and export steps.
 */
namespace Multiplayer
{
    public abstract class LocalObject<T> where T : ServerObject<T>
    {
        /// <summary>
        /// This field is static in a generic class, so each T has its own counter. Uids start at 1
        /// and are unique only among wrappers of the same T.
        /// </summary>
        private static ulong masterCounter = 0;

        private ulong _uid;
        private T _serverObject;

        public ulong uid {
            get {return _uid;}
        }

        public string serverId {
            get {return serverObject.id;}
        }

        public bool serverCompliant {
            get {return _serverObject.compliant;}
        }

        protected abstract void ImportObject(T obj);
        protected abstract T ExportObject();

        protected T serverObject {
            get {return _serverObject;}
            set {_serverObject = value;}
        }

        /// <summary>
        /// Init and Import run here, before any subclass constructor body. Overrides must therefore
        /// not rely on state that a subclass constructor sets.
        /// </summary>
        public LocalObject(T obj)
        {
            _uid = ++masterCounter;

            Init(obj);
            Import(obj);
        }

        public void Import(T obj)
        {
            ImportObject(obj);
            DecodeObject();
        }

        public T Export()
        {
            // EncodeObject runs first, so a subclass can push local state into the server object
            // before it is handed out.
            EncodeObject();
            return ExportObject();
        }

        protected virtual void Init(T obj)
        {
        }

        public virtual void EncodeObject()
        {
        }

        public virtual void DecodeObject()
        {
        }

    }

}
