// The installer tests start processes (setup programs, msiexec stand-in, shell); with other test classes running in
// parallel, Mono's test host crashed in about 1 run in 10. Running the suite serially avoided it (0 in 16 runs).
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
