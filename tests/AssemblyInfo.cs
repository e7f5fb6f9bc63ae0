// The engine stand-in runs one game at a time in a process.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
