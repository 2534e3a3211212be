// Builds the BattleScene scene and registers the prefabs it loads.
public static class BattleSceneBuilder
{
    public static void Register()
    {
        throw new System.NotImplementedException();
    }
}
