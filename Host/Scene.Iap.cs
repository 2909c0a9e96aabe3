// The store ("iap"): IAPManager with the page strip on the left (one IAPIcon per page), the
// three pages (cash, gems, bundles) under iapButGroup, each with its buy buttons in the same
// three slots, the waiting group (hidden) and quit.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Labels by page, then by slot; the page order matches the pages array below: cash, gems,
    /// bundles.
    /// </summary>
    static readonly string[][] iapItems = {
        new[] { "30000 cash", "100000 cash", "300000 cash" },
        new[] { "50 gems", "150 gems", "500 gems" },
        new[] { "all weapons, 298000 cash, 149 gems", "every upgrade at level 9", "999 ammo for every weapon" } };

    static void BuildIap()
    {
        Kept();
        IAPManager m = Add<IAPManager>("store manager");
        m.gunIconScrollLength = 2; // the last page
        m.quitBut = Tex("quit button", null, 5, 285, 70, 30);
        m.moneyText = Text("money", null, 300, 300);
        m.gemText = Text("gems", null, 420, 300);
        m.gunIconZone = Tex("page strip", null, 5, 40, 90, 235);

        string[] pages = { "cash", "gems", "bundles" };
        m.iapButGroup = Obj("store pages");
        m.iapPageGroup = new GameObject[pages.Length];
        GUITexture[][] buttons = new GUITexture[pages.Length][];
        for (int p = 0; p < pages.Length; p++)
        {
            // The page icons stack downward 75 apart: page 0 at y 200, page 1 at 125, page 2 at
            // 50, each carrying its page index.
            IAPIcon icon = Tex("page icon " + pages[p], null, 10, 200 - 75 * p, 80, 70).gameObject.AddComponent<IAPIcon>();
            icon.gameObject.AddComponent<Animation>().AddClip("IapIconScroll", 1);
            icon.myindex = p;

            // Each page hangs under iapButGroup, and its slot in iapPageGroup matches the icon's
            // myindex.
            Transform page = (m.iapPageGroup[p] = Obj(pages[p] + " page", m.iapButGroup.transform)).transform;
            Text(pages[p] + " title", page, 110, 270, pages[p].ToUpper());
            buttons[p] = new GUITexture[3];
            for (int i = 0; i < 3; i++)
            {
                // Buttons go down in 70 steps from y 200, and each label is parented to its
                // button, 10 right and 25 up from it.
                buttons[p][i] = Tex("buy " + pages[p] + " " + i + " button", page, 110, 200 - 70 * i, 360, 50);
                Text("buy " + pages[p] + " " + i + " label", buttons[p][i].transform, 120, 225 - 70 * i, iapItems[p][i]);
            }
        }
        // The button arrays are taken by page index, so cash, gem and bundle buttons follow the
        // order of pages.
        m.buyCashBut = buttons[0];
        m.buyGemBut = buttons[1];
        m.buyPackageBut = buttons[2];

        m.waitGroup = Obj("waiting for the store");
        Tex("waiting picture", m.waitGroup.transform, 140, 110, 200, 100);
        Text("waiting text", m.waitGroup.transform, 150, 160, "Waiting for the store...");
        // Built active so its children can be created, then hidden together with all of them.
        m.waitGroup.SetActiveRecursively(false);
    }
}
