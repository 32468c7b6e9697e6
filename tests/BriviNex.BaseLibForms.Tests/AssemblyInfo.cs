using Xunit;

// Windows Forms under Mono keeps one driver for the process: the UI tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
