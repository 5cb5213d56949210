using Xunit;

// The controls share one Windows Forms message loop, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
