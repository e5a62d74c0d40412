// The engine stand-in's scene is one per process: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
