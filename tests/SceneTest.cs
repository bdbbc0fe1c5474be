using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps static state: one test at a time, each on a new scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the example's scene, lets a test change its save, loads it, and reads what it shows.
/// </summary>
public abstract class SceneTest
{
    protected MainScene scene;

    protected MainScene Load(int languageNum = 1, Action<DataManager> save = null)
    {
        Engine.Reset();
        scene = MainScene.Build(languageNum);
        save?.Invoke(scene.data);
        Engine.Load();
        return scene;
    }

    protected static GameObject Object(string name)
    {
        return Engine.objects.Single(o => o && o.name == name);
    }

    protected static string TextOf(string name)
    {
        return Object(name).GetComponent<Text>().text;
    }

    protected static bool Shown(string name)
    {
        return Object(name).activeSelf;
    }

    protected static void Click(string name)
    {
        Assert.Null(MainScene.Click(name));
    }

    protected List<string> Effects()
    {
        return scene.sound.SFXSource.played.Select(p => p.clip.name).ToList();
    }
}
