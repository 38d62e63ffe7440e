// The start: does Unity's part for one scene, builds it and runs its frames.
//   dotnet run --project example -- MainMenu
//   dotnet run --project example -- Gameplay [level] [mission]
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        // With no arguments the scene is empty, matches neither name, and ends at the usage line
        // with exit code 2.
        string scene = args.Length > 0 ? args[0] : "";
        if (scene == "MainMenu")
        {
            MainMenuScene menu = Scenes.MainMenu();
            // Runs 150 frames of 0.02 s. The first frame runs Awake and OnEnable of everything the
            // scene built, then Start.
            Engine.Run(3f);
            Console.WriteLine("Open panels: daily bonus " + Open(menu.Popup.gameObject) + ", free coins " + Open(menu.CoinsOffers.gameObject)
                + ", congrats " + Open(menu.CoinsOffers.ref_congratesPanel) + ", mini " + Open(menu.CoinsOffers.ref_MiniPanel)
                + ", loading " + Open(menu.Loading.gameObject));
            Console.WriteLine("Cash: " + PlayerPrefs.GetInt("Cash"));
            return 0;
        }
        if (scene != "Gameplay")
        {
            Console.WriteLine("usage: MainMenu | Gameplay [level] [mission]");
            return 2;
        }
        // Level and mission default to 1. int.Parse throws on an argument that is not a whole
        // number.
        GameplayScene level = Scenes.Gameplay(args.Length > 1 ? int.Parse(args[1]) : 1, args.Length > 2 ? int.Parse(args[2]) : 1);
        Game_Controller gc = level.Controller;
        // The limit reads Levels[0], whose Timer is 30 like every level Scenes builds, so there
        // are at most 40 one-second steps. The loop stops early once the failed or completed panel
        // is active.
        for (int second = 0; second < gc.Levels[0].Timer + 10 && !gc.Lvl_Failed.activeSelf && !gc.Lvl_Completed.activeSelf; second++)
        {
            Engine.Run(1f);
            // The indices follow the order Scenes gives GameUI_Texts: 0 kills, 1 level, 2 health,
            // 3 time.
            Console.WriteLine("HUD: level " + gc.GameUI_Texts[1].text + " | time " + gc.GameUI_Texts[3].text + " | kills " + gc.GameUI_Texts[0].text
                + " | health " + gc.GameUI_Texts[2].text + " | next guard " + gc.distanceOfNextEnemyTxt.text + " | " + gc.GO_Msg.text);
        }
        Console.WriteLine(gc.Lvl_Failed.activeSelf ? "Level failed" : gc.Lvl_Completed.activeSelf ? "Level completed" : "Level still running");
        return 0;
    }

    static string Open(GameObject panel) { return panel.activeSelf ? "open" : "closed"; }
}
