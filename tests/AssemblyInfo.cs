// IoC and the engine stand-in are static: the tests run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
