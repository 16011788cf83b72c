/*
 * Gives the tests two ways to run the game. Start runs the built Host.dll as a child process,
 * feeds it a script of commands on standard input and sets its persistent folder, seed and ad fill
 * through environment variables. It also parses what the Host prints and builds command lists.
 * Scene resets the in-process engine and the game's Singleton<> instances and sets the same
 * variables in this process. Tests run one at a time, as the attribute sets, since this state is
 * static and per process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The start (the Host) in a child process, with its own persistent folder and a fixed seed.</summary>
static class Start
{
    public static string NewFolder()
    {
        return Directory.CreateTempSubdirectory("game-test").FullName;
    }

    public static string Run(params string[] commands)
    {
        return RunIn(NewFolder(), false, commands);
    }

    public static string RunIn(string folder, bool noFill, params string[] commands)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false
        };
        // Each run gets its own persistent folder and seed 1, so saves don't carry over between
        // runs and random draws repeat.
        info.Environment["UNITY_PERSISTENT_DATA_PATH"] = folder;
        info.Environment["UNITY_RANDOM_SEED"] = "1";
        info.Environment["META_AD_NO_FILL"] = noFill ? "1" : "";
        using Process host = Process.Start(info);
        // All commands go in at once and input is closed, so the Host reads end of input after the
        // last one; output is read fully before WaitForExit so a full pipe cannot stall the child.
        host.StandardInput.Write(string.Join("\n", commands) + "\n");
        host.StandardInput.Close();
        string output = host.StandardOutput.ReadToEnd();
        host.WaitForExit();
        // A nonzero exit, or Exception or Error anywhere in the output, fails the test; this also
        // catches the stub's LogError lines, which begin with Error:.
        Assert.Equal(0, host.ExitCode);
        Assert.DoesNotContain("Exception", output);
        Assert.DoesNotContain("Error", output);
        return output;
    }

    /// <summary>Each block that `show` printed for the object of that name, in order.</summary>
    public static List<string> Shows(string output, string root = "Canvas")
    {
        List<string> shows = new List<string>();
        string[] lines = output.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            // A block starts at a line equal to root and runs on while lines start with a space:
            // Canvas, two indented lines, then an unindented one give a block of the first three.
            if (lines[i] == root)
            {
                int end = i + 1;
                while (end < lines.Length && lines[end].StartsWith(" "))
                {
                    end++;
                }
                shows.Add(string.Join("\n", lines, i, end - i));
            }
        }
        return shows;
    }

    public static int Count(string text, string part)
    {
        // A trimmed line counts if it equals part or starts with part and a space: for btn, "
        // btn" and "btn 2" count but btn_fire does not.
        return text.Split('\n').Count(line => line.Trim() == part || line.Trim().StartsWith(part + " "));
    }

    /// <summary>The commands that pick the soldiers at these places of the soldier screen and return.</summary>
    public static string[] Pick(params int[] places)
    {
        // Pick(2, 5) gives click btn_solider, click solideritem(Clone) 2, click btn_choose, the
        // same pair for 5, then click btn_return.
        List<string> commands = new List<string> { "click btn_solider" };
        foreach (int place in places)
        {
            commands.Add("click solideritem(Clone) " + place);
            commands.Add("click btn_choose");
        }
        commands.Add("click btn_return");
        return commands.ToArray();
    }

    public static string[] Join(params object[] parts)
    {
        // String arrays are spliced in and a string stays one command; a part of any other type
        // fails the cast.
        return parts.SelectMany(p => p as string[] ?? new[] { (string)p }).ToArray();
    }
}

/// <summary>The engine's scene and the game's singletons emptied, for tests of the game's classes in one process.</summary>
static class Scene
{
    public static void Reset()
    {
        Engine.Reset();
        foreach (Type type in new[] { typeof(UIManager), typeof(MessageManager), typeof(ConfigManager), typeof(ModelManager), typeof(ResourcesManager) })
        {
            // Nulls Singleton<T>._instance for each listed type, so the next Instance builds a
            // fresh one.
            typeof(Singleton<>).MakeGenericType(type).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        // Set in this process, where the stub's Application and Random read them; Random reads the
        // seed only when it makes its generator.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Start.NewFolder());
        Environment.SetEnvironmentVariable("UNITY_RANDOM_SEED", "1");
        Environment.SetEnvironmentVariable("META_AD_NO_FILL", null);
    }

    public static GameObject Canvas()
    {
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent(typeof(Canvas));
        canvas.transform.position = new Vector3(960, 540, 0);
        return canvas;
    }

    /// <summary>The scene as the start makes it, after its first frame.</summary>
    public static GameObject Game()
    {
        Reset();
        GameObject center = new GameObject("GameCenter");
        center.AddComponent(typeof(GameCenter));
        center.AddComponent(typeof(WaveController));
        GameObject canvas = Canvas();
        canvas.transform.SetParent(center.transform);
        Engine.Step();
        return canvas;
    }
}
