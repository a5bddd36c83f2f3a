using Xunit;

// The engine stand-in (frames, objects, time) and the project's singletons are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
