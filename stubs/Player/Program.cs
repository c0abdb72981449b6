// Stand-in for the Unity player (the host): sets the engine stand-in's paths, platform and screen size, creates
// the boot object with the project's scene component CodeUpdate, and runs the frame loop. After each frame it
// prints, as "[player]" lines, the boot's progress that it sees from outside (GameEnter's step, the boot
// events, the Lua state, the first configs); it changes nothing in the game.
//
// Usage: Player [--data DIR] [--frames N]
//   --data    the game's data folder (Application.dataPath: Resources/, and assets/ as in the Android package);
//             default: data/ beside the program (a copy of the repo's data/)
//   --frames  frames to run, 50 a second of wall-clock time (default 150); the run ends sooner if the game quits
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = Path.Combine(AppContext.BaseDirectory, "data");
        int frames = 150;
        for (int i = 0; i < args.Length; i += 2)
        {
            string val = i + 1 < args.Length ? args[i + 1] : null;
            if (args[i] == "--data" && val != null) data = val;
            else if (args[i] == "--frames" && int.TryParse(val, out int n)) frames = n;
            else
            {
                Console.Error.WriteLine("usage: Player [--data DIR] [--frames N]");
                return 2;
            }
        }
        if (!File.Exists(Path.Combine(data, "assets", "sdkConfig.txt")))
        {
            // Without it the game falls back to the fixed server addresses in its code.
            Console.Error.WriteLine("no assets/sdkConfig.txt in the data folder " + data);
            return 2;
        }
        string save = Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid().ToString("N"));
        Application.dataPath = Path.GetFullPath(data);
        Application.persistentDataPath = save;
        Application.platform = RuntimePlatform.Android;
        Screen.width = 1280;
        Screen.height = 720;

        new GameObject("CodeUpdate").AddComponent<CodeUpdate>();
        MsgUtil.addEventListener("UPDATE_END", o => { Trace(); Console.WriteLine("[player] event UPDATE_END"); });
        MsgUtil.addEventListener("FIRST_CONFIG_LOADED", o => { Trace(); Console.WriteLine("[player] event FIRST_CONFIG_LOADED"); });
        int run = 0;
        while (run < frames && !Engine.HasQuit)
        {
            run += Engine.Run(1, true);
            Trace();
        }
        Console.WriteLine("[player] " + run + " frames run" + (Engine.HasQuit ? ", the game quit" : ""));
        try { Directory.Delete(save, true); } catch (Exception) { }
        return 0;
    }

    static readonly FieldInfo stepField = typeof(GameEnter).GetField("initGameStep", BindingFlags.NonPublic | BindingFlags.Instance);
    static int step = 0;
    static bool built, bound, configs;

    static void Trace()
    {
        GameObject go = GameObject.Find("CodeUpdate");
        GameEnter enter = go == null ? null : go.GetComponent<GameEnter>();
        for (int s = enter == null ? 0 : (int)stepField.GetValue(enter); step < s && step <= 7; step++)
            Console.WriteLine("[player] GameEnter step " + step + " done");
        LuaManager lua = LuaManager.getInstance();
        if (!built && lua.lua != null && (built = true)) Console.WriteLine("[player] Lua state built");
        if (!bound && lua.isBind && (bound = true)) Console.WriteLine("[player] Lua bound: every wrap registered, main run, addLuaWindow called");
        if (!configs && ConfigManager.getInstance().firstConfigLoaded == 1 && (configs = true)) Console.WriteLine("[player] first configs loaded");
    }
}
