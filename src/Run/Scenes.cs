/// <summary>
/// The game's two scenes: the loader, then the run scene.
/// </summary>
public enum Scenes
{
    PreGameLoader,
    RunScene
}
