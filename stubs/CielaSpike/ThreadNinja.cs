// Stands in for CielaSpike's Thread Ninja (coroutines on a worker thread): src/ only opens the namespace and calls nothing in it.
namespace CielaSpike
{
    internal static class ThreadNinja { }
}
