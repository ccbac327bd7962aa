// The engine stand-in keeps one world: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
