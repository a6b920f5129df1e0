using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scene as the example does, and plays it.
/// </summary>
public static class Play
{
    public static GameScene Start(bool fresh = true)
    {
        Engine.Reset();
        if (fresh) PlayerPrefs.DeleteAll();
        GameScene scene = GameScene.Build();
        Engine.Frame(0f);
        return scene;
    }

    /// <summary>Quits (the prefs are saved), then starts the scene again from the saved prefs.</summary>
    public static GameScene Restart()
    {
        Engine.Quit();
        return Start(false);
    }

    public static void Wait(float seconds) => Program.Wait(seconds);

    public static void Tap(this GameScene scene, string name, bool overUI = false) => Engine.Tap(scene.Find(name), overUI);
}
