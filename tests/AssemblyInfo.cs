using Xunit;

// The library keeps its state in singletons: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
