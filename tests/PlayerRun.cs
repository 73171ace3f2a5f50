using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>Runs the player in its own process, with a fresh data folder, as a person would.</summary>
static class PlayerRun
{
    /// <summary>A saved game made as the game makes it, changed by <paramref name="edit"/>.</summary>
    public static string Save(Action<PlayerData> edit)
    {
        var data = new PlayerData();
        edit?.Invoke(data);
        return JsonUtility.ToJson(data);
    }

    /// <summary>A saved game of a player past stage 1 and the guide, changed by <paramref name="edit"/>.</summary>
    public static string SavePastGuide(Action<PlayerData> edit) => Save(d =>
    {
        d.iPassStage = 1;
        d.guideStep = 10000;
        edit?.Invoke(d);
    });

    /// <summary>The 12 board slots: <paramref name="units"/> first, the rest empty.</summary>
    public static List<int> Board(params int[] units) => units.Concat(Enumerable.Repeat(0, 12 - units.Length)).ToList();

    /// <summary>What the player printed from the last echo of <paramref name="command"/> on.</summary>
    public static string After(string output, string command) => output.Substring(output.LastIndexOf("> " + command));

    /// <summary>Loads <paramref name="scene"/>, plays the commands and returns what the player printed.</summary>
    public static string Run(string scene, string save, params string[] commands) => Run(scene, save, RuntimePlatform.LinuxPlayer, commands);

    /// <summary>Loads <paramref name="scene"/> on <paramref name="platform"/>, plays the commands and returns what the player printed.</summary>
    public static string Run(string scene, string save, RuntimePlatform platform, params string[] commands)
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        try
        {
            if (save != null)
                File.WriteAllText(Path.Combine(dir, "PlayerPrefs.json"),
                    Newtonsoft.Json.JsonConvert.SerializeObject(new { PlayerData = save }));
            var info = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "Player.dll")}\" {scene}")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = dir,
            };
            info.Environment["GAME_DATA_DIR"] = dir;
            info.Environment["GAME_PLATFORM"] = platform.ToString();
            info.Environment["LANG"] = "zh_CN.UTF-8";
            using var process = Process.Start(info);
            var output = process.StandardOutput.ReadToEndAsync();
            var errors = process.StandardError.ReadToEndAsync();
            foreach (string command in commands)
                process.StandardInput.WriteLine(command);
            process.StandardInput.Close();
            if (!process.WaitForExit(120000))
                process.Kill(true);
            return output.Result + errors.Result;
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }
}
