using Xunit;

// Events and the engine stand-in are static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
