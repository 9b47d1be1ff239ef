using Xunit;

// The game keeps one AppData and one form manager per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
