// "option": OptionManager with the sound, music and language buttons (their pictures per
// language and setting) and the exit to "menu".
using UnityEngine;

public static partial class Scenes
{
    static void BuildOption()
    {
        Kept();
        OptionManager option = Add<OptionManager>("option manager");
        option.picEnable = Textures("on en", "on cn");
        option.picDisable = Textures("off en", "off cn");
        option.picLanguage = Textures("language english", "language chinese");
        LangText("option title", null, 200, 290, "Options", "设置");
        LangText("sound label", null, 110, 215, "Sound", "音效");
        option.butSound = Tex("sound button", null, 250, 200, 120, 40);
        LangText("music label", null, 110, 155, "Music", "音乐");
        option.butMusic = Tex("music button", null, 250, 140, 120, 40);
        LangText("language label", null, 110, 95, "Language", "语言");
        option.butLanguage = Tex("language button", null, 250, 80, 120, 40);
        option.butexit = LangTex("exit button", null, 20, 20, 100, 40);
    }
}
