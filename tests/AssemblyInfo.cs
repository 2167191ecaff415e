using Xunit;

// The tests share the LocalizationManager singleton, PlayerPrefs and the live game objects.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
