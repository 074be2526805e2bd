// Windows Forms under Mono is not safe with several test threads building controls at once.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
