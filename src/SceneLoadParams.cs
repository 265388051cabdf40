/// <summary>
/// Holds the scene type to pass along when loading a scene.
/// </summary>
public class SceneLoadParams {
    public SceneType sceneType;

    public SceneLoadParams(SceneType type) {
        sceneType = type;
    }
}
