using Xunit;

// WinForms under Mono keeps one message queue per thread: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
