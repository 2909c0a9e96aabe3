// The host's scenes, registered in the order of the scripts' LoadLevel names, each as code that
// creates the objects and sets the fields that the engine's scene files would hold. Art and
// sound are blank named placeholders.
using System;
using UnityEngine;

public static partial class Scenes
{
    public static void Register()
    {
        Engine.AddScene("start", BuildStart);
        Engine.AddScene("menu", BuildMenu);
        Engine.AddScene("option", BuildOption);
        Engine.AddScene("levelselect", BuildLevelSelect);
        Engine.AddScene("upgrade", BuildUpgrade);
        Engine.AddScene("iap", BuildIap);
        Engine.AddScene("maingame", BuildMainGame);
    }

    // An object, under parent where one is given, at a local position.
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        return Obj(name, parent).AddComponent<T>();
    }

    // A picture on the screen, at pixel x, y (from the bottom left), w by h pixels.
    public static GUITexture Tex(string name, Transform parent, float x, float y, float w, float h, string texture = null)
    {
        GUITexture t = Add<GUITexture>(name, parent);
        t.transform.localScale = Vector3.zero;
        t.pixelInset = new Rect(x, y, w, h);
        t.texture = new Texture(texture ?? name);
        return t;
    }

    // A line of text on the screen at pixel x, y.
    public static GUIText Text(string name, Transform parent, float x, float y, string text = "")
    {
        GUIText t = Add<GUIText>(name, parent);
        t.transform.position = new Vector3(x / Screen.width, y / Screen.height, 0);
        t.text = text;
        return t;
    }

    public static Texture[] Textures(params string[] names) { return System.Array.ConvertAll(names, n => new Texture(n)); }

    public static AudioSource Sound(string name, Transform parent) { return Add<AudioSource>(name, parent); }
}
