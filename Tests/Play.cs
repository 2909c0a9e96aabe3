// Test helpers: a run of the host with its own preferences file, fed typed commands as a user
// would type them; and frames of the engine for scripts placed on objects by a test.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play : IDisposable
{
    public readonly string prefs = Path.Combine(Path.GetTempPath(), "test-" + Guid.NewGuid() + ".prefs");
    public Session session;
    StringWriter output;

    // Starts the host at scene 0, or at the named scene.
    public Play Start(string scene = null)
    {
        output = new StringWriter();
        session = new Session(prefs, scene, output);
        return this;
    }

    // Runs the commands and returns what they printed.
    public string Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string c in commands) session.Command(c);
        return output.ToString();
    }

    // Ends the program as quit does, saving the preferences.
    public void Quit() { Engine.Quit(); }

    public static T Find<T>(string name = null) where T : Component
    {
        foreach (GameObject go in Engine.Objects)
            if (go.GetComponent<T>() is T c && (name == null || go.name == name)) return c;
        return null;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Step();
    }

    public void Dispose() { File.Delete(prefs); }
}
