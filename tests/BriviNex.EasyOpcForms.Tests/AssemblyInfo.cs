using Xunit;

// Windows Forms under Mono keeps one driver for the process, and the tests share the stand-in servers: the tests run
// one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
