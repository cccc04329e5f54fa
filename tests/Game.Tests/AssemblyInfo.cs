using Xunit;

// Config.Inst, Data.Inst and the engine loop are process-wide: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
