using Xunit;

// The engine stand-in and the game's systems are single-threaded singletons: run tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
