using Xunit;

// One test at a time: the Wizard tests' windows and message boxes share one display, where the
// start test looks for the window of SPLGen's second copy.
[assembly: CollectionBehavior( DisableTestParallelization = true )]
