// The host: plays the engine's part for the scripts. It registers the scenes, starts one, runs
// frames for typed commands and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps only the output writer; the engine, input and preferences it drives are reached through
/// static classes.
/// </summary>
public class Session
{
    public TextWriter output;

    // Starts the program: scenes registered, preferences read from prefsFile, scene 0 or the named
    // one loaded.
    public Session(string prefsFile, string scene, TextWriter output)
    {
        this.output = output;
        // The reset comes first so scene registration and the load below start from fresh engine
        // state.
        Engine.Reset();
        PlayerPrefs.Open(prefsFile);
        Scenes.Register();
        // Subscribed before the load so that the first scene's load is printed too.
        Engine.SceneLoaded += name => output.WriteLine("scene loaded: " + name);
        // With no scene name the index 0 is passed, boxed as object, so the same call takes either
        // an index or a name.
        Engine.LoadLevelNow(scene == null ? (object)0 : scene);
    }

    /// <summary>
    /// Input is set again before each step, so every one of the count frames sees the same mouse
    /// position, button state and keys.
    /// </summary>
    public void Frames(int count, Vector2 mouse, bool down, params KeyCode[] keys)
    {
        for (int i = 0; i < count; i++)
        {
            Input.Set(mouse, down, keys);
            Engine.Step();
        }
    }

    /// <summary>
    /// Parses with the invariant culture, so a value such as 1.5 reads the same whatever the
    /// machine's locale is.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    // Runs one typed command; false at quit.
    public bool Command(string line)
    {
        // Splitting on spaces and tabs with empty entries dropped makes a blank line a no-op,
        // handled just below.
        string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        switch (w[0])
        {
            // A tap is one frame pressed and one released at the same point.
            case "tap":
                Frames(1, new Vector2(F(w[1]), F(w[2])), true);
                Frames(1, new Vector2(F(w[1]), F(w[2])), false);
                break;
            case "hold":
                Frames(int.Parse(w[3]), new Vector2(F(w[1]), F(w[2])), true);
                Frames(1, new Vector2(F(w[1]), F(w[2])), false);
                break;
            case "drag":
                Vector2 from = new Vector2(F(w[1]), F(w[2])), to = new Vector2(F(w[3]), F(w[4]));
                int n = int.Parse(w[5]);
                Frames(1, from, true);
                // With n = 2 the pressed frames sit halfway along and then at the end; n = 0
                // presses at from and releases straight at to.
                for (int i = 1; i <= n; i++) Frames(1, Vector2.Lerp(from, to, (float)i / n), true);
                Frames(1, to, false);
                break;
            case "key":
                // Key names are parsed ignoring case; the keys are held for N frames and then
                // released by one frame with none held.
                KeyCode[] keys = w[1].Split(',').Select(k => (KeyCode)Enum.Parse(typeof(KeyCode), k, true)).ToArray();
                Frames(int.Parse(w[2]), Input.mousePosition, false, keys);
                Frames(1, Input.mousePosition, false);
                break;
            case "wait":
                Frames(int.Parse(w[1]), Input.mousePosition, false);
                break;
            case "show":
                Show();
                break;
            case "quit":
                return false;
            default:
                output.WriteLine("commands: tap X Y | hold X Y N | drag X1 Y1 X2 Y2 N | key NAMES N | wait N | show | quit");
                break;
        }
        return true;
    }

    public void Show()
    {
        output.WriteLine("scene: " + Application.loadedLevelName);
        // Only active objects are listed, and for each one only its enabled picture, text and
        // renderer; newlines are escaped so each text stays on one line.
        foreach (GameObject go in Engine.Objects.Where(o => o.active))
        {
            GUITexture t = go.GetComponent<GUITexture>();
            if (t && t.enabled) output.WriteLine("  texture " + go.name + " " + t.GetScreenRect() + " " + (t.texture ? t.texture.name : "none"));
            GUIText g = go.GetComponent<GUIText>();
            if (g && g.enabled) output.WriteLine("  text " + go.name + " \"" + g.text.Replace("\n", "\\n") + "\"");
            Renderer r = go.GetComponent<Renderer>();
            if (r && r.enabled) output.WriteLine("  object " + go.name + " at " + go.transform.position);
        }
    }

    public static void Main(string[] args)
    {
        // Any argument other than --prefs and its value is taken as the scene name, so the last
        // one given wins.
        string prefs = "game.prefs", scene = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--prefs") prefs = args[++i];
            else scene = args[i];
        }
        Session session = new Session(prefs, scene, Console.Out);
        string line;
        // Ends at end of input or at quit, and the engine is shut down in both cases.
        while ((line = Console.ReadLine()) != null && session.Command(line)) { }
        Engine.Quit();
    }
}
