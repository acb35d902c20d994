using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh engine, a fresh data folder and a captured console.
public abstract class GameTest : IDisposable
{
    protected readonly string Dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    protected readonly StringWriter Console = new StringWriter();
    readonly TextWriter m_out = System.Console.Out;

    protected GameTest()
    {
        System.Console.SetOut(Console);
        Host.Reset();
        KeyController.ClearGroups();
        PlayerManager.levelIsFinished = false;
        LoadingCN.SceneName = null;
        Directory.CreateDirectory(Dir);
    }

    public void Dispose()
    {
        Host.Reset();
        System.Console.SetOut(m_out);
        // A script's exception is only logged, as in Unity: none may have happened.
        Assert.DoesNotContain("Exception", Console.ToString());
        Directory.Delete(Dir, true);
    }

    // The start program as its README runs it.
    protected void Start() { Program.Start(Dir); }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line);
    }

    protected static bool Shown(string path) { return GameObject.Find(path) != null; }

    protected static T Get<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }

    protected static string TextOf(string path) { return Get<Text>(path).text; }

    // Saved settings, as an earlier run of the program left them.
    protected void Saved(params string[] lines) { File.WriteAllLines(Path.Combine(Dir, "prefs.txt"), lines); }

    // From the main menu into an open level, up to its buff offer.
    protected static void PlayLevel(int stage, int level)
    {
        Run("click ToSelectMenu", "frames 1", "click Stage" + stage, "click Level" + level + "/Open", "frames 1");
    }
}
