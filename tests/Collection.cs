using Xunit;

// Sessions share the process environment (GAME_DATA_DIR, GAME_SERVER): one at a time.
[CollectionDefinition("game", DisableParallelization = true)]
public class GameCollection
{
}
