/*
 * Server object carrying only an id; both compliant and DeepClone throw NotSupportedException, so
 * neither may be called.
 */
namespace Multiplayer
{
    public class ServerAuth : ServerObject<ServerAuth>
    {
        public ServerAuth()
        {
        }

        public override bool compliant
        {
            get { throw new System.NotSupportedException(); }
        }

        public override ServerAuth DeepClone()
        {
            throw new System.NotSupportedException();
        }
    }
}
