// Builds the TestScene scene and registers the prefabs it loads.
public static class TestSceneBuilder
{
    public static void Register()
    {
        throw new System.NotImplementedException();
    }
}
