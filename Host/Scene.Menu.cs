// "menu": MenuManager with Start (to "levelselect"), Option (to "option") and Credit (opens the
// credit page; the next tap closes it).
using UnityEngine;

public static partial class Scenes
{
    static void BuildMenu()
    {
        Kept();
        MenuManager menu = Add<MenuManager>("menu manager");
        LangTex("title", null, 90, 230, 300, 70);
        menu.butStart = LangTex("start button", null, 170, 160, 140, 44);
        menu.butOption = LangTex("option button", null, 170, 105, 140, 44);
        menu.butCredit = LangTex("credit button", null, 170, 50, 140, 44);

        // One object: the script shows and hides it with active, which leaves children alone.
        menu.pageCredit = LangTex("credit page", null, 0, 0, 480, 320).gameObject;
        menu.pageCredit.active = false;
    }
}
