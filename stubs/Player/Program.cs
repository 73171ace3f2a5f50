// Stand-in for the Unity player: loads a scene, runs frames and plays commands typed on standard input.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    const string Usage = "usage: Player <loginScene|gameScene|editorScene|sdkScene> (commands on stdin: click, drag, type, toggle, slide, wait, pause, resume, quit, tree)";

    static int Main(string[] args)
    {
        Console.OutputEncoding = new UTF8Encoding(false);
        RegisterScenes();
        if (args.Length == 0 || !StandIn.LoadScene(args[0]))
        {
            Console.WriteLine(Usage);
            return 2;
        }
        // A Unity player runs frames on its own, but here frames run only when called: three once
        // the scene is set up, then one after each command that acts on the scene.
        StandIn.RunFrames(3);
        var input = new StreamReader(Console.OpenStandardInput(), new UTF8Encoding(false));
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (line == "quit") break;
            try { Run(line); }
            catch (Exception e) { Debug.LogException(e); }
        }
        StandIn.ApplicationQuit();
        return 0;
    }

    /// <summary>Each scene's roots, built inactive and then activated together, as a scene loads.</summary>
    static void RegisterScenes()
    {
        StandIn.RegisterScene("loginScene", () => Activate(Root("Login", "SDK.MiniSdk", "Login")));
        StandIn.RegisterScene("gameScene", () =>
        {
            GameObject root = Root("GameRoot", "GameRoot");
            Type type = StandIn.FindType("GameRoot");
            if (type != null) type.GetField("isUsedData").SetValue(root.GetComponent(type), true);
            Activate(root, Root("shootManger", "shootManger"));
        });
        StandIn.RegisterScene("editorScene", () => Activate(Root("EditorGameRoot", "EditorGameRoot")));
        StandIn.RegisterScene("sdkScene", () =>
        {
            GameObject canvas = Root("Canvas");
            var canvasRect = canvas.AddComponent<RectTransform>();
            // Unity sizes a screen-space overlay canvas to the screen itself, but this root has
            // only a RectTransform and no Canvas, so its size and centre are set by hand.
            canvasRect.sizeDelta = new Vector2(Screen.width, Screen.height);
            canvasRect.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            var container = new GameObject("Container").AddComponent<RectTransform>();
            container.SetParent(canvasRect, false);
            string[] labels = { "Banner", "Interstitial", "RewardVideo" };
            for (int i = 0; i < labels.Length; i++)
            {
                Button button = new GameObject("Button_" + (i + 1)).AddComponent<Button>();
                button.transform.SetParent(container, false);
                var rect = (RectTransform)button.transform;
                rect.sizeDelta = new Vector2(400, 100);
                rect.anchoredPosition = new Vector2(0, 200 - 200 * i);
                Text text = new GameObject("Text").AddComponent<Text>();
                text.transform.SetParent(button.transform, false);
                text.text = labels[i];
            }
            Activate(canvas, Root("Main", "SDK.MiniSdk", "Main"));
        });
    }

    static GameObject Root(string name, params string[] typeNames)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        foreach (string typeName in typeNames)
        {
            Type type = StandIn.FindType(typeName);
            if (type == null) Console.WriteLine("[Player] type not found, skipped: " + typeName);
            else go.AddComponent(type);
        }
        return go;
    }

    static void Activate(params GameObject[] roots)
    {
        foreach (GameObject go in roots) go.SetActive(true);
    }

    static void Run(string line)
    {
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        switch (command)
        {
            case "click":
                Act(rest, go => StandIn.Click(go));
                break;
            case "toggle":
                Act(rest, go => StandIn.FlipToggle(go));
                break;
            case "type":
                if (!Split(rest, false, out GameObject field, out string text)) break;
                Report(StandIn.EnterText(field, text));
                StandIn.Frame();
                break;
            case "slide":
                int cut = rest.LastIndexOf(' ');
                if (cut < 0 || !float.TryParse(rest.Substring(cut + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
                {
                    Console.WriteLine("[Player] usage: slide <path> <value>");
                    break;
                }
                Act(rest.Substring(0, cut).Trim(), go => StandIn.Slide(go, value));
                break;
            case "drag":
                if (!Split(rest, true, out GameObject from, out string toPath)) break;
                Report(StandIn.Drag(from, StandIn.Find(toPath)));
                StandIn.Frame();
                break;
            case "wait":
                if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) StandIn.Wait(seconds);
                else Console.WriteLine("[Player] usage: wait <seconds>");
                break;
            case "pause":
            case "resume":
                StandIn.ApplicationPause(command == "pause");
                StandIn.Frame();
                break;
            case "tree":
                if (rest.Length == 0) Console.Write(StandIn.Tree());
                else
                {
                    GameObject node = Resolve(rest);
                    if (node != null) Console.Write(StandIn.Tree(node));
                }
                break;
            default:
                Console.WriteLine("[Player] unknown command: " + command);
                break;
        }
    }

    static void Act(string path, Func<GameObject, string> action)
    {
        GameObject go = Resolve(path);
        if (go == null) return;
        Report(action(go));
        StandIn.Frame();
    }

    static GameObject Resolve(string path)
    {
        GameObject go = path.Length > 0 ? StandIn.Find(path) : null;
        if (go == null) Console.WriteLine("[Player] no object at path: " + path);
        return go;
    }

    static void Report(string error)
    {
        if (error != null) Console.WriteLine("[Player] " + error);
    }

    /// <summary>Splits "path rest" at the first space after which the path resolves (names may hold spaces).</summary>
    static bool Split(string text, bool restIsPath, out GameObject go, out string rest)
    {
        for (int i = text.IndexOf(' '); i >= 0; i = text.IndexOf(' ', i + 1))
        {
            go = StandIn.Find(text.Substring(0, i));
            rest = text.Substring(i + 1).Trim();
            if (go != null && (!restIsPath || StandIn.Find(rest) != null)) return true;
        }
        go = StandIn.Find(text);
        rest = "";
        if (go != null && !restIsPath) return true;
        Console.WriteLine("[Player] no object at path: " + text);
        go = null;
        return false;
    }
}
