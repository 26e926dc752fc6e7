using Xunit;

// The core library's time zones (Tz), the app and its stand-ins are process-wide state that the
// tests set up each for itself, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
