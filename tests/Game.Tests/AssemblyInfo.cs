using Xunit;

// The engine stand-in is one static world (objects, frames, time): test classes that run frames must not overlap.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
