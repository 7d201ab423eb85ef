// Mono's WinForms is not thread-safe and many parts' tests create controls: the test classes run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
