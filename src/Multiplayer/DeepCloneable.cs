/*
 * Base for types that return an independent copy of themselves.
 */
namespace Multiplayer
{
    public abstract class DeepCloneable<T>
    {
        
        public abstract T DeepClone();

    }
}
