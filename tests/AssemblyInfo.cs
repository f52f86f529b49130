// The scripts share static state (GlobalConstant, Data, PlayerPrefs, the scene): one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
