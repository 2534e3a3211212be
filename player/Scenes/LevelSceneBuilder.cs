// Builds the LevelScene scene and registers the prefabs it loads.
public static class LevelSceneBuilder
{
    public static void Register()
    {
        throw new System.NotImplementedException();
    }
}
