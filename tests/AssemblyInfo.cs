// The program's singletons (GlobalTestConfiguration, NavigationManager, MessageKit, the player) are shared by the tests.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
