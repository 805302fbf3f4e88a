/*
 * Checks the Steam start-up in example runs that each get a fresh Steam folder. It covers moving
 * saves into a per-user folder, language mapping, stat and achievement writes before and after
 * stats arrive, keyboard input and the overlay. It also checks the quit request when Steam is
 * absent.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

public class SteamTests
{
    private static (int code, string output) Start(string input, params (string, string)[] settings)
    {
        // Each call gets a new Steam folder, and the settings are applied on top of it, so a test
        // can also replace the data folder.
        var all = new Dictionary<string, string> { ["STEAM_CLIENT_DIR"] = ExampleRun.NewFolder() };
        foreach (var (name, value) in settings)
        {
            all[name] = value;
        }
        return ExampleRun.RunWith(all, input, "steam");
    }

    [Fact]
    public void SteamStartsForTheUserWithStatsAchievementsKeyboardAndUpdates()
    {
        string data = ExampleRun.NewFolder();
        Directory.CreateDirectory(Path.Combine(data, "Saves"));
        File.WriteAllText(Path.Combine(data, "Saves", "career1.sav"), "save");
        // The top-level save must be moved into the user's save folder, so it is gone from its old
        // place.
        string run = Start("My Shop\n", ("GAME_DATA_PATH", data), ("SteamTenfoot", "1")).output;
        string user = Path.Combine(data, "Saves", "76561190000000001");
        Assert.Contains("user 76561190000000001, save folder " + user + " holding [" + Path.Combine(user, "career1.sav") + "]", run);
        Assert.False(File.Exists(Path.Combine(data, "Saves", "career1.sav")));
        Assert.Contains("language: English (United Kingdom); DLC 1001 installed: False", run);
        // Stat and achievement writes are refused until the user's stats have arrived.
        Assert.Contains("before the stats arrive: SetStat False, SetAchievement False", run);
        Assert.Contains("stat PCS_BUILT was -1, achievement FIRST_BUILD was False\nstat PCS_BUILT is 1, achievement FIRST_BUILD is True", run);
        Assert.Contains("after ResetAllAchievements: stat PCS_BUILT -1, achievement FIRST_BUILD False", run);
        Assert.Contains("keyboard text: My Shop", run);
        Assert.Contains("[Steam overlay] https://store.steampowered.com/news/?appids=0", run);
    }

    [Fact]
    public void SteamsLanguageIsMappedAndAnUnknownOneRefused()
    {
        Assert.Contains("language: French;", Start(null, ("STEAM_LANGUAGE", "french")).output);
        string german = Start(null, ("STEAM_LANGUAGE", "german")).output;
        // An unmapped language reports an error and falls back to English (United Kingdom).
        Assert.Contains("Error: No valid language selected", german);
        Assert.Contains("language: English (United Kingdom);", german);
    }

    [Fact]
    public void WithoutSteamTheGameAsksToQuit()
    {
        // RunWith removes STEAM_CLIENT_DIR, so Steam fails to start, the run exits with 1 and a
        // quit is requested.
        var (code, output) = ExampleRun.RunWith(null, null, "steam");
        Assert.Equal(1, code);
        Assert.Contains("Error: [Steamworks.NET] SteamAPI_Init() failed.", output);
        Assert.Contains("quit requested: True", output);
    }
}
