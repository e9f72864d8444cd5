// The engine stand-in's state is static: every test class that runs the engine joins this collection, so they never run side by side.
using Xunit;

/// <summary>
/// DisableParallelization also keeps this collection from running beside other collections.
/// </summary>
[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection { }
