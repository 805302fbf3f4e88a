using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example, as the README's start command does, in its own process with its own data,
/// cache and Steam folders, and returns what it printed.
/// </summary>
public static class ExampleRun
{
    /// <summary>
    /// Tests that build screens in this process get their own data, cache and Steam folders.
    /// </summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    public static void InProcessSettings()
    {
        string home = NewFolder();
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(home, "data"));
        Environment.SetEnvironmentVariable("GAME_CACHE_PATH", Path.Combine(home, "cache"));
        Environment.SetEnvironmentVariable("STEAM_CLIENT_DIR", NewFolder());
    }

    public static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    public static (int code, string output) RunWith(Dictionary<string, string> settings, string input, params string[] args)
    {
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardInput = true, UseShellExecute = false };
        start.ArgumentList.Add(typeof(Program).Assembly.Location);
        foreach (string arg in args)
        {
            start.ArgumentList.Add(arg);
        }
        string home = NewFolder();
        start.Environment["GAME_DATA_PATH"] = Path.Combine(home, "data");
        start.Environment["GAME_CACHE_PATH"] = Path.Combine(home, "cache");
        start.Environment.Remove("STEAM_CLIENT_DIR");
        foreach (var setting in settings ?? new Dictionary<string, string>())
        {
            start.Environment[setting.Key] = setting.Value;
        }
        using (Process process = Process.Start(start))
        {
            process.StandardInput.Write(input ?? "");
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return (process.ExitCode, output);
        }
    }

    public static string Run(params string[] args)
    {
        return RunWith(null, null, args).output;
    }
}
