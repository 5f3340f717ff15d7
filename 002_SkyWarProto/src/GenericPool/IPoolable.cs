/*
 * Lets a pooled object return its own state to a starting point through ResetState.
 */
namespace GenericPool
{
    public interface IPoolable
    {
        void ResetState();
    }
}
