// "levelselect": LevelSelectManager with the data of levels 0-10 (10 is survival), the level
// arrows, the play button and its mode panel, the lock, award, help and loading pages, the map,
// and the buttons to "upgrade", "menu" and survival.
using UnityEngine;

public static partial class Scenes
{
    static void BuildLevelSelect()
    {
        Kept();
        LevelSelectManager select = Add<LevelSelectManager>("level select manager");
        // levelData has eleven entries, 0 to 10, while the per-level arrays below have ten, for
        // levels 0 to 9.
        select.levelData = Levels();
        select.maxLevel = 9;
        select.diffTexture = new Texture[10];
        select.mapPos = new Vector2[10];
        for (int i = 0; i < 10; i++)
        {
            select.diffTexture[i] = new Texture("difficulty " + i);
            // The map steps 2 to the left per level and alternates height: level 3 sits at (-6,
            // 1).
            select.mapPos[i] = new Vector2(-2f * i, i % 2);
        }
        select.mapTF = Obj("map").transform;
        // The renderer makes the map show as an object in the session's screen listing.
        select.mapTF.gameObject.AddComponent<Renderer>();

        select.levelText = Text("level name", null, 200, 295);
        select.modeText = Text("mode text", null, 400, 300);
        select.occupyInfo = Text("occupation", null, 20, 270);
        select.diffGUI = Tex("difficulty", null, 380, 255, 80, 30);
        // The three target texts follow the same kill, run and survive order as the mode buttons
        // below.
        select.modeInfo = new[] { Text("kill target", null, 60, 225), Text("run target", null, 190, 225), Text("survive target", null, 320, 225) };
        select.levelMinuBut = Tex("level left arrow", null, 20, 150, 50, 50);
        select.levelPlusBut = Tex("level right arrow", null, 410, 150, 50, 50);

        select.levelUnlockGroup = Obj("unlocked group");
        // The lock picture below takes the same rectangle as the play button, so the two groups
        // occupy one spot; both are left active here.
        select.playBut = LangTex("play button", select.levelUnlockGroup.transform, 190, 150, 100, 44);
        select.levelLockGroup = Obj("locked group");
        Tex("lock picture", select.levelLockGroup.transform, 190, 150, 100, 44);
        LangText("lock text", select.levelLockGroup.transform, 130, 140, "Take the level before to 100% first.", "先将上一关占领度提升到100%。");

        select.modeGroup = Obj("mode panel");
        LangText("mode panel title", select.modeGroup.transform, 180, 135, "Choose a mode", "选择模式");
        select.modeBut = new[] {
            LangTex("kill mode button", select.modeGroup.transform, 40, 80, 120, 44),
            LangTex("run mode button", select.modeGroup.transform, 180, 80, 120, 44),
            LangTex("survive mode button", select.modeGroup.transform, 320, 80, 120, 44) };
        // The mode panel and the award group are built active for their children and then hidden
        // with them.
        select.modeGroup.SetActiveRecursively(false);

        select.awardGroup = Obj("award group");
        LangTex("award picture", select.awardGroup.transform, 90, 60, 300, 140);
        select.awardText = Text("award text", select.awardGroup.transform, 110, 130);
        select.awardGroup.SetActiveRecursively(false);

        // The three bottom buttons sit side by side at x 10, 185 and 360.
        select.exitBut = LangTex("exit button", null, 10, 10, 110, 40);
        select.survBut = LangTex("survival button", null, 185, 10, 110, 40);
        select.toupgradeBut = LangTex("upgrade button", null, 360, 10, 110, 40);

        // Each help page holds one texture per language; the shower starts on the first English
        // page but disabled, as does the loading page.
        select.helpPage1 = Textures("help page 1 en", "help page 1 cn");
        select.helpPage2 = Textures("help page 2 en", "help page 2 cn");
        select.helpShower = Tex("help page", null, 0, 0, 480, 320, "help page 1 en");
        select.helpShower.enabled = false;
        select.loadingPage = LangTex("loading page", null, 0, 0, 480, 320);
        select.loadingPage.enabled = false;
    }
}
