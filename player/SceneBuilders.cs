// The player's scene registry: Unity's scene files are not written here; each scene's builder
// makes the objects the scripts look up and registers itself (and its prefabs) with the engine stand-in.
public static class SceneBuilders
{
    public static void RegisterAll()
    {
        LevelSceneBuilder.Register();
        TestSceneBuilder.Register();
        BattleSceneBuilder.Register();
    }
}
