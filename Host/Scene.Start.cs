// Scene 0 ("start"): ChangeScene seeds the save on a first run and asks for a language, else goes
// to "menu". Also the object kept across scenes (SoundManager, GlobalData, GameCenterManager) and
// two helpers for pictures and texts that follow the language.
using UnityEngine;

public static partial class Scenes
{
    // The kept object, made once: scene 0 makes it at program start; a run started at another
    // scene makes it there. SoundManager's Awake keeps it across scenes.
    public static void Kept()
    {
        if (SoundManager.fuckMe) return;
        GameObject go = Obj("kept: sound and global data");
        SoundManager sound = go.AddComponent<SoundManager>();
        sound.mySounds = new[] { Sound("sound click", go.transform), Sound("sound back", go.transform), Sound("sound unused", go.transform), Sound("sound pickup", go.transform) };
        sound.exploSounds = new[] { Sound("sound explosion 0", go.transform), Sound("sound explosion 1", go.transform) };
        sound.musics = new[] { Sound("music battle 0", go.transform), Sound("music battle 1", go.transform), Sound("music battle 2", go.transform),
            Sound("music lose", go.transform), Sound("music win", go.transform), Sound("music menu", go.transform) };
        sound.curMusic = -1;
        go.AddComponent<GlobalData>();
        go.AddComponent<GameCenterManager>();
    }

    // A picture with an English and a Chinese texture (name + " en" / " cn"), picked by langType.
    public static GUITexture LangTex(string name, Transform parent, float x, float y, float w, float h)
    {
        GUITexture t = Tex(name, parent, x, y, w, h, name + " en");
        TextureControler c = t.gameObject.AddComponent<TextureControler>();
        c.haveMutilLang = true;
        c.unPushedTexture = Textures(name + " en", name + " cn");
        c.pushedTexture = Textures(name + " pushed en", name + " pushed cn");
        return t;
    }

    // A text in English or Chinese, picked by langType.
    public static GUIText LangText(string name, Transform parent, float x, float y, string en, string cn)
    {
        GUIText t = Text(name, parent, x, y, en);
        TextControler c = t.gameObject.AddComponent<TextControler>();
        c.myTF = t.transform;
        c.myText = t;
        c.color = Color.white;
        c.haveMutilLang = c.useSingleText = true;
        c.fonts = new[] { new Font("font en"), new Font("font cn") };
        c.fontsMat = new[] { new Material("font en"), new Material("font cn") };
        c.fontsSize = new[] { Vector3.one, Vector3.one };
        c.fontsText = new[] { en, cn };
        return t;
    }

    static void BuildStart()
    {
        Kept();
        ChangeScene change = Add<ChangeScene>("change scene");
        change.intiAmmo = new[] { 0, 120, 60, 30, 40, 30, 20, 10, 80, 20 };

        change.langSelectGroup = Obj("language select");
        Text("language title", change.langSelectGroup.transform, 150, 250, "Choose a language / 选择语言");
        change.englishBut = Tex("english button", change.langSelectGroup.transform, 60, 120, 160, 60);
        change.chineseBut = Tex("chinese button", change.langSelectGroup.transform, 260, 120, 160, 60);
        change.langSelectGroup.SetActiveRecursively(false);

        change.welcomeGroup = Obj("welcome");
        LangTex("welcome page", change.welcomeGroup.transform, 0, 0, 480, 320);
        LangText("welcome text", change.welcomeGroup.transform, 120, 160, "Welcome, commander! Tap to go on.", "欢迎，指挥官！点击继续。");
        change.welcomeGroup.SetActiveRecursively(false);
    }
}
