using System;
using System.IO;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Steam start-up: user, save folder, language, DLC, stats, achievements, keyboard and updates.
/// </summary>
public static class SteamScreen
{
    public static int Run(string[] args)
    {
        SteamManager steam = Program.Boot(frames: 0);
        if (Application.quitRequested)
        {
            Console.WriteLine("Steam did not start; quit requested: " + Application.quitRequested);
            return 1;
        }
        Console.WriteLine("before the stats arrive: SetStat " + SteamManager.SetStat("PCS_BUILT", 1) + ", SetAchievement " + SteamManager.SetAchievement("FIRST_BUILD"));
        Program.Frames(3);
        Console.WriteLine("user " + SteamManager.s_userID + ", save folder " + SaveLoadSystem.s_saveDir
            + " holding [" + string.Join(", ", Directory.GetFiles(SaveLoadSystem.s_saveDir)) + "]");
        Console.WriteLine("language: " + LocalizationManager.CurrentLanguage + "; DLC 1001 installed: " + SteamManager.IsDLCInstalled(1001));
        Console.WriteLine("stat PCS_BUILT was " + SteamManager.GetStat("PCS_BUILT") + ", achievement FIRST_BUILD was " + SteamManager.GetAchievement("FIRST_BUILD"));
        SteamManager.SetStat("PCS_BUILT", SteamManager.GetStat("PCS_BUILT") + 2);
        SteamManager.SetAchievement("FIRST_BUILD");
        Program.Frames(2);
        Console.WriteLine("stat PCS_BUILT is " + SteamManager.GetStat("PCS_BUILT") + ", achievement FIRST_BUILD is " + SteamManager.GetAchievement("FIRST_BUILD"));
        SteamManager.ResetAllAchievements();
        Program.Frames(2);
        Console.WriteLine("after ResetAllAchievements: stat PCS_BUILT " + SteamManager.GetStat("PCS_BUILT") + ", achievement FIRST_BUILD " + SteamManager.GetAchievement("FIRST_BUILD"));
        InputField field = Program.Add<InputField>(null, "BusinessName");
        field.text = "typed before";
        Console.WriteLine("keyboard shown: " + steam.ShowSteamKeyboard(field));
        Program.Frames(2);
        Console.WriteLine("keyboard text: " + field.text);
        SteamManager.ShowUpdates();
        Program.Frames(2);
        return 0;
    }
}
