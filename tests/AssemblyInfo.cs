using Xunit;

// The program's forms, message boxes and static paths are shared by all tests: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
