using System;
using System.Diagnostics;
using System.IO;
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

    /// <summary>Loads <paramref name="scene"/>, plays the commands and returns what the player printed.</summary>
    public static string Run(string scene, string save, string platform, params string[] commands)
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
            info.Environment["GAME_PLATFORM"] = platform ?? "";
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

    public static string Run(string scene, string save, params string[] commands) => Run(scene, save, null, commands);
}
