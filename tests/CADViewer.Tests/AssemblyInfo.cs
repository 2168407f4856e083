using Xunit;

// The program's state is static (A/B groups, AppManager, the local store), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
